/*
 * Registration form with email, password and confirmation fields. Each field is checked on every
 * text change, and all three on the register button; an invalid field gets a tooltip below it
 * showing the error enum's description, kept in tooltipsViews under the field's id so the previous
 * one is dismissed first. A valid form runs the registration call off the main thread behind the
 * loading view, then shows a dialog whose Aceptar finishes the activity on success.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Google.Android.Material.TextField;
using Ray.Common;
using Ray.Common.Helpers;
using Ray.Helpers;
using Ray.Models.Enums;
using Ray.Models.Models.User;
using Ray.Services.Api;

namespace Ray
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class RegisterActivity : BaseActivity
    {
        /// <summary>
        /// 6 to 12 characters with at least one uppercase letter, one lowercase letter, one digit
        /// and one character that is none of these: "Abc12!" matches, "abc123" does not.
        /// </summary>
        const string PasswordRule = @"^(?=.*[A-Z])(?=.*[a-z])(?=.*\d)(?=.*[^A-Za-z\d]).{6,12}$";
        TextInputEditText txtEmail, txtPassword, txtConfirm;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_register);
            SetupActionbar(true, GetString(Resource.String.sign_up));

            txtEmail = FindViewById<TextInputEditText>(Resource.Id.txtRegisterEmail);
            txtPassword = FindViewById<TextInputEditText>(Resource.Id.txtRegisterPassword);
            txtConfirm = FindViewById<TextInputEditText>(Resource.Id.txtRegisterConfirm);

            txtEmail.TextChanged += delegate { InputFieldChangeStatus(ValidateFieldEnum.EmailInvalid, txtEmail); };
            txtPassword.TextChanged += delegate { InputFieldChangeStatus(ValidateFieldEnum.UserPassword, txtPassword); };
            txtConfirm.TextChanged += delegate { InputFieldChangeStatus(ValidateFieldEnum.UserConfirmPassword, txtConfirm); };

            FindViewById<Button>(Resource.Id.btnRegister).Click += delegate
            {
                // Single & evaluates all three checks so every invalid field shows its tooltip; &&
                // would stop at the first failure.
                bool valid = InputFieldChangeStatus(ValidateFieldEnum.EmailInvalid, txtEmail)
                    & InputFieldChangeStatus(ValidateFieldEnum.UserPassword, txtPassword)
                    & InputFieldChangeStatus(ValidateFieldEnum.UserConfirmPassword, txtConfirm);
                if (valid)
                    Register();
            };
            HideLoading();
        }

        async void Register()
        {
            ShowLoading(false);
            RegisterResult result = null;
            await Task.Run(() =>
            {
                result = new UserService().RegisterUser(new UserRegisterModel
                {
                    Email = txtEmail.Text,
                    Password = txtPassword.Text,
                    ConfirmPassword = txtConfirm.Text
                });
            });
            HideLoading();

            bool error = result.Error;
            new ModalHelper
            {
                Context = this,
                Title = GetString(error ? Resource.String.register_error : Resource.String.register_ok_title),
                Message = error ? result.Message : GetString(Resource.String.register_ok_message),
                WithPositive = true,
                PositiveAction = error ? (System.Action)null : Finish,
                ModalType = error ? ModalType.OkOnly : ModalType.OkOnlyWithAction
            }.ShowModal();
        }

        /// <summary>
        /// Returns null when the field is valid, else the description of the failing rule: empty or
        /// malformed email, empty field, password rule, or confirmation differing from the current
        /// password text.
        /// </summary>
        string GetError(ValidateFieldEnum field, string text)
        {
            ValidateFieldEnum? error = null;
            if (field == ValidateFieldEnum.EmailInvalid)
            {
                if (string.IsNullOrEmpty(text) || !Regex.IsMatch(text, AppSettings.RegexEmailValidation, RegexOptions.IgnoreCase))
                    error = field;
            }
            else if (string.IsNullOrEmpty(text))
                error = field;
            else if (field == ValidateFieldEnum.UserPassword && !Regex.IsMatch(text, PasswordRule))
                error = ValidateFieldEnum.InvalidPassword;
            else if (field == ValidateFieldEnum.UserConfirmPassword && text != txtPassword.Text)
                error = ValidateFieldEnum.UserComparePasswordConfirmPassword;
            return error?.GetEnumDescription();
        }

        bool InputFieldChangeStatus(ValidateFieldEnum field, TextInputEditText input)
        {
            // Tooltip ids equal the field's enum value, so each field has at most one tooltip
            // open.
            var oldTooltip = tooltipsViews.FirstOrDefault(v => v.Id == (int)field);
            if (oldTooltip != null)
            {
                toolTipsManager.Dismiss(oldTooltip, true);
                tooltipsViews.Remove(oldTooltip);
            }

            var error = GetError(field, input.Text);
            if (error == null)
                return true;

            var tooltip = toolTipsManager.Show(ToolTipHelper.GetTooltipByField(this, input, FindViewById<RelativeLayout>(Resource.Id.register_root), error, true));
            tooltip.Id = (int)field;
            tooltipsViews.Add(tooltip);
            return false;
        }
    }
}
