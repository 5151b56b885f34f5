// Stand-in for the framework's SeldeLia.DevKit.Subscription package: subscription DTO, states and
// the subscription service, working on the in-memory store.
using System.ComponentModel.DataAnnotations;
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Payment.Domain;
using SeldeLia.DevKit.Stubs;
using SeldeLia.DevKit.Subscription.Domain;
using SeldeLia.DevKit.Subscription.Dtos;

namespace SeldeLia.DevKit.Subscription.Domain
{
    public enum SubscriptionState
    {
        [Display(Name = "Active")] INITIALIZATION,
        [Display(Name = "Near expiry")] NEAR_EXPIRY,
        [Display(Name = "Expired")] EXPIRED,
        [Display(Name = "Extension period")] EXTENTION_PERIOD,
        [Display(Name = "Finished")] FINISHED,
        [Display(Name = "Suspended")] SUSPENDED,
        Inactive
    }

    public enum SubscriptionStatus
    {
        Active,
        Cancelled
    }
}

namespace SeldeLia.DevKit.Subscription.Dtos
{
    public class GetSubscriptionDto
    {
        public string Id { get; set; }
        public string PlanId { get; set; }
        public string PlanDisplayName { get; set; }
        public string PlanDescription { get; set; }
        public string PlanCategorySystemName { get; set; }
        public PlanType PlanType { get; set; }
        public BillingCycle BillingCycle { get; set; }
        public SubscriptionStatus Status { get; set; }
        public SubscriptionState State { get; set; }
        public bool IsActive { get; set; }
        public bool AutoRenewalEnabled { get; set; }
        public decimal RenewalPrice { get; set; }
        public bool RenewalIsAllowed { get; set; }
        public TimestampDto CreationTime { get; set; } = new();
        public TimestampDto StartTime { get; set; } = new();
        public TimestampDto EndTime { get; set; } = new();
        public bool EndTimeIsUnlimited { get; set; }
        public Dictionary<string, object> Attributes { get; set; } = [];
        public int OrdersCount { get; set; }
        public string LicenseId { get; set; }
    }
}

namespace SeldeLia.DevKit.Subscription.Services.Subscriptions
{
    public interface ISubscriptionService
    {
        Task<Result<IEnumerable<GetSubscriptionDto>>> GetUserSubscriptions(string userId);
        Task<Result<GetSubscriptionDto>> GetSubscription(string id);
        Task<Result<GetSubscriptionDto>> ToggleAutoRenewal(string id);
        Task<Result<GetSubscriptionDto>> Cancel(string id);
        Task<Result<GetSubscriptionDto>> SetAsActive(string id);
    }

    public class SubscriptionService(DevKitStore store, ICurrentUser currentUser) : ISubscriptionService
    {
        private const string NotFound = "Subscription not found.";

        public Task<Result<IEnumerable<GetSubscriptionDto>>> GetUserSubscriptions(string userId)
        {
            lock (store.Sync)
            {
                var items = store.Subscriptions.Where(s => s.UserId == userId).Select(ToDto).ToList();
                return Task.FromResult(Result.Success<IEnumerable<GetSubscriptionDto>>(items));
            }
        }

        public Task<Result<GetSubscriptionDto>> GetSubscription(string id) => Change(id, _ => null);

        public Task<Result<GetSubscriptionDto>> ToggleAutoRenewal(string id)
            => Change(id, s => { s.AutoRenewalEnabled = !s.AutoRenewalEnabled; return null; });

        public Task<Result<GetSubscriptionDto>> Cancel(string id)
            => Change(id, s => { s.Status = SubscriptionStatus.Cancelled; return null; });

        public Task<Result<GetSubscriptionDto>> SetAsActive(string id) => Change(id, s =>
        {
            if (s.State != SubscriptionState.Inactive)
                return "Only an inactive subscription can be activated.";
            s.State = SubscriptionState.INITIALIZATION;
            return null;
        });

        /// <summary>Applies a change to the signed-in user's subscription; the change returns an error or null.</summary>
        private Task<Result<GetSubscriptionDto>> Change(string id, Func<SubscriptionRecord, string> change)
        {
            lock (store.Sync)
            {
                var subscription = store.Subscriptions.FirstOrDefault(s => s.Id == id && s.UserId == currentUser.GetUserId());
                var error = subscription == null ? NotFound : change(subscription);
                return Task.FromResult(error == null
                    ? Result.Success(ToDto(subscription))
                    : Result.Failure<GetSubscriptionDto>(error));
            }
        }

        private GetSubscriptionDto ToDto(SubscriptionRecord s) => new()
        {
            Id = s.Id,
            PlanId = s.PlanId,
            PlanDisplayName = s.PlanDisplayName,
            PlanDescription = s.PlanDescription,
            PlanCategorySystemName = s.PlanCategorySystemName,
            PlanType = s.PlanType,
            BillingCycle = s.BillingCycle,
            Status = s.Status,
            State = s.State,
            IsActive = s.State is SubscriptionState.INITIALIZATION or SubscriptionState.NEAR_EXPIRY or SubscriptionState.EXTENTION_PERIOD,
            AutoRenewalEnabled = s.AutoRenewalEnabled,
            RenewalPrice = s.RenewalPrice,
            RenewalIsAllowed = s.RenewalIsAllowed,
            CreationTime = new(s.StartTime),
            StartTime = new(s.StartTime),
            EndTime = new(s.EndTime ?? DateTime.MaxValue),
            EndTimeIsUnlimited = s.EndTime == null,
            Attributes = new(s.Attributes),
            OrdersCount = store.Orders.Count(o => o.SubscriptionId == s.Id && o.Status == PaymentStatus.COMPLETED),
            LicenseId = store.Licenses.FirstOrDefault(l => l.SubscriptionId == s.Id)?.Id
        };
    }
}
