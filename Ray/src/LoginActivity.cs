/*
 * Runs the sign-in screen. A login click first checks that the email and password fields are
 * non-empty. It then calls UserService.Login on a worker thread and stores the reply in
 * loginResult. A reply with an email is saved as JSON in shared preferences and becomes
 * BaseActivity.currentUser before MainActivity opens. The other buttons skip login or open
 * registration or password recovery, setting the AvoidLogin preference where they apply.
 * Validation tooltips are kept in tooltipsViews, and each view's Id is set to its
 * ValidateFieldEnum value so it can be found and replaced later.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.OS;
using AndroidX.DrawerLayout.Widget;
using Ray.Common;
using Ray.Common.Helpers;
using Ray.Models;
using Ray.Helpers;
using Ray.Models.Models.User;
using Ray.Services.Api;
using Newtonsoft.Json;
using Google.Android.Material.TextField;

namespace Ray
{
    [Activity(Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoginActivity : BaseActivity
    {
        Button btn_login, btn_continue;
        TextInputEditText txtUsername, txtPassword;
        TextInputLayout layoutUsername, layoutPassword;
        ImageView img_register;
        TextView forgot_password;
        /// <summary>
        /// Each login click replaces this value. A null value or an empty Email on it means the
        /// login failed, and SaveLoginInfoAndRedirect serialises whatever it holds.
        /// </summary>
        UserModel loginResult = new UserModel();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_login);

            btn_login = FindViewById<Button>(Resource.Id.btn_login);
            btn_continue = FindViewById<Button>(Resource.Id.btn_continue);
            img_register = FindViewById<ImageView>(Resource.Id.img_register);
            txtUsername = FindViewById<TextInputEditText>(Resource.Id.txtUsername);
            txtPassword = FindViewById<TextInputEditText>(Resource.Id.txtPassword);
            layoutUsername = FindViewById<TextInputLayout>(Resource.Id.layoutUsername);
            layoutPassword = FindViewById<TextInputLayout>(Resource.Id.layoutPassword);
            forgot_password = FindViewById<TextView>(Resource.Id.forgot_password);

           TextView labelWelcome = FindViewById<TextView>(Resource.Id.labelWelcome);
           TextView labelsign_up = FindViewById<TextView>(Resource.Id.labelsign_up);
           btn_continue.SetTypeface(RobotoBold, TypefaceStyle.Bold);
           labelWelcome.SetTypeface(RobotoRegular, TypefaceStyle.Normal);
           labelsign_up.SetTypeface(RobotoBold, TypefaceStyle.Bold);

            // Locks the drawer shut so the side menu can't be opened from the sign-in screen.
            drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);

            btn_login.Click += async delegate {
                // Validation runs before the loading indicator appears, so empty fields only show
                // tooltips and no service call is made.
                if (!ValidateInputsFileds())
                    return;

                RunOnUiThread(new Action(() =>
                {
                    ShowLoading(false);
                }));

                // Login is a synchronous call, so Task.Run moves it off the UI thread. The rest of
                // the handler continues once it returns.
                await Task.Run(() =>
                {
                    loginResult = new UserService().Login(new LoginModel
                    {
                        Email = layoutUsername.EditText.Text,
                        Password = layoutPassword.EditText.Text
                    });
                });

                HideLoading();

                // The null-conditional check treats a null reply the same as one whose Email is
                // null or empty. For example, a reply of new UserModel() with no email lands here.
                if (string.IsNullOrEmpty(loginResult?.Email))
                {
                    // The modal has only an OK button with an empty action, so the user stays on
                    // this screen with the fields unchanged.
                    var modalHelper = new ModalHelper()
                    {
                        Context = this,
                        Message = GetString(Resource.String.dont_match_username_password),
                        Title = GetString(Resource.String.login_fail),
                        PositiveAction = () => { },
                        WithPositive = true,
                        ModalType = Ray.Models.Enums.ModalType.OkOnlyWithAction,
                    };

                    modalHelper.ShowModal();
                }
                else
                    SaveLoginInfoAndRedirect(Models.Enums.LoginType.Common);
            };

            btn_continue.Click += delegate {
                // Continuing without an account sets AvoidLogin to true. SaveLoginInfoAndRedirect
                // sets it back to false after a real login.
                sharedPreferences.SaveKey<bool>(Models.Enums.SharedPreferencesKey.AvoidLogin.ToString(), true);

                Android.Content.Intent intent = new Android.Content.Intent(this, typeof(MainActivity));
                StartActivity(intent);
                OverridePendingTransition(Resource.Animation.slide_in, Resource.Animation.slide_out);
                // Finishing removes the sign-in screen, so Back from MainActivity does not return
                // here.
                Finish();
            };

            labelsign_up.Click += delegate
            {
                // Unlike the continue button, this does not call Finish, so Back from
                // RegisterActivity returns to this screen. The img_register handler below does the
                // same.
                sharedPreferences.SaveKey<bool>(Models.Enums.SharedPreferencesKey.AvoidLogin.ToString(), true);

                Android.Content.Intent intent = new Android.Content.Intent(this, typeof(RegisterActivity));
                StartActivity(intent);
                OverridePendingTransition(Resource.Animation.slide_in, Resource.Animation.slide_out);
            };

           img_register.Click += delegate {
                sharedPreferences.SaveKey<bool>(Models.Enums.SharedPreferencesKey.AvoidLogin.ToString(), true);

                Android.Content.Intent intent = new Android.Content.Intent(this, typeof(RegisterActivity));
                StartActivity(intent);
                OverridePendingTransition(Resource.Animation.slide_in, Resource.Animation.slide_out);
           };

            // Each edit re-checks only this field. A tooltip appears when it becomes empty and is
            // removed once it has text again.
            txtUsername.TextChanged += delegate {
                InputFieldChangeStatus(false, (int)Models.Enums.ValidateFieldEnum.LoginUserName, txtUsername);
            };

            txtPassword.TextChanged += delegate {
                InputFieldChangeStatus(false, (int)Models.Enums.ValidateFieldEnum.LoginPassword, txtPassword);
            };

            forgot_password.Click += (object sender, System.EventArgs e) =>
            {
                Android.Content.Intent intent = new Android.Content.Intent(this, typeof(ForgotPasswordActivity));
                StartActivity(intent);
                OverridePendingTransition(Resource.Animation.slide_in, Resource.Animation.slide_out);
            };
        }

        /// <summary>
        /// Stores the user JSON, then clears AvoidLogin, then records the login type, so a later
        /// start can restore the session from preferences. The static currentUser is set before
        /// navigation so MainActivity sees it.
        /// </summary>
        void SaveLoginInfoAndRedirect(Models.Enums.LoginType loginType)
        {
            sharedPreferences.SaveKey<string>(Models.Enums.SharedPreferencesKey.UserData.ToString(), JsonConvert.SerializeObject(loginResult));
            sharedPreferences.SaveKey<bool>(Models.Enums.SharedPreferencesKey.AvoidLogin.ToString(), false);
            sharedPreferences.SaveKey<string>(Models.Enums.SharedPreferencesKey.LoginType.ToString(), loginType.ToString());
            BaseActivity.currentUser = loginResult;
            Android.Content.Intent intent = new Android.Content.Intent(this, typeof(MainActivity));
            StartActivity(intent);
            OverridePendingTransition(Resource.Animation.slide_in, Resource.Animation.slide_out);
            Finish();
        }

        /// <summary>
        /// Both fields are checked before the result is computed, so both tooltips show at once
        /// even when only the first field is empty.
        /// </summary>
        bool ValidateInputsFileds()
        {
            InputFieldChangeStatus(false, (int)Models.Enums.ValidateFieldEnum.LoginUserName, txtUsername);
            InputFieldChangeStatus(false, (int)Models.Enums.ValidateFieldEnum.LoginPassword, txtPassword);

            return !string.IsNullOrEmpty(txtUsername.Text)
                    && !string.IsNullOrEmpty(txtPassword.Text);
        }

        /// <summary>
        /// Returns at once when hasFocus is true. Every caller in this class passes false.
        /// </summary>
        void InputFieldChangeStatus(bool hasFocus, int typeFieldValidate, TextInputEditText field)
        {
            if (hasFocus)
                return;

            // Finds the tooltip already shown for this field by the enum value stored as its Id.
            var oldView = tooltipsViews
                            .FirstOrDefault(v => v.Id == typeFieldValidate);

            if (string.IsNullOrEmpty(field.Text))
            {
                // The tooltip text is the description of the ValidateFieldEnum value. The new view
                // takes over that value as its Id so the next call can find it.
                var ttView = toolTipsManager.Show(ToolTipHelper.GetTooltipByField(this, field, FindViewById<RelativeLayout>(Resource.Id.root_layout), ((Models.Enums.ValidateFieldEnum)typeFieldValidate).GetEnumDescription(), true));
                ttView.Id = typeFieldValidate;
                tooltipsViews.Remove(oldView);
                tooltipsViews.Add(ttView);
            }
            else
            {
                if (oldView != null)
                {
                    // Clears an existing tooltip and drops it from the list. When the field has
                    // text and no tooltip exists, nothing happens.
                    oldView.PerformClick();
                    toolTipsManager.Dismiss(oldView, true);
                    tooltipsViews.Remove(oldView);
                }
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Runs for every request code and result, after the base handling.
            ShowLoading(false);
        }

        protected override void OnResume()
        {
            base.OnResume();
        }
    }
}
