/*
 * Two BTEQ export formats; Report is zero, so an unset value reads as Report.
 */
namespace Miberia.Snow.T12ToSnow;

public enum BteqExportFormatKind
{
    Report = 0,
    Data = 1,
}
