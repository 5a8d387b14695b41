/*
 * Wraps the user account endpoints: token login, profile fetch and update, registration, password
 * reset and external login. Each method builds a ParamService with a URL from AppSettings and,
 * where needed, a Bearer header, and sends it through Services; form bodies are built as
 * NameValueCollections. Login chains two calls, taking the access token from the token endpoint
 * and passing it to GetUserData, which stores it on the returned user.
 */
using Ray.Common;
using Ray.Common.Helpers;
using Ray.Models.Models.Api;
using Ray.Models.Models.User;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Ray.Services.Api
{
    public class UserService
    {
        public UserModel Login(LoginModel loginModel)
        {
            ParamService parameters = new ParamService();
            parameters.Url = AppSettings.GetToken;

            // Form fields follow the OAuth 2.0 password grant, with the email sent as the
            // username.
            var data = new NameValueCollection
            {
                { "username", loginModel.Email },
                { "password", loginModel.Password },
                { "grant_type", "password"}
            };

            var loginResultModel = new Services().Post<LoginResultModel>(parameters, data);

            // A missing reply or an empty token means failure, so null is returned without making
            // the second request.
            if (string.IsNullOrEmpty(loginResultModel?.Access_token))
            {
                return null;
            }
            return GetUserData(loginResultModel.Access_token);
        }

        public UserModel GetUserData(string token)
        {
            ParamService parameters = new ParamService();
            parameters.Url = AppSettings.GetUserInfo;
            parameters.Header = new Dictionary<string, string>()
            {
                {"Authorization", $"Bearer {token}" }
            };

            var result = new Services().Get<UserModel>(parameters);
            if(result == null)
            {
                return null;
            }
            // The token is copied onto the model so it travels with the returned user.
            result.AccessToken = token;
            return result;
        }

        public bool UpdateProfileUser(string token, UserModel userProfile)
        {
            ParamService parameters = new ParamService();
            parameters.Url = AppSettings.UpdateUserProfile;
            parameters.Header = new Dictionary<string, string>()
            {
                {"Authorization", $"Bearer {token}" }
            };

            var result = new Services().Put(parameters, GetUserParametersToUpdate(userProfile));
            // Put sets Success true only when the request completed; otherwise it is the 400
            // reply's false or whatever value a new ApiResponseModel starts with.
            return result.Success;
        }

        public RegisterResult RegisterUser(UserRegisterModel user)
        {
            var result = new RegisterResult();
            ParamService parameters = new ParamService();
            parameters.Url = AppSettings.RegisterUser;

            var services = new Services();

            var unparsedResult = services.Post<RegisterResult>(parameters, ParseUserParametersToRegister(user));

            // Post yields null for an empty reply body or for web errors other than a parseable
            // 400 or 500 reply, and that case is reported as success.
            if(unparsedResult == null)
            {
                result.Error = false;
                return result;
            }

            // Any non-null reply, including a parsed 400 or 500 error body, is reported as an
            // error; the USEX_001 code in the model state selects the existing-user message, any
            // other code the generic retry message.
            if(unparsedResult.ModelState.Model.Contains("USEX_001"))
            {
                result.Message = "Usuario existente, por favor, ingrese otro email";
            }
            else
            {
                result.Message = "Surgió un error. Por favor, intente nuevamente";
            }
            result.Error = true;
            return result;
        }

        public bool ForgotPassword(ForgotPasswordModel forgotPasswordUser)
        {
            ParamService parameters = new ParamService();
            parameters.Url = AppSettings.ForgotPassword;

            var data = new NameValueCollection
            {
                { "email", forgotPasswordUser.Email },
            };

            var services = new Services();

            // The reply is discarded and true is returned whatever it held, since Post catches web
            // errors itself.
            services.Post<string>(parameters, data);
            return true;
        }

        public bool ExternalLogin(ExternalLoginModel externalLoginModel)
        {
            ParamService parameters = new ParamService();
            parameters.Url = AppSettings.ExternalLogin;

            var data = new NameValueCollection
            {
                { "email", externalLoginModel.Email },
                { "facebookId", externalLoginModel.FacebookId }
            };

            var services = new Services();

            var result = services.Post<LoginResultModel>(parameters, data);

            // Only the presence of an access token is reported; the token itself is not kept.
            if (string.IsNullOrEmpty(result?.Access_token))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Flattens the profile into form fields for the PUT. Null-valued fields, such as an unset
        /// Gender or BirthDate, are sent as an empty value like Gender= because URL-encoding null
        /// yields null; dates use the current culture's ToString format.
        /// </summary>
        private NameValueCollection GetUserParametersToUpdate(UserModel userProfile)
        {
            NameValueCollection userToUpdateResult = new NameValueCollection
            {
                { "Id" , userProfile.Id.ToString() },
                { "Email", userProfile.Email },
                { "FirstName", userProfile.FirstName },
                { "LastName", userProfile.LastName },
                { "Address", userProfile.Address },
                { "CellPhone", userProfile.CellPhone },
                { "Country", userProfile.Country },
                { "State", userProfile.State },
                { "City", userProfile.City },
                { "Neighborhood", userProfile.Neighborhood },
                { "ZipCode", userProfile.ZipCode },
                { "Description", userProfile.Description },
                { "FacebookId", userProfile.FacebookId },
                { "IdentificationNumber", userProfile.IdentificationNumber },
                { "Gender", userProfile.Gender.HasValue? userProfile.Gender.GetValueOrDefault().ToString():null },
                { "Reference", userProfile.Reference },
                { "BirthDate", userProfile.BirthDate.HasValue? userProfile.BirthDate.GetValueOrDefault().ToString():null },
                { "ProfileImagePath", userProfile.ProfileImagePath },
                { "CreationDate", userProfile.CreationDate.HasValue? userProfile.CreationDate.GetValueOrDefault().ToString():null },
                { "HasRegistered", userProfile.HasRegistered.ToString() },
                { "LoginProvider", userProfile.LoginProvider },
                { "TimeZoneId", userProfile.TimeZoneId.ToString() },
                { "LanguageId", userProfile.LanguageId.ToString() }


            };
            return userToUpdateResult;
        }

        /// <summary>
        /// Builds the registration form; IsMobile is always sent as True, the text that
        /// bool.ToString gives.
        /// </summary>
        private NameValueCollection ParseUserParametersToRegister(UserRegisterModel user)
        {
            NameValueCollection registerParameters = new NameValueCollection
            {
                { "Email", user.Email },
                { "Password", user.Password },
                { "ConfirmPassword", user.ConfirmPassword },
                { "TimeZoneId", user.TimeZoneId.ToString() },
                { "LanguageId", user.LanguageId.ToString() },
                { "IsMobile", true.ToString() },

            };
            return registerParameters;
        }
    }
}
