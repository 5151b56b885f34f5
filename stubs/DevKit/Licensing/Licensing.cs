// Stand-in for the framework's SeldeLia.DevKit.Licensing package: licence DTOs and the licence
// service, working on the in-memory store.
using System.ComponentModel.DataAnnotations;
using SeldeLia.DevKit.Application.Srvices;
using SeldeLia.DevKit.Contracts.Dtos;
using SeldeLia.DevKit.Core.Helpers;
using SeldeLia.DevKit.Licensing.Domain;
using SeldeLia.DevKit.Licensing.Dtos;
using SeldeLia.DevKit.Stubs;

namespace SeldeLia.DevKit.Licensing.Domain
{
    public enum LicenseEnvironment
    {
        Development,
        Staging,
        Production
    }
}

namespace SeldeLia.DevKit.Licensing.Dtos
{
    public class GetLicenseDto
    {
        public string Id { get; set; }
        public string SubscriptionId { get; set; }
        public string PlanDisplayName { get; set; }
        public string Email { get; set; }
        public string Content { get; set; }
        public TimestampDto CreationTime { get; set; } = new();
        public TimestampDto ExpireDateTime { get; set; } = new();
        public bool ExpirationIsUnlimited { get; set; }
        public int ExpirationWarningThresholdDays { get; set; }
        public int UsagesCount { get; set; }
    }

    public class GetLicenseUsageDto
    {
        public TimestampDto CreationTime { get; set; } = new();
        public LicenseEnvironment Environment { get; set; }
        public string Ip { get; set; }
    }

    public class SearchUsagesInputDto
    {
        public string LicenseId { get; set; }
        /// <summary>Narrows the usages to the IP addresses that contain it.</summary>
        public string Term { get; set; }
        public int PageNumber { get; set; } = 1;
        public int RecordsPerPage { get; set; } = 10;
    }

    public class SearchUsagesOutputDto
    {
        public IEnumerable<GetLicenseUsageDto> Items { get; set; } = [];
        public int TotalRecords { get; set; }
    }
}

namespace SeldeLia.DevKit.Licensing.Services
{
    public interface ILicenseService
    {
        Task<Result<GetLicenseDto>> GetLicense(string id);
        Task<Result<GetLicenseDto>> GetLicenseBySubscriptionId(string subscriptionId);
        Task<Result<IEnumerable<GetLicenseDto>>> GetUserLicenses(string userId);
        Task<Result<GetLicenseDto>> RegenerateLicense(string id);
        Task<Result<SearchUsagesOutputDto>> SearchUsages(SearchUsagesInputDto input);
    }

    public class LicenseService(DevKitStore store, ICurrentUser currentUser) : ILicenseService
    {
        private const string NotFound = "License not found.";

        public Task<Result<GetLicenseDto>> GetLicense(string id) => Find(l => l.Id == id, _ => { });

        public Task<Result<GetLicenseDto>> GetLicenseBySubscriptionId(string subscriptionId)
            => Find(l => l.SubscriptionId == subscriptionId, _ => { });

        public Task<Result<IEnumerable<GetLicenseDto>>> GetUserLicenses(string userId)
        {
            lock (store.Sync)
            {
                var items = store.Licenses.Where(l => l.UserId == userId).Select(ToDto).ToList();
                return Task.FromResult(Result.Success<IEnumerable<GetLicenseDto>>(items));
            }
        }

        /// <summary>Gives the licence new content.</summary>
        public Task<Result<GetLicenseDto>> RegenerateLicense(string id)
            => Find(l => l.Id == id, l => l.Content = Convert.ToBase64String(Guid.NewGuid().ToByteArray().Concat(Guid.NewGuid().ToByteArray()).ToArray()));

        /// <summary>The licence's usages that match the filters, newest first, one page of them.</summary>
        public Task<Result<SearchUsagesOutputDto>> SearchUsages(SearchUsagesInputDto input)
        {
            lock (store.Sync)
            {
                if (!store.Licenses.Any(l => l.Id == input.LicenseId && l.UserId == currentUser.GetUserId()))
                    return Task.FromResult(Result.Failure<SearchUsagesOutputDto>(NotFound));

                var usages = store.Usages.Where(u => u.LicenseId == input.LicenseId
                        && (string.IsNullOrWhiteSpace(input.Term) || u.Ip.Contains(input.Term.Trim())))
                    .OrderByDescending(u => u.CreationTime)
                    .ToList();
                var page = usages.Skip((input.PageNumber - 1) * input.RecordsPerPage).Take(input.RecordsPerPage)
                    .Select(u => new GetLicenseUsageDto { CreationTime = new(u.CreationTime), Environment = u.Environment, Ip = u.Ip })
                    .ToList();
                return Task.FromResult(Result.Success(new SearchUsagesOutputDto { Items = page, TotalRecords = usages.Count }));
            }
        }

        /// <summary>Finds the signed-in user's licence and applies a change to it.</summary>
        private Task<Result<GetLicenseDto>> Find(Func<LicenseRecord, bool> match, Action<LicenseRecord> change)
        {
            lock (store.Sync)
            {
                var license = store.Licenses.FirstOrDefault(l => match(l) && l.UserId == currentUser.GetUserId());
                if (license == null)
                    return Task.FromResult(Result.Failure<GetLicenseDto>(NotFound));
                change(license);
                return Task.FromResult(Result.Success(ToDto(license)));
            }
        }

        private GetLicenseDto ToDto(LicenseRecord l) => new()
        {
            Id = l.Id,
            SubscriptionId = l.SubscriptionId,
            PlanDisplayName = l.PlanDisplayName,
            Email = l.Email,
            Content = l.Content,
            CreationTime = new(l.CreationTime),
            ExpireDateTime = new(l.ExpireDateTime ?? DateTime.MaxValue),
            ExpirationIsUnlimited = l.ExpireDateTime == null,
            ExpirationWarningThresholdDays = l.ExpirationWarningThresholdDays,
            UsagesCount = store.Usages.Count(u => u.LicenseId == l.Id)
        };
    }
}
