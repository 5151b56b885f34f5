// Stand-in for the framework's resource keys (AIChatBot.Resources): each key's text is its English wording,
// which the localizer shows as is when no resource file holds the key.
namespace SeldeLia.DevKit.AIChatBot.Resources;

public class AIChatBotResource
{
    public const string All_Bots = "All Bots";
}
