// Stand-in for the framework's resource keys (Core.Resources): each key's text is its English wording,
// which the localizer shows as is when no resource file holds the key.
namespace SeldeLia.DevKit.Core.Resources;

public class CoreResource
{
    public const string Active = "Active";
    public const string Confirm_Dialog_Title = "Confirm Dialog Title";
    public const string CreatedOn = "CreatedOn";
    public const string Details = "Details";
    public const string Disabled = "Disabled";
    public const string Enabled = "Enabled";
    public const string ExpiresOn = "ExpiresOn";
    public const string From_Date = "From Date";
    public const string No_Items_Found = "No Items Found";
    public const string Renew = "Renew";
    public const string Row_Number = "Row Number";
    public const string Search = "Search";
    public const string SortOrder = "SortOrder";
    public const string To_Date = "To Date";
    public const string Upgrade = "Upgrade";
    public const string OK = "OK";
    public const string Cancel = "Cancel";
    public const string Loading = "Loading";
    public const string Save = "Save";
}
