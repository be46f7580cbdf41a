/*
 * Modes that govern whether the application may close.
 */
namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
    public enum ApplicationClosingModeEnum
    {
        DisableNoClose,
        DisableForceClose,
        Allow
    }
}
