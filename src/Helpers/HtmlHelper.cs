using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Contracts.Dtos.Settings;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Licensing.Resources;
using SeldeLia.DevKit.Payment.Domain;
using SeldeLia.DevKit.Subscription.Domain;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace SeldeLia.DevKit.Clients.WebApp.Helpers;

/// <summary>
/// Provides helper methods for HTML rendering and display formatting like status icons, colors, and markup generation
/// </summary>
public static class HtmlHelper
{
    /// <summary>
    /// Gets the Bootstrap CSS class for a plan type badge
    /// </summary>
    /// <param name="type">The plan type</param>
    /// <returns>CSS class name for the badge</returns>
    public static string GetPlanTypeClass(PlanType type) => type switch
    {
        PlanType.Dynamic => "status-primary",
        PlanType.Resilient => "status-success",
        PlanType.SelfHosted => "status-warning",
        _ => "status-secondary"
    };

    /// <summary>
    /// Gets the Bootstrap icon class name for a plan type
    /// </summary>
    /// <param name="type">The plan type</param>
    /// <returns>Bootstrap icon class name</returns>
    public static string GetPlanTypeIcon(PlanType type) => type switch
    {
        PlanType.Dynamic => "bi bi-layers",
        PlanType.Resilient => "bi bi-shield-check",
        PlanType.SelfHosted => "bi bi-box",
        _ => "bi bi-question-circle"
    };

    /// <summary>
    /// Gets the Bootstrap CSS class for an order type badge
    /// </summary>
    /// <param name="orderType">The order type</param>
    /// <returns>CSS class name for the badge</returns>
    public static string GetOrderTypeClass(OrderType orderType) => orderType switch
    {
        OrderType.New => "status-primary",
        OrderType.Renew => "status-info",
        OrderType.UpdateExistingLicense => "status-warning",
        _ => "status-secondary"
    };

    /// <summary>
    /// Gets the Bootstrap icon class name for an order type
    /// </summary>
    /// <param name="orderType">The order type</param>
    /// <returns>Bootstrap icon class name</returns>
    public static string GetOrderTypeIcon(OrderType orderType) => orderType switch
    {
        OrderType.New => "bi bi-plus-circle",
        OrderType.Renew => "bi bi-arrow-repeat",
        OrderType.UpdateExistingLicense => "bi bi-box",
        _ => "bi bi-question-circle"
    };

    /// <summary>
    /// Gets the Bootstrap CSS class for a payment status badge
    /// </summary>
    /// <param name="status">The payment status</param>
    /// <returns>CSS class name for the badge</returns>
    public static string GetOrderStatusClass(PaymentStatus status) => status switch
    {
        PaymentStatus.COMPLETED => "status-success",
        PaymentStatus.PENDING => "status-warning",
        PaymentStatus.REFUNDED => "status-danger",
        _ => "status-secondary"
    };

    /// <summary>
    /// Gets the Bootstrap icon class name for a payment status
    /// </summary>
    /// <param name="status">The payment status</param>
    /// <returns>Bootstrap icon class name</returns>
    public static string GetOrderStatusIcon(PaymentStatus status) => status switch
    {
        PaymentStatus.COMPLETED => "bi bi-check-circle",
        PaymentStatus.PENDING => "bi bi-clock",
        PaymentStatus.REFUNDED => "bi bi-arrow-counterclockwise",
        _ => "bi bi-question-circle"
    };

    /// <summary>
    /// Gets the Bootstrap CSS class for a subscription state badge
    /// </summary>
    /// <param name="state">The subscription state</param>
    /// <returns>CSS class name for the badge</returns>
    public static string GetSubscriptionStateClass(SubscriptionState state) => state switch
    {
        SubscriptionState.INITIALIZATION => "status-success",
        SubscriptionState.NEAR_EXPIRY => "status-warning",
        SubscriptionState.EXPIRED => "status-danger",
        SubscriptionState.EXTENTION_PERIOD => "status-info",
        SubscriptionState.FINISHED => "status-danger",
        SubscriptionState.SUSPENDED => "status-danger",
        _ => "status-secondary"
    };

    /// <summary>
    /// Gets the Bootstrap icon class name for a subscription state
    /// </summary>
    /// <param name="state">The subscription state</param>
    /// <returns>Bootstrap icon class name</returns>
    public static string GetSubscriptionStateIcon(SubscriptionState state) => state switch
    {
        SubscriptionState.INITIALIZATION => "bi bi-check-circle",
        SubscriptionState.NEAR_EXPIRY => "bi bi-exclamation-triangle",
        SubscriptionState.EXPIRED => "bi bi-x-circle",
        SubscriptionState.EXTENTION_PERIOD => "bi bi-hourglass-split",
        SubscriptionState.FINISHED => "bi bi-x-circle",
        SubscriptionState.SUSPENDED => "bi bi-arrow-counterclockwise",
        _ => "bi bi-question-circle"
    };

    /// <summary>
    /// Gets the Bootstrap CSS class for a payment gateway badge
    /// </summary>
    /// <param name="gateway">The payment gateway</param>
    /// <returns>CSS class name for the badge</returns>
    public static string GetPaymentGatewayClass(PaymentGateway gateway) => gateway switch
    {
        PaymentGateway.IranKish => "status-primary",
        _ => "status-secondary"
    };

    /// <summary>
    /// Gets the Bootstrap icon class name for a payment gateway
    /// </summary>
    /// <param name="gateway">The payment gateway</param>
    /// <returns>Bootstrap icon class name</returns>
    public static string GetPaymentGatewayIcon(PaymentGateway gateway) => gateway switch
    {
        PaymentGateway.IranKish => "bi bi-credit-card",
        _ => "bi bi-wallet"
    };

    /// <summary>
    /// Gets the Bootstrap icon class name for auto-renewal status
    /// </summary>
    /// <param name="autoRenewalEnabled">Whether auto-renewal is enabled</param>
    /// <returns>Bootstrap icon class name</returns>
    public static string GetAutoRenewalEnabledIcon(bool autoRenewalEnabled) => autoRenewalEnabled
        ? "bi bi-check-circle"
        : "bi bi-x-circle";

    /// <summary>
    /// Gets the Bootstrap CSS class for auto-renewal status
    /// </summary>
    /// <param name="autoRenewalEnabled">Whether auto-renewal is enabled</param>
    /// <returns>CSS class name</returns>
    public static string GetAutoRenewalEnabledClass(bool autoRenewalEnabled) =>
        autoRenewalEnabled
            ? "status-success"
            : "status-danger";

    /// <summary>
    /// Generates a colored badge or text for the end time of a license
    /// </summary>
    /// <param name="endTime">The end time</param>
    /// <param name="unlimitedLabel">Label to show for unlimited duration</param>
    /// <param name="endTimeIsUnlimited">Whether the end time is unlimited</param>
    /// <param name="fullDateLongTime">Whether to show the full date and time</param>
    /// <returns>Formatted HTML string for the end time</returns>
    public static MarkupString GetColoredEndTime(this TimestampDto endTime, string unlimitedLabel,
        bool endTimeIsUnlimited, bool fullDateLongTime = false)
    {
        // An unlimited end time ignores the timestamp entirely and shows only the label in a green
        // badge.
        if (endTimeIsUnlimited)
            return new MarkupString($"<span class='badge text-bg-success'>{unlimitedLabel}</span>");
        // Both forms come preformatted from the timestamp; this method only picks one and adds no
        // styling.
        var endTimeText = fullDateLongTime ? endTime.FullDateLongTime : endTime.LongDate;

        // A limited end time is plain text with no colour, despite the method name.
        return new MarkupString($"<span>{endTimeText}</span>");
    }

    /// <summary>
    /// Formats a price value with currency symbol and decimal digits
    /// </summary>
    /// <param name="price">The price value</param>
    /// <param name="currency">The currency settings</param>
    /// <param name="freePriceLabel">Label to show for free prices</param>
    /// <returns>Formatted HTML string for the price</returns>
    public static MarkupString GetPrice(this decimal? price, GetCurrencyDto currency,
        string freePriceLabel = "Free")
    {
        // Null and zero both show the free label, and currency is then never read. Negative values
        // fall through and are formatted as a normal price.
        if (price == null || price.Value == 0)
            return new MarkupString($"<span class='text-success'>{freePriceLabel}</span>");

        // Reached only for a non-zero price, so currency must be non-null here even though free
        // prices accept a null one.
        var currencySymbol = currency.Symbol;
        var decimalDigits = currency.DecimalDigits;
        // The currency's decimal digit count is passed on to the formatter, so each currency can
        // show a different number of places.
        var priceValue = price.Value.ToFormattedPrice(decimalDigits);

        // The symbol goes directly before the number with no space in between, whatever the
        // currency.
        return new MarkupString($"<span>{currencySymbol}{priceValue}</span>");
    }

    /// <summary>
    /// Gets an HTML string showing license expiration status with appropriate styling and icons
    /// </summary>
    /// <param name="expireDateTime">License expiration date</param>
    /// <param name="expirationWarningThresholdDays">Number of days before expiration to start showing warning</param>
    /// <param name="licensingUILocalizer">Localized resource string</param>
    /// <returns>Formatted HTML string with expiry details</returns>
    public static MarkupString GetLicenseExpirationState(this DateTime expireDateTime,
        int expirationWarningThresholdDays, IStringLocalizer<LicensingResource> licensingUILocalizer)
    {
        string expirationStateHtml;
        // Order matters: the expired test must come first, because a past date would also pass the
        // warning test below. An expiry equal to the current time counts as expired. Both tests
        // read DateTime.Now, so expireDateTime is compared as local time.
        if (expireDateTime <= DateTime.Now)
        {
            expirationStateHtml = "<i class=\"bi bi-exclamation-triangle text-danger\"></i>";
            expirationStateHtml +=
                $"<span class='text-danger'>{licensingUILocalizer[LicensingResource.License_Expiration_State_Expired]}</span>";
        }
        else if (DateTime.Now.AddDays(expirationWarningThresholdDays) > expireDateTime)
        {
            // Reached only when expiry is still ahead. The warning test is strict: with a
            // threshold of 30 days, an expiry 10 days ahead warns, and one exactly 30 or 45 days
            // ahead shows as active. A threshold of zero or less never warns, since expiry is
            // already later than now here.
            expirationStateHtml = "<i class=\"bi bi-exclamation-triangle text-warning\"></i>";
            expirationStateHtml +=
                $"<span class='text-warning'>{licensingUILocalizer[LicensingResource.License_Expiration_State_Warning]}</span>";
        }
        else
        {
            // Active means expiry lies at least the threshold number of days ahead.
            expirationStateHtml = "<i class=\"bi bi-check-circle text-success\"></i>";
            expirationStateHtml +=
                $"<span class='text-success'>{licensingUILocalizer[LicensingResource.License_Expiration_State_Active]}</span>";
        }

        // Each branch writes the icon before the localized label, and both use the same colour as
        // their text class.
        return new MarkupString(expirationStateHtml);
    }

    /// <summary>
    /// Gets a Bootstrap badge class string based on active status
    /// </summary>
    /// <param name="isActive">Whether the item is active</param>
    /// <returns>CSS classes for badge display</returns>
    public static string GetBadgeClass(this bool isActive)
    {
        // Only the two class names differ; both results carry the base badge class.
        if (!isActive)
            return "badge badge-inactive";

        return "badge badge-active";
    }
}
