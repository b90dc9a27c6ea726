/*
 * Base for replacers that rewrite a Spark reader or writer call chain. Derived classes collect
 * option and format arguments into a dictionary with CaptionOptionInformation. GetNewTail then
 * rebuilds the chain from the tail calls that carry no comment and appends a format call and
 * option-driven calls. AddComments merges the comments from dropped calls and places them under
 * the last rebuilt tail call, or under the single expression when no tail remains. The options
 * dictionary is the state shared along this path; it is keyed by option name and holds every
 * argument expression of the call that set it.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using System.Text;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics;

public abstract class SclReaderWriterReplacer : SclReplacer<SclSimpleExpr, SclSimpleExpr>
{
    /// <summary>
    /// Called last by GetNewTail, after the format call has been appended.
    /// </summary>
    protected abstract
        List<SclTailExpr> AddExtraTailBasedOnOption(List<SclTailExpr> tail,
            Dictionary<string, SclExpr[]> options);

    /// <summary>
    /// Names the options key whose first argument AddFormatTail passes to the generated format
    /// call.
    /// </summary>
    protected abstract string GetFormatArgumentKey();

    /// <summary>
    /// The tail and singleExpr are passed by ref so the caller sees the rebuilt list or the
    /// commented expression; the tail takes the comments whenever it has any element.
    /// </summary>
    protected void AddComments(List<(StringBuilder?, SclTailExpr)> commentTailTupleList, ref List<SclTailExpr> tail,
        ref SclSingleExpr? singleExpr)
    {
        var comments = GetComments(commentTailTupleList);
        if (tail.Any())
        {
            tail = AddCommentsToTail(tail, comments);
            return;
        }

        singleExpr = AddCommentsToSingleExpr(singleExpr, comments);
    }

    protected List<SclPath1> FilterName(SclSingleExpr? singleExpr, string name)
    {
        // Assumes singleExpr is a SclSingleExprPath, or the cast throws InvalidCastException. The
        // comparison is ordinal and case-sensitive, and every path segment with that name is
        // removed, not just the first.
        return ((SclSingleExprPath)singleExpr!).Path.Paths
            .Where(x => !x.GetName().Equals(name))
            .ToList();
    }

    protected List<SclTailExpr> AddExtraTail(List<SclTailExpr> tail, Dictionary<string, SclExpr[]> options,
        string optionKey, string ident)
    {
        // Option entries hold all argument expressions in order, so index 1 is the value:
        // option("header", true) stored under header yields true, which is passed to a new call
        // named ident. A missing key leaves the tail unchanged.
        if (!options.TryGetValue(optionKey, out var valueTuple)) return tail;
        var argumentValue = valueTuple[1];
        tail.Add(SclReplacerUtils.CreateTailCallFunction(ident,
            SclReplacerUtils.SclParArgumentExprs(new[] { argumentValue }), true));
        return tail;
    }

    private List<SclTailExpr> AddCommentsToTail(List<SclTailExpr> tail, StringBuilder comments)
    {
        // Replaces the last element with a copy that carries the comments, keeping that copy at
        // the end of the list.
        var tailExpr = tail.Last();
        var newTail = SclReplacerUtils.InsertCommentsBelow(tailExpr, comments);

        tail.Remove(tailExpr);
        tail.Add(newTail);
        return tail;
    }

    private StringBuilder GetComments(List<(StringBuilder?, SclTailExpr)> commentTailTupleList)
    {
        // Joins the non-null comments with line breaks and no leading break: entries A, null, B
        // give A, a newline, then B; if every entry is null the builder stays empty.
        var comments = new StringBuilder();
        foreach (var (commentFromFunction, _) in commentTailTupleList)
        {
            if (commentFromFunction == null) continue;
            if (comments.Length != 0)
            {
                comments.AppendLine();
            }

            comments.Append(commentFromFunction.ToString());
        }

        return comments;
    }

    private SclSingleExpr? AddCommentsToSingleExpr(SclSingleExpr? singleExpr, StringBuilder comments)
    {
        var newExpr = singleExpr;
        // An empty builder leaves the expression untouched; the as cast yields null if the
        // commented node is not a SclSingleExpr.
        if (comments.Length > 0)
        {
            newExpr = CommentUtils.AddBlockCommentToNodeBelow(singleExpr!, comments.ToString()) as SclSingleExpr;
        }

        return newExpr;
    }

    protected List<SclTailExpr> GetNewTail(
        List<(StringBuilder?, SclTailExpr)> commentTailTupleList,
        Dictionary<string, SclExpr[]> options)
    {
        // Calls that produced a comment are dropped from the chain; their text appears only
        // through AddComments.
        var newTail = new List<SclTailExpr>();
        foreach (var (commentFromFunction, tail) in commentTailTupleList)
        {
            if (commentFromFunction == null)
            {
                newTail.Add(tail);
            }
        }

        // The format call is appended before the option-driven calls, so it comes ahead of them in
        // the rebuilt chain.
        newTail = AddFormatTail(newTail, options);
        newTail = AddExtraTailBasedOnOption(newTail, options);
        return newTail;
    }

    protected void CaptionOptionInformation(SclTailExpr? tail,
        Dictionary<string, SclExpr[]> options, string? key = null)
    {
        // Anything other than a call, including null, adds no option.
        if (tail is not SclTailCallFunction function)
        {
            return;
        }

        // Only the first argument list is read, so in a curried call such as f(a)(b) the second
        // list is ignored.
        var arguments = function.Arguments.FirstOrDefault();
        CaptionOptionInformation(arguments, options, key);
    }

    protected void CaptionOptionInformation(SclArgumentExprs? arguments,
        Dictionary<string, SclExpr[]> options, string? key = null)
    {
        var parArgument = SclReplacerUtils.ToParArgumentExpr(arguments);

        if (parArgument == null)
        {
            return;
        }

        // The key is the caller's key or, when none is given, the name GetSingleArgument reads
        // from the arguments. A repeated key overwrites the earlier entry, so the last call
        // processed wins.
        var argumentValue = key ?? SclReplacerUtils.GetSingleArgument(parArgument);
        options[argumentValue] = parArgument.Exprs.Value.Exprs.ToArray();
    }

    private List<SclTailExpr> AddFormatTail(List<SclTailExpr> tail, Dictionary<string, SclExpr[]> options)
    {
        var containsProvider = options.TryGetValue(SclReaderWriterConstants.FormatConstant, out var formatValues);
        var containsSourceType = options.TryGetValue(GetFormatArgumentKey(), out var sourceTypeValues);

        // A format call is generated only when both the format option and the format-argument key
        // were captured.
        if (!containsProvider || !containsSourceType)
        {
            return tail;
        }

        // The generated call is named by the identifier taken from the first format expression and
        // receives the first expression stored under the format-argument key.
        var identityFormat = SclReplacerUtils.GetIdentFromExpr(formatValues.FirstOrDefault()!);
        var argument = sourceTypeValues.FirstOrDefault();
        tail.Add(SclReplacerUtils.CreateTailCallFunction(identityFormat,
            SclReplacerUtils.SclParArgumentExprs(new[] { argument! }), true));
        return tail;
    }
}
