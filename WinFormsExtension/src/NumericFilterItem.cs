namespace WinFormsExtension
{
    /// <summary>
    /// Comparison kinds for numeric filters, numbered 0 through 4 in declaration order.
    /// </summary>
    public enum NumericFilterItem
    {
        Equals_,
        NotEquals,
        LessThan,
        GreaterThan,
        Between,
    }
}
