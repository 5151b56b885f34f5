// Stand-in for the framework's SeldeLia.DevKit.Identity package and for the sign-in service: the
// user's profile data and its changes, and a plain e-mail/password sign-in, on the in-memory store.
using System.Security.Claims;
using Microsoft.AspNetCore.Antiforgery;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Identity.Dtos;
using SeldeLia.DevKit.Identity.Services;
using SeldeLia.DevKit.Stubs;

namespace SeldeLia.DevKit.Identity.Dtos
{
    public class GetUserDto
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public TimestampDto CreationTime { get; set; } = new();
        public UserAccountDto Account { get; set; } = new();
    }

    public class UserAccountDto
    {
        public bool EmailConfirmed { get; set; }
        public bool MobileConfirmed { get; set; }
        public bool TwoFactorEnabled { get; set; }
        public TimestampDto LastLoginTime { get; set; }
    }
}

namespace SeldeLia.DevKit.Identity.Services
{
    /// <summary>The signed-in user's account.</summary>
    public class UserService(DevKitStore store, ICurrentUser currentUser, ILogger<UserService> logger)
    {
        public Task<Result<GetUserDto>> GetUser() => Change(_ => null);

        public Task<Result<GetUserDto>> ChangeName(string name) => Change(u =>
        {
            if (string.IsNullOrWhiteSpace(name))
                return "Enter a name.";
            u.Name = name.Trim();
            return null;
        });

        /// <summary>A new e-mail address is unconfirmed until it is confirmed again.</summary>
        public Task<Result<GetUserDto>> ChangeEmail(string email) => Change(u =>
        {
            email = email?.Trim();
            if (string.IsNullOrEmpty(email) || !email.Contains('@'))
                return "Enter a valid e-mail address.";
            if (store.Users.Any(other => other != u && string.Equals(other.Email, email, StringComparison.OrdinalIgnoreCase)))
                return "This e-mail address is already in use.";
            (u.Email, u.EmailConfirmed) = (email, false);
            return null;
        });

        /// <summary>A new mobile number is unconfirmed until it is confirmed again.</summary>
        public Task<Result<GetUserDto>> ChangeMobile(string mobile) => Change(u =>
        {
            if (string.IsNullOrWhiteSpace(mobile))
                return "Enter a mobile number.";
            (u.Mobile, u.MobileConfirmed) = (mobile.Trim(), false);
            return null;
        });

        public Task<Result<GetUserDto>> ChangePassword(string currentPassword, string newPassword) => Change(u =>
        {
            if (u.Password != currentPassword)
                return "The current password is wrong.";
            if (string.IsNullOrEmpty(newPassword) || newPassword.Length < 6)
                return "The new password needs at least 6 characters.";
            u.Password = newPassword;
            return null;
        });

        public Task<Result<GetUserDto>> ToggleTwoFactor() => Change(u =>
        {
            u.TwoFactorEnabled = !u.TwoFactorEnabled;
            return null;
        });

        /// <summary>Makes a code for the user's own e-mail or mobile and writes it to the log in place of mail or SMS.</summary>
        public Task<Result<GetUserDto>> SendConfirmationCode(string target) => Change(u =>
        {
            if (string.IsNullOrWhiteSpace(target) || (target != u.Email && target != u.Mobile))
                return "This is not your e-mail address or mobile number.";
            logger.LogInformation("Confirmation code for {Target}: {Code}", target, Random.Shared.Next(100000, 1000000));
            return null;
        });

        /// <summary>The user with this e-mail and password, with the sign-in time recorded; null when they do not match.</summary>
        public UserRecord SignIn(string email, string password)
        {
            lock (store.Sync)
            {
                var user = store.Users.FirstOrDefault(u => string.Equals(u.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase) && u.Password == password);
                if (user != null)
                    user.LastLoginTime = DateTime.Now;
                return user;
            }
        }

        private Task<Result<GetUserDto>> Change(Func<UserRecord, string> change)
        {
            lock (store.Sync)
            {
                var user = store.Users.FirstOrDefault(u => u.Id == currentUser.GetUserId());
                var error = user == null ? "User not found." : change(user);
                return Task.FromResult(error == null
                    ? Result.Success(new GetUserDto
                    {
                        Name = user.Name,
                        Email = user.Email,
                        Mobile = user.Mobile,
                        CreationTime = new(user.CreationTime),
                        Account = new()
                        {
                            EmailConfirmed = user.EmailConfirmed,
                            MobileConfirmed = user.MobileConfirmed,
                            TwoFactorEnabled = user.TwoFactorEnabled,
                            LastLoginTime = user.LastLoginTime == null ? null : new(user.LastLoginTime.Value)
                        }
                    })
                    : Result.Failure<GetUserDto>(error));
            }
        }
    }
}

namespace SeldeLia.DevKit.Identity.UI
{
    public static class IdentityUIModule
    {
        public static void AddIdentityUIModule(this WebApplicationBuilder builder)
            => builder.Services.AddScoped<UserService>();

        /// <summary>The sign-in stand-in: a plain form at /login, and /logout.</summary>
        public static void UseIdentityUIModule(this WebApplication app)
        {
            app.MapGet("/login", (HttpContext context, IAntiforgery antiforgery, string returnUrl) =>
                LoginForm(context, antiforgery, returnUrl, null));

            app.MapPost("/login", async (HttpContext context, IAntiforgery antiforgery, UserService userService,
                [FromForm] string email, [FromForm] string password, [FromQuery] string returnUrl) =>
            {
                var user = userService.SignIn(email, password);
                if (user == null)
                    return LoginForm(context, antiforgery, returnUrl, "The e-mail or password is wrong.");

                var identity = new ClaimsIdentity(
                [
                    new Claim(ClaimTypes.NameIdentifier, user.Id),
                    new Claim(ClaimTypes.Email, user.Email),
                    new Claim(ClaimTypes.Name, user.Name ?? user.Email)
                ], CookieAuthenticationDefaults.AuthenticationScheme);
                await context.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme, new ClaimsPrincipal(identity));
                return Results.LocalRedirect(string.IsNullOrEmpty(returnUrl) || !returnUrl.StartsWith('/') || returnUrl.StartsWith("//") ? "/dashboard" : returnUrl);
            });

            app.MapGet("/logout", async (HttpContext context) =>
            {
                await context.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
                return Results.Redirect("/login");
            });
        }

        private static IResult LoginForm(HttpContext context, IAntiforgery antiforgery, string returnUrl, string error)
        {
            var tokens = antiforgery.GetAndStoreTokens(context);
            string Encode(string text) => System.Net.WebUtility.HtmlEncode(text ?? "");
            return Results.Content($"""
                <!DOCTYPE html>
                <html><head><meta charset="utf-8" /><title>Sign in</title></head>
                <body>
                <h1>Sign in</h1>
                <p class="text-danger">{Encode(error)}</p>
                <form method="post" action="/login?returnUrl={Uri.EscapeDataString(returnUrl ?? "")}">
                <input type="hidden" name="{tokens.FormFieldName}" value="{tokens.RequestToken}" />
                <p><label>E-mail <input name="email" type="email" required /></label></p>
                <p><label>Password <input name="password" type="password" required /></label></p>
                <button type="submit">Sign in</button>
                </form>
                </body></html>
                """, "text/html");
        }
    }
}
