/*
 * Handles empty statements on the T12->Javascript route. It records each one as migrated and
 * writes nothing into the target slot, so an empty statement disappears from the generated output
 * instead of being reported as unhandled.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class SqlEmptyStatTransformer : TdBaseTransformAstDelegate<SqlEmptyStat, T12ToJsTransformerContext>
{
    protected override void Transform(SqlEmptyStat node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        // No JS counterpart: nothing is emitted, the node is only marked as transformed.
        node.MarkTransformation(ctx, AssessmentStatus.Migrated);
    }
}
