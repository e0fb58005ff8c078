/*
 * Streams whether tray menu items are enabled; TrayIconMenuActivation replays the latest value,
 * starting with true.
 */
using System;

namespace DeepL.Views.TrayIcon
{
    public interface IObserveTrayIconMenuActivation
    {
        IObservable<bool> ObserveActivation { get; }
    }
}
