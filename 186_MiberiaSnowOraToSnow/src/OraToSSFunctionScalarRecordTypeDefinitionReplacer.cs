using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.OraToSnow.PreProcessRules;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Removes a function-local RECORD type declaration whose fields are all
    /// unconstrained scalars and that is classified as unambiguous.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSFunctionScalarRecordTypeDefinitionReplacer
        : OraToSSSingleReplaceAstDelegate<SqlDeclarationItemWithSemiColon, SqlDeclarationItemWithSemiColon, OraToSnowContext>
    {
        public override Common.PriorityLevel SCPriority => Common.PriorityLevel.High;

        protected override bool CustomIsApplicable(SqlDeclarationItemWithSemiColon node, OraToSnowContext context)
        {
            // Only RECORD type definitions are considered. Other declarations stay as they are.
            if (node.Item is not OraPlRecordTypeDefinition recordType)
                return false;

            // `TYPE r IS RECORD (...)` inside a function body only.
            bool inheadFunction = context.GetParents().HasOfType<SqlCreateFunction>(context)
                || context.GetParents().HasOfType<OraPlFunctionDefinition>(context);
            if (!inheadFunction)
                return false;

            // The declaration is removed only when both the ambiguity decoration and the
            // scalar-field check agree.
            return OraDecorations.IsUnambiguousFunctionScalarRecordType(recordType, context.ItemInstance)
                && OraFunctionScalarRecordTypeClassifier.HasOnlyUnconstrainedScalarFields(recordType);
        }

        protected override SqlDeclarationItemWithSemiColon NewNode(
            SqlDeclarationItemWithSemiColon node, OraToSnowContext ctx)
        {
            // The declaration is removed.
            return null;
        }
    }
}
