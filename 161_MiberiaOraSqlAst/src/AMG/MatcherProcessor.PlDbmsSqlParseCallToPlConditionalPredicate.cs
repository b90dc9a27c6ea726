/*
 * Matches nodes of several PL/SQL syntax tree types (a DBMS_SQL parse call, a default or
 * assignment expression, an exception declaration, a generalized invocation target, collection
 * EXISTS and collection numeric sub-expressions, and a conditional predicate) against patterns
 * built from one sub-matcher per node property. Each matcher first checks that the node has its
 * exact type, then matches the properties in declaration order. Match returns one combined result
 * and stops at the first property that fails. MultiMatchCompound lazily yields every binding set,
 * passing each result from one property into the matcher of the next through nested loops.
 * GenerateMatchinePattern writes the same structure as pattern text, with property sub-patterns
 * joined by "&".
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;


using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;


namespace Miberia.Ora.Sql.Ast.AMG
{

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
       // OraPlDbmsSqlParseCallMatcher
        public partial class OraPlDbmsSqlParseCallMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields every binding set under which a DBMS_SQL parse call node matches, in the
            /// order Name, ParameterList, NestedCall. Each level starts from the bindings produced
            /// by the level above, so a later property can only extend, never undo, what an earlier
            /// one bound. A node of any other type yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Holds the bindings handed to whichever property matcher is invoked next; each
                // loop overwrites it just before the inner call, so every call gets the bindings
                // of its own enclosing branch.
                IMatchResult nextBindings = currBs;
                if (compound is OraPlDbmsSqlParseCall)
                {
                    OraPlDbmsSqlParseCall casted = (OraPlDbmsSqlParseCall)compound;
                    // Every alternative binding of the Name property is tried in turn, and the
                    // remaining properties are matched once for each of them.
                    foreach(IMatchResult bs in 
                        this.NamePropMatcher.MultiMatchCompound(casted.Name,nextBindings,ctxt))
                    {
                        IEnumerable<IMatchResult> iterableCondition ;
                        nextBindings = bs;
                        // An optional property matches only when node and pattern agree on
                        // presence. If both have it, the inner matcher decides. If both lack it,
                        // the current bindings pass through unchanged. A one-sided presence fails.
                        if(casted.ParameterList.HasValue && this.ParameterListPropMatcher.Specified)
                        {
                        
                            iterableCondition = 
                                this.ParameterListPropMatcher.Matcher.
                                    MultiMatchCompound(casted.ParameterList.Value,nextBindings,ctxt);
                        }
                        else if (!casted.ParameterList.HasValue && 
                                        !this.ParameterListPropMatcher.Specified)
                        {
                             // A one-element sequence lets the loop below run exactly once with
                             // the unchanged bindings, so an absent-on-both-sides property behaves
                             // like a match that binds nothing.
                             iterableCondition = MatchResult.SingleElementSequence(nextBindings);
                        }
                        else
                        {
                            // The presence check depends only on the node and the pattern, not on
                            // bs, so if it fails for one Name binding it fails for all of them;
                            // leaving the outer loop ends the sequence with no further results.
                            break;
                        }
                        foreach(IMatchResult b0 in iterableCondition)
                        {
                             nextBindings = b0;
                                // The nested-call property is matched through MultiMatch with the
                                // literal 0 as its first argument, unlike the other properties,
                                // which go through MultiMatchCompound.
                                foreach(IMatchResult b1 in 
                                        this.NestedCallPropMatcher.MultiMatch(0,casted.NestedCall,
                                                nextBindings,ctxt))
                            {
                               
                                nextBindings = b1;
                                // A result is yielded only after all three properties have
                                // matched, so each yielded value carries the bindings accumulated
                                // by Name, ParameterList and NestedCall together.
                                yield return nextBindings;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes "(OraPlDbmsSqlParseCall _: ((@`_.Name` :N)&amp;(@`_.ParameterList`
            /// :P)&amp;(@`_.NestedCall` :C)))", where N, P and C are the texts the property
            /// matchers append. The parentheses must stay balanced, because each property matcher
            /// writes its part straight into the same builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                
                builder.Append("OraPlDbmsSqlParseCall _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParameterList` :");
                this.ParameterListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NestedCall` :");
                this.NestedCallPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

       // OraPlDefaultExprAssignMatcher
        public class OraPlDefaultExprAssignMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the Not token, which may or may not be present; its Specified flag says
            /// whether the pattern expects the token at all.
            /// </summary>
            private OptionMatcher NotPropMatcher;
            /// <summary>
            /// Matches the Null token, which may or may not be present, under the same
            /// presence-agreement rule as Not.
            /// </summary>
            private OptionMatcher NullPropMatcher;
            /// <summary>
            /// Matches the property that holds one of two alternative tokens; its Kind must equal
            /// the node's Kind before any value is compared.
            /// </summary>
            private ChoiceMatcher AssingOrDefaultPropMatcher;
            /// <summary>
            /// Matches the expression subtree through MatchCompound and MultiMatchCompound, so it
            /// is checked recursively.
            /// </summary>
            private IMatcher ExpressionPropMatcher;

            /// <summary>
            /// Stores the four property matchers. Match, MultiMatchCompound and
            /// GenerateMatchinePattern all read them in this same order.
            /// </summary>
            public OraPlDefaultExprAssignMatcher(OptionMatcher NotPropMatcher,
                    OptionMatcher NullPropMatcher,
                    ChoiceMatcher AssingOrDefaultPropMatcher,
                    IMatcher ExpressionPropMatcher) 
            {
                this.NotPropMatcher = NotPropMatcher;
                this.NullPropMatcher = NullPropMatcher;
                this.AssingOrDefaultPropMatcher = AssingOrDefaultPropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }
            /// <summary>
            /// Returns a single match result for a default or assignment expression node. It starts
            /// from an empty successful result and combines each property's result into it. The
            /// first failing property's own result is returned at once and the later properties are
            /// never examined. A node of another type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is OraPlDefaultExprAssign)
                {
                    IMatchResult m;
                     OraPlDefaultExprAssign casted = (OraPlDefaultExprAssign)compound;
                     result = new MatchResult(true);
             // Example: if the node has Not but the pattern leaves NotPropMatcher unspecified,
             // neither branch applies and m becomes Fail, so Match returns before Null is looked
             // at.
             if(casted.Not.HasValue && this.NotPropMatcher.Specified) {
                m = this.NotPropMatcher.Matcher.MatchAtom(casted.Not.Value);
            }
            else if(!casted.Not.HasValue && !this.NotPropMatcher.Specified) {
                m = new MatchResult(true);
            }
            else
            {
                m =  MatchResult.Fail;
            }
            if(!m.Success)
            {
                // On failure the property's result is returned as it is, not the accumulated
                // result, so bindings gathered so far are dropped.
                return m;
            }
            // Combining merges this property's result into the running result; it happens only
            // after success is confirmed.
            result = result.Combine(m);
             if(casted.Null.HasValue && this.NullPropMatcher.Specified) {
                m = this.NullPropMatcher.Matcher.MatchAtom(casted.Null.Value);
            }
            else if(!casted.Null.HasValue && !this.NullPropMatcher.Specified) {
                m = new MatchResult(true);
            }
            else
            {
                m =  MatchResult.Fail;
            }
            if(!m.Success)
            {
                return m;
            }
            result = result.Combine(m);
            // A choice matches only when the node and the pattern chose the same alternative.
            // Value1 and Value2 are then compared with the pattern's inner matcher.
            if(casted.AssingOrDefault.Kind == this.AssingOrDefaultPropMatcher.Kind)
            {
                if(casted.AssingOrDefault.Kind == ChoiceKind.Value1)
                {
                    m = this.AssingOrDefaultPropMatcher.Matcher.MatchAtom(casted.AssingOrDefault.Value1);
                }
                else if(casted.AssingOrDefault.Kind == ChoiceKind.Value2)
                {
                    m = this.AssingOrDefaultPropMatcher.Matcher.MatchAtom(casted.AssingOrDefault.Value2);
                }
                else 
                {
                    // Equal kinds that are neither Value1 nor Value2 carry no value to compare, so
                    // the choice fails.
                    m = MatchResult.Fail;
                }
            }
            else
            {
                m = MatchResult.Fail;
            }
                
            if(!m.Success)
            {
                return m;
            }
            result = result.Combine(m);
               // The expression is a required subtree and has no presence check; it is matched
               // last, after all the token properties have passed.
               m = this.ExpressionPropMatcher.MatchCompound(casted.Expression);
            if(!m.Success)
            {
                return m;
            }
            result = result.Combine(m);
                }
                else
                {
                    // A node of any other type fails without consulting any property matcher.
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields every binding set under which a default or assignment expression node
            /// matches, nesting loops in the order Not, Null, AssingOrDefault, Expression. Each
            /// presence or kind check is made again for every binding coming from the level above.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult nextBindings = currBs;
                if (compound is OraPlDefaultExprAssign)
                {
                    OraPlDefaultExprAssign casted = (OraPlDefaultExprAssign)compound;
                    IEnumerable<IMatchResult> iterableCondition;
                    if (casted.Not.HasValue && this.NotPropMatcher.Specified)
                    {

                        iterableCondition = this.NotPropMatcher.Matcher.MultiMatchAtom(casted.Not.Value, nextBindings, ctxt);
                    }
                    else if (!casted.Not.HasValue && !this.NotPropMatcher.Specified)
                    {
                        iterableCondition = MatchResult.SingleElementSequence(nextBindings);
                    }
                    else
                    {
                        // When Not is present on only one side, nothing can match, so the sequence
                        // ends empty.
                        yield break;
                    }
                    foreach (IMatchResult b0 in iterableCondition)
                    {
                        IEnumerable<IMatchResult> iterableCondition0;
                        nextBindings = b0;
                        if (casted.Null.HasValue && this.NullPropMatcher.Specified)
                        {

                            iterableCondition0 = this.NullPropMatcher.Matcher.MultiMatchAtom(casted.Null.Value, nextBindings, ctxt);
                        }
                        else if (!casted.Null.HasValue && !this.NullPropMatcher.Specified)
                        {
                            iterableCondition0 = MatchResult.SingleElementSequence(nextBindings);
                        }
                        else
                        {
                            // The Null presence check does not depend on b0, so a mismatch holds
                            // for every Not binding; leaving the loop ends the sequence.
                            break;
                        }
                        foreach (IMatchResult b1 in iterableCondition0)
                        {
                            nextBindings = b1;
                            IEnumerable<IMatchResult> iterableNested;
                            // Same kind rule as in Match. The choice's inner matcher is given the
                            // bindings just produced for Null, so it can add to them.
                            if (casted.AssingOrDefault.Kind == this.AssingOrDefaultPropMatcher.Kind)
                            {
                                if (casted.AssingOrDefault.Kind == ChoiceKind.Value1)
                                {
                                    iterableNested = this.AssingOrDefaultPropMatcher.Matcher.MultiMatchAtom(casted.AssingOrDefault.Value1, nextBindings, ctxt);
                                }
                                else if (casted.AssingOrDefault.Kind == ChoiceKind.Value2)
                                {
                                    iterableNested = this.AssingOrDefaultPropMatcher.Matcher.MultiMatchAtom(casted.AssingOrDefault.Value2, nextBindings, ctxt);
                                }
                                else
                                {
                                    // A kind outside Value1 and Value2 ends the whole sequence,
                                    // including any bindings not yet tried from outer levels.
                                    yield break;
                                }
                            }
                            else
                            {
                                yield break;
                            }

                            foreach (IMatchResult b2 in iterableNested)
                            {
                                nextBindings = b2;
                                // The expression is matched innermost, so every combination of
                                // token bindings is paired with every binding of the expression.
                                foreach (IMatchResult b3 in
                                       this.ExpressionPropMatcher.
                                           MultiMatchCompound(casted.Expression, nextBindings, ctxt))
                                {
                                    nextBindings = b3;
                                    yield return nextBindings;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes the pattern text with four "&amp;"-joined property groups, in the same order
            /// the matching methods visit the properties.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                
                builder.Append("OraPlDefaultExprAssign _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                this.NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Null` :");
                this.NullPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AssingOrDefault` :");
                this.AssingOrDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
 
       // OraPlExceptionDeclarationMatcher
        public class OraPlExceptionDeclarationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the exception-name subtree, the only property this node type carries.
            /// </summary>
            private IMatcher ExceptionNamePropMatcher;

            public OraPlExceptionDeclarationMatcher(IMatcher ExceptionNamePropMatcher) 
            {
                this.ExceptionNamePropMatcher = ExceptionNamePropMatcher;
            }
            /// <summary>
            /// Succeeds exactly when the node is an exception declaration and its name matches. The
            /// single property result is combined into a fresh successful result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is OraPlExceptionDeclaration)
                {
                    IMatchResult m;
                     OraPlExceptionDeclaration casted = (OraPlExceptionDeclaration)compound;
                     result = new MatchResult(true);
               m = this.ExceptionNamePropMatcher.MatchCompound(casted.ExceptionName);
            if(!m.Success)
            {
                return m;
            }
            result = result.Combine(m);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields one result for each binding of the exception name; if the name matcher yields
            /// none, or the node has another type, the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult nextBindings = currBs;
                if (compound is OraPlExceptionDeclaration)
                {
                    OraPlExceptionDeclaration casted = (OraPlExceptionDeclaration)compound;
                    foreach (IMatchResult b0 in
                           this.ExceptionNamePropMatcher.
                               MultiMatchCompound(casted.ExceptionName, nextBindings, ctxt))
                    {
                        nextBindings = b0;
                        yield return nextBindings;
                    }
                }
            }
            /// <summary>
            /// Produces "(OraPlExceptionDeclaration _: ((@`_.ExceptionName` :X)))", where X is the
            /// name matcher's own pattern text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                
                builder.Append("OraPlExceptionDeclaration _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ExceptionName` :");
                this.ExceptionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

       // OraGeneralizedInvocationTargetMatcher
        public class OraGeneralizedInvocationTargetMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the SuperType subtree, the single property compared for this node type.
            /// </summary>
            private IMatcher SuperTypePropMatcher;

            public OraGeneralizedInvocationTargetMatcher(IMatcher SuperTypePropMatcher) 
            {
                this.SuperTypePropMatcher = SuperTypePropMatcher;
            }
            /// <summary>
            /// Succeeds when the node has the expected type and its SuperType matches. Otherwise it
            /// returns the property's failing result or MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is OraGeneralizedInvocationTarget)
                {
                    IMatchResult m;
                     OraGeneralizedInvocationTarget casted = (OraGeneralizedInvocationTarget)compound;
                     result = new MatchResult(true);
               m = this.SuperTypePropMatcher.MatchCompound(casted.SuperType);
            if(!m.Success)
            {
                return m;
            }
            result = result.Combine(m);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Passes through each binding produced by the SuperType matcher. Because there is only
            /// one property, the output sequence has exactly as many elements as the inner matcher
            /// yields.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult nextBindings = currBs;
                if (compound is OraGeneralizedInvocationTarget)
                {
                    OraGeneralizedInvocationTarget casted = (OraGeneralizedInvocationTarget)compound;
                    foreach (IMatchResult b0 in
                           this.SuperTypePropMatcher.
                               MultiMatchCompound(casted.SuperType, nextBindings, ctxt))
                    {
                        nextBindings = b0;
                        yield return nextBindings;
                    }
                }
            }
            /// <summary>
            /// Wraps the SuperType sub-pattern in the same "(Type _: ((@`_.Prop` :...)))" shape the
            /// other matchers use.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                
                builder.Append("OraGeneralizedInvocationTarget _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SuperType` :");
                this.SuperTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

       // OraPlCollectionExistsMatcher
        public class OraPlCollectionExistsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the expression that names the collection.
            /// </summary>
            private IMatcher CollectionExprPropMatcher;
            /// <summary>
            /// Matches the index subtree; it is required, unlike the optional index of the numeric
            /// sub-expression matcher below.
            /// </summary>
            private IMatcher IndexPropMatcher;

            public OraPlCollectionExistsMatcher(IMatcher CollectionExprPropMatcher,
                    IMatcher IndexPropMatcher) 
            {
                this.CollectionExprPropMatcher = CollectionExprPropMatcher;
                this.IndexPropMatcher = IndexPropMatcher;
            }
            /// <summary>
            /// Checks the collection expression first and then the index, returning at the first
            /// failure. Both results are combined only when both succeed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is OraPlCollectionExists)
                {
                    IMatchResult m;
                     OraPlCollectionExists casted = (OraPlCollectionExists)compound;
                     result = new MatchResult(true);
               m = this.CollectionExprPropMatcher.MatchCompound(casted.CollectionExpr);
            if(!m.Success)
            {
                return m;
            }
            result = result.Combine(m);
               m = this.IndexPropMatcher.MatchCompound(casted.Index);
            if(!m.Success)
            {
                return m;
            }
            result = result.Combine(m);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// For each binding of the collection expression, enumerates every binding of the
            /// index, so the output is the cross product of compatible binding extensions.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult nextBindings = currBs;
                if (compound is OraPlCollectionExists)
                {
                    OraPlCollectionExists casted = (OraPlCollectionExists)compound;
                    foreach (IMatchResult b0 in
                           this.CollectionExprPropMatcher.
                               MultiMatchCompound(casted.CollectionExpr, nextBindings, ctxt))
                    {
                        nextBindings = b0;
                        // The index matcher receives b0, the bindings from the collection
                        // expression, so a variable bound there constrains the index match.
                        foreach (IMatchResult b1 in
                               this.IndexPropMatcher.
                                   MultiMatchCompound(casted.Index, nextBindings, ctxt))
                        {
                            nextBindings = b1;
                            yield return nextBindings;
                        }
                    }
                }
            }
            /// <summary>
            /// Emits two property groups joined by "&amp;", CollectionExpr before Index.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                
                builder.Append("OraPlCollectionExists _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CollectionExpr` :");
                this.CollectionExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Index` :");
                this.IndexPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

       // OraPlCollectionNumericSubExprMatcher
        public class OraPlCollectionNumericSubExprMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the collection expression subtree.
            /// </summary>
            private IMatcher CollectionExprPropMatcher;
            /// <summary>
            /// Matches the keyword token; it is always present and compared with MatchAtom.
            /// </summary>
            private IMatcher KeywordPropMatcher;
            /// <summary>
            /// The parentheses and the index may be absent. Each has its own OptionMatcher, so the
            /// pattern can require them or forbid them independently.
            /// </summary>
            private OptionMatcher LparPropMatcher;
            private OptionMatcher IndexPropMatcher;
            private OptionMatcher RparPropMatcher;

            public OraPlCollectionNumericSubExprMatcher(IMatcher CollectionExprPropMatcher,
                    IMatcher KeywordPropMatcher,
                    OptionMatcher LparPropMatcher,
                    OptionMatcher IndexPropMatcher,
                    OptionMatcher RparPropMatcher) 
            {
                this.CollectionExprPropMatcher = CollectionExprPropMatcher;
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.IndexPropMatcher = IndexPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            /// <summary>
            /// Compares five properties in order: collection expression, keyword, Lpar, Index and
            /// Rpar. The three optional ones each follow the presence-agreement rule, and the first
            /// failure is returned immediately.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is OraPlCollectionNumericSubExpr)
                {
                    IMatchResult m;
                     OraPlCollectionNumericSubExpr casted = (OraPlCollectionNumericSubExpr)compound;
                     result = new MatchResult(true);
               m = this.CollectionExprPropMatcher.MatchCompound(casted.CollectionExpr);
            if(!m.Success)
            {
                return m;
            }
            result = result.Combine(m);
               m = this.KeywordPropMatcher.MatchAtom(casted.Keyword);
            if(!m.Success)
            {
                return m;
            }
            result = result.Combine(m);
             if(casted.Lpar.HasValue && this.LparPropMatcher.Specified) {
                m = this.LparPropMatcher.Matcher.MatchAtom(casted.Lpar.Value);
            }
            else if(!casted.Lpar.HasValue && !this.LparPropMatcher.Specified) {
                m = new MatchResult(true);
            }
            else
            {
                m =  MatchResult.Fail;
            }
            if(!m.Success)
            {
                return m;
            }
            result = result.Combine(m);
             // Index is a subtree, so it goes through MatchCompound, whereas the optional
             // parentheses are tokens matched with MatchAtom.
             if(casted.Index.HasValue && this.IndexPropMatcher.Specified) {
                m = this.IndexPropMatcher.Matcher.MatchCompound(casted.Index.Value);
            }
            else if(!casted.Index.HasValue && !this.IndexPropMatcher.Specified) {
                m = new MatchResult(true);
            }
            else
            {
                m =  MatchResult.Fail;
            }
            if(!m.Success)
            {
                return m;
            }
            result = result.Combine(m);
             if(casted.Rpar.HasValue && this.RparPropMatcher.Specified) {
                m = this.RparPropMatcher.Matcher.MatchAtom(casted.Rpar.Value);
            }
            else if(!casted.Rpar.HasValue && !this.RparPropMatcher.Specified) {
                m = new MatchResult(true);
            }
            else
            {
                m =  MatchResult.Fail;
            }
            if(!m.Success)
            {
                return m;
            }
            result = result.Combine(m);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields every binding set through five nested levels in the same property order as
            /// Match. The two required properties iterate directly; the optional ones pick either
            /// the inner matcher or a single pass-through sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult nextBindings = currBs;
                if (compound is OraPlCollectionNumericSubExpr)
                {
                    OraPlCollectionNumericSubExpr casted = (OraPlCollectionNumericSubExpr)compound;
                    foreach (IMatchResult b0 in
                           this.CollectionExprPropMatcher.
                               MultiMatchCompound(casted.CollectionExpr, nextBindings, ctxt))
                    {
                        nextBindings = b0;
                        foreach (IMatchResult b1 in
                               this.KeywordPropMatcher.
                                   MultiMatchAtom(casted.Keyword, nextBindings, ctxt))
                        {
                            nextBindings = b1;
                            IEnumerable<IMatchResult> iterableCondition;
                            if (casted.Lpar.HasValue && this.LparPropMatcher.Specified)
                            {

                                iterableCondition = this.LparPropMatcher.Matcher.MultiMatchAtom(casted.Lpar.Value, nextBindings, ctxt);
                            }
                            else if (!casted.Lpar.HasValue && !this.LparPropMatcher.Specified)
                            {
                                iterableCondition = MatchResult.SingleElementSequence(nextBindings);
                            }
                            else
                            {
                                // The Lpar presence check does not depend on the bindings, so a
                                // one-sided mismatch means no result can ever be produced and the
                                // sequence ends.
                                yield break;
                            }
                            foreach (IMatchResult b2 in iterableCondition)
                            {
                                IEnumerable<IMatchResult> iterableCondition0;
                                // Both sequences are declared per b2 iteration, and each is
                                // assigned right before its own loop, so no level reuses a stale
                                // sequence from an earlier branch.
                                IEnumerable<IMatchResult> iterableCondition1;
                                nextBindings = b2;
                                if (casted.Index.HasValue && this.IndexPropMatcher.Specified)
                                {

                                    iterableCondition0 = this.IndexPropMatcher.Matcher.MultiMatchCompound(casted.Index.Value, nextBindings, ctxt);
                                }
                                else if (!casted.Index.HasValue && !this.IndexPropMatcher.Specified)
                                {
                                    iterableCondition0 = MatchResult.SingleElementSequence(nextBindings);
                                }
                                else
                                {
                                    // Ends the whole enumeration, not just this branch; because
                                    // the Index presence check gives the same answer for every
                                    // binding, no result is lost.
                                    yield break;
                                }
                                foreach (IMatchResult b3 in iterableCondition0)
                                {
                                    nextBindings = b3;
                                    if (casted.Rpar.HasValue && this.RparPropMatcher.Specified)
                                    {

                                        iterableCondition1 = this.RparPropMatcher.Matcher.MultiMatchAtom(casted.Rpar.Value, nextBindings, ctxt);
                                    }
                                    else if (!casted.Rpar.HasValue && !this.RparPropMatcher.Specified)
                                    {
                                        iterableCondition1 = MatchResult.SingleElementSequence(nextBindings);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    // Only bindings that survive all five levels are yielded; each
                                    // one carries whatever the keyword, parentheses and index
                                    // matchers added.
                                    foreach (IMatchResult b4 in iterableCondition1)
                                    {
                                        nextBindings = b4;
                                        yield return nextBindings;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Writes five "&amp;"-separated property groups. The optional ones delegate to their
            /// OptionMatcher, which writes its own representation of presence or absence.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                
                builder.Append("OraPlCollectionNumericSubExpr _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CollectionExpr` :");
                this.CollectionExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                this.LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Index` :");
                this.IndexPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                this.RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

       // OraPlConditionalPredicateMatcher
        public partial class OraPlConditionalPredicateMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the predicate's keyword token, the only required property.
            /// </summary>
            private IMatcher KeywordPropMatcher;
            /// <summary>
            /// Lpar, Literal and Rpar may each be present or absent. Each pattern side must agree
            /// on presence before the token values are compared.
            /// </summary>
            private OptionMatcher LparPropMatcher;
            private OptionMatcher LiteralPropMatcher;
            private OptionMatcher RparPropMatcher;

            public OraPlConditionalPredicateMatcher(IMatcher KeywordPropMatcher,
                    OptionMatcher LparPropMatcher,
                    OptionMatcher LiteralPropMatcher,
                    OptionMatcher RparPropMatcher) 
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.LiteralPropMatcher = LiteralPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }
            /// <summary>
            /// Matches a conditional predicate node by checking the keyword, then the optional left
            /// parenthesis, literal and right parenthesis. Every successful result is combined into
            /// one value, and the first failure is returned directly.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is OraPlConditionalPredicate)
                {
                    IMatchResult m;
                     OraPlConditionalPredicate casted = (OraPlConditionalPredicate)compound;
                     result = new MatchResult(true);
               m = this.KeywordPropMatcher.MatchAtom(casted.Keyword);
            if(!m.Success)
            {
                return m;
            }
            result = result.Combine(m);
             // Example: a node with Lpar, Literal and Rpar all absent matches a pattern that
             // specifies none of them, leaving only the keyword comparison to decide.
             if(casted.Lpar.HasValue && this.LparPropMatcher.Specified) {
                m = this.LparPropMatcher.Matcher.MatchAtom(casted.Lpar.Value);
            }
            else if(!casted.Lpar.HasValue && !this.LparPropMatcher.Specified) {
                m = new MatchResult(true);
            }
            else
            {
                m =  MatchResult.Fail;
            }
            if(!m.Success)
            {
                return m;
            }
            result = result.Combine(m);
             // The literal is compared as a token with MatchAtom, using the same presence rule as
             // the parentheses around it.
             if(casted.Literal.HasValue && this.LiteralPropMatcher.Specified) {
                m = this.LiteralPropMatcher.Matcher.MatchAtom(casted.Literal.Value);
            }
            else if(!casted.Literal.HasValue && !this.LiteralPropMatcher.Specified) {
                m = new MatchResult(true);
            }
            else
            {
                m =  MatchResult.Fail;
            }
            if(!m.Success)
            {
                return m;
            }
            result = result.Combine(m);
             // A pattern can specify Rpar without Lpar; presence is judged per property, so such a
             // pattern matches only nodes with the same one-sided shape.
             if(casted.Rpar.HasValue && this.RparPropMatcher.Specified) {
                m = this.RparPropMatcher.Matcher.MatchAtom(casted.Rpar.Value);
            }
            else if(!casted.Rpar.HasValue && !this.RparPropMatcher.Specified) {
                m = new MatchResult(true);
            }
            else
            {
                m =  MatchResult.Fail;
            }
            if(!m.Success)
            {
                return m;
            }
            result = result.Combine(m);
                }
                else
                {
                    // Nodes of any other type fail without touching the property matchers.
                    result = MatchResult.Fail;
                }
                return result;
            }
        }
    }
}
