/*
 * Rewrites a DROP SCHEMA ... CASCADE that names exactly one schema wherever it occurs, not only at
 * top level. The RS node is swapped for the single Snowflake node that the shared splitter builds.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.RS.Sql.Ast;
using Miberia.AnsiSql.AST;
using System.Linq;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Nested DROP SCHEMA single-name CASCADE via <see cref="RSDropSchemaCascadeSplitter"/> (same split as the
    /// top-level multi-name path).
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSDropSchemaCascadeSingleNameReplacer : SingleReplaceAstDelegate<RSDropSchema, SqlDataDefinitionLanguage, RSToSnowContext>
    {
        protected override bool IsApplicable(RSDropSchema node, RSToSnowContext context)
        {
            // The count check keeps multi-name drops out, so NewNode always receives exactly one
            // name.
            return node.SchemaNames.Count == 1 && RSDropSchemaCascadeSplitter.IsCascade(node);
        }

        protected override SqlDataDefinitionLanguage NewNode(RSDropSchema node, RSToSnowContext ctx)
        {
            // Split yields one statement per name, so with one name Single cannot throw.
            return RSDropSchemaCascadeSplitter.Split(node).Single();
        }
    }
}
