using System.Globalization;
using System.Security.Claims;
using Bunit;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using SeldeLia.DevKit.Clients.WebApp;
using SeldeLia.DevKit.Stubs;

namespace SeldeLia.DevKit.Clients.WebApp.Tests;

/// <summary>
/// A bunit context holding the services of the module's own registration (AddWebAppClientModule on a
/// WebApplicationBuilder), the test's own store, and user u1 signed in.
/// </summary>
public class ModuleContext : BunitContext
{
    public ModuleContext(DevKitStore store, Dictionary<string, string> settings = null)
    {
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        var builder = WebApplication.CreateBuilder();
        builder.Configuration.AddInMemoryCollection(settings ?? new()
        {
            ["Settings:Payment:Currency:Symbol"] = "$",
            ["Settings:Payment:Currency:DecimalDigits"] = "2",
        });
        builder.AddWebAppClientModule(typeof(ModuleContext));

        // bunit's own renderer services (navigation, JS, authorization) stay; the module's join them.
        var bunitServices = Services.Select(d => d.ServiceType).ToHashSet();
        foreach (var descriptor in builder.Services.Where(d => !bunitServices.Contains(d.ServiceType)))
            Services.Add(descriptor);
        Services.AddSingleton(store);

        AddAuthorization().SetAuthorized("ada@example.com").SetClaims(
            new Claim(ClaimTypes.NameIdentifier, "u1"), new Claim(ClaimTypes.Email, "ada@example.com"));
        JSInterop.Mode = JSRuntimeMode.Loose;
    }
}
