/*
 * Drive registration, search, weather and preferences on the device, using the Launch, Home and
 * Titles helpers imported from AppTests. The registration test leaves a new user on the shared
 * server, and its own second attempt relies on that user to be refused. The preferences test also
 * reads ApiServer.Server.Segments, the bodies the server recorded, to see what the app posted.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using static Ray.Tests.AppTests;

namespace Ray.Tests
{
    // Register, search, weather and preferences, driven on the device from the launcher.
    [Collection("server")]
    public class ScreenTests
    {
        [Fact]
        public void Register_checks_the_password_rules_then_registers_a_new_email_only()
        {
            var phone = Launch();
            phone.Run("tap Registrarse");
            phone.Run("type #txtRegisterEmail pantalla@ray.example");
            // The password rules are applied as the field is typed, before the button is pressed.
            // The confirm field is then compared against the password in the same way.
            Assert.Contains("tooltip: La contraseña debe incluir al menos 1 letra mayúscula", phone.Run("type #txtRegisterPassword abc"));
            phone.Run("type #txtRegisterPassword Abc12!");
            Assert.Contains("tooltip: El password y el confirmación password son diferentes", phone.Run("type #txtRegisterConfirm Abc12?"));
            phone.Run("type #txtRegisterConfirm Abc12!");
            Assert.Contains("dialog: Registro exitoso", phone.Run("tap #btnRegister"));
            // Accepting the success dialog returns to login. Registering the same address again
            // fails, and the server's message appears after the dialog title.
            Assert.StartsWith("LoginActivity", phone.Run("tap Aceptar"));
            phone.Run("tap Registrarse");
            phone.Run("type #txtRegisterEmail pantalla@ray.example");
            phone.Run("type #txtRegisterPassword Abc12!");
            phone.Run("type #txtRegisterConfirm Abc12!");
            Assert.Contains("dialog: Registro fallido / Usuario existente, por favor, ingrese otro email", phone.Run("tap #btnRegister"));
        }

        [Fact]
        public void Search_lists_the_matching_news_newest_first()
        {
            var phone = Home();
            phone.Run("up");
            phone.Run("tap Buscar");
            phone.Run("type #txtSearch copa");
            // The lowercase query matches the capitalised titles, so matching ignores letter case.
            // The results are listed newest first.
            Assert.Equal(new[] { "Copa Argentina: sorteo de los octavos", "Copa del Mundo: se confirmó la sede de la final", "Copa Libertadores: empate en la ida" },
                Titles(phone.Run("tap #btnSearch")));
            phone.Run("type #txtSearch dólar");
            Assert.Equal(2, Titles(phone.Run("tap #btnSearch")).Length);
            phone.Run("type #txtSearch zzz");
            Assert.Contains("#txtNoResults TextView \"No se encontraron noticias\"", phone.Run("tap #btnSearch"));
        }

        [Fact]
        public void Weather_shows_the_chosen_citys_forecast_and_keeps_the_city()
        {
            var phone = Home();
            phone.Run("up");
            var screen = phone.Run("tap Clima");
            Assert.Contains("TextView \"Buenos Aires\"", screen);
            Assert.DoesNotContain("#txtCity", screen);
            // Before a city is chosen there is no #txtCity. Reopening Clima later goes straight to
            // the saved city.
            screen = phone.Run("tap Córdoba");
            Assert.Contains("#txtCity TextView \"Pronóstico para Córdoba\"", screen);
            Assert.Contains("TextView \"2026-12-11: Caluroso, mín. 21° máx. 34°\"", screen);
            phone.Run("back");
            phone.Run("up");
            Assert.Contains("#txtCity TextView \"Pronóstico para Córdoba\"", phone.Run("tap Clima"));
        }

        [Fact]
        public void Preferences_switch_push_and_post_the_followed_sections()
        {
            var phone = Home();
            // Home starts subscribed to push, and tapping the switch unsubscribes the device and
            // shows the switch unchecked.
            Assert.True(phone.Subscribed);
            phone.Run("up");
            phone.Run("tap Preferencias");
            Assert.Contains("#swPush Switch \"Notificaciones push\" [ ]", phone.Run("tap #swPush"));
            Assert.False(phone.Subscribed);
            phone.Run("tap Economía");
            // Last takes the newest recorded body, here the one posted by tapping Economía. It
            // carries the device's OneSignal id and the topic economia, lower-cased and without
            // its accent.
            var segment = JObject.Parse(ApiServer.Server.Segments.Last());
            Assert.Equal(phone.OneSignalUserId, (string)segment["UserId"]);
            Assert.Equal(new[] { "economia" }, segment["Topics"].Values<string>());
            phone.Run("back");
            phone.Run("up");
            var screen = phone.Run("tap Preferencias");
            Assert.Contains("CheckBox \"Economía\" [x]", screen);
            Assert.Contains("#swPush Switch \"Notificaciones push\" [ ]", screen);
        }
    }
}
