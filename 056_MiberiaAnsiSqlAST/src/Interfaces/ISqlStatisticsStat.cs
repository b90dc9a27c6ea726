// Added: the first commit uses this interface (in the dialects' node classes and their callers) but does
// not hold it; written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A statement on optimizer statistics (CREATE, UPDATE, DROP, COLLECT, HELP STATISTICS).</summary>
public interface ISqlStatisticsStat : ISqlCompound
{
    /// <summary>The statistics operation the statement performs, e.g. "CREATE" or "HELP".</summary>
    string StatisticsOperation { get; }
}
