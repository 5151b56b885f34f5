/*
 * Declares a Blazor component for the website pages that takes only the shared services: settings,
 * modal and toast dialogs, the current user, messages, navigation, and the core and web app
 * localizers. Unlike the user panel version, it carries no [Authorize] attribute.
 */
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Clients.WebApp.Resources;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Web.Blazor.Server.Services;
using Blazored.Modal.Services;
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace SeldeLia.DevKit.Clients.WebApp.Pages.Website;
public class _Imports : ComponentBase
{
    #region Property(ies) / Service(s)

    #region Services
    /// <summary>
    /// Dependency injection fills these when the component is created, and creation fails if any of
    /// them is not registered.
    /// </summary>
    [Inject]
    ISettingAccessorService SettingAccessorService { get; set; }
    [Inject]
    IModalService ModalService { get; set; }
    [Inject]
    IToastService ToastService { get; set; }
    [Inject]
    ICurrentUser CurrentUser { get; set; }
    [Inject]
    IStringLocalizer<CoreResource> CoreLocalizer { get; set; }
    [Inject]
    IStringLocalizer<WebAppClientResource> WebAppClientLocalizer { get; set; }
    [Inject]
    MessageService MessageService { get; set; }
    [Inject]
    NavigationManager NavigationManager { get; set; }
    #endregion
    #endregion
}
