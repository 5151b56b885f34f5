using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Clients.WebApp.Resources;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Payment.Dtos;
using SeldeLia.DevKit.Payment.Services.Orders;
using SeldeLia.DevKit.Web.Blazor.Server.Extensions;
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Orders;

/// <summary>
/// The signed-in user's orders, one page at a time. The SubscriptionId route segment narrows them
/// to that subscription's orders, whatever the search form holds.
/// </summary>
[Authorize]
public partial class Index
{
    [Inject] private IOrderService OrderService { get; set; }
    [Inject] private ISettingAccessorService SettingAccessorService { get; set; }
    [Inject] private IToastService ToastService { get; set; }
    [Inject] private IStringLocalizer<CoreResource> CoreLocalizer { get; set; }
    [Inject] private IStringLocalizer<WebAppClientResource> WebAppClientLocalizer { get; set; }

    [Parameter] public string SubscriptionId { get; set; }

    protected SearchOrdersInputDto SearchOrdersInputDto = new();
    protected SearchOrdersOutputDto Orders = new();
    protected bool IsLoading = true;

    protected override async Task OnParametersSetAsync()
    {
        SearchOrdersInputDto.SubscriptionId = SubscriptionId;
        await GetOrders();
    }

    /// <summary>SearchOrders has already set the page back to 1.</summary>
    protected virtual async Task OnSearchChanged(SearchOrdersInputDto searchOrdersInputDto)
    {
        SearchOrdersInputDto = searchOrdersInputDto;
        SearchOrdersInputDto.SubscriptionId = SubscriptionId;
        await GetOrders();
    }

    protected virtual async Task OnPageChanged(int pageNumber)
    {
        SearchOrdersInputDto.PageNumber = pageNumber;
        await GetOrders();
    }

    /// <summary>On failure the previous orders stay and the error shows as a toast.</summary>
    protected virtual async Task GetOrders()
    {
        var result = await OrderService.SearchOrders(SearchOrdersInputDto);
        if (result.IsSuccess)
            Orders = result.Value;
        else
            result.ShowErrorToast(ToastService);
        IsLoading = false;
    }
}
