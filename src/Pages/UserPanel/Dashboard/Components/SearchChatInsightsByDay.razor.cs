/*
 * Renders a chat-insights filter bar with a chatbot dropdown, from and to date pickers and a
 * search button, all bound to one SearchChatInsightInputDto. On initialization it loads the bot
 * list from BotService to fill the dropdown, or shows an error toast if that fails. Each input
 * writes its change straight into the DTO. The parent sees the filter only when the search button
 * is clicked, which passes the DTO through SearchChangedCallback. The markup is built by hand in
 * BuildRenderTree rather than from a Razor template.
 */
using System.Linq.Expressions;
using SeldeLia.DevKit.AIChatBot.Dtos.Bots;
using SeldeLia.DevKit.AIChatBot.Dtos.Chats;
using SeldeLia.DevKit.AIChatBot.Resources;
using SeldeLia.DevKit.AIChatBot.Services.Bots;
using SeldeLia.DevKit.AIChatBot.Services.Chats;
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Clients.WebApp.Resources;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Licensing.Resources;
using SeldeLia.DevKit.Licensing.Services;
using SeldeLia.DevKit.Payment.Resources;
using SeldeLia.DevKit.Payment.Services.Orders;
using SeldeLia.DevKit.Payment.Services.Payment;
using SeldeLia.DevKit.Subscription.Resources;
using SeldeLia.DevKit.Subscription.Services.Subscriptions;
using SeldeLia.DevKit.Web.Blazor.Server.Extensions;
using SeldeLia.DevKit.Web.Blazor.Server.Services;
using Blazored.Modal.Services;
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Dashboard.Components;

[Authorize]
public class SearchChatInsightsByDay : ComponentBase
{
    #region DI

    [Inject]
    private IBotService BotService { get; set; } = default!;
    [Inject]
    private IStringLocalizer<AIChatBotResource> AIChatBotLocalizer { get; set; } = default!;
    [Inject]
    private IChatService ChatService { get; set; } = default!;
    [Inject]
    private ISettingAccessorService SettingAccessorService { get; set; } = default!;
    [Inject]
    private IStringLocalizer<PaymentResource> PaymentLocalizer { get; set; } = default!;
    [Inject]
    private IPaymentOrchestrator PaymentOrchestrator { get; set; } = default!;
    [Inject]
    private IOrderService OrderService { get; set; } = default!;
    [Inject]
    private IStringLocalizer<SubscriptionResource> SubscriptionLocalizer { get; set; } = default!;
    [Inject]
    private ISubscriptionService SubscriptionService { get; set; } = default!;
    [Inject]
    private IStringLocalizer<LicensingResource> LicensingLocalizer { get; set; } = default!;
    [Inject]
    private ILicenseService LicenseService { get; set; } = default!;
    [Inject]
    private IModalService ModalService { get; set; } = default!;
    [Inject]
    private IToastService ToastService { get; set; } = default!;
    [Inject]
    private ICurrentUser CurrentUser { get; set; } = default!;
    [Inject]
    private IStringLocalizer<CoreResource> CoreLocalizer { get; set; } = default!;
    [Inject]
    private IStringLocalizer<WebAppClientResource> WebAppClientLocalizer { get; set; } = default!;
    [Inject]
    private MessageService MessageService { get; set; } = default!;
    [Inject]
    private NavigationManager NavigationManager { get; set; } = default!;

    #endregion

    /// <summary>
    /// Holds the current filter state. The ValueChanged callbacks below write into it, and
    /// HandleSearchInsights hands it to the parent as a whole.
    /// </summary>
    protected SearchChatInsightInputDto SearchChatInsightInputDto = new();
    /// <summary>
    /// Starts empty, so the first render, which happens before GetBots finishes, shows only the
    /// "all bots" option. It is replaced only when the bot query succeeds.
    /// </summary>
    protected IEnumerable<GetBotDto> Bots = [];

    /// <summary>
    /// Raised only by the search button, not on each field edit, so the parent re-queries once per
    /// click.
    /// </summary>
    [Parameter]
    public EventCallback<SearchChatInsightInputDto> SearchChangedCallback { get; set; }

    /// <summary>
    /// Sequence numbers are fixed literals because Blazor diffs frames by them. They must stay
    /// constant for each source position. The loop below reuses 19 to 21 for every bot option,
    /// which is the expected pattern for repeated content.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "date-range-form d-flex align-items-center gap-3");

        // Chatbot selection
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "date-input-group");
        builder.OpenElement(4, "label");
        builder.AddAttribute(5, "for", "chatbotSelect");
        builder.AddAttribute(6, "class", "date-label");
        builder.AddContent(7, WebAppClientLocalizer[WebAppClientResource.Chatbot].Value);
        builder.AddContent(8, ":");
        builder.CloseElement();
        // The Input* components need a cascading EditContext, so this component must be rendered
        // inside an EditForm or another EditContext provider.
        builder.OpenComponent<InputSelect<string>>(9);
        builder.AddAttribute(10, "class", "form-control form-select");
        builder.AddAttribute(11, "id", "chatbotSelect");
        // Value, ValueChanged and ValueExpression together do by hand what @bind-Value would do.
        // ValueExpression tells the input which field it edits, for validation and field
        // identification.
        builder.AddAttribute(12, nameof(InputSelect<string>.Value), SearchChatInsightInputDto.BotId);
        builder.AddAttribute(13, nameof(InputSelect<string>.ValueChanged),
            EventCallback.Factory.Create<string>(this, value => SearchChatInsightInputDto.BotId = value));
        builder.AddAttribute(14, nameof(InputSelect<string>.ValueExpression),
            (Expression<Func<string>>)(() => SearchChatInsightInputDto.BotId));
        builder.AddAttribute(15, nameof(InputSelect<string>.ChildContent), (RenderFragment)(optionsBuilder =>
        {
            // Comes first, with an empty value, so it is the entry shown when BotId matches no bot
            // id. This is the "all bots" choice.
            optionsBuilder.OpenElement(16, "option");
            optionsBuilder.AddAttribute(17, "value");
            optionsBuilder.AddContent(18, AIChatBotLocalizer[AIChatBotResource.All_Bots].Value);
            optionsBuilder.CloseElement();
            foreach (var bot in Bots)
            {
                optionsBuilder.OpenElement(19, "option");
                // The bot Id becomes the option value, so selecting a bot sets BotId to that Id
                // string.
                optionsBuilder.AddAttribute(20, "value", bot.Id);
                optionsBuilder.AddContent(21, bot.DisplayName);
                optionsBuilder.CloseElement();
            }
        }));
        builder.CloseComponent();
        builder.CloseElement();

        // From date
        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", "date-input-group");
        builder.OpenElement(24, "label");
        builder.AddAttribute(25, "for", "fromDate");
        builder.AddAttribute(26, "class", "date-label");
        builder.AddContent(27, CoreLocalizer[CoreResource.From_Date].Value);
        builder.AddContent(28, ":");
        builder.CloseElement();
        // Bound as non-nullable DateTime, so a cleared or unparsable date is not written to the
        // DTO as null. InputDate reports a parse error through the EditContext instead.
        builder.OpenComponent<InputDate<DateTime>>(29);
        builder.AddAttribute(30, "class", "form-control date-input");
        builder.AddAttribute(31, "id", "fromDate");
        builder.AddAttribute(32, nameof(InputDate<DateTime>.Value), SearchChatInsightInputDto.FromDateTime);
        builder.AddAttribute(33, nameof(InputDate<DateTime>.ValueChanged),
            EventCallback.Factory.Create<DateTime>(this, value => SearchChatInsightInputDto.FromDateTime = value));
        builder.AddAttribute(34, nameof(InputDate<DateTime>.ValueExpression),
            (Expression<Func<DateTime>>)(() => SearchChatInsightInputDto.FromDateTime));
        builder.CloseComponent();
        builder.CloseElement();

        // To date
        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "class", "date-input-group");
        builder.OpenElement(37, "label");
        builder.AddAttribute(38, "for", "toDate");
        builder.AddAttribute(39, "class", "date-label");
        builder.AddContent(40, CoreLocalizer[CoreResource.To_Date].Value);
        builder.AddContent(41, ":");
        builder.CloseElement();
        // Works the same way as the from-date picker. Nothing here checks that ToDateTime falls on
        // or after FromDateTime.
        builder.OpenComponent<InputDate<DateTime>>(42);
        builder.AddAttribute(43, "class", "form-control date-input");
        builder.AddAttribute(44, "id", "toDate");
        builder.AddAttribute(45, nameof(InputDate<DateTime>.Value), SearchChatInsightInputDto.ToDateTime);
        builder.AddAttribute(46, nameof(InputDate<DateTime>.ValueChanged),
            EventCallback.Factory.Create<DateTime>(this, value => SearchChatInsightInputDto.ToDateTime = value));
        builder.AddAttribute(47, nameof(InputDate<DateTime>.ValueExpression),
            (Expression<Func<DateTime>>)(() => SearchChatInsightInputDto.ToDateTime));
        builder.CloseComponent();
        builder.CloseElement();

        // Search button
        builder.OpenElement(48, "button");
        builder.AddAttribute(49, "type", "button");
        builder.AddAttribute(50, "class", "btn btn-search");
        // Created with this component as the receiver, so the component re-renders after the
        // handler completes.
        builder.AddAttribute(51, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleSearchInsights));
        builder.AddContent(52, CoreLocalizer[CoreResource.Search].Value);
        builder.CloseElement();

        // Closes the outer form div opened at the top of the method.
        builder.CloseElement();
    }

    /// <summary>
    /// Blazor renders once while this await is pending and again after it completes. That second
    /// render is when the dropdown picks up the loaded bots.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        await GetBots();
    }

    /// <summary>
    /// A virtual hook that forwards the DTO exactly as the inputs left it, with no validation. An
    /// unset EventCallback makes this call a no-op.
    /// </summary>
    protected virtual async Task HandleSearchInsights()
    {
        await SearchChangedCallback.InvokeAsync(SearchChatInsightInputDto);
    }

    protected virtual async Task GetBots()
    {
        // Returns a result wrapper rather than throwing. The success flag decides whether the
        // value or the error is used.
        var result = await BotService.GetBots();
        if (result.IsSuccess)
        {
            Bots = result.Value;
        }
        else
        {
            // On failure Bots keeps its previous value, empty on the first load, and the user sees
            // the error as a toast instead.
            result.ShowErrorToast(ToastService);
        }
    }
}
