/*
 * Collects order search criteria from an authorized user and hands them to a parent component. The
 * criteria live in one input object kept for the component's lifetime. Running a search resets
 * that object to the first page and passes it through the parent's callback. Blazor fills the
 * injected services before the component renders.
 */
using SeldeLia.DevKit.AIChatBot.Services.Chats;
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Clients.WebApp.Resources;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Licensing.Resources;
using SeldeLia.DevKit.Licensing.Services;
using SeldeLia.DevKit.Payment.Dtos;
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

namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Orders.Components;

[Authorize]
public partial class SearchOrders
{

  /// <summary>
  /// Created once per component instance and reused on every search, so the callback receives the
  /// same object each time, holding whatever values it has when the search runs.
  /// </summary>
  protected SearchOrdersInputDto SearchOrdersInputDto = new();


  /// <summary>
  /// Raised by each search with the current criteria.
  /// </summary>
  [Parameter]
  public EventCallback<SearchOrdersInputDto> SearchChangedCallback { get; set; }

  protected virtual async Task HandleSearchOrders()
  {
    // Reset to the first page because new criteria can match fewer orders. Keeping, say, page 5
    // from an earlier search could point past the last page of the new results.
    SearchOrdersInputDto.PageNumber = 1;
    // If no parent has bound the callback, InvokeAsync completes without doing anything.
    await SearchChangedCallback.InvokeAsync(SearchOrdersInputDto);
  }

#region " Services "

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

#endregion

}
