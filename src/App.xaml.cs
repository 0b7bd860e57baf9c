using System.Windows;

namespace RegSkip
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {             
    }
}
