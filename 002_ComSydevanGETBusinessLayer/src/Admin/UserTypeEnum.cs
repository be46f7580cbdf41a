using Com.Sydevan.GET.BusinessLayer.Security;

namespace Com.Sydevan.GET.BusinessLayer
{
    /// <summary>
    /// Bits of a profile's type byte, the same bits as <see cref="UserProfileTypeEnum"/>.
    /// </summary>
    public static class UserTypeEnum
    {
        public const byte UserProfile = (byte)UserProfileTypeEnum.EndUser;
        public const byte CustomerProfile = (byte)UserProfileTypeEnum.CustomerAdmin;
        public const byte AdminProfile = (byte)UserProfileTypeEnum.SystemAdmin;
    }
}
