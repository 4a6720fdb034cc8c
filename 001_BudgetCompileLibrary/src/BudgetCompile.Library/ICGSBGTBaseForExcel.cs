/*
 * Declares a measurement-unit string and a decimal Number for implementers to expose.
 */
namespace BudgetCompile.Library
{
    public interface ICGSBGTBaseForExcel
    {
        string MeasurementUnits { get; set; }

        decimal Number { get; set; }
    }
}
