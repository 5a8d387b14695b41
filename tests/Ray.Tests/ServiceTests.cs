/*
 * Call the app's service classes directly against the shared server, without a Phone, to check the
 * data the screens rely on. The checks cover layout order, section paging, account calls, and that
 * a failed request yields null instead of throwing. Token signs in with the fixed reader account
 * for the calls that need a bearer token.
 */
using System;
using System.Linq;
using Ray.Common;
using Ray.Models.Models.User;
using Ray.Services;
using Ray.Services.Api;
using Xunit;

namespace Ray.Tests
{
    // The service calls no screen makes, and the branches the screens rest on.
    [Collection("server")]
    public class ServiceTests
    {
        /// <summary>
        /// Login gives null for a refused password, so a refused account surfaces here as a
        /// NullReferenceException.
        /// </summary>
        static string Token() => new UserService().Login(new LoginModel { Email = "lector@ray.example", Password = "Clave#2024" }).AccessToken;

        [Fact]
        public void Home_news_come_in_the_layout_order()
        {
            // AssetIds holds the ids as one comma-separated string, so the fetched ids are joined
            // the same way: news 15, 4 and 29 give "15,4,29", which must match exactly, order
            // included.
            var layout = new AssetsService().GetAllSolr(new ParamService { Url = AppSettings.ApiUrl + string.Format(AppSettings.GetAssetsIdByCategory, AppSettings.HomeId) });
            var news = new NewsService().GetByCategory(AppSettings.HomeId, 0, 0);
            Assert.Equal(layout.response.docs[0].AssetIds, string.Join(",", news.Select(n => n.Id)));
        }

        [Fact]
        public void Diagrammable_section_pages_through_its_layout()
        {
            var service = new NewsService();
            // The pages fetched from 0 and 10 are concatenated, so the second page must continue
            // the layout exactly where the first stopped.
            var pages = new[] { 0, 10 }.SelectMany(from => service.GetByCategory(703, from, AppSettings.NewsTakeNumber)).Select(n => n.Id);
            Assert.Equal(new[] { 32, 5, 12, 18, 2, 30, 9, 15, 22, 7, 28, 14, 3 }, pages);
        }

        [Fact]
        public void Slug_section_pages_newest_first_each_news_once()
        {
            var service = new NewsService();
            var pages = new[] { 0, 10, 20 }.Select(from => service.GetByCategory(700, from, AppSettings.NewsTakeNumber, "Deportes")).ToList();
            // A slug section pages through its news as two full pages followed by three left over.
            Assert.Equal(new[] { 10, 10, 3 }, pages.Select(p => p.Count));
            var news = pages.SelectMany(p => p).ToList();
            Assert.Equal(23, news.Select(n => n.Id).Distinct().Count());
            // OrderByDescending is stable, so news sharing a date keep their fetched order. Only
            // an older item placed before a newer one fails.
            Assert.Equal(news.OrderByDescending(n => DateTime.Parse(n.PublicationDate)), news);
            // The first page is the same without the slug, and also with a different category id
            // plus the slug.
            Assert.Equal(pages[0].Select(n => n.Id), service.GetByCategory(700, 0, AppSettings.NewsTakeNumber).Select(n => n.Id));
            Assert.Equal(pages[0].Select(n => n.Id), service.GetByCategory(799, 0, AppSettings.NewsTakeNumber, "Deportes").Select(n => n.Id));
        }

        [Fact]
        public void A_failed_request_gives_no_data_and_no_exception()
        {
            var url = Environment.GetEnvironmentVariable("RAY_API_URL");
            // Appending missing/ makes every request fail. The finally restores the variable
            // because it is process-wide and later tests read it.
            Environment.SetEnvironmentVariable("RAY_API_URL", url + "missing/");
            try
            {
                Assert.Null(new ThemeService().GetAll());
                Assert.Null(new NewsService().SearchNews("copa"));
                Assert.Null(new NewsService().GetByCategory(AppSettings.HomeId, 0, 0));
            }
            finally
            {
                Environment.SetEnvironmentVariable("RAY_API_URL", url);
            }
        }

        [Fact]
        public void Login_with_a_wrong_password_gives_no_user()
        {
            Assert.Null(new UserService().Login(new LoginModel { Email = "lector@ray.example", Password = "otra" }));
            // A valid token returns the profile of the signed-in account.
            Assert.Equal("Ana", new UserService().GetUserData(Token()).FirstName);
        }

        [Fact]
        public void Register_refuses_a_known_email_and_takes_a_new_one()
        {
            var service = new UserService();
            var known = service.RegisterUser(new UserRegisterModel { Email = "lector@ray.example", Password = "Nueva#123", ConfirmPassword = "Nueva#123" });
            Assert.True(known.Error);
            Assert.Equal("Usuario existente, por favor, ingrese otro email", known.Message);
            Assert.False(service.RegisterUser(new UserRegisterModel { Email = "nuevo.servicio@ray.example", Password = "Nueva#123", ConfirmPassword = "Nueva#123" }).Error);
            Assert.NotNull(service.Login(new LoginModel { Email = "nuevo.servicio@ray.example", Password = "Nueva#123" }));
        }

        [Fact]
        public void UpdateProfileUser_changes_the_bearers_profile()
        {
            var service = new UserService();
            var token = Token();
            var user = service.GetUserData(token);
            user.City = "Rosario";
            Assert.True(service.UpdateProfileUser(token, user));
            Assert.Equal("Rosario", service.GetUserData(token).City);
            // A token the server does not know gives false instead of an exception.
            Assert.False(service.UpdateProfileUser("no-token", user));
        }

        [Fact]
        public void ExternalLogin_needs_the_users_facebook_id()
        {
            Assert.True(new UserService().ExternalLogin(new ExternalLoginModel { Email = "lector@ray.example", FacebookId = "fb-1001" }));
            // ExternalLogin succeeds only when the Facebook id matches the one stored for that
            // email.
            Assert.False(new UserService().ExternalLogin(new ExternalLoginModel { Email = "lector@ray.example", FacebookId = "fb-9999" }));
        }

        [Fact]
        public void App_version_and_print_editions_of_a_node()
        {
            Assert.Equal("2.3.0", new AppService().GetAppVersionRequired());
            var editions = new PrintedEditionService().GetAllSolr(new ParamService { Url = string.Format(AppSettings.GetPrintedEditionByNode, 705) });
            // Assert.Single fails unless there is exactly one edition, and returns that edition
            // for the id check.
            Assert.Equal(901, Assert.Single(editions.response.docs).Id);
        }
    }
}
