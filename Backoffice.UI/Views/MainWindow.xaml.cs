using System.Windows;
using CommunityToolkit.Mvvm.DependencyInjection;

namespace Backoffice.UI.Views;

/// <summary>
/// Opens each trace screen, resolved with its view model from the app's services.
/// </summary>
public partial class MainWindow : Window
{
    public MainWindow() => InitializeComponent();

    private void Investigation_Click(object sender, RoutedEventArgs e) => Ioc.Default.GetRequiredService<TraceabilityInvestigationWindow>().Show();

    private void Claude_Click(object sender, RoutedEventArgs e) => Ioc.Default.GetRequiredService<TraceabilityClaudeWindow>().Show();
}
