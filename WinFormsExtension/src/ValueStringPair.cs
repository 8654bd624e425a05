namespace WinFormsExtension
{
    /// <summary>
    /// Couples a raw object value with its formatted display string.
    /// </summary>
    public struct ValueStringPair
    {
        public  object Value;
        public string  FormatedValue;
    }
}
