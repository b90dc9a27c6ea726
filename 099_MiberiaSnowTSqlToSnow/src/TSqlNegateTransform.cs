/*
 * Emits a SqlNegate node into the JavaScript output slot through
 * LiteralEmitterUtils.AddNegateWithFactory.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Transform to emit a SqlNegate node into the JavaScript output
    /// </summary>
    [Export(DelegateCatalog.TSqlContracts.TSqlToJavascript, typeof(IExtensibleAstDelegate))]
    public class TSqlNegateTransform : TSqlBaseTransformer<SqlNegate, TSqlToJSContext>
    {
        protected override void Transform(SqlNegate node, IBuilderSlot target, TSqlToJSContext ctx)
        {
            // The node is marked Migrated only when the helper reports success. On false, this
            // transform records no status.
            if (LiteralEmitterUtils.AddNegateWithFactory(node, target, ctx))
                node.MarkTransformation(ctx, AssessmentStatus.Migrated);
        }
    }
}
