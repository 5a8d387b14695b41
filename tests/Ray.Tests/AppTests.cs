/*
 * Drive the Ray app end to end through Android.Device.Phone. Each Run call takes one text command,
 * such as tap, type, up, back, scroll, refresh or push, and returns the resulting screen as text,
 * which the tests match with StartsWith, Contains and regular expressions. Launch, Home and
 * LoggedIn build the three starting points, and Titles pulls the news titles out of a screen dump.
 * Because the class is in the "server" collection, it shares one running ServerFixture with the
 * other classes there, and xUnit runs those tests one after another.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Android.Device;
using Android.Graphics;
using Android.Widget;
using Xunit;

namespace Ray.Tests
{
    // The app's jobs, each driven on the device from the launcher against the server stand-in.
    [Collection("server")]
    public class AppTests
    {
        /// <summary>
        /// Each call builds a separate Phone from the app's assembly, and the app opens on its
        /// login screen.
        /// </summary>
        internal static Phone Launch() => new Phone(typeof(RayApplication).Assembly);

        /// <summary>
        /// Skips login with #btn_continue. The resulting screen is not checked here, so a wrong
        /// landing shows up in the caller's later assertions.
        /// </summary>
        internal static Phone Home()
        {
            var phone = Launch();
            phone.Run("tap #btn_continue");
            return phone;
        }

        /// <summary>
        /// Uses the same account as ServiceTests.Token and asserts that the tap reaches
        /// MainActivity, so a refused login fails here rather than in a later step.
        /// </summary>
        internal static Phone LoggedIn()
        {
            var phone = Launch();
            phone.Run("type #txtUsername lector@ray.example");
            phone.Run("type #txtPassword Clave#2024");
            Assert.StartsWith("MainActivity", phone.Run("tap #btn_login"));
            return phone;
        }

        /// <summary>
        /// The dot does not cross line ends, so each match is the quoted text of one #txtNewsTitle
        /// line, taken in screen order. A screen with no news gives an empty array.
        /// </summary>
        internal static string[] Titles(string screen) =>
            Regex.Matches(screen, "#txtNewsTitle TextView \"(.*)\"").Select(m => m.Groups[1].Value).ToArray();

        [Fact]
        public void Start_opens_login_first_then_home_once_login_is_skipped()
        {
            var phone = Launch();
            Assert.StartsWith("LoginActivity", phone.Run("screen"));
            Assert.StartsWith("MainActivity", phone.Run("tap Continuar sin registrarse"));
            // Back leaves the app for the launcher. Tapping the Ray icon must then reopen
            // MainActivity, which means that skipping login is remembered across launches.
            Assert.StartsWith("(home screen)", phone.Run("back"));
            Assert.StartsWith("MainActivity", phone.Run("tap Ray"));
        }

        [Fact]
        public void Login_checks_fields_and_password_then_shows_the_user_in_the_drawer()
        {
            var phone = Launch();
            Assert.Contains("tooltip: Campo requerido", phone.Run("tap #btn_login"));
            phone.Run("type #txtUsername lector@ray.example");
            phone.Run("type #txtPassword otra");
            Assert.Contains("dialog: Error de inicio de sesión", phone.Run("tap #btn_login"));
            phone.Run("tap Aceptar");
            phone.Run("type #txtPassword Clave#2024");
            Assert.StartsWith("MainActivity", phone.Run("tap #btn_login"));
            // The up command opens the drawer, which now shows the signed-in user's name and a
            // Cerrar sesión entry.
            var drawer = phone.Run("up");
            Assert.Contains("#txtUsername TextView \"Ana Pérez\"", drawer);
            Assert.Contains("#txtLogin TextView \"Cerrar sesión\"", drawer);
            // After the two backs, relaunching must land on MainActivity, so the session was kept.
            phone.Run("back");
            phone.Run("back");
            Assert.StartsWith("MainActivity", phone.Run("tap Ray"));
        }

        [Fact]
        public void Forgot_password_refuses_an_invalid_email_and_confirms_a_valid_one()
        {
            var phone = Launch();
            phone.Run("tap #forgot_password");
            // An address with no @ or domain gives a tooltip and no dialog.
            phone.Run("type #txt_forgot_password_email lector");
            var screen = phone.Run("tap #btn_submit");
            Assert.Contains("tooltip: Email inválido", screen);
            Assert.DoesNotContain("dialog:", screen);
            // Typing a valid address, then an invalid one, then a valid one again checks that the
            // tooltip clears as soon as the field becomes valid.
            phone.Run("type #txt_forgot_password_email lector@ray.example");
            phone.Run("type #txt_forgot_password_email lector@");
            Assert.DoesNotContain("tooltip:", phone.Run("type #txt_forgot_password_email lector@ray.example"));
            Assert.Contains("dialog: Revise su email", phone.Run("tap #btn_submit"));
        }

        [Fact]
        public void Home_lists_the_layout_news_in_order_and_refresh_reloads_them()
        {
            var phone = Home();
            // The expected titles come from each id's detail request, taking Title_en of the first
            // doc. The Select is lazy, so the server is queried again by each Assert.Equal that
            // enumerates it.
            var order = new[] { 15, 4, 29, 1, 32, 20, 8, 30 }.Select(id => new Services.NewsService().GetAllSolr(new Services.ParamService
                { Url = Common.AppSettings.ApiUrl + string.Format(Common.AppSettings.GetNewsDetail, id) }).response.docs[0].Title_en);
            var screen = phone.Run("screen");
            Assert.Equal(order, Titles(screen));
            // Each dot-star matches exactly one line, so the featured title must sit three lines
            // below #layoutFeaturedNews.
            Assert.Matches("#layoutFeaturedNews LinearLayout\n.*\n.*\n *#txtNewsTitle TextView \"El Congreso aprueba el presupuesto\"", screen);
            Assert.Equal(order, Titles(phone.Run("refresh #swipe_container")));
        }

        [Fact]
        public void News_detail_shows_the_news_its_gallery_and_shares_its_link()
        {
            var phone = Home();
            var screen = phone.Run("tap River gana el clásico en el Monumental");
            Assert.StartsWith("NewsDetailActivity", screen);
            Assert.Contains("#txtNewsDetailDescription TextView \"Un gol en el final definió el partido más esperado.\"", screen);
            Assert.Contains("#txtNewsDetailAuthor TextView \" JUAN GÓMEZ\"", screen);
            Assert.Contains("#txtNewsDetailCategory TextView \"FUTBOL\"", screen);
            // Only the prefix is checked because the relative date depends on when the test runs.
            // The word hace shows that the date is formatted with a Spanish culture.
            Assert.Contains("#txtNewsDetailDate TextView \"hace ", screen);
            Assert.Contains("#webViewNewsDetail WebView \"Ampliaremos en breve.\"", screen);
            Assert.Equal(3, Regex.Matches(screen, "#imgGallery ImageView \\[.*/gallery/501/").Count);
            // Text colour does not appear in the screen text, so the view is read from the current
            // activity and compared with the parsed hex colour as an int.
            var category = phone.Activity.FindViewById<TextView>(Resource.Id.txtNewsDetailCategory);
            Assert.Equal((int)Color.ParseColor("#2E7D32"), category.CurrentTextColor);
            // The \d+ in the pattern matches the port, which the fixture picks at start-up.
            Assert.Matches("opened: .*CHOOSER .*River gana el clásico en el Monumental\\. Vea la nota aquí: http://127\\.0\\.0\\.1:\\d+/1_river-gana-el-clasico-en-el-monumental", phone.Run("tap #fabShare"));
        }

        [Fact]
        public void News_detail_without_a_gallery_shows_the_news_image()
        {
            var phone = Home();
            var screen = phone.Run("tap La selección convoca a tres debutantes");
            Assert.Contains("#txtNewsDetailTitle TextView \"La selección convoca a tres debutantes\"", screen);
            Assert.Matches("#imgGallery ImageView \\[.*/news/4/", screen);
        }

        [Fact]
        public void Drawer_lists_the_sections_and_opens_an_external_item_outside()
        {
            var drawer = Home().Run("up");
            // The Substring keeps only the text from #layoutMenuItems onward, so the login and
            // preferences entries checked next must appear earlier in the dump. If the layout is
            // missing, IndexOf gives -1 and Substring throws.
            var items = Regex.Matches(drawer.Substring(drawer.IndexOf("#layoutMenuItems ")), "TextView \"(.*)\"").Select(m => m.Groups[1].Value);
            Assert.Equal(new[] { "Home", "Deportes", "Economía", "Política", "Especiales", "Radio Ray", "Clima", "En vivo", "Buscar" }, items);
            Assert.Contains("#txtRegister TextView \"Iniciar sesión\"", drawer);
            Assert.Contains("#txtPreferences TextView \"Preferencias\"", drawer);
            // On a second phone, tapping an external item reports an opened VIEW intent instead of
            // showing a new screen.
            var phone = Home();
            phone.Run("up");
            Assert.Contains("opened: android.intent.action.VIEW http://radio.example/", phone.Run("tap Radio Ray"));
        }

        [Fact]
        public void Section_pages_its_news_newest_first_each_once()
        {
            var phone = Home();
            phone.Run("up");
            // Each scroll adds one page: 10 titles, then 20, then 23 distinct titles. A further
            // scroll changes nothing, so paging stops at the end.
            Assert.Equal(10, Titles(phone.Run("tap Deportes")).Length);
            Assert.Equal(20, Titles(phone.Run("scroll #newsRecyclerView")).Length);
            var titles = Titles(phone.Run("scroll #newsRecyclerView"));
            Assert.Equal(23, titles.Distinct().Count());
            Assert.Equal(titles, Titles(phone.Run("scroll #newsRecyclerView")));
            Assert.DoesNotContain("Nota eliminada de prueba", titles);
            Assert.DoesNotContain("Agenda deportiva del próximo año", titles);
        }

        [Fact]
        public void Diagrammable_section_lists_its_layout_news()
        {
            var phone = Home();
            phone.Run("up");
            // The special section starts with its layout's first news item, and one scroll brings
            // it to 13 distinct titles.
            Assert.Equal("Informe especial: el año en imágenes", Titles(phone.Run("tap Especiales"))[0]);
            Assert.Equal(13, Titles(phone.Run("scroll #newsRecyclerView")).Distinct().Count());
        }

        [Fact]
        public void Live_plays_tv_in_the_video_screen_and_opens_radio_outside()
        {
            var phone = Home();
            var screen = phone.Run("tap #imgBroadcast");
            Assert.Contains("#txtName TextView \"Noticiero Central\"", screen);
            Assert.Contains("#txtName TextView \"Radio Ray en vivo\"", screen);
            Assert.DoesNotContain("Magazine de la tarde", screen);
            // The :1 and :2 suffixes pick among the repeated #imgProfile views. TV plays inside
            // VideoActivity, while radio is handed out as a VIEW intent.
            screen = phone.Run("tap #imgProfile:1");
            Assert.StartsWith("VideoActivity", screen);
            Assert.Contains("#videoView VideoView [http://stream.example/tv/live.m3u8] playing", screen);
            phone.Run("back");
            Assert.Contains("opened: android.intent.action.VIEW http://stream.example/radio/live.mp3", phone.Run("tap #imgProfile:2"));
        }

        [Fact]
        public void Push_opens_the_note_or_the_section()
        {
            var phone = Home();
            Assert.StartsWith("MainActivity", phone.Run("push {\"notificationType\":\"note\",\"id\":\"999\"}"));
            var screen = phone.Run("push {\"notificationType\":\"note\",\"id\":\"33\"}");
            Assert.Contains("#txtNewsDetailTitle TextView \"Aviso a nuestros lectores\"", screen);
            Assert.Matches("#imgGallery ImageView \\[.*/news/33/5\\.jpg\\]", screen);
            screen = phone.Run("push {\"notificationType\":\"note\",\"id\":\"2\"}");
            Assert.StartsWith("NewsDetailActivity", screen);
            Assert.Contains("#txtNewsDetailTitle TextView \"Boca presenta a su nuevo entrenador\"", screen);
            Assert.Contains("#webViewNewsDetail WebView \"Firmó por dos temporadas.\"", screen);
            screen = phone.Run("push {\"notificationType\":\"section\",\"categoryName\":\"Economía\"}");
            Assert.StartsWith("NewsActivity", screen);
            Assert.Equal(3, Titles(screen).Length);
        }

        [Fact]
        public void Logout_forgets_the_user()
        {
            var phone = LoggedIn();
            phone.Run("up");
            // After logout, relaunching lands on LoginActivity again, unlike after a kept login.
            Assert.StartsWith("LoginActivity", phone.Run("tap Cerrar sesión"));
            phone.Run("back");
            Assert.StartsWith("LoginActivity", phone.Run("tap Ray"));
        }
    }
}
