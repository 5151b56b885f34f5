/*
 * Wires the web app client into an ASP.NET Core host in two phases. AddWebAppClientModule
 * registers services on the builder, and UseWebAppClientModule configures the built application.
 * The add phase sets up the Blazor module and handlers for this assembly and the caller's, then
 * adds each feature UI module. The use phase applies those feature modules in the same order, and
 * it can only run after the builder has been built.
 */
using SeldeLia.DevKit.Administration.UI;
using SeldeLia.DevKit.AIChatBot.UI;
using SeldeLia.DevKit.Application.Extensions;
using SeldeLia.DevKit.Blogging.UI;
using SeldeLia.DevKit.Clients.WebApp.Services;
using SeldeLia.DevKit.Identity.UI;
using SeldeLia.DevKit.Licensing.UI;
using SeldeLia.DevKit.Monitoring.UI;
using SeldeLia.DevKit.Payment.UI;
using SeldeLia.DevKit.Pricing.UI;
using SeldeLia.DevKit.Settings.UI;
using SeldeLia.DevKit.Subscription.UI;
using SeldeLia.DevKit.Tracking.UI;
using SeldeLia.DevKit.Web.Blazor.Server;
using SeldeLia.DevKit.Web.Blazor.Server.Extensions;
using SeldeLia.DevKit.Web.Extensions;
using Microsoft.AspNetCore.Builder;
using System.Reflection;

namespace SeldeLia.DevKit.Clients.WebApp;
public static class Startup
{
    /// <summary>
    /// clientAssemblyContaining names a type from the host's assembly, so handlers are scanned from
    /// that assembly as well as from this one.
    /// </summary>
    public static void AddWebAppClientModule(this WebApplicationBuilder builder, Type clientAssemblyContaining)
    {
        builder.AddBlazorModule(clientAssemblyContaining, typeof(Startup));

        builder.Services.RegisterHandlers(typeof(Startup));

        builder.Services.RegisterHandlers(clientAssemblyContaining);

        builder.Services.AddRazorFileProvider(typeof(Startup).GetTypeInfo().Assembly.Location);

        builder.Services.RegisterUIModule(typeof(Startup).Assembly);

        // Being scoped, each dependency injection scope gets its own SubscriptionUIService
        // instance; in Blazor Server that is one per circuit.
        builder.Services.AddScoped<SubscriptionUIService>();

        builder.AddSettingsUIModule();

        builder.AddMonitoringUIModule();

        builder.AddIdentityUIModule();

        builder.AddAdministrationUIModule();

        builder.AddLicensingUIModule();

        builder.AddAIChatBotUIModule();

        builder.AddTrackingUIModule();

        builder.AddPricingUIModule();

        builder.AddPaymentUIModule();

        builder.AddSubscriptionUIModule();

        builder.AddBloggingUIModule();
    }

    public static void UseWebAppClientModule(this WebApplication app)
    {
        // The Blazor module is applied before any feature module, which matches the order used
        // during registration.
        app.UseBlazorModule();

        app.UseSettingsUIModule();

        app.UseMonitoringUIModule();

        app.UseIdentityUIModule();

        app.UseAdministrationUIModule();

        app.UseLicensingUIModule();

        app.UseAIChatBotUIModule();

        app.UseTrackingUIModule();

        app.UsePricingUIModule();

        app.UsePaymentUIModule();

        app.UseSubscriptionUIModule();

        app.UseBloggingUIModule();
    }
}
