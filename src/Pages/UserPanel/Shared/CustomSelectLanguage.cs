/*
 * Renders a language picker as a Bootstrap dropdown, replacing the markup of the inherited
 * SelectLanguage component. LocalizationSettings drives everything: it decides whether anything
 * appears, and it supplies both the short name on the toggle button and the list of languages in
 * the menu. Choosing an entry calls the inherited RedirectToSetCulturePage with that language's
 * code. The component keeps no state of its own.
 */
using Blazored.Modal.Services;
using Blazored.Toast.Services;
using SeldeLia.DevKit.AIChatBot.Services.Chats;
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Clients.WebApp.Resources;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Licensing.Resources;
using SeldeLia.DevKit.Licensing.Services;
using SeldeLia.DevKit.Payment.Resources;
using SeldeLia.DevKit.Payment.Services.Orders;
using SeldeLia.DevKit.Payment.Services.Payment;
using SeldeLia.DevKit.Subscription.Resources;
using SeldeLia.DevKit.Subscription.Services.Subscriptions;
using SeldeLia.DevKit.Web.Blazor.Server.Services;
using SeldeLia.DevKit.Web.Localization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Shared;

[Authorize]
public class CustomSelectLanguage : SeldeLia.DevKit.Web.Blazor.Server.Components.SelectLanguage
{
    /// <summary>
    /// Holds the configured languages and the current culture. It is read on every render, so
    /// changes appear on the next render.
    /// </summary>
    [Inject] private LocalizationSettings LocalizationSettings { get; set; }
    [Inject] private ICurrentUser CurrentUser { get; set; }
    [Inject] private IChatService ChatService { get; set; }
    [Inject] private ISettingAccessorService SettingAccessorService { get; set; }
    [Inject] private IStringLocalizer<PaymentResource> PaymentLocalizer { get; set; }
    [Inject] private IPaymentOrchestrator PaymentOrchestrator { get; set; }
    [Inject] private IOrderService OrderService { get; set; }
    [Inject] private IStringLocalizer<SubscriptionResource> SubscriptionLocalizer { get; set; }
    [Inject] private ISubscriptionService SubscriptionService { get; set; }
    [Inject] private IStringLocalizer<LicensingResource> LicensingLocalizer { get; set; }
    [Inject] private ILicenseService LicenseService { get; set; }
    [Inject] private IModalService ModalService { get; set; }
    [Inject] private IToastService ToastService { get; set; }
    [Inject] private IStringLocalizer<CoreResource> CoreLocalizer { get; set; }
    [Inject] private IStringLocalizer<WebAppClientResource> WebAppClientLocalizer { get; set; }
    [Inject] private MessageService MessageService { get; set; }
    [Inject] private NavigationManager NavigationManager { get; set; }

    /// <summary>
    /// Replaces the base render entirely. Sequence numbers are fixed literals because Blazor's
    /// diffing matches frames by them, so they must stay constant for each source position.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // With zero or one language, nothing is rendered at all, not even an empty container.
        if (!LocalizationSettings.HasMoreThanOneLanguage())
            return;

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "dropdown");

        builder.OpenElement(2, "button");
        builder.AddAttribute(3, "class", "btn btn-link text-white p-0 language-selector-btn");
        builder.AddAttribute(4, "type", "button");
        // This id must match the aria-labelledby value on the menu below, which labels the menu by
        // this button.
        builder.AddAttribute(5, "id", "languageDropdown");
        // data-bs-toggle lets Bootstrap's script open and close the menu. aria-expanded starts as
        // false because the menu is closed on first render.
        builder.AddAttribute(6, "data-bs-toggle", "dropdown");
        builder.AddAttribute(7, "aria-expanded", "false");
        builder.OpenElement(8, "span");
        builder.AddAttribute(9, "class", "language-code");
        builder.AddContent(10, LocalizationSettings.GetCurrentLanguageShortName());
        builder.CloseElement();
        // AddMarkupContent inserts the string as raw HTML, so the chevron icon is parsed as an
        // element rather than shown as text.
        builder.AddMarkupContent(11, " <i class=\"bi bi-chevron-down ms-1\"></i>");
        builder.CloseElement();

        builder.OpenElement(12, "ul");
        builder.AddAttribute(13, "class", "dropdown-menu dropdown-menu-end language-dropdown");
        builder.AddAttribute(14, "aria-labelledby", "languageDropdown");
        // Every language reuses sequence numbers 15 to 21. With no key set, Blazor matches list
        // items by position, so adding or removing a language re-renders the entries after it.
        foreach (var item in LocalizationSettings.Languages)
        {
            builder.OpenElement(15, "li");
            builder.OpenElement(16, "a");
            builder.AddAttribute(17, "class", "dropdown-item language-item cursor-pointer");
            // The lambda captures the loop variable, which C# creates fresh for each iteration.
            // Each link therefore passes its own language code; for example, the second entry
            // passes the second language's Code.
            builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RedirectToSetCulturePage(item.Code)));
            builder.OpenElement(19, "span");
            builder.AddAttribute(20, "class", "language-text");
            // AddContent HTML-encodes the name, unlike the markup call above.
            builder.AddContent(21, item.Name);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.CloseElement();
    }
}
