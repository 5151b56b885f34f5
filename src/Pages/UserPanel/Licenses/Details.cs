using Blazored.Modal;
using Blazored.Modal.Services;
using SeldeLia.DevKit.AIChatBot.Services.Chats;
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Shared;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Licensing.Dtos;
using SeldeLia.DevKit.Licensing.UI.Pages.Licenses.Components;
using SeldeLia.DevKit.Licensing.Resources;
using SeldeLia.DevKit.Licensing.Services;
using SeldeLia.DevKit.Licensing.UI.Helpers;
using SeldeLia.DevKit.Payment.Resources;
using SeldeLia.DevKit.Payment.Services.Orders;
using SeldeLia.DevKit.Payment.Services.Payment;
using SeldeLia.DevKit.Subscription.Resources;
using SeldeLia.DevKit.Subscription.Services.Subscriptions;
using SeldeLia.DevKit.Web.Blazor.Server.Attributes;
using SeldeLia.DevKit.Web.Blazor.Server.Components;
using SeldeLia.DevKit.Web.Blazor.Server.Services;
using Blazored.Toast.Services;
using SeldeLia.DevKit.Clients.WebApp.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Licenses;

/// <summary>
/// Replaces the base licence details page under the same base type. It adds an optional route
/// segment that picks the opening tab, e.g. /license/details/{id}/usages. Loading the licence,
/// DownloadLink, the usage search state and the handlers all come from the base page.
/// </summary>
[Authorize]
[ReplaceBaseComponent]
[Layout(typeof(UserPanelLayout))]
[Route("/license/details/{LicenseId}/{ActiveTabRoute?}")]
public class Details : Licensing.UI.Pages.Licenses.Details
{
    [Parameter] public string? ActiveTabRoute { get; set; }

    /// <summary>
    /// Runs whenever the route parameters change, so moving between URLs of the same licence
    /// switches the tab without a new page instance.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        // An absent or empty segment leaves ActiveTab at whatever the base page holds. Only
        // "license", "usages" and "instructions" match a pane below. Any other segment is passed
        // through unchanged, and then no tab is highlighted and no pane is drawn.
        if (!string.IsNullOrEmpty(ActiveTabRoute))
        {
            SetActiveTab(ActiveTabRoute);
        }
    }

    [Inject] private IUserAccessorService UserAccessorService { get; set; } = null!;
    [Inject] private IChatService ChatService { get; set; } = null!;
    [Inject] private ISettingAccessorService SettingAccessorService { get; set; } = null!;
    [Inject] private IStringLocalizer<PaymentResource> PaymentLocalizer { get; set; } = null!;
    [Inject] private IPaymentOrchestrator PaymentOrchestrator { get; set; } = null!;
    [Inject] private IOrderService OrderService { get; set; } = null!;
    [Inject] private IStringLocalizer<SubscriptionResource> SubscriptionLocalizer { get; set; } = null!;
    [Inject] private ISubscriptionService SubscriptionService { get; set; } = null!;
    [Inject] private IStringLocalizer<LicensingResource> LicensingLocalizer { get; set; } = null!;
    [Inject] private ILicenseService LicenseService { get; set; } = null!;
    [Inject] private IModalService ModalService { get; set; } = null!;
    [Inject] private IToastService ToastService { get; set; } = null!;
    [Inject] private ICurrentUser CurrentUser { get; set; } = null!;
    [Inject] private IStringLocalizer<CoreResource> CoreLocalizer { get; set; } = null!;
    [Inject] private IStringLocalizer<WebAppClientResource> WebAppClientLocalizer { get; set; } = null!;
    [Inject] private MessageService MessageService { get; set; } = null!;
    [Inject] private NavigationManager NavigationManager { get; set; } = null!;


    /// <summary>
    /// Builds the page by hand. Each sequence number is a fixed literal that is unique and rises in
    /// source order, and Blazor's diff matches output between renders by these numbers. Keep them
    /// literal and never computed, and renumber in order when adding output.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // PageTitle sets the browser tab title. It sits outside the licence check, so the title
        // shows while the licence is still loading.
        __builder.OpenComponent<PageTitle>(0);
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) =>
        {
            __builder2.AddContent(2, LicensingLocalizer[LicensingResource.Licenses_Details_Page_Title]);
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(3, "\r\n\r\n");
        __builder.OpenElement(4, "div");
        __builder.AddAttribute(5, "class", "page-title-section");
        __builder.OpenElement(6, "h1");
        __builder.AddAttribute(7, "class", "page-title");
        __builder.AddContent(8, LicensingLocalizer[LicensingResource.License]);
        __builder.CloseElement();
        __builder.CloseElement();

        // Until the base page has loaded the licence, only the loading component below is shown.
        // Every later read of License in this method depends on this check.
        if (License != null)
        {
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "details-page");
            __builder.OpenElement(11, "ul");
            __builder.AddAttribute(12, "class", "nav nav-underline mb-3");
            __builder.OpenElement(13, "li");
            __builder.AddAttribute(14, "class", "nav-item");
            __builder.OpenElement(15, "a");
            // The tab strings compared here must match the ones passed to SetActiveTab and the
            // ones accepted from the route. An inactive tab gets the class "nav-link " with a
            // trailing space.
            __builder.AddAttribute(16, "class", "nav-link " + (ActiveTab == "license" ? "active" : ""));
            // Using this as the receiver makes the page re-render after the tab changes, so no
            // explicit StateHasChanged is needed.
            __builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetActiveTab("license")));
            __builder.AddMarkupContent(18, "<i class=\"bi bi-file-text me-2\"></i>\r\n                    ");
            __builder.AddContent(19, LicensingLocalizer[LicensingResource.License_Details_Tab_License]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(20, "\r\n            ");
            __builder.OpenElement(21, "li");
            __builder.AddAttribute(22, "class", "nav-item");
            __builder.OpenElement(23, "a");
            __builder.AddAttribute(24, "class", "nav-link " + (ActiveTab == "usages" ? "active" : ""));
            __builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetActiveTab("usages")));
            __builder.AddMarkupContent(26, "<i class=\"bi bi-graph-up me-2\"></i>\r\n                    ");
            __builder.AddContent(27, LicensingLocalizer[LicensingResource.License_Details_Tab_Usages]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(28, "\r\n            ");
            __builder.OpenElement(29, "li");
            __builder.AddAttribute(30, "class", "nav-item");
            __builder.OpenElement(31, "a");
            __builder.AddAttribute(32, "class", "nav-link " + (ActiveTab == "instructions" ? "active" : ""));
            __builder.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetActiveTab("instructions")));
            __builder.AddMarkupContent(34, "<i class=\"bi bi-lightbulb me-2\"></i>\r\n                    ");
            __builder.AddContent(35, LicensingLocalizer[LicensingResource.Instructions_And_Guide]);
            __builder.CloseElement();
            __builder.CloseElement();
            // Closes the tab list; the pane container follows.
            __builder.CloseElement();
            __builder.AddMarkupContent(36, "\r\n\r\n        ");
            __builder.OpenElement(37, "div");
            __builder.AddAttribute(38, "class", "tab-content");

            // Each branch uses its own range of sequence numbers (39–209, 210–224, 225–228), so
            // the diff never matches one pane with another. Switching tabs removes the old pane's
            // child components and creates new ones. Any search state meant to survive a switch
            // has to live on the page, as the usage search DTOs do.
            if (ActiveTab == "license")
            {
                __builder.OpenElement(39, "div");
                __builder.AddAttribute(40, "class", "tab-pane active");
                __builder.OpenElement(41, "div");
                __builder.AddAttribute(42, "class", "details-grid");
                __builder.OpenElement(43, "div");
                __builder.AddAttribute(44, "class", "detail-item");
                __builder.AddMarkupContent(45, "<div class=\"detail-icon\"><i class=\"bi bi-tag\"></i></div>\r\n                            ");
                __builder.OpenElement(46, "div");
                __builder.AddAttribute(47, "class", "detail-content");
                __builder.OpenElement(48, "span");
                __builder.AddAttribute(49, "class", "detail-label");
                __builder.AddContent(50, LicensingLocalizer[LicensingResource.License_Type]);
                __builder.CloseElement();
                __builder.AddMarkupContent(51, "\r\n                                ");
                __builder.OpenElement(52, "span");
                __builder.AddAttribute(53, "class", "detail-value");
                __builder.AddContent(54, License.PlanDisplayName);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(55, "\r\n\r\n                        ");
                __builder.OpenElement(56, "div");
                __builder.AddAttribute(57, "class", "detail-item");
                __builder.AddMarkupContent(58, "<div class=\"detail-icon\"><i class=\"bi bi-shield-check\"></i></div>\r\n                            ");
                __builder.OpenElement(59, "div");
                __builder.AddAttribute(60, "class", "detail-content");
                __builder.OpenElement(61, "span");
                __builder.AddAttribute(62, "class", "detail-label");
                __builder.AddContent(63, LicensingLocalizer[LicensingResource.License_Status]);
                __builder.CloseElement();
                __builder.AddMarkupContent(64, "\r\n                                ");
                __builder.OpenElement(65, "span");
                __builder.AddAttribute(66, "class", "detail-value");
                // The status text is derived from the expiry date and the warning threshold, not
                // stored on the licence.
                __builder.AddContent(67, HtmlHelper.GetColoredExpirationStateName(License.ExpireDateTime, License.ExpirationWarningThresholdDays, LicensingLocalizer));
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(68, "\r\n\r\n                        ");
                __builder.OpenElement(69, "div");
                __builder.AddAttribute(70, "class", "detail-item");
                __builder.AddMarkupContent(71, "<div class=\"detail-icon\"><i class=\"bi bi-person-circle\"></i></div>\r\n                            ");
                __builder.OpenElement(72, "div");
                __builder.AddAttribute(73, "class", "detail-content");
                __builder.OpenElement(74, "span");
                __builder.AddAttribute(75, "class", "detail-label");
                __builder.AddContent(76, LicensingLocalizer[LicensingResource.Licensed_Email]);
                __builder.CloseElement();
                __builder.AddMarkupContent(77, "\r\n                                ");
                __builder.OpenElement(78, "span");
                __builder.AddAttribute(79, "class", "detail-value");
                __builder.AddContent(80, License.Email);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(81, "\r\n\r\n                        ");
                __builder.OpenElement(82, "div");
                __builder.AddAttribute(83, "class", "detail-item");
                __builder.AddMarkupContent(84, "<div class=\"detail-icon\"><i class=\"bi bi-calendar-plus\"></i></div>\r\n                            ");
                __builder.OpenElement(85, "div");
                __builder.AddAttribute(86, "class", "detail-content");
                __builder.OpenElement(87, "span");
                __builder.AddAttribute(88, "class", "detail-label");
                __builder.AddContent(89, CoreLocalizer[CoreResource.CreatedOn]);
                __builder.CloseElement();
                __builder.AddMarkupContent(90, "\r\n                                ");
                __builder.OpenElement(91, "span");
                __builder.AddAttribute(92, "class", "detail-value");
                __builder.AddContent(93, License.CreationTime.FullDateShortTime);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(94, "\r\n\r\n                        ");
                __builder.OpenElement(95, "div");
                __builder.AddAttribute(96, "class", "detail-item");
                __builder.AddMarkupContent(97, "<div class=\"detail-icon\"><i class=\"bi bi-calendar-x\"></i></div>\r\n                            ");
                __builder.OpenElement(98, "div");
                __builder.AddAttribute(99, "class", "detail-content");
                __builder.OpenElement(100, "span");
                __builder.AddAttribute(101, "class", "detail-label");
                __builder.AddContent(102, CoreLocalizer[CoreResource.ExpiresOn]);
                __builder.CloseElement();
                __builder.AddMarkupContent(103, "\r\n                                ");
                __builder.OpenElement(104, "span");
                __builder.AddAttribute(105, "class", "detail-value detail-highlight");
                // An unlimited licence shows the localized word instead of a date, so
                // ExpireDateTime is not displayed in that case.
                __builder.AddContent(106, License.ExpirationIsUnlimited ? LicensingLocalizer[LicensingResource.Unlimited] : License.ExpireDateTime.FullDateShortTime);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(107, "\r\n\r\n                        ");
                __builder.OpenElement(108, "div");
                __builder.AddAttribute(109, "class", "detail-item");
                __builder.AddMarkupContent(110, "<div class=\"detail-icon\"><i class=\"bi bi-globe2\"></i></div>\r\n                            ");
                __builder.OpenElement(111, "div");
                __builder.AddAttribute(112, "class", "detail-content");
                __builder.OpenElement(113, "span");
                __builder.AddAttribute(114, "class", "detail-label");
                __builder.AddContent(115, WebAppClientLocalizer[WebAppClientResource.Usage_Count]);
                __builder.CloseElement();
                __builder.AddMarkupContent(116, "\r\n                                ");
                __builder.OpenElement(117, "span");
                __builder.AddAttribute(118, "class", "detail-value");
                // Shows the count, then a single space, then the localized unit word.
                __builder.AddContent(119, License.UsagesCount.ToThousandSeparated());
                __builder.AddContent(120, " ");
                __builder.AddContent(121, WebAppClientLocalizer[WebAppClientResource.Times]);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(122, "\r\n\r\n                    ");
                __builder.OpenElement(123, "div");
                __builder.AddAttribute(124, "class", "row mt-4");
                __builder.OpenElement(125, "div");
                __builder.AddAttribute(126, "class", "col-12 col-lg-8");
                __builder.OpenElement(127, "div");
                __builder.AddAttribute(128, "class", "section-title");
                __builder.AddMarkupContent(129, "<i class=\"bi bi-file-earmark-code me-2\"></i>\r\n                                ");
                __builder.AddContent(130, LicensingLocalizer[LicensingResource.License_File]);
                __builder.CloseElement();
                __builder.AddMarkupContent(131, "\r\n                            ");
                __builder.OpenElement(132, "div");
                __builder.AddAttribute(133, "class", "license-content-card");
                __builder.OpenElement(134, "div");
                __builder.AddAttribute(135, "class", "license-content-header");
                // This file name must match the download attribute below, so the name shown
                // matches the name the browser saves.
                __builder.AddMarkupContent(136, "<span class=\"content-filename\">seldelia.dev.license.lic</span>\r\n                                    ");
                __builder.OpenElement(137, "button");
                __builder.AddAttribute(138, "type", "button");
                __builder.AddAttribute(139, "class", "btn btn-sm btn-outline-secondary copy-license-btn");
                // This is a plain string, not an EventCallback. The browser runs it as a
                // JavaScript handler, and it never reaches .NET code or triggers a re-render.
                __builder.AddAttribute(140, "onclick", "copyLicenseContent()");
                __builder.AddAttribute(141, "title", LicensingLocalizer[LicensingResource.Copy_License_Content]);
                __builder.AddMarkupContent(142, "<i class=\"bi bi-clipboard\"></i>");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(143, "\r\n                                ");
                __builder.OpenElement(144, "div");
                __builder.AddAttribute(145, "class", "license-content-display");
                __builder.OpenElement(146, "pre");
                __builder.AddAttribute(147, "class", "license-text");
                // The id is a fixed DOM id, so only one such element can exist on the page at a
                // time.
                __builder.AddAttribute(148, "id", "license-content-text");
                // Added as text content, so the licence body is HTML-encoded and shown as-is
                // inside the pre block.
                __builder.AddContent(149, License.Content);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(150, "\r\n\r\n                        ");
                __builder.OpenElement(151, "div");
                __builder.AddAttribute(152, "class", "col-12 col-lg-4");
                __builder.OpenElement(153, "div");
                __builder.AddAttribute(154, "class", "action-section");
                __builder.OpenElement(155, "div");
                __builder.AddAttribute(156, "class", "section-title");
                __builder.AddMarkupContent(157, "<i class=\"bi bi-gear me-2\"></i>\r\n                                    ");
                __builder.AddContent(158, LicensingLocalizer[LicensingResource.Actions]);
                __builder.CloseElement();
                __builder.AddMarkupContent(159, "\r\n\r\n                                ");
                __builder.OpenElement(160, "div");
                __builder.AddAttribute(161, "class", "license-alert");
                // The alert gets the same expiry date and threshold as the status value above, so
                // the two stay consistent.
                __builder.OpenComponent<LicenseExpirationAlert>(162);
                __builder.AddComponentParameter(163, "ExpireDateTime", License.ExpireDateTime);
                __builder.AddComponentParameter(164, "ExpirationWarningThresholdDays", License.ExpirationWarningThresholdDays);
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.AddMarkupContent(165, "\r\n\r\n                                ");
                __builder.OpenElement(166, "div");
                __builder.AddAttribute(167, "class", "actions-grid");
                __builder.OpenElement(168, "a");
                __builder.AddAttribute(169, "href", DownloadLink);
                // The download attribute asks the browser to save the response under this name
                // instead of navigating to DownloadLink.
                __builder.AddAttribute(170, "download", "seldelia.dev.license.lic");
                __builder.AddAttribute(171, "class", "action-card action-primary");
                __builder.AddMarkupContent(172, "<div class=\"action-icon\"><i class=\"bi bi-download\"></i></div>\r\n                                        ");
                __builder.OpenElement(173, "div");
                __builder.AddAttribute(174, "class", "action-content");
                __builder.OpenElement(175, "span");
                __builder.AddAttribute(176, "class", "action-title");
                __builder.AddContent(177, LicensingLocalizer[LicensingResource.Download_License_File]);
                __builder.CloseElement();
                __builder.AddMarkupContent(178, "\r\n                                            ");
                __builder.OpenElement(179, "span");
                __builder.AddAttribute(180, "class", "action-desc");
                __builder.AddContent(181, WebAppClientLocalizer[WebAppClientResource.Download_License_File_Description]);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(182, "\r\n\r\n                                    ");
                __builder.OpenElement(183, "a");
                // Builds a relative link to the subscription page from the licence's
                // SubscriptionId. An empty id gives a link that ends in a slash.
                __builder.AddAttribute(184, "href", "/subscription/details/" + License.SubscriptionId);
                __builder.AddAttribute(185, "class", "action-card action-warning");
                __builder.AddMarkupContent(186, "<div class=\"action-icon\"><i class=\"bi bi-calendar-check\"></i></div>\r\n                                        ");
                __builder.OpenElement(187, "div");
                __builder.AddAttribute(188, "class", "action-content");
                __builder.OpenElement(189, "span");
                __builder.AddAttribute(190, "class", "action-title");
                __builder.AddContent(191, LicensingLocalizer[LicensingResource.View_Subscription]);
                __builder.CloseElement();
                __builder.AddMarkupContent(192, "\r\n                                            ");
                __builder.OpenElement(193, "span");
                __builder.AddAttribute(194, "class", "action-desc");
                __builder.AddContent(195, WebAppClientLocalizer[WebAppClientResource.View_Subscription_Details_Description]);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(196, "\r\n\r\n                                    ");
                __builder.OpenElement(197, "button");
                // The page re-renders once the regeneration handler completes, so the refreshed
                // licence content appears without further calls.
                __builder.AddAttribute(198, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RegenerateLicenseKey));
                __builder.AddAttribute(199, "class", "action-card action-danger");
                __builder.AddMarkupContent(200, "<div class=\"action-icon\"><i class=\"bi bi-arrow-clockwise\"></i></div>\r\n                                        ");
                __builder.OpenElement(201, "div");
                __builder.AddAttribute(202, "class", "action-content");
                __builder.OpenElement(203, "span");
                __builder.AddAttribute(204, "class", "action-title");
                __builder.AddContent(205, LicensingLocalizer[LicensingResource.Licenses_Regenerate_Btn]);
                __builder.CloseElement();
                __builder.AddMarkupContent(206, "\r\n                                            ");
                __builder.OpenElement(207, "span");
                __builder.AddAttribute(208, "class", "action-desc");
                __builder.AddContent(209, WebAppClientLocalizer[WebAppClientResource.Generate_License_Key_Description]);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                // These five closes end, in order, the actions grid, the action section, the right
                // column, the row and the license tab pane. Adding or removing an element above
                // means adjusting this run.
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            else if (ActiveTab == "usages")
            {
                __builder.OpenElement(210, "div");
                __builder.AddAttribute(211, "class", "tab-pane active");
                __builder.OpenElement(212, "div");
                __builder.AddAttribute(213, "class", "usage-table-container");
                __builder.OpenComponent<SearchUsages>(214);
                // Search changes go back to the page through this callback. The page owns
                // SearchUsagesInputDto and SearchUsagesOutputDto, and the list and pager below
                // read from them.
                __builder.AddComponentParameter(215, "SearchChangedCallback", EventCallback.Factory.Create<SearchUsagesInputDto>(this, OnUsagesSearchChanged));
                __builder.CloseComponent();
                __builder.AddMarkupContent(216, "\r\n                        ");
                __builder.OpenComponent<Usages>(217);
                __builder.AddComponentParameter(218, "Model", SearchUsagesOutputDto.Items);
                __builder.CloseComponent();
                __builder.AddMarkupContent(219, "\r\n                        ");
                __builder.OpenComponent<Pagination>(220);
                // The pager gets page size and current page from the input DTO and the total from
                // the output DTO. A new search result therefore has to update both DTOs before the
                // next render.
                __builder.AddComponentParameter(221, "RecordsPerPage", SearchUsagesInputDto.RecordsPerPage);
                __builder.AddComponentParameter(222, "TotalRecords", SearchUsagesOutputDto.TotalRecords);
                __builder.AddComponentParameter(223, "CurrentPage", SearchUsagesInputDto.PageNumber);
                // The new page number comes back here, and the page re-runs the search with it.
                __builder.AddComponentParameter(224, "PageChangedCallback", EventCallback.Factory.Create<int>(this, OnUsagesPageChanged));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            else if (ActiveTab == "instructions")
            {
                __builder.OpenElement(225, "div");
                __builder.AddAttribute(226, "class", "tab-pane active");
                __builder.OpenComponent<LicenseInstructions>(227);
                // The whole licence object is handed to the instructions component rather than
                // single fields.
                __builder.AddComponentParameter(228, "License", License);
                __builder.CloseComponent();
                __builder.CloseElement();
            }

            // Closes the tab content container and then the details page wrapper, matching the two
            // elements opened before the tabs.
            __builder.CloseElement();
            __builder.CloseElement();
        }
        else
        {
            // Shown only while License is null. The header and title above are still rendered.
            __builder.OpenComponent<ComponentLoading>(229);
            __builder.CloseComponent();
        }
    }
}
