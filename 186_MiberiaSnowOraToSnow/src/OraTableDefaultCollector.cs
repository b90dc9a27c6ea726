/*
 * Base for collectors of DEFAULT clauses in table columns, letting a subclass accept or reject the
 * enclosing column's declared type.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow;

public abstract class OraTableDefaultCollector : OraBaseTableElementCollector<Miberia.Ora.Sql.Ast.OraDefaultClause>
{
    protected abstract bool ValidateDataType(SqlDataType dataType);

    protected override bool IsApplicable(Miberia.Ora.Sql.Ast.OraDefaultClause node, OraPreConversionAssessmentContext ctx)
    {
        // The nearest column definition among the parents supplies the type; ValidateDataType runs
        // only when the base check passes.
        var columnDefinition = (SqlColumnDefinition)ctx.GetParents().FirstOrDefault(ctx, (context, p) => p is SqlColumnDefinition)!;
        return base.IsApplicable(node, ctx) && ValidateDataType(columnDefinition.ColumnType.Value!);
    }
}
