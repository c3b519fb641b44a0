/*
 * Backs a WPF traceability screen that turns a search code into a genealogy tree of lots and
 * documents and a mass balance of the production documents found in that tree. Changes to the
 * code, direction or product, and the Refresh command, all reach RefreshLotsCoreAsync through a
 * 200 ms debouncer. That method cancels any earlier run, resolves the starting lots and rebuilds
 * the product list. It then builds a backward or forward tree, sums the mass balance and publishes
 * everything on the UI thread. Per-run dictionaries cache stock-history queries, so the tree
 * builders and the mass balance share each fetched lot or document history. A sequence number lets
 * only the newest run toggle IsBusy.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data.Entities.Enums;
using Backoffice.UI.Enums;
using Backoffice.UI.Views;
using Shared.Common.Entities;
using Shared.Common.Filters;
using Shared.Common.Helpers;
using Shared.Common.Models;
using Shared.Interfaces;
using Shared.Ui.Interfaces;
using ThrottleDebounce;

namespace Backoffice.UI.ViewModels
{
    public partial class TraceabilityInvestigationVM : ObservableObject, IDisposable
    {
        /// <summary>
        /// Injected services: inventory and lot queries supply the stock movements, and the other
        /// two show errors and marshal work onto the UI thread.
        /// </summary>
        private readonly IInventoryService _inventoryService;
        private readonly ILotService _lotService;
        private readonly IMessageDialogService _messageDialogService;
        private readonly IUIThreadHelper _uiThreadHelper;

        /// <summary>
        /// Owner for the trade-lot search dialog and the target of the Close command; when it is
        /// null, the dialog opens without an owner and Close does nothing.
        /// </summary>
        public Window? Window { get; set; }

        /// <summary>
        /// Token source of the refresh currently running; each new run cancels and replaces it
        /// under _refreshCtsLock, and Dispose cancels it and sets it to null.
        /// </summary>
        private CancellationTokenSource? _refreshCts;
        private readonly object _refreshCtsLock = new();
        /// <summary>
        /// Debounced wrapper around RefreshLotsCoreAsync; bursts of calls within the 200 ms window
        /// collapse into a single refresh.
        /// </summary>
        private readonly RateLimitedFunc<Task> _refreshLotsDebounced;
        /// <summary>
        /// Incremented atomically at the start of every refresh; a run compares its own number with
        /// this field before touching IsBusy, so an older run that finishes late cannot clear the
        /// busy flag of a newer one.
        /// </summary>
        private int _refreshSeq;

        /// <summary>
        /// Results of the last published refresh, read only by ScopeSummary; ResetUiStateAsync puts
        /// them back to zero and Unknown.
        /// </summary>
        private int _lastRootCount;
        private int _lastNodeCount;
        private TraceStartKind _lastStartKind = TraceStartKind.Unknown;

        /// <summary>
        /// One extractor delegate per row type, shared by all instances, so the reflection lookup
        /// of a DataItem property happens once per type rather than on every selection change.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, Func<object, TraceabilityLotInv?>> _rowExtractors = new();

        [ObservableProperty]
        private string searchCode = string.Empty;

        [ObservableProperty]
        private TraceDirection traceDirection = TraceDirection.Backward;

        /// <summary>
        /// Whatever the view binds as the current row; OnSelectedRowChanged converts it into
        /// SelectedLot, which may be null when the row carries no TraceabilityLotInv.
        /// </summary>
        [ObservableProperty]
        private object? selectedRow;

        /// <summary>
        /// Every property that depends on the selected node is re-notified here, and the copy
        /// command re-evaluates CanCopySelectedReference whenever the selection changes.
        /// </summary>
        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(CanCopySelectedReference), nameof(HasSelection), nameof(SelectedNodeHasMassBalance),
            nameof(SelectedNodeMassBalanceSummary), nameof(SelectedNodeMassBalanceScopeText), nameof(SelectedNodeHasEggSpecificParameters))]
        [NotifyCanExecuteChangedFor(nameof(CopySelectedReferenceCommand))]
        private TraceabilityLotInv? selectedLot;

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(IsNotBusy), nameof(ShowEmptyState))]
        private bool isBusy;

        /// <summary>
        /// An option with a null Id stands for all products; OnSelectedProductOptionChanged
        /// schedules a refresh unless the change comes from the refresh itself.
        /// </summary>
        [ObservableProperty]
        private ProductOption? selectedProductOption;

        /// <summary>
        /// True only when the starting lots span more than one distinct product; ScopeSummary also
        /// reads it to decide which product name to show.
        /// </summary>
        [ObservableProperty]
        private bool canSelectProduct;

        [ObservableProperty]
        private string massBalanceTitle = "Balanço de massa";

        [ObservableProperty]
        private string massBalanceScopeText = string.Empty;

        [ObservableProperty]
        private string massBalanceNote = string.Empty;

        /// <summary>
        /// Mass-balance totals, one line per unit label; assigning a new list re-notifies
        /// HasMassBalance and MassBalanceSummaryText.
        /// </summary>
        [ObservableProperty]
        private IReadOnlyList<MassBalanceLineVM> massBalanceLines = Array.Empty<MassBalanceLineVM>();

        /// <summary>
        /// Top-level nodes of the current tree; each node holds its descendants in its own Children
        /// collection.
        /// </summary>
        public ObservableCollection<TraceabilityLotInv> Items { get; } = new();
        public ObservableCollection<ProductOption> ProductOptions { get; } = new();

        public TraceabilityInvestigationVM(
            IInventoryService inventoryService,
            ILotService lotService,
            IMessageDialogService messageDialogService,
            IUIThreadHelper uiThreadHelper)
        {
            _inventoryService = inventoryService;
            _lotService = lotService;
            _messageDialogService = messageDialogService;
            _uiThreadHelper = uiThreadHelper;

            // Any change to Items re-notifies ScopeSummary and ShowEmptyState, because both read
            // the item count or state set with it; Dispose detaches this handler.
            Items.CollectionChanged += Items_CollectionChanged;

            // debounce 200ms e chama RefreshLotsCoreAsync
            _refreshLotsDebounced =
                Debouncer.Debounce(RefreshLotsCoreAsync, TimeSpan.FromMilliseconds(200));

            // Fire-and-forget first refresh; with the initial empty SearchCode it only resets the
            // UI and the product list.
            _ = RefreshLotsDebouncedAsync();
        }

        public bool IsNotBusy => !IsBusy;

        /// <summary>
        /// The empty message appears only when a search was actually entered and finished without
        /// results; for example, an empty code with no items still shows nothing.
        /// </summary>
        public bool ShowEmptyState => !IsBusy && Items.Count == 0 && !string.IsNullOrWhiteSpace(SearchCode);

        public bool HasMassBalance => MassBalanceLines.Count > 0;

        public bool HasMassBalanceScopeText => !string.IsNullOrWhiteSpace(MassBalanceScopeText);

        public bool HasMassBalanceNote => !string.IsNullOrWhiteSpace(MassBalanceNote);

        public bool HasSelection => SelectedLot is not null;

        public bool CanCopySelectedReference => !string.IsNullOrWhiteSpace(SelectedLot?.Reference);

        public bool SelectedNodeHasMassBalance => SelectedLot?.HasMassBalance == true;

        public string SelectedNodeMassBalanceSummary => SelectedLot?.MassBalanceSummary ?? string.Empty;

        public string SelectedNodeMassBalanceScopeText => SelectedLot?.MassBalanceScopeText ?? string.Empty;

        public bool SelectedNodeHasEggSpecificParameters => SelectedLot?.HasEggSpecificParameters == true;

        /// <summary>
        /// Radio-style setter: assigning false is ignored, so only the button being checked changes
        /// TraceDirection, and the change notification then updates both IsBackward and IsForward.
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

        /// <summary>
        /// Builds the header line from the current direction, the trimmed code (prefix included),
        /// the kind of the last start and the product filter.
        /// </summary>
        public string ScopeSummary
        {
            get
            {
                var dir = TraceDirection == TraceDirection.Backward ? "Para trás" : "Para frente";
                var code = string.IsNullOrWhiteSpace(SearchCode) ? "-" : SearchCode.Trim();
                var kind = _lastStartKind switch
                {
                    TraceStartKind.TradeLot => "Lote comercial",
                    TraceStartKind.LotCode => "Lote",
                    _ => "-"
                };
                var product = SelectedProductOption?.Id is not null || !CanSelectProduct ? SelectedProductOption?.Name ?? "Todos" : "Todos";
                // Counts appear only once a tree was published; a result with 1 root and 5 nodes
                // adds " · Raízes: 1 · Nós: 5".
                var counts = _lastNodeCount > 0 ? $" · Raízes: {_lastRootCount} · Nós: {_lastNodeCount}" : string.Empty;

                return $"Direção: {dir} · Código: {code} ({kind}) · Produto: {product}{counts}";
            }
        }

        /// <summary>
        /// Joins the summaries of the mass-balance lines with " · ", or shows a dash placeholder
        /// when there are no lines.
        /// </summary>
        public string MassBalanceSummaryText
        {
            get
            {
                if (HasMassBalance)
                {
                    return string.Join(" · ", MassBalanceLines.Select(x => x.Summary));
                }

                return "Balanço de massa: -";
            }
        }

        private void Items_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(nameof(ScopeSummary));
            OnPropertyChanged(nameof(ShowEmptyState));
        }

        /// <summary>
        /// Resolves a bound row to a node: null gives null, a TraceabilityLotInv is returned as is,
        /// and any other type is read through its public DataItem property.
        /// </summary>
        private static TraceabilityLotInv? ExtractTraceabilityLot(object? row)
        {
            if (row is null)
            {
                return null;
            }

            if (row is TraceabilityLotInv direct)
            {
                return direct;
            }

            var type = row.GetType();
            // The factory is static and is cached per type; a type without DataItem maps to a
            // delegate that always returns null, and a DataItem holding another type also gives
            // null through the as cast.
            return _rowExtractors.GetOrAdd(type, static t =>
            {
                var prop = t.GetProperty("DataItem");
                if (prop is null)
                {
                    return static _ => null;
                }

                return obj => prop.GetValue(obj) as TraceabilityLotInv;
            })(row);
        }

        /// <summary>
        /// Routes through the debouncer, like every other trigger, so a manual refresh also cancels
        /// and replaces a run in progress.
        /// </summary>
        [RelayCommand]
        private Task Refresh() => RefreshLotsDebouncedAsync();

        [RelayCommand]
        private void CodeClear()
        {
            // Clearing the code fires OnSearchCodeChanged, whose refresh then resets the tree, the
            // mass balance and the product list.
            SearchCode = string.Empty;
        }

        [RelayCommand]
        private void CodeSearch()
        {
            // Shows the trade-lot search dialog modally; the result is prefixed with "TL:", so
            // ParseCode resolves it as a trade lot first.
            var wnd = new TradeLotSearchWindow
            {
                Owner = Window
            };

            var ok = wnd.ShowDialog();
            // The method returns early only on an explicit false result, a missing Result or a
            // blank code; a null dialog result with a usable Result still sets the code.
            if (ok == false || wnd.Result is null || string.IsNullOrWhiteSpace(wnd.Result.Code))
            {
                return;
            }

            SearchCode = "TL:" + wnd.Result.Code.Trim();
        }

        [RelayCommand(CanExecute = nameof(CanCopySelectedReference))]
        private void CopySelectedReference()
        {
            // Re-checks the reference even though CanExecute guards the command, because the
            // command can still be invoked directly.
            var text = SelectedLot?.Reference;
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            Clipboard.SetText(text);
        }

        [RelayCommand]
        private void Close()
        {
            Window?.Close();
        }

        /// <summary>
        /// Called on every edit of the code; the header and empty state update at once, while the
        /// debounced refresh runs only after input pauses for 200 ms.
        /// </summary>
        partial void OnSearchCodeChanged(string oldValue, string newValue)
        {
            OnPropertyChanged(nameof(ScopeSummary));
            OnPropertyChanged(nameof(ShowEmptyState));
            _ = RefreshLotsDebouncedAsync();
        }

        /// <summary>
        /// The direction affects the two radio properties, the header and the shape of the tree, so
        /// all of them are refreshed.
        /// </summary>
        partial void OnTraceDirectionChanged(TraceDirection oldValue, TraceDirection newValue)
        {
            OnPropertyChanged(nameof(IsBackward));
            OnPropertyChanged(nameof(IsForward));
            OnPropertyChanged(nameof(ScopeSummary));
            _ = RefreshLotsDebouncedAsync();
        }

        partial void OnSelectedRowChanged(object? oldValue, object? newValue)
        {
            SelectedLot = ExtractTraceabilityLot(newValue);
        }

        /// <summary>
        /// Raised while a refresh or reset fills ProductOptions, so that selecting an option from
        /// code does not schedule another refresh, which would rebuild the list again.
        /// </summary>
        private bool _suppressProductChanged;
        partial void OnSelectedProductOptionChanged(ProductOption? oldValue, ProductOption? newValue)
        {
            if (_suppressProductChanged)
            {
                return;
            }

            OnPropertyChanged(nameof(ScopeSummary));
            _ = RefreshLotsDebouncedAsync();
        }

        partial void OnMassBalanceScopeTextChanged(string oldValue, string newValue)
        {
            OnPropertyChanged(nameof(HasMassBalanceScopeText));
        }

        partial void OnMassBalanceNoteChanged(string oldValue, string newValue)
        {
            OnPropertyChanged(nameof(HasMassBalanceNote));
        }

        partial void OnMassBalanceLinesChanged(IReadOnlyList<MassBalanceLineVM> oldValue, IReadOnlyList<MassBalanceLineVM> newValue)
        {
            OnPropertyChanged(nameof(HasMassBalance));
            OnPropertyChanged(nameof(MassBalanceSummaryText));
        }

        /// <summary>
        /// When the debouncer's Invoke yields null, a completed task is returned, so callers always
        /// receive something they can await.
        /// </summary>
        private Task RefreshLotsDebouncedAsync() => _refreshLotsDebounced.Invoke() ?? Task.CompletedTask;

        /// <summary>
        /// One refresh pipeline: it resolves the start, rebuilds the product filter, builds the
        /// tree, sums the mass balance and publishes. Work between the UI-thread steps runs with
        /// ConfigureAwait(false), and every UI change goes through _uiThreadHelper.
        /// </summary>
        private async Task RefreshLotsCoreAsync()
        {
            CancellationToken ct;

            // Taken before the cancellation swap, so a newer run always holds a higher number than
            // any run it cancels.
            var seq = Interlocked.Increment(ref _refreshSeq);

            // Cancels the previous run's token before replacing it; under the lock, two runs
            // cannot both keep a token source that is still live.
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
                    if (seq == _refreshSeq)
                    {
                        IsBusy = true;
                    }
                });

                // A blank code, after trimming, resets everything, including the product list,
                // since there is no start to filter.
                var rawCode = (SearchCode ?? string.Empty).Trim();
                if (string.IsNullOrWhiteSpace(rawCode))
                {
                    await ResetUiStateAsync(clearProducts: true);
                    return;
                }

                // Per-run caches shared by start resolution, both tree builders and the mass
                // balance; keys are (lot code, product or null), document id, and (document id,
                // output lot id).
                var historyCache =
                    new Dictionary<(string LotCode, Guid? ProductId), List<Shared.Common.Models.StockMovement>>();

                var docMovCache = new Dictionary<Guid, List<Shared.Common.Models.StockMovement>>();
                var docMovByOutputLotCache = new Dictionary<(Guid DocId, Guid OutputLotId), List<Shared.Common.Models.StockMovement>>();
                // Filled by the tree builders with one entry for each production node;
                // BuildMassBalanceAsync reads it, so it must run after the tree is complete.
                var massBalanceScopes = new List<ProductionMassBalanceScope>();

                var start = await ResolveStartAsync(rawCode, historyCache, ct).ConfigureAwait(false);
                // A superseded run returns here without touching the UI; the finally block still
                // runs but leaves IsBusy alone because the sequence number is no longer current.
                if (ct.IsCancellationRequested)
                {
                    return;
                }

                if (start is null || start.Lots.Count == 0)
                {
                    await ResetUiStateAsync(clearProducts: true);
                    return;
                }

                _lastStartKind = start.Kind;

                var products = start.Lots
                    .Select(x => x.Product)
                    .Where(x => x is not null)
                    .DistinctBy(x => x.Id)
                    .OrderBy(x => x.Name)
                    .ToList();

                await _uiThreadHelper.RunOnUIThreadAsync(() =>
                {
                    // Suppression stays on for the whole rebuild, and the finally block turns it
                    // off even if filling the list throws.
                    _suppressProductChanged = true;
                    try
                    {
                        var previousProductId = SelectedProductOption?.Id;

                        ProductOptions.Clear();
                        ProductOptions.Add(new ProductOption(null, "Todos", null));

                        foreach (var p in products)
                        {
                            ProductOptions.Add(new ProductOption(p.Id, p.Name, p));
                        }

                        CanSelectProduct = products.Count > 1;
                        if (products.Count == 1)
                        {
                            SelectedProductOption = ProductOptions.FirstOrDefault(x => x.Id == products[0].Id)
                                                    ?? ProductOptions.First();
                        }
                        else
                        {
                            SelectedProductOption = previousProductId is null
                                ? ProductOptions.First()
                                : ProductOptions.FirstOrDefault(x => x.Id == previousProductId) ?? ProductOptions.First();
                        }
                    }
                    finally
                    {
                        _suppressProductChanged = false;
                    }
                });

                if (ct.IsCancellationRequested)
                {
                    return;
                }

                var productId = SelectedProductOption?.Id;
                var selectedLots = productId is null
                    ? start.Lots
                    : start.Lots.Where(x => x.ProductId == productId).ToList();

                // The copy carrying the filtered lots is what the builders and the mass-balance
                // lot count see.
                start = start with { Lots = selectedLots };
                if (start.Lots.Count == 0)
                {
                    // The product list is kept on this path, so the user can choose a product that
                    // does have lots.
                    await ResetUiStateAsync(clearProducts: false);
                    return;
                }

                List<TraceabilityLotInv> roots;

                // Backward expands each lot into the documents that created it and their consumed
                // components; forward expands into shipments and the productions that consumed it.
                if (TraceDirection == TraceDirection.Backward)
                {
                    roots = await BuildBackwardGenealogyAsync(
                        start,
                        historyCache,
                        docMovCache,
                        docMovByOutputLotCache,
                        massBalanceScopes,
                        ct).ConfigureAwait(false);
                }
                else
                {
                    roots = await BuildForwardGenealogyAsync(
                        start,
                        historyCache,
                        docMovCache,
                        massBalanceScopes,
                        ct).ConfigureAwait(false);
                }

                if (ct.IsCancellationRequested)
                {
                    return;
                }

                // Counted off the UI thread before publishing; the node count includes the roots
                // and any synthetic trade-lot node.
                var rootCount = roots.Count;
                var nodeCount = CountNodes(roots);
                // Reuses the document caches that the tree builder already filled, so most
                // mass-balance queries are cache hits.
                var massBalance = await BuildMassBalanceAsync(start, massBalanceScopes, docMovCache, docMovByOutputLotCache, ct).ConfigureAwait(false);
                if (ct.IsCancellationRequested)
                {
                    return;
                }

                await _uiThreadHelper.RunOnUIThreadAsync(() =>
                {
                    // The selection is cleared before the items are replaced, so SelectedLot never
                    // points at a node from the previous tree.
                    SelectedRow = null;
                    SelectedLot = null;

                    Items.Clear();
                    foreach (var r in roots)
                    {
                        Items.Add(r);
                    }

                    _lastRootCount = rootCount;
                    _lastNodeCount = nodeCount;
                    MassBalanceTitle = massBalance.Title;
                    MassBalanceScopeText = massBalance.ScopeText;
                    MassBalanceNote = massBalance.Note;
                    MassBalanceLines = massBalance.Lines;

                    OnPropertyChanged(nameof(ScopeSummary));
                });
            }
            catch (OperationCanceledException)
            {
                // debounce cancelou / refresh novo → ignorar
            }
            catch (Exception ex)
            {
                // Any other failure is shown as a dialog with the exception message, and the
                // previously published tree stays on screen.
                _messageDialogService.ShowError("Erro ao atualizar", ex.Message);
            }
            finally
            {
                // Always runs, even after an early return or a cancellation; only the newest run
                // clears IsBusy, but ShowEmptyState is re-notified in every case.
                await _uiThreadHelper.RunOnUIThreadAsync(() =>
                {
                    if (seq == _refreshSeq)
                    {
                        IsBusy = false;
                    }

                    OnPropertyChanged(nameof(ShowEmptyState));
                });
            }
        }

        private Task ResetUiStateAsync(bool clearProducts)
        {
            return _uiThreadHelper.RunOnUIThreadAsync(() =>
            {
                SelectedRow = null;
                SelectedLot = null;

                Items.Clear();
                _lastRootCount = 0;
                _lastNodeCount = 0;
                _lastStartKind = TraceStartKind.Unknown;
                MassBalanceTitle = "Balanço de massa";
                MassBalanceScopeText = string.Empty;
                MassBalanceNote = string.Empty;
                MassBalanceLines = Array.Empty<MassBalanceLineVM>();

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
            });
        }

        public sealed record ProductOption(Guid? Id, string Name, Product? Product);

        /// <summary>
        /// Unknown only describes an unprefixed code, or the state before any start was found;
        /// ResolveStartAsync itself returns only TradeLot or LotCode.
        /// </summary>
        private enum TraceStartKind
        {
            Unknown,
            TradeLot,
            LotCode
        }

        /// <summary>
        /// One starting point for tracing: a lot code, the product it is traced under and the lot
        /// entity behind them.
        /// </summary>
        private sealed record StartLot(string LotCode, Guid? ProductId, Product? Product, Lot Lot);

        private sealed record StartResolution(TraceStartKind Kind, List<StartLot> Lots);

        /// <summary>
        /// How much of a production document a mass-balance scope counts: every movement, the
        /// movements of one production batch, or the movements tied to one output lot.
        /// </summary>
        private enum ProductionMassBalanceScopeMode
        {
            WholeDocument,
            WholeBatch,
            OutputLot
        }

        /// <summary>
        /// One entry for each production node in the tree; Node receives the scope text and summary
        /// computed for its group.
        /// </summary>
        private sealed record ProductionMassBalanceScope(
            Guid DocumentId,
            Guid? BatchId,
            Guid? OutputLotId,
            string OutputLotCode,
            ProductionMassBalanceScopeMode ScopeMode,
            TraceabilityLotInv Node);

        /// <summary>
        /// Mutable running sums of input and output quantity for one unit label.
        /// </summary>
        private sealed class MassBalanceBucket
        {
            public string UomLabel { get; set; } = string.Empty;
            public decimal Inputs { get; set; }
            public decimal Outputs { get; set; }
        }

        private sealed record MassBalanceBuildResult(string Title, string ScopeText, string Note, IReadOnlyList<MassBalanceLineVM> Lines);

        /// <summary>
        /// An "L:" code goes straight to lot-code lookup, while "TL:" and unprefixed codes try
        /// trade lots first. When no trade-lot lot exists, the code falls back to a lot code, so
        /// "TL:ABC" with no such trade lot is looked up as lot code "ABC".
        /// </summary>
        private async Task<StartResolution?> ResolveStartAsync(
            string code,
            Dictionary<(string LotCode, Guid? ProductId), List<StockMovement>> historyCache,
            CancellationToken ct)
        {
            var (kind, normalized) = ParseCode(code);

            if (kind != TraceStartKind.LotCode)
            {
                var tradeLots = await GetLotsByTradeLotAsync(normalized, ct).ConfigureAwait(false);
                if (tradeLots.Count > 0)
                {
                    // Lots with a blank code are dropped and duplicates of (code, product)
                    // collapse to one; if every code is blank, a TradeLot result with no lots is
                    // returned and the caller resets.
                    var lots = tradeLots
                        .Where(x => !string.IsNullOrWhiteSpace(x.Code))
                        .Select(x => new StartLot(x.Code!, x.ProductId, x.Product, x))
                        .DistinctBy(x => (x.LotCode, x.ProductId))
                        .ToList();

                    return new StartResolution(TraceStartKind.TradeLot, lots);
                }
            }

            var startLots = await ResolveLotCodeAsync(normalized, historyCache, ct).ConfigureAwait(false);
            if (startLots.Count > 0)
            {
                return new StartResolution(TraceStartKind.LotCode, startLots);
            }

            return null;
        }

        /// <summary>
        /// Prefixes match case-insensitively and the rest is trimmed: " tl: ABC " gives (TradeLot,
        /// "ABC"), "L:X1" gives (LotCode, "X1"), and "ABC" gives (Unknown, "ABC").
        /// </summary>
        private static (TraceStartKind kind, string normalized) ParseCode(string raw)
        {
            var code = (raw ?? string.Empty).Trim();

            if (code.StartsWith("TL:", StringComparison.OrdinalIgnoreCase))
            {
                return (TraceStartKind.TradeLot, code[3..].Trim());
            }

            if (code.StartsWith("L:", StringComparison.OrdinalIgnoreCase))
            {
                return (TraceStartKind.LotCode, code[2..].Trim());
            }

            return (TraceStartKind.Unknown, code);
        }

        /// <summary>
        /// Cancellation is checked only before the query, since the service call takes no token; a
        /// null result becomes an empty list.
        /// </summary>
        private async Task<List<Lot>> GetLotsByTradeLotAsync(string tradeLotCode, CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();

            var lotFilter = new LotFilter
            {
                TradeLotCode = tradeLotCode,
                LotTypeIds = null
            };

            return await _lotService.GetAllAsync(
                lotFilter,
                includes: ["TradeLot", "Product"]).ConfigureAwait(false) ?? new List<Lot>();
        }

        /// <summary>
        /// Loads the lot's history across all products and stores it under the (code, null) key, so
        /// a later uncached lookup of the same code without a product reuses it.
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
            };

            var history = await _inventoryService.GetStockHistoryAsync(filter).ConfigureAwait(false) ?? new List<StockMovement>();
            // TryAdd keeps any entry that is already cached for the same key.
            historyCache.TryAdd((lotCode, null), history);

            // Movements without a lot code are ignored; a code used by two products yields two
            // start lots, one per product.
            var groups = history
                .Where(x => x.Lot is not null && !string.IsNullOrWhiteSpace(x.Lot.Code))
                .GroupBy(x => (LotCode: x.Lot!.Code!, ProductId: x.ProductId))
                .ToList();

            if (groups.Count == 0)
            {
                return new List<StartLot>();
            }

            return groups
                .Select(g =>
                {
                    var sample = g.First();
                    // Product and lot entity come from the first movement of each group.
                    return new StartLot(g.Key.LotCode, g.Key.ProductId, sample.Product, sample.Lot!);
                })
                .DistinctBy(x => (x.LotCode, x.ProductId))
                .ToList();
        }

        /// <summary>
        /// Returns the history of one lot code, optionally for one product; an empty list is cached
        /// too, so a lot with no history is never queried twice in a run.
        /// </summary>
        private async Task<List<StockMovement>> GetHistoryCachedAsync(
            Dictionary<(string LotCode, Guid? ProductId), List<StockMovement>> cache,
            string lotCode,
            Guid? productId,
            CancellationToken ct)
        {
            var key = (lotCode, productId);
            if (cache.TryGetValue(key, out var cached))
            {
                return cached;
            }

            ct.ThrowIfCancellationRequested();

            var filter = new InventoryFilter
            {
                LotCode = lotCode,
                IncludeVirtual = true,
            };

            if (productId is not null)
            {
                filter.ProductIds = new List<Guid> { productId.Value };
            }

            var history = await _inventoryService.GetStockHistoryAsync(filter).ConfigureAwait(false) ?? new List<StockMovement>();
            cache[key] = history;
            return history;
        }

        /// <summary>
        /// Every movement of one document, cached by document id; callers apply the batch filter
        /// afterwards, so the cached list itself stays unfiltered.
        /// </summary>
        private async Task<List<StockMovement>> GetDocMovsCachedAsync(
            Dictionary<Guid, List<StockMovement>> cache,
            Guid docId,
            CancellationToken ct)
        {
            if (cache.TryGetValue(docId, out var cached))
            {
                return cached;
            }

            ct.ThrowIfCancellationRequested();

            var filter = new InventoryFilter
            {
                DocumentId = docId,
                IncludeVirtual = true,
            };

            var list = await _inventoryService.GetStockHistoryAsync(filter).ConfigureAwait(false) ?? new List<StockMovement>();
            cache[docId] = list;
            return list;
        }

        /// <summary>
        /// Like GetDocMovsCachedAsync, but the inventory service also filters by output lot,
        /// keeping only the movements of the document that are linked to that output lot.
        /// </summary>
        private async Task<List<StockMovement>> GetDocMovsForOutputLotCachedAsync(
            Dictionary<(Guid DocId, Guid OutputLotId), List<StockMovement>> cache,
            Guid docId,
            Guid outputLotId,
            CancellationToken ct)
        {
            var key = (docId, outputLotId);
            if (cache.TryGetValue(key, out var cached))
            {
                return cached;
            }

            ct.ThrowIfCancellationRequested();

            var filter = new InventoryFilter
            {
                DocumentId = docId,
                OutputLotId = outputLotId,
                IncludeVirtual = true,
            };

            var list = await _inventoryService.GetStockHistoryAsync(filter).ConfigureAwait(false) ?? new List<StockMovement>();
            cache[key] = list;
            return list;
        }

        /// <summary>
        /// Document-type tests compare the document's type id with the DocumentType constants; the
        /// other predicates build on them.
        /// </summary>
        private static bool IsLp(Document? doc) => doc?.DocumentTypeId == DocumentType.LPId;
        private static bool IsRm(Document? doc) => doc?.DocumentTypeId == DocumentType.RMId;
        private static bool IsEx(Document? doc) => doc?.DocumentTypeId == DocumentType.EXId;

        private static bool IsIdentityCreatorDoc(Document? doc) => IsLp(doc) || IsRm(doc);

        /// <summary>
        /// A creator movement is an input into a real (non-virtual) location booked by an LP or RM
        /// document; these are the movements that bring a lot into stock.
        /// </summary>
        private static bool IsCreatorMovement(StockMovement m) =>
            m.Direction == StockMovementDirection.Input &&
            m.ToLocation is not null &&
            !m.ToLocation.IsVirtual &&
            IsIdentityCreatorDoc(m.Document);

        /// <summary>
        /// LP input whose destination is virtual; both the tree builders and the mass balance count
        /// these as consumption by the production.
        /// </summary>
        private static bool IsLpInputToVirtual(StockMovement m) =>
            IsLp(m.Document) &&
            m.Direction == StockMovementDirection.Input &&
            m.ToLocation?.IsVirtual == true;

        /// <summary>
        /// Same document type and direction as IsLpInputToVirtual; only the real destination tells
        /// an LP output apart from an LP consumption.
        /// </summary>
        private static bool IsLpOutputToReal(StockMovement m) =>
            IsLp(m.Document) &&
            m.Direction == StockMovementDirection.Input &&
            m.ToLocation is not null &&
            !m.ToLocation.IsVirtual;

        /// <summary>
        /// Only finished-product and industry-egg lots have their production components expanded
        /// backward; other lots stop at their creating document.
        /// </summary>
        private static bool ShouldExpandComponents(Lot? producedLot)
        {
            return producedLot?.LotTypeId == LotType.FinishedProductId
                   || producedLot?.LotTypeId == LotType.IndustryEggId;
        }

        /// <summary>
        /// Display label for a document node; unknown types fall back to the type id text, and a
        /// null document gives "-".
        /// </summary>
        private static string KindForDoc(Document? doc)
        {
            if (IsLp(doc)) return "Produção";
            if (IsRm(doc)) return "Recebimento";
            if (IsEx(doc)) return "Expedição";
            return doc?.DocumentTypeId.ToString() ?? "-";
        }

        // -------- BACKWARD (Parent -> Children) --------

        private async Task<List<TraceabilityLotInv>> BuildBackwardGenealogyAsync(
            StartResolution start,
            Dictionary<(string LotCode, Guid? ProductId), List<StockMovement>> historyCache,
            Dictionary<Guid, List<StockMovement>> docMovCache,
            Dictionary<(Guid DocId, Guid OutputLotId), List<StockMovement>> docMovByOutputLotCache,
            List<ProductionMassBalanceScope> massBalanceScopes,
            CancellationToken ct)
        {
            // One visited set serves every starting lot, so a lot already expanded with the same
            // product and cutoff is not expanded a second time under another start.
            var roots = new List<TraceabilityLotInv>();
            var visited = new HashSet<string>();

            TraceabilityLotInv? tradeLotRoot = null;
            // A trade-lot start gets one synthetic root named from the current code, and each
            // starting lot hangs below it instead of becoming a root itself.
            if (start.Kind == TraceStartKind.TradeLot)
            {
                tradeLotRoot = new TraceabilityLotInv
                {
                    Name = "TL:" + ParseCode(SearchCode).normalized,
                    Kind = "TradeLot"
                };
                roots.Add(tradeLotRoot);
            }

            foreach (var startLot in start.Lots)
            {
                ct.ThrowIfCancellationRequested();

                var lotRoot = new TraceabilityLotInv
                {
                    Name = startLot.LotCode,
                    Kind = "Lote",
                    Product = startLot.Product,
                    Lot = startLot.Lot,
                };

                // No cutoff for a starting lot, so every creator movement in its history is
                // followed.
                await Backward_LotToCreatorsAsync(
                    parent: lotRoot,
                    lotCode: startLot.LotCode,
                    productId: startLot.ProductId,
                    cutoff: null,
                    historyCache,
                    docMovCache,
                    docMovByOutputLotCache,
                    massBalanceScopes,
                    ct,
                    visited).ConfigureAwait(false);

                if (tradeLotRoot is not null)
                {
                    tradeLotRoot.Children.Add(lotRoot);
                }
                else
                {
                    roots.Add(lotRoot);
                }
            }

            return roots;
        }

        /// <summary>
        /// Adds one node for each document and batch that created the lot, newest first, and
        /// recurses through production documents into their components.
        /// </summary>
        private async Task Backward_LotToCreatorsAsync(
            TraceabilityLotInv parent,
            string lotCode,
            Guid? productId,
            DateTime? cutoff,
            Dictionary<(string LotCode, Guid? ProductId), List<StockMovement>> historyCache,
            Dictionary<Guid, List<StockMovement>> docMovCache,
            Dictionary<(Guid DocId, Guid OutputLotId), List<StockMovement>> docMovByOutputLotCache,
            List<ProductionMassBalanceScope> massBalanceScopes,
            CancellationToken ct,
            HashSet<string> visited)
        {
            ct.ThrowIfCancellationRequested();

            // The visited key combines lot, product and cutoff; a null product prints as empty and
            // a null cutoff as "-", e.g. "B:LOT:A1::-". The same lot reached with two different
            // cutoffs is expanded twice.
            var key = $"B:LOT:{lotCode}:{productId}:{cutoff?.ToString("O") ?? "-"}";
            if (!visited.Add(key))
            {
                return;
            }

            var history = await GetHistoryCachedAsync(historyCache, lotCode, productId, ct).ConfigureAwait(false);

            // With a cutoff, only creations at or before that time count; for consumption at t2
            // and creations at t1 < t2 < t3, only the t1 creation is followed.
            var creatorsByDoc = history
                .Where(IsCreatorMovement)
                .Where(x => cutoff is null || x.Date <= cutoff.Value)
                .GroupBy(x => (DocId: x.Document!.Id!.Value, BatchId: x.ProductionBatch?.Id))
                .OrderByDescending(g => g.Max(x => x.Date))
                .ToList();

            foreach (var group in creatorsByDoc)
            {
                ct.ThrowIfCancellationRequested();

                var sample = group.First();
                var doc = sample.Document!;

                // One node per group, dated by its latest movement, with quantity equal to the sum
                // of absolute quantities, so sign conventions do not matter.
                var creatorNode = new TraceabilityLotInv
                {
                    Name = doc.Barcode,
                    Kind = KindForDoc(doc),
                    Document = doc,
                    Product = sample.Product,
                    Lot = sample.Lot,
                    Supplier = sample.Supplier,
                    Customer = sample.Customer,
                    Date = group.Max(x => x.Date),
                    Quantity = group.Sum(x => Math.Abs(x.Quantity)),
                    UOM = sample.UOM,
                    MovementDirection = StockMovementDirection.Input,
                    ProductionBatchId = group.Key.BatchId
                };

                parent.Children.Add(creatorNode);

                if (IsLp(doc) && doc.Id is not null)
                {
                    // The produced lot is taken from the movement, falling back to the parent
                    // node's lot when the movement has none.
                    var lpOutputLot = sample.Lot ?? parent.Lot;
                    // Scope precedence: a known output lot id gives OutputLot, otherwise a batch
                    // gives WholeBatch, otherwise the whole document is balanced.
                    var outputMode = lpOutputLot?.Id is not null
                        ? ProductionMassBalanceScopeMode.OutputLot
                        : group.Key.BatchId is not null
                            ? ProductionMassBalanceScopeMode.WholeBatch
                            : ProductionMassBalanceScopeMode.WholeDocument;

                    massBalanceScopes.Add(new ProductionMassBalanceScope(
                        doc.Id.Value,
                        group.Key.BatchId,
                        lpOutputLot?.Id,
                        lpOutputLot?.Code ?? string.Empty,
                        outputMode,
                        creatorNode));

                    // The components are expanded only for a known output lot id of an expandable
                    // type, which also matches the output-lot filter used to fetch the document's
                    // movements.
                    if (ShouldExpandComponents(lpOutputLot) && lpOutputLot?.Id is not null)
                    {
                        await Backward_LpToComponentsAsync(
                            lpDocNode: creatorNode,
                            docId: doc.Id.Value,
                            batchId: group.Key.BatchId,
                            outputLotId: lpOutputLot.Id,
                            historyCache,
                            docMovCache,
                            docMovByOutputLotCache,
                            massBalanceScopes,
                            ct,
                            visited).ConfigureAwait(false);
                    }
                }
            }
        }

        /// <summary>
        /// Lists the components that one production consumed, then recurses into each component
        /// lot's own creators.
        /// </summary>
        private async Task Backward_LpToComponentsAsync(
            TraceabilityLotInv lpDocNode,
            Guid docId,
            Guid? batchId,
            Guid? outputLotId,
            Dictionary<(string LotCode, Guid? ProductId), List<StockMovement>> historyCache,
            Dictionary<Guid, List<StockMovement>> docMovCache,
            Dictionary<(Guid DocId, Guid OutputLotId), List<StockMovement>> docMovByOutputLotCache,
            List<ProductionMassBalanceScope> massBalanceScopes,
            CancellationToken ct,
            HashSet<string> visited)
        {
            ct.ThrowIfCancellationRequested();

            // Regra-chave: usar movimentos do MESMO documento LP, com mesmo ProductionBatchId
            // Quando há um lote de saída, restringe aos movimentos que o referenciam como OutputLot
            // para evitar que múltiplas saídas do mesmo LP compartilhem a mesma árvore de entradas
            var docMovs = outputLotId is not null
                ? await GetDocMovsForOutputLotCachedAsync(docMovByOutputLotCache, docId, outputLotId.Value, ct).ConfigureAwait(false)
                : await GetDocMovsCachedAsync(docMovCache, docId, ct).ConfigureAwait(false);

            // The batch filter runs on a copy of the cached list, so other scopes of the same
            // document still see all its movements.
            if (batchId is not null)
            {
                docMovs = docMovs
                    .Where(x => x.ProductionBatch is not null && x.ProductionBatch.Id == batchId)
                    .ToList();
            }

            // Input real no LP = saídas do tipo "entrada": From=producto real -> To=VIRTUAL
            // Como componente tratamos SOMENTE pelo que entrou no LP (origem), nunca pelo destino virtual
            var componentGroups = docMovs
                .Where(IsLpInputToVirtual)
                .GroupBy(x => (x.ProductId, x.Lot?.Code))
                .OrderByDescending(g => g.Max(x => x.Date))
                .ToList();

            foreach (var g in componentGroups)
            {
                ct.ThrowIfCancellationRequested();

                var sample = g.First();

                var compNode = new TraceabilityLotInv
                {
                    // NOME AQUI = O PRÓPRIO COMPONENTE (origem). Sem "LP" no nome.
                    Name = sample.Product?.Name ?? "(componente)",
                    Kind = "Componente",
                    Product = sample.Product,
                    Lot = sample.Lot,
                    Date = g.Max(x => x.Date),
                    Quantity = g.Sum(x => Math.Abs(x.Quantity)),
                    UOM = sample.UOM,

                    // No SQL, "Input" = movimento DE (RealLocationId -> VirtualLocationId).
                    // Como estamos expandindo a partir de um LP (documento no rawlot),
                    // esses movimentos representam o CONSUMO do componente dentro do(s) LP desse doc.
                    MovementDirection = StockMovementDirection.Output
                };

                lpDocNode.Children.Add(compNode);

                // Recursion uses the component's latest consumption time as cutoff, so only stock
                // created up to that moment is shown as its origin.
                if (sample.Lot?.Code is not null && !string.IsNullOrWhiteSpace(sample.Lot.Code))
                {
                    await Backward_LotToCreatorsAsync(
                        parent: compNode,
                        lotCode: sample.Lot.Code,
                        productId: g.Key.ProductId,
                        cutoff: g.Max(x => x.Date),
                        historyCache,
                        docMovCache,
                        docMovByOutputLotCache,
                        massBalanceScopes,
                        ct,
                        visited).ConfigureAwait(false);
                }
            }
        }

        // -------- FORWARD (Parent -> Children) --------

        private async Task<List<TraceabilityLotInv>> BuildForwardGenealogyAsync(
            StartResolution start,
            Dictionary<(string LotCode, Guid? ProductId), List<StockMovement>> historyCache,
            Dictionary<Guid, List<StockMovement>> docMovCache,
            List<ProductionMassBalanceScope> massBalanceScopes,
            CancellationToken ct)
        {
            // Same layout as the backward tree, with a trade-lot root when needed; the visited set
            // here has no cutoff, so each lot and product pair is expanded at most once per run.
            var roots = new List<TraceabilityLotInv>();
            var visited = new HashSet<string>();

            TraceabilityLotInv? tradeLotRoot = null;
            if (start.Kind == TraceStartKind.TradeLot)
            {
                tradeLotRoot = new TraceabilityLotInv
                {
                    Name = "TL:" + ParseCode(SearchCode).normalized,
                    Kind = "TradeLot"
                };
                roots.Add(tradeLotRoot);
            }

            foreach (var startLot in start.Lots)
            {
                ct.ThrowIfCancellationRequested();

                var lotRoot = new TraceabilityLotInv
                {
                    Name = startLot.LotCode,
                    Kind = "Lote",
                    Product = startLot.Product,
                    Lot = startLot.Lot,
                };

                await Forward_FromLotAsync(
                    lotNode: lotRoot,
                    lotCode: startLot.LotCode,
                    productId: startLot.ProductId,
                    historyCache,
                    docMovCache,
                    massBalanceScopes,
                    ct,
                    visited).ConfigureAwait(false);

                if (tradeLotRoot is not null)
                {
                    tradeLotRoot.Children.Add(lotRoot);
                }
                else
                {
                    roots.Add(lotRoot);
                }
            }

            return roots;
        }

        private async Task Forward_FromLotAsync(
            TraceabilityLotInv lotNode,
            string lotCode,
            Guid? productId,
            Dictionary<(string LotCode, Guid? ProductId), List<StockMovement>> historyCache,
            Dictionary<Guid, List<StockMovement>> docMovCache,
            List<ProductionMassBalanceScope> massBalanceScopes,
            CancellationToken ct,
            HashSet<string> visited)
        {
            ct.ThrowIfCancellationRequested();

            // Prevents cycles and repeats: a lot that a production consumed and later produced
            // again is expanded only the first time it is reached.
            var key = $"F:LOT:{lotCode}:{productId}";
            if (!visited.Add(key))
            {
                return;
            }

            var history = await GetHistoryCachedAsync(historyCache, lotCode, productId, ct).ConfigureAwait(false);

            // One node per shipment document, earliest first; only documents whose type is EX are
            // taken from the lot's history.
            foreach (var g in history
                         .Where(x => IsEx(x.Document))
                         .GroupBy(x => x.Document!.Id!.Value)
                         .OrderBy(x => x.Min(m => m.Date)))
            {
                var sample = g.First();
                var exDoc = sample.Document!;

                lotNode.Children.Add(new TraceabilityLotInv
                {
                    Name = exDoc.Barcode,
                    Kind = "Expedição",
                    Document = exDoc,
                    Product = sample.Product,
                    Lot = sample.Lot,
                    Customer = sample.Customer,
                    Date = g.Min(x => x.Date),
                    // A shipment may book the lot both out of the store and into the customer; both
                    // sides are the same goods, so the larger side is the shipped quantity.
                    Quantity = Math.Max(
                        g.Where(x => x.Direction == StockMovementDirection.Output).Sum(x => Math.Abs(x.Quantity)),
                        g.Where(x => x.Direction != StockMovementDirection.Output).Sum(x => Math.Abs(x.Quantity))),
                    UOM = sample.UOM,
                    MovementDirection = StockMovementDirection.Output
                });
            }

            // Productions that consumed this lot, grouped by document and batch, earliest first;
            // the node quantity is the amount of the traced lot that was consumed.
            var lpNodes = history
                .Where(IsLpInputToVirtual)
                .GroupBy(x => (DocId: x.Document!.Id!.Value, BatchId: x.ProductionBatch?.Id))
                .OrderBy(g => g.Min(x => x.Date))
                .ToList();

            foreach (var group in lpNodes)
            {
                ct.ThrowIfCancellationRequested();

                var sample = group.First();
                var lpDoc = sample.Document!;

                var lpNode = new TraceabilityLotInv
                {
                    Name = lpDoc.Barcode,
                    Kind = "Produção",
                    Document = lpDoc,
                    Product = sample.Product,
                    Lot = sample.Lot,
                    Date = group.Min(x => x.Date),
                    Quantity = group.Sum(x => Math.Abs(x.Quantity)),
                    UOM = sample.UOM,
                    MovementDirection = StockMovementDirection.Input,
                    ProductionBatchId = group.Key.BatchId
                };

                lotNode.Children.Add(lpNode);

                // Forward scopes never use OutputLot, so the mass balance of such a node covers
                // the whole batch or document, as the forward note states.
                var forwardMassBalanceMode = group.Key.BatchId is not null
                    ? ProductionMassBalanceScopeMode.WholeBatch
                    : ProductionMassBalanceScopeMode.WholeDocument;

                massBalanceScopes.Add(new ProductionMassBalanceScope(
                    lpDoc.Id!.Value,
                    group.Key.BatchId,
                    null,
                    string.Empty,
                    forwardMassBalanceMode,
                    lpNode));

                // All movements of the production document, narrowed to the same batch when there
                // is one, form the basis for finding what it produced.
                var docMovs = await GetDocMovsCachedAsync(docMovCache, lpDoc.Id!.Value, ct).ConfigureAwait(false);
                if (group.Key.BatchId is not null)
                {
                    docMovs = docMovs
                        .Where(x => x.ProductionBatch is not null && x.ProductionBatch.Id == group.Key.BatchId)
                        .ToList();
                }

                // Outputs to real locations, grouped by output lot code and product; outputs
                // without a lot code cannot be followed and are skipped.
                var outputGroups = docMovs
                    .Where(IsLpOutputToReal)
                    .Where(x => x.Lot is not null && !string.IsNullOrWhiteSpace(x.Lot.Code))
                    .GroupBy(x => (LotCode: x.Lot!.Code!, ProductId: x.ProductId))
                    .OrderBy(x => x.Min(m => m.Date))
                    .ToList();

                foreach (var outGroup in outputGroups)
                {
                    var outSample = outGroup.First();
                    var outLotCode = outGroup.Key.LotCode;

                    var outNode = new TraceabilityLotInv
                    {
                        Name = outLotCode,                 // << NÃO COLOCAR "LOTE:" NOME DO NÓ
                        Kind = "Lote",
                        Product = outSample.Product,
                        Lot = outSample.Lot,
                        Date = outGroup.Max(x => x.Date),
                        Quantity = outGroup.Sum(x => Math.Abs(x.Quantity)),
                        UOM = outSample.UOM,
                        MovementDirection = StockMovementDirection.Input
                    };

                    lpNode.Children.Add(outNode);

                    // Each produced lot is traced forward in turn, sharing the caches and the
                    // visited set with the rest of the run.
                    await Forward_FromLotAsync(
                        outNode,
                        outLotCode,
                        outGroup.Key.ProductId,
                        historyCache,
                        docMovCache,
                        massBalanceScopes,
                        ct,
                        visited).ConfigureAwait(false);
                }

            }
        }

        /// <summary>
        /// Sums inputs and outputs per unit label over each distinct production scope, writes a
        /// per-scope summary onto every node of that scope, and builds title, scope text and note.
        /// </summary>
        private async Task<MassBalanceBuildResult> BuildMassBalanceAsync(
            StartResolution start,
            List<ProductionMassBalanceScope> scopes,
            Dictionary<Guid, List<StockMovement>> docMovCache,
            Dictionary<(Guid DocId, Guid OutputLotId), List<StockMovement>> docMovByOutputLotCache,
            CancellationToken ct)
        {
            var title = start.Kind == TraceStartKind.TradeLot
                ? "Balanço de massa do lote comercial"
                : "Balanço de massa do lote";

            // With no production node in the tree, an explanatory note and no lines are returned.
            if (scopes.Count == 0)
            {
                var emptyScopeText = BuildMassBalanceScopeText(start.Lots.Count, 0);
                return new MassBalanceBuildResult(
                    title,
                    emptyScopeText,
                    "Sem documentos de produção no traço atual.",
                    Array.Empty<MassBalanceLineVM>());
            }

            // Agrupa LPs compartilhados para evitar dupla contagem:
            //  - OutputLotScoped: escopo exato (doc + lote de SAÍDA)
            //  - BatchScoped:     fallback histórico (doc + lote de produção)
            //  - WholeDocument:   escopo coarse antigo (doc inteiro)
            var uniqueScopes = scopes
                .GroupBy(x => new { x.DocumentId, x.BatchId, x.OutputLotId, x.ScopeMode })
                .Select(x => x.ToList())
                .ToList();

            // Unit labels are compared case-insensitively, so "KG" and "kg" add into the same
            // bucket.
            var totals = new Dictionary<string, MassBalanceBucket>(StringComparer.OrdinalIgnoreCase);
            var outputLotScopedCount = 0;
            var wholeBatchCount = 0;
            var wholeDocumentCount = 0;

            foreach (var scopeGroup in uniqueScopes)
            {
                ct.ThrowIfCancellationRequested();

                var sample = scopeGroup[0];

                List<StockMovement> docMovs;
                // An output-lot scope fetches only that output lot's movements; the batch filter
                // below applies in either case.
                if (sample.OutputLotId is not null)
                {
                    docMovs = await GetDocMovsForOutputLotCachedAsync(
                        docMovByOutputLotCache, sample.DocumentId, sample.OutputLotId.Value, ct)
                        .ConfigureAwait(false);
                }
                else
                {
                    docMovs = await GetDocMovsCachedAsync(docMovCache, sample.DocumentId, ct)
                        .ConfigureAwait(false);
                }

                if (sample.BatchId is not null)
                {
                    docMovs = docMovs
                        .Where(x => x.ProductionBatch is not null && x.ProductionBatch.Id == sample.BatchId)
                        .ToList();
                }

                var lines = BuildMassBalanceLines(docMovs);
                MergeLinesIntoTotals(totals, lines);

                var groupScopeText = sample.ScopeMode switch
                {
                    ProductionMassBalanceScopeMode.OutputLot =>
                        string.IsNullOrWhiteSpace(sample.OutputLotCode)
                            ? "Escopo: lote de saída"
                            : "Escopo: lote de saída " + sample.OutputLotCode,
                    ProductionMassBalanceScopeMode.WholeBatch => "Escopo: lote de produção completo",
                    _ => "Escopo: documento de produção completo"
                };

                // The node summary lists each line of this scope on its own line; it is empty when
                // the scope has no LP movements.
                var nodeSummary = BuildNodeMassBalanceSummary(lines);

                foreach (var scopeItem in scopeGroup)
                {
                    scopeItem.Node.MassBalanceScopeText = groupScopeText;
                    scopeItem.Node.MassBalanceSummary = nodeSummary;
                }

                // Counted per unique scope, not per node, and passed to BuildMassBalanceNote.
                switch (sample.ScopeMode)
                {
                    case ProductionMassBalanceScopeMode.OutputLot:
                        outputLotScopedCount++;
                        break;
                    case ProductionMassBalanceScopeMode.WholeBatch:
                        wholeBatchCount++;
                        break;
                    default:
                        wholeDocumentCount++;
                        break;
                }
            }

            var totalLines = totals.Values
                .OrderBy(x => x.UomLabel, StringComparer.OrdinalIgnoreCase)
                .Select(x => new MassBalanceLineVM(x.UomLabel, x.Inputs, x.Outputs))
                .ToList();

            // The scope text reports the number of unique scopes, which can be smaller than the
            // number of production nodes.
            var scopeText = BuildMassBalanceScopeText(start.Lots.Count, uniqueScopes.Count);
            var note = BuildMassBalanceNote(outputLotScopedCount, wholeBatchCount, wholeDocumentCount);

            return new MassBalanceBuildResult(
                title,
                scopeText,
                note,
                totalLines);
        }

        private string BuildMassBalanceScopeText(int lotCount, int productionScopeCount)
        {
            var productText = SelectedProductOption?.Id is null
                ? string.Empty
                : " · Produto: " + SelectedProductOption.Name;

            var lotsText = lotCount == 1 ? "lote" : "lotes";
            var prodsText = productionScopeCount == 1 ? "produção" : "produções";
            return $"Escopo: {lotCount} {lotsText} traçado(s) · {productionScopeCount} {prodsText}{productText}";
        }

        /// <summary>
        /// Backward notes list the non-zero counts per scope mode, e.g. 2 output-lot scopes and 1
        /// batch scope produce two parts joined by " · "; forward always returns the fixed
        /// explanation.
        /// </summary>
        private string BuildMassBalanceNote(int outputLotScopedCount, int wholeBatchCount, int wholeDocumentCount)
        {
            if (TraceDirection == TraceDirection.Backward)
            {
                var parts = new List<string>();

                if (outputLotScopedCount > 0)
                    parts.Add($"{outputLotScopedCount} produção(ões) balanceada(s) ao nível do lote de saída");

                if (wholeBatchCount > 0)
                    parts.Add($"{wholeBatchCount} ao nível do lote de produção");

                if (wholeDocumentCount > 0)
                    parts.Add($"{wholeDocumentCount} ao nível do documento completo");

                return parts.Count == 0
                    ? "Balanço baseado apenas em documentos de produção."
                    : "Para trás: " + string.Join(" · ", parts) + ".";
            }

            return "Para frente: as saídas representam a produção completa dos LP que consumiram o lote traçado; " +
                   "não há alocação proporcional do output ao input consumido.";
        }

        /// <summary>
        /// Only LP movements count. For movements of 10 kg into a virtual location and 8 kg into a
        /// real one, the result is one kg line with inputs 10 and outputs 8. An LP movement that is
        /// neither still creates its unit line, with zeros.
        /// </summary>
        private static IReadOnlyList<MassBalanceLineVM> BuildMassBalanceLines(IEnumerable<StockMovement> movements)
        {
            var totals = new Dictionary<string, MassBalanceBucket>(StringComparer.OrdinalIgnoreCase);

            foreach (var movement in movements)
            {
                if (!IsLp(movement.Document))
                {
                    continue;
                }

                var uomLabel = GetUomLabel(movement.UOM);
                if (!totals.TryGetValue(uomLabel, out var bucket))
                {
                    bucket = new MassBalanceBucket
                    {
                        UomLabel = uomLabel
                    };
                    totals[uomLabel] = bucket;
                }

                if (IsLpInputToVirtual(movement))
                {
                    bucket.Inputs += Math.Abs(movement.Quantity);
                }

                if (IsLpOutputToReal(movement))
                {
                    bucket.Outputs += Math.Abs(movement.Quantity);
                }
            }

            return totals.Values
                .OrderBy(x => x.UomLabel, StringComparer.OrdinalIgnoreCase)
                .Select(x => new MassBalanceLineVM(x.UomLabel, x.Inputs, x.Outputs))
                .ToList();
        }

        /// <summary>
        /// Adds each line into the running bucket with the same label, creating the bucket on first
        /// use.
        /// </summary>
        private static void MergeLinesIntoTotals(
            Dictionary<string, MassBalanceBucket> totals,
            IReadOnlyList<MassBalanceLineVM> lines)
        {
            foreach (var line in lines)
            {
                if (!totals.TryGetValue(line.UomLabel, out var bucket))
                {
                    bucket = new MassBalanceBucket
                    {
                        UomLabel = line.UomLabel
                    };
                    totals[line.UomLabel] = bucket;
                }

                bucket.Inputs += line.InputQuantity;
                bucket.Outputs += line.OutputQuantity;
            }
        }

        private static string BuildNodeMassBalanceSummary(IReadOnlyList<MassBalanceLineVM> lines)
        {
            if (lines.Count == 0)
            {
                return string.Empty;
            }

            return string.Join(Environment.NewLine, lines.Select(x => x.Summary));
        }

        /// <summary>
        /// Movements without a unit, or with a blank abbreviation, are all grouped under the "sem
        /// UOM" label.
        /// </summary>
        private static string GetUomLabel(UOM? uom)
        {
            if (!string.IsNullOrWhiteSpace(uom?.Abbreviation))
            {
                return uom.Abbreviation;
            }

            return "sem UOM";
        }

        /// <summary>
        /// Counts every node, roots included, depth-first; a trade-lot root with two lots, each
        /// having one creator, gives 5.
        /// </summary>
        private static int CountNodes(IEnumerable<TraceabilityLotInv> roots)
        {
            int walk(IEnumerable<TraceabilityLotInv> nodes)
            {
                int c = 0;
                foreach (var n in nodes)
                {
                    c++;
                    if (n.Children.Count > 0)
                    {
                        c += walk(n.Children);
                    }
                }

                return c;
            }

            return walk(roots);
        }

        /// <summary>
        /// Stops the debouncer, so a pending call starts no refresh, and cancels any running one.
        /// </summary>
        public void Dispose()
        {
            // Detached first, so clearing or replacing Items during teardown no longer raises
            // property notifications.
            Items.CollectionChanged -= Items_CollectionChanged;
            _refreshLotsDebounced.Dispose();

            // Uses the same lock as RefreshLotsCoreAsync, so the token source is not swapped while
            // it is being cancelled; setting it to null makes a second Dispose cancel nothing.
            lock (_refreshCtsLock)
            {
                _refreshCts?.Cancel();
                _refreshCts?.Dispose();
                _refreshCts = null;
            }
        }
    }
}
