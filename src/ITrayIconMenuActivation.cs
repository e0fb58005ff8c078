/*
 * Declares no members, so it serves only as a type to pass around.
 */
namespace DeepL.ViewModels.TrayIcon
{
    public interface ITrayIconMenuActivation
    {
    }
}
