using TcPluginManager.ViewModels;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TcPluginManager.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Builds()
        {
            var vm = new MainViewModel(null, null);
            Assert.Equal(Page.Installed, vm.CurrentPage);
        }
    }
}
