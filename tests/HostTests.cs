/*
 * Starts the module as a host would, on loopback port 0, with a temporary JSON copy of the test
 * store as its data file, and drives it over HTTP. xUnit calls InitializeAsync before each test
 * and DisposeAsync after it, so every test gets its own server and file. The clients keep cookies
 * but follow no redirects, so the sign-in cookie carries across requests and each test reads the
 * Location headers itself.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;

namespace SeldeLia.DevKit.Clients.WebApp.Tests;

/// <summary>The module as a host starts it, on a free loopback port, with the test's own data file.</summary>
public class HostTests : IAsyncLifetime
{
    private WebApplication _app;
    private string _dataFile;
    private Uri _address;

    public async Task InitializeAsync()
    {
        _dataFile = Path.GetTempFileName();
        await File.WriteAllTextAsync(_dataFile, JsonSerializer.Serialize(TestData.Store()));
        // Without ApplicationName the builder takes the entry assembly's name, which under a test
        // runner is the runner's own.
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = ["--urls", "http://127.0.0.1:0", "--DevKit:DataFile", _dataFile],
            ApplicationName = typeof(HostTests).Assembly.GetName().Name
        });
        builder.AddWebAppClientModule(typeof(HostTests));
        _app = builder.Build();
        _app.UseWebAppClientModule();
        await _app.StartAsync();
        // Port 0 lets the system pick a free port, and the bound address with the real port can
        // only be read after StartAsync.
        _address = new(_app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First());
    }

    public async Task DisposeAsync()
    {
        await _app.DisposeAsync();
        File.Delete(_dataFile);
    }

    [Fact]
    public async Task Signing_in_leads_back_to_the_page_and_the_licence_downloads_for_its_owner_only()
    {
        var cookies = new CookieContainer();
        using var owner = new HttpClient(new HttpClientHandler { CookieContainer = cookies, AllowAutoRedirect = false }) { BaseAddress = _address };

        var anonymous = await owner.GetAsync("/dashboard");
        // The cookie scheme answers an anonymous request with a redirect to the login path,
        // carrying the requested page as ReturnUrl.
        Assert.Equal("/login?ReturnUrl=%2Fdashboard", anonymous.Headers.Location?.PathAndQuery);

        await SignInWith(owner, "ada@example.com", "Passw0rd!");
        var dashboard = await owner.GetStringAsync("/dashboard");
        Assert.Contains("ada@example.com", dashboard);
        Assert.Contains("sidebar-nav", dashboard);

        var download = await owner.GetAsync("/license/download/l1");
        Assert.Equal("seldelia.dev.license.lic", download.Content.Headers.ContentDisposition?.FileName);
        Assert.Equal("LIC-ONE", await download.Content.ReadAsStringAsync());

        using var other = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false }) { BaseAddress = _address };
        await SignInWith(other, "bob@example.com", "Secret99");
        // The second user, signed in through a separate cookie container, gets 404 for the first
        // user's licence.
        Assert.Equal(HttpStatusCode.NotFound, (await other.GetAsync("/license/download/l1")).StatusCode);

        await owner.GetAsync("/logout");
        // After logout the same cookie container no longer signs the client in, so the dashboard
        // redirects again.
        Assert.Equal(HttpStatusCode.Redirect, (await owner.GetAsync("/dashboard")).StatusCode);
    }

    private static async Task SignInWith(HttpClient client, string email, string password)
    {
        var form = await client.GetStringAsync("/login?ReturnUrl=%2Fdashboard");
        // The antiforgery token from the form must go back with the post, because UseAntiforgery
        // checks it. If the pattern finds no match, Groups[1].Value is an empty string.
        var token = Regex.Match(form, "name=\"__RequestVerificationToken\" value=\"([^\"]+)\"").Groups[1].Value;
        var response = await client.PostAsync("/login?returnUrl=%2Fdashboard", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["__RequestVerificationToken"] = token, ["email"] = email, ["password"] = password
        }));
        // OriginalString is compared because a relative Location makes PathAndQuery throw.
        Assert.Equal("/dashboard", response.Headers.Location?.OriginalString);
    }
}
