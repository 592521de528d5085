/*
 * Decompresses the fast view's stored data, decodes it into a bitmap shown at its natural size
 * inside a scrolling panel, and sizes the window to the image but no larger than 1000 by 800.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelveRen.Noah.GPDP.Classes.Utils;
using SelveRen.Noah.NoahWebServices;

namespace Client.Classes.GUI
{
  /// <summary>
  /// Shows the image of a Noah FastView (its data is stored compressed).
  /// </summary>
  public class frmFastView : Form
  {
    private PictureBox pbFastView;

    public frmFastView(NoahFastViewVO pFastView)
    {
      pbFastView = new PictureBox();
      pbFastView.SizeMode = PictureBoxSizeMode.AutoSize;
      pbFastView.Image = getImage(CompressionUtils.Decompress(pFastView.data));

      Panel pnlImage = new Panel();
      pnlImage.Dock = DockStyle.Fill;
      pnlImage.AutoScroll = true;
      pnlImage.Controls.Add(pbFastView);
      Controls.Add(pnlImage);

      Text = "Noah FastView";
      StartPosition = FormStartPosition.CenterParent;
      // A 1200 by 600 image gives a 1000 by 600 client area, and the auto-scrolling panel reaches
      // the rest.
      ClientSize = new Size(System.Math.Min(pbFastView.Image.Width, 1000), System.Math.Min(pbFastView.Image.Height, 800));
    }

    private static Image getImage(byte[] data)
    {
      using (MemoryStream ms = new MemoryStream(data))
      {
        // Image.FromStream needs its stream open for the image's lifetime, so the image is copied
        // into a new Bitmap before the stream is disposed.
        return new Bitmap(Image.FromStream(ms));
      }
    }
  }
}
