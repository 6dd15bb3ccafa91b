/*
 * Records one SOS signal: driver, GPS position, start time, and optional close and admin
 * acknowledgement times.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace QuateRen.PelraNex.ServiceData.DTOs.Driver
{
    public class SOSSignalInfo
    {
        public long Id { get; set; }

        /// <summary>
        /// Every property except Id is virtual, so a subclass can override them.
        /// </summary>
        public virtual long DriverId { get; set; }
        
        public virtual double GpsLatitude { get; set; }
        
        public virtual double GpsLongitude { get; set; }
        
        public virtual DateTime StartTime { get; set; }
        
        public virtual DateTime? CloseTime { get; set; }
        
        public virtual DateTime? AdminAckTime { get; set; }
    }
}
