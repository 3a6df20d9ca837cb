using Bunit;
using Bunit.TestDoubles;
using LordeVo.Client.Layout;
using LordeVo.Client.Pages;
using Microsoft.Extensions.DependencyInjection;

namespace LordeVo.Client.Tests;

public sealed class MainLayoutTests : PageTestBase
{
    [Fact]
    public void SignOutInTheAppBar_EndsTheSessionAndLoadsThePlayerAgain()
    {
        var cut = Render<MainLayout>(parameters => parameters.Add(layout => layout.Body, builder =>
        {
            builder.OpenComponent<Settings>(0);
            builder.CloseComponent();
        }));
        Click(cut, "header button", "Sign Out");

        cut.WaitForAssertion(() => Assert.Single(Server.RequestsTo("POST", "api/auth/logout")));
        Assert.False(Server.IsAuthenticated);
        Assert.True(Services.GetRequiredService<BunitNavigationManager>().History.Single().Options.ForceLoad);
    }
}
