/*
 * Traces lot genealogy for a WPF screen: from a typed code it finds the starting lots, then walks
 * stock movements backward to the documents and components that created them, or forward to
 * expeditions and production outputs, and builds a TraceNode tree plus a mass balance per
 * production document. Every property change that affects the search goes through one 200 ms
 * trailing debouncer into RefreshLotsCoreAsync. Each run creates its own lookup caches, cancels
 * the previous run through a shared CancellationTokenSource, and numbers itself so only the newest
 * run toggles IsBusy. Service calls continue off the UI thread, so every change to bound
 * collections and selection is marshalled through IUIThreadHelper.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using Backoffice.UI.Enums;
using Backoffice.UI.Views;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Shared.Common.Entities;
using Shared.Common.Filters;
using Shared.Common.Models;
using Shared.Interfaces;
using Shared.Ui.Interfaces;
using Data.Entities.Enums;
using ThrottleDebounce;

namespace Backoffice.UI.ViewModels
{
    public partial class TraceabilityClaudeVM : ObservableObject, IDisposable
    {
        private readonly IInventoryService _inventoryService;
        private readonly ILotService _lotService;
        private readonly IMessageDialogService _messageDialogService;
        private readonly IUIThreadHelper _uiThreadHelper;

        // Shared cancellation source: each new refresh cancels the previous in-flight genealogy build.
        private CancellationTokenSource? _refreshCts;
        /// <summary>
        /// Wraps RefreshLotsCoreAsync so a burst of filter changes starts only one refresh, after
        /// 200 ms with no new call.
        /// </summary>
        private readonly RateLimitedFunc<Task> _refreshLotsDebounced;
        /// <summary>
        /// Increases once per refresh run; a run compares its own number with this field to know
        /// whether it is still the newest before touching IsBusy.
        /// </summary>
        private int _refreshSeq;
        /// <summary>
        /// Snapshots of the last finished tree, written on the UI thread together with Items so
        /// ScopeSummary, NodeCount and RootCount describe the same result.
        /// </summary>
        private int _lastRootCount;
        private int _lastNodeCount;
        /// <summary>
        /// How the last successful search was resolved; ResetUiStateAsync puts it back to Unknown,
        /// which ScopeSummary shows as "-".
        /// </summary>
        private TraceStartKind _lastStartKind;
        [ObservableProperty]
        private TraceDirection traceDirection = TraceDirection.Backward;

        [ObservableProperty]
        private DateTime? dateFrom;

        [ObservableProperty]
        private DateTime? dateTo;

        [ObservableProperty]
        private object? selectedRow;

        [ObservableProperty]
        private TraceNode? selectedLot;

        [ObservableProperty]
        private bool isBusy;

        [ObservableProperty]
        private MassBalanceEntry? selectedMassBalanceEntry;

        [ObservableProperty]
        private ProductOption? selectedProductOption;

        [ObservableProperty]
        private bool canSelectProduct;

        /// <summary>
        /// Set while ProductOptions is rebuilt in code, so OnSelectedProductOptionChanged does not
        /// treat that selection as a user choice and start another refresh.
        /// </summary>
        private bool _suppressProductChanged;

        /// <summary>
        /// Owner window used for the search dialog and closed by the Close command; may be null, in
        /// which case those calls do nothing.
        /// </summary>
        public Window? Window { get; set; }

        /// <summary>
        /// One entry per production (LP) document found in the tree, filled by
        /// ComputeLpMassBalanceAsync and sorted by date.
        /// </summary>
        public ObservableCollection<MassBalanceEntry> MassBalanceEntries { get; } = new();

        public bool IsNotBusy => !IsBusy;

        /// <summary>
        /// Indica se a pesquisa concluída não devolveu nenhum lote e, portanto, a área de resultados
        /// não mostra nada. Distingue esse estado claro de um campo de código vazio e de uma busca em curso.
        /// </summary>
        public bool ShowEmptyState => !IsBusy && Items.Count == 0 && !string.IsNullOrWhiteSpace(SearchCode);

        public bool HasMassBalance => MassBalanceEntries.Count > 0;

        public bool HasNoMassBalance => !HasMassBalance;

        /// <summary>
        /// Quantidade de nós na genealogia construída — diagnóstico para conferir se
        /// expandir várias raízes/RMs está acontecendo de fato.
        /// </summary>
        public int NodeCount => _lastNodeCount;

        /// <summary>
        /// Root count of the last tree: one trade-lot group root for a trade-lot search, otherwise
        /// one root per start lot.
        /// </summary>
        public int RootCount => _lastRootCount;

        /// <summary>
        /// Totals are recomputed from MassBalanceEntries on each read, so NotifyMassBalance must be
        /// raised after the collection changes.
        /// </summary>
        public decimal MassBalanceTotalEggInputs => MassBalanceEntries.Sum(e => e.EggInputsBase);

        public decimal MassBalanceTotalOutputs => MassBalanceEntries.Sum(e => e.OutputsBase);

        /// <summary>
        /// Yield is outputs over egg inputs as a percentage with one decimal, e.g. outputs 920 and
        /// egg inputs 1000 give 92.0; with no egg inputs the yield is null rather than a division
        /// by zero.
        /// </summary>
        public decimal? MassBalanceTotalYield =>
            MassBalanceTotalEggInputs > 0
                ? Math.Round(MassBalanceTotalOutputs / MassBalanceTotalEggInputs * 100m, 1)
                : null;

        /// <summary>
        /// Shows "—" when the yield is null, e.g. with no entries or only zero egg inputs.
        /// </summary>
        public string MassBalanceTotalYieldDisplay => MassBalanceTotalYield.HasValue
            ? $"{MassBalanceTotalYield:F1}%"
            : "—";

        // Protege só o campo _refreshCts (substituição/Cancel/Dispose entre callers concorrentes).
        private readonly object _refreshCtsLock = new();

        /// <summary>
        /// The raw search text; it may carry a "TL:" or "L:" prefix that ParseCode strips to choose
        /// how the start lots are looked up.
        /// </summary>
        [ObservableProperty]
        private string searchCode = string.Empty;

        public TraceabilityClaudeVM(
            IInventoryService inventoryService,
            ILotService lotService,
            IMessageDialogService messageDialogService,
            IUIThreadHelper uiThreadHelper)
        {
            // The order matters: the debouncer must exist before the first
            // RefreshLotsDebouncedAsync call at the end of the constructor.
            _inventoryService = inventoryService;
            _lotService = lotService;
            _messageDialogService = messageDialogService;
            _uiThreadHelper = uiThreadHelper;

            Items.CollectionChanged += Items_CollectionChanged;
            // Trailing-only debounce: the refresh runs once the calls stop for 200 ms, using the
            // property values at that moment, not those of the first call.
            _refreshLotsDebounced = Debouncer.Debounce(
                RefreshLotsCoreAsync,
                TimeSpan.FromMilliseconds(200),
                leading: false,
                trailing: true);

            _ = RefreshLotsDebouncedAsync();
        }

        /// <summary>
        /// Radio-button adapter: only setting true changes the direction, so a radio button being
        /// unchecked when its partner is checked does not flip it back.
        /// </summary>
        public bool IsBackward
        {
            get => TraceDirection == TraceDirection.Backward;
            set
            {
                if (value && TraceDirection != TraceDirection.Backward)
                {
                    TraceDirection = TraceDirection.Backward;
                }
            }
        }

        public bool IsForward
        {
            get => TraceDirection == TraceDirection.Forward;
            set
            {
                if (value && TraceDirection != TraceDirection.Forward)
                {
                    TraceDirection = TraceDirection.Forward;
                }
            }
        }

        public string ScopeSummary
        {
            get
            {
                var directionText = TraceDirection == TraceDirection.Backward ? "Para trás" : "Para frente";
                var code = string.IsNullOrWhiteSpace(SearchCode) ? "-" : SearchCode.Trim();
                var productText = SelectedProductOption?.Id is { } ? SelectedProductOption?.Name ?? "Todos" : "Todos";
                var modeText = _lastStartKind switch
                {
                    TraceStartKind.TradeLot => "Lote comercial",
                    TraceStartKind.LotCode => "Lote",
                    _ => "-"
                };
                // Only the date bounds that are set appear: both give a range, one gives "A partir
                // de" or "Até", none adds nothing.
                var dateText = DateFrom is not null && DateTo is not null
                    ? $" · Datas: {DateFrom:yyyy-MM-dd} → {DateTo:yyyy-MM-dd}"
                    : DateFrom is not null
                        ? $" · A partir de: {DateFrom:yyyy-MM-dd}"
                        : DateTo is not null
                            ? $" · Até: {DateTo:yyyy-MM-dd}"
                            : string.Empty;
                // Counts are omitted until a tree with at least one node has been built.
                var countText = _lastNodeCount > 0 ? $" · {_lastRootCount} raízes / {_lastNodeCount} nós" : string.Empty;

                return $"Direção: {directionText} · Código: {code} ({modeText}) · Produto: {productText}{dateText}{countText}";
            }
        }

        /// <summary>
        /// Empty when there are no mass-balance entries, so the view can hide the line.
        /// </summary>
        public string MassBalanceSummary
        {
            get
            {
                if (!HasMassBalance)
                {
                    return string.Empty;
                }

                return $"Balanço de massa: Rendimento {MassBalanceTotalYieldDisplay} · {MassBalanceEntries.Count} operação(ões) de produção";
            }
        }

        private static string FormatQty(decimal v) => v.ToString("0.##");

        /// <summary>
        /// Items is replaced as a whole on each refresh, so every add and clear re-raises the
        /// properties that depend on it.
        /// </summary>
        private void Items_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(nameof(ScopeSummary));
            OnPropertyChanged(nameof(ShowEmptyState));
            OnPropertyChanged(nameof(NodeCount));
            OnPropertyChanged(nameof(RootCount));
        }

        /// <summary>
        /// Raised after MassBalanceEntries changes, because the totals and summary are computed
        /// properties with no change notification of their own.
        /// </summary>
        private void NotifyMassBalance()
        {
            OnPropertyChanged(nameof(HasMassBalance));
            OnPropertyChanged(nameof(HasNoMassBalance));
            OnPropertyChanged(nameof(MassBalanceSummary));
            OnPropertyChanged(nameof(MassBalanceTotalEggInputs));
            OnPropertyChanged(nameof(MassBalanceTotalOutputs));
            OnPropertyChanged(nameof(MassBalanceTotalYield));
            OnPropertyChanged(nameof(MassBalanceTotalYieldDisplay));
        }

        /// <summary>
        /// Every filter change (code, direction, dates, product) raises the summary at once but
        /// only schedules a debounced refresh, so typing does not start one query per keystroke.
        /// </summary>
        partial void OnSearchCodeChanged(string? oldValue, string newValue)
        {
            OnPropertyChanged(nameof(ScopeSummary));
            OnPropertyChanged(nameof(ShowEmptyState));
            _ = RefreshLotsDebouncedAsync();
        }

        partial void OnTraceDirectionChanged(TraceDirection oldValue, TraceDirection newValue)
        {
            OnPropertyChanged(nameof(IsBackward));
            OnPropertyChanged(nameof(IsForward));
            OnPropertyChanged(nameof(ScopeSummary));
            _ = RefreshLotsDebouncedAsync();
        }

        partial void OnDateFromChanged(DateTime? oldValue, DateTime? newValue)
        {
            OnPropertyChanged(nameof(ScopeSummary));
            _ = RefreshLotsDebouncedAsync();
        }

        partial void OnDateToChanged(DateTime? oldValue, DateTime? newValue)
        {
            OnPropertyChanged(nameof(ScopeSummary));
            _ = RefreshLotsDebouncedAsync();
        }

        /// <summary>
        /// Keeps SelectedLot in step with the grid row, which may be a TraceNode or a wrapper
        /// around one.
        /// </summary>
        partial void OnSelectedRowChanged(object? oldValue, object? newValue)
        {
            SelectedLot = ExtractTraceNode(newValue);
        }

        /// <summary>
        /// IsNotBusy and ShowEmptyState depend on IsBusy and are not notified otherwise.
        /// </summary>
        partial void OnIsBusyChanged(bool oldValue, bool newValue)
        {
            OnPropertyChanged(nameof(IsNotBusy));
            OnPropertyChanged(nameof(ShowEmptyState));
        }

        /// <summary>
        /// Ignored while ProductOptions is rebuilt in code; a real user change narrows the start
        /// lots on the next refresh.
        /// </summary>
        partial void OnSelectedProductOptionChanged(ProductOption? oldValue, ProductOption? newValue)
        {
            if (_suppressProductChanged) return;
            OnPropertyChanged(nameof(ScopeSummary));
            _ = RefreshLotsDebouncedAsync();
        }

        /// <summary>
        /// One starting point of a trace: a lot code paired with a product id, plus the product and
        /// lot entities when the lookup returned them.
        /// </summary>
        private sealed record StartLot(string LotCode, Guid? ProductId, Product? Product, Lot? Lot);

        private enum TraceStartKind
        {
            Unknown = 0,
            TradeLot,
            LotCode
        }

        /// <summary>
        /// Lots is settable so the refresh can replace it with the subset matching the selected
        /// product.
        /// </summary>
        private sealed record StartResolution
        {
            public TraceStartKind Kind { get; set; }

            public List<StartLot> Lots { get; set; } = new();

            public StartResolution(TraceStartKind kind, List<StartLot> lots)
            {
                Kind = kind;
                Lots = lots;
            }
        }

        public ObservableCollection<TraceNode> Items { get; } = new();

        /// <summary>
        /// Cache of reflection getters per row type, shared by all instances; ConcurrentDictionary
        /// allows GetOrAdd from any thread.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Func<object, TraceNode?>> _rowExtractors = new();

        /// <summary>
        /// Turns a selected grid row into its TraceNode: a TraceNode is returned as is, any other
        /// object is read through a public "DataItem" property, and null is returned for a null
        /// row, a type without that property, or a DataItem that is not a TraceNode.
        /// </summary>
        private static TraceNode? ExtractTraceNode(object? row)
        {
            if (row is null) return null;
            if (row is TraceNode node) return node;

            var type = row.GetType();
            var getter = _rowExtractors.GetOrAdd(type, static t =>
            {
                var prop = t.GetProperty("DataItem");
                // Types without DataItem still get a cached getter, so the reflection lookup runs
                // only once per type.
                if (prop is null)
                    return _ => null;
                return obj => prop.GetValue(obj) as TraceNode;
            });
            return getter(row);
        }

        public ObservableCollection<ProductOption> ProductOptions { get; } = new();

        public sealed record ProductOption(
            Guid? Id,
            string Name,
            Product? Product);

        /// <summary>
        /// When the debouncer hands back no task, a completed task is returned so callers can
        /// always await the result.
        /// </summary>
        private Task RefreshLotsDebouncedAsync()
        {
            return _refreshLotsDebounced.Invoke() ?? Task.CompletedTask;
        }

        [RelayCommand]
        private Task Refresh() => RefreshLotsDebouncedAsync();

        [RelayCommand]
        private void CodeClear()
        {
            SearchCode = string.Empty;
        }

        /// <summary>
        /// Opens the trade-lot search dialog as a modal child of Window and copies the chosen code
        /// into SearchCode, which then triggers a refresh; a cancelled dialog or empty result
        /// leaves the code unchanged.
        /// </summary>
        [RelayCommand]
        private void CodeSearch()
        {
            var dialog = new TradeLotSearchWindow { Owner = Window };
            var result = dialog.ShowDialog();
            if (result == false || dialog.Result is null) return;
            SearchCode = dialog.Result.Code;
        }

        /// <summary>
        /// Copies the selected node's reference to the clipboard only when it has non-blank text.
        /// </summary>
        [RelayCommand]
        private void CopySelectedReference()
        {
            var reference = SelectedLot?.Reference;
            if (!string.IsNullOrWhiteSpace(reference))
            {
                System.Windows.Clipboard.SetText(reference);
            }
        }

        [RelayCommand]
        private void Close()
        {
            Window?.Close();
        }

        /// <summary>
        /// One full refresh: cancel the previous run, resolve start lots, rebuild the product
        /// filter, build the genealogy in the chosen direction, compute the mass balance, then
        /// publish everything on the UI thread. A cancelled run leaves the screen as the newer run
        /// sets it, and any other error is shown in a dialog.
        /// </summary>
        private async Task RefreshLotsCoreAsync()
        {
            // Taken before the lock so the number order follows call order; only the run holding
            // the highest number may change IsBusy.
            var seq = Interlocked.Increment(ref _refreshSeq);
            CancellationToken ct;
            // Replacing the source under the lock keeps a concurrent run or Dispose from
            // cancelling or disposing a source another caller is about to use.
            lock (_refreshCtsLock)
            {
                _refreshCts?.Cancel();
                _refreshCts?.Dispose();
                _refreshCts = new CancellationTokenSource();
                ct = _refreshCts.Token;
            }

            try
            {
                await _uiThreadHelper.RunOnUIThreadAsync(() =>
                {
                    if (seq == _refreshSeq) IsBusy = true;
                });

                // The raw text is trimmed here; the "TL:"/"L:" prefix is handled later by
                // ParseCode.
                var code = (SearchCode ?? string.Empty).Trim();
                if (string.IsNullOrWhiteSpace(code))
                {
                    await ResetUiStateAsync(clearProducts: true);
                    return;
                }

                // Lot histories fetched during this run, keyed by lot code and product;
                // ResolveLotCodeAsync seeds it so the genealogy does not query the same lot twice.
                var historyCache = new Dictionary<(string LotCode, Guid? ProductId), List<StockMovement>>();

                // Cancellation is checked after each awaited stage so an outdated run stops before
                // it writes to the UI.
                var start = await ResolveStartAsync(code, historyCache, ct);
                if (ct.IsCancellationRequested) return;

                if (start is null || start.Lots.Count == 0)
                {
                    await ResetUiStateAsync(clearProducts: true);
                    return;
                }

                // Written only after a successful resolution; ResetUiStateAsync clears it
                // otherwise.
                _lastStartKind = start.Kind;

                // One product per distinct product id among the start lots, skipping lots without
                // a product entity.
                var products = start.Lots
                    .Select(l => l.Product)
                    .Where(p => p != null)
                    .DistinctBy(p => p!.Id)
                    .Select(p => p!)
                    .ToList();

                await _uiThreadHelper.RunOnUIThreadAsync(() =>
                {
                    // Flag on, so clearing and refilling ProductOptions and setting
                    // SelectedProductOption do not start a new refresh from
                    // OnSelectedProductOptionChanged.
                    _suppressProductChanged = true;
                    try
                    {
                        var prevId = SelectedProductOption?.Id;
                        ProductOptions.Clear();
                        ProductOptions.Add(new ProductOption(null, "Todos", null));
                        foreach (var p in products)
                            ProductOptions.Add(new ProductOption(p.Id, p.Name, p));
                        CanSelectProduct = products.Count > 1;
                        SelectedProductOption = prevId is not null
                            ? ProductOptions.FirstOrDefault(o => o.Id == prevId) ?? ProductOptions.First()
                            : ProductOptions.FirstOrDefault(o => o.Id is null);
                    }
                    finally
                    {
                        _suppressProductChanged = false;
                    }
                });

                if (ct.IsCancellationRequested) return;

                // Read after the options were rebuilt, so a product that vanished from the new
                // result no longer filters the lots.
                var selectedProdId = SelectedProductOption?.Id;
                if (selectedProdId.HasValue)
                {
                    start.Lots = start.Lots
                        .Where(l => l.ProductId == selectedProdId)
                        .ToList();
                }

                // Movements per document and per (document, output lot); like historyCache they
                // live only for this run, so each refresh reads fresh data.
                var docMovCache = new Dictionary<Guid, List<StockMovement>>();
                var docMovByOutputLotCache = new Dictionary<(Guid DocId, Guid OutputLotId), List<StockMovement>>();

                List<TraceNode> roots;
                if (TraceDirection == TraceDirection.Backward)
                {
                    roots = await BuildBackwardGenealogyAsync(start, historyCache, docMovCache, docMovByOutputLotCache, ct);
                }
                else
                {
                    roots = await BuildForwardGenealogyAsync(start, historyCache, docMovCache, ct);
                }

                if (ct.IsCancellationRequested) return;

                // Counted before the UI hop so the handler only copies numbers.
                var rootCount = roots.Count;
                var nodeCount = CountNodes(roots);
                var mbEntries = await ComputeLpMassBalanceAsync(roots, docMovCache, ct);
                if (ct.IsCancellationRequested) return;

                // Items, the counters and MassBalanceEntries are replaced in the same UI-thread
                // call, so bindings never see a tree paired with an older balance.
                await _uiThreadHelper.RunOnUIThreadAsync(() =>
                {
                    Items.Clear();
                    foreach (var r in roots) Items.Add(r);
                    _lastRootCount = rootCount;
                    _lastNodeCount = nodeCount;

                    MassBalanceEntries.Clear();
                    foreach (var entry in mbEntries) MassBalanceEntries.Add(entry);

                    OnPropertyChanged(nameof(ScopeSummary));
                    OnPropertyChanged(nameof(NodeCount));
                    OnPropertyChanged(nameof(RootCount));

                    NotifyMassBalance();
                });
            }
            catch (OperationCanceledException) { }
            catch (Exception ex)
            {
                // Only the message is shown and the previous result stays on screen; the finally
                // block still clears the busy flag.
                _messageDialogService.ShowError("Erro ao atualizar", ex.Message);
            }
            finally
            {
                // Runs for success, early return, cancellation and error alike; an outdated run
                // leaves IsBusy to the newest run.
                await _uiThreadHelper.RunOnUIThreadAsync(() =>
                {
                    if (seq == _refreshSeq) IsBusy = false;
                    OnPropertyChanged(nameof(ShowEmptyState));
                });
            }
        }

        private Task ResetUiStateAsync(bool clearProducts)
        {
            return _uiThreadHelper.RunOnUIThreadAsync(() =>
            {
                Items.Clear();
                SelectedLot = null;
                _lastRootCount = 0;
                _lastNodeCount = 0;
                _lastStartKind = TraceStartKind.Unknown;
                MassBalanceEntries.Clear();
                if (clearProducts)
                {
                    _suppressProductChanged = true;
                    try
                    {
                        ProductOptions.Clear();
                        ProductOptions.Add(new ProductOption(null, "Todos", null));
                        SelectedProductOption = ProductOptions.FirstOrDefault();
                        CanSelectProduct = false;
                    }
                    finally
                    {
                        _suppressProductChanged = false;
                    }
                }
                OnPropertyChanged(nameof(ScopeSummary));
                OnPropertyChanged(nameof(ShowEmptyState));
                OnPropertyChanged(nameof(NodeCount));
                OnPropertyChanged(nameof(RootCount));
                NotifyMassBalance();
            });
        }

        /// <summary>
        /// Chooses how the code is read: "L:" goes straight to the lot-code lookup, while "TL:" and
        /// unprefixed codes first try trade lots and fall back to the lot-code lookup with the same
        /// text when none match. Returns null when neither finds anything.
        /// </summary>
        private async Task<StartResolution?> ResolveStartAsync(
            string code,
            Dictionary<(string LotCode, Guid? ProductId), List<StockMovement>> historyCache,
            CancellationToken ct)
        {
            var (kind, normalized) = ParseCode(code);

            // For example "TL:ABC" and "ABC" both query trade lot "ABC" first, while "L:ABC" skips
            // that query.
            if (kind != TraceStartKind.LotCode)
            {
                var lotsByTl = await GetLotsByTradeLotAsync(normalized!, ct).ConfigureAwait(false);
                if (lotsByTl.Count > 0)
                {
                    // Lots without a code are skipped, and a lot code with the same product
                    // appears once even if several lots share it.
                    var startLots = lotsByTl
                        .Where(l => !string.IsNullOrWhiteSpace(l.Code))
                        .Select(l => new StartLot(l.Code!, l.ProductId, l.Product, l))
                        .DistinctBy(x => (x.LotCode, x.ProductId))
                        .ToList();
                    return new StartResolution(TraceStartKind.TradeLot, startLots);
                }
            }

            var startsByLot = await ResolveLotCodeAsync(normalized!, historyCache, ct).ConfigureAwait(false);
            if (startsByLot.Count > 0)
            {
                return new StartResolution(TraceStartKind.LotCode, startsByLot);
            }

            return null;
        }

        /// <summary>
        /// Strips a case-insensitive "TL:" or "L:" prefix and surrounding spaces, e.g. " tl: ABC "
        /// gives (TradeLot, "ABC") and "ABC" gives (Unknown, "ABC"). "TL:" is tested first, so
        /// "TL:" is never taken for "L:".
        /// </summary>
        private static (TraceStartKind Kind, string? Normalized) ParseCode(string raw)
        {
            var trimmed = (raw ?? string.Empty).Trim();
            if (trimmed.StartsWith("TL:", StringComparison.OrdinalIgnoreCase))
                return (TraceStartKind.TradeLot, trimmed[3..].Trim());
            if (trimmed.StartsWith("L:", StringComparison.OrdinalIgnoreCase))
                return (TraceStartKind.LotCode, trimmed[2..].Trim());
            return (TraceStartKind.Unknown, trimmed);
        }

        /// <summary>
        /// Loads the lots tied to a trade-lot code together with their TradeLot and Product; a null
        /// result from the service becomes an empty list.
        /// </summary>
        private async Task<List<Lot>> GetLotsByTradeLotAsync(string tradeLotCode, CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();
            var filter = new LotFilter
            {
                LotTypeIds = null,
                TradeLotCode = tradeLotCode
            };

            var lots = await _lotService.GetAllAsync(
                filter,
                new[] { nameof(Lot.TradeLot), nameof(Lot.Product) },
                filterDeleted: false).ConfigureAwait(false);
            return lots ?? new List<Lot>();
        }

        /// <summary>
        /// Looks up the stock history of a lot code within the DateFrom/DateTo range and yields one
        /// StartLot per distinct (lot code, product) pair found in it, taking the product and lot
        /// entities from the first movement of each pair.
        /// </summary>
        private async Task<List<StartLot>> ResolveLotCodeAsync(
            string lotCode,
            Dictionary<(string LotCode, Guid? ProductId), List<StockMovement>> historyCache,
            CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();
            var filter = new InventoryFilter
            {
                LotCode = lotCode,
                IncludeVirtual = true,
                StartDate = DateFrom,
                EndDate = DateTo
            };

            var history = await _inventoryService.GetStockHistoryAsync(filter).ConfigureAwait(false)
                ?? new List<StockMovement>();

            // Stored under a null product so a later GetHistoryCachedAsync for this code without a
            // product reuses this history instead of querying again.
            historyCache.TryAdd((lotCode, null), history);

            // Movements without a lot or with a blank lot code cannot start a trace and are
            // dropped.
            var groups = history
                .Where(m => m.Lot != null && !string.IsNullOrWhiteSpace(m.Lot.Code))
                .GroupBy(m => new { m.Lot!.Code, m.ProductId })
                .ToList();

            if (groups.Count == 0)
            {
                return new List<StartLot>();
            }

            return groups
                .Select(g =>
                {
                    var first = g.First();
                    return new StartLot(g.Key.Code, g.Key.ProductId, first.Product, first.Lot);
                })
                .DistinctBy(x => (x.LotCode, x.ProductId))
                .ToList();
        }

        /// <summary>
        /// Per-run cache of lot history keyed by (lot code, product id); the date range is applied
        /// to each query, and a product id, when given, narrows the query to that product.
        /// </summary>
        private async Task<List<StockMovement>> GetHistoryCachedAsync(
            Dictionary<(string LotCode, Guid? ProductId), List<StockMovement>> cache,
            string lotCode,
            Guid? productId,
            CancellationToken ct)
        {
            var key = (lotCode, productId);
            // A cache hit returns even when cancellation has been requested; the check below only
            // guards new queries.
            if (cache.TryGetValue(key, out var cached)) return cached;

            ct.ThrowIfCancellationRequested();

            var filter = new InventoryFilter
            {
                LotCode = lotCode,
                IncludeVirtual = true,
                StartDate = DateFrom,
                EndDate = DateTo
            };

            if (productId != null)
            {
                filter.ProductIds = new List<Guid> { productId.Value };
            }

            var history = await _inventoryService.GetStockHistoryAsync(filter).ConfigureAwait(false)
                ?? new List<StockMovement>();

            cache[key] = history;
            return history;
        }

        /// <summary>
        /// All movements of one document, without the date range, so a document's full content is
        /// seen even when the screen filters dates.
        /// </summary>
        private async Task<List<StockMovement>> GetDocMovsCachedAsync(
            Dictionary<Guid, List<StockMovement>> cache,
            Guid docId,
            CancellationToken ct)
        {
            if (cache.TryGetValue(docId, out var cached)) return cached;
            ct.ThrowIfCancellationRequested();

            var filter = new InventoryFilter
            {
                DocumentId = docId,
                IncludeVirtual = true
            };

            var movs = await _inventoryService.GetStockHistoryAsync(filter).ConfigureAwait(false)
                ?? new List<StockMovement>();

            cache[docId] = movs;
            return movs;
        }

        /// <summary>
        /// Movements of one document restricted to one output lot, cached per (document, output
        /// lot) pair.
        /// </summary>
        private async Task<List<StockMovement>> GetDocMovsForOutputLotCachedAsync(
            Dictionary<(Guid DocId, Guid OutputLotId), List<StockMovement>> cache,
            Guid docId,
            Guid outputLotId,
            CancellationToken ct)
        {
            var key = (docId, outputLotId);
            if (cache.TryGetValue(key, out var cached)) return cached;
            ct.ThrowIfCancellationRequested();

            var filter = new InventoryFilter
            {
                DocumentId = docId,
                IncludeVirtual = true,
                OutputLotId = outputLotId
            };

            var movs = await _inventoryService.GetStockHistoryAsync(filter).ConfigureAwait(false)
                ?? new List<StockMovement>();

            cache[key] = movs;
            return movs;
        }

        /// <summary>
        /// Each test is false for a null document, because the lifted comparison of a null type id
        /// is false.
        /// </summary>
        private static bool IsLp(Document? d) => d?.DocumentTypeId == DocumentType.LPId;
        private static bool IsRm(Document? d) => d?.DocumentTypeId == DocumentType.RMId;
        private static bool IsEx(Document? d) => d?.DocumentTypeId == DocumentType.EXId;
        private static bool IsIdentityCreatorDoc(Document? d) => IsLp(d) || IsRm(d);

        /// <summary>
        /// A creator movement books stock into a real (non-virtual) location on a production (LP)
        /// or receiving (RM) document, that is, where a lot came into stock.
        /// </summary>
        private static bool IsCreatorMovement(StockMovement m)
        {
            return m.Direction == StockMovementDirection.Credit &&
                   m.ToLocation != null &&
                   !m.ToLocation.IsVirtual &&
                   IsIdentityCreatorDoc(m.Document);
        }

        /// <summary>
        /// An LP credit into a virtual location counts as an input consumed by production.
        /// </summary>
        private static bool IsLpInputToVirtual(StockMovement m)
        {
            if (!IsLp(m.Document)) return false;
            if (m.Direction != StockMovementDirection.Credit) return false;
            return m.ToLocation?.IsVirtual == true;
        }

        /// <summary>
        /// An LP credit into a real location counts as an output produced.
        /// </summary>
        private static bool IsLpOutputToReal(StockMovement m)
        {
            return IsLp(m.Document) &&
                   m.Direction == StockMovementDirection.Credit &&
                   m.ToLocation != null &&
                   !m.ToLocation.IsVirtual;
        }

        /// <summary>
        /// Readable kind for a document node; other document types show their type id, and a null
        /// document shows "-".
        /// </summary>
        private static string KindForDoc(Document? d)
        {
            if (IsLp(d)) return "Produção";
            if (IsRm(d)) return "Recebimento";
            if (IsEx(d)) return "Expedição";
            return d?.DocumentTypeId.ToString() ?? "-";
        }

        /// <summary>
        /// Builds one subtree per start lot, tracing each back to the documents that created it; a
        /// trade-lot search puts all those subtrees under one group root.
        /// </summary>
        private async Task<List<TraceNode>> BuildBackwardGenealogyAsync(
            StartResolution start,
            Dictionary<(string LotCode, Guid? ProductId), List<StockMovement>> historyCache,
            Dictionary<Guid, List<StockMovement>> docMovCache,
            Dictionary<(Guid DocId, Guid OutputLotId), List<StockMovement>> docMovByOutputLotCache,
            CancellationToken ct)
        {
            var roots = new List<TraceNode>();

            TraceNode? groupRoot = null;
            if (start.Kind == TraceStartKind.TradeLot)
            {
                // The root name is the trade-lot code without any typed prefix, with "TL:" added in
                // front.
                groupRoot = new TraceNode { Name = "TL:" + ParseCode(SearchCode).Normalized, Kind = "TradeLot" };
                roots.Add(groupRoot);
            }

            // Shared by all start lots, so a lot reached again with the same product and cutoff is
            // not expanded a second time.
            var visited = new HashSet<string>();

            foreach (var startLot in start.Lots)
            {
                ct.ThrowIfCancellationRequested();

                var lotRoot = new TraceNode
                {
                    Name = startLot.LotCode,
                    Kind = "Lote",
                    Product = startLot.Product,
                    Lot = startLot.Lot
                };

                await Backward_LotToCreatorsAsync(
                    lotRoot,
                    startLot.LotCode,
                    startLot.ProductId,
                    cutoff: null,
                    historyCache,
                    docMovCache,
                    docMovByOutputLotCache,
                    ct,
                    visited).ConfigureAwait(false);

                if (groupRoot != null)
                {
                    groupRoot.Children.Add(lotRoot);
                }
                else
                {
                    roots.Add(lotRoot);
                }
            }

            return roots;
        }

        /// <summary>
        /// Adds one child per creator document of the lot, newest first, and for qualifying
        /// production documents descends into the consumed components, which in turn recurse here.
        /// </summary>
        private async Task Backward_LotToCreatorsAsync(
            TraceNode parent,
            string lotCode,
            Guid? productId,
            DateTime? cutoff,
            Dictionary<(string LotCode, Guid? ProductId), List<StockMovement>> historyCache,
            Dictionary<Guid, List<StockMovement>> docMovCache,
            Dictionary<(Guid DocId, Guid OutputLotId), List<StockMovement>> docMovByOutputLotCache,
            CancellationToken ct,
            HashSet<string> visited)
        {
            ct.ThrowIfCancellationRequested();

            // The key includes the cutoff, so the same lot can be expanded again when reached for
            // a different consumption date, while an identical path stops and cannot loop.
            var key = $"B:LOT:{lotCode}:{productId}:{cutoff?.ToString("O") ?? "-"}";
            if (!visited.Add(key)) return;

            var history = await GetHistoryCachedAsync(historyCache, lotCode, productId, ct).ConfigureAwait(false);

            // Only creations at or before the cutoff count, so a component shows the lots created
            // before it was consumed; movements are grouped per document and production batch.
            var creators = history
                .Where(IsCreatorMovement)
                .Where(m => cutoff == null || m.Date <= cutoff.Value)
                .GroupBy(m => new { DocId = m.Document!.Id!.Value, BatchId = m.ProductionBatch?.Id })
                .OrderByDescending(g => g.Max(x => x.Date))
                .ToList();

            foreach (var g in creators)
            {
                ct.ThrowIfCancellationRequested();

                // The node shows the newest date and the sum of absolute quantities of its group.
                var first = g.First();
                var doc = first.Document;
                var docNode = new TraceNode
                {
                    Name = doc!.Barcode,
                    Kind = KindForDoc(doc),
                    Document = doc,
                    Product = first.Product,
                    Lot = first.Lot,
                    Supplier = first.Supplier,
                    Customer = first.Customer,
                    Date = g.Max(x => x.Date),
                    Quantity = g.Sum(x => Math.Abs(x.Quantity)),
                    UOM = first.UOM,
                    MovementDirection = StockMovementDirection.Credit
                };

                parent.Children.Add(docNode);

                // Only LP documents whose output lot is a finished product or industry egg are
                // traced into components; RM documents end the branch as received goods.
                if (IsLp(doc) && doc.Id.HasValue)
                {
                    // Falls back to the parent's lot when the movement has none.
                    var lotForOutput = first.Lot ?? parent.Lot;
                    if (lotForOutput?.LotTypeId == LotType.FinishedProductId ||
                        lotForOutput?.LotTypeId == LotType.IndustryEggId)
                    {
                        if (lotForOutput.Id.HasValue)
                        {
                            await Backward_LpToComponentsAsync(
                                docNode,
                                doc.Id.Value,
                                g.Key.BatchId,
                                lotForOutput.Id.Value,
                                historyCache,
                                docMovCache,
                                docMovByOutputLotCache,
                                ct,
                                visited).ConfigureAwait(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one child per component consumed by an LP document, narrowed to one output lot and
        /// one production batch when those are known, and traces each component lot back with its
        /// consumption date as cutoff.
        /// </summary>
        private async Task Backward_LpToComponentsAsync(
            TraceNode lpDocNode,
            Guid docId,
            Guid? batchId,
            Guid? outputLotId,
            Dictionary<(string LotCode, Guid? ProductId), List<StockMovement>> historyCache,
            Dictionary<Guid, List<StockMovement>> docMovCache,
            Dictionary<(Guid DocId, Guid OutputLotId), List<StockMovement>> docMovByOutputLotCache,
            CancellationToken ct,
            HashSet<string> visited)
        {
            ct.ThrowIfCancellationRequested();

            List<StockMovement> docMovs;
            // With an output lot the query only returns that lot's part of the document; without
            // one the whole document is used.
            if (outputLotId.HasValue)
            {
                docMovs = await GetDocMovsForOutputLotCachedAsync(docMovByOutputLotCache, docId, outputLotId.Value, ct).ConfigureAwait(false);
            }
            else
            {
                docMovs = await GetDocMovsCachedAsync(docMovCache, docId, ct).ConfigureAwait(false);
            }

            // A document with several production batches keeps only the movements of the batch
            // that created the parent lot.
            if (batchId != null)
            {
                docMovs = docMovs
                    .Where(m => m.ProductionBatch?.Id == batchId)
                    .ToList();
            }

            // Inputs are grouped by product and lot code, so repeated consumptions of one lot form
            // a single component node.
            var components = docMovs
                .Where(IsLpInputToVirtual)
                .GroupBy(m => new { ProdId = m.ProductId, LotCode = m.Lot?.Code })
                .OrderByDescending(g => g.Max(x => x.Date))
                .ToList();

            foreach (var g in components)
            {
                ct.ThrowIfCancellationRequested();

                var first = g.First();
                var qty = g.Sum(x => Math.Abs(x.Quantity));
                var maxDate = g.Max(x => x.Date);

                var compNode = new TraceNode
                {
                    Name = first.Product?.Name ?? "(componente)",
                    Kind = "Componente",
                    Product = first.Product,
                    Lot = first.Lot,
                    Date = maxDate,
                    Quantity = qty,
                    UOM = first.UOM,
                    MovementDirection = StockMovementDirection.Debit
                };

                lpDocNode.Children.Add(compNode);

                // A component without a lot code cannot be traced further and remains a leaf.
                if (first.Lot != null && !string.IsNullOrWhiteSpace(first.Lot.Code))
                {
                    await Backward_LotToCreatorsAsync(
                        compNode,
                        first.Lot.Code,
                        g.Key.ProdId,
                        maxDate,
                        historyCache,
                        docMovCache,
                        docMovByOutputLotCache,
                        ct,
                        visited).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Builds one subtree per start lot, tracing where it went: expeditions and production
        /// documents it fed, then the lots those produced.
        /// </summary>
        private async Task<List<TraceNode>> BuildForwardGenealogyAsync(
            StartResolution start,
            Dictionary<(string LotCode, Guid? ProductId), List<StockMovement>> historyCache,
            Dictionary<Guid, List<StockMovement>> docMovCache,
            CancellationToken ct)
        {
            var roots = new List<TraceNode>();

            TraceNode? groupRoot = null;
            if (start.Kind == TraceStartKind.TradeLot)
            {
                // The forward group root is named like the backward root.
                groupRoot = new TraceNode { Name = "TL:" + ParseCode(SearchCode).Normalized, Kind = "TradeLot" };
                roots.Add(groupRoot);
            }

            // Shared by all start lots so a lot reachable from two starts, or through a loop of
            // productions, is expanded only once.
            var visited = new HashSet<string>();

            foreach (var startLot in start.Lots)
            {
                ct.ThrowIfCancellationRequested();

                var lotRoot = new TraceNode
                {
                    Name = startLot.LotCode,
                    Kind = "Lote",
                    Product = startLot.Product,
                    Lot = startLot.Lot
                };

                await Forward_FromLotAsync(
                    lotRoot,
                    startLot.LotCode,
                    startLot.ProductId,
                    historyCache,
                    docMovCache,
                    ct,
                    visited).ConfigureAwait(false);

                if (groupRoot != null)
                {
                    groupRoot.Children.Add(lotRoot);
                }
                else
                {
                    roots.Add(lotRoot);
                }
            }

            return roots;
        }

        /// <summary>
        /// Adds the lot's expeditions, then each LP document that consumed it with the lots it
        /// produced, recursing into each produced lot.
        /// </summary>
        private async Task Forward_FromLotAsync(
            TraceNode lotNode,
            string lotCode,
            Guid? productId,
            Dictionary<(string LotCode, Guid? ProductId), List<StockMovement>> historyCache,
            Dictionary<Guid, List<StockMovement>> docMovCache,
            CancellationToken ct,
            HashSet<string> visited)
        {
            ct.ThrowIfCancellationRequested();

            // No date in the key: in the forward direction a lot with a given product is expanded
            // once per tree.
            var key = $"F:LOT:{lotCode}:{productId}";
            if (!visited.Add(key)) return;

            var history = await GetHistoryCachedAsync(historyCache, lotCode, productId, ct).ConfigureAwait(false);

            // Expeditions are grouped per document and listed oldest first.
            var expeditions = history
                .Where(m => IsEx(m.Document))
                .GroupBy(m => m.Document!.Id!.Value)
                .OrderBy(x => x.Min(m => m.Date))
                .ToList();

            foreach (var docGroup in expeditions)
            {
                var first = docGroup.First();
                var doc = first.Document!;

                lotNode.Children.Add(new TraceNode
                {
                    Name = doc.Barcode,
                    Kind = "Expedição",
                    Document = doc,
                    Product = first.Product,
                    Lot = first.Lot,
                    Customer = first.Customer,
                    Date = docGroup.Min(m => m.Date),
                    // A shipment may book the lot both out of the store and into the customer; both
                    // sides are the same goods, so the larger side is the shipped quantity.
                    Quantity = Math.Max(
                        docGroup.Where(m => m.Direction == StockMovementDirection.Debit).Sum(m => Math.Abs(m.Quantity)),
                        docGroup.Where(m => m.Direction != StockMovementDirection.Debit).Sum(m => Math.Abs(m.Quantity))),
                    UOM = first.UOM,
                    MovementDirection = StockMovementDirection.Debit
                });
            }

            // Production inputs of this lot, grouped per LP document and production batch, oldest
            // first.
            var inputDocs = history
                .Where(IsLpInputToVirtual)
                .GroupBy(m => new { DocId = m.Document!.Id!.Value, BatchId = m.ProductionBatch?.Id })
                .OrderBy(g => g.Min(x => x.Date))
                .ToList();

            foreach (var g in inputDocs)
            {
                ct.ThrowIfCancellationRequested();

                var firstInput = g.First();
                var lpDoc = firstInput.Document!;

                var lpNode = new TraceNode
                {
                    Name = lpDoc.Barcode,
                    Kind = "Produção",
                    Document = lpDoc,
                    Date = g.Min(x => x.Date),
                    Quantity = g.Sum(x => Math.Abs(x.Quantity)),
                    UOM = firstInput.UOM,
                    MovementDirection = StockMovementDirection.Credit
                };

                lotNode.Children.Add(lpNode);

                // The whole document is loaded so its outputs can be found, then narrowed to the
                // batch that consumed this lot.
                var docMovs = await GetDocMovsCachedAsync(docMovCache, lpDoc.Id!.Value, ct).ConfigureAwait(false);

                if (g.Key.BatchId != null)
                {
                    docMovs = docMovs
                        .Where(m => m.ProductionBatch?.Id == g.Key.BatchId)
                        .ToList();
                }

                // Outputs into real locations with a lot code, one node per (lot code, product),
                // oldest first.
                var outs = docMovs
                    .Where(IsLpOutputToReal)
                    .Where(m => m.Lot != null && !string.IsNullOrWhiteSpace(m.Lot.Code))
                    .GroupBy(m => new { Code = m.Lot!.Code!, ProdId = m.ProductId })
                    .OrderBy(x => x.Min(m => m.Date))
                    .ToList();

                foreach (var outGroup in outs)
                {
                    var outFirst = outGroup.First();
                    var outNode = new TraceNode
                    {
                        Name = outGroup.Key.Code,
                        Kind = "Lote",
                        Product = outFirst.Product,
                        Lot = outFirst.Lot,
                        Date = outGroup.Max(x => x.Date),
                        Quantity = outGroup.Sum(x => Math.Abs(x.Quantity)),
                        UOM = outFirst.UOM,
                        MovementDirection = StockMovementDirection.Credit
                    };

                    lpNode.Children.Add(outNode);

                    // The recursion continues from each produced lot; the visited set stops it
                    // when that lot was already expanded.
                    await Forward_FromLotAsync(
                        outNode,
                        outGroup.Key.Code,
                        outGroup.Key.ProdId,
                        historyCache,
                        docMovCache,
                        ct,
                        visited).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Quantity in base units: absolute quantity times the unit factor, e.g. -12 with factor 30
        /// gives 360; a factor of zero or less leaves the quantity as is.
        /// </summary>
        private static decimal BaseQty(StockMovement m)
            => m.UOMFactor > 0 ? Math.Abs(m.Quantity) * m.UOMFactor : Math.Abs(m.Quantity);

        /// <summary>
        /// Label for an output line: a defect name wins, otherwise "Grau" plus the grade and the
        /// size joined by " · ", otherwise the product name; an empty string for a null product.
        /// </summary>
        private static string GetOutputCategory(Product? product)
        {
            if (product is null) return string.Empty;
            if (product.EggDefect is not null) return product.EggDefect.Name;
            var parts = new List<string>(2);
            if (product.EggGrade is not null) parts.Add($"Grau {product.EggGrade.Name}");
            if (product.EggSize is not null) parts.Add(product.EggSize.Name);
            return parts.Count > 0 ? string.Join(" · ", parts) : product.Name;
        }

        /// <summary>
        /// A product is an egg product when it carries an egg grade, size or defect.
        /// </summary>
        private static bool IsEggProduct(Product? product) =>
            product is not null && (product.EggGrade is not null || product.EggSize is not null || product.EggDefect is not null);

        /// <summary>
        /// Builds one mass-balance entry per distinct LP document found anywhere in the tree,
        /// comparing what the document consumed with what it produced in base units and splitting
        /// the outputs per product.
        /// </summary>
        private async Task<List<MassBalanceEntry>> ComputeLpMassBalanceAsync(
            List<TraceNode> roots,
            Dictionary<Guid, List<StockMovement>> docMovCache,
            CancellationToken ct)
        {
            // The first node met per document id wins, and its date becomes the entry date.
            var lpDocs = new Dictionary<Guid, TraceNode>();

            static void Walk(IEnumerable<TraceNode> nodes, Action<TraceNode> act)
            {
                foreach (var n in nodes)
                {
                    act(n);
                    if (n.Children.Count > 0) Walk(n.Children, act);
                }
            }

            // Pre-order walk over all roots and their descendants.
            Walk(roots, node =>
            {
                if (node.Document?.DocumentTypeId == DocumentType.LPId && node.Document?.Id is { } docId)
                    lpDocs.TryAdd(docId, node);
            });

            if (lpDocs.Count == 0) return new List<MassBalanceEntry>();

            var entries = new List<MassBalanceEntry>();

            foreach (var (lpDocId, lpNode) in lpDocs)
            {
                ct.ThrowIfCancellationRequested();

                // The whole document is read here, not one batch or output lot, so the balance
                // covers the entire production document.
                var docMovs = await GetDocMovsCachedAsync(docMovCache, lpDocId, ct).ConfigureAwait(false);

                // Both sets are Credit movements on the LP document: those into a virtual location
                // are the inputs consumed, those into a real location are the outputs produced.
                var creditVirtual = docMovs.Where(m => m.Direction == StockMovementDirection.Credit && m.ToLocation?.IsVirtual == true).ToList();
                var creditReal = docMovs.Where(m => m.Direction == StockMovementDirection.Credit && m.ToLocation != null && !m.ToLocation.IsVirtual).ToList();

                var inputsBase = creditVirtual.Sum(BaseQty);
                decimal outputsBase = creditReal.Sum(BaseQty);

                // A document with neither inputs nor outputs adds no entry.
                if (inputsBase == 0m && outputsBase == 0m) continue;

                var eggInputsBase = creditVirtual.Where(m => IsEggProduct(m.Product)).Sum(BaseQty);

                // When no input is an egg product, all inputs are used as the base, so the yield
                // still has a denominator.
                if (eggInputsBase == 0m) eggInputsBase = inputsBase;

                // Outputs are summed per product, largest first, each with its share of the egg
                // inputs, e.g. 460 out of 1000 gives a coefficient of 46.
                var outputLines = creditReal
                    .GroupBy(m => m.ProductId)
                    .Select(g =>
                    {
                        var first = g.First();
                        var name = first.Product?.Name ?? "(?)";
                        var qty = g.Sum(BaseQty);
                        // No coefficient when the base is zero, which happens only when the
                        // document has no inputs at all.
                        decimal? coeff = eggInputsBase > 0 ? qty / eggInputsBase * 100m : null;
                        return new MassBalanceOutputLine
                        {
                            ProductName = name,
                            ProductCode = first.Product?.Code ?? "-",
                            BaseQty = qty,
                            Unit = first.Product?.MeasurementUnit?.Code,
                            Category = GetOutputCategory(first.Product),
                            MbCoefficientPct = coeff
                        };
                    })
                    .OrderByDescending(l => l.BaseQty)
                    .ToList();

                // Barcode is read from the node's document, which the walk above only collects
                // when it is present.
                entries.Add(new MassBalanceEntry
                {
                    DocumentCode = lpNode.Document!.Barcode!,
                    Date = lpNode.Date,
                    InputsBase = inputsBase,
                    EggInputsBase = eggInputsBase,
                    OutputsBase = outputsBase,
                    OutputLines = outputLines
                });
            }

            // Entries are listed oldest first, matching the order of production in time.
            return entries.OrderBy(e => e.Date).ToList();
        }

        /// <summary>
        /// Counts every node in the trees, roots included, e.g. a trade-lot root over 2 lots with 3
        /// descendants each gives 1 + 2 + 6 = 9.
        /// </summary>
        private static int CountNodes(IEnumerable<TraceNode> roots)
        {
            int Walk(IEnumerable<TraceNode> nodes)
            {
                int total = 0;
                foreach (var n in nodes)
                {
                    total++;
                    if (n.Children.Count > 0)
                        total += Walk(n.Children);
                }
                return total;
            }
            return Walk(roots);
        }

        public void Dispose()
        {
            // Unhooks the handler, stops the debouncer so a scheduled call starts no run, and
            // cancels any run still in progress.
            Items.CollectionChanged -= Items_CollectionChanged;
            _refreshLotsDebounced.Dispose();
            // The same lock as RefreshLotsCoreAsync, so a run starting at the same moment cannot
            // receive a source that is being disposed.
            lock (_refreshCtsLock)
            {
                _refreshCts?.Cancel();
                _refreshCts?.Dispose();
                _refreshCts = null;
            }
        }
    }
}
