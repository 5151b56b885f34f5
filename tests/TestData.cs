/*
 * Builds the in-memory DevKitStore that the web app tests render against. Every call returns a new
 * store, so tests that change users, subscriptions or orders do not affect each other. Most times
 * are set relative to DateTime.Now or DateTime.Today, so remaining days and ordering stay the same
 * whenever the tests run. The profile times of u1 are fixed.
 */
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Licensing.Domain;
using SeldeLia.DevKit.Payment.Domain;
using SeldeLia.DevKit.Stubs;
using SeldeLia.DevKit.Subscription.Domain;

namespace SeldeLia.DevKit.Clients.WebApp.Tests;

/// <summary>A small store: user u1 with data of every kind, user u2 with one item of each to stay hidden.</summary>
public static class TestData
{
    /// <summary>
    /// u1 owns subscriptions s1 to s4, licences l1 and l2, twelve usages of l1, twelve orders and
    /// two bots, while u2 owns one of each kind and u3 has nothing. Order i costs 10 × i and was
    /// created i days ago at noon, so ORD-01 is newest. Orders 1 to 3 belong to s2 and the rest to
    /// s1, and type and status cycle through i % 3, so orders 2, 5, 8 and 11 share a status. Usage
    /// i of l1 has environment i % 3 and IP 10.0.0.i. Of u1's chats, two with b1 are today, and
    /// those with b2 are two and forty days old.
    /// </summary>
    public static DevKitStore Store() => new()
    {
        Users =
        [
            new() { Id = "u1", Name = "Ada Lovelace", Email = "ada@example.com", Mobile = "+1 555 0100", Password = "Passw0rd!", EmailConfirmed = true, CreationTime = new DateTime(2025, 1, 2, 10, 0, 0), LastLoginTime = new DateTime(2026, 12, 1, 9, 30, 0) },
            new() { Id = "u2", Name = "Bob Newman", Email = "bob@example.com", Password = "Secret99", CreationTime = new DateTime(2025, 3, 4) }
        ],
        Subscriptions =
        [
            new() { Id = "s1", UserId = "u1", PlanId = "p1", PlanDisplayName = "Dynamic Pro", PlanCategorySystemName = "bots", PlanType = PlanType.Dynamic, BillingCycle = BillingCycle.Monthly, State = SubscriptionState.INITIALIZATION, AutoRenewalEnabled = true, RenewalPrice = 19.99m, RenewalIsAllowed = true, StartTime = DateTime.Now.AddDays(-20), EndTime = DateTime.Now.AddDays(10), Attributes = { ["Credits"] = "1500" } },
            new() { Id = "s2", UserId = "u1", PlanId = "p2", PlanDisplayName = "Global License", PlanType = PlanType.GlobalLicense, BillingCycle = BillingCycle.Lifetime, State = SubscriptionState.INITIALIZATION, StartTime = DateTime.Now.AddDays(-100) },
            new() { Id = "s3", UserId = "u1", PlanId = "p3", PlanDisplayName = "Self Hosted Basic", PlanType = PlanType.SelfHosted, BillingCycle = BillingCycle.Monthly, State = SubscriptionState.Inactive, RenewalPrice = 9.5m, StartTime = DateTime.Now.AddDays(-15), EndTime = DateTime.Now.AddDays(15) },
            new() { Id = "s4", UserId = "u1", PlanId = "p4", PlanDisplayName = "Resilient Team", PlanType = PlanType.Resilient, BillingCycle = BillingCycle.Yearly, Status = SubscriptionStatus.Cancelled, State = SubscriptionState.INITIALIZATION, RenewalPrice = 199m, StartTime = DateTime.Now.AddDays(-30), EndTime = DateTime.Now.AddDays(335) },
            new() { Id = "s9", UserId = "u2", PlanId = "p9", PlanDisplayName = "Bob's Plan", PlanType = PlanType.Dynamic, BillingCycle = BillingCycle.Monthly, State = SubscriptionState.INITIALIZATION, StartTime = DateTime.Now.AddDays(-1), EndTime = DateTime.Now.AddDays(29) }
        ],
        Licenses =
        [
            new() { Id = "l1", UserId = "u1", SubscriptionId = "s2", PlanDisplayName = "Global License", Email = "ada@example.com", Content = "LIC-ONE", CreationTime = DateTime.Now.AddDays(-100), ExpirationWarningThresholdDays = 30 },
            new() { Id = "l2", UserId = "u1", SubscriptionId = "s1", PlanDisplayName = "Yearly License", Email = "ada@example.com", Content = "LIC-TWO", CreationTime = DateTime.Now.AddDays(-300), ExpireDateTime = DateTime.Now.AddDays(10), ExpirationWarningThresholdDays = 30 },
            new() { Id = "l9", UserId = "u2", SubscriptionId = "s9", PlanDisplayName = "Bob's License", Email = "bob@example.com", Content = "LIC-BOB", CreationTime = DateTime.Now.AddDays(-1) }
        ],
        Usages = Enumerable.Range(1, 12).Select(i => new UsageRecord
        {
            LicenseId = "l1", CreationTime = DateTime.Now.AddDays(-i), Environment = (LicenseEnvironment)(i % 3), Ip = $"10.0.0.{i}"
        }).Append(new() { LicenseId = "l9", CreationTime = DateTime.Now, Ip = "10.9.9.9" }).ToList(),
        Orders = Enumerable.Range(1, 12).Select(i => new OrderRecord
        {
            Id = $"ORD-{i:00}", UserId = "u1", SubscriptionId = i <= 3 ? "s2" : "s1", PlanDisplayName = i <= 3 ? "Global License" : "Dynamic Pro",
            OrderType = (OrderType)(i % 3), Status = (PaymentStatus)(i % 3), PaymentGateway = PaymentGateway.IranKish,
            TotalAmount = 10m * i, CreationTime = DateTime.Today.AddDays(-i).AddHours(12)
        }).Append(new() { Id = "ORD-99", UserId = "u2", SubscriptionId = "s9", PlanDisplayName = "Bob's Plan", CreationTime = DateTime.Today }).ToList(),
        Bots = [new() { Id = "b1", DisplayName = "Support Assistant", RequiresCredit = true }, new() { Id = "b2", DisplayName = "FAQ Bot" }, new() { Id = "b3", DisplayName = "Sales Bot" }],
        UserBots = [new() { UserId = "u1", BotId = "b1", Credits = 125.5m }, new() { UserId = "u1", BotId = "b2" }, new() { UserId = "u2", BotId = "b3" }],
        Chats =
        [
            new() { UserId = "u1", BotId = "b1", CreationTime = DateTime.Today.AddHours(9), MessagesCount = 4 },
            new() { UserId = "u1", BotId = "b1", CreationTime = DateTime.Today.AddHours(18), MessagesCount = 6 },
            new() { UserId = "u1", BotId = "b2", CreationTime = DateTime.Today.AddDays(-2).AddHours(1), MessagesCount = 3 },
            new() { UserId = "u1", BotId = "b2", CreationTime = DateTime.Today.AddDays(-40), MessagesCount = 9 },
            new() { UserId = "u2", BotId = "b3", CreationTime = DateTime.Today.AddHours(8), MessagesCount = 7 }
        ]
    };
}
