/*
 * Hosts a NumericUpDown on a tool strip and re-exposes its range, value, decimal places and text
 * alignment as properties of the tool strip item. Each property reads and writes the hosted
 * control directly, so the item keeps no copies of its own.
 */
using System.ComponentModel;

namespace WinFormsExtension;
public class ToolStripNumericUpDown : ToolStripControlHost
{
    public ToolStripNumericUpDown() : base(new NumericUpDown()) { }
    public ToolStripNumericUpDown(string name) : this() {
        Name = name;
    }

    /// <summary>
    /// The cast holds because both constructors pass a NumericUpDown to the base.
    /// </summary>
    public NumericUpDown NumericUpDown => (NumericUpDown)Control;

    /// <summary>
    /// Setting Maximum or Minimum can move Value into the new range, which is why the designer
    /// refreshes all properties after a change.
    /// </summary>
    [Description("Maximum value")]
    [RefreshProperties(RefreshProperties.All)]
    [Category("Data")]
    public decimal Maximum {
        get => NumericUpDown.Maximum;
        set => NumericUpDown.Maximum = value;
    }

    [Description("Minimum value")]
    [RefreshProperties(RefreshProperties.All)]
    [Category("Data")]
    public decimal Minimum {
        get => NumericUpDown.Minimum;
        set => NumericUpDown.Minimum = value;
    }

    [Description("Value")]
    [Bindable(true)]
    [Category("Appearance")]
    public decimal Value {
        get => NumericUpDown.Value;
        set => NumericUpDown.Value = value;
    }

    [Description("Number of decimial places")]
    [DefaultValue(0)]
    [Category("Data")]
    public int DecimialPlaces {
        get => NumericUpDown.DecimalPlaces;
        set => NumericUpDown.DecimalPlaces = value;
    }

    [Description("Horizontal text alignment")]
    [DefaultValue(0)]
    [Category("Appearance")]
    [Localizable(true)]
    public HorizontalAlignment TextAlignment {
        get => NumericUpDown.TextAlign;
        set => NumericUpDown.TextAlign = value;
    }
}
