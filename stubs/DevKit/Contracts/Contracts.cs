// Stand-in for the framework's SeldeLia.DevKit.Contracts package: shared DTOs, enums and settings.
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace SeldeLia.DevKit.Contracts.Dtos
{
    /// <summary>A point in time with its display forms in the current culture.</summary>
    public class TimestampDto
    {
        public TimestampDto() { }

        public TimestampDto(DateTime dateTime) => DateTime = dateTime;

        public DateTime DateTime { get; set; }
        public string ShortDate => DateTime.ToString("d", CultureInfo.CurrentCulture);
        public string ShortTime => DateTime.ToString("t", CultureInfo.CurrentCulture);
        public string LongDate => DateTime.ToString("D", CultureInfo.CurrentCulture);
        public string FullDateShortTime => DateTime.ToString("f", CultureInfo.CurrentCulture);
        public string FullDateLongTime => DateTime.ToString("F", CultureInfo.CurrentCulture);
    }
}

namespace SeldeLia.DevKit.Contracts.Dtos.Settings
{
    public class GetCurrencyDto
    {
        public string Symbol { get; set; }
        public int DecimalDigits { get; set; }
    }
}

namespace SeldeLia.DevKit.Contracts.Domain
{
    public enum PlanType
    {
        Dynamic,
        Resilient,
        [Display(Name = "Self Hosted")] SelfHosted,
        [Display(Name = "Global License")] GlobalLicense
    }

    public enum BillingCycle
    {
        Monthly,
        Yearly,
        Lifetime
    }

    public enum SortOrder
    {
        [Display(Name = "Newest first")] Descending,
        [Display(Name = "Oldest first")] Ascending
    }
}

namespace SeldeLia.DevKit.Contracts.Models
{
    /// <summary>Injected by the menus; holds nothing they read.</summary>
    public class ApplicationSettings
    {
    }
}

namespace SeldeLia.DevKit.Contracts.Services
{
    using SeldeLia.DevKit.Contracts.Dtos.Settings;
    using Microsoft.Extensions.Configuration;

    public class SiteSettings
    {
        public PaymentSettings Payment { get; set; } = new();
        public IdentitySettings Identity { get; set; } = new();
    }

    public class PaymentSettings
    {
        public GetCurrencyDto Currency { get; set; } = new();
    }

    public class IdentitySettings
    {
        public bool EnableEmailConfirmation { get; set; }
        public bool EnableMobileConfirmation { get; set; }
        public bool EnableTwoFactor { get; set; }
    }

    public interface ISettingAccessorService
    {
        SiteSettings Settings { get; }
    }

    /// <summary>The site settings, bound from the "Settings" section of the configuration.</summary>
    public class SettingAccessorService(IConfiguration configuration) : ISettingAccessorService
    {
        public SiteSettings Settings { get; } = configuration.GetSection("Settings").Get<SiteSettings>() ?? new();
    }

    /// <summary>Injected by some pages; they call nothing on it.</summary>
    public interface IUserAccessorService
    {
    }

    public class UserAccessorService : IUserAccessorService
    {
    }
}
