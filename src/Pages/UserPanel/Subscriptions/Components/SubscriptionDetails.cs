/*
 * Renders a signed-in user's view of one subscription and handles activating it. BuildRenderTree
 * first shows a loading indicator until the inherited Subscription is loaded. After that it writes
 * a grid of details (plan, renewal price, billing cycle, auto-renewal, state, credits, paid
 * orders, start and end time) and then a grid of action cards. Two local flags decide what
 * appears: whether the billing cycle is lifetime, and whether the subscription can still be
 * changed. The Upgrade, Renew and View License cards are links, while the toggle, Cancel and
 * Activate cards are buttons bound to handlers. Activate asks for confirmation in a modal, calls
 * the subscription service and reloads the subscription after a success.
 */
using System;
using System.Threading.Tasks;
using SeldeLia.DevKit.AIChatBot.Services.Chats;
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Clients.WebApp.Helpers;
using SeldeLia.DevKit.Clients.WebApp.Resources;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Licensing.Resources;
using SeldeLia.DevKit.Licensing.Services;
using SeldeLia.DevKit.Payment.Resources;
using SeldeLia.DevKit.Payment.Services.Orders;
using SeldeLia.DevKit.Payment.Services.Payment;
using SeldeLia.DevKit.Subscription.Domain;
using SeldeLia.DevKit.Subscription.Resources;
using SeldeLia.DevKit.Subscription.Services.Subscriptions;
using SeldeLia.DevKit.Web.Blazor.Server.Attributes;
using SeldeLia.DevKit.Web.Blazor.Server.Components;
using SeldeLia.DevKit.Web.Blazor.Server.Services;
using Blazored.Modal;
using Blazored.Modal.Services;
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Subscriptions.Components;

[Authorize]
[ReplaceBaseComponent]
public class SubscriptionDetails : SeldeLia.DevKit.Subscription.UI.Pages.Subscriptions.Components.Details
{
    #region [- Injects -]
    
    /// <summary>
    /// Blazor fills these [Inject] properties after it builds the component and before its
    /// lifecycle methods and first render. The null! initializer only quiets nullable analysis, so
    /// reading any of them inside a constructor would still give null.
    /// </summary>
    [Inject] private IUserAccessorService UserAccessorService { get; set; } = null!;
    /// <summary>
    /// Supplies the payment currency that the renewal price is formatted with.
    /// </summary>
    [Inject] private ISettingAccessorService SettingAccessorService { get; set; } = null!;
    [Inject] private IChatService ChatService { get; set; } = null!;
    [Inject] private IStringLocalizer<PaymentResource> PaymentLocalizer { get; set; } = null!;
    [Inject] private IPaymentOrchestrator PaymentOrchestrator { get; set; } = null!;
    [Inject] private IOrderService OrderService { get; set; } = null!;
    [Inject] private IStringLocalizer<SubscriptionResource> SubscriptionLocalizer { get; set; } = null!;
    /// <summary>
    /// Used by Activate to mark the subscription active through SetAsActive.
    /// </summary>
    [Inject] private ISubscriptionService SubscriptionService { get; set; } = null!;
    [Inject] private IStringLocalizer<LicensingResource> LicensingLocalizer { get; set; } = null!;
    [Inject] private ILicenseService LicenseService { get; set; } = null!;
    /// <summary>
    /// Shows the ConfirmDialog that Activate waits on before it changes anything.
    /// </summary>
    [Inject] private IModalService ModalService { get; set; } = null!;
    [Inject] private IToastService ToastService { get; set; } = null!;
    [Inject] private ICurrentUser CurrentUser { get; set; } = null!;
    /// <summary>
    /// Gives the Upgrade card title and the confirm dialog title.
    /// </summary>
    [Inject] private IStringLocalizer<CoreResource> CoreLocalizer { get; set; } = null!;
    /// <summary>
    /// Gives most item labels and action descriptions, plus the Enabled/Disabled wording.
    /// </summary>
    [Inject] private IStringLocalizer<WebAppClientResource> WebAppClientLocalizer { get; set; } = null!;
    [Inject] private MessageService MessageService { get; set; } = null!;
    [Inject] private NavigationManager NavigationManager { get; set; } = null!;
    
    #endregion

    #region [- Rendering -]

    /// <summary>
    /// Blazor diffs render trees by sequence number, so each number stays fixed to its spot in this
    /// method and the numbers rise in source order. Each branch of a condition keeps its own
    /// numbers. For example, a lifetime subscription emits sequence 31 where a recurring one emits
    /// 28 to 30, and a later toggle between them is matched correctly.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Every later line reads Subscription, so this early return keeps a not-yet-loaded
        // subscription from being dereferenced. Sequence 209 sits above all other numbers in this
        // method, so the loading frame never collides with a detail frame.
        if (Subscription == null)
        {
            builder.OpenComponent<ComponentLoading>(209);
            builder.CloseComponent();
            return;
        }

        // A lifetime subscription hides the renewal price, the auto-renewal item, the end time and
        // the auto-renewal toggle. It also allows activation with no end-time check.
        var isLifetime = Subscription.BillingCycle == BillingCycle.Lifetime;
        // Both conditions must hold. An active subscription whose status is Cancelled gets no
        // Upgrade, toggle or Cancel card.
        var canBeChanged = Subscription.IsActive && Subscription.Status != SubscriptionStatus.Cancelled;

        // The outer div stays open until one of the three closing calls at the end of the method,
        // after the action grid.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "details-page");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "details-grid");

        // Plan
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "detail-item");
        // The whitespace in these markup strings becomes text nodes between elements, so the
        // inline spacing matches the other items.
        builder.AddMarkupContent(6, "<div class=\"detail-icon\"><i class=\"bi bi-layers\"></i></div>\r\n                ");
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "detail-content");
        builder.OpenElement(9, "span");
        builder.AddAttribute(10, "class", "detail-label");
        builder.AddContent(11, WebAppClientLocalizer[WebAppClientResource.Plan_Name]);
        builder.CloseElement();
        builder.AddMarkupContent(12, "\r\n                    ");
        builder.OpenElement(13, "span");
        builder.AddAttribute(14, "class", "detail-value");
        // PlanDisplayName is written with AddContent, so Blazor encodes it as text rather than
        // parsing it as markup.
        builder.AddContent(15, Subscription.PlanDisplayName);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(16, "\r\n\r\n            ");

        // Renewal price
        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", "detail-item");
        builder.AddMarkupContent(19, "<div class=\"detail-icon\"><i class=\"bi bi-currency-dollar\"></i></div>\r\n                ");
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "detail-content");
        builder.OpenElement(22, "span");
        builder.AddAttribute(23, "class", "detail-label");
        builder.AddContent(24, WebAppClientLocalizer[WebAppClientResource.Renewal_Price]);
        builder.CloseElement();
        builder.AddMarkupContent(25, "\r\n                    ");
        builder.OpenElement(26, "span");
        builder.AddAttribute(27, "class", "detail-value detail-highlight");
        // Lifetime plans never renew, so they show a muted dash in place of a price.
        if (!isLifetime)
        {
            builder.OpenElement(28, "span");
            builder.AddAttribute(29, "class", "cell-text");
            // Passes the renewal amount, the configured payment currency and the localized
            // free-price text to HtmlHelper.GetPrice, which builds the displayed string.
            builder.AddContent(30, HtmlHelper.GetPrice(Subscription.RenewalPrice, SettingAccessorService.Settings.Payment.Currency, SubscriptionLocalizer[SubscriptionResource.Free_Price]));
            builder.CloseElement();
        }
        else
        {
            builder.AddMarkupContent(31, "<span class=\"text-muted\">-</span>");
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(32, "\r\n\r\n            ");

        // Billing cycle
        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class", "detail-item");
        builder.AddMarkupContent(35, "<div class=\"detail-icon\"><i class=\"bi bi-arrow-repeat\"></i></div>\r\n                ");
        builder.OpenElement(36, "div");
        builder.AddAttribute(37, "class", "detail-content");
        builder.OpenElement(38, "span");
        builder.AddAttribute(39, "class", "detail-label");
        builder.AddContent(40, SubscriptionLocalizer[SubscriptionResource.Subscription_BillingCycle]);
        builder.CloseElement();
        builder.AddMarkupContent(41, "\r\n                    ");
        builder.OpenElement(42, "span");
        builder.AddAttribute(43, "class", "detail-value");
        // GetEnumDisplayName turns the BillingCycle value into its display text rather than the
        // raw enum name.
        builder.AddContent(44, Subscription.BillingCycle.GetEnumDisplayName());
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Auto renewal
        if (!isLifetime)
        {
            // Written only for recurring plans, so for lifetime plans the grid has no auto-renewal
            // row and sequences 45 to 56 are absent.
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "detail-item");
            builder.AddMarkupContent(47, "<div class=\"detail-icon\"><i class=\"bi bi-toggle-on\"></i></div>\r\n                    ");
            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "class", "detail-content");
            builder.OpenElement(50, "span");
            builder.AddAttribute(51, "class", "detail-label");
            builder.AddContent(52, SubscriptionLocalizer[SubscriptionResource.Subscription_AutoRenewalEnabled]);
            builder.CloseElement();
            builder.AddMarkupContent(53, "\r\n                        ");
            builder.OpenElement(54, "span");
            // The modifier class and the wording below both come from AutoRenewalEnabled, so the
            // colour and the text always agree.
            builder.AddAttribute(55, "class", "detail-value " + (Subscription.AutoRenewalEnabled ? "detail-enabled" : "detail-disabled"));
            // The wording and the CSS class both follow AutoRenewalEnabled.
            builder.AddContent(56, Subscription.AutoRenewalEnabled
                ? WebAppClientLocalizer[WebAppClientResource.Enabled]
                : WebAppClientLocalizer[WebAppClientResource.Disabled]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // State
        builder.OpenElement(57, "div");
        builder.AddAttribute(58, "class", "detail-item");
        builder.AddMarkupContent(59, "<div class=\"detail-icon\"><i class=\"bi bi-shield-check\"></i></div>\r\n                ");
        builder.OpenElement(60, "div");
        builder.AddAttribute(61, "class", "detail-content");
        builder.OpenElement(62, "span");
        builder.AddAttribute(63, "class", "detail-label");
        builder.AddContent(64, SubscriptionLocalizer[SubscriptionResource.Subscription_State]);
        builder.CloseElement();
        builder.AddMarkupContent(65, "\r\n                    ");
        builder.OpenElement(66, "span");
        // HtmlHelper.GetSubscriptionStateClass picks the extra CSS class from the state and
        // appends it after detail-value, so the badge colour follows the state shown next to it.
        builder.AddAttribute(67, "class", "detail-value " + HtmlHelper.GetSubscriptionStateClass(Subscription.State));
        builder.AddContent(68, Subscription.State.GetEnumDisplayName());
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Credits
        if (HasCreditsAttribute())
        {
            // Shown only when HasCreditsAttribute reports a credits attribute, so the
            // Attributes["Credits"] lookup below runs only inside this guard.
            builder.OpenElement(69, "div");
            builder.AddAttribute(70, "class", "detail-item");
            builder.AddMarkupContent(71, "<div class=\"detail-icon\"><i class=\"bi bi-coin\"></i></div>\r\n                    ");
            builder.OpenElement(72, "div");
            builder.AddAttribute(73, "class", "detail-content");
            builder.OpenElement(74, "span");
            builder.AddAttribute(75, "class", "detail-label");
            builder.AddContent(76, SubscriptionLocalizer[SubscriptionResource.Plan_Credits]);
            builder.CloseElement();
            builder.AddMarkupContent(77, "\r\n                        ");
            builder.OpenElement(78, "span");
            builder.AddAttribute(79, "class", "detail-value detail-highlight");
            // The attribute is turned to text and parsed as an int before grouping. A stored value
            // of 12500 becomes the integer 12500 and is then formatted by ToThousandSeparated.
            // Text that is not a whole number within Int32 range makes int.Parse throw during
            // rendering.
            builder.AddContent(80, int.Parse(Subscription.Attributes["Credits"].ToString()).ToThousandSeparated(null));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // Paid orders
        builder.OpenElement(81, "div");
        builder.AddAttribute(82, "class", "detail-item");
        builder.AddMarkupContent(83, "<div class=\"detail-icon\"><i class=\"bi bi-receipt\"></i></div>\r\n                ");
        builder.OpenElement(84, "div");
        builder.AddAttribute(85, "class", "detail-content");
        builder.OpenElement(86, "span");
        builder.AddAttribute(87, "class", "detail-label");
        builder.AddContent(88, SubscriptionLocalizer[SubscriptionResource.PaidOrdersCount]);
        builder.CloseElement();
        builder.AddMarkupContent(89, "\r\n                    ");
        // The count links to the orders page for this subscription. The path is built from
        // Subscription.Id.
        builder.OpenElement(90, "a");
        builder.AddAttribute(91, "href", $"/user/orders/{Subscription.Id}");
        builder.AddAttribute(92, "class", "detail-value detail-link");
        // Renders as the count, a space and the localized items word, for example 3 followed by
        // the Items text.
        builder.AddContent(93, Subscription.OrdersCount);
        builder.AddContent(94, " ");
        builder.AddContent(95, WebAppClientLocalizer[WebAppClientResource.Items]);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(96, "\r\n\r\n            ");

        // Start time
        builder.OpenElement(97, "div");
        builder.AddAttribute(98, "class", "detail-item");
        builder.AddMarkupContent(99, "<div class=\"detail-icon\"><i class=\"bi bi-play-circle\"></i></div>\r\n                ");
        builder.OpenElement(100, "div");
        builder.AddAttribute(101, "class", "detail-content");
        builder.OpenElement(102, "span");
        builder.AddAttribute(103, "class", "detail-label");
        builder.AddContent(104, SubscriptionLocalizer[SubscriptionResource.Subscription_StartTime]);
        builder.CloseElement();
        builder.AddMarkupContent(105, "\r\n                    ");
        builder.OpenElement(106, "span");
        builder.AddAttribute(107, "class", "detail-value");
        // FullDateLongTime is a preformatted value on the StartTime object, so the page adds no
        // formatting of its own.
        builder.AddContent(108, Subscription.StartTime.FullDateLongTime);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // End time
        if (!isLifetime)
        {
            // Hidden for lifetime plans, whose end time is not shown.
            builder.OpenElement(109, "div");
            builder.AddAttribute(110, "class", "detail-item");
            builder.AddMarkupContent(111, "<div class=\"detail-icon\"><i class=\"bi bi-stop-circle\"></i></div>\r\n                    ");
            builder.OpenElement(112, "div");
            builder.AddAttribute(113, "class", "detail-content");
            builder.OpenElement(114, "span");
            builder.AddAttribute(115, "class", "detail-label");
            builder.AddContent(116, SubscriptionLocalizer[SubscriptionResource.Subscription_EndTime]);
            builder.CloseElement();
            builder.AddMarkupContent(117, "\r\n                        ");
            builder.OpenElement(118, "span");
            builder.AddAttribute(119, "class", "detail-value");
            builder.AddContent(120, Subscription.EndTime.FullDateLongTime);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // Closes the details-grid div. The details-page div stays open so the action section is
        // nested inside it.
        builder.CloseElement();
        builder.AddMarkupContent(121, "\r\n\r\n\r\n        ");

        // Actions
        builder.OpenElement(122, "div");
        builder.AddAttribute(123, "class", "action-section");
        builder.OpenElement(124, "div");
        builder.AddAttribute(125, "class", "section-title");
        builder.AddMarkupContent(126, "<i class=\"bi bi-gear me-2\"></i>\r\n                    ");
        builder.AddContent(127, WebAppClientLocalizer[WebAppClientResource.Actions]);
        builder.CloseElement();
        builder.AddMarkupContent(128, "\r\n            ");
        builder.OpenElement(129, "div");
        builder.AddAttribute(130, "class", "actions-grid");

        // The Upgrade link carries the plan category system name and the current plan id, so the
        // upgrade page knows where the user starts.
        if (canBeChanged)
        {
            builder.OpenElement(131, "a");
            builder.AddAttribute(132, "href", $"/plans/upgrade/{Subscription.PlanCategorySystemName}/{Subscription.PlanId}");
            builder.AddAttribute(133, "class", "action-card action-warning");
            builder.AddMarkupContent(134, "<div class=\"action-icon\"><i class=\"bi bi-arrow-up-circle\"></i></div>\r\n                        ");
            builder.OpenElement(135, "div");
            builder.AddAttribute(136, "class", "action-content");
            builder.OpenElement(137, "span");
            builder.AddAttribute(138, "class", "action-title");
            builder.AddContent(139, CoreLocalizer[CoreResource.Upgrade]);
            builder.CloseElement();
            builder.AddMarkupContent(140, "\r\n                            ");
            builder.OpenElement(141, "span");
            builder.AddAttribute(142, "class", "action-desc");
            builder.AddContent(143, WebAppClientLocalizer[WebAppClientResource.Upgrade_To_Better_Plan]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // Renewal depends only on RenewalIsAllowed, not on canBeChanged, so it can appear for a
        // subscription that offers no Upgrade or Cancel. Its link is built from the SubscriptionId
        // parameter.
        if (Subscription.RenewalIsAllowed)
        {
            builder.OpenElement(144, "a");
            builder.AddAttribute(145, "href", $"/payment/renewal/subscription/{SubscriptionId}");
            builder.AddAttribute(146, "class", "action-card action-success");
            builder.AddMarkupContent(147, "<div class=\"action-icon\"><i class=\"bi bi-arrow-repeat\"></i></div>\r\n                        ");
            builder.OpenElement(148, "div");
            builder.AddAttribute(149, "class", "action-content");
            builder.OpenElement(150, "span");
            builder.AddAttribute(151, "class", "action-title");
            builder.AddContent(152, SubscriptionLocalizer[SubscriptionResource.Renew_Subscription]);
            builder.CloseElement();
            builder.AddMarkupContent(153, "\r\n                            ");
            builder.OpenElement(154, "span");
            builder.AddAttribute(155, "class", "action-desc");
            builder.AddContent(156, WebAppClientLocalizer[WebAppClientResource.Extend_Current_Plan]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // Requires both a recurring plan and a changeable subscription. A lifetime plan never
        // shows this toggle even when active.
        if (!isLifetime && canBeChanged)
        {
            builder.OpenElement(157, "button");
            // The danger style is used while auto-renewal is on, since clicking then turns it off.
            // The success style is used while it is off.
            builder.AddAttribute(158, "class", "action-card " + (Subscription.AutoRenewalEnabled ? "action-danger" : "action-success"));
            // The handler is bound with this component as receiver, so the click is dispatched
            // through this component. Sequence 159 is reused on every render, so the same listener
            // slot is updated.
            builder.AddAttribute(159, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleAutoRenewal));
            builder.AddMarkupContent(160, "<div class=\"action-icon\"><i class=\"bi bi-exclamation-triangle\"></i></div>\r\n                        ");
            builder.OpenElement(161, "div");
            builder.AddAttribute(162, "class", "action-content");
            builder.OpenElement(163, "span");
            builder.AddAttribute(164, "class", "action-title");
            // The title and the description both swap on AutoRenewalEnabled, so they describe the
            // action the click will take and not the current state.
            builder.AddContent(165, Subscription.AutoRenewalEnabled
                ? SubscriptionLocalizer[SubscriptionResource.Disable_AutoRenewal]
                : SubscriptionLocalizer[SubscriptionResource.Enable_AutoRenewal]);
            builder.CloseElement();
            builder.AddMarkupContent(166, "\r\n                            ");
            builder.OpenElement(167, "span");
            builder.AddAttribute(168, "class", "action-desc");
            builder.AddContent(169, Subscription.AutoRenewalEnabled
                ? WebAppClientLocalizer[WebAppClientResource.Turn_Off_Automatic_Billing]
                : WebAppClientLocalizer[WebAppClientResource.Enable_Automatic_Billing]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // Cancel has the same gate as Upgrade: the subscription must be active and not already
        // cancelled.
        if (canBeChanged)
        {
            builder.OpenElement(170, "button");
            builder.AddAttribute(171, "class", "action-card action-danger");
            // Clicking runs the inherited Cancel handler.
            builder.AddAttribute(172, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
            builder.AddMarkupContent(173, "<div class=\"action-icon\"><i class=\"bi bi-x-circle\"></i></div>\r\n                        ");
            builder.OpenElement(174, "div");
            builder.AddAttribute(175, "class", "action-content");
            builder.OpenElement(176, "span");
            builder.AddAttribute(177, "class", "action-title");
            builder.AddContent(178, SubscriptionLocalizer[SubscriptionResource.Cancel]);
            builder.CloseElement();
            builder.AddMarkupContent(179, "\r\n                            ");
            builder.OpenElement(180, "span");
            builder.AddAttribute(181, "class", "action-desc");
            builder.AddContent(182, WebAppClientLocalizer[WebAppClientResource.End_Your_Subscription]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // Activation is offered only for an inactive subscription that is lifetime or still has
        // time left. An inactive monthly plan that ended yesterday gets no button, while an
        // inactive lifetime plan always does. EndTime.DateTime is compared with the local
        // DateTime.Now.
        if (Subscription.State == SubscriptionState.Inactive
            && (isLifetime || Subscription.EndTime.DateTime > DateTime.Now))
        {
            builder.OpenElement(183, "button");
            builder.AddAttribute(184, "class", "action-card action-success");
            // Clicking runs Activate, which asks for confirmation first.
            builder.AddAttribute(185, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Activate));
            builder.AddMarkupContent(186, "<div class=\"action-icon\"><i class=\"bi bi-check-circle\"></i></div>\r\n                        ");
            builder.OpenElement(187, "div");
            builder.AddAttribute(188, "class", "action-content");
            builder.OpenElement(189, "span");
            builder.AddAttribute(190, "class", "action-title");
            builder.AddContent(191, SubscriptionLocalizer[SubscriptionResource.Activate]);
            builder.CloseElement();
            builder.AddMarkupContent(192, "\r\n                            ");
            builder.OpenElement(193, "span");
            builder.AddAttribute(194, "class", "action-desc");
            builder.AddContent(195, WebAppClientLocalizer[WebAppClientResource.Activate_Your_Subscription]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // The license card appears only when LicenseId has a non-blank value, and its link carries
        // that id.
        if (!Subscription.LicenseId.IsNullOrEmptyOrWhiteSpace())
        {
            builder.OpenElement(196, "a");
            builder.AddAttribute(197, "class", "action-card action-warning");
            builder.AddAttribute(198, "href", $"/license/details/{Subscription.LicenseId}");
            builder.AddMarkupContent(199, "<div class=\"action-icon\"><i class=\"bi bi-shield-check\"></i></div>\r\n                        ");
            builder.OpenElement(200, "div");
            builder.AddAttribute(201, "class", "action-content");
            builder.OpenElement(202, "span");
            builder.AddAttribute(203, "class", "action-title");
            builder.AddContent(204, SubscriptionLocalizer[SubscriptionResource.View_License]);
            builder.CloseElement();
            builder.AddMarkupContent(205, "\r\n                            ");
            builder.OpenElement(206, "span");
            builder.AddAttribute(207, "class", "action-desc");
            builder.AddContent(208, WebAppClientLocalizer[WebAppClientResource.View_Your_License]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // These three calls close, in order, actions-grid, action-section and the outer
        // details-page div. This balances every open element in the method.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    #endregion

    #region [- Actions -]

    /// <summary>
    /// Virtual so a derived component can change the flow. The order is: confirm, then call the
    /// service, then reload. Nothing is sent unless the user confirms.
    /// </summary>
    protected virtual async Task Activate()
    {
        var parameters = new ModalParameters();
        string message = SubscriptionLocalizer[SubscriptionResource.Activate_Confirmation];
        // ConfirmDialog receives the localized confirmation text through its Message parameter.
        parameters.Add("Message", message);

        // The CSS class makes the modal about 90% wide on small screens and 50% wide on medium and
        // larger ones.
        var options = new ModalOptions { Class = "blazored-modal width-xs-90 width-md-50 " };
        var modal = ModalService.Show<ConfirmDialog>(CoreLocalizer[CoreResource.Confirm_Dialog_Title], parameters, options);
        // Awaiting Result suspends the handler until the dialog closes, by confirming or by
        // dismissing it.
        var result = await modal.Result;
        // A dismissed dialog returns here, so SetAsActive is never called.
        if (result.Cancelled)
            return;

        // The service is called with the component's SubscriptionId.
        var response = await SubscriptionService.SetAsActive(SubscriptionId);
        // Only a successful response reloads the subscription through GetSubscription, which
        // refreshes the state and hides the Activate card. A failed response leaves the page as it
        // was, and this method shows no message.
        if (response.IsSuccess)
            await GetSubscription();
    }

    #endregion
}
