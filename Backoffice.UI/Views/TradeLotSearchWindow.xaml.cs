/*
 * Fills the list once the window has loaded, from all lots not marked deleted, reduced to their
 * distinct trade lots sorted by code; each keystroke then refilters that cached list without
 * another query.
 */
using System.Windows;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.DependencyInjection;
using Shared.Common.Entities;
using Shared.Common.Filters;
using Shared.Interfaces;

namespace Backoffice.UI.Views;

/// <summary>
/// Lists the trade lots of the stored lots, narrowed by the code typed; OK returns the chosen one.
/// </summary>
public partial class TradeLotSearchWindow : Window
{
    private List<TradeLot> _tradeLots = [];

    public TradeLot? Result { get; private set; }

    public TradeLotSearchWindow()
    {
        InitializeComponent();
        Loaded += async (_, _) =>
        {
            var lots = await Ioc.Default.GetRequiredService<ILotService>().GetAllAsync(new LotFilter(), [nameof(Lot.TradeLot)]);
            // Several lots can point at one trade lot, and a no-tracking query gives each its own
            // copy, so duplicates are removed by Id, keeping the first seen.
            _tradeLots = lots
                .Where(x => x.TradeLot is not null)
                .Select(x => x.TradeLot!)
                .DistinctBy(x => x.Id)
                .OrderBy(x => x.Code)
                .ToList();
            ApplyFilter();
        };
    }

    private void FilterBox_TextChanged(object sender, TextChangedEventArgs e) => ApplyFilter();

    private void ApplyFilter()
    {
        var text = FilterBox.Text.Trim();
        // Trimmed empty text is contained in every code, so the whole list shows; "ab" matches
        // "XAB1" because case is ignored.
        TradeLotList.ItemsSource = _tradeLots.Where(x => x.Code.Contains(text, StringComparison.OrdinalIgnoreCase)).ToList();
    }

    private void Ok_Click(object sender, RoutedEventArgs e)
    {
        if (TradeLotList.SelectedItem is not TradeLot tradeLot)
        {
            return;
        }

        Result = tradeLot;
        DialogResult = true;
    }
}
