/*
 * Stock movement directions; Credit, Debit and Out are aliases for Input and Output.
 */
namespace Data.Entities.Enums;

public enum StockMovementDirection
{
    Input,
    Output,
    Credit = Input,
    Debit = Output,
    Out = Output
}
