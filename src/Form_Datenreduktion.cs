using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Form_Datenreduktion : Form
    {
        /// <summary>
        /// Wahl der Wertebildung und der Periode in Viertelstunden; den Bezugstext setzt der Aufrufer.
        /// </summary>
        public Form_Datenreduktion(TreeNode node)
        {
            InitializeComponent();
            Text = "Datenreduktion: " + node.Text;
        }
    }
}
