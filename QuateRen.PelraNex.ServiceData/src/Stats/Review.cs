/*
 * A review is just a text and the time it was sent.
 */
using System;

namespace QuateRen.PelraNex.ServiceData.DTOs.Stats
{
    public class Review
    {
        /// <summary>
        /// Leaves Text null and SendTime at default(DateTime).
        /// </summary>
        public Review()
        {
        }

        public Review(string text, DateTime sendTime)
        {
            Text = text;
            SendTime = sendTime;
        }

        public string Text { get; set; }
        public DateTime SendTime { get; set; }
    }
}
