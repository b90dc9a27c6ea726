/*
 * Qualifies table-like names with their schema and an optional custom database name. IsApplicable
 * limits this to names whose parent is one of the listed node kinds. It skips DUAL, names in the
 * context's ignore set, and db-link names. NewNode builds the qualified name through
 * OraNameProvider, adds a global-temporary issue and copies decorations between the old and new
 * name.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Tables
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDatabaseSchemaNameReplacer
        : OraSingleReplaceAstDelegate<SqlName, SqlName, OraToSnowContext>
    {
        protected override bool IsApplicable(
            SqlName node,
            OraToSnowContext context)
        {
            // DUAL is compared case-insensitively on the normalized unquoted name, and the same
            // name is checked against the ignore set. The parent is assumed to be non-null.
            return !node.GetName(NameFormat.NormalizedWithoutQuotes).Equals("DUAL", System.StringComparison.OrdinalIgnoreCase)
                && !context.NamesToIgnoreInApplySchema.Contains(node.GetName(NameFormat.NormalizedWithoutQuotes))
                && ShouldApply(context.Parent!)
                && node is not OraAtDbLinkName;
        }

        protected override SqlName NewNode(
            SqlName node,
            OraToSnowContext ctx)
        {

            // A null or empty custom database name is passed on as an empty string.
            string customDatabaseName = string.IsNullOrEmpty(ctx.CustomDatabaseName)
                ? string.Empty
                : ctx.CustomDatabaseName;

            SqlName nameNode = new OraNameProvider(
                OraNameProvider.GetSchemaName(node, ctx),
                customDatabaseName,
                string.Empty,
                ctx.UseExistingNameQualification,
                SourceCalculator
            ).GetNewName(node);

            CommonUtils.AddGlobalTemporaryEwi(node, ctx, EwiProcessor);

            ctx.CurrentItem.SourceBuilder.CopyDecorations(nameNode, node);

            return nameNode;
        }

        /// <summary>
        /// Only a name whose direct parent is one of these kinds is qualified; under any other
        /// parent the name is left unchanged.
        /// </summary>
        private bool ShouldApply(Zenletia.Common.AST.ICompound node)
        {
            if (node is SqlTableFactor
                || node is SqlCreateTable
                || node is SqlCreateView
                || node is SqlReferencedTableAndColumns
                || node is SqlSequenceGeneratorDefinition
                || node is SqlAlterTableStatement
                || node is SqlTruncateTableStatement
                || node is SqlCreateProcedure
                || node is SqlCreateFunction
                || node is SqlDropTableStatement
                || node is SqlMergeTargetName)
            {
                return true;
            }

            return false;
        }
    }
}
