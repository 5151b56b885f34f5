using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.Extensions.DependencyInjection;
using SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Shared;
using SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Users;
using SeldeLia.DevKit.Stubs;
using SeldeLia.DevKit.Web.Blazor.Server;
using BaseSubscriptions = SeldeLia.DevKit.Subscription.UI.Pages.Subscriptions.Components.Subscriptions;
using ModuleSubscriptions = SeldeLia.DevKit.Clients.WebApp.Pages.UserPanel.Subscriptions.Components.Subscriptions;

namespace SeldeLia.DevKit.Clients.WebApp.Tests;

public class ReplacementTests
{
    [Fact]
    public void The_activator_creates_the_replacing_class_for_its_base_and_other_classes_as_asked()
    {
        using var context = new ModuleContext(new DevKitStore());
        var activator = context.Services.GetRequiredService<IComponentActivator>();

        Assert.IsType<ModuleSubscriptions>(activator.CreateInstance(typeof(BaseSubscriptions)));
        Assert.IsType<TopMenu>(activator.CreateInstance(typeof(TopMenu)));

        var cut = context.Render<BaseSubscriptions>(parameters => parameters.Add(p => p.Model, []));
        Assert.IsType<ModuleSubscriptions>(cut.Instance);
    }

    [Fact]
    public void A_replaced_routed_page_is_routed_to_its_replacement_with_the_replacement_layout()
    {
        using var context = new ModuleContext(new DevKitStore());
        var profileRoute = new RouteData(typeof(Identity.UI.Pages.Users.Profile), new Dictionary<string, object>());

        var routeData = context.Services.GetRequiredService<ComponentReplacements>().Resolve(profileRoute);

        Assert.Equal(typeof(UserProfile), routeData.PageType);
        Assert.Equal(typeof(UserPanelLayout), ((LayoutAttribute)Attribute.GetCustomAttribute(routeData.PageType, typeof(LayoutAttribute))).LayoutType);
    }
}
