/*
 * Prepares operands of pattern-matching predicates. It supplies a default escape clause when none
 * is given. For a column whose symbol carries a collation constraint, it wraps the column in a
 * COLLATE call and marks it with a DisableCollateClause issue. Collation is detected by resolving
 * the column's simple name through the context's symbol resolver. The column's constraint type
 * names are then matched against the set built in the constructor.
 */
using System.Collections.Frozen;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Zenletia.Common.Tools;

namespace Miberia.Snow.PgToSnow;


[Export(typeof(IPatternMatchingHelper))]
public class PgPatternMatchingHelper : IPatternMatchingHelper
{
    /// <summary>
    /// In C# this literal is two backslash characters.
    /// </summary>
    private const string DefaultEscape = "\\\\";
    private readonly FrozenSet<string> collateConstraintTypeNames;

    /// <summary>
    /// The issue is added through the conversion context's EWI processor: importing IEwiProcessor here
    /// closed an import cycle through the assessment setup in the Greenplum composition.
    /// </summary>
    [ImportingConstructor]
    public PgPatternMatchingHelper([ImportMany] IEnumerable<ICollateColumnConstraint> collateColumnConstraints)
    {
        // The set holds each imported constraint's type name plus SqlCollate's own type name, and
        // lookups in it ignore case.
        collateConstraintTypeNames = collateColumnConstraints.Select(constraint => constraint.ConstraintTypeName)
            .Append(typeof(SqlCollate).FullName ?? nameof(SqlCollate)).ToFrozenSet(StringComparer.OrdinalIgnoreCase);
    }

    public SqlEscapeSpecifier CreateEscapeClause(SqlEscapeSpecifier node)
    {
        var escapeSpecifier = Sql.EscapeSpecifier(Sql.LiteralExpr(DefaultEscape));
        // An existing escape clause is kept as is; the default is used only when none is given.
        return node ?? escapeSpecifier;
    }

   public SqlExpr GetConditionExpression(SqlExpr expression, PgToSnowContext context)
    {
        if (!IsCollateColumn(expression, context))
        {
            return expression;
        }

        // The issue is attached to the original expression, not to the COLLATE call built after
        // it.
        context.EwiProcessor.AddEwiDecoration(expression, context, IssueName.DisableCollateClause);

        return CreateCollateFunction(expression);
    }

    private static string? GetColumnName(SqlExpr expr)
        => expr is SqlExprName exprName
            ? exprName.GetName(Miberia.AnsiSql.AST.NameFormat.Simple | Miberia.AnsiSql.AST.NameFormat.Simple)
            : null;


    private static SqlFunctionExpr CreateCollateFunction(SqlExpr columnName)
    {
        SqlArgumentList sqlArgumentList = Sql.ArgumentList([Sql.Argument(columnName), Sql.Argument(Sql.LiteralExpr(string.Empty))]);
        SqlFunctionExpr sqlFunctionExpr = Sql.FunctionExpr(Sql.SingleNameExpr("COLLATE"), sqlArgumentList);

        return sqlFunctionExpr;
    }

    private bool IsCollateColumn(SqlExpr expr, PgToSnowContext ctx)
    {
        var name = GetColumnName(expr);
        // Only SqlExprName expressions can be checked; anything else is treated as having no
        // collation.
        if (name is null)
        {
            return false;
        }

        var key = SqlSymbolKeyFactory.Instance.CreateKey(name);
        var symbolResolver = ctx.SymbolResolver;
        var symbol = symbolResolver.GetSymbol(key, null!);
        return symbol is IColumnSymbol columnSymbol
            && columnSymbol.ColumnConstraintTypes != null
            && collateConstraintTypeNames.Any(typeName => columnSymbol.ColumnConstraintTypes.Contains(typeName));
    }

    private static readonly SqlEmit Sql = SqlEmit.Instance;
}
