/*
 * Rewrites JSON_EXTRACT_PATH_TEXT calls whose path elements are all keys into one read, quoting
 * every element as a key.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Linq;
using System.Collections.Generic;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class RSJsonExtractPathTextReplacer : RSJsonExtractPathTextReplacerBase
    {
        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
        {
            List<string> elements = GetPathElements(node);
            // Paths with any digit element are left to the index variant, and a null list means
            // this replacer does not apply.
            return elements != null && elements.All(element => !IsIndex(element));
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            List<string> elements = GetPathElements(node) ?? [];
            return CreateRead(node, CreatePath(elements, new HashSet<int>()));
        }
    }
}
