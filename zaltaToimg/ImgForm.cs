/*
 * A form whose public members, such as picture boxes, labels and a tray icon, can be taken by
 * other code. Each picture box gets a bitmap of a fixed size filled with one colour by Blank. The
 * button images come in Silver and Gray pairs at 117×32. The constructor sets the fonts and
 * colours of the title and exit labels, and gives the exit label its text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace zaltaToimg
{
    /// <summary>
    /// 界面皮肤：各窗体从这里取标志、背景、按钮图片和标题字体。
    /// 原图不在代码中，图片为单色的空白占位图。
    /// </summary>
    public class ImgForm : Form
    {
        /// <summary>
        /// These fields are created in declaration order before the constructor body runs, so every
        /// image already exists by then.
        /// </summary>
        public PictureBox pic_logo = Blank(25, 24, Color.Transparent);
        public PictureBox pic_top = Blank(831, 118, Color.SteelBlue);
        public PictureBox pic_center = Blank(831, 334, Color.White);
        public PictureBox pic_button = Blank(831, 45, Color.Gainsboro);
        public PictureBox pic_exit = Blank(26, 22, Color.Transparent);
        public PictureBox pic_up_1 = Blank(117, 32, Color.Silver);
        public PictureBox pic_up_2 = Blank(117, 32, Color.Gray);
        public PictureBox pic_next_1 = Blank(117, 32, Color.Silver);
        public PictureBox pic_next_2 = Blank(117, 32, Color.Gray);
        public PictureBox pic_cancel_1 = Blank(117, 32, Color.Silver);
        public PictureBox pic_cancel_2 = Blank(117, 32, Color.Gray);
        public Label lab_title = new Label();
        public Label lab_exit = new Label();
        public NotifyIcon logoico = new NotifyIcon();

        public ImgForm()
        {
            lab_title.Font = new Font("黑体", 26.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            // The labels use white text, which shows against the SteelBlue top image.
            lab_title.ForeColor = Color.White;
            lab_exit.Text = "退出";
            lab_exit.ForeColor = Color.White;
        }

        /// <summary>
        /// Width and height must be positive, or Bitmap throws. The Graphics object is disposed
        /// after the fill, while the bitmap stays with the PictureBox.
        /// </summary>
        private static PictureBox Blank(int width, int height, Color color)
        {
            Bitmap b = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(b))
                g.Clear(color);
            PictureBox p = new PictureBox();
            p.Image = b;
            return p;
        }
    }
}
