using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SyviRen
{
    /// <summary>
    /// Bytes listed in a ListBox, one line of hex bytes behind their hex address.
    /// </summary>
    public class Buffer
    {
        protected List<byte> data;

        public Buffer(int size)
        {
            data = new List<byte>(new byte[size]);
        }

        /// <summary>
        /// Writes count bytes of list (0: all of it) from addr on; what lies past the end is dropped.
        /// </summary>
        public void WriteList(int addr, List<byte> list, int count)
        {
            if (count == 0 || count > list.Count)
                count = list.Count;
            for (int i = 0; i < count && addr + i < data.Count; i++)
            {
                data[addr + i] = list[i];
            }
        }

        /// <summary>
        /// Adds at most lines lines of bytesPerLine bytes each from start on, up to the end of the
        /// data.
        /// </summary>
        public void WriteToListBox(ListBox listBox, int start, int lines, int bytesPerLine)
        {
            for (int addr = start; addr < start + lines * bytesPerLine && addr < data.Count; addr += bytesPerLine)
            {
                String line = addr.ToString("X4") + ":";
                for (int i = addr; i < addr + bytesPerLine && i < data.Count; i++)
                {
                    line += " " + data[i].ToString("X2");
                }
                listBox.Items.Add(line);
            }
        }
    }

    /// <summary>
    /// A Buffer that grows as bytes are added.
    /// </summary>
    public class BufferList : Buffer
    {
        public BufferList()
            : base(0)
        {
        }

        public List<byte> DataList
        {
            get { return data; }
        }

        public void Add(List<byte> list)
        {
            data.AddRange(list);
        }

        /// <summary>
        /// Adds the low byte of each character, at most maxLength of them.
        /// </summary>
        public void AddString(String str, int maxLength)
        {
            for (int i = 0; i < str.Length && i < maxLength; i++)
            {
                data.Add((byte)str[i]);
            }
        }
    }
}
