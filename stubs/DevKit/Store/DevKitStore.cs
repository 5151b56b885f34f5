// Stand-in store for the framework's database: the records every stand-in service works on, loaded
// once from the JSON file named by "DevKit:DataFile". Writes change it for as long as the host runs.
using System.Text.Json;
using System.Text.Json.Serialization;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Licensing.Domain;
using SeldeLia.DevKit.Payment.Domain;
using SeldeLia.DevKit.Subscription.Domain;

namespace SeldeLia.DevKit.Stubs;

public class DevKitStore
{
    public List<UserRecord> Users { get; set; } = [];
    public List<SubscriptionRecord> Subscriptions { get; set; } = [];
    public List<LicenseRecord> Licenses { get; set; } = [];
    public List<UsageRecord> Usages { get; set; } = [];
    public List<OrderRecord> Orders { get; set; } = [];
    public List<BotRecord> Bots { get; set; } = [];
    public List<UserBotRecord> UserBots { get; set; } = [];
    public List<ChatRecord> Chats { get; set; } = [];

    /// <summary>Serialises writes; reads take a snapshot under it too.</summary>
    [JsonIgnore]
    public object Sync { get; } = new();

    public static DevKitStore Load(string path)
    {
        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, Converters = { new JsonStringEnumConverter(), new RelativeDateConverter() } };
        return JsonSerializer.Deserialize<DevKitStore>(File.ReadAllText(path), options) ?? new();
    }

    /// <summary>Reads a date either as a date string or as a number of days from now (negative: past).</summary>
    private class RelativeDateConverter : JsonConverter<DateTime>
    {
        public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            => reader.TokenType == JsonTokenType.Number ? DateTime.Now.AddDays(reader.GetDouble()) : reader.GetDateTime();

        public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
            => writer.WriteStringValue(value);
    }
}

public class UserRecord
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string Email { get; set; }
    public string Mobile { get; set; }
    public string Password { get; set; }
    public bool EmailConfirmed { get; set; }
    public bool MobileConfirmed { get; set; }
    public bool TwoFactorEnabled { get; set; }
    public DateTime CreationTime { get; set; }
    public DateTime? LastLoginTime { get; set; }
}

public class SubscriptionRecord
{
    public string Id { get; set; }
    public string UserId { get; set; }
    public string PlanId { get; set; }
    public string PlanDisplayName { get; set; }
    public string PlanDescription { get; set; }
    public string PlanCategorySystemName { get; set; }
    public PlanType PlanType { get; set; }
    public BillingCycle BillingCycle { get; set; }
    public SubscriptionStatus Status { get; set; }
    public SubscriptionState State { get; set; }
    public bool AutoRenewalEnabled { get; set; }
    public decimal RenewalPrice { get; set; }
    public bool RenewalIsAllowed { get; set; }
    public DateTime StartTime { get; set; }
    /// <summary>Null for an unlimited end time.</summary>
    public DateTime? EndTime { get; set; }
    public Dictionary<string, object> Attributes { get; set; } = [];
}

public class LicenseRecord
{
    public string Id { get; set; }
    public string UserId { get; set; }
    public string SubscriptionId { get; set; }
    public string PlanDisplayName { get; set; }
    public string Email { get; set; }
    public string Content { get; set; }
    public DateTime CreationTime { get; set; }
    /// <summary>Null for a licence that never expires.</summary>
    public DateTime? ExpireDateTime { get; set; }
    public int ExpirationWarningThresholdDays { get; set; }
}

public class UsageRecord
{
    public string LicenseId { get; set; }
    public DateTime CreationTime { get; set; }
    public LicenseEnvironment Environment { get; set; }
    public string Ip { get; set; }
}

public class OrderRecord
{
    public string Id { get; set; }
    public string UserId { get; set; }
    public string SubscriptionId { get; set; }
    public string PlanDisplayName { get; set; }
    public OrderType OrderType { get; set; }
    public PaymentStatus Status { get; set; }
    public PaymentGateway PaymentGateway { get; set; }
    public decimal TotalAmount { get; set; }
    public DateTime CreationTime { get; set; }
}

public class BotRecord
{
    public string Id { get; set; }
    public string DisplayName { get; set; }
    public bool RequiresCredit { get; set; }
}

/// <summary>A bot the user has taken up, with the user's credit balance for it.</summary>
public class UserBotRecord
{
    public string UserId { get; set; }
    public string BotId { get; set; }
    public decimal Credits { get; set; }
}

public class ChatRecord
{
    public string UserId { get; set; }
    public string BotId { get; set; }
    public DateTime CreationTime { get; set; }
    public int MessagesCount { get; set; }
}
