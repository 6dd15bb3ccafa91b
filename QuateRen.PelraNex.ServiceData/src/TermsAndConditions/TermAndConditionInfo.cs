/*
 * One terms version: id, content URL, differences URL and activation date.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.TermsAndConditions
{
    public class TermAndConditionInfo
    {
        public long Id { get; set; }
        public string ContentUrl { get; set; }
        public string DifferencesUrl { get; set; }
        public DateTime ActivationDate { get; set; }
    }
}
