namespace WinFormsExtension
{
    /// <summary>
    /// Eight text filter kinds, each match paired with its negation, numbered 0 through 7.
    /// </summary>
    public enum TextFilterItem
    {
        Equals_,
        NotEquals,
        BeginsWith,
        NotBeginsWith,
        Contain,
        NotContain,
        EndsWith,
        NotEndsWith,
    }
}
