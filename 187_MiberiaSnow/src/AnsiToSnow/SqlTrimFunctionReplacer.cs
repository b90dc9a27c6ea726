/*
 * Rewrites a TRIM that carries an explicit specification part into the Snowflake TRIM, LTRIM or
 * RTRIM built by SfEmit, and passes along whether the trim character is a literal. IsApplicable
 * requires the specification to be present, and NewNode picks the function from the BOTH, LEADING
 * or TRAILING kind.
 */
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
using SqlEmit = Miberia.AnsiSql.AST.SqlEmit;
using SfEmit = Miberia.SnowFlake.Sql.Ast.SfEmit;

namespace Miberia.Snow.AnsiToSnow;

/// <summary>
/// Replaces TRIM with a BOTH, LEADING or TRAILING specification
/// by the SnowFlake TRIM, LTRIM or RTRIM function.
/// </summary>
[Export("Ansi->Snow", typeof(IExtensibleAstDelegate))]
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
public class SqlTrimFunctionReplacer : SingleReplaceAstDelegate<SqlTrimFunction, SqlStringValueFunctionExpr, ToSnowContext>
{
    protected override bool IsApplicable(SqlTrimFunction node, ToSnowContext context)
    {
        // TRIM without a specification part is left untouched by this delegate.
        return node.Operands.Specification.HasValue;
    }
    protected override SqlStringValueFunctionExpr NewNode(SqlTrimFunction node, ToSnowContext ctx)
    {
        // When the trim character is not a literal expression, isCharLiteral is false and
        // character is null. Both are passed unchanged to every emitter call below.
        var isCharLiteral = node.Operands.Specification.Value.Character.Value is SqlLiteralExpr;
        SqlLiteralExpr character = node.Operands.Specification.Value.Character.Value as SqlLiteralExpr;

        // Starts as the original node cast to the result type, and every branch of the switch
        // overwrites it.
        var result = ((SqlStringValueFunctionExpr)node);
        // A specification whose kind is none of the three listed falls to default and is emitted
        // as TRIM, the same as BOTH.
        switch (node.Operands.Specification.Value.Specification.Value)
        {
            case SqlBothTrimSpecification:
                // TRIM(BOTH ... FROM ...) -> SnowFlake TRIM(...)
                result = SfEmit.Instance.Trim(SqlEmit.Instance.TrimOperands(node.Operands.Source), isCharLiteral, character);
                break;
            case SqlLeadingTrimSpecification:
                // TRIM(LEADING ... FROM ...) -> SnowFlake LTRIM(...)
                result = SfEmit.Instance.Ltrim(node.Operands.Source, isCharLiteral, character);
                break;
            case SqlTrailingTrimSpecification:
                // TRIM(TRAILING ... FROM ...) -> SnowFlake RTRIM(...)
                result = SfEmit.Instance.Rtrim(node.Operands.Source, isCharLiteral, character);
                break;
            default:
                // TRIM(... FROM ...) equivalent to TRIM(BOTH ... FROM ...) -> SnowFlake TRIM(...)
                result = SfEmit.Instance.Trim(SqlEmit.Instance.TrimOperands(node.Operands.Source), isCharLiteral, character);
                break;
        }

        return result;
    }
}
