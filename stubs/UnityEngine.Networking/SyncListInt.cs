// Stand-in for the Unity engine's SyncListInt (UNET): a list of ints that a NetworkBehaviour syncs.
// On the wire here: a packed count, then each item packed. HandleMsg reads the whole list.
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class SyncListInt
    {
        readonly List<int> items = new List<int>();

        public int Count { get { return items.Count; } }

        public int this[int index]
        {
            get { return items[index]; }
            set { items[index] = value; }
        }

        public void Add(int item)
        {
            items.Add(item);
        }

        public void Clear()
        {
            items.Clear();
        }

        // Changes are not sent as they happen here: the list travels with its behaviour's state.
        public void InitializeBehaviour(NetworkBehaviour beh, int cmdHash)
        {
        }

        public void HandleMsg(NetworkReader reader)
        {
            ReadReference(reader, this);
        }

        public static void WriteInstance(NetworkWriter writer, SyncListInt items)
        {
            writer.WritePackedUInt32((uint)items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                writer.WritePackedUInt32((uint)items[i]);
            }
        }

        public static void ReadReference(NetworkReader reader, SyncListInt syncList)
        {
            uint count = reader.ReadPackedUInt32();
            syncList.Clear();
            for (uint i = 0; i < count; i++)
            {
                syncList.Add((int)reader.ReadPackedUInt32());
            }
        }
    }
}
