// Stand-in for the framework's SeldeLia.DevKit.Payment package: order enums and DTOs, and the order
// search working on the in-memory store.
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Contracts.Domain;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Payment.Domain;
using SeldeLia.DevKit.Payment.Dtos;
using SeldeLia.DevKit.Payment.Services.Orders;
using SeldeLia.DevKit.Payment.Services.Payment;
using SeldeLia.DevKit.Stubs;

namespace SeldeLia.DevKit.Payment.Domain
{
    public enum PaymentStatus
    {
        [Display(Name = "Pending")] PENDING,
        [Display(Name = "Completed")] COMPLETED,
        [Display(Name = "Refunded")] REFUNDED
    }

    public enum OrderType
    {
        New,
        Renew,
        [Display(Name = "Update existing license")] UpdateExistingLicense
    }

    public enum PaymentGateway
    {
        [Display(Name = "Iran Kish")] IranKish
    }
}

namespace SeldeLia.DevKit.Payment.Dtos
{
    public class SearchOrdersInputDto
    {
        /// <summary>Matches the order id or the plan name.</summary>
        public string Term { get; set; }
        public PaymentStatus? Status { get; set; }
        public OrderType? OrderType { get; set; }
        public PaymentGateway? PaymentGateway { get; set; }
        public DateTime? FromDateTime { get; set; }
        public DateTime? ToDateTime { get; set; }
        public SortOrder SortOrder { get; set; }
        public string SubscriptionId { get; set; }
        public int PageNumber { get; set; } = 1;
        public int RecordsPerPage { get; set; } = 10;
    }

    public class SearchOrdersOutputDto
    {
        public IEnumerable<GetOrderDto> Items { get; set; } = [];
        public int TotalRecords { get; set; }
    }

    public class GetOrderDto
    {
        public string Id { get; set; }
        public string PlanDisplayName { get; set; }
        public OrderType OrderType { get; set; }
        public PaymentStatus Status { get; set; }
        public PaymentGateway PaymentGateway { get; set; }
        public decimal TotalAmount { get; set; }
        public TimestampDto CreationTime { get; set; } = new();
    }
}

namespace SeldeLia.DevKit.Payment.Services.Orders
{
    public interface IOrderService
    {
        Task<Result<SearchOrdersOutputDto>> SearchOrders(SearchOrdersInputDto input);
    }

    /// <summary>Searches the signed-in user's orders.</summary>
    public class OrderService(DevKitStore store, ICurrentUser currentUser) : IOrderService
    {
        public Task<Result<SearchOrdersOutputDto>> SearchOrders(SearchOrdersInputDto input)
        {
            lock (store.Sync)
            {
                var term = input.Term?.Trim();
                var orders = store.Orders.Where(o => o.UserId == currentUser.GetUserId()
                    && (string.IsNullOrEmpty(term) || o.Id.Contains(term, StringComparison.OrdinalIgnoreCase) || o.PlanDisplayName.Contains(term, StringComparison.OrdinalIgnoreCase))
                    && (input.Status == null || o.Status == input.Status)
                    && (input.OrderType == null || o.OrderType == input.OrderType)
                    && (input.PaymentGateway == null || o.PaymentGateway == input.PaymentGateway)
                    && (input.FromDateTime == null || o.CreationTime >= input.FromDateTime.Value.Date)
                    && (input.ToDateTime == null || o.CreationTime < input.ToDateTime.Value.Date.AddDays(1))
                    && (string.IsNullOrEmpty(input.SubscriptionId) || o.SubscriptionId == input.SubscriptionId));
                var sorted = (input.SortOrder == SortOrder.Ascending
                    ? orders.OrderBy(o => o.CreationTime)
                    : orders.OrderByDescending(o => o.CreationTime)).ToList();
                var page = sorted.Skip((input.PageNumber - 1) * input.RecordsPerPage).Take(input.RecordsPerPage)
                    .Select(o => new GetOrderDto
                    {
                        Id = o.Id,
                        PlanDisplayName = o.PlanDisplayName,
                        OrderType = o.OrderType,
                        Status = o.Status,
                        PaymentGateway = o.PaymentGateway,
                        TotalAmount = o.TotalAmount,
                        CreationTime = new(o.CreationTime)
                    }).ToList();
                return Task.FromResult(Result.Success(new SearchOrdersOutputDto { Items = page, TotalRecords = sorted.Count }));
            }
        }
    }
}

namespace SeldeLia.DevKit.Payment.Services.Payment
{
    /// <summary>Injected by the pages; they call nothing on it (payment is outside this module).</summary>
    public interface IPaymentOrchestrator
    {
    }

    public class PaymentOrchestrator : IPaymentOrchestrator
    {
    }
}

namespace SeldeLia.DevKit.Payment.UI
{
    public static class PaymentUIModule
    {
        public static void AddPaymentUIModule(this WebApplicationBuilder builder)
        {
            builder.Services.AddScoped<IOrderService, OrderService>();
            builder.Services.AddScoped<IPaymentOrchestrator, PaymentOrchestrator>();
        }

        public static void UsePaymentUIModule(this WebApplication app) { }
    }
}
