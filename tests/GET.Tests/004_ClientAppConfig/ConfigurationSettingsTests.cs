using Com.Sydevan.GET.ClientApp.Config;
using Com.Sydevan.GET.Exceptions;
using Xunit;

namespace GET.Tests.ClientAppConfig
{
    public class ConfigurationSettingsTests
    {
        [Fact]
        public void MissingMandatorySettingRaisesSettingsException()
        {
            SettingsException e = Assert.Throws<SettingsException>(() => ConfigurationSettings.GetMandatoryConfigSetting("NoSuchMandatorySetting"));
            Assert.Equal(SettingsException.StatusEnum.KeyNotFound, e.Status);
            Assert.Equal("NoSuchMandatorySetting", e.Key);
        }
    }
}
