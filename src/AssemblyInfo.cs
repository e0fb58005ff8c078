using System.Windows;
using System.Windows.Markup;

namespace DeepL.Views.TrayIcon
{
    internal class AssemblyInfo
    {
    }
}
