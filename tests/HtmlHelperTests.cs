/*
 * Checks the WebApp helpers that turn an expiry date, a price and an end time into HTML strings.
 * xUnit creates a new instance for each test, so the constructor sets both cultures to en-US
 * before every test. This matters because the number grouping and the date forms depend on the
 * culture.
 */
using System.Globalization;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using SeldeLia.DevKit.Clients.WebApp.Helpers;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Contracts.Dtos.Settings;
using SeldeLia.DevKit.Licensing.Resources;

namespace SeldeLia.DevKit.Clients.WebApp.Tests;

public class HtmlHelperTests
{
    /// <summary>
    /// When no resource file holds a key, this localizer returns the key itself as the text.
    /// </summary>
    private static readonly IStringLocalizer<LicensingResource> Localizer = new StringLocalizer<LicensingResource>(
        new ResourceManagerStringLocalizerFactory(Options.Create(new LocalizationOptions()), NullLoggerFactory.Instance));

    public HtmlHelperTests() => CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");

    [Fact]
    public void License_expiration_state_is_expired_then_warning_inside_the_threshold_then_active()
    {
        string State(DateTime expiry, int threshold) => expiry.GetLicenseExpirationState(threshold, Localizer).Value;

        Assert.Contains("text-danger", State(DateTime.Now.AddMinutes(-1), 30));
        Assert.Contains("text-warning", State(DateTime.Now.AddDays(10), 30));
        // An expiry 30 days and one minute ahead lies just past a 30-day threshold, so it counts
        // as active. A threshold of 0 leaves no warning window, so even one hour ahead is active.
        Assert.Contains("text-success", State(DateTime.Now.AddDays(30).AddMinutes(1), 30));
        Assert.Contains("text-success", State(DateTime.Now.AddDays(45), 30));
        Assert.Contains("text-success", State(DateTime.Now.AddHours(1), 0));
    }

    [Fact]
    public void Price_shows_the_free_label_for_null_or_zero_and_else_the_symbol_with_the_currency_digits()
    {
        var currency = new GetCurrencyDto { Symbol = "$", DecimalDigits = 2 };

        // A null price needs no currency. Null or zero gives the free label, which is "Free"
        // unless another label is passed.
        Assert.Equal("<span class='text-success'>Free</span>", ((decimal?)null).GetPrice(null).Value);
        Assert.Equal("<span class='text-success'>Gratis</span>", ((decimal?)0m).GetPrice(currency, "Gratis").Value);
        Assert.Equal("<span>$1,234.50</span>", ((decimal?)1234.5m).GetPrice(currency).Value);
        // With zero decimal digits, 1234.5 rounds up to 1,235.
        Assert.Equal("<span>€1,235</span>", ((decimal?)1234.5m).GetPrice(new GetCurrencyDto { Symbol = "€", DecimalDigits = 0 }).Value);
    }

    [Fact]
    public void End_time_is_the_unlimited_badge_or_the_chosen_date_form()
    {
        var endTime = new TimestampDto(new DateTime(2030, 5, 17, 14, 30, 0));

        Assert.Equal("<span class='badge text-bg-success'>Unlimited</span>", endTime.GetColoredEndTime("Unlimited", true).Value);
        // A true second argument gives the badge whatever the date. A true third argument picks
        // FullDateLongTime over LongDate.
        Assert.Equal($"<span>{endTime.LongDate}</span>", endTime.GetColoredEndTime("Unlimited", false).Value);
        Assert.Equal($"<span>{endTime.FullDateLongTime}</span>", endTime.GetColoredEndTime("Unlimited", false, true).Value);
    }
}
