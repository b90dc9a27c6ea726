using Zenletia.Common.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.AnsiSql.AST;

using TSql = Miberia.Transact.Sql.Ast.TSqlEmit;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Provides functionality to transform SQL Server Transact-SQL queries into their corresponding SnowFlake SQL equivalents.
/// </summary>
/// <typeparam name="TDelegator">The type representing the source of the transformation, which must implement ISqlTopLevelStatement.</typeparam>
/// <typeparam name="TResult">The type representing the transformed result, which must implement ICompound.</typeparam>
public abstract class TSqlTopLevelQueryReplaceAstDelegate<TDelegator, TResult> : TopLevelQueryReplaceAstDelegate<TDelegator, TResult, TSqlToSnowContext>
    where TDelegator : class, ISqlTopLevelStatement
    where TResult : class, ICompound
{
    /// <summary>
    /// Gives query replacers the shared T-SQL emitter.
    /// </summary>
    protected static TSqlEmit TSql => TSqlEmit.Instance;
}

/// <summary>
/// Provides base functionality for transforming top-level SQL Server T-SQL query statements
/// to equivalent SnowFlake SQL statements.
/// </summary>
/// <typeparam name="TDelegator">The type of the SQL Server query AST node being transformed.</typeparam>
/// <typeparam name="TResult">The type of the resulting SnowFlake query AST node.</typeparam>
/// <typeparam name="TLocalContext">The type used for maintaining state during the transformation process.</typeparam>
public abstract class TSqlTopLevelQueryReplaceAstDelegate<TDelegator, TResult, TLocalContext> : TopLevelQueryReplaceAstDelegate<TDelegator, TResult, TSqlToSnowContext, TLocalContext>
    where TDelegator : class, ISqlTopLevelStatement
    where TResult : class, ICompound
    where TLocalContext : struct
{
}
