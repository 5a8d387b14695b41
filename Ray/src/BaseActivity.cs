/*
 * Provides the shared shell that activities extend: it inflates a base layout holding a toolbar, a
 * side drawer and a loading overlay, and places each subclass's own layout inside that shell's
 * body area. OnCreate also registers a OneSignal handler that routes tapped notifications through
 * SplashActivity, with extras describing either a news item or a section. SetupActionbar wires the
 * toolbar and, when no back button is requested, builds the drawer menu from
 * RayApplication.appMenu. The drawer items and toolbar icons navigate to news, weather, live,
 * search, login, preferences or home screens. The selected category and the logged-in user are
 * static fields, so all activities built on this class share them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.DrawerLayout.Widget;
using AndroidX.Fragment.App;
using Com.OneSignal;
using Com.OneSignal.Abstractions;
using Com.Tomergoldst.Tooltips;
using Google.Android.Material.Navigation;
using Newtonsoft.Json;
using Ray.Common;
using Ray.Common.Helpers;
using Ray.Controls;
using Ray.Helpers;
using Ray.Models.Enums;
using Ray.Models.Models.Menu;
using Ray.Models.Models.User;
using BumpTech.GlideLib;
using static Ray.Common.AppSettings;

namespace Ray
{
    /// <summary>
    /// Also implements the tooltip listener so subclasses can show validation tooltips through
    /// toolTipsManager; the dismissal callback does nothing.
    /// </summary>
    public class BaseActivity : AppCompatActivity, ToolTipsManager.ITipListener
    {
        #region Properties
        /// <summary>
        /// Name of the last category opened from the drawer, held statically so it carries across
        /// activities; CleanSelectedCategory resets it.
        /// </summary>
        private static string currentCategory = string.Empty;

        /// <summary>
        /// Each font getter loads a new Typeface from the app assets on every access and caches
        /// nothing, so code that uses a font repeatedly can keep the returned instance in a local.
        /// </summary>
        public Typeface SourceSerifProBold
        {
            get { return Typeface.CreateFromAsset(Assets, "SourceSerifPro-Bold.ttf"); }
        }

        public Typeface SourceSerifProRegular
        {
            get { return Typeface.CreateFromAsset(Assets, "SourceSerifPro-Regular.ttf"); }
        }

        public Typeface SourceSerifProSemibold
        {
            get { return Typeface.CreateFromAsset(Assets, "SourceSerifPro-Semibold.ttf"); }
        }

        public Typeface RobotoBold
        {
            get { return Typeface.CreateFromAsset(Assets, "Roboto-Bold.ttf"); }
        }

        public Typeface RobotoBlack
        {
            get { return Typeface.CreateFromAsset(Assets, "Roboto-Black.ttf"); }
        }

        public Typeface RobotoRegular
        {
            get { return Typeface.CreateFromAsset(Assets, "Roboto-Regular.ttf"); }
        }

        public Typeface RobotoThin
        {
            get { return Typeface.CreateFromAsset(Assets, "Roboto-Thin.ttf"); }
        }

        public Typeface RobotoLight
        {
            get { return Typeface.CreateFromAsset(Assets, "Roboto-Light.ttf"); }
        }

        public bool HasStatusBar { get; set; } = true;

        #endregion

        #region Variables
        public CustomDrawerLayout drawerLayout;
        public NavigationView navigationView;
        /// <summary>
        /// Tooltips currently shown, each tagged with an Id so a later validation pass can find it
        /// and replace or dismiss it.
        /// </summary>
        public List<View> tooltipsViews;
        public ToolTipsManager toolTipsManager;
        /// <summary>
        /// Subclass layout inflated by SetContentView; ShowLoading and HideLoading toggle its
        /// visibility.
        /// </summary>
        protected View contentView;
        protected RelativeLayout bodyLayout;
        protected View loadingView;
        protected IMenu menu;
        protected AndroidX.AppCompat.Widget.Toolbar toolbar;
        private bool isMenuSetted = false;
        protected SharedPreferencesHelper sharedPreferences;
        /// <summary>
        /// User loaded by LoadUserData; static, so one login state is shared by all activities
        /// derived from this class, and null after DeleteUserData.
        /// </summary>
        protected static UserModel currentUser;
        protected static string selectedMenuName;
        /// <summary>
        /// Node id of the drawer category currently open; 0 means none, which makes the toolbar
        /// home icon do nothing.
        /// </summary>
        protected static int selectedMenuCategoryId;
        private bool navigationItemSelected;
        #endregion
        #region Public and Protected Methods

        /// <summary>
        /// Sets up the base layout that the overridden SetContentView relies on. Subclasses must
        /// call base.OnCreate before their own SetContentView, because bodyLayout is looked up
        /// inside activity_base.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                // Calls the framework version directly, because this class's override would try to
                // insert the layout into a bodyLayout that does not exist yet.
                base.SetContentView(Resource.Layout.activity_base);
                sharedPreferences = new SharedPreferencesHelper(this);

                toolTipsManager = new ToolTipsManager(this);
                tooltipsViews = new List<View>();

                drawerLayout = FindViewById<CustomDrawerLayout>(Resource.Id.drawer_layout);
                loadingView = FindViewById<View>(Resource.Id.loadingView);
                toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
                navigationView = FindViewById<NavigationView>(Resource.Id.navigationView);
                // Handles a tapped push notification, and acts only when the payload has a
                // notificationType key. "note" needs a non-empty id, which is converted to an int
                // and passed as NewsId; "section" needs a non-empty categoryName. Both reopen the
                // app through SplashActivity with NotificationType set, which
                // IsPushNotificationPending later reads. Any other type, or a missing id or name,
                // leaves the tap with no redirect.
                NotificationOpened notificationOpened = delegate (OSNotificationOpenedResult result)
                {
                    try
                    {
                        var additionalData = result.notification.payload.additionalData;
                        if (additionalData.Count > 0)
                        {
                            var intent = new Intent(this, typeof(SplashActivity));
                            if (additionalData.ContainsKey("notificationType"))
                            {
                                string type = additionalData["notificationType"].ToString();
                                switch (type)
                                {
                                    case "note":
                                        if (!string.IsNullOrEmpty(additionalData["id"]?.ToString()))
                                        {
                                            // A non-numeric id makes Convert.ToInt32 throw; the
                                            // catch below only logs the stack trace, so no screen
                                            // opens.
                                            var id = Convert.ToInt32(additionalData["id"]?.ToString());
                                            intent.PutExtra(Extras.NewsId.ToString(), id);
                                            intent.PutExtra(Extras.NotificationType.ToString(), "note");
                                            StartActivity(intent);//redirects
                                        }
                                        break;
                                    case "section":
                                        if (!string.IsNullOrEmpty(additionalData["categoryName"]?.ToString()))
                                        {
                                            var categoryName = additionalData["categoryName"]?.ToString();
                                            intent.PutExtra(Extras.NewsCategoryName.ToString(), categoryName);
                                            intent.PutExtra(Extras.NotificationType.ToString(), "section");
                                            StartActivity(intent);//redirects
                                        }
                                        break;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        System.Console.WriteLine(e.StackTrace);
                    }
                };

                // Initializes OneSignal with the app id and the handler above; notifications that
                // arrive while the app is in the foreground are still shown as system
                // notifications.
                OneSignal.Current.StartInit(AppSettings.OneSignalAppId)
                           .HandleNotificationOpened(notificationOpened)
                           .InFocusDisplaying(OSInFocusDisplayOption.Notification)
                           .EndInit();

                // Runs on first launch only: it subscribes the device, records push as enabled,
                // then sets AppAlreadyInitialized so this block is skipped on later launches while
                // the preferences persist.
                if (!sharedPreferences.GetKey<bool>(SharedPreferencesKey.AppAlreadyInitialized.ToString()))
                {
                    OneSignal.Current.SetSubscription(true);
                    sharedPreferences.SaveKey(SharedPreferencesKey.IsPushNotificationEnabled.ToString(), true);
                    sharedPreferences.SaveKey(SharedPreferencesKey.AppAlreadyInitialized.ToString(), true);
                }

                // OneSignal delivers the user id and push token to IdsAvailable through this
                // callback.
                OneSignal.Current.IdsAvailable(new IdsAvailableCallback(IdsAvailable));
            }
            catch (Exception)
            {
                // Any failure in the setup above shows a configuration-error dialog; its negative
                // action ends the process with exit code 0.
                ModalHelper modal = new ModalHelper
                {
                    Context = this,
                    Message = GetString(Resource.String.wrongConfig),
                    Title = GetString(Resource.String.attention),
                    NegativeAction = () => { System.Environment.Exit(0); },
                    PositiveAction = null,
                    WithNegative = true,
                    WithPositive = true,
                    ModalType = ModalType.OkCancel
                };
                modal.ShowModal();
            }
        }

        /// <summary>
        /// Keeps only the OneSignal user id on the application object; the push token is not
        /// stored.
        /// </summary>
        private void IdsAvailable(string userID, string pushToken)
        {
            ((RayApplication)Application).OneSignalUserId = userID;
        }

        /// <summary>
        /// Hides only the toolbar view; SupportActionBar settings are left as they are.
        /// </summary>
        public void HideActionBar()
        {
            toolbar.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Configures the toolbar in one of two modes. With showBackButton, the home button becomes
        /// a tinted back arrow and the drawer is locked closed. Otherwise a drawer toggle is
        /// attached, the drawer is unlocked and the side menu is built. With showToolbar false it
        /// returns before SetSupportActionBar, leaving the toolbar unconfigured.
        /// </summary>
        public void SetupActionbar(bool showBackButton = false, string additionalActionbarTitle = null, bool showToolbar = true)
        {
            if (!showToolbar)
            {
                return;
            }

            SetSupportActionBar(toolbar);
            TextView txtTitle = toolbar.FindViewById<TextView>(Resource.Id.txtTitle);
            ImageView imgBroadcast = toolbar.FindViewById<ImageView>(Resource.Id.imgBroadcast);
            ImageView imgSearch = toolbar.FindViewById<ImageView>(Resource.Id.imgSearch);
            ImageView imgHome = toolbar.FindViewById<ImageView>(Resource.Id.imgHome);
            ImageView imgMagazine = toolbar.FindViewById<ImageView>(Resource.Id.imgMagazine);

            // Hides the magazine icon once the device clock reaches a fixed cutoff.
            if (DateTime.Now >= new DateTime(2021, 10, 1))
                imgMagazine.Visibility = ViewStates.Gone;

            if (showBackButton)
            {
                Drawable indicator = GetDrawable(Resource.Drawable.ic_arrow_back);
                indicator.SetColorFilter(Color.ParseColor(GetString(Resource.Color.primaryTextColor)), PorterDuff.Mode.SrcAtop);
                SupportActionBar.SetHomeAsUpIndicator(indicator);
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetDisplayShowTitleEnabled(false);
                drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeLockedClosed);
            }
            else
            {
                SupportActionBar.SetDisplayShowTitleEnabled(false);//Se no mostramos el titulo de la actionbar
                // The toggle must be added as a drawer listener, and SyncState called, for its
                // icon to follow the drawer's open or closed state.
                ActionBarDrawerToggle drawerToggle = new ActionBarDrawerToggle(this, drawerLayout, toolbar, Resource.String.drawer_open, Resource.String.drawer_close);
                drawerToggle.DrawerArrowDrawable.Color = (int)Color.ParseColor(GetString(Resource.Color.primaryTextColor));
                drawerLayout.AddDrawerListener(drawerToggle);
                drawerLayout.SetDrawerLockMode(DrawerLayout.LockModeUnlocked);
                drawerToggle.SyncState();
                SetupSideMenu();
            }

            // The search image view is given the tinted magazine-menu drawable in place of its
            // layout image; its click still opens search.
            var drawableMenu = GetDrawable(Resource.Drawable.ic_menu_magazine);
            drawableMenu.SetColorFilter(Color.ParseColor(GetString(Resource.Color.primaryColor)), PorterDuff.Mode.SrcAtop);
            imgSearch.SetImageDrawable(drawableMenu);

            imgBroadcast.Click += (sender, e) =>
            {
                GoToLiveActivity();
            };
            imgSearch.Click += (sender, e) =>
            {
                GoToSearchActivity();
            };

            // Home only navigates while a drawer category is selected; when selectedMenuCategoryId
            // is 0 the tap is ignored.
            imgHome.Click += (sender, e) =>
            {
                if (selectedMenuCategoryId != 0)
                {
                    GoToHomeActivity();
                }
            };

            // A custom title replaces the broadcast icon; without one the icon shows and the title
            // is hidden.
            if (additionalActionbarTitle != null)
            {
                txtTitle.Visibility = ViewStates.Visible;
                imgBroadcast.Visibility = ViewStates.Gone;
                txtTitle.SetTypeface(RobotoLight, TypefaceStyle.Normal);
                txtTitle.Text = additionalActionbarTitle;
            }
            else
            {
                imgBroadcast.Visibility = ViewStates.Visible;
                txtTitle.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Instead of replacing the whole window, inflates the given layout and appends it to
        /// bodyLayout inside activity_base, so the toolbar, drawer and loading overlay remain. The
        /// content frame is passed only to resolve layout parameters (attachToRoot is false), and
        /// the size is then forced to match the parent. A second call appends another view, and
        /// contentView then refers only to the latest.
        /// </summary>
        public override void SetContentView(int layoutResID)
        {
            bodyLayout = FindViewById<RelativeLayout>(Resource.Id.bodyLayout);
            LayoutInflater inflater = LayoutInflater;
            contentView = inflater.Inflate(layoutResID, FindViewById(Android.Resource.Id.Content) as ViewGroup, false);
            ViewGroup.LayoutParams layoutParams = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            contentView.LayoutParameters = layoutParams;
            bodyLayout.AddView(contentView);
        }

        /// <summary>
        /// Resets the shared category state, so the toolbar home icon stops navigating until a
        /// category is picked again.
        /// </summary>
        protected void CleanSelectedCategory()
        {
            selectedMenuCategoryId = 0;
            selectedMenuName = string.Empty;
            currentCategory = string.Empty;
        }

        /// <summary>
        /// Builds the drawer entries in this order: Home; each appMenu item except the one whose
        /// NodeId equals AppSettings.HomeId; then Clima, En vivo and Buscar.
        /// </summary>
        public void SetupSideMenu()
        {
            if (!isMenuSetted)
            {
                var headerView = navigationView.FindViewById<RelativeLayout>(Resource.Id.layout_header);
                var menuItemsSeparator = navigationView.FindViewById<LinearLayout>(Resource.Id.layoutMenuItemsSeparator);

                // One shared params instance gives every entry except Home a 6-pixel top margin.
                LinearLayout.LayoutParams layoutParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                layoutParams.SetMargins(0, 6, 0, 0);

                // Fills in the header and the login, register and preferences links before the
                // list items are added.
                LoadHeaderData(headerView, menuItemsSeparator);

                var linearLayoutMenuItems = navigationView.FindViewById<LinearLayout>(Resource.Id.layoutMenuItems);

                var txtHome = new TextView(this);
                txtHome.TextSize = 19;
                txtHome.SetTextColor(Android.Graphics.Color.White);
                txtHome.Text = "Home";
                txtHome.SetTypeface(RobotoLight, TypefaceStyle.Normal);
                txtHome.Click += (sender, e) =>
                {
                    //redirect right here
                    GoToHomeActivity();
                };

                linearLayoutMenuItems.AddView(txtHome);

                foreach (var item in RayApplication.appMenu)
                {
                    if (item.NodeId != AppSettings.HomeId)
                    {
                        var txtMenItem = new TextView(this);
                        // The view id is the node id plus one; for example, node 12 gets view id
                        // 13.
                        txtMenItem.Id = item.NodeId + 1;
                        txtMenItem.TextSize = 19;
                        txtMenItem.SetTextColor(Android.Graphics.Color.White);
                        txtMenItem.LayoutParameters = layoutParams;
                        txtMenItem.Text = item.Title;
                        txtMenItem.SetTypeface(RobotoLight, TypefaceStyle.Normal);
                        // On click it shows the transparent overlay and closes the drawer, then
                        // stops with a dialog if there is no connection. Otherwise it resolves the
                        // category id by name and updates the shared selection. An item whose Url
                        // contains "http" opens outside the app through an ACTION_VIEW intent; any
                        // other item opens NewsActivity with the category id and name.
                        txtMenItem.Click += (sender, e) =>
                        {
                            this.ShowLoading(false);
                            this.drawerLayout.CloseDrawers();
                            if (!ConectivityHelper.CheckForInternetConnection())
                            {
                                ModalHelper modal = new ModalHelper
                                {
                                    Context = this,
                                    Message = GetString(Resource.String.cantconnectinternet),
                                    Title = GetString(Resource.String.nointernet),
                                    WithNegative = false,
                                    WithPositive = true,
                                    ModalType = ModalType.OkOnly
                                };
                                modal.ShowModal();
                                this.HideLoading();
                                return;
                            }

                            // Looks the category up by its displayed title, ignoring case,
                            // trailing spaces and diacritics; a title with no match yields 0.
                            selectedMenuCategoryId = GetCategoryIdByName(txtMenItem.Text);

                            if (currentCategory == txtMenItem.Text)
                            {
                                navigationItemSelected = false;
                            }

                            selectedMenuName = txtMenItem.Text.FirstCharToUpper();
                            currentCategory = txtMenItem.Text.FirstCharToUpper();

                            // Matches the menu entry again by title, ignoring case, to read its
                            // Url; the result is null when no title matches.
                            string menuItemUrl = RayApplication.appMenu.FirstOrDefault(x => x.Title.ToUpper() == selectedMenuName.ToUpper())?.Url;

                            if (!string.IsNullOrEmpty(menuItemUrl) && menuItemUrl.Contains("http"))
                            {
                                var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(menuItemUrl));
                                // NewTask lets the external viewer start in its own task.
                                intent.AddFlags(ActivityFlags.NewTask);
                                StartActivity(intent);
                            }
                            else
                            {
                                Intent intent = new Intent(this, typeof(NewsActivity));
                                intent.PutExtra(Extras.NewsCategoryId.ToString(), selectedMenuCategoryId);
                                intent.PutExtra(Extras.NewsCategoryName.ToString(), selectedMenuName);
                                this.ShowLoading(false);
                                StartActivity(intent);
                                OverridePendingTransition(Resource.Animation.enter_anim, Resource.Animation.exit_anim);
                            }
                        };
                        linearLayoutMenuItems.AddView(txtMenItem);
                    }
                }

                var txtTiempo = new TextView(this);
                txtTiempo.TextSize = 19;
                txtTiempo.SetTextColor(Android.Graphics.Color.White);
                txtTiempo.Text = "Clima";
                txtTiempo.LayoutParameters = layoutParams;
                txtTiempo.SetTypeface(RobotoLight, TypefaceStyle.Normal);
                // The weather entry shows the loading overlay but leaves the selected category in
                // place, unlike the live and search entries.
                txtTiempo.Click += (sender, e) =>
                {
                    this.ShowLoading(false);
                    this.drawerLayout.CloseDrawers();
                    Intent intent = new Intent(this, typeof(WeatherActivity));
                    StartActivity(intent);
                    OverridePendingTransition(Resource.Animation.enter_anim, Resource.Animation.exit_anim);
                };

                linearLayoutMenuItems.AddView(txtTiempo);

                var txtEnVivo = new TextView(this);
                txtEnVivo.LayoutParameters = layoutParams;
                txtEnVivo.TextSize = 19;
                txtEnVivo.SetTextColor(Android.Graphics.Color.White);
                txtEnVivo.Text = "En vivo";
                txtEnVivo.SetTypeface(RobotoLight, TypefaceStyle.Normal);
                txtEnVivo.Click += (sender, e) =>
                {
                    GoToLiveActivity();
                };

                linearLayoutMenuItems.AddView(txtEnVivo);

                var txtBuscar = new TextView(this);
                txtBuscar.LayoutParameters = layoutParams;
                txtBuscar.TextSize = 19;
                txtBuscar.SetTextColor(Android.Graphics.Color.White);
                txtBuscar.Text = "Buscar";
                txtBuscar.SetTypeface(RobotoLight, TypefaceStyle.Normal);
                txtBuscar.Click += (sender, e) =>
                {
                    GoToSearchActivity();
                };

                linearLayoutMenuItems.AddView(txtBuscar);

                // Raises the navigation view above its siblings in the drawer's z-order.
                navigationView.BringToFront();
            }
        }

        /// <summary>
        /// Live, search and home navigation all clear the selected category and close the drawer
        /// first; only home skips the loading overlay.
        /// </summary>
        private void GoToLiveActivity()
        {
            this.ShowLoading(false);
            CleanSelectedCategory();
            this.drawerLayout.CloseDrawers();
            Intent intent = new Intent(this, typeof(LiveActivity));
            StartActivity(intent);
            OverridePendingTransition(Resource.Animation.enter_anim, Resource.Animation.exit_anim);
        }

        private void GoToSearchActivity()
        {
            this.ShowLoading(false);
            CleanSelectedCategory();

            this.drawerLayout.CloseDrawers();

            Intent intent = new Intent(this, typeof(SearchActivity));
            StartActivity(intent);
            OverridePendingTransition(Resource.Animation.enter_anim, Resource.Animation.exit_anim);
        }

        private void GoToHomeActivity()
        {
            CleanSelectedCategory();
            this.drawerLayout.CloseDrawers();
            Intent intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);
            OverridePendingTransition(Resource.Animation.enter_anim, Resource.Animation.exit_anim);
        }

        /// <summary>
        /// With hideLayout true, the content is swapped for the loading view. With false, the
        /// content stays visible beneath a transparent loading view brought to the front over it.
        /// </summary>
        public void ShowLoading(bool hideLayout)
        {
            if (hideLayout)
            {
                contentView.Visibility = ViewStates.Gone;
                loadingView.Visibility = ViewStates.Visible;
            }
            else
            {
                loadingView.Visibility = ViewStates.Visible;
                loadingView.Background = new ColorDrawable(Color.Transparent);
                loadingView.BringToFront();
            }
        }

        /// <summary>
        /// Does nothing when loadingView is null; otherwise restores both views, whichever
        /// ShowLoading mode was used.
        /// </summary>
        public void HideLoading()
        {
            if (loadingView != null)
            {
                loadingView.Visibility = ViewStates.Gone;
                contentView.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Reads the stored user JSON. It returns false and sets an empty UserModel when nothing is
        /// stored, and returns true after deserializing into the shared currentUser.
        /// </summary>
        public bool LoadUserData()
        {
            var json = sharedPreferences.GetKey<string>(SharedPreferencesKey.UserData.ToString());
            if (string.IsNullOrEmpty(json))
            {
                currentUser = new UserModel();
                return false;
            }

            UserModel user = JsonConvert.DeserializeObject<UserModel>(json);
            currentUser = user;
            return true;
        }

        /// <summary>
        /// Clears both the stored JSON and the shared currentUser, which LoadHeaderData then treats
        /// as logged out.
        /// </summary>
        public void DeleteUserData()
        {
            sharedPreferences.RemoveKey(SharedPreferencesKey.UserData.ToString());
            currentUser = null;
        }

        /// <summary>
        /// Shows the logged-in header when currentUser has an email: name, profile picture and
        /// login link, with the register link hidden. Otherwise only the register link shows. Click
        /// handlers are attached on every call, so repeated calls on the same views stack handlers.
        /// </summary>
        public void LoadHeaderData(RelativeLayout headerView, LinearLayout menuItemsSeparator)
        {
            if (navigationView == null)
            {
                return;
            }

            var imgUserImageProfile = headerView.FindViewById<ImageView>(Resource.Id.imgUserImageProfile);
            var txtUsername = headerView.FindViewById<TextView>(Resource.Id.txtUsername);
            var txtLogin = menuItemsSeparator.FindViewById<TextView>(Resource.Id.txtLogin);
            var txtRegister = menuItemsSeparator.FindViewById<TextView>(Resource.Id.txtRegister);
            var txtPreferences = menuItemsSeparator.FindViewById<TextView>(Resource.Id.txtPreferences);

            txtRegister.Click += (sender, e) =>
           {
               this.drawerLayout.CloseDrawers();
               Intent intent = new Intent(this, typeof(LoginActivity));
               StartActivity(intent);
               OverridePendingTransition(Resource.Animation.enter_anim, Resource.Animation.exit_anim);
           };

            // This link deletes the user data before opening LoginActivity and finishes the
            // current screen, so it acts as a sign-out when shown to a logged-in user.
            txtLogin.Click += (sender, e) =>
           {
               this.drawerLayout.CloseDrawers();
               DeleteUserData();
               Intent intent = new Intent(this, typeof(LoginActivity));
               StartActivity(intent);
               OverridePendingTransition(Resource.Animation.enter_anim, Resource.Animation.exit_anim);
               Finish();
           };

            txtPreferences.Click += (sender, e) =>
            {
                this.drawerLayout.CloseDrawers();
                Intent intent = new Intent(this, typeof(PreferencesActivity));
                StartActivity(intent);
                OverridePendingTransition(Resource.Animation.enter_anim, Resource.Animation.exit_anim);
            };

            txtLogin.SetTypeface(RobotoThin, TypefaceStyle.Normal);
            txtRegister.SetTypeface(RobotoThin, TypefaceStyle.Normal);
            txtPreferences.SetTypeface(RobotoThin, TypefaceStyle.Normal);

            // A null currentUser also takes the logged-out branch.
            if (!string.IsNullOrEmpty(currentUser?.Email))
            {
                txtRegister.Visibility = ViewStates.Gone;

                txtLogin.Visibility = ViewStates.Visible;

                txtUsername.Text = $"{currentUser.FirstName} {currentUser.LastName}";
                txtUsername.SetTypeface(RobotoBold, TypefaceStyle.Bold);

                headerView.Visibility = ViewStates.Visible;
                // Facebook logins load the avatar from AppSettings.FacebookImageUrl filled with
                // the Facebook id; other logins use AppSettings.ImageUrl with the stored image
                // path.
                if (sharedPreferences.GetKey<string>(SharedPreferencesKey.LoginType.ToString()) == LoginType.Facebook.ToString())
                    Glide.With(this).Load(string.Format(AppSettings.FacebookImageUrl, currentUser.FacebookId)).Into(imgUserImageProfile);
                else
                    Glide.With(this).Load(string.Format(AppSettings.ImageUrl, currentUser.ProfileImagePath)).Into(imgUserImageProfile);
            }
            else
            {
                headerView.Visibility = ViewStates.Gone;
                txtRegister.Visibility = ViewStates.Visible;
                txtLogin.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// True when the launching intent carries the NotificationType extra added by the
        /// notification handler in OnCreate.
        /// </summary>
        protected bool IsPushNotificationPending()
        {
            var pushNotificationType = Intent.GetStringExtra(Extras.NotificationType.ToString());

            return !string.IsNullOrEmpty(pushNotificationType);
        }

        /// <summary>
        /// The toolbar home or up button goes back with the reverse animation; every other item is
        /// reported as handled without doing anything.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    base.OnBackPressed();
                    Finish();
                    OverridePendingTransition(Resource.Animation.enter_anim_back, Resource.Animation.exit_anim_back);
                    return true;
                default:
                    return true;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        public void OnTipDismissed(View p0, int p1, bool p2)
        {
        }

        /// <summary>
        /// Returns the Url path when the menu Url has more than one slash, and the title otherwise.
        /// For example, "/a/b" splits into three parts and 3 - 1 = 2 &gt; 1, giving "a/b"; "/a"
        /// splits into two parts, giving the title.
        /// </summary>
        public static string GetNavegableCategoryById(int id)
        {
            AppMenuModel model = RayApplication.appMenu.FirstOrDefault(x => x.NodeId == id);

            if (model.Url.Split("/", StringSplitOptions.None).Length - 1 > 1)  // test if url includes other words besides the category
            {
                return model.Url.TrimStart('/');
            }

            return model.Title;
        }

        protected bool IsDarkModeEnabled()
        {
            // Masks out everything but the night bits of the configuration; only NightYes counts
            // as dark, so an undefined mode returns false.
            UiMode nightMode = this.ApplicationContext.Resources.Configuration.UiMode & UiMode.NightMask;

            if (nightMode == UiMode.NightYes)
            {
                return true;
            }

            return false;
        }
     
        /// <summary>
        /// Compares lowercased titles with trailing whitespace trimmed and diacritics removed. When
        /// nothing matches, FirstOrDefault yields null, reading NodeId throws, and the catch
        /// returns 0.
        /// </summary>
        public int GetCategoryIdByName(string categoryName)
        {
            try
            {
                return RayApplication.appMenu.FirstOrDefault(c => c.Title.ToLower().TrimEnd().RemoveDiacritics() == categoryName.ToLower().TrimEnd().RemoveDiacritics()).NodeId;
            }
            catch
            {
                return 0;
            }
        }


        #endregion
    }
}
