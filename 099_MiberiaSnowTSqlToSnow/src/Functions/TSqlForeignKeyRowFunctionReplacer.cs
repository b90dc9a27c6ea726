using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Handles single-argument calls whose argument references a <c>sys.foreign_keys</c>
/// column. When the enclosing statement enumerates the foreign key constraint
/// rows, the call is replaced with a sibling column of the same row.
/// </summary>
public abstract class TSqlForeignKeyRowFunctionReplacer : TSqlCatalogMetadataFunctionReplacer
{
    private const string SystemSchema = "sys";
    private const string ForeignKeysView = "foreign_keys";

    private readonly ISystemCatalogMapper systemCatalogMapper;

    protected TSqlForeignKeyRowFunctionReplacer(ISystemCatalogMapper systemCatalogMapper)
        : base(systemCatalogMapper)
    {
        this.systemCatalogMapper = systemCatalogMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.High;

    /// <summary>
    /// The <c>sys.foreign_keys</c> column the single argument must reference.
    /// </summary>
    protected abstract string IdColumn { get; }

    /// <summary>
    /// The <c>sys.foreign_keys</c> column that replaces the call.
    /// </summary>
    protected abstract string RowColumn { get; }

    protected override bool IsApplicable(
        SqlFunctionExpr node,
        TSqlToSnowContext context)
    {
        // Only a single plain qualified column name whose last part equals IdColumn, ignoring
        // case, can be rewritten into a sibling column of the same row.
        if (node.ArgumentList.Arguments.Count != 1
            || FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 0)?.Expr is not TSqlQualifiedNameExpr nameExpr
            || !GetSimpleName(nameExpr)
                .Equals(IdColumn, System.StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // The argument must resolve to a sys.foreign_keys column, and the
        // enclosing statement must iterate the foreign key constraint rows.
        if ((context.SymbolResolver.GetSymbol<IColumnSymbol>(nameExpr.GetName(NameFormat.CaseSensitive)) as ISymbolWithParent)?.Parent is not IDdlSymbol parentSymbol
            || parentSymbol.SchemaName is not { } schema
            || parentSymbol.ObjectName is not { } view
            || !systemCatalogMapper.IsBuiltinViewOrTable(parentSymbol)
            || !SystemSchema.Equals(schema, System.StringComparison.OrdinalIgnoreCase)
            || !ForeignKeysView.Equals(view, System.StringComparison.OrdinalIgnoreCase)
            || !SystemColumnSourceScope.QueriesMappedCatalogSource(
                context,
                systemCatalogMapper,
                "INFORMATION_SCHEMA.TABLE_CONSTRAINTS",
                GetQualifier(nameExpr)))
        {
            return false;
        }

        // The nearest enclosing SELECT body decides the row context; with none, the rewrite is not
        // applied.
        var selectBody = context.GetParents().FirstOfType<SqlSelectBody>(context);
        return selectBody is not null
               && TSqlDecorations.RestrictsToForeignKeyConstraintRows(selectBody, context.ItemInstance)
               && KeepsEveryClauseOfTheStatement(selectBody);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        if (ctx.OriginalNode is ISqlNodeWithSignatureCall nodeWithSignature)
        {
            // The status is recorded on the original node even when the rewrite below falls back
            // to returning the node unchanged.
            nodeWithSignature.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Transformation);
        }

        var constraintArgument = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(node, 0)?.Expr;

        // Prefer the argument of the original call when it is available.
        if (ctx.OriginalNode is SqlFunctionExpr originalFunction)
        {
            // Falls back to the current node's argument when the original call has no first
            // argument.
            constraintArgument = FunctionArgumentUtils.GetArgumentAt<SqlArgument>(originalFunction, 0)?.Expr ?? constraintArgument;
        }

        if (constraintArgument is null)
        {
            return node;
        }

        return BuildSiblingColumn(constraintArgument, RowColumn);
    }

    /// <summary>
    /// True when the statement has a WHERE clause, or otherwise consists only
    /// of FROM clauses.
    /// </summary>
    private static bool KeepsEveryClauseOfTheStatement(SqlSelectBody selectBody) =>
        selectBody.WhereClause is not null
        || selectBody.SelectBodyClauses.All(clause => clause is SqlFromClause);
}
