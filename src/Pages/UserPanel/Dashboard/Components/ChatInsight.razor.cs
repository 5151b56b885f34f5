/*
 * Shows per-day chat insight data as a chart with one series per insight entry. The data is
 * fetched through the chat service using the search DTO supplied by the parent. On first
 * initialization the component renders a loading placeholder, loads the data, then switches to the
 * chart. Later searches arrive through OnSearchChanged, which stores the new filter and repeats
 * the same load-then-redraw path in RefreshCharts. ChatInsights holds the fetched data, and
 * ChatChart holds the live chart instance used to push updated series.
 */
using ApexCharts;
using Blazored.Modal.Services;
using Blazored.Toast.Services;
using SeldeLia.DevKit.AIChatBot.Services.Chats;
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Web.Blazor.Server.Components;
using SeldeLia.DevKit.Web.Blazor.Server.Extensions;
using SeldeLia.DevKit.Web.Blazor.Server.Services;
using Microsoft.AspNetCore.Authorization;
using SeldeLia.DevKit.AIChatBot.Dtos.Chats;
using SeldeLia.DevKit.Clients.WebApp.Resources;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Payment.Resources;
using SeldeLia.DevKit.Payment.Services.Orders;
using SeldeLia.DevKit.Payment.Services.Payment;
using SeldeLia.DevKit.Subscription.Resources;
using SeldeLia.DevKit.Subscription.Services.Subscriptions;
using SeldeLia.DevKit.Licensing.Resources;
using SeldeLia.DevKit.Licensing.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

#pragma warning disable BL0005

namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Dashboard.Components;

[Authorize]
public class ChatInsight : ComponentBase
{
    /// <summary>
    /// Set by the reference capture in BuildRenderTree, so it stays null while IsLoading renders
    /// the placeholder; RefreshCharts checks for null before pushing series.
    /// </summary>
    protected ApexChart<GetChatInsightByDayDataPointsDto> ChatChart;
    /// <summary>
    /// Starts empty, so a render before any fetch produces no series. It is replaced only on a
    /// successful fetch, so a failed search leaves the previous data in place.
    /// </summary>
    protected IEnumerable<GetChatInsightByDayDto> ChatInsights = new List<GetChatInsightByDayDto>();
    /// <summary>
    /// Cleared once, after the first fetch in OnInitializedAsync. Later searches never set it back,
    /// so the chart stays visible while reloading.
    /// </summary>
    protected bool IsLoading = true;
    protected ApexChartOptions<GetChatInsightByDayDataPointsDto> chartOptions = new()
    {
        Chart = new Chart { Width = "100%" },
        PlotOptions = new PlotOptions { Bar = new PlotOptionsBar { Horizontal = true } },
        Theme = new Theme { Mode = Mode.Dark, Palette = PaletteType.Palette10 },
        Yaxis = [new YAxis { AxisBorder = new AxisBorder { Show = true }, AxisTicks = new AxisTicks { Show = true }, Labels = new YAxisLabels { Style = new AxisLabelStyle { FontSize = "12px" } } }],
        Xaxis = new XAxis() { CategoryNames = null!, AxisBorder = new AxisBorder { Show = true }, AxisTicks = new AxisTicks { Show = true }, Labels = new XAxisLabels { Style = new AxisLabelStyle { FontSize = "12px" } } },
        Tooltip = new Tooltip
        {
            Enabled = true,
        }
    };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Returning early skips the chart, so neither the series nor the ChatChart reference exist
        // until loading has finished.
        if (IsLoading)
        {
            builder.OpenComponent<ComponentLoading>(0);
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<ApexChart<GetChatInsightByDayDataPointsDto>>(1);
        builder.AddComponentParameter(2, "Height", 300);
        builder.AddComponentParameter(3, "Options", chartOptions);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(seriesBuilder =>
        {
            // One series per insight entry: two entries with different Types give two named lines
            // over their own Data points.
            foreach (var chatInsight in ChatInsights)
            {
                seriesBuilder.OpenComponent<ApexPointSeries<GetChatInsightByDayDataPointsDto>>(5);
                seriesBuilder.AddComponentParameter(6, "Name", chatInsight.Type.GetEnumDisplayName());
                seriesBuilder.AddComponentParameter(7, "SeriesType", SeriesType.Line);
                seriesBuilder.AddComponentParameter(8, "XValue", new Func<GetChatInsightByDayDataPointsDto, object>(point => point.Date));
                seriesBuilder.AddComponentParameter(9, "YValue", new Func<GetChatInsightByDayDataPointsDto, decimal?>(point => point.Value));
                seriesBuilder.AddComponentParameter(10, "Items", chatInsight.Data);
                seriesBuilder.CloseComponent();
            }
        }));
        // Captures the rendered chart so RefreshCharts can call UpdateSeriesAsync on it after a
        // new search.
        builder.AddComponentReferenceCapture(11, chart => ChatChart = (ApexChart<GetChatInsightByDayDataPointsDto>)chart);
        builder.CloseComponent();
    }

    /// <summary>
    /// RefreshCharts runs while IsLoading is still true, so its StateHasChanged re-renders the
    /// placeholder and ChatChart is still null. The chart appears in the render that follows once
    /// this method returns.
    /// </summary>
    protected async override Task OnInitializedAsync()
    {
        await RefreshCharts();
        IsLoading = false;
    }

    [Parameter]
    public SearchChatInsightInputDto SearchInputDto { get; set; }

    /// <summary>
    /// Called by the parent through its captured reference, not through parameter binding; the
    /// stored DTO is what GetChatInsights sends.
    /// </summary>
    public virtual async Task OnSearchChanged(SearchChatInsightInputDto searchChatInsightInputDto)
    {
        SearchInputDto = searchChatInsightInputDto;
        await RefreshCharts();
    }

    /// <summary>
    /// Order matters: data is fetched, the re-render hands the new Data lists to the series
    /// components, and only then is the chart told to redraw. A failed fetch still redraws the old
    /// data.
    /// </summary>
    protected virtual async Task RefreshCharts()
    {
        await GetChatInsights();
        StateHasChanged();

        if (ChatChart != null)
        {
            await ChatChart.UpdateSeriesAsync(true);
        }
    }

    protected virtual async Task GetChatInsights()
    {
        var result = await ChatService.GetChatInsightByDay(SearchInputDto);

        if (!result.IsSuccess)
        {
            result.ShowErrorToast(ToastService);
            return;
        }

        ChatInsights = result.Value.ToList();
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

    [Inject]
    private IStringLocalizer<WebAppClientResource> WebAppClientLocalizer { get; set; }

    [Inject]
    private MessageService MessageService { get; set; }

    [Inject]
    private NavigationManager NavigationManager { get; set; }
}
