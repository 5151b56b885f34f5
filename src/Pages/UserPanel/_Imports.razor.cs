/*
 * Declares an authorized Blazor component whose only members are service properties, which the
 * framework's dependency injection fills when the component is created. Besides the shared modal,
 * toast, settings, current user, message, navigation and localization services, it takes the user
 * panel's chat, payment, order, subscription and licensing services and their localizers.
 */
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
using Blazored.Modal.Services;
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel;
/// <summary>
/// Unlike the Website and Pages classes of the same name, this one carries [Authorize], so the
/// framework's authorization checks apply to it.
/// </summary>
[Authorize]
public class _Imports : ComponentBase
{
    #region Property(ies) / Service(s)

    #region Services
    /// <summary>
    /// Each [Inject] property needs a registered service, and Blazor throws while creating the
    /// component if it cannot supply a value. With no access modifier, the properties are private
    /// and only code in this class can reach them.
    /// </summary>
    [Inject]
    IChatService ChatService { get; set; }
    [Inject]
    ISettingAccessorService SettingAccessorService { get; set; }
    [Inject]
    IStringLocalizer<PaymentResource> PaymentLocalizer { get; set; }
    [Inject]
    IPaymentOrchestrator PaymentOrchestrator { get; set; }
    [Inject]
    IOrderService OrderService { get; set; }
    [Inject]
    IStringLocalizer<SubscriptionResource> SubscriptionLocalizer { get; set; }
    [Inject]
    ISubscriptionService SubscriptionService { get; set; }
    /// <summary>
    /// Each resource type has its own IStringLocalizer, so licensing text is read from the
    /// licensing resource and not from the core or web app resources.
    /// </summary>
    [Inject]
    IStringLocalizer<LicensingResource> LicensingLocalizer { get; set; }
    [Inject]
    ILicenseService LicenseService { get; set; }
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
