/*
 * Shows a modal dialog for editing a URL, user name and password passed by reference; the fields
 * start with the caller's values.
 */
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Form_ReadDelta : Form
    {
        private Form_ReadDelta()
        {
            InitializeComponent();
        }

        /// <summary>Adresse und FTP-Anmeldung eines Delta-Rechners, bevor seine Konfiguration gelesen wird.</summary>
        public static DialogResult Show(IWin32Window owner, ref string url, ref string user, ref string password)
        {
            using (var form = new Form_ReadDelta())
            {
                form.textBox_Url.Text = url;
                form.textBox_User.Text = user;
                form.textBox_Password.Text = password;
                DialogResult result = form.ShowDialog(owner);
                // On Cancel the ref arguments keep the caller's values; any other result copies
                // the fields back, and only the URL is trimmed.
                if (result == DialogResult.Cancel) return result;
                url = form.textBox_Url.Text.Trim();
                user = form.textBox_User.Text;
                password = form.textBox_Password.Text;
                return result;
            }
        }
    }
}
