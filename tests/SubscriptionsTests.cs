/*
 * Renders the subscriptions list and the subscription details page with bUnit over a fresh
 * TestData store, for user u1 unless another user is given. The list tests read table cells in
 * store order. The details tests click action buttons, confirm or dismiss the confirmation dialog,
 * then check both the markup and the changed store record.
 */
using Bunit;
using SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Subscriptions.Components;
using SeldeLia.DevKit.Subscription.Domain;
using DetailsPage = SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Subscriptions.Details;
using SubscriptionsPage = SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Subscriptions.Index;

namespace SeldeLia.DevKit.Clients.WebApp.Tests;

public class SubscriptionsTests
{
    [Fact]
    public void Subscriptions_page_lists_every_subscription_of_the_user_in_the_module_table()
    {
        using var context = new ModuleContext(TestData.Store());

        var cut = context.Render<SubscriptionsPage>();

        // FindComponent throws when the component is absent, so this asserts that the page hosts
        // the Subscriptions table.
        cut.FindComponent<Subscriptions>();
        var rows = cut.FindAll("tbody tr").Select(r => r.QuerySelectorAll("td").Select(td => td.TextContent.Trim()).ToList()).ToList();
        // s9 of u2 is left out, while the cancelled s4 is still listed.
        Assert.Equal(["Dynamic Pro", "Global License", "Self Hosted Basic", "Resilient Team"], rows.Select(r => r[1]));
        Assert.Equal(["Monthly", "$19.99", "Active", ""], rows[0][2..6]);
        // s2 has no renewal price, shown as "-", and no end time, shown as the unlimited text.
        Assert.Equal(["Lifetime", "-", "Active", "-", "SubscriptionEndTime Unlimited"], rows[1][2..7]);
        Assert.Equal("Inactive", rows[2][4]);
        Assert.Equal("/subscription/details/s3", cut.FindAll("tbody tr")[2].QuerySelector("a").GetAttribute("href"));
        Assert.Empty(cut.FindAll(".no-subscription-section"));
    }

    [Fact]
    public void Subscriptions_page_for_a_user_without_subscriptions_shows_the_empty_state()
    {
        // The store holds no records for u3.
        using var context = new ModuleContext(TestData.Store(), userId: "u3");

        var cut = context.Render<SubscriptionsPage>();

        Assert.Empty(cut.FindAll("tbody tr"));
        Assert.Contains("No Active Subscriptions", cut.Find(".no-subscription-section").TextContent);

        // Rendered on its own without parameters, the table also falls back to the empty state.
        var withoutModel = context.Render<Subscriptions>();
        Assert.Contains("No Active Subscriptions", withoutModel.Find(".no-subscription-section").TextContent);
    }

    [Fact]
    public void Details_toggle_renewal_and_cancel_after_confirming_and_not_after_dismissing()
    {
        var store = TestData.Store();
        using var context = new ModuleContext(store);
        var cut = context.RenderInShell<DetailsPage>(("SubscriptionId", "s1"));

        // The Credits attribute "1500" of s1 is shown with a thousands separator.
        Assert.Equal("1,500", cut.FindAll(".detail-highlight")[1].TextContent);
        Assert.Equal("/user/orders/s1", cut.Find("a.detail-link").GetAttribute("href"));
        Assert.Equal("/license/details/l2", cut.Find("a.action-warning[href^='/license']").GetAttribute("href"));

        // The first danger button toggles auto-renewal, which starts enabled for s1.
        cut.Find("button.action-danger").Click();
        Assert.Equal("Disabled", cut.Find(".detail-disabled").TextContent);
        Assert.False(store.Subscriptions[0].AutoRenewalEnabled);

        cut.FindAll("button.action-danger").Last().Click();
        Assert.Equal("Cancel Confirmation", cut.Find(".confirm-message").TextContent);
        // Dismissing closes the dialog and leaves the status unchanged.
        cut.Find(".confirm-cancel").Click();
        Assert.Empty(cut.FindAll(".confirm-message"));
        Assert.Equal(SubscriptionStatus.Active, store.Subscriptions[0].Status);

        cut.FindAll("button.action-danger").Last().Click();
        cut.Find(".confirm-ok").Click();
        Assert.Equal(SubscriptionStatus.Cancelled, store.Subscriptions[0].Status);
        // Once the subscription is cancelled, the action cards and the upgrade offer are gone.
        Assert.Empty(cut.FindAll("button.action-card"));
        Assert.DoesNotContain("Upgrade To Better Plan", cut.Markup);
    }

    [Fact]
    public void Details_activate_an_inactive_subscription_after_confirming()
    {
        var store = TestData.Store();
        using var context = new ModuleContext(store);
        var cut = context.RenderInShell<DetailsPage>(("SubscriptionId", "s3"));

        // s3 is Inactive, and the last success button asks to activate it.
        cut.Find("button.action-success:last-child").Click();
        cut.Find(".confirm-ok").Click();

        // Activating moves the state to INITIALIZATION, which the page shows as Active.
        Assert.Equal(SubscriptionState.INITIALIZATION, store.Subscriptions[2].State);
        Assert.Equal("Active", cut.Find(".detail-item .status-success").TextContent);
        Assert.DoesNotContain("Activate Your Subscription", cut.Markup);
    }

    [Fact]
    public void Details_of_another_user_subscription_stay_in_the_loading_state()
    {
        using var context = new ModuleContext(TestData.Store());

        var cut = context.Render<DetailsPage>(parameters => parameters.Add(p => p.SubscriptionId, "s9"));

        // s9 belongs to u2, so for u1 the page stays on its loading text.
        Assert.Contains("Loading", cut.Markup);
        Assert.DoesNotContain("Bob's Plan", cut.Markup);
    }
}
