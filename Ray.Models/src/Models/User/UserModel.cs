/*
 * Plain data shape for a user: identity and contact fields, postal address parts, profile details,
 * registration data and an access token, all settable. Gender, BirthDate and CreationDate are
 * nullable so they can be absent, while TimeZoneId and LanguageId default to 0 and HasRegistered
 * to false.
 */
using System;

namespace Ray.Models.Models.User
{
	public class UserModel
	{
		public int Id { get; set; }

		public string Email { get; set; }

		public string FirstName { get; set; }

		public string LastName { get; set; }

		public string Address { get; set; }

		public string CellPhone { get; set; }

		public string Country { get; set; }

		public string State { get; set; }

		public string City { get; set; }

		public string Neighborhood { get; set; }

		public string ZipCode { get; set; }

		public string Description { get; set; }

		public string FacebookId { get; set; }

		public string IdentificationNumber { get; set; }

		public int? Gender { get; set; }

		public string Reference { get; set; }

		public DateTime? BirthDate { get; set; }

		public string ProfileImagePath { get; set; }

		public DateTime? CreationDate { get; set; }

		public bool HasRegistered { get; set; }

		public string LoginProvider { get; set; }

		public int TimeZoneId { get; set; }

		public int LanguageId { get; set; }

		public string AccessToken { get; set; }
	}
}
