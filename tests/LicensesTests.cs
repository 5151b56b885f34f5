/*
 * Renders the licence list and licence details pages with bUnit against the test store and checks
 * their markup. The details page is driven by its LicenseId and ActiveTabRoute parameters. A test
 * can render it straight onto a tab, render again with another route, or click a tab link. Detail
 * values and table cells are read by position, so their order on the page is part of what is
 * tested.
 */
using Bunit;
using DetailsPage = SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Licenses.Details;
using LicensesPage = SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Licenses.Index;

namespace SeldeLia.DevKit.Clients.WebApp.Tests;

public class LicensesTests
{
    [Fact]
    public void Licence_tab_shows_the_licence_and_the_route_segment_and_tab_links_switch_tabs()
    {
        using var context = new ModuleContext(TestData.Store());

        var cut = context.Render<DetailsPage>(parameters => parameters.Add(p => p.LicenseId, "l2"));

        var values = cut.FindAll(".detail-value").Select(v => v.TextContent).ToList();
        Assert.Equal("Yearly License", values[0]);
        Assert.Equal("License Expiration State Warning", values[1]);
        Assert.Equal("ada@example.com", values[2]);
        Assert.Equal("0 Times", values[5]);
        Assert.Equal("LIC-TWO", cut.Find("#license-content-text").TextContent);
        Assert.Contains("License Expiration State Warning", cut.Find(".license-alert .alert").TextContent);
        Assert.Equal("/license/download/l2", cut.Find("a[download]").GetAttribute("href"));

        // Only ActiveTabRoute is passed here. LicenseId stays l2 because Blazor assigns only the
        // parameters it is given.
        cut.Render(parameters => parameters.Add(p => p.ActiveTabRoute, "instructions"));
        Assert.NotNull(cut.Find(".license-instructions"));
        // Clicking the first tab link switches back to the licence tab without a new route
        // parameter. That link then gets the active class and the licence content shows again.
        cut.FindAll(".nav-link")[0].Click();
        Assert.Equal("nav-link active", cut.FindAll(".nav-link")[0].ClassName);
        Assert.NotNull(cut.Find("#license-content-text"));
    }

    [Fact]
    public void Regenerate_replaces_the_licence_content_in_the_store_and_on_the_page()
    {
        // The store is kept in a variable so the test can check that the regenerate click changed
        // the stored content, not only the page.
        var store = TestData.Store();
        using var context = new ModuleContext(store);
        var cut = context.Render<DetailsPage>(parameters => parameters.Add(p => p.LicenseId, "l1"));

        cut.Find("button.action-danger").Click();

        Assert.NotEqual("LIC-ONE", store.Licenses[0].Content);
        Assert.Equal(store.Licenses[0].Content, cut.Find("#license-content-text").TextContent);
    }

    [Fact]
    public void Usages_tab_lists_numbered_usages_newest_first_a_page_at_a_time_and_the_search_narrows_them()
    {
        using var context = new ModuleContext(TestData.Store());
        var cut = context.Render<DetailsPage>(parameters => parameters.Add(p => p.LicenseId, "l1").Add(p => p.ActiveTabRoute, "usages"));

        // The fourth cell of each body row holds the IP address.
        string Ips() => string.Join(" ", cut.FindAll("tbody tr").Select(r => r.QuerySelectorAll("td")[3].TextContent));
        Assert.Equal("10.0.0.1 10.0.0.2 10.0.0.3 10.0.0.4 10.0.0.5 10.0.0.6 10.0.0.7 10.0.0.8 10.0.0.9 10.0.0.10", Ips());
        Assert.Equal("1", cut.Find("tbody .row-badge").TextContent);
        Assert.Equal("Development", cut.FindAll("tbody .status-badge")[2].TextContent.Trim());

        // The first page holds ten rows, and the pager's second button brings up the remaining two
        // of the twelve usages.
        cut.FindAll("nav.pagination button")[1].Click();
        Assert.Equal("10.0.0.11 10.0.0.12", Ips());

        cut.Find("input.form-control").Change("10.0.0.1");
        cut.Find("form").Submit();
        Assert.Equal("10.0.0.1 10.0.0.10 10.0.0.11 10.0.0.12", Ips());
        Assert.Empty(cut.FindAll("nav.pagination"));

        cut.Find("input.form-control").Change("192.168");
        cut.Find("form").Submit();
        // With no match, the table body holds a single cell with the empty-list text.
        Assert.Equal("No Items Found", cut.Find("tbody td").TextContent);
    }

    [Fact]
    public void Licences_page_lists_the_user_licences_with_state_expiry_and_details_link()
    {
        using var context = new ModuleContext(TestData.Store());

        var rows = context.Render<LicensesPage>().FindAll("tbody tr");

        Assert.Equal(2, rows.Count);
        // The first cell is skipped. The next four are the name, two Unlimited cells and 12.
        Assert.Equal(["Global License", "Unlimited", "Unlimited", "12"], rows[0].QuerySelectorAll("td").Skip(1).Take(4).Select(td => td.TextContent.Trim()));
        Assert.Contains("text-warning", rows[1].QuerySelectorAll("td")[2].InnerHtml);
        // The second licence expires ten days from now, shown in the current culture's short date
        // form "d".
        Assert.Equal(DateTime.Now.AddDays(10).ToString("d"), rows[1].QuerySelectorAll("td")[3].TextContent);
        Assert.Equal("/license/details/l2", rows[1].QuerySelector("a").GetAttribute("href"));
    }

    [Fact]
    public void Licences_page_without_licences_says_no_items_were_found()
    {
        // User u3 owns no licences in the test data.
        using var context = new ModuleContext(TestData.Store(), userId: "u3");

        Assert.Equal("No Items Found", context.Render<LicensesPage>().Find("p.text-muted").TextContent);
    }
}
