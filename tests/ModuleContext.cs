/*
 * Builds a bunit context wired like a real host: the module's own registration runs on a throwaway
 * WebApplicationBuilder with fixed settings, the services bunit lacks are copied over, then the
 * test's store is added and a user is signed in. RenderInShell renders a component beside the
 * dialog and toast containers, so dialogs and toasts it opens show in the markup.
 */
using System.Globalization;
using System.Security.Claims;
using Bunit;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Blazored.Modal;
using Blazored.Toast;
using Microsoft.AspNetCore.Components;
using SeldeLia.DevKit.Clients.WebApp;
using SeldeLia.DevKit.Stubs;

namespace SeldeLia.DevKit.Clients.WebApp.Tests;

/// <summary>
/// A bunit context holding the services of the module's own registration (AddWebAppClientModule on a
/// WebApplicationBuilder), the test's own store, and a user (u1 unless told) signed in.
/// </summary>
public class ModuleContext : BunitContext
{
    public ModuleContext(DevKitStore store, Dictionary<string, string> settings = null, string userId = "u1")
    {
        // Fixes the culture, so formatted dates and numbers do not depend on the machine running
        // the tests.
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        var builder = WebApplication.CreateBuilder();
        builder.Configuration.AddInMemoryCollection(new Dictionary<string, string>
        {
            ["Settings:Payment:Currency:Symbol"] = "$",
            ["Settings:Payment:Currency:DecimalDigits"] = "2",
            ["Settings:Identity:EnableEmailConfirmation"] = "true",
            ["Settings:Identity:EnableMobileConfirmation"] = "true",
            ["Settings:Identity:EnableTwoFactor"] = "true",
            ["Localization:Languages:0:Code"] = "en-US",
            ["Localization:Languages:0:Name"] = "English",
            ["Localization:Languages:1:Code"] = "fr-FR",
            ["Localization:Languages:1:Name"] = "Français",
        });
        // Added after the defaults, so a key given here overrides the same default key.
        if (settings != null)
            builder.Configuration.AddInMemoryCollection(settings);
        builder.AddWebAppClientModule(typeof(ModuleContext));

        // bunit's own renderer services (navigation, JS, authorization) stay; the module's join them.
        var bunitServices = Services.Select(d => d.ServiceType).ToHashSet();
        // Matching is by service type: any module registration whose type bunit already has is
        // dropped, so bunit's renderer services win.
        foreach (var descriptor in builder.Services.Where(d => !bunitServices.Contains(d.ServiceType)))
            Services.Add(descriptor);
        // Added after the module's registrations, so resolving the store returns this one, since
        // the last registration wins.
        Services.AddSingleton(store);

        // An unknown user falls back to the id as email; for example, "u9" with no stored user
        // signs in as "u9".
        var email = store.Users.FirstOrDefault(u => u.Id == userId)?.Email ?? userId;
        AddAuthorization().SetAuthorized(email).SetClaims(new Claim(ClaimTypes.NameIdentifier, userId), new Claim(ClaimTypes.Email, email));
        // Loose mode lets unplanned JavaScript calls return defaults instead of failing the
        // render.
        JSInterop.Mode = JSRuntimeMode.Loose;
    }

    /// <summary>Renders the component with the dialog and toast containers that the page shell holds.</summary>
    public IRenderedComponent<IComponent> RenderInShell<TComponent>(params (string Name, object Value)[] parameters)
        where TComponent : IComponent
    {
        return Render(builder =>
        {
            builder.OpenComponent<TComponent>(0);
            foreach (var (name, value) in parameters)
                builder.AddComponentParameter(0, name, value);
            builder.CloseComponent();
            // The containers come after the component, so its dialogs and toasts render below its
            // own markup.
            builder.OpenComponent<BlazoredModal>(1);
            builder.CloseComponent();
            builder.OpenComponent<BlazoredToasts>(2);
            builder.CloseComponent();
        });
    }
}
