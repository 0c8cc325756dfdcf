// .NET 6+ types that the files name and that neither net48 nor the Polyfill package supplies.
using System.Globalization;
using System.Text;

namespace System.Runtime.CompilerServices
{
    /// <summary>The handler the compiler builds interpolated strings with (C# 10+); the files also hand it on by ref.</summary>
    // No [InterpolatedStringHandler]: the files build it by hand, and the WPF markup pass (wpftmp) does not see Polyfill's attribute.
    public struct DefaultInterpolatedStringHandler
    {
        private readonly IFormatProvider? _provider;
        private StringBuilder? _builder;

        public DefaultInterpolatedStringHandler(int literalLength, int formattedCount)
            : this(literalLength, formattedCount, null)
        {
        }

        public DefaultInterpolatedStringHandler(int literalLength, int formattedCount, IFormatProvider? provider)
        {
            _provider = provider;
            _builder = new StringBuilder(literalLength + formattedCount * 11);
        }

        private StringBuilder Builder => _builder ??= new StringBuilder();

        public void AppendLiteral(string value) => Builder.Append(value);

        public void AppendFormatted(string? value) => Builder.Append(value);

        public void AppendFormatted<T>(T value) => AppendFormatted(value, 0, null);

        public void AppendFormatted<T>(T value, string? format) => AppendFormatted(value, 0, format);

        public void AppendFormatted<T>(T value, int alignment) => AppendFormatted(value, alignment, null);

        public void AppendFormatted<T>(T value, int alignment, string? format)
        {
            string? text = value is IFormattable formattable
                ? formattable.ToString(format, _provider)
                : value?.ToString();
            text ??= string.Empty;
            if (alignment > 0)
                text = text.PadLeft(alignment);
            else if (alignment < 0)
                text = text.PadRight(-alignment);
            Builder.Append(text);
        }

        public string ToStringAndClear()
        {
            string result = Builder.ToString();
            _builder = null;
            return result;
        }

        public override string ToString() => Builder.ToString();
    }
}

namespace System.Text
{
    /// <summary>Stands where the files named StringBuilder.AppendInterpolatedStringHandler (a nested type net48 lacks).</summary>
    public partial struct StringBuilderAppendInterpolatedStringHandler
    {
    }
}

namespace System
{
    /// <summary>A calendar date without a time of day.</summary>
    public readonly struct DateOnly : IEquatable<DateOnly>, IComparable<DateOnly>
    {
        private readonly DateTime _date;

        private DateOnly(DateTime date) => _date = date.Date;

        public static DateOnly FromDateTime(DateTime dateTime) => new DateOnly(dateTime);

        public static DateOnly Parse(string s) => new DateOnly(DateTime.Parse(s, CultureInfo.InvariantCulture));

        public DateOnly AddDays(int value) => new DateOnly(_date.AddDays(value));

        public bool Equals(DateOnly other) => _date == other._date;

        public override bool Equals(object? obj) => obj is DateOnly other && Equals(other);

        public override int GetHashCode() => _date.GetHashCode();

        public int CompareTo(DateOnly other) => _date.CompareTo(other._date);

        public static bool operator ==(DateOnly left, DateOnly right) => left.Equals(right);

        public static bool operator !=(DateOnly left, DateOnly right) => !left.Equals(right);

        public override string ToString() => _date.ToString("d", CultureInfo.CurrentCulture);
    }

    public static class ArgumentNullExceptionPolyfill
    {
        extension(ArgumentNullException)
        {
            public static void ThrowIfNull(object? argument, [System.Runtime.CompilerServices.CallerArgumentExpression(nameof(argument))] string? paramName = null)
            {
                if (argument is null)
                    throw new ArgumentNullException(paramName);
            }
        }
    }
}
