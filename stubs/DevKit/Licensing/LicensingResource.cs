// Stand-in for the framework's resource keys (Licensing.Resources): each key's text is its English wording,
// which the localizer shows as is when no resource file holds the key.
namespace SeldeLia.DevKit.Licensing.Resources;

public class LicensingResource
{
    public const string Actions = "Actions";
    public const string Copy_License_Content = "Copy License Content";
    public const string Download_License_File = "Download License File";
    public const string Instructions_And_Guide = "Instructions And Guide";
    public const string License = "License";
    public const string License_Details_Tab_License = "License Details Tab License";
    public const string License_Details_Tab_Usages = "License Details Tab Usages";
    public const string License_Expiration_State_Active = "License Expiration State Active";
    public const string License_Expiration_State_Expired = "License Expiration State Expired";
    public const string License_Expiration_State_Warning = "License Expiration State Warning";
    public const string License_File = "License File";
    public const string License_Status = "License Status";
    public const string License_Type = "License Type";
    public const string Licensed_Email = "Licensed Email";
    public const string Licenses_Details_Page_Title = "Licenses Details Page Title";
    public const string Licenses_Regenerate_Btn = "Licenses Regenerate Btn";
    public const string Unlimited = "Unlimited";
    public const string View_Subscription = "View Subscription";
    public const string Usage_Ip = "Usage Ip";
}
