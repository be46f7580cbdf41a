/*
 * Identifies the settings dialog's panels, numbered from zero in declaration order.
 */
namespace Com.Sydevan.GET.ClientApp.FrameworkDialogs
{
    public enum SettingsDialogPanelsEnum
    {
        GeneralSettings,
        WindowsSettings,
        ColorsSettings,
        TemplatesSettings,
        LanguageSettings,
        ColumnSettings,
        DashboardColumnSettings
    }
}
