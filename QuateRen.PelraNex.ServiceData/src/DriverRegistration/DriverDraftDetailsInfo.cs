/*
 * Gives the state of a driver's draft data and when it was last modified.
 */
using QuateRen.PelraNex.ServiceData.DTOs.Common;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.DriverRegistration
{
    public class DriverDraftDetailsInfo
    {
        public DriverDraftDataState State { get; set; }
        
        public DateTime ModificationTime { get; set; }
       
    }
}
