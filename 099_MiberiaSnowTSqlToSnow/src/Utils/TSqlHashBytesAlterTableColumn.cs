using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Resolves the column symbol a name refers to inside an ALTER TABLE statement.
/// </summary>
public static class TSqlHashBytesAlterTableColumn
{
    /// <summary>
    /// The column's type, or null outside an ALTER TABLE statement or when not resolved.
    /// </summary>
    public static SqlSymbolType? GetType(
        SqlExprName name, TSqlToSnowContext ctx)
    {
        // Only a single-part name can be qualified with the ALTER TABLE target; an empty target
        // would produce a name beginning with a dot.
        if (!ctx.IsInsideAlterTable || ctx.AlterTableTarget.Length == 0 || name is not ISqlSingleNameExpr)
            return null;

        // For example, target "dbo.T" and name "Col" resolve as "dbo.T.Col".
        var qualifiedName =
            ctx.AlterTableTarget + "." + name.GetName(NameFormat.FullyQualifiedName);

        return ctx.SymbolResolver
            .GetSymbol<IColumnSymbol>(qualifiedName)?.Type;
    }
}
