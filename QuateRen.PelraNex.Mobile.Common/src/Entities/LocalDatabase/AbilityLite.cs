/*
 * SQLite row for an ability. LocalID is assigned by the local database, and ServerID keeps the
 * server's id separately.
 */
using SQLite;
using System;

namespace QuateRen.PelraNex.Mobile.Common.Entities.LocalDatabase
{
    public class AbilityLite
    {
        [PrimaryKey, AutoIncrement]
        public int LocalID { get; set; }

        public long ServerID { get; set; }

        public String CommonName { get; set; }
        public String DisplayName { get; set; }

        public int AbilityType { get; set; }
    }
}
