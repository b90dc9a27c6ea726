/*
 * Builds and inspects Scala AST nodes for replacers, creating every node through the shared
 * SclEmit instance. Expressions are wrapped through a fixed chain, prefix to postfix to Expr1 to
 * Expr, and the cast chains that read literals back out follow the same nesting. Argument helpers
 * turn parenthesised argument lists into plain strings with double quotes removed. AccToComment
 * and InsertCommentsBelow carry comment text between calls in StringBuilders. Two static
 * collections, the SQL regex dictionary and the snippet name list, hold state shared by every
 * caller and decide SQL extraction and snippet file numbering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using Snowflake.SnowConvert.SparkSnow.Assessment;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Jupyter.AST;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow
{
    public static class SclReplacerUtils
    {
        private const string DoubleQuoteConstant = "\"";
        private static readonly SclEmit Scl = SclEmit.Instance;

        /// <summary>
        /// Maps a result key to a regex pattern; ExtractSqlStatement returns the key of the first
        /// pattern that matches in enumeration order.
        /// </summary>
        public static IDictionary<string, string> SqlRegExExtractionDictionary { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// The position of a name in this list sets its snippet file number in
        /// GetIndexSnippetNames.
        /// </summary>
        public static IList<string> SnippetNames { get; } = new List<string>();
        public static SclStableId GetStableId(params string[] ids)
        {
            // Each id becomes one path segment, so ("a", "b", "c") produces the stable id a.b.c.
            List<SclPath1> ids1 = new List<SclPath1>();
            foreach (var id in ids)
            {
                ids1.Add(Scl.Path1Id(id));
            }
            return Scl.StableId(ids1);
        }

        internal static SclParArgumentExprs SclParArgumentExprs(params SclExpr[] exprs)
        {
            return Scl.ParArgumentExprs(Scl.Exprs(exprs.ToList()));
        }

        internal static SclSingleExprPath CreateSingleExprPath(params string[] names)
        {
            var path1Seq = names.Select(x => Scl.Path1Id(x)).Cast<SclPath1>().ToList();
            return Scl.SingleExprPath(Scl.Path(path1Seq));
        }

        internal static SclPath1 CreatePath1(string name)
        {
            return Scl.Path1Id(name);
        }

        internal static SclCallFunctionExpr CreateCallFunctionExpr(string id, SclArgumentExprs args)
        {
            var tailCallFunction = CreateTailCallFunction(id, args);
            return Scl.CallFunctionExpr(tailCallFunction);
        }

        internal static SclTailCallFunction CreateTailCallFunction(string id, SclArgumentExprs args, bool hasDot = false, Comments comments = default)
        {
            var path1Id = CreatePath1(id);
            // The call gets exactly one argument list and no type arguments.
            return Scl.TailCallFunction(path1Id, hasDot, null, null, new List<SclArgumentExprs>() { args }, comments);
        }

        internal static SclSingleExprPath CreateSingleExprPath(params SclPath1[] names)
        {
            return Scl.SingleExprPath(Scl.Path(names.ToList()));
        }

        internal static SclSimpleExpr CreateSimpleExpr(SclSingleExpr singleExpr, params SclTailExpr[] tails)
        {
            return Scl.SimpleExpr(singleExpr, tails);

        }

        internal static SclSimpleExpr CreateSimpleExpr(SclPath singleExpr)
        {
            return Scl.SimpleExpr(Scl.SingleExprPath(singleExpr));
        }

        internal static SclImport CreateImport(string importStableId, string importId)
        {
            // A dotted import path such as x.y.z is split into segments for the stable id, and
            // importId becomes the imported selector.
            var importPath = importStableId.Split('.');
            var importStableIdNodes = GetStableId(importPath);
            var importExpr = Scl.ImportExprId(importId, importStableIdNodes);
            return Scl.Import(new[] { importExpr });
        }

        internal static SclTopStatImport CreateTopStatImport(SclImport import)
        {
            return Scl.TopStatImport(import);
        }

        internal static Sequence<SclTopStat, SclSemi> TopStatToSeq(List<SclTopStat> topStatSeq)
        {
            var newLine = Scl.Semi(Semi.NewLine);
            // Every top-level statement except the last is followed by a newline separator, so n
            // statements get n-1 separators.
            var semiList = Enumerable.Range(0, topStatSeq.Count - 1)
                .Select(_ => newLine).ToList();
            return new Sequence<SclTopStat, SclSemi>(topStatSeq, semiList);
        }

        internal static SclExpr ToExpr(this SclSimpleExprBase simpleExpr)
        {
            var prefixSimpleExpr = Scl.PrefixSimpleExpr(simpleExpr);
            var postfixExpr = Scl.PostfixExpr(prefixSimpleExpr);
            var expr1 = Scl.Expr1PostfixExpr(postfixExpr);
            return Scl.ExprExpr1(expr1);
        }

        internal static string GetIndexSnippetNames(string key)
        {
            // Numbering is 1-based; a key not in the list gives IndexOf of -1 and therefore 0.
            var orderIndex = SnippetNames.IndexOf(key) + 1;
            var orderIndexLength = orderIndex.ToString().Length;
            // Pads to five digits: the third name gives orderIndex 3, four zeros, and
            // "Snippet00003.sql".
            var zeroString = new string('0', 5 - orderIndexLength);
            return $"Snippet{zeroString}{orderIndex}.sql";
        }

        internal static string GetKey(SclSingleExpr node, string currentFileName, AstLocatorToken locator)
        {
            // The key is the file name followed directly by the node's line, so it is unique per
            // file and line.
            return currentFileName + node.GetLine(locator);
        }

        internal static string ExtractSqlStatement(string expr)
        {
            foreach (var pair in SqlRegExExtractionDictionary)
            {
                var match = Regex.Match(expr, pair.Value, RegexOptions.Multiline);
                if (match.Success)
                {
                    return pair.Key;
                }
            }
            // Null when no pattern matches, including when the dictionary is empty.
            return null;
        }

        internal static SclPostfixExpr CreatePostfixExprWithLiteral(SclLiteralValue value)
        {
            var literalSimpleExpr = Scl.SingleExprLiteral(value);
            var simpleExpr = Scl.SimpleExpr(literalSimpleExpr);
            var prefixSimpleExpr = Scl.PrefixSimpleExpr(simpleExpr);
            var postfixExpr = Scl.PostfixExpr(prefixSimpleExpr);
            return postfixExpr;
        }

        internal static SclExpr1 CreateExpr1WithLiteral(SclLiteralValue value)
        {
            var postfixExpr = CreatePostfixExprWithLiteral(value);
            return Scl.Expr1PostfixExpr(postfixExpr);
        }

        internal static SclExpr CreateExprWithLiteral(SclLiteralValue value)
        {
            var expr1 = CreateExpr1WithLiteral(value);
            return Scl.ExprExpr1(expr1);
        }
        internal static void AccToComment(IPySclReplacerContext ctx, List<(StringBuilder, SclTailExpr)> acc, SclTailExpr function, string issueCode = null, params object[] args)
        {
            (StringBuilder, SclTailExpr) pair = (new StringBuilder(), null);
            // When an issue code is given, the registered issue text comes first and the
            // pretty-printed call follows it in the same comment.
            if(issueCode != null)
            {
                var issue = ctx.IssueManager.GetAndRegisterIssue(issueCode, ctx.ProjectId, function, ctx.ShouldAddEwiToInventory, args);
                pair.Item1.Append(issue);
            }
            pair.Item1.Append(CommentUtils.PrettyPrint(function));
            acc.Add(pair);
        }
        /// <summary>
        /// Inserts the comments into the specified node below
        /// </summary>
        /// <param name="node">Node to attach comments</param>
        /// <param name="comments">The stringbuilder collection for comments</param>
        /// <returns>The node including the comments</returns>
        internal static SclTailExpr InsertCommentsBelow(ICompound node, StringBuilder comments)
        {
            var result = (SclTailExpr)CommentUtils.AddBlockCommentToNodeBelow(node, comments.ToString());
            // The builder is cleared after its text is attached, so the same builder can collect
            // the next group of comments.
            comments.Clear();
            return result;
        }

        internal static string GetIdNameFromTailExpr(SclTailExpr tail)
        {
            // Any tail that is not a call is treated as a dot-id access such as .name.
            return tail is SclTailCallFunction callFunctionNode
                ? callFunctionNode.Id.GetName()
                : (tail as SclTailExprDotId).Id.GetName();
        }

        internal static Sequence<SclPath1, SclDot> CreatePathSequence(string[] names)
        {
            var path1s = new List<SclPath1>();
            var dot = SclEmit.Instance.Dot();
            var dots = new List<SclDot>();
            // One dot is added per name and the trailing one is removed afterwards, so n names get
            // n-1 dots.
            foreach (var name in names)
            {
                path1s.Add(CreatePath1(name));
                dots.Add(dot);
            }
            dots.RemoveAt(dots.Count - 1);
            return new Sequence<SclPath1, SclDot>(path1s, dots);
        }

        internal static SclParArgumentExprs ToParArgumentExpr(SclArgumentExprs arguments)
        {

            // An empty parenthesised list such as () gives null, and so does a list that is not
            // parenthesised, through the as cast.
            if (arguments is SclParArgumentExprs parArgumentExpr && !parArgumentExpr.Exprs.HasValue)
            {
                return null;
            }
            else
            {
                return arguments as SclParArgumentExprs;
            }
        }

        internal static string GetSingleArgument(SclParArgumentExprs arguments)
        {
            // A null argument list gives an empty string; otherwise only the first expression is
            // used.
            SclExpr expr = arguments?.Exprs.Value.Exprs.First();
            return expr is null ? string.Empty : ToString(expr);
        }

        internal static string GetIdentFromExpr(SclExpr expr)
        {
            // Unwraps the Expr, Expr1, postfix, prefix, simple and literal layers and returns the
            // literal text without double quotes, so the literal "csv" becomes csv.
            return ((((((expr as SclExprExpr1).Expr as SclExpr1PostfixExpr).PostfixExpr.InfixExpr as SclPrefixExpr).Expr as SclSimpleExpr).SingleExpr as SclSingleExprLiteral).Value).Text.Replace(DoubleQuoteConstant, string.Empty);
        }

        internal static string ToString(SclExpr expr)
        {
            // Pretty-prints the expression and then strips every double quote, including quotes
            // inside the text.
            return CommentUtils.PrettyPrint(expr).Replace(DoubleQuoteConstant, string.Empty);
        }

        internal static bool IsExprALiteralExpr(SclExpr expr)
        {
            // Follows the same cast chain as GetIdentFromExpr, but a non-literal expression
            // returns false.
            return ((((expr as SclExprExpr1)?.Expr as SclExpr1PostfixExpr)?.PostfixExpr.InfixExpr as SclPrefixExpr)?.Expr as SclSimpleExpr)?.SingleExpr is SclSingleExprLiteral;
        }

        internal static string GetSingleArgumentValueFromCallFunction(SclTailCallFunction callFunction)
        {
            // Only the first argument list of the call is read.
            var argument = callFunction.Arguments.FirstOrDefault();
            var argumentAsParArgument = ToParArgumentExpr(argument);

            return GetSingleArgument(argumentAsParArgument);
        }

        internal static SclExpr[] GetTailCallFunctionArguments(SclTailCallFunction node)
        {
            // Expects the first argument list to be parenthesised and non-empty; the expressions
            // come back in source order.
            var exprs = ((node.Arguments.First() as SclParArgumentExprs).Exprs).Value;
            return exprs.Exprs.ToArray();
        }
    }
}
