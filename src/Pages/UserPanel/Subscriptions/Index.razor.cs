/*
 * Routable page listing the signed-in user's subscriptions. OnInitializedAsync calls
 * GetSubscriptions, which asks SubscriptionService for the current user's subscriptions. On
 * success it stores them, and on failure it shows an error toast and keeps the previous list.
 * Either way it then clears IsLoading and requests a re-render. BuildRenderTree always draws the
 * localized title and heading. Below them it shows a loading component while IsLoading is set, and
 * afterwards the Subscriptions component bound to the stored list. Because the list starts empty,
 * a failed load renders the component with an empty model rather than null.
 */
using SeldeLia.DevKit.AIChatBot.Services.Chats;
using SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Shared;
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
using SeldeLia.DevKit.Web.Blazor.Server.Components;
using SeldeLia.DevKit.Web.Blazor.Server.Extensions;
using SeldeLia.DevKit.Web.Blazor.Server.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Subscriptions;

[Route("/user/subscriptions")]
[Layout(typeof(UserPanelLayout))]
[Authorize]
public class Index : ComponentBase
{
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
    /// Starts as an empty list so the Model passed to the list component is non-null even when the
    /// service call fails.
    /// </summary>
    protected IEnumerable<GetSubscriptionDto> Subscriptions = new List<GetSubscriptionDto>();
    /// <summary>
    /// True from construction so the first render, which happens while the service call is still
    /// awaited, shows the loading component.
    /// </summary>
    protected bool IsLoading = true;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
        {
            title.AddContent(2, SubscriptionLocalizer[SubscriptionResource.Subscriptions].Value);
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\r\n\r\n\r\n");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "page-title-section");
        builder.OpenElement(6, "h1");
        builder.AddAttribute(7, "class", "page-title");
        builder.AddContent(8, SubscriptionLocalizer[SubscriptionResource.Subscriptions].Value);
        builder.CloseElement();
        builder.CloseElement();

        // The early return stops the list component from rendering at all until loading has
        // finished.
        if (IsLoading)
        {
            builder.OpenComponent<ComponentLoading>(9);
            builder.CloseComponent();
            return;
        }

        // Fully qualified with global:: because inside this class the bare name Subscriptions
        // would bind to the protected field. In this namespace it could also bind to the enclosing
        // namespace segment, rather than the component type.
        builder.OpenComponent<global::SeldeLia.DevKit.Subscription.UI.Pages.Subscriptions.Components.Subscriptions>(10);
        builder.AddComponentParameter(11, "Model", Subscriptions);
        builder.CloseComponent();
    }

    protected override async Task OnInitializedAsync()
    {
        await GetSubscriptions();
    }

    /// <summary>
    /// Virtual so a derived page can replace how the list is loaded. Any override must still clear
    /// IsLoading, or the loading component stays on screen.
    /// </summary>
    protected virtual async Task GetSubscriptions()
    {
        var result = await SubscriptionService.GetUserSubscriptions(CurrentUser.GetUserId());
        if (result.IsSuccess)
        {
            Subscriptions = result.Value;
        }
        else
        {
            // Subscriptions is left unchanged on failure, which is still the initial empty list on
            // the first load.
            result.ShowErrorToast(ToastService);
        }

        IsLoading = false;
        // Asks for a re-render so the loading component is replaced by the list or the empty
        // result.
        StateHasChanged();
    }
}
