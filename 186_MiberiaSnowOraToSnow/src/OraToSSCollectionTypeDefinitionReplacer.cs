/*
 * Comments out PL/SQL collection type definitions when the target is SnowScript. Each one is
 * tagged with the unsupported-collection-type issue, using the declared item's type name as the
 * argument.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSCollectionTypeDefinitionReplacer
        : BaseCommentOutEwiReplacer<SqlDeclarationItemWithSemiColon, OraToSnowContext>
    {
        /// <summary>
        /// Runs at Low priority, while the collection replacers in the other files use High.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool IsApplicable(SqlDeclarationItemWithSemiColon node, OraToSnowContext context)
        {
            // Both conditions must hold, so other declaration items, or any other target, are left
            // alone.
            return context.IsSnowScriptTarget()
                && node.Item is OraPlCollectionTypeDefinition;
        }

        protected override IssueName IssueToApply(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
            => IssueName.OPLUnsupportedCollectionType;

        protected override string[] EwiArguments(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
        {
            return new[] { NamingUtils.GetNodeTypeName(node.Item, false) };
        }
    }
}
