/*
 * Holds the name, description, sound and light and vibration switches used when an Android
 * notification channel is created.
 */
using Android.Net;

namespace QuateRen.PelraNex.Mobile.Common.Platforms.Androidd.Entities;

public class NotificationChannelDescriptor
{
    public string Name { get; set; }
    
    public string Description { get; set; }
    
    public Android.Net.Uri SoundUri { get; set; }
    
    public bool NeedVibrate { get; set; }
    
    public bool NeedFlash { get; set; }
}
