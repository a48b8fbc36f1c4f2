/*
 * Builds small modal dialogs on the fly for text, password or checkbox input. The public methods
 * pass to one of two iBox overloads. Each overload creates the input control, has groundBox build
 * the shared form with OK and Cancel buttons, shows the form modally and copies the control's
 * state back through the ref parameter. Text input can be filtered while typing by a character
 * exclude list. That list is held in a static field that the TextChanged handler reads, so the
 * field always holds the list of the most recently opened text dialog.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System;


namespace Seldarel.AlnoNex
{
    public class InputBox
    {
        /// <summary>
        /// The text iBox sets this on every call, including to null, and a null list turns
        /// filtering off for that dialog.
        /// </summary>
        private static List<char> _CharExcludeList;
        /// <summary>
        /// Zeigt eine Passworteingabe an.
        /// </summary>
        /// <returns>DialogResult</returns>
        public static DialogResult ShowPassword(string Title, string PromptText, ref string Value, int MaxLength, List<char> CharExcludeList = null)
        {

            return iBox(Title, PromptText, ref Value, '*', MaxLength, CharExcludeList);
        }


        /// <summary>
        /// Zeigt eine Texteingabe an.
        /// </summary >
        /// <returns>DialogResult</returns>
        public static DialogResult Show(string Title, string promptText, ref string Value, int MaxLength, List<char> CharExcludeList = null)
        {
            // A space as PasswordChar tells iBox to leave the text unmasked, so a space can never
            // serve as the mask character.
            return iBox(Title, promptText, ref Value, ' ', MaxLength, CharExcludeList);
        }



        /// <summary>
        /// TEXT EINGABE MIT CHECKBOX!!
        /// </summary>
        /// <returns>DialogResult</returns>
        public static DialogResult ShowCheckBox(string Title, string PromptText, string CheckBoxText, ref bool Value)
        {

            // No owner is passed, so the dialog is shown with a plain ShowDialog() and has no
            // parent.
            return iBox(Title, PromptText, CheckBoxText, ref Value, null);
        }

        private static DialogResult iBox(string Title, string PromptText, ref string Value, char PasswordChar, int MaxLength, List<char> CharExcludeList = null)
        {
            TextBox textBox = new TextBox { MaxLength = MaxLength };
            
            if (PasswordChar != ' ')
            {
                textBox.PasswordChar = PasswordChar;
            }
                
            // The handler is attached and the exclude list stored before Text is set, so the
            // initial Value also passes through textBox_TextChanged.
            textBox.TextChanged += textBox_TextChanged;

            _CharExcludeList = CharExcludeList;
            textBox.Text = Value;

            groundBox(Title, PromptText, textBox, out Form form);
            DialogResult dialogResult = form.ShowDialog();

            // Value is overwritten whichever button closed the dialog, so callers must check the
            // returned DialogResult to tell OK from Cancel.
            Value = textBox.Text;
            return dialogResult;
        }


        private static DialogResult iBox(string Title, string PromptText, string CheckBoxText, ref bool Value, Form owner = null)
        {
            Form form;
            DialogResult dialogResult = DialogResult.Abort;


            CheckBox checkBox = new CheckBox
            {
                Checked = Value,
                Text = CheckBoxText
            };

            groundBox(Title, PromptText, checkBox, out form);


            if (owner != null)
            {
                // When called off the owner's UI thread, the dialog is shown through Invoke so it
                // runs on that thread. The captured dialogResult is assigned inside the delegate.
                if (owner.InvokeRequired)
                {
                    owner.Invoke(new MethodInvoker(delegate ()
                    {
                        dialogResult = form.ShowDialog(owner);
                    }));

                }
                else
                {
                    dialogResult = form.ShowDialog(owner);
                }

            }
            else
            {
                dialogResult = form.ShowDialog();
            }

            Value = checkBox.Checked;
            return dialogResult;
        }




        private static void groundBox(string Title, string PromptText, Control ExtraControl, out Form form)
        {

            form = new Form();
            Label label = new Label();
           
            Button buttonOk = new Button();
            Button buttonCancel = new Button();

            form.Text = Title;
            form.ShowInTaskbar = false;
            label.Text = PromptText;
           
        
            form.Load += form_Load;

            buttonOk.Text = "OK";
            buttonCancel.Text = "Cancel";
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            // Fixed pixel layout puts the label at the top, the input below it and the buttons in
            // a row underneath, and the form is resized to fit afterwards.
            label.SetBounds(9, 20, 372, 13);
            ExtraControl.SetBounds(12, 36, 372, 20);
            
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);

            label.AutoSize = true;
            ExtraControl.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            form.ClientSize = new Size(396, 107);
            form.Controls.AddRange(new Control[] { label, ExtraControl, buttonOk, buttonCancel });
            // The width becomes the larger of 300 and the auto-sized label's right edge plus 10,
            // so a right edge of 250 gives 300 and 400 gives 410. The height grows by the label's
            // height, e.g. 107 + 13 = 120.
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height + label.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            // The input control is stretched to the label's auto-sized width, which depends on the
            // prompt text.
            ExtraControl.Width = label.Width;
        }

        /// <summary>
        /// Raises the dialog above other windows once it has loaded.
        /// </summary>
        private static void form_Load(object sender, EventArgs e)
        {
            ((Form)sender).TopMost = true;
            ((Form)sender).TopLevel = true;
        }
        

        private static void textBox_TextChanged(object sender, EventArgs e)
        {
            if (_CharExcludeList == null)
            {
                return;
            }
            // Reads the static list, so it applies whatever list the latest text dialog stored.
            Global.ClearName((TextBox)sender, _CharExcludeList);
        }
    }
}
