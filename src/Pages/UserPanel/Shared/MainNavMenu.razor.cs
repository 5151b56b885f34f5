/*
 * Renders the user panel's sidebar as a vertical link list, built directly with a
 * RenderTreeBuilder. BuildRenderTree writes the nav and ul shell and calls AddNavItem once per
 * route. It then inserts the CustomNavMenu component, a plain external link and a final logout
 * item. A click on any AddNavItem link, or a click reported by CustomNavMenu, reaches
 * CloseNavMenu, which sets the shared NavMenuCssClass field to "hide". Sequence numbers stay fixed
 * per call site so the renderer can diff the tree between renders.
 */
using SeldeLia.DevKit.AIChatBot.Services.Chats;
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Clients.WebApp.Resources;
using SeldeLia.DevKit.Contracts.Models;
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
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Blazored.Modal.Services;
using Blazored.Toast.Services;


namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Shared
{
    [Authorize]
    public class MainNavMenu : ComponentBase
    {
        [Inject]
        ApplicationSettings ApplicationSettings { get; set; } = default!;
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
        ICurrentUser CurrentUser { get; set; } = default!;
        [Inject]
        IStringLocalizer<CoreResource> CoreLocalizer { get; set; } = default!;
        [Inject]
        IStringLocalizer<WebAppClientResource> WebAppClientLocalizer { get; set; } = default!;
        [Inject]
        MessageService MessageService { get; set; } = default!;
        [Inject]
        NavigationManager NavigationManager { get; set; } = default!;

        /// <summary>
        /// Menu CSS state: empty at start, set to "hide" by CloseNavMenu and back to empty by
        /// ToggleNavMenu.
        /// </summary>
        protected string NavMenuCssClass = "";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "nav");
            builder.AddAttribute(1, "class", "sidebar-nav");
            builder.OpenElement(2, "ul");
            builder.AddAttribute(3, "class", "nav flex-column");

            // Only the dashboard passes NavLinkMatch.All, so it is active on /dashboard exactly;
            // the others keep NavLink's default prefix match, so /user/orders/5 still highlights
            // Orders. Each call opens its own region at sequences 4 to 9.
            AddNavItem(builder, 4, "/dashboard", "bi-speedometer2", WebAppClientResource.Overview, match: NavLinkMatch.All);
            AddNavItem(builder, 5, "/user/subscriptions", "bi-calendar-check", WebAppClientResource.Nav_Menu_Subscriptions);
            AddNavItem(builder, 6, "/user/licenses", "bi-shield-check", WebAppClientResource.Nav_Menu_Licenses);
            AddNavItem(builder, 7, "/user/bots", "bi-robot", WebAppClientResource.Bots);
            AddNavItem(builder, 8, "/user/orders", "bi-receipt", WebAppClientResource.Nav_Menu_Orders);
            AddNavItem(builder, 9, "/user/profile", "bi-person", WebAppClientResource.Nav_Menu_User_Profile);

            builder.OpenComponent<CustomNavMenu>(10);
            // Created with this as receiver, so after CustomNavMenu invokes the callback this
            // component re-renders with the updated NavMenuCssClass.
            builder.AddComponentParameter(11, "NavItemClickedCallback", EventCallback.Factory.Create(this, OnNavItemClicked));
            builder.CloseComponent();

            // Built inline because it is a plain anchor opening the site root in a new tab: it
            // gets no active-state class and no onclick, so clicking it leaves NavMenuCssClass
            // unchanged.
            builder.OpenElement(12, "li");
            builder.AddAttribute(13, "class", "nav-item mt-auto");
            builder.OpenElement(14, "a");
            builder.AddAttribute(15, "href", "/");
            builder.AddAttribute(16, "target", "_blank");
            builder.AddAttribute(17, "class", "nav-link");
            builder.AddMarkupContent(18, "<i class=\"bi bi-globe\"></i>\r\n                ");
            builder.OpenElement(19, "span");
            builder.AddContent(20, WebAppClientLocalizer[WebAppClientResource.Nav_Menu_Visit_Website].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Sequence 21 follows the inline item's 12 to 20, keeping sibling numbers distinct and
            // increasing; the passed class replaces the default linkClass.
            AddNavItem(builder, 21, "/logout", "bi-box-arrow-right", WebAppClientResource.Nav_Menu_Logout, "nav-link text-danger");

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Emits one li holding a NavLink whose content is an icon plus localized text. textKey is
        /// a resource key resolved through WebAppClientLocalizer on each render. The region keyed
        /// by sequence lets every call reuse inner numbers 0 to 10.
        /// </summary>
        private void AddNavItem(RenderTreeBuilder builder, int sequence, string href, string iconClass, string textKey, string linkClass = "nav-link", NavLinkMatch? match = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "nav-item");
            builder.OpenComponent<NavLink>(2);
            // NavLink passes extra parameters such as onclick and class through to its anchor, so
            // a click both navigates and calls CloseNavMenu.
            builder.AddComponentParameter(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CloseNavMenu));
            builder.AddComponentParameter(4, "class", linkClass);
            builder.AddComponentParameter(5, "href", href);
            // Leaving the parameter out keeps NavLink's own default match mode; sequence 6 is
            // simply skipped then.
            if (match.HasValue)
                builder.AddComponentParameter(6, nameof(NavLink.Match), match.Value);
            builder.AddComponentParameter(7, nameof(NavLink.ChildContent), (RenderFragment)(content =>
            {
                // iconClass goes into raw markup, so it must be a plain class name such as
                // bi-robot.
                content.AddMarkupContent(8, $"<i class=\"bi {iconClass}\"></i>\r\n                ");
                content.OpenElement(9, "span");
                content.AddContent(10, WebAppClientLocalizer[textKey].Value);
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        protected void CloseNavMenu()
        {
            NavMenuCssClass = "hide";
        }

        protected void ToggleNavMenu()
        {
            NavMenuCssClass = "";
        }

        protected async Task OnNavItemClicked()
        {
            CloseNavMenu();
        }
    }
}
