// Stand-in for the framework's SeldeLia.DevKit.Web.Blazor.Server package: the host wiring of a Blazor
// Server module (components, localization, toasts, modals, cookie sign-in, the store, the settings)
// and the replacement of base components by the [ReplaceBaseComponent] classes that replace them.
using System.Reflection;
using Blazored.Modal.Services;
using Blazored.Toast;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Localization;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Contracts.Models;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Stubs;
using SeldeLia.DevKit.Web.Blazor.Server.Attributes;
using SeldeLia.DevKit.Web.Blazor.Server.Components;
using SeldeLia.DevKit.Web.Blazor.Server.Services;
using SeldeLia.DevKit.Web.Localization;

namespace SeldeLia.DevKit.Web.Blazor.Server
{
    /// <summary>The assemblies whose pages the router serves, this one included.</summary>
    public class BlazorModuleAssemblies(IEnumerable<Assembly> assemblies)
    {
        public IReadOnlyList<Assembly> Assemblies { get; } = assemblies.Append(typeof(App).Assembly).Distinct().ToList();
    }

    /// <summary>Each base component type with the type that replaces it.</summary>
    public class ComponentReplacements
    {
        private readonly Dictionary<Type, Type> _replacements = [];

        public void Add(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes().Where(t => t.IsDefined(typeof(ReplaceBaseComponentAttribute), false)))
                _replacements[type.BaseType!] = type;
        }

        public Type Resolve(Type componentType) => _replacements.TryGetValue(componentType, out var replacement) ? replacement : componentType;

        /// <summary>The route data of a replaced page, pointed at the page that replaces it.</summary>
        public RouteData Resolve(RouteData routeData)
        {
            var pageType = Resolve(routeData.PageType);
            return pageType == routeData.PageType ? routeData : new RouteData(pageType, routeData.RouteValues) { Template = routeData.Template };
        }
    }

    /// <summary>Has the renderer create the replacing class wherever its base class is asked for.</summary>
    public class ReplacingComponentActivator(ComponentReplacements replacements) : IComponentActivator
    {
        public IComponent CreateInstance(Type componentType)
            => (IComponent)Activator.CreateInstance(replacements.Resolve(componentType))!;
    }

    public static class BlazorModule
    {
        public static void AddBlazorModule(this WebApplicationBuilder builder, params Type[] assembliesContaining)
        {
            // The framework script and the libraries' styles are served from the build output in any environment.
            builder.WebHost.UseStaticWebAssets();
            var services = builder.Services;
            services.AddRazorComponents().AddInteractiveServerComponents();
            services.AddLocalization();
            services.AddBlazoredToast();
            services.AddScoped<IModalService, ModalService>();
            services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme)
                .AddCookie(options => options.LoginPath = "/login");
            services.AddAuthorization();
            services.AddCascadingAuthenticationState();
            services.AddSingleton(new BlazorModuleAssemblies(assembliesContaining.Select(t => t.Assembly)));

            var dataFile = builder.Configuration["DevKit:DataFile"];
            services.AddSingleton(dataFile == null ? new DevKitStore() : DevKitStore.Load(Path.Combine(builder.Environment.ContentRootPath, dataFile)));
            services.AddSingleton<ISettingAccessorService, SettingAccessorService>();
            services.AddSingleton<LocalizationSettings>();
            services.AddSingleton<ApplicationSettings>();
            services.AddScoped<IUserAccessorService, UserAccessorService>();
            services.AddScoped<ICurrentUser, CurrentUser>();
            services.AddScoped<MessageService>();
        }

        /// <summary>Registers the assembly's [ReplaceBaseComponent] classes in place of their base classes.</summary>
        public static IServiceCollection RegisterUIModule(this IServiceCollection services, Assembly assembly)
        {
            var replacements = services.Select(d => d.ImplementationInstance).OfType<ComponentReplacements>().FirstOrDefault();
            if (replacements == null)
            {
                replacements = new ComponentReplacements();
                services.AddSingleton(replacements);
                services.TryAddSingleton<IComponentActivator, ReplacingComponentActivator>();
            }
            replacements.Add(assembly);
            return services;
        }

        public static void UseBlazorModule(this WebApplication app)
        {
            var cultures = app.Services.GetRequiredService<LocalizationSettings>().Languages.Select(l => l.Code).ToArray();
            if (cultures.Length > 0)
                app.UseRequestLocalization(options => options.AddSupportedCultures(cultures).AddSupportedUICultures(cultures).SetDefaultCulture(cultures[0]));
            app.UseStaticFiles();
            app.UseAuthentication();
            app.UseAuthorization();
            app.UseAntiforgery();

            // The language picker's full load: stores the culture in the cookie and goes back.
            app.MapGet("/culture/set", (HttpContext context, string culture, string redirectUri) =>
            {
                if (cultures.Contains(culture))
                    context.Response.Cookies.Append(CookieRequestCultureProvider.DefaultCookieName,
                        CookieRequestCultureProvider.MakeCookieValue(new RequestCulture(culture)));
                return Results.LocalRedirect(string.IsNullOrEmpty(redirectUri) || !redirectUri.StartsWith('/') ? "/" : redirectUri);
            });

            var assemblies = app.Services.GetRequiredService<BlazorModuleAssemblies>().Assemblies;
            app.MapStaticAssets();
            app.MapRazorComponents<App>()
                .AddInteractiveServerRenderMode()
                .AddAdditionalAssemblies(assemblies.Where(a => a != typeof(App).Assembly).ToArray());
        }
    }
}
