/*
 * Renders the user-panel license details page by deriving from the licensing module's details page
 * and supplying its own render tree: a title header, then three tabs for the license's facts and
 * file, a paged list of usages, and instructions. The license, active tab, download link, usage
 * search DTOs and the handlers for switching tabs, searching, paging and regenerating the key are
 * inherited, not declared here. This class reads them while building the tree and wires its links
 * and buttons to them. An optional route segment chooses the starting tab through the same
 * SetActiveTab call that the tab links use. Until License is non-null, only the header and a
 * loading component are shown.
 */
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
/// Only authenticated users reach this page, and UserPanelLayout wraps it. LicenseId is a required
/// route segment and ActiveTabRoute is an optional trailing one. For example,
/// /license/details/{id}/usages binds ActiveTabRoute to "usages", while /license/details/{id}
/// leaves it null.
/// </summary>
[Authorize]
[ReplaceBaseComponent]
[Layout(typeof(UserPanelLayout))]
[Route("/license/details/{LicenseId}/{ActiveTabRoute?}")]
public class Details : Licensing.UI.Pages.Licenses.Details
{
    /// <summary>
    /// Holds the optional trailing route segment. It is only a request for a tab: the value is
    /// handed to the inherited SetActiveTab, and this property is not read while rendering.
    /// </summary>
    [Parameter] public string? ActiveTabRoute { get; set; }

    /// <summary>
    /// Runs each time the router supplies parameters, including later navigations that reuse this
    /// instance, so changing the trailing segment in the URL switches tabs without a page reload.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        // A null or empty segment skips the call, so ActiveTab keeps whatever value it already
        // had. On a later navigation without the segment, that is the previously selected tab.
        if (!string.IsNullOrEmpty(ActiveTabRoute))
        {
            SetActiveTab(ActiveTabRoute);
        }
    }

    /// <summary>
    /// Blazor sets these private [Inject] properties before the first render. The null!
    /// initializers only silence nullable warnings and are never read as null once the component is
    /// live.
    /// </summary>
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
    /// Each builder call carries a hard-coded sequence number that stays fixed for that call's
    /// position in the code. The renderer diffs frames by these numbers, so any added frame needs
    /// its own unused number, and existing numbers must not be reshuffled between branches. Every
    /// OpenElement or OpenComponent must be matched by its Close call in the same order, or later
    /// frames nest under the wrong parent.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // PageTitle receives its text through a ChildContent fragment. The inner builder's
        // sequence number 2 lives inside that fragment.
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
        {
            titleBuilder.AddContent(2, LicensingLocalizer[LicensingResource.Licenses_Details_Page_Title]);
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(3, "\r\n\r\n");
        // The header section sits outside the License check, so it shows even while the license is
        // still loading.
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "page-title-section");
        builder.OpenElement(6, "h1");
        builder.AddAttribute(7, "class", "page-title");
        builder.AddContent(8, LicensingLocalizer[LicensingResource.License]);
        builder.CloseElement();
        builder.CloseElement();

        // Every License member read below relies on this single check. Nothing inside the branch
        // tests License again.
        if (License != null)
        {
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "details-page");
            builder.OpenElement(11, "ul");
            builder.AddAttribute(12, "class", "nav nav-underline mb-3");
            // Each tab link appends "active" to its class only when ActiveTab equals its literal.
            // For example, with ActiveTab "usages" the second link gets "nav-link active" and the
            // other two get "nav-link " with a trailing space.
            builder.OpenElement(13, "li");
            builder.AddAttribute(14, "class", "nav-item");
            builder.OpenElement(15, "a");
            builder.AddAttribute(16, "class", "nav-link " + (ActiveTab == "license" ? "active" : ""));
            // The lambda passes the same literal that the pane conditions below compare against.
            // Renaming a tab means changing its literal in the class test, in this handler and in
            // the matching else-if.
            builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetActiveTab("license")));
            builder.AddMarkupContent(18, "<i class=\"bi bi-file-text me-2\"></i>\r\n                    ");
            builder.AddContent(19, LicensingLocalizer[LicensingResource.License_Details_Tab_License]);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(20, "\r\n            ");
            builder.OpenElement(21, "li");
            builder.AddAttribute(22, "class", "nav-item");
            builder.OpenElement(23, "a");
            builder.AddAttribute(24, "class", "nav-link " + (ActiveTab == "usages" ? "active" : ""));
            builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetActiveTab("usages")));
            builder.AddMarkupContent(26, "<i class=\"bi bi-graph-up me-2\"></i>\r\n                    ");
            builder.AddContent(27, LicensingLocalizer[LicensingResource.License_Details_Tab_Usages]);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(28, "\r\n            ");
            builder.OpenElement(29, "li");
            builder.AddAttribute(30, "class", "nav-item");
            builder.OpenElement(31, "a");
            builder.AddAttribute(32, "class", "nav-link " + (ActiveTab == "instructions" ? "active" : ""));
            builder.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetActiveTab("instructions")));
            builder.AddMarkupContent(34, "<i class=\"bi bi-lightbulb me-2\"></i>\r\n                    ");
            builder.AddContent(35, LicensingLocalizer[LicensingResource.Instructions_And_Guide]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(36, "\r\n\r\n        ");
            // The pane chain compares ActiveTab to exactly three strings. Any other value,
            // including one taken from the URL, leaves this container empty while all three tab
            // links appear inactive.
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "tab-content");

            // The license pane holds a grid of six detail items (plan, status, licensed email,
            // creation time, expiry and usage count), followed by a row with the license file on
            // the left and the actions on the right.
            if (ActiveTab == "license")
            {
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "class", "tab-pane active");
                builder.OpenElement(41, "div");
                builder.AddAttribute(42, "class", "details-grid");
                builder.OpenElement(43, "div");
                builder.AddAttribute(44, "class", "detail-item");
                builder.AddMarkupContent(45, "<div class=\"detail-icon\"><i class=\"bi bi-tag\"></i></div>\r\n                            ");
                builder.OpenElement(46, "div");
                builder.AddAttribute(47, "class", "detail-content");
                builder.OpenElement(48, "span");
                builder.AddAttribute(49, "class", "detail-label");
                builder.AddContent(50, LicensingLocalizer[LicensingResource.License_Type]);
                builder.CloseElement();
                builder.AddMarkupContent(51, "\r\n                                ");
                builder.OpenElement(52, "span");
                builder.AddAttribute(53, "class", "detail-value");
                // Shows the plan's display name as plain text. AddContent encodes it rather than
                // treating it as markup.
                builder.AddContent(54, License.PlanDisplayName);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(55, "\r\n\r\n                        ");
                builder.OpenElement(56, "div");
                builder.AddAttribute(57, "class", "detail-item");
                builder.AddMarkupContent(58, "<div class=\"detail-icon\"><i class=\"bi bi-shield-check\"></i></div>\r\n                            ");
                builder.OpenElement(59, "div");
                builder.AddAttribute(60, "class", "detail-content");
                builder.OpenElement(61, "span");
                builder.AddAttribute(62, "class", "detail-label");
                builder.AddContent(63, LicensingLocalizer[LicensingResource.License_Status]);
                builder.CloseElement();
                builder.AddMarkupContent(64, "\r\n                                ");
                builder.OpenElement(65, "span");
                builder.AddAttribute(66, "class", "detail-value");
                // The status text comes from HtmlHelper. It is computed from the expiry time and
                // the warning threshold in days, and is localized with the licensing localizer.
                builder.AddContent(67, HtmlHelper.GetColoredExpirationStateName(License.ExpireDateTime, License.ExpirationWarningThresholdDays, LicensingLocalizer));
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(68, "\r\n\r\n                        ");
                builder.OpenElement(69, "div");
                builder.AddAttribute(70, "class", "detail-item");
                builder.AddMarkupContent(71, "<div class=\"detail-icon\"><i class=\"bi bi-person-circle\"></i></div>\r\n                            ");
                builder.OpenElement(72, "div");
                builder.AddAttribute(73, "class", "detail-content");
                builder.OpenElement(74, "span");
                builder.AddAttribute(75, "class", "detail-label");
                builder.AddContent(76, LicensingLocalizer[LicensingResource.Licensed_Email]);
                builder.CloseElement();
                builder.AddMarkupContent(77, "\r\n                                ");
                builder.OpenElement(78, "span");
                builder.AddAttribute(79, "class", "detail-value");
                builder.AddContent(80, License.Email);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(81, "\r\n\r\n                        ");
                builder.OpenElement(82, "div");
                builder.AddAttribute(83, "class", "detail-item");
                builder.AddMarkupContent(84, "<div class=\"detail-icon\"><i class=\"bi bi-calendar-plus\"></i></div>\r\n                            ");
                builder.OpenElement(85, "div");
                builder.AddAttribute(86, "class", "detail-content");
                builder.OpenElement(87, "span");
                builder.AddAttribute(88, "class", "detail-label");
                builder.AddContent(89, CoreLocalizer[CoreResource.CreatedOn]);
                builder.CloseElement();
                builder.AddMarkupContent(90, "\r\n                                ");
                builder.OpenElement(91, "span");
                builder.AddAttribute(92, "class", "detail-value");
                // FullDateShortTime is read as a member of the creation time and gives the text
                // shown in this cell.
                builder.AddContent(93, License.CreationTime.FullDateShortTime);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(94, "\r\n\r\n                        ");
                builder.OpenElement(95, "div");
                builder.AddAttribute(96, "class", "detail-item");
                builder.AddMarkupContent(97, "<div class=\"detail-icon\"><i class=\"bi bi-calendar-x\"></i></div>\r\n                            ");
                builder.OpenElement(98, "div");
                builder.AddAttribute(99, "class", "detail-content");
                builder.OpenElement(100, "span");
                builder.AddAttribute(101, "class", "detail-label");
                builder.AddContent(102, CoreLocalizer[CoreResource.ExpiresOn]);
                builder.CloseElement();
                builder.AddMarkupContent(103, "\r\n                                ");
                builder.OpenElement(104, "span");
                builder.AddAttribute(105, "class", "detail-value detail-highlight");
                // When ExpirationIsUnlimited is set, the localized "Unlimited" label replaces the
                // date entirely, so ExpireDateTime is not formatted in that case.
                builder.AddContent(106, License.ExpirationIsUnlimited ? LicensingLocalizer[LicensingResource.Unlimited] : License.ExpireDateTime.FullDateShortTime);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(107, "\r\n\r\n                        ");
                builder.OpenElement(108, "div");
                builder.AddAttribute(109, "class", "detail-item");
                builder.AddMarkupContent(110, "<div class=\"detail-icon\"><i class=\"bi bi-globe2\"></i></div>\r\n                            ");
                builder.OpenElement(111, "div");
                builder.AddAttribute(112, "class", "detail-content");
                builder.OpenElement(113, "span");
                builder.AddAttribute(114, "class", "detail-label");
                builder.AddContent(115, WebAppClientLocalizer[WebAppClientResource.Usage_Count]);
                builder.CloseElement();
                builder.AddMarkupContent(116, "\r\n                                ");
                builder.OpenElement(117, "span");
                builder.AddAttribute(118, "class", "detail-value");
                // The count is written as three adjacent text frames: the thousand-separated
                // number, a space, and the localized unit word.
                builder.AddContent(119, License.UsagesCount.ToThousandSeparated());
                builder.AddContent(120, " ");
                builder.AddContent(121, WebAppClientLocalizer[WebAppClientResource.Times]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(122, "\r\n\r\n                    ");
                builder.OpenElement(123, "div");
                builder.AddAttribute(124, "class", "row mt-4");
                builder.OpenElement(125, "div");
                builder.AddAttribute(126, "class", "col-12 col-lg-8");
                builder.OpenElement(127, "div");
                builder.AddAttribute(128, "class", "section-title");
                builder.AddMarkupContent(129, "<i class=\"bi bi-file-earmark-code me-2\"></i>\r\n                                ");
                builder.AddContent(130, LicensingLocalizer[LicensingResource.License_File]);
                builder.CloseElement();
                builder.AddMarkupContent(131, "\r\n                            ");
                builder.OpenElement(132, "div");
                builder.AddAttribute(133, "class", "license-content-card");
                builder.OpenElement(134, "div");
                builder.AddAttribute(135, "class", "license-content-header");
                // This fixed filename in the card header is the same literal used as the download
                // attribute on the download link. Keep the two in step.
                builder.AddMarkupContent(136, "<span class=\"content-filename\">seldelia.dev.license.lic</span>\r\n                                    ");
                builder.OpenElement(137, "button");
                builder.AddAttribute(138, "type", "button");
                builder.AddAttribute(139, "class", "btn btn-sm btn-outline-secondary copy-license-btn");
                // This onclick is a plain string, not an EventCallback. Blazor emits it as an
                // ordinary HTML attribute, so the browser runs it as JavaScript and no .NET
                // handler is involved.
                builder.AddAttribute(140, "onclick", "copyLicenseContent()");
                builder.AddAttribute(141, "title", LicensingLocalizer[LicensingResource.Copy_License_Content]);
                builder.AddMarkupContent(142, "<i class=\"bi bi-clipboard\"></i>");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(143, "\r\n                                ");
                builder.OpenElement(144, "div");
                builder.AddAttribute(145, "class", "license-content-display");
                builder.OpenElement(146, "pre");
                builder.AddAttribute(147, "class", "license-text");
                // The fixed id gives the license text a stable DOM identity that script outside
                // Blazor can locate.
                builder.AddAttribute(148, "id", "license-content-text");
                // The license content goes into a pre element as encoded text, so its line breaks
                // and spacing are shown as they are stored.
                builder.AddContent(149, License.Content);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(150, "\r\n\r\n                        ");
                builder.OpenElement(151, "div");
                builder.AddAttribute(152, "class", "col-12 col-lg-4");
                builder.OpenElement(153, "div");
                builder.AddAttribute(154, "class", "action-section");
                builder.OpenElement(155, "div");
                builder.AddAttribute(156, "class", "section-title");
                builder.AddMarkupContent(157, "<i class=\"bi bi-gear me-2\"></i>\r\n                                    ");
                builder.AddContent(158, LicensingLocalizer[LicensingResource.Actions]);
                builder.CloseElement();
                builder.AddMarkupContent(159, "\r\n\r\n                                ");
                builder.OpenElement(160, "div");
                builder.AddAttribute(161, "class", "license-alert");
                // The alert component receives the same expiry time and threshold that the status
                // cell passes to HtmlHelper, so the two stay consistent for one license.
                builder.OpenComponent<LicenseExpirationAlert>(162);
                builder.AddComponentParameter(163, "ExpireDateTime", License.ExpireDateTime);
                builder.AddComponentParameter(164, "ExpirationWarningThresholdDays", License.ExpirationWarningThresholdDays);
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(165, "\r\n\r\n                                ");
                builder.OpenElement(166, "div");
                builder.AddAttribute(167, "class", "actions-grid");
                builder.OpenElement(168, "a");
                // The href comes from the inherited DownloadLink. The download attribute asks the
                // browser to save the response under the fixed filename instead of navigating to
                // it.
                builder.AddAttribute(169, "href", DownloadLink);
                builder.AddAttribute(170, "download", "seldelia.dev.license.lic");
                builder.AddAttribute(171, "class", "action-card action-primary");
                builder.AddMarkupContent(172, "<div class=\"action-icon\"><i class=\"bi bi-download\"></i></div>\r\n                                        ");
                builder.OpenElement(173, "div");
                builder.AddAttribute(174, "class", "action-content");
                builder.OpenElement(175, "span");
                builder.AddAttribute(176, "class", "action-title");
                builder.AddContent(177, LicensingLocalizer[LicensingResource.Download_License_File]);
                builder.CloseElement();
                builder.AddMarkupContent(178, "\r\n                                            ");
                builder.OpenElement(179, "span");
                builder.AddAttribute(180, "class", "action-desc");
                builder.AddContent(181, WebAppClientLocalizer[WebAppClientResource.Download_License_File_Description]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(182, "\r\n\r\n                                    ");
                builder.OpenElement(183, "a");
                // The subscription page URL is built by plain string concatenation of the route
                // prefix and the license's SubscriptionId.
                builder.AddAttribute(184, "href", "/subscription/details/" + License.SubscriptionId);
                builder.AddAttribute(185, "class", "action-card action-warning");
                builder.AddMarkupContent(186, "<div class=\"action-icon\"><i class=\"bi bi-calendar-check\"></i></div>\r\n                                        ");
                builder.OpenElement(187, "div");
                builder.AddAttribute(188, "class", "action-content");
                builder.OpenElement(189, "span");
                builder.AddAttribute(190, "class", "action-title");
                builder.AddContent(191, LicensingLocalizer[LicensingResource.View_Subscription]);
                builder.CloseElement();
                builder.AddMarkupContent(192, "\r\n                                            ");
                builder.OpenElement(193, "span");
                builder.AddAttribute(194, "class", "action-desc");
                builder.AddContent(195, WebAppClientLocalizer[WebAppClientResource.View_Subscription_Details_Description]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(196, "\r\n\r\n                                    ");
                builder.OpenElement(197, "button");
                // Clicking runs the inherited RegenerateLicenseKey. Because the callback is
                // created with this component as its receiver, the component re-renders after the
                // handler finishes, which picks up any new License content.
                builder.AddAttribute(198, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RegenerateLicenseKey));
                builder.AddAttribute(199, "class", "action-card action-danger");
                builder.AddMarkupContent(200, "<div class=\"action-icon\"><i class=\"bi bi-arrow-clockwise\"></i></div>\r\n                                        ");
                builder.OpenElement(201, "div");
                builder.AddAttribute(202, "class", "action-content");
                builder.OpenElement(203, "span");
                builder.AddAttribute(204, "class", "action-title");
                builder.AddContent(205, LicensingLocalizer[LicensingResource.Licenses_Regenerate_Btn]);
                builder.CloseElement();
                builder.AddMarkupContent(206, "\r\n                                            ");
                builder.OpenElement(207, "span");
                builder.AddAttribute(208, "class", "action-desc");
                builder.AddContent(209, WebAppClientLocalizer[WebAppClientResource.Generate_License_Key_Description]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                // These five closes unwind, in order, the actions grid, the action section, the
                // right-hand column, the row, and the license tab pane. The details grid was
                // closed earlier, after the usage count item.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (ActiveTab == "usages")
            {
                // The usages pane links three child components to the inherited search state. The
                // input DTO supplies the paging values and the output DTO supplies the rows and
                // the total.
                builder.OpenElement(210, "div");
                builder.AddAttribute(211, "class", "tab-pane active");
                builder.OpenElement(212, "div");
                builder.AddAttribute(213, "class", "usage-table-container");
                // SearchUsages reports a new filter as a SearchUsagesInputDto to the inherited
                // OnUsagesSearchChanged. Because the callback targets this component, it
                // re-renders afterward.
                builder.OpenComponent<SearchUsages>(214);
                builder.AddComponentParameter(215, "SearchChangedCallback", EventCallback.Factory.Create<SearchUsagesInputDto>(this, OnUsagesSearchChanged));
                builder.CloseComponent();
                builder.AddMarkupContent(216, "\r\n                        ");
                // Only the Items collection of the output DTO is passed, so the Usages table never
                // sees the total or the paging values.
                builder.OpenComponent<Usages>(217);
                builder.AddComponentParameter(218, "Model", SearchUsagesOutputDto.Items);
                builder.CloseComponent();
                builder.AddMarkupContent(219, "\r\n                        ");
                // Pagination gets RecordsPerPage and PageNumber from the input DTO and
                // TotalRecords from the output DTO. A chosen page arrives as an int at the
                // inherited OnUsagesPageChanged.
                builder.OpenComponent<Pagination>(220);
                builder.AddComponentParameter(221, "RecordsPerPage", SearchUsagesInputDto.RecordsPerPage);
                builder.AddComponentParameter(222, "TotalRecords", SearchUsagesOutputDto.TotalRecords);
                builder.AddComponentParameter(223, "CurrentPage", SearchUsagesInputDto.PageNumber);
                builder.AddComponentParameter(224, "PageChangedCallback", EventCallback.Factory.Create<int>(this, OnUsagesPageChanged));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (ActiveTab == "instructions")
            {
                // The instructions pane hands the whole License object to LicenseInstructions
                // instead of individual fields.
                builder.OpenElement(225, "div");
                builder.AddAttribute(226, "class", "tab-pane active");
                builder.OpenComponent<LicenseInstructions>(227);
                builder.AddComponentParameter(228, "License", License);
                builder.CloseComponent();
                builder.CloseElement();
            }

            // These two closes end the tab-content container and the details-page wrapper opened
            // inside the License check. They run whichever tab was chosen, including none.
            builder.CloseElement();
            builder.CloseElement();
        }
        else
        {
            // While License is null, the loading component replaces the tabs. Its sequence number
            // is outside the ranges used by every tab branch.
            builder.OpenComponent<ComponentLoading>(229);
            builder.CloseComponent();
        }
    }
}
