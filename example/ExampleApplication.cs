using System;
using System.Reactive.Concurrency;
using System.Windows;
using System.Windows.Input;
using DeepL.Utilities.Scheduling;
using DeepL.ViewModels.Ocr.Display;
using DeepL.ViewModels.TrayIcon;

namespace DeepL.Views.TrayIcon.Example
{
    /// <summary>
    /// Plays the part of the application that uses the library: it hands in the view model, the
    /// screen-capture view and the main scheduler, each a message box or a call on the Application.
    /// </summary>
    internal class ExampleApplication : ITrayIconViewModel, IDisplayScreenCaptureView, IHaveMainScheduler, ICommand
    {
        private readonly Application application;
        private readonly IDeactivateTrayIconMenu deactivateTrayIconMenu;

        private ExampleApplication(Application application, IDeactivateTrayIconMenu deactivateTrayIconMenu)
        {
            this.application = application;
            this.deactivateTrayIconMenu = deactivateTrayIconMenu;
        }

        [STAThread]
        private static void Main()
        {
            // Creating the Application registers the pack URI scheme that the tray icon's icon needs.
            var application = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            var activation = new TrayIconMenuActivation();
            var example = new ExampleApplication(application, activation);
            using (TrayIcon.CreateTrayIcon(activation, example, example, example))
            {
                application.Run();
            }
        }

        public ICommand IconClick => this;

        public IScheduler MainScheduler => DispatcherScheduler.Current;

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => MessageBox.Show("Tray icon clicked");

        public void Show()
        {
            using (deactivateTrayIconMenu.Deactivate())
            {
                MessageBox.Show("The screen-capture view would show here; the tray menu is off meanwhile.");
            }
        }

        public void Stop() => application.Shutdown();
    }
}
