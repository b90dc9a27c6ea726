/*
 * Flags CREATE FUNCTION statements whose body names an external implementation. The replacer runs
 * at top priority, leaves the function body unvisited, and returns the node unchanged with an
 * unsupported-feature issue placed above it.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Functions.UDF
{
    /// <summary>
    /// Exported under two contract names, so the same replacer serves both the "TSql-&gt;Snow" and
    /// "Sy-&gt;Snow" pipelines.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlClrCreateFunctionReplacer : TopLevelUnitReplaceAstDelegate<SqlCreateFunction, SqlCreateFunction, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Top;

        protected override bool IsApplicable(SqlCreateFunction node, TSqlToSnowContext context)
        {
            // Matches only when the optional body is present, is a TSqlRoutineBody, and has an
            // ExternalName value.
            return node.Body is { HasValue: true, Value: TSqlRoutineBody { ExternalName.HasValue: true } };
        }

        protected override void InitTopLevelDependencies(SqlCreateFunction node, TSqlToSnowContext ctx)
        {
            /* Skip children to avoid processing the body node*/
            ctx.Visitor.SkipChildren(false);
        }

        protected override bool ReplaceTopLevel(SqlCreateFunction node, TSqlToSnowContext ctx, out SqlCreateFunction result)
        {
            // The output is the same node instance, so the statement is kept as written and the
            // issue decoration is its only change.
            result = node;
            ctx.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SqlServerClrExternalNameNotSupported, CommentPos.Above);

            // Returns true even though nothing was rewritten.
            return true;
        }
    }
}
