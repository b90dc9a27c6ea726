/*
 * Removes placeholder "#nullNode" entries from Python expression tails and turns backslash
 * placeholders into real line-continuation punctuators. NullNodes builds each placeholder once in
 * its static constructor and recognises them by == against those fields. IsNullNode treats a
 * compound node as null only when all of its parts are placeholders. PyExprReplacer handles
 * conditional expressions whose head is a primary. It filters the tails, collapses runs of
 * backslash placeholders, moves each backslash onto a neighbouring call and rebuilds the primary.
 * An expression standing alone as a statement with nothing left becomes the shared null
 * expression.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;

static class NullNodes
{
    public readonly static PyFExprIf FExprIf;
    public readonly static PyFExpr PrimaryAtomElem;
    public readonly static PyAtomElem AtomName;
    public readonly static PyFuncCall FuncCall;
    public readonly static PyFuncCall BackSlashedFuncCall;
    public readonly static PyDotName DotName;
    public readonly static PyTailDotName TailDotName;
    public readonly static PyTailFuncCall TailFuncCall;
    public readonly static PyTailFuncCall BackslashedTailFuncCall;

    private readonly static PyEmit Py = PyEmit.Instance;
    const string NullNodeName = "#nullNode";

    /// <summary>
    /// FuncCall and BackSlashedFuncCall use the same name, and only the == checks in IsNullNode and
    /// IsNullSlashedNode tell them apart. The other placeholders wrap these, so the order of
    /// assignment matters.
    /// </summary>
    static NullNodes()
    {
        AtomName = Py.AtomName(NullNodeName);
        DotName = Py.DotName(NullNodeName);
        FuncCall = Py.FuncCall(NullNodeName);
        BackSlashedFuncCall = Py.FuncCall(NullNodeName);
        TailDotName = Py.TailDotName(DotName);
        TailFuncCall = Py.TailFuncCall(FuncCall);
        BackslashedTailFuncCall = Py.TailFuncCall(BackSlashedFuncCall);
        PrimaryAtomElem = Py.PrimaryAtomElem(AtomName);
        FExprIf = Py.FExprIf(PrimaryAtomElem, ifFExprElse: null);
    }

    /// <summary>
    /// Composite nodes recurse into every part. An empty Tail passes All, so
    /// PrimaryAtomElem(AtomName) with no tail counts as null, and so does FExprIf built on it. A
    /// null argument also counts as null.
    /// </summary>
    public static bool IsNullNode(PyCompound node)
    {
        return node switch
        {
            PyStarExprs star => star.StarExprs.All(IsNullNode),
            PyStarExprExpr starExpr => IsNullNode(starExpr.Expr),
            PyIfFExprElse fexprIf => IsNullNode(fexprIf.FExpr) && IsNullNode(fexprIf.Expr),
            PyPrimaryFuncCall funcCall => IsNullNode(funcCall.FuncCall) && funcCall.Tail.All(IsNullNode),
            PyPrimaryAtomElem atomCall => IsNullNode(atomCall.AtomElem) && atomCall.Tail.All(IsNullNode),
            PyTailDotName tailDotName => IsNullNode(tailDotName.DotName),
            PyTailFuncCall tailFunc => IsNullNode(tailFunc.FuncCall),
            PyFExprIf expr => IsNullNode(expr.FExpr) && (!expr.IfFExprElse.HasValue || IsNullNode(expr.IfFExprElse.Value)),
            PyFuncCall node2 => node2 == FuncCall,
            PyDotName node2 => node2 == DotName,
            PyAtomElem node2 => node2 == AtomName,
            null => true,
            _ => false
        };
    }

    /// <summary>
    /// Only the backslash call placeholder matches, either bare or wrapped in a tail call. Null
    /// also returns true, so callers that need a real node add a type check.
    /// </summary>
    public static bool IsNullSlashedNode(PyCompound node)
    {
        return node switch
        {
            PyTailFuncCall tailFunc => IsNullSlashedNode(tailFunc.FuncCall),
            PyFuncCall node2 => node2 == BackSlashedFuncCall,
            null => true,
            _ => false
        };
    }
}

[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
[Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
public class PyExprReplacer : PyReplacerBase<PyExpr, PyExpr>
{
    public override int Priority => 30;
    public override bool ShouldTransform(PyExpr node, IPySclReplacerContext ctx)
    {
        // Transform and RemoveTailNullNodes rely on this pattern for their casts to PyFExprIf and
        // PyPrimary.
        return node is PyFExprIf { FExpr: PyPrimary };
    }

    public override bool Transform(PyExpr node, IPySclReplacerContext ctx, PyExpr originalNode, out PyExpr result)
    {
        // Returns true even when RemoveTailNullNodes hands back the node unchanged.
        result = RemoveTailNullNodes((PyFExprIf)node, ctx);

        return true;
    }

    /// <summary>
    /// True only when the first three entries of Parents are PyStarExprExpr, PyStarExprs and
    /// PySimpleStat, in that order. With fewer than three parents it returns false.
    /// </summary>
    private static bool ShouldRemovePrimary(IPySclReplacerContext ctx)
    {
        if (ctx.Parents.Count() < 3)
        {
            return false;
        }

        var firstParents = ctx.Parents.Take(3).ToArray();

        return firstParents[0] is PyStarExprExpr && firstParents[1] is PyStarExprs && firstParents[2] is PySimpleStat;
    }

    private PyExpr RemoveTailNullNodes(PyFExprIf node, IPySclReplacerContext ctx)
    {
        var result = node;
        var primaryNode = (PyPrimary)node.FExpr;
        var containsNullNodes = primaryNode.Tail.Any(NullNodes.IsNullNode);
        var containsBackSlashedNullNodes = primaryNode.Tail.Any(NullNodes.IsNullSlashedNode);

        // Without any placeholder in the tail, the original node is returned as is.
        if (!containsNullNodes && !containsBackSlashedNullNodes)
        {
            return result;
        }

        IEnumerable<PyTail> notNullTails = primaryNode.Tail.AsEnumerable();

        if (containsNullNodes)
        {
            // Normal null placeholders are dropped before the backslash handling below sees the
            // list.
            notNullTails = primaryNode.Tail.Where(t => !NullNodes.IsNullNode(t));
        }

        if (containsBackSlashedNullNodes)
        {
            // May replace result with a copy whose head call carries a backslash.
            notNullTails = HandleNullNodesWithBackslash(notNullTails, primaryNode, node, ref result);
        }

        // The null expression is returned only if three things hold: no tails remain, the head is
        // an atom element and the expression is a statement on its own. In every other case the
        // expression keeps its head and gets the filtered tails.
        result = notNullTails.Any() || !ShouldRemovePrimary(ctx) || primaryNode is not PyPrimaryAtomElem
            ? result.Copy(
                ((PyPrimary)result.FExpr).Copy(tail: notNullTails.ToArray()))
            : NullNodes.FExprIf;

        return result;
    }

    private IEnumerable<PyTail> HandleNullNodesWithBackslash(IEnumerable<PyTail> notNullTails, PyPrimary primaryNode, PyFExprIf node, ref PyFExprIf result)
    {
        result = node;

        var tailsToCheck = notNullTails.ToArray();
        // The index points into the materialised list, so a run of backslash placeholders keeps
        // only its first one. For example, [a, S, S, S, b] becomes [a, S, b].
        notNullTails = tailsToCheck.Where(
            (tail, index) =>
            {
                var isNullSlashedTail = NullNodes.IsNullSlashedNode(tail);
                // Index and lookup both refer to the same filtered tail list.
                var isPreviousNullSlashedTail = index > 0 && NullNodes.IsNullSlashedNode(tailsToCheck[index - 1]);

                return !isNullSlashedTail || !isPreviousNullSlashedTail;
            }
        ).ToArray();

        var firstTail = notNullTails.FirstOrDefault();

        // When the first remaining tail is a backslash placeholder and the head is a call, the
        // backslash goes on the head call. The placeholder stays in the list and
        // RemoveNullSlashedTails drops it later.
        if (primaryNode is PyPrimaryFuncCall primaryFuncCall && firstTail is PyTailFuncCall { } firstTailFuncCall && NullNodes.IsNullSlashedNode(firstTailFuncCall))
        {
            var punctuator = Sequence.Create(backslashPunctuator);
            result = node.Copy(
               primaryFuncCall.Copy(
                   funcCall: primaryFuncCall.FuncCall.Copy(backSlashes: punctuator)));
        }

        var relocatedNullNodes = RelocateNullNodes(notNullTails);
        notNullTails = RemoveNullSlashedTails(relocatedNullNodes);
        return notNullTails;
    }

    /// <summary>
    /// Drops every backslash placeholder. When the entry just kept before it is a call tail with no
    /// backslashes, that call gets one. For example, [f(), S, g()] becomes [f() with a backslash,
    /// g()].
    /// </summary>
    private PyTail[] RemoveNullSlashedTails(IEnumerable<PyTail> nodeTails)
    {
        // Starts empty, so a leading null or marker is dropped like any other.
        var tails = new Collection<PyTail>();

        foreach (var currentNode in nodeTails)
        {
            if (!NullNodes.IsNullSlashedNode(currentNode))
            {
                tails.Add(currentNode);
                continue;
            }

            var priorNode = tails.LastOrDefault();

            if (priorNode is PyTailFuncCall lastTailCall && !lastTailCall.FuncCall.BackSlashes.Any())
            {
                var backslash = Sequence.Create(backslashPunctuator);
                var funcCall = lastTailCall.FuncCall.Copy(backSlashes: backslash);
                var result = lastTailCall.Copy(funcCall: funcCall);
                tails.Remove(priorNode);
                tails.Add(result);
            }
        }

        return tails.ToArray();
    }

    private PyTail[] RelocateNullNodes(IEnumerable<PyTail> nodeTails)
    {
        var firstNode = nodeTails.FirstOrDefault();
        // On an empty input this seeds the list with null, and the loop then adds nothing.
        var tails = new Collection<PyTail> { firstNode };

        foreach (var currentNode in nodeTails.Skip(1))
        {
            var priorNode = tails.LastOrDefault();
            var priorIsNullSlashedFuncCall = NullNodes.IsNullSlashedNode(priorNode) && priorNode is PyTailFuncCall;
            var currentIsFuncCall = currentNode is PyTailFuncCall;
            var thereAreMoreNodes = currentNode != nodeTails.LastOrDefault();

            // A placeholder followed by a call that is not the last tail is replaced by that call,
            // now carrying a backslash, so the call is not added a second time. For example, [S,
            // g(), h()] becomes [g() with a backslash, h()]. A placeholder before the last tail
            // stays and is handled by RemoveNullSlashedTails.
            if (priorIsNullSlashedFuncCall && currentIsFuncCall && thereAreMoreNodes)
            {
                var backslash = Sequence.Create(backslashPunctuator);
                var currentNodeCall = currentNode is PyTailFuncCall funcCall ? funcCall.FuncCall.Copy(backSlashes: backslash) : null;
                var result = priorNode is PyTailFuncCall priorCall ? priorCall.Copy(funcCall: currentNodeCall) : null;
                tails.Remove(priorNode);
                tails.Add(result);
            }
            else
            {
                tails.Add(currentNode);
            }
        }

        return tails.ToArray();
    }
    /// <summary>
    /// One punctuator instance is reused for every backslash this replacer inserts.
    /// </summary>
    private readonly PyPunctuator backslashPunctuator = PyEmit.Instance.Punctuator(Punctuator.BackSlash);
}
