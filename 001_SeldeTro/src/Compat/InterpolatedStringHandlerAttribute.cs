namespace System.Runtime.CompilerServices
{
    // Used by Compat/NetPolyfills.cs (DefaultInterpolatedStringHandler, which Main.Async.cs
    // and Main.Designer.cs hand on); net48 and the Polyfill package here lack the attribute
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    public sealed class InterpolatedStringHandlerAttribute : Attribute
    {
    }
}
