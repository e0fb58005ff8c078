/*
 * Pairs a click command with Stop; the example's Stop shuts the application down.
 */
using System.Windows.Input;

namespace DeepL.ViewModels.TrayIcon
{
    public interface ITrayIconViewModel
    {
        ICommand IconClick { get; }

        void Stop();
    }
}
