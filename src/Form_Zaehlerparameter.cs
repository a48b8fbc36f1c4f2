/*
 * Lets the user pick a counter unit and scaling factor from one group of radio buttons, and
 * optionally enter a value to send. Callers set Faktor and Einheit. Each setter stores its field
 * and calls Actualize, which checks the matching radio button. Checking a button raises
 * CheckedChanged handlers that write each button's factor and unit back into the backing fields,
 * so afterward the fields hold whatever the last fired handler wrote.
 */
using System;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
  public partial class Form_Zaehlerparameter : Form
  {
    #region Properties

    #region mFaktor Faktor

    /// <summary>
    /// Scaling factor. The value 1 matches the 1 KWh and 1 m3 buttons.
    /// </summary>
    private double mFaktor = 1;
    public Double Faktor
    {
      get
      {
        return mFaktor;
      }
      set
      {
        mFaktor = value;
        // Setting either property alone re-syncs the radio buttons using the other field's current
        // value, so an intermediate call may briefly check a button of the other unit.
        Actualize();
      }
    }

    #endregion

    #region mEinheit Einheit

    private Class_Messkanal.EINHEIT mEinheit;
    public Class_Messkanal.EINHEIT Einheit
    {
      get
      {
        return mEinheit;
      }
      set
      {
        mEinheit = value;
        Actualize();
      }
    }

    #endregion

    #endregion

    #region Lifecycle
    public Form_Zaehlerparameter()
    {
      InitializeComponent();
    }

    #endregion

    #region Methods
    private void Actualize()
    {
      // Turns the factor into a step count. For example, 0.01 gives 1000 / 0.01 = 100000, which
      // selects 100KWh for KWh or 100m3 for m3. The cast truncates, so a factor other than the
      // handlers' values falls to default and leaves the selection unchanged.
      Int32 test = (Int32)(1000 / mFaktor);
      // Units other than KWh and m3 change nothing.
      switch (mEinheit)
      {
        case Class_Messkanal.EINHEIT.KWh:
          switch (test)
          {
            case 1:
              radioButton_Kanal1_1MWh.Checked = true;
              break;
            case 10:
              radioButton_Kanal1_10MWh.Checked = true;
              break;
            case 100:
              radioButton_Kanal1_100MWh.Checked = true;
              break;
            case 1000:
              radioButton_Kanal1_1KWh.Checked = true;
              break;
            case 10000:
              radioButton_Kanal1_10KWh.Checked = true;
              break;
            case 100000:
              radioButton_Kanal1_100KWh.Checked = true;
              break;
            case 1000000:
              radioButton_Kanal1_1Wh.Checked = true;
              break;
            default:
              break;
          }
          break;
        case Class_Messkanal.EINHEIT.m3:
          switch (test)
          {
            case 1000000:
              radioButton_Kanal1_1000m3.Checked = true;
              break;
            case 100000:
              radioButton_Kanal1_100m3.Checked = true;              
              break;
            case 10000:
              radioButton_Kanal1_10m3.Checked = true;              
              break;
            case 1000:
              radioButton_Kanal1_1m3.Checked = true;
              break;
            default:
              break;
          }
          break;
      }
    }

    /// <summary>
    /// Each unit handler ignores Checked, so it runs on unchecking as well as checking. All these
    /// buttons share one group box, so one change fires two handlers. The handlers assign the
    /// fields directly rather than through the properties, so Actualize is not re-entered.
    /// </summary>
    private void RadioButton_Kanal1_1Wh_CheckedChanged(object sender, EventArgs e)
    {
      mFaktor = 0.001;
      mEinheit = Class_Messkanal.EINHEIT.KWh;
    }

    private void RadioButton_Kanal1_100KWh_CheckedChanged(object sender, EventArgs e)
    {
      mFaktor = 0.01;
      mEinheit = Class_Messkanal.EINHEIT.KWh;
    }

    private void RadioButton_Kanal1_10KWh_CheckedChanged(object sender, EventArgs e)
    {
      mFaktor = 0.1;
      mEinheit = Class_Messkanal.EINHEIT.KWh;
    }

    private void RadioButton_Kanal1_1KWh_CheckedChanged(object sender, EventArgs e)
    {
      mFaktor = 1;
      mEinheit = Class_Messkanal.EINHEIT.KWh;
    }

    private void RadioButton_Kanal1_100MWh_CheckedChanged(object sender, EventArgs e)
    {
      mFaktor = 10;
      mEinheit = Class_Messkanal.EINHEIT.KWh;
    }

    private void RadioButton_Kanal1_10MWh_CheckedChanged(object sender, EventArgs e)
    {
      mFaktor = 100;
      mEinheit = Class_Messkanal.EINHEIT.KWh;
    }

    private void RadioButton_Kanal1_1MWh_CheckedChanged(object sender, EventArgs e)
    {
      mFaktor = 1000;
      mEinheit = Class_Messkanal.EINHEIT.KWh;
    }

    private void RadioButton_Kanal1_1000m3_CheckedChanged(object sender, EventArgs e)
    {
      mFaktor = 0.001;
      mEinheit = Class_Messkanal.EINHEIT.m3;
    }

    private void RadioButton_Kanal1_100m3_CheckedChanged(object sender, EventArgs e)
    {
      mFaktor = 0.01;
      mEinheit = Class_Messkanal.EINHEIT.m3;
    }

    private void RadioButton_Kanal1_10m3_CheckedChanged(object sender, EventArgs e)
    {
      mFaktor = 0.1;
      mEinheit = Class_Messkanal.EINHEIT.m3;
    }

    private void RadioButton_Kanal1_1m3_CheckedChanged(object sender, EventArgs e)
    {
      mFaktor = 1;
      mEinheit = Class_Messkanal.EINHEIT.m3;
    }

    /// <summary>
    /// The value box is editable only while sending is ticked.
    /// </summary>
    private void CheckBox_doSendChannel1_CheckedChanged(object sender, EventArgs e)
    {
      textBox_Wert.Enabled = checkBox_doSendWert.Checked;
    }
    #endregion
  }
}
