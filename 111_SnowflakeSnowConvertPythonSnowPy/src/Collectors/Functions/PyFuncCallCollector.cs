/*
 * Records inventory data for Python function calls found while walking the AST; the class is
 * exported for MEF composition under the "UsagesInventory" contract. Collect resolves each call's
 * symbol against its first enclosing primary and adds a usage item. For resolved calls, it then
 * looks for DataFrame join and crossJoin calls and for reader/writer calls that name a file. Join
 * records are appended to ctx.JoinsList, and later joins read that list to build their numbering.
 * File path collection reads the ReaderWriterFormatInfo state held in the context and also writes
 * IsLiteral back into it.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Functions
{
    [Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
    public class PyFuncCallCollector : PyCollectorBase<PyFuncCall>
    {
        /// <summary>
        /// These full names are compared against resolved symbol full names. Matching is exact, so
        /// a call only counts as a join, crossJoin or alias when the resolver returns exactly this
        /// name.
        /// </summary>
        private const string JoinFullName = "pyspark.sql.dataframe.DataFrame.join";
        private const string CrossJoinFullName = "pyspark.sql.dataframe.DataFrame.crossJoin";
        private const string AliasFullName = "pyspark.sql.dataframe.DataFrame.alias";

        public override void Collect(PyFuncCall node, IPySclCollectorContext ctx)
        {
            // The first PyPrimary in ctx.Parents is passed to the resolver along with the call, so
            // the call can be resolved in the context of its enclosing expression; it is null when
            // there is none.
            var nearestPrimaryAtomElem = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
            ctx.Logger?.LogDebug("{FileName}{Separator}Start GetSymbolWithParent", ctx.CurrentFileName, "₡");
            var symbol = ctx.PySymbolResolver.GetSymbolWithParent(node, nearestPrimaryAtomElem);
            ctx.Logger?.LogDebug("{FileName}{Separator}End GetSymbolWithParent: {SymbolName}", ctx.CurrentFileName, "₡", symbol?.FullName);
            ctx.Logger?.LogDebug("{FileName}{Separator}Start AddUsagesInventoryItem", ctx.CurrentFileName, "₡");
            // This runs before the null check, so unresolved calls also reach the usage inventory.
            AddUsagesInventoryItem(ctx, symbol, node);
            ctx.Logger?.LogDebug("{FileName}{Separator}End AddUsagesInventoryItem", ctx.CurrentFileName, "₡");
            // Join and I/O detection both compare symbol.FullName, so they are skipped when
            // nothing resolved.
            if (symbol is not null)
            {
                ctx.Logger?.LogDebug("{FileName}{Separator}Start CollectJoins", ctx.CurrentFileName, "₡");
                CollectJoins(ctx, node, symbol);
                ctx.Logger?.LogDebug("{FileName}{Separator}End CollectJoins", ctx.CurrentFileName, "₡");
                ctx.Logger?.LogDebug("{FileName}{Separator}Start CollectIOFiles", ctx.CurrentFileName, "₡");
                CollectIOFiles(ctx, node, symbol);
                ctx.Logger?.LogDebug("{FileName}{Separator}End CollectIOFiles", ctx.CurrentFileName, "₡");
            }

        }

        static string RemoveUrlParams(string url)
        {
            // Null and non-absolute strings, such as relative paths or printed expressions, are
            // returned unchanged.
            if (url is null || !Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                return url;
            }
            // GetLeftPart(UriPartial.Path) keeps the scheme, authority and path, and drops the
            // query string and the fragment.
            return uri.GetLeftPart(UriPartial.Path);
        }

        private void CollectIOFiles(IPySclCollectorContext ctx, PyFuncCall node, IPySymbol symbol)
        {
            var isLoadDataFrame = symbol.FullName == "pyspark.sql.readwriter.DataFrameReader.load";
            var isSaveDataFrame = symbol.FullName == "pyspark.sql.readwriter.DataFrameWriter.save";
            // This is a substring test, so it matches any reader or writer method, not only load
            // and save.
            var containsReaderWriterFullName =  symbol.FullName.Contains("pyspark.sql.readwriter.");
            // FormatType comes from context state set by earlier calls in the chain, so this check
            // depends on the visit order of the reader/writer chain.
            // A call named by its format (csv(...), parquet(...)) takes the path; other calls of the chain (mode) do not.
            var isCsv = ctx.ReaderWriterFormatInfo.FormatType == ReaderWriterFormatType.Specific && containsReaderWriterFullName
                && Enum.TryParse<ReaderWriterFormat>(symbol.Name, true, out _);
            // A call whose full name is in the option or options lists is excluded, even when its
            // name parses as a format.
            var fullNameOption = ReaderWriterUtils.FullNameOption.Contains(symbol.FullName);
            var fullNameOptions = ReaderWriterUtils.FullNameOptions.Contains(symbol.FullName);
            isCsv = !(fullNameOption || fullNameOptions) && isCsv;

            if (isLoadDataFrame || isCsv || isSaveDataFrame)
            {
                CollectFilePath(ctx, node);
            }
        }

        private void CollectJoins(IPySclCollectorContext ctx, PyFuncCall node, IPySymbol symbol)
        {
            if (symbol.FullName == JoinFullName || symbol.FullName == CrossJoinFullName)
            {
                var join = GetCurrentJoin(ctx, node, symbol);
                ctx.JoinsList.Add(join);
                AddJoinMetricsInventoryItem(ctx, join);
            }
        }

        private Join GetCurrentJoin(IPySclCollectorContext ctx, PyFuncCall node, IPySymbol symbol)
        {
            var isSelfJoin = IsSelfJoin(ctx, node, symbol);
            var leftHasAlias = HasLeftAlias(ctx);
            var rightHasAlias = HasRightAlias(ctx, node, symbol);
            var joinType = GetJoinType(node, symbol);
            var lineNumber = ctx.GetLineNumber(node);
            var join = new Join
            {
                LineNumber = lineNumber,
                IsSelfJoin = isSelfJoin,
                HasLeftAlias = leftHasAlias,
                HasRightAlias = rightHasAlias,
                Type = joinType
            };
            // Enclosing calls are matched by name only, so an enclosing crossJoin does not count
            // as a parent join.
            var parentJoins = ctx.Parents.OfType<PyFuncCall>().Where(a => a.GetName() == "join").ToList();
            switch (parentJoins.Count)
            {
                // For a nested join, the first enclosing join's line becomes the parent, and the
                // numbering continues from joins that share that parent.
                case > 0:
                    join.ParentLineNumber = ctx.GetLine(parentJoins.First());
                    join.ConcatenatedNumbers = GetSiblingParents(ctx, join.ParentLineNumber, lineNumber);
                    break;
                // With no enclosing join but earlier joins on record, the join is numbered against
                // joins whose parent line is empty.
                case 0 when ctx.JoinsList.Any():
                    join.ConcatenatedNumbers = GetSiblingParents(ctx, string.Empty, lineNumber);
                    break;
                default:
                    join.ConcatenatedNumbers = $"{lineNumber}";
                    break;
            }

            return join;
        }

        private bool HasRightAlias(IPySclCollectorContext ctx, PyFuncCall node, IPySymbol symbol)
        {
            // The right alias is only checked when the right argument's FExpr is a
            // PyPrimaryAtomElem; other expressions count as having no alias.
            var rightDataframe = GetRightDataframe(node, symbol)?.FExpr as PyPrimaryAtomElem;
            return rightDataframe is not null && HasAlias(ctx, rightDataframe);
        }

        private bool HasLeftAlias(IPySclCollectorContext ctx)
        {
            // The left DataFrame is the nearest enclosing PyPrimaryAtomElem, which is the
            // expression the join is called on.
            var nearestPrimaryAtomElem = ctx.Parents.OfType<PyPrimaryAtomElem>().FirstOrDefault();
            return HasAlias(ctx, nearestPrimaryAtomElem);
        }

        private bool HasAlias(IPySclCollectorContext ctx, PyPrimaryAtomElem? atomElem)
        {
            if (atomElem is null || !atomElem.Tail.Any()) return false;
            foreach (var tail in atomElem.Tail)
            {
                // Each tail call is resolved against this element. The first one that resolves to
                // DataFrame.alias, as in df.alias("a").join(...), makes the result true.
                if (tail is PyTailFuncCall { FuncCall: var funcCall } && ctx.PySymbolResolver.GetSymbolWithParent(funcCall, atomElem)?.FullName == AliasFullName)
                    return true;
            }
            return false;

        }

        private bool IsSelfJoin(IPySclCollectorContext ctx, PyFuncCall funcCall,
            IPySymbol symbol)
        {
            // A join with no arguments has no right side and is never a self join.
            if (funcCall.Arguments.HasValue)
            {
                var leftName = GetLeftName(ctx);
                var rightName = GetRightName(funcCall, symbol);
                // Empty names never make a self join. Otherwise the texts must match exactly, so
                // df.join(df) is a self join but df.join(df2) is not.
                return leftName == string.Empty || rightName == string.Empty ? false : leftName == rightName;
            }

            return false;
        }

        private string GetLeftName(IPySclCollectorContext smaContext)
        {
            var name = string.Empty;
            var nearestPrimaryAtomElem = smaContext.Parents.OfType<PyPrimaryAtomElem>().FirstOrDefault();
            if (nearestPrimaryAtomElem is not null)
            {
                // The name starts from the text of the first descendant atom, and a dotted tail is
                // appended to it below.
                name = nearestPrimaryAtomElem.DescendentAtoms().First().Text;
                name = ConcatenateTailNames(nearestPrimaryAtomElem, name);
            }

            return name;
        }

        private string? GetRightName(PyFuncCall funcCall, IPySymbol symbol)
        {
            var rightFExpr = GetRightDataframe(funcCall, symbol);
            var rightName = rightFExpr?.DescendentAtoms().First().Text;
            if (rightFExpr?.FExpr is PyPrimaryAtomElem atomElem)
            {
                rightName = ConcatenateTailNames(atomElem, rightName);
            }

            return rightName;
        }

        private PyFExprIf? GetRightDataframe(PyFuncCall node, IPySymbol symbol)
        {
            PyExpr? argument = null;
            switch (symbol.FullName)
            {
                case JoinFullName:
                    // The right DataFrame is the first positional argument or the keyword "right"
                    // for join, and "other" for crossJoin.
                    argument = PyArgsResolver.GetArgExpr(node, 0, "right");
                    break;
                case CrossJoinFullName:
                    argument = PyArgsResolver.GetArgExpr(node, 0, "other");
                    break;
            }

            return argument as PyFExprIf;
        }

        /// <summary>
        /// Only the first tail is used, and only when it is a dotted name, so the atom self with
        /// tail .df gives "self.df"; a call tail leaves the name unchanged.
        /// </summary>
        private string ConcatenateTailNames(PyPrimaryAtomElem primaryAtomElem, string name)
        {
            if (primaryAtomElem.Tail.Any())
            {
                var firstTail = primaryAtomElem.Tail.First();
                if (firstTail is PyTailDotName dotName)
                {
                    var names = dotName.GetNames();
                    name = $"{name}.{string.Join(".", names)}";
                }
            }

            return name;
        }

        private string GetSiblingParents(IPySclCollectorContext smaContext, string currentParent, int currentLineNumber)
        {
            // The current join is not yet in JoinsList here, because CollectJoins adds it only
            // after this method returns.
            var siblingParents = string.Empty;
            // Get last item since it is the parent
            var parentJoins = smaContext.JoinsList.Where(a => a.ParentLineNumber == currentParent).ToList();
            if (parentJoins.Any())
            {
                siblingParents = parentJoins.Last().ConcatenatedNumbers;
            }

            siblingParents = siblingParents == string.Empty
                ? $"{smaContext.JoinsList.Last().ConcatenatedNumbers}_{currentLineNumber}"
                : $"{siblingParents}.{currentLineNumber}";
            return siblingParents;
        }

        private JoinType GetJoinType(PyFuncCall node, IPySymbol symbol)
        {
            // crossJoin is always Cross, whatever arguments it has.
            if (symbol.FullName == CrossJoinFullName)
            {
                return JoinType.Cross;
            }

            var typeName = GetJoinTypeName(node);

            // Matching is case-sensitive. An empty, unresolved or unrecognized how value falls to
            // Inner, which is also the default when how is omitted.
            return typeName switch
            {
                "inner" => JoinType.Inner,
                "outer" or "full" or "fullouter" or "full_outer" => JoinType.Outer,
                "left" or "leftouter" or "left_outer" => JoinType.Left,
                "right" or "rightouter" or "right_outer" => JoinType.Right,
                "anti" or "left_anti" or "leftanti" => JoinType.Anti,
                "semi" or "left_semi" or "leftsemi" => JoinType.Semi,
                _ => JoinType.Inner
            };
        }

        private string GetJoinTypeName(PyFuncCall funcCall)
        {
            var typeName = string.Empty;
            if (funcCall.Arguments.HasValue)
            {
                // how is read from the third positional argument or the keyword "how", and only
                // literal values are resolved.
                typeName = PyLiteralResolver.Resolve(PyArgsResolver.GetArgExpr(funcCall, 2, "how"));
            }
            return typeName;
        }

        private void CollectFilePath(IPySclCollectorContext ctx, PyFuncCall node)
        {
            var currentLineNumber = ctx.GetLineNumber(node);
            var pyResolvedArguments = PyArgsResolver.Resolve(node);
            // A call with no arguments is still recorded, with an empty path and its line number.
            if (pyResolvedArguments.Length == 0)
            {
                AddIOFilesInventoryItem(ctx, string.Empty, currentLineNumber.ToString());
                return;
            }
            string? filePath = null;
            var objectName = PyLiteralResolver.Resolve(pyResolvedArguments[0].Expr);
            // A non-literal first argument marks the format info as non-literal. The path becomes
            // the printed source of that argument, keyword or positional, and it is printed from a
            // copy of the node.
            if (objectName is null)
            {
                ctx.ReaderWriterFormatInfo.IsLiteral = false;
                if(node.Arguments.Value.Args is PyArgsExprs {ArgExprs.Count:> 0} argsExprs)
                {
                    switch (argsExprs.ArgExprs[0])
                    {
                        case PyArgAssigExpr argAssigExpr:
                            filePath = argAssigExpr.Copy().PrintNode();
                            break;
                        case PyArgExprExpr argExpr:
                            filePath = argExpr.Copy().PrintNode();
                            break;
                    }
                }
            }
            else
            {
                ctx.ReaderWriterFormatInfo.IsLiteral = true;
                filePath = objectName;
            }

            // Only ODBC paths are treated as URLs, so the query string and fragment are stripped
            // from them.
            if (ctx.ReaderWriterFormatInfo.Format == ReaderWriterFormat.ODBC)
            {
                filePath = RemoveUrlParams(filePath);
            }

            AddIOFilesInventoryItem(ctx, filePath, currentLineNumber.ToString());

        }

    }
}
