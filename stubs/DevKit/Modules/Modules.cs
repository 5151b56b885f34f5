// Stand-ins for the framework's other UI modules, which serve nothing this module uses.
using Microsoft.AspNetCore.Builder;

namespace SeldeLia.DevKit.Settings.UI
{
    public static class SettingsUIModule
    {
        public static void AddSettingsUIModule(this WebApplicationBuilder builder) { }
        public static void UseSettingsUIModule(this WebApplication app) { }
    }
}

namespace SeldeLia.DevKit.Monitoring.UI
{
    public static class MonitoringUIModule
    {
        public static void AddMonitoringUIModule(this WebApplicationBuilder builder) { }
        public static void UseMonitoringUIModule(this WebApplication app) { }
    }
}

namespace SeldeLia.DevKit.Administration.UI
{
    public static class AdministrationUIModule
    {
        public static void AddAdministrationUIModule(this WebApplicationBuilder builder) { }
        public static void UseAdministrationUIModule(this WebApplication app) { }
    }
}

namespace SeldeLia.DevKit.Tracking.UI
{
    public static class TrackingUIModule
    {
        public static void AddTrackingUIModule(this WebApplicationBuilder builder) { }
        public static void UseTrackingUIModule(this WebApplication app) { }
    }
}

namespace SeldeLia.DevKit.Pricing.UI
{
    public static class PricingUIModule
    {
        public static void AddPricingUIModule(this WebApplicationBuilder builder) { }
        public static void UsePricingUIModule(this WebApplication app) { }
    }
}

namespace SeldeLia.DevKit.Blogging.UI
{
    public static class BloggingUIModule
    {
        public static void AddBloggingUIModule(this WebApplicationBuilder builder) { }
        public static void UseBloggingUIModule(this WebApplication app) { }
    }
}
