using System.Windows;
using Shared.Ui.Interfaces;

namespace Backoffice.UI.Services;

/// <summary>
/// Error dialog as a WPF MessageBox, shown on the UI thread whatever thread calls it.
/// </summary>
public sealed class MessageDialogService : IMessageDialogService
{
    public void ShowError(string title, string message) =>
        Application.Current.Dispatcher.Invoke(() => MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Error));
}
