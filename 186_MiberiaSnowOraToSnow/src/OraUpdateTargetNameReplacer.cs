using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.AnsiToSnow;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Rewrites Oracle update target table names into Snowflake's schema/table naming strategy.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraUpdateTargetNameReplacer : OraSingleReplaceAstDelegate<OraUpdateTargetName, SqlUpdateTargetName, OraToSnowContext>
    {
        protected override SqlUpdateTargetName NewNode(OraUpdateTargetName node, OraToSnowContext ctx)
        {
            // A null custom database name is turned into an empty string before it is passed on.
            string customDbName = string.IsNullOrEmpty(ctx.CustomDatabaseName) ? string.Empty : ctx.CustomDatabaseName;

            var provider = new OraNameProvider(OraNameProvider.GetSchemaName(node.NameTarget, ctx), customDbName, string.Empty, ctx.UseExistingNameQualification, SourceCalculator);
            // The full name is read, so the schema part stays in the requalified name.
            var newTable = provider.GetNewName(node.NameTarget);

            var newNode = node.Copy(nameTarget: newTable);
            // Decorations move to the new node without comments, so the comments are not emitted
            // twice.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(newNode, node.NameTarget);

            return newNode;
        }

    }
}
