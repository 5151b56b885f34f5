// Stand-in for the framework's SeldeLia.DevKit.Subscription.UI package: the subscription list and
// details components (the module replaces their markup) and the module's registration.
using Blazored.Modal;
using Blazored.Modal.Services;
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Localization;
using SeldeLia.DevKit.Core.Resources;
using SeldeLia.DevKit.Subscription.Dtos;
using SeldeLia.DevKit.Subscription.Resources;
using SeldeLia.DevKit.Subscription.Services.Subscriptions;
using SeldeLia.DevKit.Web.Blazor.Server.Components;
using SeldeLia.DevKit.Web.Blazor.Server.Extensions;

namespace SeldeLia.DevKit.Subscription.UI
{
    public static class SubscriptionUIModule
    {
        public static void AddSubscriptionUIModule(this WebApplicationBuilder builder)
            => builder.Services.AddScoped<ISubscriptionService, SubscriptionService>();

        public static void UseSubscriptionUIModule(this WebApplication app) { }
    }
}

namespace SeldeLia.DevKit.Subscription.UI.Pages.Subscriptions.Components
{
    public class Subscriptions : ComponentBase
    {
        [Parameter] public IEnumerable<GetSubscriptionDto> Model { get; set; }
    }

    public class Details : ComponentBase
    {
        [Inject] private ISubscriptionService SubscriptionService { get; set; }
        [Inject] private IModalService ModalService { get; set; }
        [Inject] private IToastService ToastService { get; set; }
        [Inject] private IStringLocalizer<SubscriptionResource> SubscriptionLocalizer { get; set; }
        [Inject] private IStringLocalizer<CoreResource> CoreLocalizer { get; set; }

        [Parameter] public string SubscriptionId { get; set; }

        /// <summary>Null until the subscription has loaded, and for an id that is not the user's.</summary>
        protected GetSubscriptionDto Subscription { get; set; }

        protected override Task OnParametersSetAsync() => GetSubscription();

        protected virtual async Task GetSubscription() => Apply(await SubscriptionService.GetSubscription(SubscriptionId));

        protected virtual async Task ToggleAutoRenewal() => Apply(await SubscriptionService.ToggleAutoRenewal(SubscriptionId));

        /// <summary>Asks first; the dialog's Cancel leaves the subscription as it is.</summary>
        protected virtual async Task Cancel()
        {
            var parameters = new ModalParameters();
            parameters.Add(nameof(ConfirmDialog.Message), (string)SubscriptionLocalizer[SubscriptionResource.Cancel_Confirmation]);
            var modal = ModalService.Show<ConfirmDialog>(CoreLocalizer[CoreResource.Confirm_Dialog_Title], parameters, new ModalOptions());
            if ((await modal.Result).Cancelled)
                return;
            Apply(await SubscriptionService.Cancel(SubscriptionId));
        }

        protected bool HasCreditsAttribute() => Subscription?.Attributes.ContainsKey("Credits") == true;

        private void Apply(Core.Helpers.Result<GetSubscriptionDto> result)
        {
            if (result.IsSuccess)
                Subscription = result.Value;
            else
                result.ShowErrorToast(ToastService);
        }
    }
}
