/*
 * Passenger record with an id, phone, first and last name, and two separate flags named Enabled
 * and Deleted.
 */
namespace QuateRen.PelraNex.ServiceData.DTOs.Passengers
{
    public class Passenger
    {
        public Passenger()
        {
        }
        public long ID
        {
            get;
            set;
        }
        public string Phone
        {
            get;
            set;
        }
        public string LastName
        {
            get;
            set;
        }
        public string FirstName
        {
            get;
            set;
        }
        public bool Enabled
        {
            get;
            set;
        }
        /// <summary>
        /// Both flags are plain bools that default to false, and nothing here ties Deleted to
        /// Enabled.
        /// </summary>
        public bool Deleted
        {
            get;
            set;
        }
    }
}
