/*
 * Records each Scala tail call as a function reference and, when it resolves to a Spark join, as a
 * join entry. The call is resolved against the first SclSimpleExprBase in ctx.Parents. If its full
 * name without arguments is a known reader/writer function, an I/O file usage item is also added.
 * For joins, GetCurrentJoin builds a Join with line, alias flags and type, and GetSiblingParents
 * derives its ConcatenatedNumbers from the joins already in ctx.JoinsList. The labels therefore
 * depend on the order in which joins are visited.
 */
#nullable disable
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Utils;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Utils;


namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Collectors.Functions
{
    [Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
    public class SclTailCallFunctionCollector : SclCollectorBase<SclTailCallFunction>
    {
        protected override void Collect(SclTailCallFunction node, IPySclCollectorContext ctx)
        {
            var name = node.Id.GetName();
            var parent = ctx.Parents.OfType<SclSimpleExprBase>().FirstOrDefault();
            var symbol = ctx.SclSymbolResolver.GetSymbolWithParent(node, parent);

            var fullName = SparkFullNameUtils.RemoveArguments(symbol?.FullName);
            if (Replacer.Specifics.SclReaderWriterConstants.ReaderWriterFunctionsFull.Contains(fullName))
                AddIOFilesUsagesInventoryItem(ctx, node);

            // The function reference is added for every call, whether or not it is an I/O function
            // or a join.
            AddSymbolToInventory(ctx, symbol, node, "Function Reference", name);

            CollectJoins(ctx, node, symbol);
        }

        private void CollectJoins(IPySclCollectorContext ctx, SclTailCallFunction node, ISclSymbol symbol)
        {
            // Only symbols that JoinTypeResolver recognizes as joins continue. The join is stored
            // in ctx.JoinsList, where later joins read it for their labels, and then a metrics
            // item is added.
            if (!JoinTypeResolver.IsJoin(symbol)) return;
            var newJoin = GetCurrentJoin(ctx, node, symbol);
            ctx.JoinsList.Add(newJoin);
            AddJoinMetricsInventoryItem(ctx, newJoin);
        }

        private Join GetCurrentJoin(IPySclCollectorContext ctx, SclTailCallFunction node, ISclSymbol symbol)
        {
            var currentLineNumber = ctx.GetLineNumber(node);
            var exprParent = ctx.Parents.OfType<SclSimpleExpr>().FirstOrDefault();
            var newJoin = new Join
            {
                LineNumber = currentLineNumber,
                HasLeftAlias = JoinTypeResolver.HasLeftAlias(exprParent, ctx),
                HasRightAlias = JoinTypeResolver.HasRightAlias(node, ctx),
                Type = JoinTypeResolver.GetJoinType(node, symbol)
            };
            // Enclosing calls named join mark this join as nested, and the first one found
            // supplies ParentLineNumber.
            var parentNodes = ctx.Parents.OfType<SclTailCallFunction>().Where(a => a.Id.GetName() == "join")
                .ToList();
            switch (parentNodes.Count)
            {
                case > 0:
                    newJoin.ParentLineNumber = ctx.GetLine(parentNodes.First());
                    newJoin.ConcatenatedNumbers = GetSiblingParents(ctx, newJoin.ParentLineNumber, currentLineNumber);
                    break;

                case 0 when ctx.JoinsList.Any():
                    newJoin.ConcatenatedNumbers = GetSiblingParents(ctx, string.Empty, currentLineNumber);
                    break;

                default:
                    newJoin.ConcatenatedNumbers = currentLineNumber.ToString();
                    break;
            }

            return newJoin;
        }

        private string GetSiblingParents(IPySclCollectorContext ctx, string currentParent, int currentLineNumber)
        {
            var absoluteReference = string.Empty;
            // The last stored join with the same parent line is the sibling that gets extended, so
            // the order of JoinsList decides the prefix.
            var siblingParents = ctx.JoinsList.Where(a=>a.ParentLineNumber == currentParent).ToList();
            if (siblingParents.Any())  absoluteReference = siblingParents.Last().ConcatenatedNumbers;
            // Siblings under the same parent extend the last sibling with a dot, e.g. "12.15";
            // with no sibling the current line is appended to the most recent join, if any, with an
            // underscore, e.g. "12_20".
            absoluteReference = string.IsNullOrEmpty(absoluteReference)
                ? (ctx.JoinsList.Any() ? ctx.JoinsList.Last().ConcatenatedNumbers + "_" : string.Empty) + currentLineNumber
                : absoluteReference + "." + currentLineNumber;

            return absoluteReference;
        }
    }
}
