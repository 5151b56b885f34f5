/*
 * Pairs a subscription with its license for display, and the constructor fills both with empty
 * DTOs so neither starts out null.
 */
using SeldeLia.DevKit.Licensing.Dtos;
using SeldeLia.DevKit.Subscription.Dtos;

namespace SeldeLia.DevKit.Clients.WebApp.Models;

public class SubscriptionModel
{
    public SubscriptionModel()
    {
        Subscription = new GetSubscriptionDto();
        License = new GetLicenseDto();
    }
    public GetSubscriptionDto Subscription { get; set; }
    public GetLicenseDto License { get; set; }
}
