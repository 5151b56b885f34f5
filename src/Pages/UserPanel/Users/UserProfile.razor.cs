/*
 * Replaces the inherited profile page with a profile screen for the user panel, built by hand in
 * BuildRenderTree instead of from Razor markup. On each render it reads the identity settings and
 * the inherited User, then emits a page title and two columns. The left column shows name, email
 * and mobile, each with a button that opens a Blazored modal dialog for editing. Email and mobile
 * get confirmation badges that depend on both the settings flags and the account's confirmed
 * flags. The right column holds two-factor status and a toggle, a password-change button, and the
 * account's creation and last-login times. Clicking an unconfirmed badge calls the inherited
 * SendConfirmationCode, and the two-factor button calls the inherited ToggleTwoFactor.
 */
using Blazored.Modal;
using Blazored.Modal.Services;
using SeldeLia.DevKit.AIChatBot.Services.Chats;
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Shared;
using SeldeLia.DevKit.Clients.WebApp.Resources;
using SeldeLia.DevKit.Contracts.Services;
using SeldeLia.DevKit.Core.Extensions;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Identity.Resources;
using SeldeLia.DevKit.Identity.UI.Pages.Users.Components;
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
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Users;

/// <summary>
/// Requires an authenticated user to reach the page, and uses Blazor's Layout attribute to render
/// it inside UserPanelLayout rather than the default layout.
/// </summary>
[Authorize]
[ReplaceBaseComponent]
[Layout(typeof(UserPanelLayout))]
public class UserProfile: Identity.UI.Pages.Users.Profile
{
    /// <summary>
    /// CSS classes for the name, email and mobile edit dialogs. The password dialog passes its own
    /// literal class string, so editing this constant does not change that dialog.
    /// </summary>
    private const string ModalClass = "blazored-modal width-xs-90 width-md-50";

    /// <summary>
    /// Supplies the identity settings that decide which badges and rows appear. They are read again
    /// on every render, so a settings change shows up on the next render.
    /// </summary>
    [Inject] 
    private ISettingAccessorService SettingAccessorService { get; set; }
    
    /// <summary>
    /// Supplies most of the page's text. Each lookup takes .Value to pass a plain string to the
    /// builder.
    /// </summary>
    [Inject] 
    private IStringLocalizer<IdentityResource> IdentityLocalizer { get; set; }

    /// <summary>
    /// Opens the edit dialogs. Each call here passes a localized title and the dialog's CSS class.
    /// </summary>
    [Inject] 
    private IModalService ModalService { get; set; }

    [Inject] 
    private Blazored.Toast.Services.IToastService ToastService { get; set; }
    [Inject] 
    private IChatService ChatService { get; set; }
    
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
    private ICurrentUser CurrentUser { get; set; }
    
    [Inject] 
    private IStringLocalizer<CoreResource> CoreLocalizer { get; set; }

    /// <summary>
    /// Supplies the labels for the password row and the account-information card, which are not
    /// taken from the identity resources.
    /// </summary>
    [Inject] 
    private IStringLocalizer<WebAppClientResource> WebAppClientLocalizer { get; set; }

    [Inject] 
    private MessageService MessageService { get; set; }
    
    [Inject]
    private NavigationManager NavigationManager { get; set; }

    /// <summary>
    /// Builds the whole page by hand. Each frame carries a literal sequence number, 0 through 220,
    /// which the renderer uses to match frames between renders. A new frame needs its own unused
    /// constant, and numbers must never be computed at run time. Frames inside if/else branches
    /// keep distinct numbers so the diff can tell which branch rendered before.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Captured once so every branch in this render tests the same flag values.
        var settings = SettingAccessorService.Settings.Identity;
        // Computed once and reused in three places: the mobile badge's two conditions and the
        // choice between the number and the "not set" text.
        var mobileIsEmpty = StringExtensions.IsNullOrEmptyOrWhiteSpace(User.Mobile);

        // PageTitle sets the browser tab title. The lambda writes through its own titleBuilder, so
        // the sequence number 2 inside it belongs to a separate fragment.
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
            titleBuilder.AddContent(2, IdentityLocalizer[IdentityResource.User_Profile_Page_Title].Value)));
        builder.CloseComponent();
        // Markup frames with line breaks and spaces reproduce the whitespace of Razor output. They
        // affect only text nodes, not layout logic.
        builder.AddMarkupContent(3, "\r\n\r\n");

        // A visible heading repeating the same localized title as the tab.
        builder.OpenElement(4, "div");
        // Attributes must be added straight after their OpenElement or OpenComponent and before
        // any content or child frame, or the builder throws. Every element here keeps that order.
        builder.AddAttribute(5, "class", "page-title-section");
        builder.OpenElement(6, "h1");
        builder.AddAttribute(7, "class", "page-title");
        builder.AddContent(8, IdentityLocalizer[IdentityResource.User_Profile_Page_Title].Value);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(9, "\r\n\r\n");

        // Grid container with a single row holding two columns. Each column is full width below
        // the xl breakpoint and half width above it.
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "container-fluid px-0");
        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "row g-3");

        // Left column: personal and contact information
        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "col-12 col-xl-6");

        // Personal-information card, holding one item for the user's name.
        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "profile-section-card");
        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "section-header");
        builder.AddMarkupContent(20, "<i class=\"bi bi-person-lines-fill\"></i>\r\n                    ");
        builder.AddContent(21, IdentityLocalizer[IdentityResource.Personal_Information_Title].Value);
        builder.CloseElement();
        builder.AddMarkupContent(22, "\r\n                ");
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "section-body");
        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "profile-item-card");
        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "class", "profile-item-info");
        builder.OpenElement(29, "span");
        builder.AddAttribute(30, "class", "profile-item-label");
        builder.AddContent(31, IdentityLocalizer[IdentityResource.Name].Value);
        builder.CloseElement();
        builder.AddMarkupContent(32, "\r\n                            ");
        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class", "profile-item-value");
        builder.AddContent(35, User.Name);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(36, "\r\n                        ");
        builder.OpenElement(37, "div");
        builder.AddAttribute(38, "class", "profile-item-actions");
        builder.OpenElement(39, "button");
        builder.AddAttribute(40, "class", "btn btn-outline-warning btn-sm");
        // The callback is created with this component as receiver, so Blazor re-renders the page
        // after the click. The returned modal reference is discarded, so nothing here waits for or
        // reacts to the dialog's result.
        builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            ModalService.Show<ChangeName>(IdentityLocalizer[IdentityResource.Change_Name_Page_Title].Value, new ModalOptions { Class = ModalClass })));
        builder.AddMarkupContent(42, "<i class=\"bi bi-pencil-square\"></i> ");
        builder.AddContent(43, IdentityLocalizer[IdentityResource.User_Profile_Change_Label].Value);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        // These five closes end the button, the actions div, the item card, the section body and
        // the personal-information card, in that order.
        builder.CloseElement();
        builder.AddMarkupContent(44, "\r\n\r\n            ");

        // Contact card with two items, email and mobile. Both use the same label, badge, value and
        // change-button structure.
        builder.OpenElement(45, "div");
        builder.AddAttribute(46, "class", "profile-section-card");
        builder.OpenElement(47, "div");
        builder.AddAttribute(48, "class", "section-header");
        builder.AddMarkupContent(49, "<i class=\"bi bi-telephone-fill\"></i>\r\n                    ");
        builder.AddContent(50, IdentityLocalizer[IdentityResource.Contact_Information_Title].Value);
        builder.CloseElement();
        builder.AddMarkupContent(51, "\r\n                ");
        builder.OpenElement(52, "div");
        builder.AddAttribute(53, "class", "section-body");

        // Email
        builder.OpenElement(54, "div");
        builder.AddAttribute(55, "class", "profile-item-card");
        builder.OpenElement(56, "div");
        builder.AddAttribute(57, "class", "profile-item-info");
        builder.OpenElement(58, "span");
        builder.AddAttribute(59, "class", "profile-item-label");
        builder.AddContent(60, IdentityLocalizer[IdentityResource.User_Email].Value);
        // Three cases for the badge. Confirmation enabled and email confirmed gives a green
        // "confirmed" mark. Enabled but unconfirmed gives a clickable red link. Confirmation
        // disabled gives no badge at all. The badge span sits inside the label span, which is
        // closed only after the if/else.
        if (settings.EnableEmailConfirmation && User.Account.EmailConfirmed)
        {
            builder.OpenElement(61, "span");
            builder.AddAttribute(62, "class", "text-success ms-2");
            builder.AddMarkupContent(63, "<i class=\"bi bi-check-circle-fill\"></i> ");
            builder.AddContent(64, IdentityLocalizer[IdentityResource.User_Profile_Confirmed_Label].Value);
            builder.CloseElement();
        }
        else if (settings.EnableEmailConfirmation)
        {
            builder.OpenElement(65, "span");
            // The lambda reads User.Email when clicked, not when rendered, so it sends to whatever
            // address User holds at that moment.
            builder.AddAttribute(66, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SendConfirmationCode(User.Email)));
            builder.AddAttribute(67, "class", "text-danger ms-2 cursor-pointer");
            builder.AddMarkupContent(68, "<i class=\"bi bi-exclamation-circle-fill\"></i>\r\n                                        ");
            builder.AddContent(69, IdentityLocalizer[IdentityResource.User_Profile_Confirm_Email_Btn].Value);
            builder.CloseElement();
        }
        // Closes the label span opened above. It comes after the if/else so the badge stays nested
        // inside the label whichever branch ran.
        builder.CloseElement();
        builder.AddMarkupContent(70, "\r\n                            ");
        builder.OpenElement(71, "div");
        builder.AddAttribute(72, "class", "profile-item-value");
        builder.AddContent(73, User.Email);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(74, "\r\n                        ");
        builder.OpenElement(75, "div");
        builder.AddAttribute(76, "class", "profile-item-actions");
        builder.OpenElement(77, "button");
        builder.AddAttribute(78, "class", "btn btn-outline-warning btn-sm");
        // The change-email dialog is offered whatever the confirmation state.
        builder.AddAttribute(79, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            ModalService.Show<ChangeEmail>(IdentityLocalizer[IdentityResource.Change_Email_Page_Title].Value, new ModalOptions { Class = ModalClass })));
        builder.AddMarkupContent(80, "<i class=\"bi bi-pencil-square\"></i> ");
        builder.AddContent(81, IdentityLocalizer[IdentityResource.User_Profile_Change_Label].Value);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(82, "\r\n\r\n                    ");

        // Mobile
        builder.OpenElement(83, "div");
        builder.AddAttribute(84, "class", "profile-item-card");
        builder.OpenElement(85, "div");
        builder.AddAttribute(86, "class", "profile-item-info");
        builder.OpenElement(87, "span");
        builder.AddAttribute(88, "class", "profile-item-label");
        builder.AddContent(89, IdentityLocalizer[IdentityResource.User_Mobile].Value);
        // Same three cases as email, with an extra requirement that a mobile number exists. For
        // example, with EnableMobileConfirmation true and mobileIsEmpty true, neither branch runs,
        // so no badge appears and no code can be sent to an empty number.
        if (settings.EnableMobileConfirmation && !mobileIsEmpty && User.Account.MobileConfirmed)
        {
            builder.OpenElement(90, "span");
            builder.AddAttribute(91, "class", "text-success ms-2");
            builder.AddMarkupContent(92, "<i class=\"bi bi-check-circle-fill\"></i> ");
            builder.AddContent(93, IdentityLocalizer[IdentityResource.User_Profile_Confirmed_Label].Value);
            builder.CloseElement();
        }
        else if (settings.EnableMobileConfirmation && !mobileIsEmpty)
        {
            builder.OpenElement(94, "span");
            // As with email, User.Mobile is read when the link is clicked.
            builder.AddAttribute(95, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SendConfirmationCode(User.Mobile)));
            builder.AddAttribute(96, "class", "text-danger ms-2 cursor-pointer");
            builder.AddMarkupContent(97, "<i class=\"bi bi-exclamation-circle-fill\"></i> \r\n                                        ");
            builder.AddContent(98, IdentityLocalizer[IdentityResource.User_Profile_Confirm_Mobile_Btn].Value);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(99, "\r\n                            ");
        builder.OpenElement(100, "div");
        builder.AddAttribute(101, "class", "profile-item-value");
        // Shows the localized "not set" text in place of an empty number. The number itself is
        // shown otherwise.
        builder.AddContent(102, mobileIsEmpty ? IdentityLocalizer[IdentityResource.Mobile_Not_Set].Value : User.Mobile);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(103, "\r\n                        ");
        builder.OpenElement(104, "div");
        builder.AddAttribute(105, "class", "profile-item-actions");
        builder.OpenElement(106, "button");
        builder.AddAttribute(107, "class", "btn btn-outline-warning btn-sm");
        // The change button is rendered even when no mobile is set, which lets the user add one.
        builder.AddAttribute(108, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            ModalService.Show<ChangeMobile>(IdentityLocalizer[IdentityResource.Change_Mobile_Page_Title].Value, new ModalOptions { Class = ModalClass })));
        builder.AddMarkupContent(109, "<i class=\"bi bi-pencil-square\"></i> ");
        builder.AddContent(110, IdentityLocalizer[IdentityResource.User_Profile_Change_Label].Value);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        // Closes the contact section body, then the contact card, then the left column.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(111, "\r\n\r\n        ");

        // Right column: security and account information
        builder.OpenElement(112, "div");
        builder.AddAttribute(113, "class", "col-12 col-xl-6");

        builder.OpenElement(114, "div");
        builder.AddAttribute(115, "class", "profile-section-card");
        builder.OpenElement(116, "div");
        builder.AddAttribute(117, "class", "section-header");
        builder.AddMarkupContent(118, "<i class=\"bi bi-shield-fill-check\"></i>\r\n                    ");
        builder.AddContent(119, IdentityLocalizer[IdentityResource.Security_Settings_Title].Value);
        builder.CloseElement();
        builder.AddMarkupContent(120, "\r\n                ");
        builder.OpenElement(121, "div");
        builder.AddAttribute(122, "class", "section-body");

        // When two-factor is disabled in settings, the whole two-factor item, frames 123 through
        // 156, is left out. Only the password item then appears in the security card.
        if (settings.EnableTwoFactor)
        {
            // Read once so the status text, warning, button colour, icon and button label all
            // agree within one render.
            var twoFactorEnabled = User.Account.TwoFactorEnabled;

            builder.OpenElement(123, "div");
            builder.AddAttribute(124, "class", "profile-item-card");
            builder.OpenElement(125, "div");
            builder.AddAttribute(126, "class", "profile-item-info");
            builder.OpenElement(127, "span");
            builder.AddAttribute(128, "class", "profile-item-label");
            builder.AddContent(129, IdentityLocalizer[IdentityResource.User_Profile_Two_Factor_Label].Value);
            builder.CloseElement();
            builder.AddMarkupContent(130, "\r\n                                ");
            builder.OpenElement(131, "div");
            builder.AddAttribute(132, "class", "profile-item-status");
            // Status text: green "enabled" with a check shield, or red "not enabled" with a
            // crossed shield.
            if (twoFactorEnabled)
            {
                builder.OpenElement(133, "span");
                builder.AddAttribute(134, "class", "text-success");
                builder.AddMarkupContent(135, "<i class=\"bi bi-shield-fill-check\"></i> ");
                builder.AddContent(136, IdentityLocalizer[IdentityResource.User_Profile_Enabled_Label].Value);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(137, "span");
                builder.AddAttribute(138, "class", "text-danger");
                builder.AddMarkupContent(139, "<i class=\"bi bi-shield-fill-x\"></i> ");
                builder.AddContent(140, IdentityLocalizer[IdentityResource.User_Profile_Not_Enabled_Label].Value);
                builder.CloseElement();
            }
            builder.CloseElement();
            // Warns when two-factor is on but the account has neither a confirmed email nor a
            // confirmed mobile. For example, TwoFactorEnabled true with EmailConfirmed false and
            // MobileConfirmed false shows the warning. This test reads only the account flags and
            // ignores the email and mobile confirmation settings.
            if (twoFactorEnabled && !User.Account.EmailConfirmed && !User.Account.MobileConfirmed)
            {
                builder.OpenElement(141, "div");
                builder.AddAttribute(142, "class", "profile-item-status mt-2");
                builder.OpenElement(143, "span");
                builder.AddAttribute(144, "class", "text-warning");
                builder.AddMarkupContent(145, "<i class=\"bi bi-exclamation-triangle-fill\"></i> ");
                builder.AddContent(146, IdentityLocalizer[IdentityResource.User_Profile_Two_Factor_Not_Applicable_Warning].Value);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(147, "\r\n                        ");
            builder.OpenElement(148, "div");
            builder.AddAttribute(149, "class", "profile-item-actions");
            builder.OpenElement(150, "button");
            // Passes the inherited ToggleTwoFactor as a method group. As with the lambdas, the
            // receiver is this component, so the page re-renders once the handler finishes.
            builder.AddAttribute(151, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleTwoFactor));
            // With two-factor on, the class is "btn btn-sm btn-outline-danger" and the button
            // turns it off. With it off, the class is "btn btn-sm btn-outline-success" and the
            // button turns it on.
            builder.AddAttribute(152, "class", "btn btn-sm " + (twoFactorEnabled ? "btn-outline-danger" : "btn-outline-success"));
            builder.OpenElement(153, "i");
            // Yields "bi bi-shield-fill-x" when enabled and "bi bi-shield-fill-check" when
            // disabled, matching the action the button performs.
            builder.AddAttribute(154, "class", "bi bi-shield-fill-" + (twoFactorEnabled ? "x" : "check"));
            builder.CloseElement();
            builder.AddMarkupContent(155, "\r\n                                ");
            // The label names the action, "disable" or "enable", rather than the current state.
            builder.AddContent(156, twoFactorEnabled
                ? IdentityLocalizer[IdentityResource.User_Profile_Two_Factor_Disable_Label].Value
                : IdentityLocalizer[IdentityResource.User_Profile_Two_Factor_Enable_Label].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        builder.OpenElement(157, "div");
        builder.AddAttribute(158, "class", "profile-item-card");
        builder.OpenElement(159, "div");
        builder.AddAttribute(160, "class", "profile-item-info");
        builder.OpenElement(161, "span");
        builder.AddAttribute(162, "class", "profile-item-label");
        builder.AddContent(163, WebAppClientLocalizer[WebAppClientResource.Password].Value);
        builder.CloseElement();
        builder.AddMarkupContent(164, "\r\n                            ");
        // The masked value is fixed markup. No password data is read or rendered.
        builder.AddMarkupContent(165, "<div class=\"profile-item-value\">••••••••</div>");
        builder.CloseElement();
        builder.AddMarkupContent(166, "\r\n                        ");
        builder.OpenElement(167, "div");
        builder.AddAttribute(168, "class", "profile-item-actions");
        builder.OpenElement(169, "button");
        builder.AddAttribute(170, "class", "btn btn-outline-warning btn-sm");
        // Uses an inline class string rather than ModalClass. The extra space inside it does not
        // change which classes apply.
        builder.AddAttribute(171, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
            ModalService.Show<ChangePassword>(IdentityLocalizer[IdentityResource.Users_Change_Password_Title].Value, new ModalOptions { Class = "blazored-modal  width-xs-90 width-md-50" })));
        builder.AddMarkupContent(172, "<i class=\"bi bi-key\"></i> ");
        builder.AddContent(173, WebAppClientLocalizer[WebAppClientResource.Change_Password].Value);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        // Closes the button, the actions div, the password item card, the security section body
        // and the security card.
        builder.CloseElement();
        builder.AddMarkupContent(174, "\r\n\r\n            ");

        // Account-information card. An inner row splits it into two half-width cells from the md
        // breakpoint, one for the creation time and one for the last-login time.
        builder.OpenElement(175, "div");
        builder.AddAttribute(176, "class", "profile-section-card");
        builder.OpenElement(177, "div");
        builder.AddAttribute(178, "class", "section-header");
        builder.AddMarkupContent(179, "<i class=\"bi bi-info-circle-fill\"></i>\r\n                    ");
        builder.AddContent(180, WebAppClientLocalizer[WebAppClientResource.Account_Information].Value);
        builder.CloseElement();
        builder.AddMarkupContent(181, "\r\n                ");
        builder.OpenElement(182, "div");
        builder.AddAttribute(183, "class", "section-body");
        builder.OpenElement(184, "div");
        builder.AddAttribute(185, "class", "row");

        builder.OpenElement(186, "div");
        builder.AddAttribute(187, "class", "col-md-6");
        builder.OpenElement(188, "div");
        builder.AddAttribute(189, "class", "profile-item-card");
        builder.OpenElement(190, "div");
        builder.AddAttribute(191, "class", "profile-item-info");
        builder.OpenElement(192, "div");
        builder.AddAttribute(193, "class", "profile-item-status");
        builder.AddMarkupContent(194, "<i class=\"bi bi-calendar-plus text-info\"></i>\r\n                                        ");
        builder.OpenElement(195, "span");
        builder.AddAttribute(196, "class", "profile-item-label");
        builder.AddContent(197, WebAppClientLocalizer[WebAppClientResource.Account_Created].Value);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(198, "\r\n                                    ");
        builder.OpenElement(199, "div");
        builder.AddAttribute(200, "class", "profile-item-value");
        // Inline style with !important shrinks the date text so it overrides any font size the
        // profile-item-value class sets.
        builder.AddAttribute(201, "style", "font-size:0.675rem!important");
        // Shows the creation time through its FullDateLongTime member.
        builder.AddContent(202, User.CreationTime.FullDateLongTime);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(203, "\r\n\r\n                        ");

        builder.OpenElement(204, "div");
        builder.AddAttribute(205, "class", "col-md-6");
        builder.OpenElement(206, "div");
        builder.AddAttribute(207, "class", "profile-item-card");
        builder.OpenElement(208, "div");
        builder.AddAttribute(209, "class", "profile-item-info");
        builder.OpenElement(210, "div");
        builder.AddAttribute(211, "class", "profile-item-status");
        builder.AddMarkupContent(212, "<i class=\"bi bi-clock-history text-success\"></i>\r\n                                        ");
        builder.OpenElement(213, "span");
        builder.AddAttribute(214, "class", "profile-item-label");
        builder.AddContent(215, WebAppClientLocalizer[WebAppClientResource.Last_Login].Value);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(216, "\r\n                                    ");
        builder.OpenElement(217, "div");
        builder.AddAttribute(218, "class", "profile-item-value");
        builder.AddAttribute(219, "style", "font-size:0.675rem!important");
        // LastLoginTime is nullable. When it is null the null-conditional yields null, the value
        // div renders empty, and the label still shows.
        builder.AddContent(220, User.Account.LastLoginTime?.FullDateLongTime);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // These six closes end the inner row, the account section body, the account card, the
        // right column, the grid row and the outer container, balancing every element opened
        // above.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
