// Stand-in for the framework's SeldeLia.DevKit.Application package: the signed-in user and handler registration.
using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;

namespace SeldeLia.DevKit.Application.Srvices
{
    public interface ICurrentUser
    {
        string GetUserId();
        string GetEmail();
    }

    /// <summary>Reads the signed-in principal from the authentication state of the circuit or request.</summary>
    public class CurrentUser(AuthenticationStateProvider authenticationStateProvider) : ICurrentUser
    {
        public string GetUserId() => Principal.FindFirst(ClaimTypes.NameIdentifier)?.Value;

        public string GetEmail() => Principal.FindFirst(ClaimTypes.Email)?.Value;

        private ClaimsPrincipal Principal =>
            authenticationStateProvider.GetAuthenticationStateAsync().GetAwaiter().GetResult().User;
    }
}

namespace SeldeLia.DevKit.Application.Extensions
{
    public static class HandlerExtensions
    {
        /// <summary>Plain stand-in: this part of the program has no handlers to register.</summary>
        public static IServiceCollection RegisterHandlers(this IServiceCollection services, Type assemblyContaining) => services;
    }
}
