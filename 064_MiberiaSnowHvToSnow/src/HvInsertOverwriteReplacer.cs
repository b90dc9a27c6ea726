/*
 * Rewrites a Hive INSERT OVERWRITE statement whose body has no INTO so that the body carries INTO,
 * giving Snowflake's INSERT OVERWRITE INTO. IsApplicable picks the statements, and NewNode copies
 * the body with INTO set.
 */
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Assessment;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Hv.Sql.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Converts Hive INSERT OVERWRITE statements to Snowflake INSERT OVERWRITE INTO.
    /// </summary>
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Is hive name for a tsql element.")]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    public class HvInsertOverwriteReplacer : SingleReplaceAstDelegate<SqlInsertStatement, SqlInsertStatement, HvToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium + 100;
        protected override bool IsApplicable(SqlInsertStatement node, HvToSnowContext context)
        {
            return node.Body is HvInsertIntoBody body
            && body.KeywordWriteInto.Kind == (Miberia.Hv.Sql.Ast.Keyword)OverwriteInto.Overwrite
            && body.Into.HasValue == false;
        }
        /// <summary>
        /// Setting into to true means the rewritten body no longer passes IsApplicable, so the same
        /// statement is not rewritten twice. A body that is not HvInsertIntoBody would yield null
        /// here, but IsApplicable already excludes that case.
        /// </summary>
        protected override SqlInsertStatement NewNode(SqlInsertStatement node, HvToSnowContext ctx)
        {
            var body = node.Body is HvInsertIntoBody hvBody 
                ? hvBody.Copy(
                        keywordWriteInto: default(HvOverwriteIntoKeyword),
                        into: true,
                        trackerTokenSource: ctx
                    )
                : null;

            return node.Copy(insertStart: null, body: body, trackerTokenSource: ctx);
        }
    }
}
