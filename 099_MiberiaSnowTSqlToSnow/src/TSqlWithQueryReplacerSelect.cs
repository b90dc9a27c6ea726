using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlWithQueryReplacerSelect : TSqlTopLevelQueryReplaceAstDelegate<SqlWithCte, SqlQuery>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Highest - 90;

        protected override bool IsApplicable(SqlWithCte node, TSqlToSnowContext context)
        {
            // WITH ... SELECT only, and only one the tree counts as not supported
            // (TSqlNotSupportedWithQuery): a plain one runs on Snowflake as written. Select-into forms
            // and statements whose FOR XML namespace prologue was already consumed go to other handlers.
            return node.Statement is SqlSelect &&
                !TSqlNotSupportedWithQuery.IsValidQuery(node.Statement) &&
                !WithSelectIntoTransformation.IsAppplicable(node.Statement) &&
                !TSqlDecorations.GetForXmlNamespacePrologueConsumed(node, context.ItemInstance);
        }

        protected override bool ReplaceTopLevel(SqlWithCte node, TSqlToSnowContext ctx, [NotNullWhen(true)] out SqlQuery? result)
        {
            // The node is returned unchanged, with only a warning attached.
            result = node;
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.WITH_CLAUSE_IS_NOT_SUPPORTED);
            return true;
        }
    }
}
