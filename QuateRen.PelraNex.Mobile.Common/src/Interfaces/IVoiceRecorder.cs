/*
 * Recording contract: Start takes a maximum length in seconds, Stop returns bytes, and chunks are
 * fetched by milliseconds.
 */
using QuateRen.PelraNex.Mobile.Common.Models;

namespace QuateRen.PelraNex.Mobile.Common.Interfaces
{
    public interface IVoiceRecorder
    {
        bool IsRecording { get; }

        void Start(int maxLengthInSeconds);

        byte[] Stop();

        VoiceChunk GetVoiceChunk(int milliseconds);
    }
}
