// Stand-in for the framework's SeldeLia.DevKit.Identity.UI profile page, which the module replaces.
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using SeldeLia.DevKit.Identity.Dtos;
using SeldeLia.DevKit.Identity.Services;
using SeldeLia.DevKit.Web.Blazor.Server.Extensions;

namespace SeldeLia.DevKit.Identity.UI.Pages.Users;

[Authorize]
[Route("/user/profile")]
public class Profile : ComponentBase
{
    [Inject] private UserService UserService { get; set; }
    [Inject] private IToastService ToastService { get; set; }

    /// <summary>An empty user until the signed-in user has loaded.</summary>
    protected GetUserDto User { get; set; } = new();

    protected override Task OnInitializedAsync() => Apply(UserService.GetUser());

    protected virtual async Task SendConfirmationCode(string target)
    {
        var result = await UserService.SendConfirmationCode(target);
        if (result.IsSuccess)
            ToastService.ShowSuccess($"A confirmation code was sent to {target}.");
        else
            result.ShowErrorToast(ToastService);
    }

    protected virtual Task ToggleTwoFactor() => Apply(UserService.ToggleTwoFactor());

    private async Task Apply(Task<Core.Helpers.Result<GetUserDto>> call)
    {
        var result = await call;
        if (result.IsSuccess)
            User = result.Value;
        else
            result.ShowErrorToast(ToastService);
    }
}
