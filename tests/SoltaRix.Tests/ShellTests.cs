using SoltaRix.Enums;
using SoltaRix.Models;
using Xunit;

namespace SoltaRix.Tests
{
    public class ShellTests
    {
        /// <summary>
        /// J1: the shipped settings load at start and select the image render mode.
        /// </summary>
        [Fact]
        public void ShippedSoftwareSettingsLoad()
        {
            var model = SoftwareModel.Load();

            Assert.Equal("SoltaRix", model.Soft_Name);
            Assert.Equal(SRenderMode.soft, model.RenderMode);
            Assert.StartsWith("http://localhost", model.CheckUpdateBaseUrl);
        }
    }
}
