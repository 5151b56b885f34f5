// Stand-in for the framework's resource keys (Subscription.Resources): each key's text is its English wording,
// which the localizer shows as is when no resource file holds the key.
namespace SeldeLia.DevKit.Subscription.Resources;

public class SubscriptionResource
{
    public const string Activate = "Activate";
    public const string Activate_Confirmation = "Activate Confirmation";
    public const string Cancel = "Cancel";
    public const string Cancel_Confirmation = "Cancel Confirmation";
    public const string Disable_AutoRenewal = "Disable AutoRenewal";
    public const string Enable_AutoRenewal = "Enable AutoRenewal";
    public const string Free_Price = "Free Price";
    public const string PaidOrdersCount = "PaidOrdersCount";
    public const string Plan = "Plan";
    public const string Plan_Credits = "Plan Credits";
    public const string Renew_Subscription = "Renew Subscription";
    public const string SubscriptionEndTime_Unlimited = "SubscriptionEndTime Unlimited";
    public const string SubscriptionState_Active = "SubscriptionState Active";
    public const string SubscriptionState_Inactive = "SubscriptionState Inactive";
    public const string Subscription_AutoRenewalEnabled = "Subscription AutoRenewalEnabled";
    public const string Subscription_BillingCycle = "Subscription BillingCycle";
    public const string Subscription_EndTime = "Subscription EndTime";
    public const string Subscription_RenewalPrice = "Subscription RenewalPrice";
    public const string Subscription_StartTime = "Subscription StartTime";
    public const string Subscription_State = "Subscription State";
    public const string Subscriptions = "Subscriptions";
    public const string View_License = "View License";
}
