namespace System.Text
{
    // ucDomainTab.cs's copy step appends literals and hands the handler to StringBuilder.Append by ref.
    public partial struct StringBuilderAppendInterpolatedStringHandler
    {
        private StringBuilder _text;
        public void AppendLiteral(string value) => (_text ??= new StringBuilder()).Append(value);
        public override string ToString() => _text?.ToString() ?? string.Empty;
    }
}
