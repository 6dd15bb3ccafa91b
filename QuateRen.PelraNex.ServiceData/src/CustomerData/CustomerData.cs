/*
 * A customer's profile: first and last name, email, and two permission flags, one for profile
 * creation and one for newsletters.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.CustomerData {
    public class CustomerData {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public bool IsProfileCreateAllowed { get; set; }

        public bool IsNewsLetterAllowed { get; set; }

    }
}
