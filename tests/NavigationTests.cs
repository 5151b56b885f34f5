/*
 * Renders the user-panel menus, the language picker and the orders page with bUnit against a fresh
 * TestData store. The tests then check links, active classes and table cells. Each test builds its
 * own ModuleContext, so navigation, replaced settings and store changes stay local to it.
 */
using Bunit;
using Bunit.TestDoubles;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Shared;
using SeldeLia.DevKit.Payment.Domain;
using SeldeLia.DevKit.Web.Localization;
using OrdersPage = SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Orders.Index;

namespace SeldeLia.DevKit.Clients.WebApp.Tests;

public class NavigationTests
{
    [Fact]
    public void Side_menu_links_every_page_and_marks_the_current_one()
    {
        using var context = new ModuleContext(TestData.Store());
        context.Services.GetRequiredService<NavigationManager>().NavigateTo("/user/orders/s1");

        var cut = context.Render<MainNavMenu>();

        Assert.Equal(["/dashboard", "/user/subscriptions", "/user/licenses", "/user/bots", "/user/orders", "/user/profile", "/", "/logout"],
            cut.FindAll("a").Select(a => a.GetAttribute("href")));
        // Only the orders link is active for /user/orders/s1, so a deeper path counts for that
        // link, while "/" does not match it as a prefix.
        Assert.Equal(["/user/orders"], cut.FindAll("a.active").Select(a => a.GetAttribute("href")));

        // The menu rendered earlier is checked again after navigating, so it must follow location
        // changes without a fresh render; the dashboard link is not active for /dashboard/more.
        context.Services.GetRequiredService<NavigationManager>().NavigateTo("/dashboard/more");
        Assert.Empty(cut.FindAll("a.active"));
    }

    [Fact]
    public void Top_menu_shows_the_signed_in_email_with_profile_and_logout_links()
    {
        using var context = new ModuleContext(TestData.Store());

        var cut = context.Render<TopMenu>();

        Assert.Equal("ada@example.com", cut.Find(".user-dropdown-name").TextContent);
        Assert.Equal(["/user/profile", "/logout"], cut.FindAll("a").Select(a => a.GetAttribute("href")));
    }

    [Fact]
    public void Language_picker_lists_the_languages_and_switches_through_the_culture_page_back_to_this_page()
    {
        using var context = new ModuleContext(TestData.Store());
        var navigation = context.Services.GetRequiredService<BunitNavigationManager>();
        navigation.NavigateTo("/user/bots");

        var cut = context.Render<CustomSelectLanguage>();
        Assert.Equal("EN", cut.Find(".language-code").TextContent);
        Assert.Equal(["English", "Français"], cut.FindAll(".language-text").Select(l => l.TextContent));

        cut.FindAll(".language-item")[1].Click();

        // The culture page receives the chosen culture and the URL-encoded path of the current
        // page as the place to return to.
        Assert.Equal("http://localhost/culture/set?culture=fr-FR&redirectUri=%2Fuser%2Fbots", navigation.Uri);
        // bUnit keeps the newest navigation first in History, so this checks that the culture
        // switch forces a full page load.
        Assert.True(navigation.History.First().Options.ForceLoad);
    }

    [Fact]
    public void Language_picker_with_one_language_renders_nothing()
    {
        using var context = new ModuleContext(TestData.Store());
        // This settings object is registered after the context is built and has a single language.
        // It replaces the default, because the last registration wins when one service is
        // resolved.
        context.Services.AddSingleton(new LocalizationSettings(new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string> { ["Localization:Languages:0:Code"] = "en-US" }).Build()));

        Assert.Empty(context.Render<CustomSelectLanguage>().Markup);
    }

    [Fact]
    public void Orders_page_lists_the_orders_paged_and_the_search_narrows_them_back_on_page_one()
    {
        using var context = new ModuleContext(TestData.Store());
        var cut = context.Render<OrdersPage>();

        // Reads the seventh cell of each body row, the order amount; amounts identify orders
        // because order i costs 10 × i.
        string Ids() => string.Join(" ", cut.FindAll("tbody tr").Select(r => r.QuerySelectorAll("td")[6].TextContent));
        var first = cut.FindAll("tbody tr")[0].QuerySelectorAll("td").Select(td => td.TextContent.Trim()).ToList();
        Assert.Equal(["1", "Global License", "Renew", "Completed", "Iran Kish", "$10.00"], first.Where((_, i) => i != 1));
        Assert.Contains("status-success", cut.FindAll("tbody tr")[0].QuerySelectorAll("td")[4].InnerHtml);
        // Order i was created i days ago, so newest first puts orders 1 to 10, at $10 to $100, on
        // the first page.
        Assert.Equal("$10.00 $20.00 $30.00 $40.00 $50.00 $60.00 $70.00 $80.00 $90.00 $100.00", Ids());

        cut.FindAll("nav.pagination button")[1].Click();
        Assert.Equal("$110.00 $120.00", Ids());

        // Orders with i % 3 == 2 are the refunded ones here: 2, 5, 8 and 11, hence $20, $50, $80
        // and $110.
        cut.FindAll("select")[0].Change(nameof(PaymentStatus.REFUNDED));
        cut.Find("form").Submit();
        Assert.Equal("$20.00 $50.00 $80.00 $110.00", Ids());
        Assert.Equal("1", cut.Find(".row-badge").TextContent);

        // The search applies together with the refunded filter still chosen. Of orders 2, 5, 8 and
        // 11, only order 2 (i ≤ 3) has the Global License plan, matched despite the lowercase
        // text.
        cut.Find("input.form-control").Change("global");
        cut.Find("form").Submit();
        Assert.Equal("$20.00", Ids());

        cut.Find("input.form-control").Change("nothing like it");
        cut.Find("form").Submit();
        Assert.Equal("No Items Found", cut.Find("tbody td").TextContent);
    }

    [Fact]
    public void Orders_page_of_a_subscription_shows_only_its_orders()
    {
        using var context = new ModuleContext(TestData.Store());

        var cut = context.Render<OrdersPage>(parameters => parameters.Add(p => p.SubscriptionId, "s2"));

        Assert.Equal(["Global License"], cut.FindAll("tbody tr").Select(r => r.QuerySelectorAll("td")[2].TextContent).Distinct());
        Assert.Equal(3, cut.FindAll("tbody tr").Count);
    }
}
