/*
 * Renders the user panel's subscriptions panel, dashboard page and bots page with bUnit, then
 * checks markup found by CSS class against the test store's figures. Each test builds its own
 * ModuleContext from a fresh TestData.Store() and disposes it at the end, so no state carries over
 * between tests. The chat insights tests act as a user would: they change the bot select and the
 * date inputs, click the search button, then read the chart series or the error text.
 */
using Bunit;
using SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Dashboard.Components;
using SeldeLia.DevKit.Stubs;
using BotsPage = SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Bots.Index;
using DashboardPage = SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Dashboard.Index;

namespace SeldeLia.DevKit.Clients.WebApp.Tests;

public class DashboardTests
{
    [Fact]
    public void Subscriptions_panel_shows_active_subscriptions_with_the_licence_panel_for_global_licences()
    {
        using var context = new ModuleContext(TestData.Store());

        var cut = context.Render<UserSubscriptions>();

        var items = cut.FindAll(".subscription-item");
        // Assert.Equal on two sequences checks both count and order, so an extra active
        // subscription or a swapped order fails here.
        Assert.Equal(["Dynamic Pro", "Global License"], items.Select(i => i.QuerySelector(".subscription-name").TextContent));
        Assert.Contains("$ 19.99", items[0].TextContent);
        Assert.NotNull(items[0].QuerySelector(".subscription-overview-title"));
        Assert.Null(items[0].QuerySelector(".license-title"));
        // TextContent is compared untrimmed, so one detail value of the Global License item must
        // be exactly a dash with a space on each side.
        Assert.Contains(items[1].QuerySelectorAll(".detail-value"), value => value.TextContent == " - ");
        // The second item carries the licence figures: 12 applications, a usages link to licence
        // l1 and the active expiration state, read as the resource key's wording.
        Assert.Equal("12", items[1].QuerySelector(".applications-amount").TextContent);
        Assert.Equal("/license/details/l1/usages", items[1].QuerySelector(".usage-count-link").GetAttribute("href"));
        Assert.Contains("License Expiration State Active", items[1].QuerySelector(".license-alert").TextContent);
    }

    [Fact]
    public void Subscriptions_panel_for_a_user_without_subscriptions_offers_the_plans()
    {
        // Only the test data's users are copied into the new store and every other property keeps
        // its default, so the signed-in user exists but has nothing to list, and the panel shows
        // the plan-browsing link.
        using var context = new ModuleContext(new DevKitStore { Users = TestData.Store().Users });

        var cut = context.Render<UserSubscriptions>();

        Assert.Equal("/plans/order", cut.Find(".no-subscription-section .browse-plans-link").GetAttribute("href"));
    }

    [Fact]
    public void Chat_insights_show_the_last_30_days_and_redraw_for_the_chosen_bot_and_range()
    {
        using var context = new ModuleContext(TestData.Store());
        var cut = context.Render<DashboardPage>();

        var series = cut.FindAll(".apex-series");
        Assert.Equal(["Chats", "Messages"], series.Select(s => s.QuerySelector("h6").TextContent));
        Assert.Equal(30, series[0].QuerySelectorAll("li").Length);
        Assert.Equal($"{DateTime.Today:yyyy-MM-dd} → 2", series[0].QuerySelectorAll("li").Last().TextContent);
        Assert.Equal($"{DateTime.Today:yyyy-MM-dd} → 10", series[1].QuerySelectorAll("li").Last().TextContent);
        Assert.Equal(["", "b1", "b2", "b3"], cut.FindAll("#chatbotSelect option").Select(o => o.GetAttribute("value")));

        cut.Find("#chatbotSelect").Change("b2");
        cut.Find("#fromDate").Change(DateTime.Today.AddDays(-3).ToString("yyyy-MM-dd"));
        cut.Find("#toDate").Change(DateTime.Today.ToString("yyyy-MM-dd"));
        cut.Find("button.btn-search").Click();

        var points = cut.FindAll(".apex-series")[1].QuerySelectorAll("li").Select(li => li.TextContent);
        // Three days ago through today gives four days and so four points, and index i maps to
        // today plus i minus 3. The messages series for b2 therefore reads 0 three days ago, 3 two
        // days ago and 0 on the last two days.
        Assert.Equal(new[] { 0, 3, 0, 0 }.Select((v, i) => $"{DateTime.Today.AddDays(i - 3):yyyy-MM-dd} → {v}"), points);
    }

    [Fact]
    public void Chat_insights_show_a_failed_search_as_an_error_toast()
    {
        using var context = new ModuleContext(TestData.Store());
        var cut = context.RenderInShell<DashboardPage>();

        cut.Find("#fromDate").Change(DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"));
        cut.Find("button.btn-search").Click();

        // WaitForAssertion retries the check as the markup changes until it passes or times out,
        // so the message is still found if it renders after the click returns.
        cut.WaitForAssertion(() => Assert.Contains("The start date is after the end date.", cut.Markup));
    }

    [Fact]
    public void Bots_page_shows_a_card_per_bot_of_the_user_with_its_figures()
    {
        using var context = new ModuleContext(TestData.Store());

        var cards = context.Render<BotsPage>().FindAll(".bot-card");

        Assert.Equal(["Support Assistant", "FAQ Bot"], cards.Select(c => c.QuerySelector(".bot-name").TextContent));
        // Stat values are compared in order. The first bot's third value is 125.50 and its card
        // has the outline link to /plans/order. The second bot shows Free there and has no such
        // link.
        Assert.Equal(["2", "10", "125.50"], cards[0].QuerySelectorAll(".stat-value").Select(v => v.TextContent));
        Assert.Equal("/plans/order", cards[0].QuerySelector("a.btn-outline-primary").GetAttribute("href"));
        Assert.Equal(["2", "12", "Free"], cards[1].QuerySelectorAll(".stat-value").Select(v => v.TextContent));
        Assert.Null(cards[1].QuerySelector("a.btn-outline-primary"));
        Assert.Equal(["/ai/bot/b1/chat", "/ai/bot/b2/chat"], cards.Select(c => c.QuerySelector("a.btn-primary").GetAttribute("href")));
    }
}
