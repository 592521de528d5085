// Stand-in for System.Drawing.IconLib: the icons of a file and the images (sizes) of each icon.
// A file's icon is the one the system associates with it (Icon.ExtractAssociatedIcon).
using System.Collections.Generic;

namespace System.Drawing.IconLib
{
    public class IconImage
    {
        public Size Size { get { return Icon.Size; } }
        public Icon Icon { get; internal set; }
    }

    public class SingleIcon : List<IconImage> { }

    public class MultiIcon : List<SingleIcon>
    {
        public void Load(string fileName)
        {
            Clear();
            Icon icon = Icon.ExtractAssociatedIcon(fileName);
            if (icon == null)
                return;
            SingleIcon single = new SingleIcon();
            foreach (Icon image in TsudaKageyu.IconUtil.Split(icon))
                single.Add(new IconImage { Icon = image });
            Add(single);
        }
    }
}
