// Stand-in for the Unity engine's NetworkWriter (UNET): appends values to a growing byte buffer.
// Layout of this stand-in: little-endian fixed-size numbers, 7-bit packed uints, strings as a
// packed byte count then UTF-8 (null is written as ""), a message through its own Serialize.
using System;
using System.Text;

namespace UnityEngine.Networking
{
    public class NetworkWriter
    {
        byte[] buffer = new byte[64];
        int position;

        /// <summary>
        /// Returns a trimmed copy here, while the engine's AsArray returns its internal buffer,
        /// which can be longer than what was written.
        /// </summary>
        public byte[] AsArray()
        {
            return ToArray();
        }

        public byte[] ToArray()
        {
            byte[] bytes = new byte[position];
            Array.Copy(buffer, bytes, position);
            return bytes;
        }

        void WriteBytes(long value, int count)
        {
            if (position + count > buffer.Length)
            {
                Array.Resize(ref buffer, Math.Max(buffer.Length * 2, position + count));
            }
            for (int i = 0; i < count; i++)
            {
                buffer[position++] = (byte)(value >> (8 * i));
            }
        }

        public void Write(byte value) { WriteBytes(value, 1); }
        public void Write(bool value) { WriteBytes(value ? 1 : 0, 1); }
        public void Write(short value) { WriteBytes(value, 2); }
        public void Write(ushort value) { WriteBytes(value, 2); }
        public void Write(int value) { WriteBytes(value, 4); }
        public void Write(float value) { WriteBytes(BitConverter.SingleToInt32Bits(value), 4); }

        public void Write(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? "");
            WritePackedUInt32((uint)bytes.Length);
            foreach (byte b in bytes)
            {
                Write(b);
            }
        }

        public void Write(Vector2 value)
        {
            Write(value.x);
            Write(value.y);
        }

        public void Write(NetworkInstanceId value)
        {
            WritePackedUInt32(value.Value);
        }

        public void Write(MessageBase msg)
        {
            msg.Serialize(this);
        }

        /// <summary>
        /// Seven bits per byte, low bits first, with the high bit set while more follow (300 gives
        /// 0xAC 0x02), unlike the engine's packed format.
        /// </summary>
        public void WritePackedUInt32(uint value)
        {
            while (value >= 0x80)
            {
                Write((byte)(value | 0x80));
                value >>= 7;
            }
            Write((byte)value);
        }
    }
}
