/*
 * A WinForms progress bar drawn by hand, so its ForeColor, which the measurement panel sets to
 * green or red, shows as a vertical gradient.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Util
{
  public class NewProgressBar : ProgressBar
  {
    public NewProgressBar()
      : base()
    {

      // UserPaint routes all drawing through OnPaint below.
      this.SetStyle(ControlStyles.UserPaint, true);
    }


    /// <summary>
    /// Left empty so the background is not erased before OnPaint covers the whole area from its
    /// buffer.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs pevent)
    {

    }


    protected override void OnPaint(PaintEventArgs e)
    {
      using (Image ImgBuffer = new Bitmap(this.Width, this.Height))
      {
        using (Graphics G = Graphics.FromImage(ImgBuffer))
        {

          Rectangle R = new Rectangle(0, 0, this.Width, this.Height);
          if (ProgressBarRenderer.IsSupported)
          {
            ProgressBarRenderer.DrawHorizontalBar(G, R);
          }

          R.Inflate(new Size(-2, -2));
          // Fill width scales with Value/Maximum; e.g. an inner width of 196 at 5 of 15 gives 65.
          // A minimum of 1 keeps the gradient rectangle non-empty.
          R.Width = (int)(R.Width * ((double)Value / (double)Maximum));
          if (R.Width == 0)
            R.Width = 1;

          LinearGradientBrush Gradient = new LinearGradientBrush(R, this.BackColor, this.ForeColor, LinearGradientMode.Vertical);
          G.FillRectangle(Gradient, 2, 2, R.Width, R.Height);

          e.Graphics.DrawImage(ImgBuffer, 0, 0);
          ImgBuffer.Dispose();
        }
      }
    }
  }
}
