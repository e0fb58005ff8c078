using System;
using System.Drawing;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Markup;
using System.Windows.Resources;
using DeepL.NativeApps.Windows.Texts;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Ocr.Display;
using DeepL.ViewModels.TrayIcon;
using NotifyIcon = System.Windows.Forms.NotifyIcon;

namespace DeepL.Views.TrayIcon
{
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class TrayIconMenuActivation : ITrayIconMenuActivation, IObserveTrayIconMenuActivation, IDeactivateTrayIconMenu
    {
        /// <summary>
        /// Starts as true, so the menu is enabled until the first Deactivate, and late subscribers
        /// get the current state at once.
        /// </summary>
        private readonly BehaviorSubject<bool> activationSubject = new BehaviorSubject<bool>(true);
        public IObservable<bool> ObserveActivation => activationSubject.AsObservable();

        /// <summary>
        /// Each call pushes false; disposing the returned handle pushes true. Nested calls are not
        /// counted, so the first handle disposed re-enables the menu while others are still held.
        /// </summary>
        public IDisposable Deactivate()
        {
            activationSubject.OnNext(false);
            return Disposable.Create(activationSubject, sub => sub.OnNext(true));
        }
    }

    public sealed class TrayIcon : IDisposable
    {
        private readonly NotifyIcon notifyIcon;
        private readonly ITrayIconViewModel viewModel;
        private readonly CompositeDisposable disposables = new CompositeDisposable();
        private static readonly Uri iconUri = new Uri("pack://application:,,,/Views.Resources;component/Icons/deepl.ico");

        private TrayIcon(
            IObserveTrayIconMenuActivation observeTrayIconMenuActivation,
            IDisplayScreenCaptureView displayScreenCaptureView,
            IHaveMainScheduler haveMainScheduler,
            ITrayIconViewModel trayIconViewModel)
        {
            viewModel = trayIconViewModel;

            notifyIcon = new NotifyIcon
            {
                Icon = DetermineTrayIcon(),
                Text = "DeepL",
                Visible = true,
            };

            // Only left clicks run the main action; right clicks are left to the Windows Forms
            // context menu.
            Observable.FromEventPattern<MouseEventArgs>(notifyIcon, "MouseClick")
                .Where(e => e.EventArgs.Button == MouseButtons.Left)
                .Subscribe(_ => IconClick())
                .DisposeLaterBy(disposables);

            // just use the Windows Forms ContextMenu. 
            // The required behavior of the Demo app was difficult to accomplish using WPF's tray icon management.
            // The WPF ContextMenu constantly gets deactivated whenever opening/closing the screen capture.
            // When it gets leftmouse-clicked, the screen capture remains active, and the context menu gets deactivated... 
            // This happens regardless of whether the Popup is deactivated during screen capture or not.
            // Additionally, when hitting Escape to abort screen capture, the context menu would pop up over the previous screen capture as well. This also appears to be unavoidable. (since the first cancel -> deactivate -> activate turned out to be the cause)
            
            var contextMenu = new ContextMenu();
            var screenCaptureItem = new MenuItem { Text = Texts.ocr_screen_capture };
            // Throttle waits 100 ms of quiet after the last click, so repeated triggers open the
            // capture view once. Its timer runs off the UI thread, hence ObserveOn the main
            // scheduler before Show.
            Observable.FromEventPattern<EventArgs>(screenCaptureItem, "Click")
                .Throttle(TimeSpan.FromMilliseconds(100 /* throttle multiple menu item triggers from actual hiding/unhiding of menu) */))
                .ObserveOn(haveMainScheduler.MainScheduler)
                .Subscribe(_ => displayScreenCaptureView.Show())
                .DisposeLaterBy(disposables);
            // Menu items, the icon and the loaded Icon share one CompositeDisposable, so Dispose
            // releases them together with the subscriptions.
            disposables.Add(screenCaptureItem);
            contextMenu.MenuItems.Add(screenCaptureItem);

            var closeItem = new MenuItem { Text = Texts.close, };
            Observable.FromEventPattern<EventArgs>(closeItem, "Click")
                .Subscribe(_ => viewModel.Stop())
                .DisposeLaterBy(disposables);
            disposables.Add(closeItem);
            contextMenu.MenuItems.Add(closeItem);

            notifyIcon.ContextMenu = contextMenu;

            // Disposing the NotifyIcon removes the icon from the notification area.
            disposables.Add(notifyIcon);

            // Subscribed last, after the menu is assigned, so the immediate replayed value reaches
            // the items.
            observeTrayIconMenuActivation.ObserveActivation
                .Subscribe(SetContextMenuEnabled)
                .DisposeLaterBy(disposables);
        }

        public static TrayIcon CreateTrayIcon(
            IObserveTrayIconMenuActivation observeTrayIconMenuActivation,
            IDisplayScreenCaptureView displayScreenCaptureView,
            IHaveMainScheduler haveMainScheduler,
            ITrayIconViewModel trayIconViewModel) =>
            new TrayIcon(
                observeTrayIconMenuActivation,
                displayScreenCaptureView,
                haveMainScheduler,
                trayIconViewModel);

        /// <summary>
        /// Runs inside the constructor, where disposables is already initialised by its field
        /// initialiser, so the loaded Icon can be registered there.
        /// </summary>
        private System.Drawing.Icon DetermineTrayIcon()
        {
            var resourceStream =
                System.Windows.Application.GetResourceStream(iconUri);
            // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            if (resourceStream != null)
            {
                var icon = new Icon(resourceStream.Stream);
                disposables.Add(icon);
                return icon;
            }

            // based on other places that load resources, e.g. "TextResources.xaml" in the Repo, this should never be null (and also throwing an exception is not very sensible in this class)
            // ReSharper disable once HeuristicUnreachableCode
            return SystemIcons.Application;
        }

        /// <summary>
        /// CanExecute is checked first so a disabled command ignores the click instead of running.
        /// </summary>
        private void IconClick()
        {
            if (viewModel.IconClick.CanExecute(null))
            {
                viewModel.IconClick.Execute(null);
            }
        }

        public void Dispose() => disposables.Dispose();

        /// <summary>
        /// Only the Enabled state changes; the menu stays attached and can still open.
        /// </summary>
        private void SetContextMenuEnabled(bool isEnabled)
        {
            var contextMenu = notifyIcon.ContextMenu;
            if (contextMenu is null)
                return;
            foreach (var item in contextMenu.MenuItems.OfType<MenuItem>())
            {
                item.Enabled = isEnabled;
            }
        }
    }
}
