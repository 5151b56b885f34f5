/*
 * Routable page for the authorized user panel that shows one subscription's details. The route
 * segment fills SubscriptionId, and BuildRenderTree passes that string unchanged to the
 * SubscriptionDetails component, which takes the detail view from there. Around it the page only
 * draws a localized browser title and a matching page heading, both taken from the same resource
 * key. The page holds no state beyond the route parameter and has no lifecycle overrides, so each
 * render simply rebuilds the same three parts.
 */
using SeldeLia.DevKit.AIChatBot.Services.Chats;
using SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Shared;
using SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Subscriptions.Components;
using SeldeLia.DevKit.Clients.WebApp.Resources;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Core;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Licensing.Resources;
using SeldeLia.DevKit.Licensing.Services;
using SeldeLia.DevKit.Payment.Dtos;
using SeldeLia.DevKit.Payment.Resources;
using SeldeLia.DevKit.Payment.Services.Orders;
using SeldeLia.DevKit.Payment.Services.Payment;
using SeldeLia.DevKit.Subscription.Dtos;
using SeldeLia.DevKit.Subscription.Resources;
using SeldeLia.DevKit.Subscription.Services.Subscriptions;
using SeldeLia.DevKit.Subscription.UI.Pages.Subscriptions.Components;
using SeldeLia.DevKit.Web.Blazor.Server.Extensions;
using SeldeLia.DevKit.Web.Blazor.Server.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Subscriptions;

[Route("/subscription/details/{SubscriptionId}")]
[Layout(typeof(UserPanelLayout))]
[Authorize]
public class Details : ComponentBase
{
    /// <summary>
    /// Bound from the {SubscriptionId} route segment as a raw string. The page does not parse or
    /// check it before passing it on.
    /// </summary>
    [Parameter] public string SubscriptionId { get; set; }
    [Inject] private IChatService ChatService { get; set; }
    [Inject] private ISettingAccessorService SettingAccessorService { get; set; }
    [Inject] private IStringLocalizer<PaymentResource> PaymentLocalizer { get; set; }
    [Inject] private IPaymentOrchestrator PaymentOrchestrator { get; set; }
    [Inject] private IOrderService OrderService { get; set; }
    [Inject] private IStringLocalizer<SubscriptionResource> SubscriptionLocalizer { get; set; }
    [Inject] private ISubscriptionService SubscriptionService { get; set; }
    [Inject] private IStringLocalizer<LicensingResource> LicensingLocalizer { get; set; }
    [Inject] private ILicenseService LicenseService { get; set; }
    [Inject] private Blazored.Modal.Services.IModalService ModalService { get; set; }
    [Inject] private Blazored.Toast.Services.IToastService ToastService { get; set; }
    [Inject] private Application.Srvices.ICurrentUser CurrentUser { get; set; }
    [Inject] private IStringLocalizer<CoreResource> CoreLocalizer { get; set; }
    [Inject] private IStringLocalizer<WebAppClientResource> WebAppClientLocalizer { get; set; }
    [Inject] private MessageService MessageService { get; set; }
    [Inject] private NavigationManager NavigationManager { get; set; }

    /// <summary>
    /// Each literal sequence number marks a fixed position in the output so the renderer can match
    /// old and new trees when it diffs them. Keep every number constant for its call site and never
    /// reuse one in the same builder.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        // The title text goes in as the PageTitle's ChildContent fragment. Sequence 2 belongs to
        // the inner builder, so it is counted apart from the outer numbers.
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
        {
            title.AddContent(2, WebAppClientLocalizer[WebAppClientResource.Subscription_Details].Value);
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\r\n\r\n");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "page-title-section");
        builder.OpenElement(6, "h1");
        builder.AddAttribute(7, "class", "page-title");
        builder.AddContent(8, WebAppClientLocalizer[WebAppClientResource.Subscription_Details].Value);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(9, "\r\n\r\n");

        // Rendered unconditionally, so SubscriptionDetails also receives a route value that does
        // not match any subscription.
        builder.OpenComponent<SubscriptionDetails>(10);
        builder.AddComponentParameter(11, "SubscriptionId", SubscriptionId);
        builder.CloseComponent();
    }
}
