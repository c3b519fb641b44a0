namespace Backoffice.UI.ViewModels;

/// <summary>
/// Mass balance of one production document, in base units.
/// </summary>
public sealed class MassBalanceEntry
{
    public string DocumentCode { get; init; } = string.Empty;
    public DateTime? Date { get; init; }
    public decimal InputsBase { get; init; }
    public decimal EggInputsBase { get; init; }
    public decimal OutputsBase { get; init; }
    public List<MassBalanceOutputLine> OutputLines { get; init; } = [];

    /// <summary>
    /// Outputs over egg inputs in percent, rounded to one place, like the screen's total yield.
    /// </summary>
    public decimal? YieldPct => EggInputsBase > 0 ? Math.Round(OutputsBase / EggInputsBase * 100m, 1) : null;
}

public sealed class MassBalanceOutputLine
{
    public string ProductName { get; init; } = string.Empty;
    public string ProductCode { get; init; } = string.Empty;
    public decimal BaseQty { get; init; }
    public string? Unit { get; init; }
    public string Category { get; init; } = string.Empty;
    public decimal? MbCoefficientPct { get; init; }
}
