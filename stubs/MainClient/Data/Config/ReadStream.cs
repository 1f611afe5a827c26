// Stand-in for the main client's reader of config files: little-endian ints, shorts and floats,
// and strings stored as a byte count then UTF-8 bytes.
using System.IO;
using System.Text;

namespace Utils
{
    public class ReadStream
    {
        private readonly BinaryReader reader;

        public ReadStream(byte[] data)
        {
            reader = new BinaryReader(new MemoryStream(data));
        }

        public int ReadInt() { return reader.ReadInt32(); }
        public short ReadShort() { return reader.ReadInt16(); }
        public float ReadFloat() { return reader.ReadSingle(); }

        /// <summary>A string; shortCount says its byte count is an int16, else an int32.</summary>
        public string ReadString(bool shortCount)
        {
            int count = shortCount ? reader.ReadInt16() : reader.ReadInt32();
            return Encoding.UTF8.GetString(reader.ReadBytes(count));
        }
    }
}
