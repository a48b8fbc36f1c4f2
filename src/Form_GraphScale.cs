/*
 * A dialog that edits one measurement channel's graph scale (minimum, maximum, optional baseline,
 * interval and two texts) and writes it back to that channel. The constructor fills the boxes from
 * the channel's current scale, and each edit of min, max, baseline or interval reruns
 * ValidateCheck. ValidateCheck parses the four boxes into the double fields, marks bad ones red
 * and enables OK only when all four pass. OK builds a new GraphScale from those fields and also
 * copies it into a static LastGraphScale, which the Template button later copies onto whichever
 * channel the dialog is opened for.
 */
namespace Seldarel.AlnoNex
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;

  /// <summary>
  /// Form zum Einstellen der Skala für Graphen.<br/>
  /// Die von der letzten Einstellung wird gemerkt und als Voreinstellung bereitgestellt.
  /// </summary>
  public partial class Form_GraphScale: Form
  {
    private readonly Class_Messkanal Messkanal;

    /// <summary>
    /// Shared by every instance for the life of the process. It starts as a default GraphScale and
    /// is overwritten on each OK.
    /// </summary>
    private static readonly GraphScale LastGraphScale = new GraphScale();

    /// <summary>
    /// These hold the values last parsed by ValidateCheck. A failed parse leaves 0, but OK is then
    /// disabled, so such values are never saved.
    /// </summary>
    double min;
    double max = 100;
    double baseline;
    double interval;

    /// <summary>
    /// Keeps the designer caption of the group box, because the constructor blanks the caption on
    /// the box itself.
    /// </summary>
    public string groupBox_GraphScale_Text;

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="Messkanal">Der Messkanal, die gewünschte Skala wird gefragt.</param>
    public Form_GraphScale(Class_Messkanal Messkanal)
    {
      this.Messkanal = Messkanal;
      InitializeComponent();

      groupBox_GraphScale_Text = groupBox_GraphScale.Text;
      groupBox_GraphScale.FlatStyle = FlatStyle.Flat;
      groupBox_GraphScale.Text = "";
      checkBox_Baseline.Checked = Messkanal.graphScale.BaseYLineActive;
      // Setting Checked to the value it already has raises no CheckedChanged, so the handler is
      // called directly to sync the baseline box's Enabled state.
      CheckBox_Baseline_CheckedChanged(this, null);
      // Each Text assignment below fires its TextChanged handler and thus ValidateCheck. Red marks
      // from boxes that are still empty are cleared by the later runs.
      textBox_Baseline.Text = Global.ToLocalTemperature(Messkanal.graphScale.BaseYLine, 1).ToString();
      textBox_Max.Text = Global.ToLocalTemperature(Messkanal.graphScale.MaxYValue, 1).ToString();
      textBox_Min.Text = Global.ToLocalTemperature(Messkanal.graphScale.MinYValue, 1).ToString();
      textBox_Interval.Text = Messkanal.graphScale.Interval.ToString();
      textBox_TextOff.Text = Messkanal.graphScale.TextOff;
      textBox_TextOn.Text = Messkanal.graphScale.TextOn;
      checkBox_doAllChannelInModuleGroup.Text = checkBox_doAllChannelInModuleGroup.Text.Replace("<modulgruppe>", Messkanal.Modul.Modulgruppenbezeichnung);
      // The module-group option is offered only when the module has a non-empty group name.
      checkBox_doAllChannelInModuleGroup.Enabled = Messkanal.Modul.Modulgruppenbezeichnung != "";
    }

    private void TextBox_TextOff_TextChanged(object sender, EventArgs e)
    {
    }

    private void TextBox_TextOn_TextChanged(object sender, EventArgs e)
    {
    }

    private void TextBox_Min_TextChanged(object sender, EventArgs e)
    {
      // While the baseline is disabled it mirrors min, so it always lies inside [min, max] and
      // never blocks OK.
      if (!textBox_Baseline.Enabled) textBox_Baseline.Text = textBox_Min.Text;
      ValidateCheck();
    }

    private void TextBox_Max_TextChanged(object sender, EventArgs e)
    {
      ValidateCheck();
    }

    private void TextBox_Baseline_TextChanged(object sender, EventArgs e)
    {
      ValidateCheck();
    }

    private void ValidateCheck()
    {
      if (double.TryParse(textBox_Min.Text, out min))
      {
        textBox_Min.ForeColor = SystemColors.WindowText;
        toolTip.SetToolTip(textBox_Min, null);
      }
      else
      {
        textBox_Min.ForeColor = Color.Red;
        toolTip.SetToolTip(textBox_Min, language.Form_GraphScale_InterpretErr);
      }

      if (double.TryParse(textBox_Max.Text, out max))
      {
        textBox_Max.ForeColor = SystemColors.WindowText;
        toolTip.SetToolTip(textBox_Max, null);
      }
      else
      {
        textBox_Max.ForeColor = Color.Red;
        toolTip.SetToolTip(textBox_Max, language.Form_GraphScale_InterpretErr);
      }

      if (double.TryParse(textBox_Interval.Text, out interval))
      {
        textBox_Interval.ForeColor = SystemColors.WindowText;
        toolTip.SetToolTip(textBox_Interval, null);
      }
      else
      {
        textBox_Interval.ForeColor = Color.Red;
        toolTip.SetToolTip(textBox_Interval, language.Form_GraphScale_InterpretErr);
      }

      if (double.TryParse(textBox_Baseline.Text, out baseline))
      {
        textBox_Baseline.ForeColor = SystemColors.WindowText;
        toolTip.SetToolTip(textBox_Baseline, null);
      }
      else
      {
        textBox_Baseline.ForeColor = Color.Red;
        toolTip.SetToolTip(textBox_Baseline, language.Form_GraphScale_InterpretErr);
      }

      // The range rules run only when both bounds parsed. For example, min 50 and max 20 marks
      // both boxes red.
      if (textBox_Min.ForeColor == SystemColors.WindowText
       && textBox_Max.ForeColor == SystemColors.WindowText)
      {
        if (min >= max)
        {
          textBox_Min.ForeColor = Color.Red;
          toolTip.SetToolTip(textBox_Min, language.Form_GraphScale_MinGrößerMax);
          textBox_Max.ForeColor = Color.Red;
          toolTip.SetToolTip(textBox_Max, language.Form_GraphScale_MinGrößerMax);
        }

        // A baseline of 120 with a range of 0 to 100 is rejected. An unparsable baseline keeps its
        // parse-error tooltip instead.
        if (textBox_Baseline.ForeColor == SystemColors.WindowText && (baseline < min || baseline > max))
        {
          textBox_Baseline.ForeColor = Color.Red;
          toolTip.SetToolTip(textBox_Baseline, language.Form_GraphScale_Baseline);
        }
      }

      // ForeColor serves as the validity flag; any red box keeps OK disabled.
      button_OK.Enabled = textBox_Min.ForeColor == SystemColors.WindowText
                       && textBox_Max.ForeColor == SystemColors.WindowText
                       && textBox_Interval.ForeColor == SystemColors.WindowText
                       && textBox_Baseline.ForeColor == SystemColors.WindowText;
    }

    private double Baseline
    {
      get
      {
        // An unchecked baseline is stored as NaN.
        if (checkBox_Baseline.Checked) return Global.ToCelsius(baseline, 6);
        else return double.NaN;
      }
    }

    private void Button_OK_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
      Messkanal.graphScale = new GraphScale(
          Global.ToCelsius(min, 6),
          Global.ToCelsius(max, 6),
          Baseline,
          interval,
          textBox_TextOff.Text,
          textBox_TextOn.Text);

      // Remembers this scale so that Template can apply it to another channel.
      Messkanal.graphScale.CopyTo(LastGraphScale);
      Close();
    }

    private void Button_Template_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
      // A missing scale is created first, because CopyTo writes into an existing object.
      if (Messkanal.graphScale == null) Messkanal.graphScale = new GraphScale();
      LastGraphScale.CopyTo(Messkanal.graphScale);

      Close();
    }

    private void CheckBox_doAllChannelInSite_CheckedChanged(object sender, EventArgs e)
    {
      SetRadioButtonEnabled();
    }

    private void CheckBox_doAllChannelInModuleGroup_CheckedChanged(object sender, EventArgs e)
    {
      SetRadioButtonEnabled();
    }

    private void SetRadioButtonEnabled()
    {
      // The Kanaltyp/Modultyp choice, exposed through ModulTyp, matters only when applying to
      // several channels, so it is enabled only then.
      radioButton_Kanaltyp.Enabled = radioButton_Modultyp.Enabled = checkBox_doAllChannelInSite.Checked || checkBox_doAllChannelInModuleGroup.Checked;
    }

    public bool ModulTyp
    {
      get { return radioButton_Modultyp.Checked; }
    }

    private void CheckBox_Baseline_CheckedChanged(object sender, EventArgs e)
    {
      textBox_Baseline.Enabled = checkBox_Baseline.Checked;
      if (!textBox_Baseline.Enabled) textBox_Baseline.Text = textBox_Min.Text;
    }

    private void CheckBox_AutoIntervall_CheckedChanged(object sender,EventArgs e)
    {
      textBox_Interval.Enabled = checkBox_AutoIntervall.Checked;
      // Writing "0" triggers TextBox_Interval_TextChanged, which sets Checked to false again, so
      // the pair stays consistent without looping.
      if(!textBox_Interval.Enabled) textBox_Interval.Text = "0";
    }

    private void TextBox_Interval_TextChanged(object sender, EventArgs e)
    {
      // Only the exact text "0" clears the box; "0.0" or an empty text checks it.
      checkBox_AutoIntervall.Checked = (textBox_Interval.Text != "0");
      ValidateCheck();
    }
  }
}
