/*
 * Builds the dashboard page: a localized title and heading, the user's subscriptions section, and
 * an analytics section whose collapsible filter panel drives a chat insight chart. The filter
 * component reports a new search through SearchChangedCallback. OnSearchChanged stores it and
 * forwards it to the chart component through the reference captured during rendering, which
 * reloads its data. The same DTO field is also passed as the chart's SearchInputDto parameter, so
 * a fresh render hands the child the latest filter. The page requires an authenticated user and is
 * laid out inside UserPanelLayout.
 */
using Blazored.Modal.Services;
using Blazored.Toast.Services;
using SeldeLia.DevKit.AIChatBot.Services.Chats;
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Web.Blazor.Server.Services;
using SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Shared;
using SeldeLia.DevKit.Clients.WebApp.Resources;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Payment.Resources;
using SeldeLia.DevKit.Payment.Services.Orders;
using SeldeLia.DevKit.Payment.Services.Payment;
using SeldeLia.DevKit.Subscription.Resources;
using SeldeLia.DevKit.Subscription.Services.Subscriptions;
using SeldeLia.DevKit.Licensing.Resources;
using SeldeLia.DevKit.Licensing.Services;
using SeldeLia.DevKit.AIChatBot.Dtos.Chats;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Dashboard;

[Route("/dashboard")]
[Layout(typeof(UserPanelLayout))]
[Authorize]
public class Index : ComponentBase
{
    /// <summary>
    /// Filled by the reference capture at 39 after ChatInsight first renders, so it is null before
    /// that.
    /// </summary>
    protected Components.ChatInsight ChatInsightComponent;
    /// <summary>
    /// Starts as a default DTO so the chart's first load has a filter; OnSearchChanged replaces
    /// this instance rather than editing it.
    /// </summary>
    protected SearchChatInsightInputDto SearchChatInsightInputDto = new SearchChatInsightInputDto();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // PageTitle sets the document title from the localized dashboard menu text.
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
        {
            titleBuilder.AddContent(2, WebAppClientLocalizer[WebAppClientResource.Nav_Menu_Dashboard]);
        }));
        builder.CloseComponent();
        // Single spaces keep whitespace between the page's sections in the rendered markup.
        builder.AddMarkupContent(3, " ");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "page-title-section");
        builder.OpenElement(6, "h1");
        builder.AddAttribute(7, "class", "page-title");
        builder.AddContent(8, WebAppClientLocalizer[WebAppClientResource.Overview]);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(9, " ");

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "subscriptions-section");
        // The subscriptions component gets no parameters, so the chart filter does not reach it.
        builder.OpenComponent<Components.UserSubscriptions>(12);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(13, " ");

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "analytics-section");

        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "analytics-header");
        builder.OpenElement(18, "h4");
        builder.AddAttribute(19, "class", "analytics-title");
        // The Bootstrap collapse toggle targets the element with id filterForm at 29, so the two
        // ids must match. aria-expanded is "false" because that panel starts without "show", i.e.
        // collapsed.
        builder.AddAttribute(20, "data-bs-toggle", "collapse");
        builder.AddAttribute(21, "data-bs-target", "#filterForm");
        builder.AddAttribute(22, "aria-expanded", "false");
        builder.AddAttribute(23, "aria-controls", "filterForm");
        builder.AddContent(24, WebAppClientLocalizer[WebAppClientResource.Chatbot_Interactions]);
        builder.AddMarkupContent(25, " <i class=\"bi bi-chevron-down ms-2\"></i>");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(26, " ");

        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "class", "collapse mt-3");
        builder.AddAttribute(29, "id", "filterForm");
        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", "time-controls");
        builder.OpenComponent<Components.SearchChatInsightsByDay>(32);
        // Created with this page as receiver, so after OnSearchChanged completes the page
        // re-renders and passes the new DTO down as the chart's parameter.
        builder.AddComponentParameter(33, "SearchChangedCallback", EventCallback.Factory.Create<SearchChatInsightInputDto>(this, OnSearchChanged));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(34, " ");

        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "class", "chart-container mt-2");
        // Parameter and reference capture go on the same child: the parameter covers its first
        // load, and the reference covers later searches.
        builder.OpenComponent<Components.ChatInsight>(37);
        builder.AddComponentParameter(38, "SearchInputDto", SearchChatInsightInputDto);
        builder.AddComponentReferenceCapture(39, component => ChatInsightComponent = (Components.ChatInsight)component);
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Stores the DTO before forwarding, so the re-render after the callback passes the same object
    /// the child has just loaded with.
    /// </summary>
    protected virtual async Task OnSearchChanged(SearchChatInsightInputDto searchInputDto)
    {
        SearchChatInsightInputDto = searchInputDto;

        // If the chart has not rendered yet there is nothing to refresh; the stored DTO then
        // reaches it as a parameter when it is created.
        if (ChatInsightComponent != null)
        {
            // Awaited, so the callback finishes only after the child has fetched data and redrawn.
            await ChatInsightComponent.OnSearchChanged(searchInputDto);
        }
    }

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
    private IModalService ModalService { get; set; }

    [Inject]
    private IToastService ToastService { get; set; }

    [Inject]
    private ICurrentUser CurrentUser { get; set; }

    [Inject]
    private IStringLocalizer<CoreResource> CoreLocalizer { get; set; }

    /// <summary>
    /// Supplies the page title, heading and analytics title texts.
    /// </summary>
    [Inject]
    private IStringLocalizer<WebAppClientResource> WebAppClientLocalizer { get; set; }

    [Inject]
    private MessageService MessageService { get; set; }

    [Inject]
    private NavigationManager NavigationManager { get; set; }
}
