/*
 * Shows a non-modal, topmost message whose OK button counts down once per second and closes the
 * form when the count reaches zero. A timeout of zero never starts the timer, so the form stays
 * open until OK is pressed. Show creates the form and displays it on the owner's thread when
 * needed.
 */
using System;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public partial class Form_TimedMessage : Form
    {
        public Form_TimedMessage(string Header, string Message, uint TimeOutSeconds)
        {
            InitializeComponent();
            Text = Header;
            textBox_Message.Text = Message;
            this.countdown = TimeOutSeconds;
        }
        uint countdown;

        private void Form_TimedMessage_Load(object sender, EventArgs e)
        {
            if (countdown > 0)
            {
                this.timer_AutoClose.Start();
            }
        }
        /// <summary>
        /// The label is written before the zero check. With a timeout of 3 the button reads 00:03,
        /// 00:02, 00:01 and 00:00 on successive ticks, and the form closes on the fourth tick,
        /// about four seconds after loading.
        /// </summary>
        private void Timer_AutoClose_Tick(object sender, EventArgs e)
        {
            this.button_Ok.Text = "Ok [" + TimeSpan.FromSeconds(countdown).ToString(@"mm\:ss") + "]";
            if (countdown == 0)
            {
                CloseForm();
            }
            countdown--;
        }
        public void CloseForm()
        {
            this.timer_AutoClose.Stop();
            this.Close();
        }
        private void Button_Ok_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// When called from another thread, the form is shown later through BeginInvoke, so it may
        /// not be visible yet when this returns.
        /// </summary>
        internal static Form_TimedMessage Show(Form owner, string Header, string Message, uint TimeOutSeconds)
        {
            Form_TimedMessage tm = new Form_TimedMessage(Header, Message, TimeOutSeconds);
            if (owner != null)
            {
                if (owner.InvokeRequired)
                {
                    owner.BeginInvoke((MethodInvoker)(() => { tm.Show(owner); }));
                }
                else
                {
                    tm.Show(owner);
                }
            }
            else
            {
                tm.Show();
            }
            return tm;
        }
    }
}
