/*
 * Per-statement state for the external table replacer: whether its file format counts as Delta.
 */
namespace Miberia.Snow.TSqlToSnow.CreateExternal;
public struct TSqlCreateExternalTableContext
{
    public bool IsDeltaBacked { get; set; }
}
