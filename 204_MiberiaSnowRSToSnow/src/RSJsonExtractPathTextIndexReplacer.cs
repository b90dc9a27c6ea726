/*
 * Rewrites JSON_EXTRACT_PATH_TEXT calls whose path has at least one all-digit element. Such an
 * element could be an array index or an object key spelled with digits. The path is read once for
 * each way of treating those elements, and every read is passed to COALESCE, so the first non-null
 * reading wins.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Linq;
using System.Collections.Generic;

namespace Miberia.Snow.RSToSnow
{
    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class RSJsonExtractPathTextIndexReplacer : RSJsonExtractPathTextReplacerBase
    {
        protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
        {
            List<string> elements = GetPathElements(node);
            return elements != null && elements.Any(IsIndex);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
        {
            List<string> elements = GetPathElements(node) ?? [];
            List<int> indexPositions = Enumerable.Range(0, elements.Count)
                .Where(position => IsIndex(elements[position]))
                .ToList();
            List<SqlArgumentBase> fallbackArguments = [];

            // Counts down from 2^n-1, with the highest bit standing for the first digit element.
            // For n=2 the masks 3, 2, 1, 0 read both elements as indexes, then only the first,
            // then only the second, then neither.
            for (int present = (1 << indexPositions.Count) - 1; present >= 0; present--)
            {
                HashSet<int> indexElements = [];

                for (int position = 0; position < indexPositions.Count; position++)
                {
                    if ((present & 1 << indexPositions.Count - 1 - position) != 0)
                    {
                        indexElements.Add(indexPositions[position]);
                    }
                }

                fallbackArguments.Add(Sql.Argument(CreateRead(node, CreatePath(elements, indexElements))));
            }

            return Sql.FunctionExpr(Sql.SingleNameExpr("COALESCE"), Sql.ArgumentList(fallbackArguments));
        }
    }
}
