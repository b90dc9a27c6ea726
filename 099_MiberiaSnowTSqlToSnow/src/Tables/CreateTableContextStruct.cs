/*
 * Carries two settable flags for table handling, both false by default.
 */
namespace Miberia.Snow.TSqlToSnow.Tables;

public struct CreateTableContextStruct
{
    public bool IsTemporal { get; set; }

    public bool UsesTargetNameQualification { get; set; }
}
