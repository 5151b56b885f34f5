/*
 * Renders the inherited Model, a list of subscriptions, as an eight-column table, replacing the
 * markup of the base Subscriptions component. Column titles come from the core, subscription and
 * web app localizers. HtmlHelper turns plan type, state, auto-renewal and end time into CSS
 * classes, icons and text. Lifetime subscriptions show a dash instead of a renewal price and an
 * auto-renewal badge. A null or empty Model still renders the header row, followed by a message
 * and a link to /plans/order.
 */
using Blazored.Modal.Services;
using Blazored.Toast.Services;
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
using SeldeLia.DevKit.Subscription.Resources;
using SeldeLia.DevKit.Subscription.Services.Subscriptions;
using SeldeLia.DevKit.Web.Blazor.Server.Attributes;
using SeldeLia.DevKit.Web.Blazor.Server.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;

namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Subscriptions.Components;

[Authorize]
[ReplaceBaseComponent]
public class Subscriptions : SeldeLia.DevKit.Subscription.UI.Pages.Subscriptions.Components.Subscriptions
{
    /// <summary>
    /// Settings.Payment.Currency from this service is passed to the price formatter in each row.
    /// </summary>
    [Inject] private ISettingAccessorService SettingAccessorService { get; set; }
    [Inject] private IChatService ChatService { get; set; }
    [Inject] private IStringLocalizer<PaymentResource> PaymentLocalizer { get; set; }
    [Inject] private IPaymentOrchestrator PaymentOrchestrator { get; set; }
    [Inject] private IOrderService OrderService { get; set; }
    [Inject] private IStringLocalizer<SubscriptionResource> SubscriptionLocalizer { get; set; }
    [Inject] private ISubscriptionService SubscriptionService { get; set; }
    [Inject] private IStringLocalizer<LicensingResource> LicensingLocalizer { get; set; }
    [Inject] private ILicenseService LicenseService { get; set; }
    [Inject] private IModalService ModalService { get; set; }
    [Inject] private IToastService ToastService { get; set; }
    [Inject] private ICurrentUser CurrentUser { get; set; }
    [Inject] private IStringLocalizer<CoreResource> CoreLocalizer { get; set; }
    [Inject] private IStringLocalizer<WebAppClientResource> WebAppClientLocalizer { get; set; }
    [Inject] private MessageService MessageService { get; set; }
    [Inject] private NavigationManager NavigationManager { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Header order must match the order of the td cells written for each row: eight headers
        // and eight cells per row. The cast turns each LocalizedString into its text, so the array
        // holds plain strings.
        var headers = new[]
        {
            (string)CoreLocalizer[CoreResource.Row_Number],
            (string)SubscriptionLocalizer[SubscriptionResource.Plan],
            (string)SubscriptionLocalizer[SubscriptionResource.Subscription_BillingCycle],
            (string)SubscriptionLocalizer[SubscriptionResource.Subscription_RenewalPrice],
            (string)SubscriptionLocalizer[SubscriptionResource.Subscription_State],
            (string)SubscriptionLocalizer[SubscriptionResource.Subscription_AutoRenewalEnabled],
            (string)SubscriptionLocalizer[SubscriptionResource.Subscription_EndTime],
            (string)WebAppClientLocalizer[WebAppClientResource.Actions],
        };

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "data-table-container");

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "table-responsive");

        builder.OpenElement(4, "table");
        builder.AddAttribute(5, "class", "table data-table");

        builder.OpenElement(6, "thead");
        builder.OpenElement(7, "tr");
        // Each header reuses sequence numbers 8 to 10. Because the number of columns is fixed,
        // positional matching stays stable across renders.
        foreach (var header in headers)
        {
            builder.OpenElement(8, "th");
            builder.AddAttribute(9, "scope", "col");
            builder.AddContent(10, header);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(11, "tbody");
        // Incremented before use below, so rows are numbered from 1: the first item shows 1 and
        // the third shows 3.
        var rowNumber = 0;
        // A null Model falls back to an empty collection, so the loop writes an empty tbody
        // instead of throwing.
        foreach (var item in Model ?? [])
        {
            builder.OpenElement(12, "tr");
            builder.AddAttribute(13, "class", "cursor-pointer");

            builder.OpenElement(14, "td");
            builder.OpenElement(15, "span");
            builder.AddAttribute(16, "class", "row-badge");
            builder.AddContent(17, ++rowNumber);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(18, "td");
            builder.OpenElement(19, "span");
            // The trailing space in the literal separates the fixed status-badge class from the
            // class the helper returns for the plan type.
            builder.AddAttribute(20, "class", "status-badge " + HtmlHelper.GetPlanTypeClass(item.PlanType));
            builder.OpenElement(21, "i");
            builder.AddAttribute(22, "class", HtmlHelper.GetPlanTypeIcon(item.PlanType));
            builder.CloseElement();
            // A raw space between the icon and the plan name; without it, the two render touching.
            builder.AddMarkupContent(23, " ");
            builder.AddContent(24, item.PlanDisplayName);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(25, "td");
            builder.OpenElement(26, "span");
            builder.AddAttribute(27, "class", "cell-text");
            builder.AddContent(28, item.BillingCycle.GetEnumDisplayName());
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(29, "td");
            // Only non-Lifetime cycles show a renewal price. The two branches use separate
            // sequence numbers, 30 to 32 versus 33, so the diff can tell them apart when an item's
            // cycle changes.
            if (item.BillingCycle != BillingCycle.Lifetime)
            {
                builder.OpenElement(30, "span");
                builder.AddAttribute(31, "class", "cell-text");
                // HtmlHelper.GetPrice receives the renewal price, the configured currency and the
                // localized Free_Price text, and builds the cell text from them.
                builder.AddContent(32, HtmlHelper.GetPrice(item.RenewalPrice, SettingAccessorService.Settings.Payment.Currency, SubscriptionLocalizer[SubscriptionResource.Free_Price]));
                builder.CloseElement();
            }
            else
            {
                // Literal markup containing a dash; it is not localized.
                builder.AddMarkupContent(33, "<span class=\"text-muted cell-text\">-</span>");
            }
            builder.CloseElement();

            builder.OpenElement(34, "td");
            builder.OpenElement(35, "span");
            builder.AddAttribute(36, "class", "status-badge " + HtmlHelper.GetSubscriptionStateClass(item.State));
            builder.OpenElement(37, "i");
            builder.AddAttribute(38, "class", HtmlHelper.GetSubscriptionStateIcon(item.State));
            builder.CloseElement();
            builder.AddMarkupContent(39, " ");
            builder.AddContent(40, item.State.GetEnumDisplayName());
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(41, "td");
            // Same Lifetime test as the price column. Here the badge holds only an icon chosen
            // from AutoRenewalEnabled, with no text.
            if (item.BillingCycle != BillingCycle.Lifetime)
            {
                builder.OpenElement(42, "span");
                builder.AddAttribute(43, "class", "status-badge " + HtmlHelper.GetAutoRenewalEnabledClass(item.AutoRenewalEnabled));
                builder.OpenElement(44, "i");
                builder.AddAttribute(45, "class", HtmlHelper.GetAutoRenewalEnabledIcon(item.AutoRenewalEnabled));
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(46, "<span class=\"text-muted cell-text\">-</span>");
            }
            builder.CloseElement();

            builder.OpenElement(47, "td");
            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "class", "time-container");
            builder.OpenElement(50, "span");
            builder.AddAttribute(51, "class", "date-text");
            // The helper receives the end time, the localized unlimited label and the unlimited
            // flag, and produces the date part of the cell.
            builder.AddContent(52, HtmlHelper.GetColoredEndTime(item.EndTime, SubscriptionLocalizer[SubscriptionResource.SubscriptionEndTime_Unlimited], item.EndTimeIsUnlimited, false));
            builder.CloseElement();
            // A clock time is added only for a finite end, so unlimited subscriptions show the
            // date part alone.
            if (!item.EndTimeIsUnlimited)
            {
                builder.OpenElement(53, "span");
                builder.AddAttribute(54, "class", "time-text");
                builder.AddContent(55, item.EndTime.ShortTime);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(56, "td");
            builder.OpenElement(57, "a");
            // Builds the details route from the item id; for example, id 42 gives
            // /subscription/details/42.
            builder.AddAttribute(58, "href", "/subscription/details/" + item.Id);
            builder.AddAttribute(59, "class", "btn btn-sm btn-outline-primary");
            builder.AddMarkupContent(60, "<i class=\"bi bi-eye me-1\"></i> ");
            builder.AddContent(61, WebAppClientLocalizer[WebAppClientResource.View]);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }
        // Closes tbody. The next two calls close the table and then the table-responsive wrapper,
        // in that order.
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();

        // Checked after the table is closed, so an empty list still shows the headers with this
        // message below them. The null test comes first, so Any is never called on null.
        if (Model == null || !Model.Any())
        {
            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "class", "no-subscription-section");
            builder.OpenElement(64, "div");
            builder.AddAttribute(65, "class", "no-subscription-content");
            builder.AddMarkupContent(66, "<i class=\"bi bi-inbox me-3\"></i> ");
            builder.OpenElement(67, "div");
            builder.AddAttribute(68, "class", "no-subscription-text");
            builder.OpenElement(69, "span");
            builder.AddAttribute(70, "class", "no-subscription-message");
            builder.AddContent(71, WebAppClientLocalizer[WebAppClientResource.No_Active_Subscriptions]);
            builder.CloseElement();
            builder.AddMarkupContent(72, " ");
            builder.OpenElement(73, "a");
            builder.AddAttribute(74, "href", "/plans/order");
            builder.AddAttribute(75, "class", "browse-plans-link");
            builder.AddContent(76, WebAppClientLocalizer[WebAppClientResource.Browse_Plans]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // Closes the outer data-table-container, which encloses both the table and the empty-list
        // message.
        builder.CloseElement();
    }
}
