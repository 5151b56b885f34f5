// Stand-in for the framework's resource keys (Identity.Resources): each key's text is its English wording,
// which the localizer shows as is when no resource file holds the key.
namespace SeldeLia.DevKit.Identity.Resources;

public class IdentityResource
{
    public const string Change_Email_Page_Title = "Change Email Page Title";
    public const string Change_Mobile_Page_Title = "Change Mobile Page Title";
    public const string Change_Name_Page_Title = "Change Name Page Title";
    public const string Contact_Information_Title = "Contact Information Title";
    public const string Mobile_Not_Set = "Mobile Not Set";
    public const string Name = "Name";
    public const string Personal_Information_Title = "Personal Information Title";
    public const string Security_Settings_Title = "Security Settings Title";
    public const string User_Email = "User Email";
    public const string User_Mobile = "User Mobile";
    public const string User_Profile_Change_Label = "User Profile Change Label";
    public const string User_Profile_Confirm_Email_Btn = "User Profile Confirm Email Btn";
    public const string User_Profile_Confirm_Mobile_Btn = "User Profile Confirm Mobile Btn";
    public const string User_Profile_Confirmed_Label = "User Profile Confirmed Label";
    public const string User_Profile_Enabled_Label = "User Profile Enabled Label";
    public const string User_Profile_Not_Enabled_Label = "User Profile Not Enabled Label";
    public const string User_Profile_Page_Title = "User Profile Page Title";
    public const string User_Profile_Two_Factor_Disable_Label = "User Profile Two Factor Disable Label";
    public const string User_Profile_Two_Factor_Enable_Label = "User Profile Two Factor Enable Label";
    public const string User_Profile_Two_Factor_Label = "User Profile Two Factor Label";
    public const string User_Profile_Two_Factor_Not_Applicable_Warning = "User Profile Two Factor Not Applicable Warning";
    public const string Users_Change_Password_Title = "Users Change Password Title";
}
