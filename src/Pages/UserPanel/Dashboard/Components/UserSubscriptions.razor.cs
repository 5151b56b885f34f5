/*
 * Loads the signed-in user's subscriptions once, when the component initializes, and holds them
 * for the component's markup to render. OnInitializedAsync awaits GetSubscriptionsModel, which
 * asks SubscriptionUIService for the current user's subscriptions and either stores the result and
 * requests a re-render, or shows the failure as a toast. IsLoading is cleared only after that call
 * returns.
 */
using SeldeLia.DevKit.AIChatBot.Services.Chats;
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Clients.WebApp.Helpers;
using SeldeLia.DevKit.Clients.WebApp.Models;
using SeldeLia.DevKit.Clients.WebApp.Resources;
using SeldeLia.DevKit.Clients.WebApp.Services;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Licensing.Resources;
using SeldeLia.DevKit.Licensing.Services;
using SeldeLia.DevKit.Payment.Resources;
using SeldeLia.DevKit.Payment.Services.Orders;
using SeldeLia.DevKit.Payment.Services.Payment;
using SeldeLia.DevKit.Subscription.Resources;
using SeldeLia.DevKit.Subscription.Services.Subscriptions;
using SeldeLia.DevKit.Web.Blazor.Server.Components;
using SeldeLia.DevKit.Web.Blazor.Server.Extensions;
using SeldeLia.DevKit.Web.Blazor.Server.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using ModalService = Blazored.Modal.Services.IModalService;
using ToastService = Blazored.Toast.Services.IToastService;

namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Dashboard.Components;

[Authorize]
public partial class UserSubscriptions : ComponentBase
{
    #region services

    [Inject]
    private SubscriptionUIService SubscriptionUIService { get; set; }

    [Inject]
    private IChatService ChatService { get; set; }

    [Inject]
    private ISettingAccessorService SettingAccessorService { get; set; }

    [Inject]
    private IStringLocalizer<PaymentResource> PaymentLocalizer { get; set; }

    [Inject]
    private IPaymentOrchestrator PaymentOrchestrator { get; set; }

    [Inject]
    private IOrderService OrderService { get; set; }

    [Inject]
    private IStringLocalizer<SubscriptionResource> SubscriptionLocalizer { get; set; }

    [Inject]
    private ISubscriptionService SubscriptionService { get; set; }

    [Inject]
    private IStringLocalizer<LicensingResource> LicensingLocalizer { get; set; }

    [Inject]
    private ILicenseService LicenseService { get; set; }

    [Inject]
    private ModalService ModalService { get; set; }

    [Inject]
    private ToastService ToastService { get; set; }

    [Inject]
    private ICurrentUser CurrentUser { get; set; }

    [Inject]
    private IStringLocalizer<Core.Resources.CoreResource> CoreLocalizer { get; set; }

    [Inject]
    private IStringLocalizer<WebAppClientResource> WebAppClientLocalizer { get; set; }

    [Inject]
    private MessageService MessageService { get; set; }

    [Inject]
    private NavigationManager NavigationManager { get; set; }

    #endregion



    #region Fields

    /// <summary>
    /// Starts as an empty list so the view can enumerate it before loading finishes, and keeps that
    /// value if the load fails.
    /// </summary>
    protected IEnumerable<SubscriptionModel> SubscriptionsModel = new List<SubscriptionModel>();


    /// <summary>
    /// Stays true until the load call returns, whether it succeeded or not; an exception from
    /// GetSubscriptionsModel skips the reset and leaves it true.
    /// </summary>
    protected bool IsLoading = true;

    #endregion


    protected override async Task OnInitializedAsync()
    {
        await GetSubscriptionsModel();
        IsLoading = false;
    }

    /// <summary>
    /// Virtual, so a derived component can change how the subscriptions are fetched.
    /// </summary>
    protected virtual async Task GetSubscriptionsModel()
    {
        // Looks up subscriptions by the id that CurrentUser reports for the signed-in user.
        var result = await SubscriptionUIService.GetSubscriptions(CurrentUser.GetUserId());
        if (result.IsSuccess)
        {
            SubscriptionsModel = result.Value;

            // Asks Blazor to re-render now, so the loaded list appears without waiting for
            // initialization to finish.
            StateHasChanged();
        }
        else
        {
            // SubscriptionsModel is left unchanged here, so the view keeps showing the previous or
            // empty list.
            result.ShowErrorToast(ToastService);
        }
    }
}
