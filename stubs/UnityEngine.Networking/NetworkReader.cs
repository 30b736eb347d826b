// Stand-in for the Unity engine's NetworkReader (UNET): reads back what NetworkWriter wrote.
// Reading past the end throws IndexOutOfRangeException.
using System;
using System.Text;

namespace UnityEngine.Networking
{
    public class NetworkReader
    {
        readonly byte[] buffer;
        int position;

        public NetworkReader(byte[] buffer)
        {
            this.buffer = buffer;
        }

        public int Position { get { return position; } }
        public int Length { get { return buffer.Length; } }

        long ReadBytes(int count)
        {
            if (position + count > buffer.Length)
            {
                throw new IndexOutOfRangeException("NetworkReader: reading " + count + " bytes at " + position + " past the end (" + buffer.Length + ")");
            }
            long value = 0;
            for (int i = 0; i < count; i++)
            {
                value |= (long)buffer[position++] << (8 * i);
            }
            return value;
        }

        public byte ReadByte() { return (byte)ReadBytes(1); }
        public bool ReadBoolean() { return ReadBytes(1) != 0; }
        public short ReadInt16() { return (short)ReadBytes(2); }
        public ushort ReadUInt16() { return (ushort)ReadBytes(2); }
        public int ReadInt32() { return (int)ReadBytes(4); }
        public float ReadSingle() { return BitConverter.Int32BitsToSingle((int)ReadBytes(4)); }

        public string ReadString()
        {
            // The length is a packed value here, while Unity's ReadString reads it as a UInt16.
            uint count = ReadPackedUInt32();
            if (count > buffer.Length - position)
            {
                throw new IndexOutOfRangeException("NetworkReader: string of " + count + " bytes past the end");
            }
            string value = Encoding.UTF8.GetString(buffer, position, (int)count);
            position += (int)count;
            return value;
        }

        public Vector2 ReadVector2()
        {
            float x = ReadSingle();
            return new Vector2(x, ReadSingle());
        }

        public NetworkInstanceId ReadNetworkId()
        {
            return new NetworkInstanceId(ReadPackedUInt32());
        }

        public TMsg ReadMessage<TMsg>() where TMsg : MessageBase, new()
        {
            TMsg msg = new TMsg();
            msg.Deserialize(this);
            return msg;
        }

        /// <summary>
        /// This takes 7 bits per byte, lowest group first, until a byte below 0x80 or the fifth
        /// byte, which differs from Unity's packed format.
        /// </summary>
        public uint ReadPackedUInt32()
        {
            uint value = 0;
            for (int shift = 0; ; shift += 7)
            {
                byte b = ReadByte();
                value |= (uint)(b & 0x7F) << shift;
                if (b < 0x80 || shift >= 28)
                {
                    return value;
                }
            }
        }

        internal byte[] ReadRemaining()
        {
            byte[] rest = new byte[buffer.Length - position];
            Array.Copy(buffer, position, rest, 0, rest.Length);
            position = buffer.Length;
            return rest;
        }
    }
}
