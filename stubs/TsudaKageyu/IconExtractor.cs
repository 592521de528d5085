// Stand-in for the TsudaKageyu IconExtractor library: a file's icons and the images of an icon.
// A file's icon is the one the system associates with it (Icon.ExtractAssociatedIcon).
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace TsudaKageyu
{
    public class IconExtractor
    {
        private readonly List<Icon> icons = new List<Icon>();

        public IconExtractor(string fileName)
        {
            Icon icon = Icon.ExtractAssociatedIcon(fileName);
            if (icon != null)
                icons.Add(icon);
        }

        public int Count { get { return icons.Count; } }

        public Icon GetIcon(int index) { return icons[index]; }
    }

    public static class IconUtil
    {
        /// <summary>One Icon per image in the icon's directory (ICONDIR entries: width, height).</summary>
        public static Icon[] Split(Icon icon)
        {
            List<Icon> result = new List<Icon>();
            using (MemoryStream ms = new MemoryStream())
            {
                icon.Save(ms);
                byte[] data = ms.ToArray();
                int count = System.BitConverter.ToUInt16(data, 4);
                for (int i = 0; i < count; i++)
                {
                    int width = data[6 + 16 * i] == 0 ? 256 : data[6 + 16 * i];
                    int height = data[7 + 16 * i] == 0 ? 256 : data[7 + 16 * i];
                    result.Add(new Icon(new MemoryStream(data), width, height));
                }
            }
            return result.ToArray();
        }
    }
}
