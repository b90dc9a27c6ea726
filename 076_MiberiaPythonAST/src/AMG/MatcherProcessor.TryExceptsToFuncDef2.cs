/*
 * Matchers for Python try/except, try/finally, with-statement, with-item, as-star-target and
 * function-definition nodes first test a node's type. They then test each of its properties, in
 * declared order, with the sub-matchers they were built with. Match gives one combined result and
 * stops at the first property that fails. MultiMatchCompound passes a running result from each
 * property to the next and yields every combination of alternatives by nesting one loop per
 * property. An optional property goes through an OptionMatcher and succeeds only when the node has
 * the value exactly when the matcher is Specified; GenerateMatchinePattern writes a textual
 * pattern by recursing into the sub-matchers in the same order.
 */
namespace Miberia.Python.AST.AMG;

using System.Linq;
using System.Text;
using System.Collections.Generic;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class PyTryExceptsMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Enumerates every way the try statement matches, starting from currBs: for each Body
        /// alternative it tries each Excepts alternative, then Else, then Finally. Results come out
        /// depth-first, with the Body choice varying slowest. A node of another type yields an
        /// empty sequence rather than a failure result.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            // Running result handed to each nested property matcher; every loop overwrites it with
            // its own alternative before going deeper, so a later outer alternative never sees a
            // value left by an inner one.
            IMatchResult currentResult = currBs;
            if(compound is PyTryExcepts)
            {
                var c = (PyTryExcepts)compound; 
                foreach (var BodyMatchResult in this.BodyPropMatcher.MultiMatchCompound(c.Body, currentResult, ctxt))
                {
                    currentResult = BodyMatchResult;
                    // Excepts is a list property, so it goes through the sequence matcher's
                    // MultiMatch with 0 as its first argument rather than MultiMatchCompound; each
                    // result it yields becomes the base for the Else step.
                    foreach (var ExceptsMatchResult in this.ExceptsPropMatcher.MultiMatch(0, c.Excepts, currentResult, ctxt))
                    {
                        currentResult = ExceptsMatchResult;
                        IEnumerable<IMatchResult> ElsepropMatchResult;
                        // Optional Else: if both the node and the pattern have one, the
                        // sub-matcher decides; if neither has one, the current result passes
                        // through unchanged as a one-element sequence. A presence mismatch ends
                        // the whole enumeration, which holds because presence does not depend on
                        // any earlier result, so no other Body or Excepts alternative could
                        // succeed either.
                        if (c.Else.HasValue && ElsePropMatcher.Specified)
                            ElsepropMatchResult = ElsePropMatcher.Matcher.MultiMatchCompound(c.Else.Value, currentResult, ctxt);
                        else if (!c.Else.HasValue && !ElsePropMatcher.Specified)
                            ElsepropMatchResult = MatchResult.SingleElementSequence(currentResult);
                        else
                            yield break;
                        foreach(var ElseMatchResult in ElsepropMatchResult)
                        {
                            currentResult = ElseMatchResult;
                            IEnumerable<IMatchResult> FinallypropMatchResult;
                            // Finally follows the same presence rule as Else; for example, a node
                            // with no finally clause matched against a pattern that specifies one
                            // stops here with no results.
                            if (c.Finally.HasValue && FinallyPropMatcher.Specified)
                                FinallypropMatchResult = FinallyPropMatcher.Matcher.MultiMatchCompound(c.Finally.Value, currentResult, ctxt);
                            else if (!c.Finally.HasValue && !FinallyPropMatcher.Specified)
                                FinallypropMatchResult = MatchResult.SingleElementSequence(currentResult);
                            else
                                yield break;
                            foreach(var FinallyMatchResult in FinallypropMatchResult)
                            {
                                currentResult = FinallyMatchResult;
                                // A result is yielded only after all four properties have matched;
                                // the yielded value is the Finally step's result, computed from
                                // the result of the steps before it.
                                yield return currentResult;
                            }
                        }
                    }
                }
            }
        }          
        
        /// <summary>
        /// Writes the pattern as a parenthesised PyTryExcepts binder whose four property clauses
        /// are joined with '&amp;'; each clause names its property path and then the sub-matcher's
        /// own pattern. With sub-patterns B, E, L and F the output is (PyTryExcepts _: ((@`_.Body`
        /// :B)&amp;(@`_.Excepts` :E)&amp;(@`_.Else` :L)&amp;(@`_.Finally` :F))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");            
                builder.Append("PyTryExcepts _"); builder.Append(": (");
                    builder.Append("(");
                        builder.Append("@`_.Body` :"); this.BodyPropMatcher.GenerateMatchinePattern(builder); 
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.Excepts` :"); this.ExceptsPropMatcher.GenerateMatchinePattern(builder); 
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        // Else is written through the OptionMatcher itself rather than its inner
                        // Matcher, so the option wrapper's own GenerateMatchinePattern decides how
                        // this clause reads.
                        builder.Append("@`_.Else` :"); this.ElsePropMatcher.GenerateMatchinePattern(builder); 
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.Finally` :"); this.FinallyPropMatcher.GenerateMatchinePattern(builder); 
                    builder.Append(")");
                builder.Append(")");
            builder.Append(")");
        }
    }
    

    /// <summary>
    /// Matches a try statement that has only a body and a finally clause; both properties are
    /// required, so unlike the try/except matcher there is no presence check.
    /// </summary>
    public class PyTryFinallyMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Sub-matchers for the two required properties; set once in the constructor and used by
        /// Match, MultiMatchCompound and GenerateMatchinePattern.
        /// </summary>
        private IMatcher BodyPropMatcher;
        private IMatcher FinallyPropMatcher;
        
        public PyTryFinallyMatcher (IMatcher BodyPropMatcher, IMatcher FinallyPropMatcher){
            this.BodyPropMatcher = BodyPropMatcher;
            this.FinallyPropMatcher = FinallyPropMatcher;
        }

        /// <summary>
        /// Checks Body and then Finally. The first failing step is returned as is, so the caller
        /// gets that step's failure rather than the generic Fail, and Finally is not tried when
        /// Body fails. When both succeed, their results are combined onto a result that starts as a
        /// plain success.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyTryFinally)
            {
                var c = (PyTryFinally)compound; 
                // Seed for Combine: with no steps merged yet, the match counts as a success.
                var r = new MatchResult(true);
                IMatchResult step;
                step = BodyPropMatcher.MatchCompound(c.Body);
                if(!step.Success)
                    return step;
                r = r.Combine(step);
                step = FinallyPropMatcher.MatchCompound(c.Finally);
                if(!step.Success)
                    return step;
                r = r.Combine(step);
                return r;
            }
            else
            {
                // Wrong node type: the shared Fail result, returned without consulting any
                // sub-matcher.
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// Yields each pairing of a Body alternative with a Finally alternative matched on top of
        /// it. For example, if Body yields two results and Finally yields one for each, two results
        /// come out. Any other node type yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;
            if(compound is PyTryFinally)
            {
                var c = (PyTryFinally)compound; 
                foreach (var BodyMatchResult in this.BodyPropMatcher.MultiMatchCompound(c.Body, currentResult, ctxt))
                {
                    currentResult = BodyMatchResult;
                    foreach (var FinallyMatchResult in this.FinallyPropMatcher.MultiMatchCompound(c.Finally, currentResult, ctxt))
                    {
                        currentResult = FinallyMatchResult;
                        yield return currentResult;
                    }
                }
            }
        }          
        
        /// <summary>
        /// Produces (PyTryFinally _: ((@`_.Body` :B)&amp;(@`_.Finally` :F))), where B and F are the
        /// sub-matchers' own patterns.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");            
                builder.Append("PyTryFinally _"); builder.Append(": (");
                    builder.Append("(");
                        builder.Append("@`_.Body` :"); this.BodyPropMatcher.GenerateMatchinePattern(builder); 
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.Finally` :"); this.FinallyPropMatcher.GenerateMatchinePattern(builder); 
                    builder.Append(")");
                builder.Append(")");
            builder.Append(")");
        }
    }
    

    /// <summary>
    /// Matches a node with a single required StarTarget property, passing the check straight
    /// through to its one sub-matcher.
    /// </summary>
    public class PyAsStarTargetMatcher : BaseTypeMatcher
    {
        private IMatcher StarTargetPropMatcher;
        
        public PyAsStarTargetMatcher (IMatcher StarTargetPropMatcher){
            this.StarTargetPropMatcher = StarTargetPropMatcher;
        }

        /// <summary>
        /// With only one property, the outcome is that of the StarTarget step; on success its
        /// result is combined onto a fresh success.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyAsStarTarget)
            {
                var c = (PyAsStarTarget)compound; 
                var r = new MatchResult(true);
                IMatchResult step;
                step = StarTargetPropMatcher.MatchCompound(c.StarTarget);
                if(!step.Success)
                    return step;
                r = r.Combine(step);
                return r;
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// Each StarTarget alternative is yielded as soon as it arrives, so the number of results
        /// equals what the sub-matcher yields.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;
            if(compound is PyAsStarTarget)
            {
                var c = (PyAsStarTarget)compound; 
                foreach (var StarTargetMatchResult in this.StarTargetPropMatcher.MultiMatchCompound(c.StarTarget, currentResult, ctxt))
                {
                    currentResult = StarTargetMatchResult;
                    yield return currentResult;
                }
            }
        }          
        
        /// <summary>
        /// Single-clause pattern: (PyAsStarTarget _: ((@`_.StarTarget` :S))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");            
                builder.Append("PyAsStarTarget _"); builder.Append(": (");
                    builder.Append("(");
                        builder.Append("@`_.StarTarget` :"); this.StarTargetPropMatcher.GenerateMatchinePattern(builder); 
                    builder.Append(")");
                builder.Append(")");
            builder.Append(")");
        }
    }
    

    /// <summary>
    /// Matches a with-statement node with an optional async marker, a list of with items, an
    /// optional type comment and a required block, checked in that order.
    /// </summary>
    public class PyWithCommaMatcher : BaseTypeMatcher
    {
        /// <summary>
        /// Option wrappers: Specified says whether the pattern expects the value, and Matcher is
        /// used only when both the pattern and the node have it.
        /// </summary>
        private OptionMatcher AsyncPropMatcher;
        /// <summary>
        /// Sequence matcher over the node's PyWithItem list, given 0 as its first argument in both
        /// Match and MultiMatch.
        /// </summary>
        private ISeqMatcher<PyWithItem> WithItemPropMatcher;
        private OptionMatcher TypeCommentPropMatcher;
        private IMatcher BlockPropMatcher;
        
        public PyWithCommaMatcher (OptionMatcher AsyncPropMatcher, ISeqMatcher<PyWithItem> WithItemPropMatcher, OptionMatcher TypeCommentPropMatcher, IMatcher BlockPropMatcher){
            this.AsyncPropMatcher = AsyncPropMatcher;
            this.WithItemPropMatcher = WithItemPropMatcher;
            this.TypeCommentPropMatcher = TypeCommentPropMatcher;
            this.BlockPropMatcher = BlockPropMatcher;
        }

        /// <summary>
        /// Steps run Async, WithItem, TypeComment, then Block; each failure returns at once with
        /// that step's result.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyWithComma)
            {
                var c = (PyWithComma)compound; 
                var r = new MatchResult(true);
                IMatchResult step;
                // Async is an atom, so the inner matcher's MatchAtom is used. The nested
                // conditional gives success when both the node and the pattern lack it, and Fail
                // when only one has it. For example, a node with no async marker fails here
                // against a pattern that specifies one, before the items are checked.
                step = (c.Async.HasValue && AsyncPropMatcher.Specified) ? AsyncPropMatcher.Matcher.MatchAtom(c.Async.Value) : ((!c.Async.HasValue && !AsyncPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail);
                if(!step.Success)
                    return step;
                r = r.Combine(step);
                // The whole WithItem list is matched in one call, and its result is merged like
                // any other step.
                step = WithItemPropMatcher.Match(0, c.WithItem);
                if(!step.Success)
                    return step;
                r = r.Combine(step);
                // TypeComment is a compound, unlike Async, so MatchCompound is used under the same
                // presence rule.
                step = (c.TypeComment.HasValue && TypeCommentPropMatcher.Specified) ? TypeCommentPropMatcher.Matcher.MatchCompound(c.TypeComment.Value) : ((!c.TypeComment.HasValue && !TypeCommentPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail);
                if(!step.Success)
                    return step;
                r = r.Combine(step);
                step = BlockPropMatcher.MatchCompound(c.Block);
                if(!step.Success)
                    return step;
                r = r.Combine(step);
                return r;
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// Nests one loop per property in the order Async, WithItem, TypeComment, Block, and yields
        /// every chain of alternatives that reaches the end of Block.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;
            if(compound is PyWithComma)
            {
                var c = (PyWithComma)compound; 
                IEnumerable<IMatchResult> AsyncpropMatchResult;
                // A presence mismatch on Async stops the enumeration before anything is yielded,
                // since the mismatch holds for every alternative.
                if (c.Async.HasValue && AsyncPropMatcher.Specified)
                    AsyncpropMatchResult = AsyncPropMatcher.Matcher.MultiMatchAtom(c.Async.Value, currentResult, ctxt);
                else if (!c.Async.HasValue && !AsyncPropMatcher.Specified)
                    AsyncpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                else
                    yield break;
                foreach(var AsyncMatchResult in AsyncpropMatchResult)
                {
                    currentResult = AsyncMatchResult;                        
                    // Each Async result seeds a fresh run of the sequence matcher over all with
                    // items.
                    foreach (var WithItemMatchResult in this.WithItemPropMatcher.MultiMatch(0, c.WithItem, currentResult, ctxt))
                    {
                        currentResult = WithItemMatchResult;
                        IEnumerable<IMatchResult> TypeCommentpropMatchResult;
                        // Although this check sits inside the WithItem loop, the presence test
                        // gives the same outcome on every pass. A mismatch is therefore hit before
                        // the first yield, and the enumeration as a whole yields nothing.
                        if (c.TypeComment.HasValue && TypeCommentPropMatcher.Specified)
                            TypeCommentpropMatchResult = TypeCommentPropMatcher.Matcher.MultiMatchCompound(c.TypeComment.Value, currentResult, ctxt);
                        else if (!c.TypeComment.HasValue && !TypeCommentPropMatcher.Specified)
                            TypeCommentpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                        else
                            yield break;
                        foreach(var TypeCommentMatchResult in TypeCommentpropMatchResult)
                        {
                            currentResult = TypeCommentMatchResult;
                            foreach (var BlockMatchResult in this.BlockPropMatcher.MultiMatchCompound(c.Block, currentResult, ctxt))
                            {
                                currentResult = BlockMatchResult;
                                yield return currentResult;
                            }
                        }
                    }
                }
            }
        }          
        
        /// <summary>
        /// Four clauses joined by '&amp;': (PyWithComma _: ((@`_.Async` :A)&amp;(@`_.WithItem`
        /// :W)&amp;(@`_.TypeComment` :T)&amp;(@`_.Block` :K))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");            
                builder.Append("PyWithComma _"); builder.Append(": (");
                    builder.Append("(");
                        builder.Append("@`_.Async` :"); this.AsyncPropMatcher.GenerateMatchinePattern(builder); 
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.WithItem` :"); this.WithItemPropMatcher.GenerateMatchinePattern(builder); 
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.TypeComment` :"); this.TypeCommentPropMatcher.GenerateMatchinePattern(builder); 
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.Block` :"); this.BlockPropMatcher.GenerateMatchinePattern(builder); 
                    builder.Append(")");
                builder.Append(")");
            builder.Append(")");
        }
    }
    

    /// <summary>
    /// Matches one item of a with statement: a required expression and an optional star target.
    /// </summary>
    public class PyWithItemMatcher : BaseTypeMatcher
    {
        private IMatcher ExprPropMatcher;
        private OptionMatcher StarTargetPropMatcher;
        
        public PyWithItemMatcher (IMatcher ExprPropMatcher, OptionMatcher StarTargetPropMatcher){
            this.ExprPropMatcher = ExprPropMatcher;
            this.StarTargetPropMatcher = StarTargetPropMatcher;
        }

        /// <summary>
        /// Expr is matched first, and the StarTarget step then uses the presence rule. For example,
        /// an item with a target fails against a pattern without one, even after Expr succeeded.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyWithItem)
            {
                var c = (PyWithItem)compound; 
                var r = new MatchResult(true);
                IMatchResult step;
                step = ExprPropMatcher.MatchCompound(c.Expr);
                if(!step.Success)
                    return step;
                r = r.Combine(step);
                step = (c.StarTarget.HasValue && StarTargetPropMatcher.Specified) ? StarTargetPropMatcher.Matcher.MatchCompound(c.StarTarget.Value) : ((!c.StarTarget.HasValue && !StarTargetPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail);
                if(!step.Success)
                    return step;
                r = r.Combine(step);
                return r;
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// For each Expr alternative, StarTarget is either matched or passed through. A presence
        /// mismatch ends the enumeration with no results, because it is tested before the first
        /// yield.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;
            if(compound is PyWithItem)
            {
                var c = (PyWithItem)compound; 
                foreach (var ExprMatchResult in this.ExprPropMatcher.MultiMatchCompound(c.Expr, currentResult, ctxt))
                {
                    currentResult = ExprMatchResult;                        
                    IEnumerable<IMatchResult> StarTargetpropMatchResult;
                    if (c.StarTarget.HasValue && StarTargetPropMatcher.Specified)
                        StarTargetpropMatchResult = StarTargetPropMatcher.Matcher.MultiMatchCompound(c.StarTarget.Value, currentResult, ctxt);
                    else if (!c.StarTarget.HasValue && !StarTargetPropMatcher.Specified)
                        StarTargetpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                    else
                        yield break;
                    foreach(var StarTargetMatchResult in StarTargetpropMatchResult)
                    {
                        currentResult = StarTargetMatchResult;
                        yield return currentResult;
                    }
                }
            }
        }          
        
        /// <summary>
        /// Produces (PyWithItem _: ((@`_.Expr` :X)&amp;(@`_.StarTarget` :S))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");            
                builder.Append("PyWithItem _"); builder.Append(": (");
                    builder.Append("(");
                        builder.Append("@`_.Expr` :"); this.ExprPropMatcher.GenerateMatchinePattern(builder); 
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.StarTarget` :"); this.StarTargetPropMatcher.GenerateMatchinePattern(builder); 
                    builder.Append(")");
                builder.Append(")");
            builder.Append(")");
        }
    }
    

    /// <summary>
    /// Same shape as the comma form of with, except that the third property is an optional Comma
    /// atom instead of a type comment.
    /// </summary>
    public class PyWithParMatcher : BaseTypeMatcher
    {
        private OptionMatcher AsyncPropMatcher;
        private ISeqMatcher<PyWithItem> WithItemPropMatcher;
        /// <summary>
        /// Option wrapper for the Comma atom: when Specified, the node must have a comma, and when
        /// not Specified, it must have none.
        /// </summary>
        private OptionMatcher CommaPropMatcher;
        private IMatcher BlockPropMatcher;
        
        public PyWithParMatcher (OptionMatcher AsyncPropMatcher, ISeqMatcher<PyWithItem> WithItemPropMatcher, OptionMatcher CommaPropMatcher, IMatcher BlockPropMatcher){
            this.AsyncPropMatcher = AsyncPropMatcher;
            this.WithItemPropMatcher = WithItemPropMatcher;
            this.CommaPropMatcher = CommaPropMatcher;
            this.BlockPropMatcher = BlockPropMatcher;
        }

        /// <summary>
        /// Order is Async, WithItem, Comma, Block, and the first failing step is returned.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyWithPar)
            {
                var c = (PyWithPar)compound; 
                var r = new MatchResult(true);
                IMatchResult step;
                step = (c.Async.HasValue && AsyncPropMatcher.Specified) ? AsyncPropMatcher.Matcher.MatchAtom(c.Async.Value) : ((!c.Async.HasValue && !AsyncPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail);
                if(!step.Success)
                    return step;
                r = r.Combine(step);
                step = WithItemPropMatcher.Match(0, c.WithItem);
                if(!step.Success)
                    return step;
                r = r.Combine(step);
                // Comma is an atom, so MatchAtom is used, under the same presence rule as Async.
                step = (c.Comma.HasValue && CommaPropMatcher.Specified) ? CommaPropMatcher.Matcher.MatchAtom(c.Comma.Value) : ((!c.Comma.HasValue && !CommaPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail);
                if(!step.Success)
                    return step;
                r = r.Combine(step);
                step = BlockPropMatcher.MatchCompound(c.Block);
                if(!step.Success)
                    return step;
                r = r.Combine(step);
                return r;
            }
            else
            {
                return MatchResult.Fail;
            }
        }

        /// <summary>
        /// Backtracking form with the same nesting as the comma form, Comma taking the type
        /// comment's place. Presence mismatches on Async or Comma end the enumeration before any
        /// result is yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult currentResult = currBs;
            if(compound is PyWithPar)
            {
                var c = (PyWithPar)compound; 
                IEnumerable<IMatchResult> AsyncpropMatchResult;
                if (c.Async.HasValue && AsyncPropMatcher.Specified)
                    AsyncpropMatchResult = AsyncPropMatcher.Matcher.MultiMatchAtom(c.Async.Value, currentResult, ctxt);
                else if (!c.Async.HasValue && !AsyncPropMatcher.Specified)
                    AsyncpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                else
                    yield break;
                foreach(var AsyncMatchResult in AsyncpropMatchResult)
                {
                    currentResult = AsyncMatchResult;                        
                    foreach (var WithItemMatchResult in this.WithItemPropMatcher.MultiMatch(0, c.WithItem, currentResult, ctxt))
                    {
                        currentResult = WithItemMatchResult;
                        IEnumerable<IMatchResult> CommapropMatchResult;
                        if (c.Comma.HasValue && CommaPropMatcher.Specified)
                            CommapropMatchResult = CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, currentResult, ctxt);
                        else if (!c.Comma.HasValue && !CommaPropMatcher.Specified)
                            CommapropMatchResult = MatchResult.SingleElementSequence(currentResult);
                        else
                            yield break;
                        foreach(var CommaMatchResult in CommapropMatchResult)
                        {
                            currentResult = CommaMatchResult;
                            foreach (var BlockMatchResult in this.BlockPropMatcher.MultiMatchCompound(c.Block, currentResult, ctxt))
                            {
                                currentResult = BlockMatchResult;
                                yield return currentResult;
                            }
                        }
                    }
                }
            }
        }          
        
        /// <summary>
        /// Produces (PyWithPar _: ((@`_.Async` :A)&amp;(@`_.WithItem` :W)&amp;(@`_.Comma`
        /// :C)&amp;(@`_.Block` :K))).
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            builder.Append("(");            
                builder.Append("PyWithPar _"); builder.Append(": (");
                    builder.Append("(");
                        builder.Append("@`_.Async` :"); this.AsyncPropMatcher.GenerateMatchinePattern(builder); 
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.WithItem` :"); this.WithItemPropMatcher.GenerateMatchinePattern(builder); 
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.Comma` :"); this.CommaPropMatcher.GenerateMatchinePattern(builder); 
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                        builder.Append("@`_.Block` :"); this.BlockPropMatcher.GenerateMatchinePattern(builder); 
                    builder.Append(")");
                builder.Append(")");
            builder.Append(")");
        }
    }
    

    public partial class PyFuncDef2Matcher : BaseTypeMatcher
    {
        /// <summary>
        /// Name is required and compared as an atom; Params and ReturnType are optional and go
        /// through option wrappers; Body is a required compound.
        /// </summary>
        private IMatcher NamePropMatcher;
        private OptionMatcher ParamsPropMatcher;
        private OptionMatcher ReturnTypePropMatcher;
        private IMatcher BodyPropMatcher;
        
        public PyFuncDef2Matcher (IMatcher NamePropMatcher, OptionMatcher ParamsPropMatcher, OptionMatcher ReturnTypePropMatcher, IMatcher BodyPropMatcher){
            this.NamePropMatcher = NamePropMatcher;
            this.ParamsPropMatcher = ParamsPropMatcher;
            this.ReturnTypePropMatcher = ReturnTypePropMatcher;
            this.BodyPropMatcher = BodyPropMatcher;
        }

        /// <summary>
        /// Checks Name, Params, ReturnType and Body in turn. For example, a definition with no
        /// return annotation fails against a pattern whose ReturnType option is Specified, and Body
        /// is then never examined.
        /// </summary>
        public override IMatchResult Match(ICompound compound)
        {
            if(compound is PyFuncDef2)
            {
                var c = (PyFuncDef2)compound; 
                var r = new MatchResult(true);
                IMatchResult step;
                // The name is an atom, so MatchAtom rather than MatchCompound is used.
                step = NamePropMatcher.MatchAtom(c.Name);
                if(!step.Success)
                    return step;
                r = r.Combine(step);
                // Params is optional: a node that lacks it matches only an unspecified option, and
                // a node that has it matches only a specified one.
                step = (c.Params.HasValue && ParamsPropMatcher.Specified) ? ParamsPropMatcher.Matcher.MatchCompound(c.Params.Value) : ((!c.Params.HasValue && !ParamsPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail);
                if(!step.Success)
                    return step;
                r = r.Combine(step);
                step = (c.ReturnType.HasValue && ReturnTypePropMatcher.Specified) ? ReturnTypePropMatcher.Matcher.MatchCompound(c.ReturnType.Value) : ((!c.ReturnType.HasValue && !ReturnTypePropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail);
                if(!step.Success)
                    return step;
                r = r.Combine(step);
                step = BodyPropMatcher.MatchCompound(c.Body);
                if(!step.Success)
                    return step;
                r = r.Combine(step);
                return r;
            }
            else
            {
                // Any other node type fails without consulting the sub-matchers.
                return MatchResult.Fail;
            }
        }
    }
    

}
