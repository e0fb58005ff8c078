/*
 * Turns the tray menu off until the returned handle is disposed, which turns it back on.
 */
using System;

namespace DeepL.Views.TrayIcon
{
    public interface IDeactivateTrayIconMenu
    {
        IDisposable Deactivate();
    }
}
