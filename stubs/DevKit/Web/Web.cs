// Stand-in for the framework's SeldeLia.DevKit.Web and Web.Blazor.Server packages: languages, the
// replace-base-component attribute, the error toast and the registration helpers that do nothing here.
using System.Globalization;
using Blazored.Toast.Services;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using SeldeLia.DevKit.Core.Helpers;

namespace SeldeLia.DevKit.Web.Localization
{
    public class Language
    {
        public string Code { get; set; }
        public string Name { get; set; }
    }

    /// <summary>The languages of the "Localization" section of the configuration.</summary>
    public class LocalizationSettings
    {
        public LocalizationSettings(IConfiguration configuration)
            => Languages = configuration.GetSection("Localization:Languages").Get<List<Language>>() ?? [];

        public IReadOnlyList<Language> Languages { get; }

        public bool HasMoreThanOneLanguage() => Languages.Count > 1;

        public string GetCurrentLanguageShortName() => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToUpperInvariant();
    }
}

namespace SeldeLia.DevKit.Web.Extensions
{
    public static class RazorFileProviderExtensions
    {
        /// <summary>Plain stand-in: the module's Razor files are compiled in, none is read from disk.</summary>
        public static IServiceCollection AddRazorFileProvider(this IServiceCollection services, string assemblyLocation) => services;
    }
}

namespace SeldeLia.DevKit.Web.Blazor.Server.Attributes
{
    /// <summary>The marked component is created wherever its base class is asked for.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ReplaceBaseComponentAttribute : Attribute
    {
    }
}

namespace SeldeLia.DevKit.Web.Blazor.Server.Services
{
    /// <summary>Injected by the pages; they call nothing on it.</summary>
    public class MessageService
    {
    }
}

namespace SeldeLia.DevKit.Web.Blazor.Server.Extensions
{
    public static class ResultExtensions
    {
        public static void ShowErrorToast(this Result result, IToastService toastService)
            => toastService.ShowError(string.Join(" ", result.Errors));
    }
}
