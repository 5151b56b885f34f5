/*
 * Replaces the rendering of the licensing module's usages component with a responsive table of
 * license usage records read from the inherited Model. Each record becomes one row with a running
 * number, its creation date and time, a badge and icon for its environment, and its IP address. A
 * null or empty Model renders a single placeholder row instead of data rows. Header and
 * placeholder texts come from the core and web app localizers injected here, and the environment's
 * CSS class and icon come from HtmlHelper.
 */
using Blazored.Modal.Services;
using Blazored.Toast.Services;
using SeldeLia.DevKit.AIChatBot.Services.Chats;
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Web.Blazor.Server.Attributes;
using SeldeLia.DevKit.Web.Blazor.Server.Services;
using Microsoft.AspNetCore.Authorization;
using SeldeLia.DevKit.Clients.WebApp.Resources;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Licensing.UI.Helpers;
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

namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Licenses.Components;

[ReplaceBaseComponent]
[Authorize]
public class Usages : SeldeLia.DevKit.Licensing.UI.Pages.Licenses.Components.Usages
{
    /// <summary>
    /// Produces a div, a table, a thead with four column headers, then a tbody; the number of
    /// header cells must stay equal to the placeholder's colspan.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "table-responsive mt-4");
        builder.OpenElement(2, "table");
        builder.AddAttribute(3, "class", "table data-table");

        builder.OpenElement(4, "thead");
        builder.OpenElement(5, "tr");
        builder.OpenElement(6, "th");
        builder.AddAttribute(7, "scope", "col");
        builder.AddContent(8, CoreLocalizer[CoreResource.Row_Number]);
        builder.CloseElement();
        builder.AddMarkupContent(9, " ");
        builder.OpenElement(10, "th");
        builder.AddAttribute(11, "scope", "col");
        builder.AddContent(12, WebAppClientLocalizer[WebAppClientResource.Date_Time]);
        builder.CloseElement();
        builder.AddMarkupContent(13, " ");
        builder.OpenElement(14, "th");
        builder.AddAttribute(15, "scope", "col");
        builder.AddContent(16, WebAppClientLocalizer[WebAppClientResource.Environment]);
        builder.CloseElement();
        builder.AddMarkupContent(17, " ");
        builder.OpenElement(18, "th");
        builder.AddAttribute(19, "scope", "col");
        builder.AddContent(20, WebAppClientLocalizer[WebAppClientResource.IP_Address]);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(21, " ");

        builder.OpenElement(22, "tbody");
        // Null and empty are treated alike, so a missing list never reaches the loop.
        if (Model == null || !Model.Any())
        {
            builder.OpenElement(23, "tr");
            builder.OpenElement(24, "td");
            // Spans all four header columns, so the message sits across the full table width.
            builder.AddAttribute(25, "colspan", "4");
            builder.AddAttribute(26, "class", "text-center text-muted py-5");
            builder.AddContent(27, CoreLocalizer[CoreResource.No_Items_Found]);
            builder.CloseElement();
            builder.CloseElement();
        }
        else
        {
            // A counter rather than an index from the data: pre-increment makes the first row show
            // 1, so three usages display 1, 2, 3 in the order Model enumerates them.
            var rowNumber = 0;
            foreach (var usage in Model)
            {
                // The sequence numbers repeat on every iteration and no key is set, so rows are
                // matched by position when the list changes.
                builder.OpenElement(28, "tr");

                builder.OpenElement(29, "td");
                builder.OpenElement(30, "span");
                builder.AddAttribute(31, "class", "row-badge");
                builder.AddContent(32, ++rowNumber);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(33, " ");

                builder.OpenElement(34, "td");
                builder.OpenElement(35, "div");
                builder.AddAttribute(36, "class", "time-container");
                builder.OpenElement(37, "span");
                builder.AddAttribute(38, "class", "date-text");
                builder.AddContent(39, usage.CreationTime.ShortDate);
                builder.CloseElement();
                builder.AddMarkupContent(40, " ");
                builder.OpenElement(41, "span");
                builder.AddAttribute(42, "class", "time-text");
                builder.AddContent(43, usage.CreationTime.ShortTime);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(44, " ");

                builder.OpenElement(45, "td");
                builder.OpenElement(46, "span");
                // The badge class is "status-badge" plus a space and the environment-specific
                // class from HtmlHelper; the icon class on the next element comes from the same
                // environment value.
                builder.AddAttribute(47, "class", "status-badge " + HtmlHelper.GetLicenseEnvironmentClass(usage.Environment));
                builder.OpenElement(48, "i");
                builder.AddAttribute(49, "class", HtmlHelper.GetLicenseEnvironmentIcon(usage.Environment));
                builder.CloseElement();
                builder.AddMarkupContent(50, " ");
                // The visible label is the environment enum's display name, placed after the icon
                // and a space.
                builder.AddContent(51, usage.Environment.GetEnumDisplayName());
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(52, " ");

                builder.OpenElement(53, "td");
                builder.OpenElement(54, "span");
                builder.AddAttribute(55, "class", "cell-text");
                // AddContent writes the IP as text, so it is encoded rather than parsed as markup.
                builder.AddContent(56, usage.Ip);
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
            }
        }
        // Closes tbody; the next two calls close the table and the outer responsive div opened at
        // the start.
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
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

    /// <summary>
    /// Supplies the row-number header and the no-items placeholder text.
    /// </summary>
    [Inject]
    private IStringLocalizer<CoreResource> CoreLocalizer { get; set; }

    /// <summary>
    /// Supplies the date/time, environment and IP address column headers.
    /// </summary>
    [Inject]
    private IStringLocalizer<WebAppClientResource> WebAppClientLocalizer { get; set; }

    [Inject]
    private MessageService MessageService { get; set; }

    [Inject]
    private NavigationManager NavigationManager { get; set; }
}
