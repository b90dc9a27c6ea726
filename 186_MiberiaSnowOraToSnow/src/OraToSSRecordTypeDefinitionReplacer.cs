/*
 * Exported under "Ora->Snow" for script targets only, this replaces declaration items holding an
 * Oracle record type definition through the comment-out-with-issue base. It tags each one with
 * OraRecordTypeDefinition and uses the definition's type name as the only issue argument.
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
    public class OraToSSRecordTypeDefinitionReplacer : BaseCommentOutEwiReplacer<SqlDeclarationItemWithSemiColon, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => (PriorityLevel)(-10);

        protected override bool IsApplicable(SqlDeclarationItemWithSemiColon node, OraToSnowContext context)
        {
            return context.IsSnowScriptTarget() && node.Item is OraPlRecordTypeDefinition;
        }

        protected override IssueName IssueToApply(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
        {
            return IssueName.OraRecordTypeDefinition;
        }

        protected override string[] EwiArguments(SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
        {
            // GetNodeTypeName is called with false as its second argument, and the result becomes
            // the single EWI argument.
            return [NamingUtils.GetNodeTypeName(node.Item, false)];
        }
    }
}
