/*
 * Rewrites SQL names into the form returned by the context's GetNewName for Snowflake output. The
 * MEF Export attributes register it as an IExtensibleAstDelegate under each listed source-to-Snow
 * contract name. A name is rewritten when its parent is one of the statement or clause kinds that
 * ShouldApply recognizes, or when its simple-qualified text contains characters that CommonUtils
 * flags as unsupported by Snowflake.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.AnsiToSnow
{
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
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    
    public class SqlDatabaseSchemaNameReplacer : SingleReplaceAstDelegate<SqlName, SqlName, ToSnowContext>
    {
        protected override bool IsApplicable(SqlName node, ToSnowContext context)
        {
            // Either condition is enough. A name under a table factor is rewritten even if it has
            // only plain characters, while a name anywhere else is rewritten only when unsupported
            // characters appear.
            return ShouldApply(context.Parent) || CommonUtils.ContainsSnowflakeUnsupportedCharacters(node.GetName(NameFormat.SimpleQualified));
        }

        protected override SqlName NewNode(SqlName node, ToSnowContext ctx)
        {
            return ctx.GetNewName(node);
        }

        /// <summary>
        /// Only the node's runtime type is checked, so any parent outside the nine listed kinds
        /// gives false.
        /// </summary>
        private bool ShouldApply(Zenletia.Common.AST.ICompound node)
        {
            if (node is SqlTableFactor || node is SqlCreateTable 
                || node is SqlCreateFunction || node is SqlCreateView 
                || node is SqlInsertionTargetName || node is SqlUpdateTargetName 
                || node is SqlCreateProcedure || node is SqlAlterTableStatement
                || node is SqlReferencedTableAndColumns)
                return true; // first SQL element identifier
            return false;
            
        }
    }
}
