/*
 * Immutable holder of raw audio bytes with their sample rate in hertz and bytes per sample; a null
 * byte array is rejected.
 */
using System;

namespace QuateRen.PelraNex.Mobile.Common.Models
{
    public class VoiceChunk
    {
        public VoiceChunk(byte[] voice, int sampleRateInHz, int samplePrecisionInBytes)
        {
            Voice = voice ?? throw new ArgumentNullException(nameof(voice));

            SampleRateInHz = sampleRateInHz;

            SamplePrecisionInBytes = samplePrecisionInBytes;
        }

        public byte[] Voice { get; }

        public int SampleRateInHz { get; }

        public int SamplePrecisionInBytes { get; }
    }
}
