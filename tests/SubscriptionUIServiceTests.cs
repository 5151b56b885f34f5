/*
 * Checks that SubscriptionUIService filters a user's subscriptions and pairs global-licence
 * subscriptions with their licence. It also checks that errors from ISubscriptionService are
 * passed on. The store and services come from ModuleContext, and the second test replaces the
 * subscription service with a stub.
 */
using Microsoft.Extensions.DependencyInjection;
using SeldeLia.DevKit.Clients.WebApp.Services;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Stubs;
using SeldeLia.DevKit.Subscription.Domain;
using SeldeLia.DevKit.Subscription.Dtos;
using SeldeLia.DevKit.Subscription.Services.Subscriptions;

namespace SeldeLia.DevKit.Clients.WebApp.Tests;

public class SubscriptionUIServiceTests
{
    /// <summary>
    /// Builds an active subscription of u1 running from five days ago to 25 days ahead, so only the
    /// overridden type, state or status sets a case apart.
    /// </summary>
    private static SubscriptionRecord Subscription(string id, PlanType planType = PlanType.Dynamic,
        SubscriptionState state = SubscriptionState.INITIALIZATION, SubscriptionStatus status = SubscriptionStatus.Active) => new()
    {
        Id = id, UserId = "u1", PlanDisplayName = id, PlanType = planType, State = state, Status = status,
        StartTime = DateTime.Now.AddDays(-5), EndTime = DateTime.Now.AddDays(25)
    };

    [Fact]
    public async Task Keeps_active_subscriptions_that_are_not_cancelled_and_looks_up_licences_only_for_global_licences()
    {
        var store = new DevKitStore
        {
            Subscriptions =
            [
                Subscription("dynamic"), Subscription("global", PlanType.GlobalLicense), Subscription("no-licence", PlanType.GlobalLicense),
                Subscription("cancelled", status: SubscriptionStatus.Cancelled), Subscription("inactive", state: SubscriptionState.Inactive),
                Subscription("expired", state: SubscriptionState.EXPIRED)
            ],
            Licenses = [new() { Id = "l1", UserId = "u1", SubscriptionId = "global" }, new() { Id = "l2", UserId = "u1", SubscriptionId = "dynamic" }]
        };
        using var context = new ModuleContext(store);

        var result = await context.Services.GetRequiredService<SubscriptionUIService>().GetSubscriptions("u1");

        Assert.True(result.IsSuccess);
        var models = result.Value.ToDictionary(m => m.Subscription.Id);
        // A Cancelled status, an Inactive state or an EXPIRED state each drops a subscription, and
        // the kept ones stay in store order.
        Assert.Equal(["dynamic", "global", "no-licence"], models.Keys);
        Assert.Equal("l1", models["global"].License.Id);
        Assert.Null(models["no-licence"].License);
        // Licence l2 points at the dynamic subscription, yet its model gets a licence object with
        // no Id, since only global-licence plans are looked up.
        Assert.Null(models["dynamic"].License.Id);
    }

    [Fact]
    public async Task A_failed_subscription_lookup_passes_its_errors_on()
    {
        using var context = new ModuleContext(new DevKitStore());
        // Registered after the context is built, this stub replaces the subscription service that
        // SubscriptionUIService resolves.
        context.Services.AddSingleton<ISubscriptionService>(new FailingSubscriptionService());

        var result = await context.Services.GetRequiredService<SubscriptionUIService>().GetSubscriptions("u1");

        Assert.False(result.IsSuccess);
        Assert.Equal(["database offline"], result.Errors);
    }

    /// <summary>
    /// Only GetUserSubscriptions answers, with a failure; every other member throws, so the test
    /// fails if the UI service calls anything else.
    /// </summary>
    private class FailingSubscriptionService : ISubscriptionService
    {
        public Task<Result<IEnumerable<GetSubscriptionDto>>> GetUserSubscriptions(string userId)
            => Task.FromResult(Result.Failure<IEnumerable<GetSubscriptionDto>>("database offline"));
        public Task<Result<GetSubscriptionDto>> GetSubscription(string id) => throw new NotSupportedException();
        public Task<Result<GetSubscriptionDto>> ToggleAutoRenewal(string id) => throw new NotSupportedException();
        public Task<Result<GetSubscriptionDto>> Cancel(string id) => throw new NotSupportedException();
        public Task<Result<GetSubscriptionDto>> SetAsActive(string id) => throw new NotSupportedException();
    }
}
