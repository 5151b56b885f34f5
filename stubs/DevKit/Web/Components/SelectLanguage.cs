// Stand-in for the framework's language picker base: switching loads the culture endpoint in full,
// which stores the choice and comes back to this page.
using Microsoft.AspNetCore.Components;

namespace SeldeLia.DevKit.Web.Blazor.Server.Components;

public class SelectLanguage : ComponentBase
{
    [Inject] private NavigationManager NavigationManager { get; set; }

    protected void RedirectToSetCulturePage(string code)
    {
        var back = "/" + NavigationManager.ToBaseRelativePath(NavigationManager.Uri);
        NavigationManager.NavigateTo($"/culture/set?culture={Uri.EscapeDataString(code)}&redirectUri={Uri.EscapeDataString(back)}", forceLoad: true);
    }
}
