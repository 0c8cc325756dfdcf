namespace System.Text
{
    // The Append that takes the handler by ref (ucDomainTab.cs's copy step).
    public static class StringBuilderInterpolatedAppend
    {
        public static StringBuilder Append(this StringBuilder sb, ref StringBuilderAppendInterpolatedStringHandler handler)
            => sb.Append(handler.ToString());
    }
}
