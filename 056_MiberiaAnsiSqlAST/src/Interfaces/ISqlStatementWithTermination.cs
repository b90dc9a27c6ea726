// Added: the first commit uses this interface (the dialects' statement wrappers, e.g. PgStat and CalStat,
// implement it; converters read GetStatement through it) but does not hold it; written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A statement wrapper that holds one statement and its terminator (e.g. a semicolon).</summary>
public interface ISqlStatementWithTermination : ISql, Zenletia.Common.AST.IStatement
{
    /// <summary>The statement the wrapper terminates.</summary>
    ISqlStatement GetStatement();
}
