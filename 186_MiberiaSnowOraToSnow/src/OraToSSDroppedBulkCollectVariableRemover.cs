/*
 * Drops a variable declaration from Snowflake Scripting output when the variable is a recorded
 * BULK COLLECT INTO target whose identity name differs from its declared name. NewNodes returns an
 * empty array, which removes the declaration together with its semicolon.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Removes declarations of BULK COLLECT INTO targets whose recorded identity name
    /// differs from the declared variable name.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSDroppedBulkCollectVariableRemover
        : OraMultiReplaceAstDelegate<SqlDeclarationItemWithSemiColon, SqlDeclarationItemWithSemiColon, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

        protected override bool IsApplicable(SqlDeclarationItemWithSemiColon node, OraToSnowContext context)
        {
            if (!context.IsSnowScriptTarget())
                return false;

            // With no recorded targets, nothing is dropped.
            var targets = context.BulkCollectIntoTargets;
            if (targets == null)
                return false;

            if (node.Item is not OraPlVariableDeclaration declaration)
                return false;

            var name = declaration.VariablesNames.Names.First.GetName(NameFormat.QuotedOrUpperCase);
            // Variables that are not recorded as targets keep their declarations.
            if (!targets.TryGet(name, out var identityName, out _))
                return false;

            // The comparison ignores case. For example, a declared v_ids (keyed V_IDS) with
            // identity V_IDS is kept, while identity V_IDS_ARR drops it.
            return !string.Equals(identityName, name, System.StringComparison.OrdinalIgnoreCase);
        }

        protected override SqlDeclarationItemWithSemiColon[] NewNodes(
            SqlDeclarationItemWithSemiColon node,
            OraToSnowContext ctx)
        {
            return System.Array.Empty<SqlDeclarationItemWithSemiColon>();
        }
    }
}
