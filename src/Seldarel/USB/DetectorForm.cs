using System.Drawing;
using System.Windows.Forms;

namespace Seldarel.USB
{
    /// <summary>
    /// Unsichtbares Fenster, das die Geräte- und Energiemeldungen von Windows empfängt und an den
    /// UsbDetector weitergibt.
    /// </summary>
    internal class DetectorForm : Form
    {
        private readonly UsbDetector detector;

        public DetectorForm(UsbDetector detector)
        {
            this.detector = detector;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(-32000, -32000);
            Size = new Size(1, 1);
            Opacity = 0;
        }

        protected override void WndProc(ref Message m)
        {
            detector?.WndProc(ref m);
            base.WndProc(ref m);
        }
    }
}
