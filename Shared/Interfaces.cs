/*
 * Declares async lookups for stock movement history and lots by filter, plus UI contracts for
 * showing an error and for running an action on the UI thread, which UIThreadHelper implements.
 */
using Shared.Common.Entities;
using Shared.Common.Filters;
using Shared.Common.Models;

namespace Shared.Interfaces
{
    public interface IInventoryService
    {
        Task<List<StockMovement>> GetStockHistoryAsync(InventoryFilter filter);
    }

    public interface ILotService
    {
        Task<List<Lot>> GetAllAsync(LotFilter filter, IEnumerable<string>? includes = null, bool filterDeleted = true);
    }
}

namespace Shared.Ui.Interfaces
{
    public interface IMessageDialogService
    {
        void ShowError(string title, string message);
    }

    public interface IUIThreadHelper
    {
        Task RunOnUIThreadAsync(Action action);
    }
}
