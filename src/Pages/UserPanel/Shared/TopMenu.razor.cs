/*
 * Renders the user panel's account dropdown directly with a RenderTreeBuilder. BuildRenderTree
 * writes a Bootstrap dropdown with a static toggle button. The dropdown holds a header showing the
 * signed-in user's email from CurrentUser, a divider, and two links that AddMenuItem builds for
 * the profile page and logout. Each link is a NavLink, so the entry for the current page is marked
 * active.
 */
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
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.Localization;
using Blazored.Modal.Services;
using Blazored.Toast.Services;


namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Shared
{
    [Authorize]
    public class TopMenu : ComponentBase
    {
        [Inject]
        ICurrentUser CurrentUser { get; set; } = default!;
        [Inject]
        IChatService ChatService { get; set; } = default!;
        [Inject]
        ISettingAccessorService SettingAccessorService { get; set; } = default!;
        [Inject]
        IStringLocalizer<PaymentResource> PaymentLocalizer { get; set; } = default!;
        [Inject]
        IPaymentOrchestrator PaymentOrchestrator { get; set; } = default!;
        [Inject]
        IOrderService OrderService { get; set; } = default!;
        [Inject]
        IStringLocalizer<SubscriptionResource> SubscriptionLocalizer { get; set; } = default!;
        [Inject]
        ISubscriptionService SubscriptionService { get; set; } = default!;
        [Inject]
        IStringLocalizer<LicensingResource> LicensingLocalizer { get; set; } = default!;
        [Inject]
        ILicenseService LicenseService { get; set; } = default!;
        [Inject]
        IModalService ModalService { get; set; } = default!;
        [Inject]
        IToastService ToastService { get; set; } = default!;
        [Inject]
        IStringLocalizer<CoreResource> CoreLocalizer { get; set; } = default!;
        [Inject]
        IStringLocalizer<WebAppClientResource> WebAppClientLocalizer { get; set; } = default!;
        [Inject]
        MessageService MessageService { get; set; } = default!;
        [Inject]
        NavigationManager NavigationManager { get; set; } = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "dropdown");
            // Static raw markup: Bootstrap's script opens the list when it finds data-bs-toggle,
            // and the button id userMenuDropdown must stay equal to the aria-labelledby value set
            // on the list below.
            builder.AddMarkupContent(2, "<button class=\"btn btn-link text-white p-0 user-menu-btn\" type=\"button\" id=\"userMenuDropdown\" data-bs-toggle=\"dropdown\" aria-expanded=\"false\"><i class=\"bi bi-person-circle fs-4\"></i></button>\r\n    ");
            builder.OpenElement(3, "ul");
            builder.AddAttribute(4, "class", "dropdown-menu dropdown-menu-end user-dropdown");
            builder.AddAttribute(5, "aria-labelledby", "userMenuDropdown");

            // Header row that cannot be clicked; dropdown-item-text gives item padding without
            // link behaviour.
            builder.OpenElement(6, "li");
            builder.AddAttribute(7, "class", "dropdown-item-text");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "user-dropdown-info");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "user-dropdown-name");
            // AddContent writes the email as a text node, so its characters display literally
            // instead of being parsed as HTML.
            builder.AddContent(12, CurrentUser.GetEmail());
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Sequence 13 sits between the header's 6 to 12 and the menu item regions at 14 and
            // 15.
            builder.AddMarkupContent(13, "<li><hr class=\"dropdown-divider\"></li>");

            AddMenuItem(builder, 14, "dropdown-item", "/user/profile", "profileMenuItem", "bi-person", WebAppClientResource.Nav_Menu_User_Profile);
            // linkClass replaces the whole class, so the logout entry repeats dropdown-item
            // alongside text-danger.
            AddMenuItem(builder, 15, "dropdown-item text-danger", "/logout", "logoutMenuItem", "bi-box-arrow-right", WebAppClientResource.Nav_Menu_Logout);

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Adds one li with a NavLink. The region opened at sequence lets both calls reuse inner
        /// numbers 0 to 7 without colliding with BuildRenderTree's own. No click handler or match
        /// mode is set, so NavLink uses its default prefix match.
        /// </summary>
        private void AddMenuItem(RenderTreeBuilder builder, int sequence, string linkClass, string href, string id, string iconClass, string textKey)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.OpenComponent<NavLink>(1);
            builder.AddComponentParameter(2, "class", linkClass);
            builder.AddComponentParameter(3, "href", href);
            // NavLink forwards id onto the rendered anchor along with class, giving each entry a
            // fixed element id.
            builder.AddComponentParameter(4, "id", id);
            builder.AddComponentParameter(5, nameof(NavLink.ChildContent), (RenderFragment)(content =>
            {
                // The me-2 margin spaces the icon from the label, which follows as a bare text
                // node with no span.
                content.AddMarkupContent(6, $"<i class=\"bi {iconClass} me-2\"></i>\r\n                ");
                content.AddContent(7, WebAppClientLocalizer[textKey].Value);
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
