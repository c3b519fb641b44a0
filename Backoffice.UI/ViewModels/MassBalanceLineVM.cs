/*
 * Holds one unit's input and output totals of a mass balance and derives their difference, yield
 * ratio and display strings, which Summary joins into one line; all three quantity strings go
 * through Format.
 */
namespace Backoffice.UI.ViewModels;

public sealed record MassBalanceLineVM(
    string UomLabel,
    decimal InputQuantity,
    decimal OutputQuantity)
{
    public decimal DeltaQuantity => OutputQuantity - InputQuantity;

    public bool HasYield => InputQuantity > 0m;

    public decimal? YieldRatio => InputQuantity == 0m
        ? null
        : OutputQuantity / InputQuantity;

    public string InputDisplay => Format(InputQuantity, UomLabel, false);

    public string OutputDisplay => Format(OutputQuantity, UomLabel, false);

    public string DeltaDisplay => Format(DeltaQuantity, UomLabel, true);

    /// <summary>
    /// Empty when input is zero or negative; for input 200 and output 150 the ratio 0.75 shows as a
    /// percentage with one decimal.
    /// </summary>
    public string YieldDisplay => !HasYield || !YieldRatio.HasValue
        ? string.Empty
        : $"{YieldRatio.Value:P1}";

    public string Summary => HasYield
        ? $"{UomLabel}: Entradas {InputDisplay} · Saídas {OutputDisplay} · Δ {DeltaDisplay} · Rendimento {YieldDisplay}"
        : $"{UomLabel}: Entradas {InputDisplay} · Saídas {OutputDisplay} · Δ {DeltaDisplay}";

    private static string Format(decimal value, string uomLabel, bool signed)
    {
        // Signed text marks positives with + and negatives with -, unsigned puts negatives in
        // parentheses; zero prints as 0 in both and up to six decimals are kept.
        var formatted = signed
            ? value.ToString("+#,##0.######;-#,##0.######;0")
            : value.ToString("#,##0.######;(#,##0.######);0");

        return string.IsNullOrWhiteSpace(uomLabel)
            ? formatted
            : $"{formatted} {uomLabel}";
    }
}
