/*
 * Renders the user profile page with bUnit over a fresh TestData store. It checks what the page
 * shows and how its dialogs, confirm links and two-factor toggle change the stored user. Tests
 * that open dialogs use RenderInShell, and the dialogs are found under the .blazored-modal-overlay
 * element. Identity features are switched through configuration entries passed to ModuleContext.
 */
using Bunit;
using Bunit.TestDoubles;
using Microsoft.Extensions.DependencyInjection;
using SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Users;

namespace SeldeLia.DevKit.Clients.WebApp.Tests;

public class ProfileTests
{
    [Fact]
    public void Profile_shows_the_user_name_contacts_and_account_times()
    {
        using var context = new ModuleContext(TestData.Store());

        var cut = context.Render<UserProfile>();

        var values = cut.FindAll(".profile-item-value").Select(v => v.TextContent).ToList();
        Assert.Equal(["Ada Lovelace", "ada@example.com", "+1 555 0100"], values[..3]);
        // The last two values are the creation and last login times of u1, formatted with the full
        // date and time pattern of the current culture.
        Assert.Equal(new DateTime(2025, 1, 2, 10, 0, 0).ToString("F"), values[^2]);
        Assert.Equal(new DateTime(2026, 12, 1, 9, 30, 0).ToString("F"), values[^1]);
    }

    [Fact]
    public void Each_change_dialog_saves_the_new_value_then_reloads_and_a_new_email_is_unconfirmed()
    {
        var store = TestData.Store();
        using var context = new ModuleContext(store);
        var cut = context.RenderInShell<UserProfile>();
        var navigation = context.Services.GetRequiredService<BunitNavigationManager>();

        // Opens the dialog of the given action button, fills its inputs in order and submits its
        // form.
        void Change(int button, params string[] inputs)
        {
            cut.FindAll(".profile-item-actions button")[button].Click();
            for (var i = 0; i < inputs.Length; i++)
                cut.FindAll(".blazored-modal-overlay input")[i].Change(inputs[i]);
            cut.Find(".blazored-modal-overlay form").Submit();
        }

        Change(0, "Ada King");
        Change(1, "ada.king@example.com");
        Change(2, "+1 555 0199");
        Assert.Empty(cut.FindAll(".blazored-modal-overlay"));
        // Saving reloads the page, seen as a forced load in the newest navigation entry.
        Assert.True(navigation.History.First().Options.ForceLoad);
        var user = store.Users[0];
        // Changing the email clears EmailConfirmed, which starts as true for u1.
        Assert.Equal(("Ada King", "ada.king@example.com", false, "+1 555 0199"), (user.Name, user.Email, user.EmailConfirmed, user.Mobile));

        // Button 4 opens the password dialog, whose inputs are the current and the new password.
        Change(4, "wrong", "NewPass123");
        // A wrong current password keeps the dialog open with an error, so the first input can be
        // corrected and the form sent again.
        Assert.Equal("The current password is wrong.", cut.Find(".blazored-modal-overlay .text-danger").TextContent);
        cut.FindAll(".blazored-modal-overlay input")[0].Change("Passw0rd!");
        cut.Find(".blazored-modal-overlay form").Submit();
        Assert.Equal("NewPass123", user.Password);
        Assert.Empty(cut.FindAll(".blazored-modal-overlay"));
    }

    [Fact]
    public void Confirm_link_sends_a_code_for_an_unconfirmed_contact_and_a_confirmed_one_shows_the_badge()
    {
        var store = TestData.Store();
        using var context = new ModuleContext(store);
        var cut = context.RenderInShell<UserProfile>();

        var labels = cut.FindAll(".profile-item-label");
        Assert.Contains("User Profile Confirmed Label", labels[1].TextContent);
        labels[2].QuerySelector(".cursor-pointer").Click();

        // WaitForAssertion retries, as the message may appear only after the click has returned.
        cut.WaitForAssertion(() => Assert.Contains("A confirmation code was sent to +1 555 0100.", cut.Markup));
    }

    [Fact]
    public void An_empty_mobile_shows_the_not_set_text_and_no_confirm_link()
    {
        using var context = new ModuleContext(TestData.Store(), userId: "u2");

        var cut = context.Render<UserProfile>();

        // u2 has no mobile, so the third value shows the not-set text and its label has no confirm
        // link, while the unconfirmed email still has one.
        Assert.Equal("Mobile Not Set", cut.FindAll(".profile-item-value")[2].TextContent);
        Assert.Empty(cut.FindAll(".profile-item-label")[2].QuerySelectorAll("span"));
        Assert.NotNull(cut.FindAll(".profile-item-label")[1].QuerySelector(".cursor-pointer"));
    }

    [Fact]
    public void Two_factor_toggle_flips_the_state_and_warns_while_no_contact_is_confirmed()
    {
        var store = TestData.Store();
        using var context = new ModuleContext(store, userId: "u2");
        var cut = context.Render<UserProfile>();

        Assert.Contains("User Profile Not Enabled Label", cut.Find(".profile-item-status").TextContent);
        cut.Find("button.btn-outline-success").Click();

        Assert.True(store.Users[1].TwoFactorEnabled);
        Assert.Contains("User Profile Enabled Label", cut.Find(".profile-item-status").TextContent);
        // The warning stays because u2 has neither a confirmed email nor a mobile.
        Assert.Contains("User Profile Two Factor Not Applicable Warning", cut.Find(".text-warning").TextContent);
    }

    [Fact]
    public void With_the_settings_off_there_are_no_confirm_links_badges_or_two_factor_card()
    {
        using var context = new ModuleContext(TestData.Store(), new()
        {
            ["Settings:Identity:EnableEmailConfirmation"] = "false",
            ["Settings:Identity:EnableMobileConfirmation"] = "false",
            ["Settings:Identity:EnableTwoFactor"] = "false",
        });

        var cut = context.Render<UserProfile>();

        // With both confirmations off, labels carry no confirm link or badge spans, yet the
        // password card remains.
        Assert.Empty(cut.FindAll(".profile-item-label span"));
        Assert.DoesNotContain("User Profile Two Factor Label", cut.Markup);
        Assert.Contains("Change Password", cut.Markup);
    }
}
