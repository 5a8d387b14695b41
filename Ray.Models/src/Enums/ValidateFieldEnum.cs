/*
 * Lists validation failures, each carrying its user-facing Spanish message in a Description
 * attribute that System.ComponentModel can read back.
 */
using System.ComponentModel;

namespace Ray.Models.Enums
{
    /// <summary>
    /// Members have no explicit values, so they number from 0 in declaration order; inserting one
    /// renumbers every member after it.
    /// </summary>
    public enum ValidateFieldEnum
    {
        /// <summary>
        /// The seven required-field members share the message "Campo requerido" (required field);
        /// only the member name tells them apart.
        /// </summary>
        [Description("Campo requerido")]
        ProfileUserName,

        [Description("Campo requerido")]
        ProfileLastName,

        [Description("Campo requerido")]
        ProfileBirthdayUser,

        [Description("Campo requerido")]
        LoginUserName,

        [Description("Campo requerido")]
        LoginPassword,

        [Description("Campo requerido")]
        UserPassword,

        [Description("Campo requerido")]
        UserConfirmPassword,

        [Description("El password y el confirmación password son diferentes")]
        UserComparePasswordConfirmPassword,

        [Description("Email inválido")]
        EmailInvalid,

		/// <summary>
		/// The message states the rule: one uppercase letter, one lowercase letter, one digit, one
		/// special character, and 6 to 12 characters; the check itself is not in this enum.
		/// </summary>
		[Description("La contraseña debe incluir al menos 1 letra mayúscula, 1 letra minúscula, 1 número, 1 caracter especial y contener de 6 a 12 caracteres")]
		InvalidPassword
    }
}
