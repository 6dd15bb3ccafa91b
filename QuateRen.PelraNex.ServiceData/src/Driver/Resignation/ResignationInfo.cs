/*
 * Describes a driver's resignation: e-mail, first and last name, resignation time and a list of
 * unaccounted financial items.
 */
using System;
using System.Collections.Generic;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver.Resignation
{
    public class ResignationInfo
    {
        public string EmailAddress { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public List<UnaccountedFinancialItemInfo> UnaccountedFinancialItems { get; set; }
        public DateTime ResignationTime { get; set; }
    }
}
