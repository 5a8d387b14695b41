/*
 * Lets a user request a password reset email. The single email field is validated as it is typed,
 * with a tooltip. The submit button calls UserService.ForgotPassword off the UI thread and shows a
 * check-your-email dialog on success. The layout shell, toolbar, loading overlay and tooltip list
 * come from BaseActivity, and both the toolbar and hardware back paths leave with slide
 * animations.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Google.Android.Material.TextField;
using Ray.Common.Helpers;
using Ray.Helpers;
using Ray.Models.Enums;
using Ray.Models.Models.User;
using Ray.Services.Api;
using static Ray.Common.AppSettings;

namespace Ray
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ForgotPasswordActivity : BaseActivity
    {
        #region Events
        private Button btn_submit;
        private TextInputLayout txtemail_layout;
        private TextInputEditText txt_forgot_password_email;
        #endregion
        #region LifeCycle
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Must follow base.OnCreate, because the override inserts this layout into the base
            // shell's body.
            SetContentView(Resource.Layout.activity_forgot_password);

            // A back-button toolbar with a back label, which also locks the drawer closed.
            SetupActionbar(true, GetString(Resource.String.back));
            btn_submit = FindViewById<Button>(Resource.Id.btn_submit);
            txtemail_layout = FindViewById<TextInputLayout>(Resource.Id.txtemail_layout);
            txt_forgot_password_email = FindViewById<TextInputEditText>(Resource.Id.txt_forgot_password_email);

            btn_submit.Click += (sender, e) =>
            {
                this.ShowLoading(false);

                // The work runs 500 ms after the tap, once the overlay is showing; invalid input
                // just hides the overlay again.
                new Handler().PostDelayed(async () =>
                {
                    if (!ValidateInputsFileds())
                    {
                        this.HideLoading();
                        return;
                    }

                    UserService service = new UserService();
                    // The service call runs on a thread-pool thread, so awaiting it keeps the UI
                    // thread free.
                    var result = await Task.Run(() => service.ForgotPassword(new ForgotPasswordModel { Email = txt_forgot_password_email.Text }));

                    // A false result shows no message; only the overlay is hidden.
                    if (result)
                    {

                        ModalHelper modal = new ModalHelper
                        {
                            Context = this,
                            Message = GetString(Resource.String.passwordrecovery),
                            Title = GetString(Resource.String.checkyouremail),
                            WithNegative = false,
                            WithPositive = true,
                            ModalType = ModalType.OkOnly
                        };
                        modal.ShowModal();
                    }

                    this.HideLoading();
                }, 500);
            };

            // Revalidates on every text change, so the tooltip appears or clears as the address is
            // typed.
            txt_forgot_password_email.TextChanged += (sender, e) =>
            {
                InputFieldChangeStatus(false, (int)ValidateFieldEnum.EmailInvalid, txt_forgot_password_email);
            };
        }

        /// <summary>
        /// Refreshes the tooltip for the current text, then returns the same validity check the
        /// tooltip used.
        /// </summary>
        private bool ValidateInputsFileds()
        {

            InputFieldChangeStatus(false, (int)ValidateFieldEnum.EmailInvalid, txt_forgot_password_email);

            return IsValid(txt_forgot_password_email.Text);
        }

        /// <summary>
        /// Shows or clears a validation tooltip for a field, and returns at once when hasFocus is
        /// true. Each tooltip's view Id is set to its ValidateFieldEnum value, which is how the
        /// previous one is found. Email fields are checked for format; any other type is checked
        /// only for empty text. A newly shown tooltip replaces the old entry in tooltipsViews; when
        /// the input is now valid, the old tooltip is clicked, dismissed and removed.
        /// </summary>
        private void InputFieldChangeStatus(bool hasFocus, int typeFieldValidate, TextInputEditText field)
        {
            if (hasFocus)
            {
                return;
            }

            View tooltip = null;
            var oldTooltip = tooltipsViews.FirstOrDefault(v => v.Id == typeFieldValidate);

            if (typeFieldValidate == (int)ValidateFieldEnum.EmailInvalid)
            {

                if (!IsValid(field.Text))
                {
                    tooltip = toolTipsManager.Show(ToolTipHelper.GetTooltipByField(this, field, this.FindViewById<RelativeLayout>(Resource.Id.fragmentLayout), ((ValidateFieldEnum)typeFieldValidate).GetEnumDescription(), true));
                    tooltip.Id = typeFieldValidate;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(field.Text))
                {
                    tooltip = toolTipsManager.Show(ToolTipHelper.GetTooltipByField(this, field, this.FindViewById<RelativeLayout>(Resource.Id.fragmentLayout), ((ValidateFieldEnum)typeFieldValidate).GetEnumDescription(), true));
                    tooltip.Id = typeFieldValidate;
                }
            }

            if (tooltip != null)
            {
                tooltipsViews.Remove(oldTooltip);
                tooltipsViews.Add(tooltip);
                return;
            }

            if (oldTooltip != null)
            {
                oldTooltip.PerformClick();
                toolTipsManager.Dismiss(oldTooltip, true);
                tooltipsViews.Remove(oldTooltip);
            }
        }
        /// <summary>
        /// True only for a non-empty address matching AppSettings.RegexEmailValidation, ignoring
        /// case; a null address makes Regex.IsMatch throw, and the catch returns false.
        /// </summary>
        private bool IsValid(string emailaddress)
        {
            try
            {
                bool isValid = Regex.IsMatch(emailaddress, RegexEmailValidation, RegexOptions.IgnoreCase);
                bool IsNullOrEmptyEmail = String.IsNullOrEmpty(emailaddress);
                return isValid && !IsNullOrEmptyEmail;
            }
            catch
            {
                return false;
            }
        }
        #endregion
        #region Events
        /// <summary>
        /// Overrides the base handler to use the slide animations instead of the base back
        /// animations.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    base.OnBackPressed();
                    Finish();
                    OverridePendingTransition(Resource.Animation.slide_up_nostalgia, Resource.Animation.slide_down_nostalgia);
                    return true;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Hardware back finishes with the same slide animation as the toolbar up button.
        /// </summary>
        public override void OnBackPressed()
        {
            base.OnBackPressed();
            Finish();
            OverridePendingTransition(Resource.Animation.slide_up_nostalgia, Resource.Animation.slide_down_nostalgia);
        }
        #endregion
    }
}
