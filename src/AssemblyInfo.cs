using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;

[assembly: InternalsVisibleTo("Views.TrayIcon.Tests")]
[assembly: InternalsVisibleTo("Views.TrayIcon.Example")]

namespace DeepL.Views.TrayIcon
{
    internal class AssemblyInfo
    {
    }
}
