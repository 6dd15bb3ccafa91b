/*
 * Holds a last update time and a changed flag. It derives only from object, so it has no Success
 * or Message.
 */
using QuateRen.PelraNex.Common.CommunicationBase;
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Technical
{
    public class CachedResponseBase 
    {
        public CachedResponseBase()
            : base()
        {
           
        }
        public DateTime LastUpdateTime { get; set; }
        public bool IsChanged { get; set; }
    }
}
