using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Teradata flavour of <see cref="SqlExprCollector{TContext}"/>. It is exported under the dynamic
/// SQL collector contract, and it ignores the literal and concatenation node types listed in
/// <see cref="IgnoredCollectors"/>.
/// </summary>
[Export("DynamicSqlCollectorContract", typeof(IExtensibleAstDelegate))]
public class TdExprCollector : SqlExprCollector<CollectDynamicTdInfoContext>
{
    /// <summary>
    /// Each type listed here is skipped by this collector, including the hexadecimal integer
    /// literal that has its own collector in this document.
    /// </summary>
    protected override HashSet<Type> IgnoredCollectors { get; } = new()
    {
        typeof(SqlLiteralExpr),
        typeof(SqlConcatenation),
        typeof(TdImplicitConcatenation),
        typeof(TdConcatenation),
        typeof(TdCharacterStringLiteral),
        typeof(TdHexadecimalCharacterLiteral),
        typeof(TdHexadecimalIntegerLiteral)
    };
}
