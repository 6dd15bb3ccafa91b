/*
 * Builds the 44-byte header of an uncompressed WAV file. CreateHeader runs a fixed list of field
 * producers in order, puts each result in little-endian order, and copies the fields back to back
 * into the array. The fields are 4 or 2 bytes long, as each BitConverter call returns, and add up
 * to exactly 44. The order of the list is therefore the file layout, and reordering or adding an
 * entry shifts every later field.
 */
namespace QuateRen.PelraNex.Mobile.Common.Factory
{
    public class WavFileHeaderFactory
    {
        /// <summary>
        /// Create a 44 long byte Wav header for the audio.
        /// </summary>
        /// <param name="audioDataByteCount"></param>
        /// <param name="channelCount"></param>
        /// <param name="sampleRateInHz"></param>
        /// <param name="bitsPerSample">16 per sample. Hertz depends on the AudioSampleRateType</param>
        /// <returns></returns>
        public byte[] CreateHeader(int audioDataByteCount, int channelCount, int sampleRateInHz, int bitsPerSample)
        {
            // set wav header for the file
            int HEADER_SIZE = 44; //default for uncompressed wav
            byte[] headerBytes = new byte[HEADER_SIZE];
            int lastIndex = 0;

            // Counts are cast to short for the 2-byte fields, so values outside the short range
            // are truncated.
            var getBytesMethods = new[]
            {
                ChunkId,
                () => ChunkSize(audioDataByteCount),
                Format,
                SoundFormatDescriptorChunkId,
                SoundFormatDescriptorChunkSize,
                AudioFormat,
                () => NumChannels((short) channelCount),
                () => SampleRate(sampleRateInHz),
                () => ByteRate(sampleRateInHz, (short) channelCount, (short) bitsPerSample),
                () => BlockAlign((short) channelCount, (short) bitsPerSample),
                () => BitsPerSample((short) bitsPerSample),
                SoundDataChunkId,
                () => SoundDataChunkSize(audioDataByteCount)
            };

            foreach (var getBytesMethod in getBytesMethods)
            {
                var bytes = getBytesMethod();
                // BitConverter returns bytes in the machine's order. Each field is flipped on
                // big-endian hardware so the header is always little-endian.
                EnsureLittleEndianEncoding(bytes);
                WriteBytesToHeader(headerBytes, lastIndex, bytes);
                // The offset grows by 4 or 2 for each field and reaches 44 after the last one.
                lastIndex += bytes.Length;
            }

            return headerBytes;
        }

        /// <summary>
        /// There is no bounds check here. The write relies on the fields totalling exactly 44, and
        /// any extra bytes would throw IndexOutOfRangeException.
        /// </summary>
        private void WriteBytesToHeader(byte[] header, int startOffsetOfHeader, byte[] bytesToWrite)
        {
            for (int idx = 0; idx < bytesToWrite.Length; idx++)
            {
                header[startOffsetOfHeader + idx] = bytesToWrite[idx];
            }
        }

        private byte[] ChunkId()
        {
            // RIFF
            return System.BitConverter.GetBytes(0x46464952);
        }

        private byte[] ChunkSize(int audioDataByteCount)
        {
            // 36 is the 44-byte header minus the eight bytes of ChunkId and ChunkSize, so this is
            // the file length after those two fields. For example, 1000 audio bytes give 1036.
            return System.BitConverter.GetBytes(36 + audioDataByteCount);
        }

        private byte[] Format()
        {
            // WAVE
            return System.BitConverter.GetBytes(0x45564157);
        }

        private byte[] SoundFormatDescriptorChunkId()
        {
            // fmt
            return System.BitConverter.GetBytes(0x20746D66);
        }

        private byte[] SoundFormatDescriptorChunkSize()
        {
            // 16 is the byte length of the six fields from AudioFormat to BitsPerSample: 2 + 2 + 4
            // + 4 + 2 + 2.
            return System.BitConverter.GetBytes(16);
        }

        private byte[] AudioFormat()
        {
            // The cast to short makes this a 2-byte field.
            return System.BitConverter.GetBytes((short)1);
        }

        private byte[] NumChannels(short channelCount)
        {
            return System.BitConverter.GetBytes(channelCount);
        }

        private byte[] SampleRate(int sampleRateInHz)
        {
            return System.BitConverter.GetBytes(sampleRateInHz);
        }

        private byte[] ByteRate(int sampleRateInHz, short channelCount, short bitsPerSample)
        {
            // This is computed in int, with the multiplication before the division. For example,
            // 44100 Hz, 2 channels and 16 bits give 44100 × 2 × 16 / 8 = 176400.
            return System.BitConverter.GetBytes(sampleRateInHz * channelCount * bitsPerSample / 8);
        }

        private byte[] BlockAlign(short channelCount, short bitsPerSample)
        {
            // This is bytes per sample frame. For example, 2 channels at 16 bits give 4, written
            // as 2 bytes.
            return System.BitConverter.GetBytes((short)(channelCount * bitsPerSample / 8));
        }

        private byte[] BitsPerSample(short bitsPerSample)
        {
            return System.BitConverter.GetBytes(bitsPerSample);
        }

        private byte[] SoundDataChunkId()
        {
            // data
            return System.BitConverter.GetBytes(0x61746164);
        }

        private byte[] SoundDataChunkSize(int audioDataByteCount)
        {
            // This equals the audio byte count, so the header matches a data section of exactly
            // that length.
            return System.BitConverter.GetBytes(audioDataByteCount);
        }

        private void EnsureLittleEndianEncoding(byte[] bytes)
        {
            if (System.BitConverter.IsLittleEndian) return;

            // Reverses the array in place by swapping the two ends toward the middle.
            for (var i = 0; i < bytes.Length / 2; i++)
            {
                var swap = bytes[i];
                bytes[i] = bytes[bytes.Length - 1 - i];
                bytes[bytes.Length - 1 - i] = swap;
            }
        }
    }
}
