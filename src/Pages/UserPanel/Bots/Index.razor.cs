/*
 * Renders the signed-in user's AI chatbots as cards in the user panel, with the tree built by hand
 * in BuildRenderTree rather than from markup. On first initialization GetUserBots asks the bot
 * service for the current user's bots. While that call is pending, IsLoading limits the render to
 * the title, the heading and a loading indicator. When it returns, the list or an error toast is
 * applied, IsLoading is cleared and a re-render shows one card per bot with its chat link,
 * statistics and credit state.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using Blazored.Toast.Services;
using SeldeLia.DevKit.AIChatBot.Dtos.Bots;
using SeldeLia.DevKit.AIChatBot.Services.Bots;
using SeldeLia.DevKit.AIChatBot.Services.Chats;
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Clients.WebApp.Models;
using SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Shared;
using SeldeLia.DevKit.Clients.WebApp.Resources;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Licensing.Dtos;
using SeldeLia.DevKit.Licensing.Resources;
using SeldeLia.DevKit.Licensing.Services;
using SeldeLia.DevKit.Payment.Resources;
using SeldeLia.DevKit.Payment.Services.Orders;
using SeldeLia.DevKit.Payment.Services.Payment;
using SeldeLia.DevKit.Subscription.Domain;
using SeldeLia.DevKit.Subscription.Dtos;
using SeldeLia.DevKit.Subscription.Resources;
using SeldeLia.DevKit.Subscription.Services.Subscriptions;
using SeldeLia.DevKit.Web.Blazor.Server.Components;
using SeldeLia.DevKit.Web.Blazor.Server.Extensions;
using SeldeLia.DevKit.Web.Blazor.Server.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Bots;

/// <summary>
/// Only authorized users reach this route, and the page renders inside UserPanelLayout.
/// </summary>
[Authorize]
[Layout(typeof(UserPanelLayout))]
[Route("/user/bots")]
public class Index : ComponentBase
{
    /// <summary>
    /// Starts empty so that a render after a failed load shows an empty container instead of
    /// meeting null; GetUserBots replaces it wholesale on success.
    /// </summary>
    protected IEnumerable<GetUserBotDto> UserBots = new List<GetUserBotDto>();
    /// <summary>
    /// True from construction until GetUserBots finishes, whether it succeeds or fails;
    /// BuildRenderTree checks it to choose between the loading indicator and the cards.
    /// </summary>
    protected bool IsLoading = true;

    [Inject] IBotService BotService { get; set; } = null!;
    [Inject] IChatService ChatService { get; set; } = null!;
    [Inject] ISettingAccessorService SettingAccessorService { get; set; } = null!;

    [Inject] IStringLocalizer<PaymentResource> PaymentLocalizer { get; set; } = null!;
    [Inject] IPaymentOrchestrator PaymentOrchestrator { get; set; } = null!;
    [Inject] IOrderService OrderService { get; set; } = null!;


    [Inject] IStringLocalizer<SubscriptionResource> SubscriptionLocalizer { get; set; } = null!;
    [Inject] ISubscriptionService SubscriptionService { get; set; } = null!;

    [Inject] IStringLocalizer<LicensingResource> LicensingLocalizer { get; set; } = null!;
    [Inject] ILicenseService LicenseService { get; set; } = null!;


    [Inject] IModalService ModalService { get; set; } = null!;
    [Inject] IToastService ToastService { get; set; } = null!;
    [Inject] ICurrentUser CurrentUser { get; set; } = null!;
    [Inject] IStringLocalizer<Core.Resources.CoreResource> CoreLocalizer { get; set; } = null!;
    [Inject] IStringLocalizer<WebAppClientResource> WebAppClientLocalizer { get; set; } = null!;
    [Inject] MessageService MessageService { get; set; } = null!;
    [Inject] NavigationManager NavigationManager { get; set; } = null!;

    /// <summary>
    /// Sequence numbers are fixed per source position, not per item, so Blazor's diff can match
    /// frames between renders. Every card in the loop reuses 11 through 76, so they must stay
    /// literal constants when this tree is edited.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The page title is a component whose content is passed as a ChildContent render fragment,
        // so the localized Bots text is written inside that fragment.
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
        {
            title.AddContent(2, WebAppClientLocalizer[WebAppClientResource.Bots]);
        }));
        builder.CloseComponent();

        // Page heading
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "page-title-section");
        builder.OpenElement(5, "h1");
        builder.AddAttribute(6, "class", "page-title");
        builder.AddContent(7, WebAppClientLocalizer[WebAppClientResource.AI_Chatbots]);
        builder.CloseElement();
        builder.CloseElement();

        // The title and heading render in both states; returning here skips the container
        // entirely, so no cards or empty box appear while loading.
        if (IsLoading)
        {
            builder.OpenComponent<ComponentLoading>(8);
            builder.CloseComponent();
            return;
        }

        builder.OpenElement(9, "div");
        builder.AddAttribute(10, "class", "bots-container");

        // Builds one card per bot, in the order the service returned them; an empty list leaves
        // only the empty bots-container div.
        foreach (var bot in UserBots)
        {
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "bot-card");

            // Header with name, status and actions
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "bot-header");

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "bot-info");
            // The icon markup is a fixed string added as raw HTML, so it is not encoded; dynamic
            // values such as the bot name go through AddContent instead.
            builder.AddMarkupContent(17, "<div class=\"bot-icon\"><i class=\"bi bi-robot\"></i></div>\r\n");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "bot-details");
            builder.OpenElement(20, "h4");
            builder.AddAttribute(21, "class", "bot-name");
            builder.AddContent(22, bot.BotDisplayName);
            builder.CloseElement();
            builder.OpenElement(23, "span");
            builder.AddAttribute(24, "class", "bot-status");
            // Every card shows the Active status, and no field of the bot is read for it.
            builder.AddMarkupContent(25, "<i class=\"bi bi-circle-fill text-success\"></i>\r\n");
            builder.AddContent(26, CoreLocalizer[Core.Resources.CoreResource.Active]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "bot-actions");
            // Only bots that require credit get the buy-credits link; other bots show only the
            // chat button.
            if (bot.BotRequiresCredit)
            {
                builder.OpenElement(29, "a");
                builder.AddAttribute(30, "href", "/plans/order");
                builder.AddAttribute(31, "class", "btn btn-outline-primary btn-sm");
                builder.AddMarkupContent(32, "<i class=\"bi bi-plus-circle me-1\"></i>\r\n");
                builder.AddContent(33, WebAppClientLocalizer[WebAppClientResource.Buy_More_Credits]);
                builder.CloseElement();
            }
            builder.OpenElement(34, "a");
            // The chat link is built from the bot id; for example, a BotId of 5 gives
            // /ai/bot/5/chat.
            builder.AddAttribute(35, "href", $"/ai/bot/{bot.BotId}/chat");
            builder.AddAttribute(36, "class", "btn btn-primary btn-sm");
            builder.AddMarkupContent(37, "<i class=\"bi bi-chat-dots me-1\"></i>\r\n");
            builder.AddContent(38, WebAppClientLocalizer[WebAppClientResource.Chat]);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            // Statistics
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "bot-stats");

            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "stat-item");
            builder.AddMarkupContent(43, "<div class=\"stat-icon\"><i class=\"bi bi-chat-square-dots\"></i></div>\r\n");
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "stat-content");
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "stat-value");
            builder.AddContent(48, bot.ChatsCount.ToThousandSeparated());
            builder.CloseElement();
            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "class", "stat-label");
            builder.AddContent(51, WebAppClientLocalizer[WebAppClientResource.Total_Chats]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "stat-item");
            builder.AddMarkupContent(54, "<div class=\"stat-icon\"><i class=\"bi bi-chat-text\"></i></div>\r\n");
            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "class", "stat-content");
            builder.OpenElement(57, "div");
            builder.AddAttribute(58, "class", "stat-value");
            builder.AddContent(59, bot.MessagesCount.ToThousandSeparated());
            builder.CloseElement();
            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "stat-label");
            builder.AddContent(62, WebAppClientLocalizer[WebAppClientResource.Messages]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(63, "div");
            builder.AddAttribute(64, "class", "stat-item");
            builder.AddMarkupContent(65, "<div class=\"stat-icon\"><i class=\"bi bi-coin\"></i></div>\r\n");
            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", "stat-content");
            // The two branches use different sequence numbers (68 and 71), so the diff treats a
            // switch between the credit value and the Free label as a replaced element rather than
            // an edited one.
            if (bot.BotRequiresCredit)
            {
                builder.OpenElement(68, "div");
                builder.AddAttribute(69, "class", "stat-value text-warning");
                // Bots that require credit show their remaining credits in warning style; other
                // bots show the localized Free label in success style, under the same Credits
                // Remaining caption.
                builder.AddContent(70, bot.Credits.ToThousandSeparated(2));
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(71, "div");
                builder.AddAttribute(72, "class", "stat-value text-success");
                builder.AddContent(73, WebAppClientLocalizer[WebAppClientResource.Free]);
                builder.CloseElement();
            }
            builder.OpenElement(74, "div");
            builder.AddAttribute(75, "class", "stat-label");
            builder.AddContent(76, WebAppClientLocalizer[WebAppClientResource.Credits_Remaining]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            builder.CloseElement();
        }

        // Closes bots-container; the opens and closes above must stay balanced, because each card
        // closes its own nesting before the next iteration starts.
        builder.CloseElement();
    }

    /// <summary>
    /// Runs once when the component is first initialized, and the page stays in the loading state
    /// until this completes.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await GetUserBots();
    }


    /// <summary>
    /// Fetches the bots for the id taken from CurrentUser. On success the returned list replaces
    /// UserBots; on failure the response's errors are shown as a toast and UserBots keeps its
    /// previous value. Either way IsLoading is cleared, so the indicator is gone once the call
    /// returns.
    /// </summary>
    protected virtual async Task GetUserBots()
    {
        var response = await BotService.GetUserBots(CurrentUser.GetUserId());

        if (response.IsSuccess)
        {
            UserBots = response.Value;
        }
        else
        {
            response.ShowErrorToast(ToastService);
        }
        IsLoading = false;
        // Requests a re-render so that the cards, or the empty container, replace the loading
        // indicator.
        StateHasChanged();
    }
}
