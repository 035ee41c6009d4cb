using System.Windows;

namespace RENNOVEL.MicroStation.RibbonConvertor;

/// <summary>
/// Interaction logic for App.xaml
/// </summary>
public partial class App
{
}
