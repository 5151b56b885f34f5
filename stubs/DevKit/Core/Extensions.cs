// Stand-in for the framework's SeldeLia.DevKit.Core package: display and formatting extensions.
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Reflection;

namespace SeldeLia.DevKit.Core.Extensions;

public static class DataAnnotationExtension
{
    /// <summary>The [Display] name of an enum member, else the member's own name.</summary>
    public static string GetEnumDisplayName(this Enum value)
    {
        var member = value.GetType().GetField(value.ToString());
        return member?.GetCustomAttribute<DisplayAttribute>()?.GetName() ?? value.ToString();
    }
}

public static class NumberExtensions
{
    public static string ToThousandSeparated(this int value, int? digits = null)
        => ((decimal)value).ToThousandSeparated(digits);

    public static string ToThousandSeparated(this decimal value, int? digits = null)
        => value.ToString(digits.HasValue ? "N" + digits.Value : "#,0.##", CultureInfo.CurrentCulture);

    public static string ToFormattedPrice(this decimal value, int digits)
        => value.ToString("N" + digits, CultureInfo.CurrentCulture);
}

public static class StringExtensions
{
    public static bool IsNullOrEmptyOrWhiteSpace(this string value) => string.IsNullOrWhiteSpace(value);
}
