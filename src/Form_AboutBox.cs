/*
 * Info dialog that shows the product name and executing assembly version; callers may set the
 * firmware text, which otherwise stays "-".
 */
using System.Reflection;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Form_AboutBox : Form
    {
        public Form_AboutBox()
        {
            // Must run first, because it creates the labels written below.
            InitializeComponent();
            label_Produkt.Text = Application.ProductName;
            label_Version.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
        }

        /// <summary>Firmwarestand des Konfigurators (TTP).</summary>
        public string TTPVersion
        {
            set { label_TTPVersion.Text = value; }
        }
    }
}
