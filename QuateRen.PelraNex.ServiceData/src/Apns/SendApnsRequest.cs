/*
 * Request to send an Apple Push Notification service message to an array of device tokens. It
 * carries the environment, push type, topic, priority, alert title and body, sound, and a
 * content-available value kept as a string. It also carries an encrypted VoIP login payload and a
 * credential path and password.
 */
using QuateRen.PelraNex.Common.CommunicationBase;

namespace QuateRen.PelraNex.ServiceData.DTOs.Apns
{
    public class SendApnsRequest : RequestBase
    {
        public ApnsEnvironment Environment { get; set; }
        public string PushType { get; set; }
        public string Topic { get; set; }
        public string Priority { get; set; }
        public string AlertTitle { get; set; }
        public string AlertBody { get; set; }
        public string Sound { get; set; }
        public string ContentAvailable { get; set; }
        public string EncryptedVoipLoginInfo { get; set; }
        public string[] DeviceTokens { get; set; }
        public string CredentialPath { get; set; }
        public string CredentialPassword { get; set; }
    }
}
