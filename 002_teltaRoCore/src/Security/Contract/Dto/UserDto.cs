/*
 * Holds a user's account, personal, contact and identity fields, status and type, a permissions
 * object, a notification token and an image given as a URL or raw bytes with an extension.
 */
using System;

namespace teltaRo.Core.Security.Contract.Dto
{
    public class UserDto
    {
        public int Id { get; set; }
        public string Username { get; set; }

        public string Password { get; set; }

        public string ConfirmPassword { get; set; }

        /// <summary>
        /// FullName is stored apart from FirstName and LastName; nothing here builds one from the
        /// others.
        /// </summary>
        public string FullName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Gender { get; set; }

        /// <summary>
        /// Nullable, so a user can exist without a known birth date.
        /// </summary>
        public DateTime? DateofBirth { get; set; }


        public string MobileNumber { get; set; }

        public string EmailAddress { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string Country { get; set; }

        public string City { get; set; }

        public string CivilId { get; set; }

        public string HISPatientId { get; set; }

        public UserStatus Status { get; set; }

        public UserType Type { get; set; }

        public UserPermissionDto Permissions { get; set; }

        public string FcmToken { get; set; }
        public DateTime? CreatedDate { get; set; }
        
        public string ImageUrl { get; set; }
        /// <summary>
        /// Bytes carries raw image data and Extension names its file type, next to ImageUrl for an
        /// image already stored elsewhere.
        /// </summary>
        public byte[] Bytes { get; set; }
        public string Extension { get; set; }
    }

    /// <summary>
    /// Wraps permission flags in an object of their own, so more flags can go here without changing
    /// UserDto.
    /// </summary>
    public class UserPermissionDto
    {
        public bool WebAccessPermission { get; set; }
    }

}
