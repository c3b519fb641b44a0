using Shared.Ui.Interfaces;

namespace Shared.Common.Helpers;

/// <summary>
/// Posts actions to the SynchronizationContext captured when it was made (the WPF dispatcher in the
/// app); without one, actions run in place.
/// </summary>
public sealed class UIThreadHelper : IUIThreadHelper
{
    private readonly SynchronizationContext? _context = SynchronizationContext.Current;

    public Task RunOnUIThreadAsync(Action action)
    {
        if (_context is null)
        {
            action();
            return Task.CompletedTask;
        }

        var done = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        _context.Post(_ =>
        {
            try
            {
                action();
                done.SetResult();
            }
            catch (Exception ex)
            {
                done.SetException(ex);
            }
        }, null);
        return done.Task;
    }
}
