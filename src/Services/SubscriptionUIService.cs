/*
 * Builds the subscription list for the UI. It loads the user's subscriptions, keeps only those
 * that are active and not cancelled, and wraps each in a SubscriptionModel, attaching the matching
 * license for global-license plans. A failed subscription fetch returns its errors as a failure
 * result.
 */
using SeldeLia.DevKit.Clients.WebApp.Models;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Licensing.Services;
using SeldeLia.DevKit.Subscription.Domain;
using SeldeLia.DevKit.Subscription.Services.Subscriptions;

namespace SeldeLia.DevKit.Clients.WebApp.Services;

internal class SubscriptionUIService
{

    private readonly ISubscriptionService _subscriptionService;

    private readonly ILicenseService _licenseService;
    public SubscriptionUIService(ILicenseService licenseService, ISubscriptionService subscriptionService)
    {
        _licenseService = licenseService;
        _subscriptionService = subscriptionService;
    }

    public async Task<Result<IEnumerable<SubscriptionModel>>> GetSubscriptions(string userId)
    {
        var model = new List<SubscriptionModel>();

        var response = await _subscriptionService.GetUserSubscriptions(userId);
        if (!response.IsSuccess)
        {
            return Result.Failure<IEnumerable<SubscriptionModel>>(response.Errors);
        }

        // Both conditions must hold, so a subscription that is active but Cancelled is dropped.
        var subscriptions = response.Value.Where(s => s.IsActive && s.Status != SubscriptionStatus.Cancelled);
        foreach (var item in subscriptions)
        {
            var modelItem = new SubscriptionModel
            {
                Subscription = item
            };

            // Other plan types keep the empty license DTO that the model's constructor created.
            if (item.PlanType == Contracts.Domain.PlanType.GlobalLicense)
            {
                modelItem.License = await GetLicenseForSubscription(item);
            }

            model.Add(modelItem);
        }

        return Result.Success(model.AsEnumerable());
    }

    /// <summary>
    /// Looks up the license by subscription id. A failed lookup yields null instead of an error, so
    /// License is null for that item and the overall result still succeeds.
    /// </summary>
    private async Task<Licensing.Dtos.GetLicenseDto?> GetLicenseForSubscription(Subscription.Dtos.GetSubscriptionDto item)
    {
        var licenseResponse = await _licenseService.GetLicenseBySubscriptionId(item.Id);

        if (!licenseResponse.IsSuccess)
        {
            return null;
        }

        return licenseResponse.Value;

    }
}
