/*
 * Loads the signed-in user's licences when the component first initializes and exposes them, with
 * a loading flag, to the page's markup. The licence service is asked for the current user's id. A
 * successful result replaces the list; a failed one leaves it empty and shows its errors as a
 * toast.
 */
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Clients.WebApp.Resources;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Licensing.Dtos;
using SeldeLia.DevKit.Licensing.Resources;
using SeldeLia.DevKit.Licensing.Services;
using SeldeLia.DevKit.Web.Blazor.Server.Extensions;
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Licenses;

/// <summary>
/// The signed-in user's licences, each with its expiry state and a link to its details page.
/// </summary>
[Authorize]
public partial class Index
{
    [Inject] private ILicenseService LicenseService { get; set; }
    [Inject] private ICurrentUser CurrentUser { get; set; }
    [Inject] private IToastService ToastService { get; set; }
    [Inject] private IStringLocalizer<LicensingResource> LicensingLocalizer { get; set; }
    [Inject] private IStringLocalizer<CoreResource> CoreLocalizer { get; set; }
    [Inject] private IStringLocalizer<WebAppClientResource> WebAppClientLocalizer { get; set; }

    /// <summary>
    /// Starts as an empty list rather than null, so it can be enumerated before the load finishes
    /// or after it fails.
    /// </summary>
    protected IEnumerable<GetLicenseDto> Licenses = new List<GetLicenseDto>();
    protected bool IsLoading = true;

    protected override async Task OnInitializedAsync()
    {
        var result = await LicenseService.GetUserLicenses(CurrentUser.GetUserId());
        if (result.IsSuccess)
            Licenses = result.Value;
        else
            result.ShowErrorToast(ToastService);
        // Cleared after success and failure alike, so the page leaves its loading state even when
        // the call fails.
        IsLoading = false;
    }
}
