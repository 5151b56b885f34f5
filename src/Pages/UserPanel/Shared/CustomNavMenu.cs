/*
 * Provides a navigation menu component for signed-in users whose main job is passing a nav item
 * click on to the parent through a callback parameter. HandleNavItemClicked awaits
 * NavItemClickedCallback, so the returned task completes only after the parent's handler has
 * finished. The framework fills in the injected services before any parameters are set.
 */
using Blazored.Modal.Services;
using Blazored.Toast.Services;
using SeldeLia.DevKit.AIChatBot.Services.Chats;
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Clients.WebApp.Resources;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Licensing.Resources;
using SeldeLia.DevKit.Licensing.Services;
using SeldeLia.DevKit.Payment.Resources;
using SeldeLia.DevKit.Payment.Services.Orders;
using SeldeLia.DevKit.Payment.Services.Payment;
using SeldeLia.DevKit.Subscription.Resources;
using SeldeLia.DevKit.Subscription.Services.Subscriptions;
using SeldeLia.DevKit.Web.Blazor.Server.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Shared;

[Authorize]
public class CustomNavMenu : ComponentBase
{
    /// <summary>
    /// Assigned by the parent component. If the parent assigns nothing, the default EventCallback
    /// has no delegate, and invoking it completes without doing anything.
    /// </summary>
    [Parameter] 
    public EventCallback NavItemClickedCallback { get; set; }

    /// <summary>
    /// Virtual so that a derived menu can add work around the callback. Invoking an EventCallback
    /// also makes the receiving component re-render after its handler runs.
    /// </summary>
    public virtual async Task HandleNavItemClicked()
        => await NavItemClickedCallback.InvokeAsync();

    /// <summary>
    /// Injected properties stay null until the framework's property injection runs. They are
    /// therefore usable from the first lifecycle method onward, but not in the constructor.
    /// </summary>
    [Inject] private IChatService ChatService { get; set; }
    [Inject] private ISettingAccessorService SettingAccessorService { get; set; }
    [Inject] private IStringLocalizer<PaymentResource> PaymentLocalizer { get; set; }
    [Inject] private IPaymentOrchestrator PaymentOrchestrator { get; set; }
    [Inject] private IOrderService OrderService { get; set; }
    [Inject] private IStringLocalizer<SubscriptionResource> SubscriptionLocalizer { get; set; }
    [Inject] private ISubscriptionService SubscriptionService { get; set; }
    [Inject] private IStringLocalizer<LicensingResource> LicensingLocalizer { get; set; }
    [Inject] private ILicenseService LicenseService { get; set; }
    [Inject] private IModalService ModalService { get; set; }
    [Inject] private IToastService ToastService { get; set; }
    [Inject] private ICurrentUser CurrentUser { get; set; }
    [Inject] private IStringLocalizer<CoreResource> CoreLocalizer { get; set; }
    [Inject] private IStringLocalizer<WebAppClientResource> WebAppClientLocalizer { get; set; }
    [Inject] private MessageService MessageService { get; set; }
    [Inject] private NavigationManager NavigationManager { get; set; }
}
