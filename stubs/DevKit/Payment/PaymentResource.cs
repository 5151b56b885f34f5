// Stand-in for the framework's resource keys (Payment.Resources): each key's text is its English wording,
// which the localizer shows as is when no resource file holds the key.
namespace SeldeLia.DevKit.Payment.Resources;

public class PaymentResource
{
    public const string OrderType_All = "OrderType All";
    public const string Order_OrderType = "Order OrderType";
    public const string Order_PaymentGateway = "Order PaymentGateway";
    public const string PaymentGateway_All = "PaymentGateway All";
    public const string PaymentStatus_All = "PaymentStatus All";
}
