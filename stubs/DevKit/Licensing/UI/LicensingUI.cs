// Stand-in for the framework's SeldeLia.DevKit.Licensing.UI package: the licence page and usage list
// that the module replaces, the licence display helpers, and the download endpoint.
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Licensing.Domain;
using SeldeLia.DevKit.Licensing.Dtos;
using SeldeLia.DevKit.Licensing.Resources;
using SeldeLia.DevKit.Licensing.Services;
using SeldeLia.DevKit.Web.Blazor.Server.Extensions;

namespace SeldeLia.DevKit.Licensing.UI
{
    public static class LicensingUIModule
    {
        public const string LicenseFileName = "seldelia.dev.license.lic";

        public static void AddLicensingUIModule(this WebApplicationBuilder builder)
            => builder.Services.AddScoped<ILicenseService, LicenseService>();

        /// <summary>Maps the download of a licence's content, for its owner only.</summary>
        public static void UseLicensingUIModule(this WebApplication app)
        {
            app.MapGet("/license/download/{id}", async (string id, HttpContext context, ILicenseService licenseService, AuthenticationStateProvider authenticationStateProvider) =>
            {
                ((IHostEnvironmentAuthenticationStateProvider)authenticationStateProvider)
                    .SetAuthenticationState(Task.FromResult(new AuthenticationState(context.User)));
                var result = await licenseService.GetLicense(id);
                return result.IsSuccess
                    ? Results.File(System.Text.Encoding.UTF8.GetBytes(result.Value.Content), "application/octet-stream", LicenseFileName)
                    : Results.NotFound();
            }).RequireAuthorization();
        }
    }
}

namespace SeldeLia.DevKit.Licensing.UI.Helpers
{
    public static class HtmlHelper
    {
        /// <summary>Expired, expiring within the threshold (warning) or active, each in its colour.</summary>
        public static MarkupString GetColoredExpirationStateName(TimestampDto expireDateTime, int expirationWarningThresholdDays,
            IStringLocalizer<LicensingResource> localizer)
        {
            var (cssClass, key) = expireDateTime.DateTime <= DateTime.Now
                ? ("text-danger", LicensingResource.License_Expiration_State_Expired)
                : expireDateTime.DateTime < DateTime.Now.AddDays(expirationWarningThresholdDays)
                    ? ("text-warning", LicensingResource.License_Expiration_State_Warning)
                    : ("text-success", LicensingResource.License_Expiration_State_Active);
            return new MarkupString($"<span class='{cssClass}'>{System.Net.WebUtility.HtmlEncode(localizer[key])}</span>");
        }

        public static string GetLicenseEnvironmentClass(LicenseEnvironment environment) => environment switch
        {
            LicenseEnvironment.Production => "status-success",
            LicenseEnvironment.Staging => "status-warning",
            _ => "status-info"
        };

        public static string GetLicenseEnvironmentIcon(LicenseEnvironment environment) => environment switch
        {
            LicenseEnvironment.Production => "bi bi-cloud-check",
            LicenseEnvironment.Staging => "bi bi-cloud",
            _ => "bi bi-laptop"
        };
    }
}

namespace SeldeLia.DevKit.Licensing.UI.Pages.Licenses
{
    /// <summary>The licence page; it has no route of its own, the replacing page gives it one.</summary>
    [Authorize]
    public class Details : ComponentBase
    {
        [Inject] private ILicenseService LicenseService { get; set; }
        [Inject] private IToastService ToastService { get; set; }

        [Parameter] public string LicenseId { get; set; }

        /// <summary>Null until the licence has loaded.</summary>
        protected GetLicenseDto License { get; set; }
        protected string ActiveTab { get; set; } = "license";
        protected SearchUsagesInputDto SearchUsagesInputDto { get; set; } = new();
        protected SearchUsagesOutputDto SearchUsagesOutputDto { get; set; } = new();
        protected string DownloadLink => $"/license/download/{LicenseId}";

        protected override async Task OnInitializedAsync()
        {
            var result = await LicenseService.GetLicense(LicenseId);
            if (result.IsSuccess)
                License = result.Value;
            else
                result.ShowErrorToast(ToastService);
        }

        /// <summary>Opening the usages tab shows the current page of usages.</summary>
        protected virtual async Task SetActiveTab(string tab)
        {
            ActiveTab = tab;
            if (tab == "usages")
                await SearchUsages();
        }

        protected virtual async Task OnUsagesSearchChanged(SearchUsagesInputDto input)
        {
            SearchUsagesInputDto = input;
            await SearchUsages();
        }

        protected virtual async Task OnUsagesPageChanged(int pageNumber)
        {
            SearchUsagesInputDto.PageNumber = pageNumber;
            await SearchUsages();
        }

        protected virtual async Task RegenerateLicenseKey()
        {
            var result = await LicenseService.RegenerateLicense(LicenseId);
            if (result.IsSuccess)
                License = result.Value;
            else
                result.ShowErrorToast(ToastService);
        }

        private async Task SearchUsages()
        {
            SearchUsagesInputDto.LicenseId = LicenseId;
            var result = await LicenseService.SearchUsages(SearchUsagesInputDto);
            if (result.IsSuccess)
                SearchUsagesOutputDto = result.Value;
            else
                result.ShowErrorToast(ToastService);
        }
    }
}

namespace SeldeLia.DevKit.Licensing.UI.Pages.Licenses.Components
{
    public class Usages : ComponentBase
    {
        [Parameter] public IEnumerable<GetLicenseUsageDto> Model { get; set; }
    }
}
