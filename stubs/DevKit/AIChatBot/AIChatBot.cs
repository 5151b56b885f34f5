// Stand-in for the framework's SeldeLia.DevKit.AIChatBot package: bots, the user's bot figures and the
// per-day chat insights, computed from the chats in the in-memory store.
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using SeldeLia.DevKit.AIChatBot.Dtos.Bots;
using SeldeLia.DevKit.AIChatBot.Dtos.Chats;
using SeldeLia.DevKit.AIChatBot.Services.Bots;
using SeldeLia.DevKit.AIChatBot.Services.Chats;
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Stubs;

namespace SeldeLia.DevKit.AIChatBot.Dtos.Bots
{
    public class GetBotDto
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }
    }

    public class GetUserBotDto
    {
        public string BotId { get; set; }
        public string BotDisplayName { get; set; }
        public bool BotRequiresCredit { get; set; }
        public decimal Credits { get; set; }
        public int ChatsCount { get; set; }
        public int MessagesCount { get; set; }
    }
}

namespace SeldeLia.DevKit.AIChatBot.Dtos.Chats
{
    public enum ChatInsightType
    {
        Chats,
        Messages
    }

    /// <summary>Whole days from FromDateTime to ToDateTime; the last 30 days by default.</summary>
    public class SearchChatInsightInputDto
    {
        public string BotId { get; set; }
        public DateTime FromDateTime { get; set; } = DateTime.Today.AddDays(-29);
        public DateTime ToDateTime { get; set; } = DateTime.Today;
    }

    public class GetChatInsightByDayDto
    {
        public ChatInsightType Type { get; set; }
        public IEnumerable<GetChatInsightByDayDataPointsDto> Data { get; set; } = [];
    }

    public class GetChatInsightByDayDataPointsDto
    {
        public string Date { get; set; }
        public decimal? Value { get; set; }
    }
}

namespace SeldeLia.DevKit.AIChatBot.Services.Bots
{
    public interface IBotService
    {
        Task<Result<IEnumerable<GetUserBotDto>>> GetUserBots(string userId);
        Task<Result<IEnumerable<GetBotDto>>> GetBots();
    }

    public class BotService(DevKitStore store) : IBotService
    {
        public Task<Result<IEnumerable<GetUserBotDto>>> GetUserBots(string userId)
        {
            lock (store.Sync)
            {
                var items = store.UserBots.Where(ub => ub.UserId == userId)
                    .Join(store.Bots, ub => ub.BotId, b => b.Id, (ub, bot) =>
                    {
                        var chats = store.Chats.Where(c => c.UserId == userId && c.BotId == bot.Id).ToList();
                        return new GetUserBotDto
                        {
                            BotId = bot.Id,
                            BotDisplayName = bot.DisplayName,
                            BotRequiresCredit = bot.RequiresCredit,
                            Credits = ub.Credits,
                            ChatsCount = chats.Count,
                            MessagesCount = chats.Sum(c => c.MessagesCount)
                        };
                    }).ToList();
                return Task.FromResult(Result.Success<IEnumerable<GetUserBotDto>>(items));
            }
        }

        public Task<Result<IEnumerable<GetBotDto>>> GetBots()
        {
            lock (store.Sync)
            {
                var items = store.Bots.Select(b => new GetBotDto { Id = b.Id, DisplayName = b.DisplayName }).ToList();
                return Task.FromResult(Result.Success<IEnumerable<GetBotDto>>(items));
            }
        }
    }
}

namespace SeldeLia.DevKit.AIChatBot.Services.Chats
{
    public interface IChatService
    {
        Task<Result<IEnumerable<GetChatInsightByDayDto>>> GetChatInsightByDay(SearchChatInsightInputDto input);
    }

    public class ChatService(DevKitStore store, ICurrentUser currentUser) : IChatService
    {
        /// <summary>The signed-in user's chats and messages per day, one point for every day of the range.</summary>
        public Task<Result<IEnumerable<GetChatInsightByDayDto>>> GetChatInsightByDay(SearchChatInsightInputDto input)
        {
            if (input.ToDateTime.Date < input.FromDateTime.Date)
                return Task.FromResult(Result.Failure<IEnumerable<GetChatInsightByDayDto>>("The start date is after the end date."));
            lock (store.Sync)
            {
                var chats = store.Chats.Where(c => c.UserId == currentUser.GetUserId()
                    && (string.IsNullOrEmpty(input.BotId) || c.BotId == input.BotId)).ToList();
                var days = Enumerable.Range(0, (input.ToDateTime.Date - input.FromDateTime.Date).Days + 1)
                    .Select(d => input.FromDateTime.Date.AddDays(d)).ToList();
                GetChatInsightByDayDto Series(ChatInsightType type, Func<ChatRecord, int> measure) => new()
                {
                    Type = type,
                    Data = days.Select(day => new GetChatInsightByDayDataPointsDto
                    {
                        Date = day.ToString("yyyy-MM-dd"),
                        Value = chats.Where(c => c.CreationTime.Date == day).Sum(measure)
                    }).ToList()
                };
                var items = new[] { Series(ChatInsightType.Chats, _ => 1), Series(ChatInsightType.Messages, c => c.MessagesCount) };
                return Task.FromResult(Result.Success<IEnumerable<GetChatInsightByDayDto>>(items));
            }
        }
    }
}

namespace SeldeLia.DevKit.AIChatBot.UI
{
    public static class AIChatBotUIModule
    {
        public static void AddAIChatBotUIModule(this WebApplicationBuilder builder)
        {
            builder.Services.AddScoped<IBotService, BotService>();
            builder.Services.AddScoped<IChatService, ChatService>();
        }

        public static void UseAIChatBotUIModule(this WebApplication app) { }
    }
}
