using System.Windows;
using Backoffice.UI.ViewModels;

namespace Backoffice.UI.Views;

public partial class TraceabilityClaudeWindow : Window
{
    private readonly TraceabilityClaudeVM _vm;

    public TraceabilityClaudeWindow(TraceabilityClaudeVM vm)
    {
        InitializeComponent();
        DataContext = _vm = vm;
        vm.Window = this;
        Closed += (_, _) => vm.Dispose();
    }

    // TreeView.SelectedItem is read-only, so the selection is handed to the view model here.
    private void Tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e) => _vm.SelectedRow = e.NewValue;
}
