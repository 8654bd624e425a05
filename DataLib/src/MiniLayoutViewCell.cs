namespace DataLib
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// DataGridView row cell of <see cref="MiniLayoutView"/> column that allows to show formatted number
    /// that has the maximum precision.
    /// </summary>
    internal class MiniLayoutViewCell : GridViewNumberCell<double>
    {
        /// <summary>
        /// Gets the formatted value of the cell for a specified context.
        /// </summary>
        /// <param name="value">The value to use.</param>
        /// <param name="rowIndex">The index of the row containing the cell.</param>
        /// <param name="cellStyle">The cell style to use.</param>
        /// <param name="valueTypeConverter">Type converter for the data value.</param>
        /// <param name="formattedValueTypeConverter">Type converter for the formatted value.</param>
        /// <param name="context">Specifies the context the value is in.</param>
        /// <returns>The formatted value of the cell.</returns>
        protected
        override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter,
            DataGridViewDataErrorContexts context)
        {
            object val;

            // While editing, the raw ToString text is shown so no precision is lost to the display
            // format; null becomes empty.
            if (!LibNet.UseNumberFormatsForEditing && IsInEditMode)
                val = value == null ? string.Empty : value.ToString();
            else
            {
                // Outside editing, or when editing formats are enabled, the base number formatting
                // applies.
                val = base.GetFormattedValue(value, rowIndex, ref cellStyle,
                    valueTypeConverter, formattedValueTypeConverter, context);
            }

            return val;
        }
    }
}
