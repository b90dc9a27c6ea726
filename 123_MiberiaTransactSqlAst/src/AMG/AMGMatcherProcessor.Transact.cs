/*
 * Matchers for T-SQL abstract syntax tree nodes: each class first checks that a compound is of its
 * node type, then checks each property of that node with a sub-matcher given to it when it is
 * built. Match gives one combined result and stops at the first property that fails.
 * MultiMatchCompound instead enumerates every way the properties can bind, with one nested loop
 * per property in declaration order, and passes the binding from each level into the next.
 * Optional properties go through an OptionMatcher, whose Specified flag must agree with whether
 * the node has a value. GenerateMatchinePattern writes the same property checks out as a textual
 * pattern.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Text;
using System.Linq;
namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TSqlDateTimesMatcher : BaseTypeMatcher 
        {

            /// <summary>
            /// Enumerates every binding under which a TSqlDateTimes node matches, trying Lbracket,
            /// Alias, Rbracket and Offset in that order. Each loop level starts from the binding
            /// produced by the level above, so the results form a tree of candidates. For example,
            /// if Lbracket gives 1 result, Alias gives 2, and each of those leads to 1 Rbracket
            /// result and 3 Offset results, then 1×2×1×3 = 6 bindings are yielded. A caller that
            /// only takes the first element stops the nested enumeration early, because the method
            /// is a lazy iterator.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            { 
                // Holds the binding as it currently stands and is overwritten at every nesting
                // level. Each sub-matcher receives the value it had at the moment of the call, so
                // overwriting it later in a deeper loop does not change the sequences already
                // started.
                IMatchResult newBs= currBs;

                // Any other compound type skips the whole body, so the iterator ends without
                // yielding and the caller sees an empty sequence rather than a failure object.
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlDateTimes)
                {
                    var c = (Miberia.Transact.Sql.Ast.TSqlDateTimes)compound;

                    // Lbracket: Atom? => Specified: OptionAtomMatcher
                    // Matchers to execute: { Specified }

                    // @`compound.Lbracket`: Atom => matcher atom: OptionAtomMatcher: specified
                    IEnumerable<IMatchResult> lbracketResults;
                    // An optional property matches only when its presence agrees with the matcher.
                    // If the value is present and a pattern is specified, the pattern is applied
                    // to the value. If the value is absent and nothing is specified, the property
                    // passes as it is. Every mixed case ends the match.
                    if(c.Lbracket.HasValue && LbracketPropMatcher.Specified)
                    {
                        // multimatch the 'specified' match     
                        lbracketResults = LbracketPropMatcher.Matcher.MultiMatchAtom(c.Lbracket.Value, newBs, ctxt);
                    }
                    else if(!c.Lbracket.HasValue && !LbracketPropMatcher.Specified)
                    {
                        // Nothing to bind here, so the current binding becomes the only candidate
                        // and the next property is tried against it.
                        lbracketResults = MatchResult.SingleElementSequence(newBs);
                    }
                    else
                    {
                        // A presence mismatch does not depend on the binding, so the first time
                        // this point is reached nothing has been yielded yet. The whole
                        // enumeration therefore produces zero results, not just this branch.
                        yield break;
                    }
                    // Each Lbracket candidate is followed separately through the remaining
                    // properties. This is what gives backtracking: when a later property fails for
                    // one candidate, the next candidate is tried.
                    foreach(IMatchResult lbracketResult in lbracketResults)
                    {
                        newBs = lbracketResult;

                        // Alias: Atom? => Object: AtomMatcher
                        // Matchers to execute: { Object }

                        // @`compound.Alias`: Atom => matcher atom: AtomMatcher
                        foreach(IMatchResult aliasResult in AliasPropMatcher.MultiMatchAtom(c.Alias, newBs, ctxt))
                        {
                            // Alias is a required atom and has no presence check, so its matcher
                            // alone decides how many candidates carry on to Rbracket.
                            newBs = aliasResult;

                            // Rbracket: Atom? => Specified: OptionAtomMatcher
                            // Matchers to execute: { Specified }

                            // @`compound.Rbracket`: Atom => matcher atom: OptionAtomMatcher: specified
                            IEnumerable<IMatchResult> rbracketResults;
                            // Works like the Lbracket check, but starts from the binding after
                            // Alias. A mismatch here is independent of the binding, so it stops
                            // the enumeration before anything has been yielded.
                            if(c.Rbracket.HasValue && RbracketPropMatcher.Specified)
                            {
                                // multimatch the 'specified' match     
                                rbracketResults = RbracketPropMatcher.Matcher.MultiMatchAtom(c.Rbracket.Value, newBs, ctxt);
                            }
                            else if(!c.Rbracket.HasValue && !RbracketPropMatcher.Specified)
                            {
                                rbracketResults = MatchResult.SingleElementSequence(newBs);
                            }
                            else
                            {
                                // Ends the whole iterator, not only the current Alias candidate.
                                yield break;
                            }
                            foreach(IMatchResult rbracketResult in rbracketResults)
                            {
                                newBs = rbracketResult;

                                // Offset: ICompound? => compound matcher: OptionCompoundMatcher
                                // Matchers to execute: { compound }

                                // @`compound.Offset`: ICompound => compound matcher: OptionCompoundMatcher: specified
                                IEnumerable<IMatchResult> offsetResults;
                                // Offset is an optional compound rather than an atom, so a present
                                // and specified value goes to MultiMatchCompound of the wrapped
                                // matcher instead of MultiMatchAtom.
                                if(c.Offset.HasValue && OffsetPropMatcher.Specified)
                                {
                                    // multimatch the 'specified' match     
                                    offsetResults = OffsetPropMatcher.Matcher.MultiMatchCompound(c.Offset.Value, newBs, ctxt);
                                }
                                else if(!c.Offset.HasValue && !OffsetPropMatcher.Specified)
                                {
                                    offsetResults = MatchResult.SingleElementSequence(newBs);
                                }
                                else
                                {
                                    // A mismatch on the last property also yields nothing, even if
                                    // every earlier property had candidates.
                                    yield break;
                                }
                                foreach(IMatchResult offsetResult in offsetResults)
                                {
                                    newBs = offsetResult;
                                    // Only bindings that have passed all four properties reach
                                    // this point. Each one is yielded as a complete match for the
                                    // node.
                                    yield return newBs;   
                                }
                            }
                        }
                    }
                }

            }

            /// <summary>
            /// Writes the node type, then one parenthesised group per property, joined by '&amp;'.
            /// If the four sub-matchers write A, B, C and D, the output is "(TSqlDateTimes _:
            /// ((@`_.Lbracket` :A)&amp;(@`_.Alias` :B)&amp;(@`_.Rbracket` :C)&amp;(@`_.Offset`
            /// :D)))". The properties appear in the same order that MultiMatchCompound checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                        builder.Append("TSqlDateTimes _");
                        builder.Append(": (");
                    // Lbracket: OptionAtomMatcher
                builder.Append("(");
                builder.Append("@`_.Lbracket` :");
                LbracketPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The '&' goes only between groups, so each new property group must be preceded by
                // one and the last group must not be followed by one.
                builder.Append("&");
                // Alias: AtomMatcher
                builder.Append("(");
                builder.Append("@`_.Alias` :");
                AliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // Rbracket: OptionAtomMatcher
                builder.Append("(");
                builder.Append("@`_.Rbracket` :");
                RbracketPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // Offset: OptionCompoundMatcher
                builder.Append("(");
                builder.Append("@`_.Offset` :");
                OffsetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the list of property groups, which was opened by ": (" above. The next
                // append closes the outer group opened at the start.
                builder.Append(")");
                        builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlDateTimeType node through its single required DateTime property. The whole
        /// decision is delegated to the one compound matcher it is given.
        /// </summary>
        public class TSqlDateTimeTypeMatcher : BaseTypeMatcher 
        {

            /// <summary>
            /// Sub-matcher for the DateTime child. It is set once in the constructor and used by
            /// all three methods.
            /// </summary>
            private IMatcher DateTimePropMatcher;
            

            public TSqlDateTimeTypeMatcher(
                IMatcher DateTimePropMatcher)
            {
                this.DateTimePropMatcher = DateTimePropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for any other node type. Otherwise it returns the DateTime
            /// result folded into a starting success, or, if DateTime does not match, that failing
            /// result itself.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlDateTimeType)
                {
                    var c = (Miberia.Transact.Sql.Ast.TSqlDateTimeType)compound;
                
                    // Seed value that each property result is combined into. A node with no
                    // failing property therefore ends as this success merged with the results of
                    // its children.
                    IMatchResult result = new MatchResult(true);
                    // check all property matchers
                    IMatchResult propResult;

                // DateTime: TSqlDateTimes => compound matcher: CompoundMatcher
                // matchers to execute: { compound }
                    // @`compound.DateTime`: TSqlDateTimes => matcher compound: CompoundMatcher
                    propResult = DateTimePropMatcher.MatchCompound(c.DateTime);
                    // The failing result goes back unchanged, so the caller receives whatever the
                    // child matcher reported and not a generic failure.
                    if(!propResult.Success)
                        return propResult;
                    // Combine runs only after a success, so every result folded in here has
                    // already passed.
                    result = result.Combine(propResult);

                    return result;
                    
                }
                else {
                    // Covers every compound that is not a TSqlDateTimeType, including subclasses
                    // of other node types.
                    return MatchResult.Fail;
                }  
            }
            
            /// <summary>
            /// Yields one binding for each binding the DateTime matcher produces from the current
            /// one. The number of results here is exactly the child's count, and a non-matching
            /// node type yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            { 
                IMatchResult newBs= currBs;

                if (compound is global::Miberia.Transact.Sql.Ast.TSqlDateTimeType)
                {
                    var c = (Miberia.Transact.Sql.Ast.TSqlDateTimeType)compound;

                    // DateTime: TSqlDateTimes => compound matcher: CompoundMatcher
                    // Matchers to execute: { compound }

                    // @`compound.DateTime`: TSqlDateTimes => matcher compound: CompoundMatcher
                    foreach(IMatchResult matchResult in DateTimePropMatcher.MultiMatchCompound(c.DateTime, newBs, ctxt))
                    {
                        newBs = matchResult;
                        // Each child binding is passed through unchanged, because this node adds
                        // no checks of its own.
                        yield return newBs;                      
                    }
                }

            }

            /// <summary>
            /// With a sub-pattern P this writes "(TSqlDateTimeType _: ((@`_.DateTime` :P)))". There
            /// is only one group, so no '&amp;' separator is needed.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                        builder.Append("TSqlDateTimeType _");
                        builder.Append(": (");
                    // DateTime: CompoundMatcher
                builder.Append("(");
                builder.Append("@`_.DateTime` :");
                DateTimePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                        builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlSimpleDataType node through six properties, checked in the order
        /// SchemaName, Dot, Lbracket, TypeAlias, Rbracket, DataTypeSize. TypeAlias is the only one
        /// that must always be present.
        /// </summary>
        public class TSqlSimpleDataTypeMatcher : BaseTypeMatcher 
        {

            /// <summary>
            /// Each OptionMatcher pairs a Specified flag with the Matcher used when a value is
            /// present. A plain IMatcher, as for TypeAlias, always applies.
            /// </summary>
            private OptionMatcher SchemaNamePropMatcher;
            private OptionMatcher DotPropMatcher;
            private OptionMatcher LbracketPropMatcher;
            private IMatcher TypeAliasPropMatcher;
            private OptionMatcher RbracketPropMatcher;
            private OptionMatcher DataTypeSizePropMatcher;
            

            public TSqlSimpleDataTypeMatcher(
                OptionMatcher SchemaNamePropMatcher,
                OptionMatcher DotPropMatcher,
                OptionMatcher LbracketPropMatcher,
                IMatcher TypeAliasPropMatcher,
                OptionMatcher RbracketPropMatcher,
                OptionMatcher DataTypeSizePropMatcher)
            {
                this.SchemaNamePropMatcher = SchemaNamePropMatcher;
                this.DotPropMatcher = DotPropMatcher;
                this.LbracketPropMatcher = LbracketPropMatcher;
                this.TypeAliasPropMatcher = TypeAliasPropMatcher;
                this.RbracketPropMatcher = RbracketPropMatcher;
                this.DataTypeSizePropMatcher = DataTypeSizePropMatcher;
            }

            /// <summary>
            /// Checks the properties one after another and returns the first failing result, so
            /// later properties are not examined once one fails. With a schema-qualified name, for
            /// example, SchemaName and Dot must both be present and both specified, or the match
            /// fails at the first one that disagrees.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlSimpleDataType)
                {
                    var c = (Miberia.Transact.Sql.Ast.TSqlSimpleDataType)compound;
                
                    IMatchResult result = new MatchResult(true);
                    // check all property matchers
                    IMatchResult propResult;

                    // SchemaName is an optional compound, so a present and specified value is
                    // checked with MatchCompound. The Dot and bracket atoms further down use
                    // MatchAtom instead.
                    if(c.SchemaName.HasValue && SchemaNamePropMatcher.Specified)
                    {
                        propResult = SchemaNamePropMatcher.Matcher.MatchCompound(c.SchemaName.Value);
                    }
                    else if(!c.SchemaName.HasValue && !SchemaNamePropMatcher.Specified)
                    {
                        // An absent value that the pattern does not ask for counts as a passing
                        // check, so the property adds nothing but still lets the match continue.
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        // Covers both mismatches: a value present where the pattern specifies
                        // nothing, or a value the pattern expects but the node lacks.
                        propResult = MatchResult.Fail;
                    }
                    // Returning here skips every later property. If SchemaName fails, the matchers
                    // for Dot through DataTypeSize are never called.
                    if(!propResult.Success)
                        return propResult;
                    result = result.Combine(propResult);

                    if(c.Dot.HasValue && DotPropMatcher.Specified)
                    {
                        propResult = DotPropMatcher.Matcher.MatchAtom(c.Dot.Value);
                    }
                    else if(!c.Dot.HasValue && !DotPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }
                    if(!propResult.Success)
                        return propResult;
                    result = result.Combine(propResult);

                    if(c.Lbracket.HasValue && LbracketPropMatcher.Specified)
                    {
                        propResult = LbracketPropMatcher.Matcher.MatchAtom(c.Lbracket.Value);
                    }
                    else if(!c.Lbracket.HasValue && !LbracketPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }
                    if(!propResult.Success)
                        return propResult;
                    result = result.Combine(propResult);

                // TypeAlias: Atom => Object: AtomMatcher
                // matchers to execute: { Object }
                    // @`compound.TypeAlias`: Atom => matcher atom: AtomMatcher
                    propResult = TypeAliasPropMatcher.MatchAtom(c.TypeAlias);
                    // TypeAlias has no presence branch. Its matcher is always consulted and can
                    // end the match just like an optional property.
                    if(!propResult.Success)
                        return propResult;
                    result = result.Combine(propResult);

                    if(c.Rbracket.HasValue && RbracketPropMatcher.Specified)
                    {
                        propResult = RbracketPropMatcher.Matcher.MatchAtom(c.Rbracket.Value);
                    }
                    else if(!c.Rbracket.HasValue && !RbracketPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }
                    if(!propResult.Success)
                        return propResult;
                    result = result.Combine(propResult);

                    // DataTypeSize is the last optional compound. Its check decides whether the
                    // result combined so far is returned.
                    if(c.DataTypeSize.HasValue && DataTypeSizePropMatcher.Specified)
                    {
                        propResult = DataTypeSizePropMatcher.Matcher.MatchCompound(c.DataTypeSize.Value);
                    }
                    else if(!c.DataTypeSize.HasValue && !DataTypeSizePropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }
                    if(!propResult.Success)
                        return propResult;
                    result = result.Combine(propResult);

                    // Reached only when all six properties have passed. The result holds every
                    // property result combined into the initial success.
                    return result;
                    
                }
                else {
                    return MatchResult.Fail;
                }  
            }
            
            /// <summary>
            /// Works the same way as Match, but collects every binding. The six nested loops each
            /// start from the binding left by the level above, and a presence mismatch on any
            /// optional property ends the iterator with no results at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            { 
                IMatchResult newBs= currBs;

                if (compound is global::Miberia.Transact.Sql.Ast.TSqlSimpleDataType)
                {
                    var c = (Miberia.Transact.Sql.Ast.TSqlSimpleDataType)compound;

                    // SchemaName: ICompound? => compound matcher: OptionCompoundMatcher
                    // Matchers to execute: { compound }

                    // @`compound.SchemaName`: ICompound => compound matcher: OptionCompoundMatcher: specified
                    IEnumerable<IMatchResult> schemaNameResults;
                    if(c.SchemaName.HasValue && SchemaNamePropMatcher.Specified)
                    {
                        // multimatch the 'specified' match     
                        schemaNameResults = SchemaNamePropMatcher.Matcher.MultiMatchCompound(c.SchemaName.Value, newBs, ctxt);
                    }
                    else if(!c.SchemaName.HasValue && !SchemaNamePropMatcher.Specified)
                    {
                        // With no schema on either side, the current binding is the only candidate
                        // and is passed straight on to the Dot check.
                        schemaNameResults = MatchResult.SingleElementSequence(newBs);
                    }
                    else
                    {
                        // The mismatch does not depend on the binding, so this runs before
                        // anything has been yielded, and the node produces no bindings.
                        yield break;
                    }
                    foreach(IMatchResult schemaNameResult in schemaNameResults)
                    {
                        newBs = schemaNameResult;

                        // Dot: Atom? => Specified: OptionAtomMatcher
                        // Matchers to execute: { Specified }

                        // @`compound.Dot`: Atom => matcher atom: OptionAtomMatcher: specified
                        IEnumerable<IMatchResult> dotResults;
                        if(c.Dot.HasValue && DotPropMatcher.Specified)
                        {
                            // multimatch the 'specified' match     
                            dotResults = DotPropMatcher.Matcher.MultiMatchAtom(c.Dot.Value, newBs, ctxt);
                        }
                        else if(!c.Dot.HasValue && !DotPropMatcher.Specified)
                        {
                            dotResults = MatchResult.SingleElementSequence(newBs);
                        }
                        else
                        {
                            yield break;
                        }
                        foreach(IMatchResult dotResult in dotResults)
                        {
                            newBs = dotResult;

                            // Lbracket: Atom? => Specified: OptionAtomMatcher
                            // Matchers to execute: { Specified }

                            // @`compound.Lbracket`: Atom => matcher atom: OptionAtomMatcher: specified
                            IEnumerable<IMatchResult> lbracketResults;
                            if(c.Lbracket.HasValue && LbracketPropMatcher.Specified)
                            {
                                // multimatch the 'specified' match     
                                lbracketResults = LbracketPropMatcher.Matcher.MultiMatchAtom(c.Lbracket.Value, newBs, ctxt);
                            }
                            else if(!c.Lbracket.HasValue && !LbracketPropMatcher.Specified)
                            {
                                lbracketResults = MatchResult.SingleElementSequence(newBs);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach(IMatchResult lbracketResult in lbracketResults)
                            {
                                newBs = lbracketResult;

                                // TypeAlias: Atom => Object: AtomMatcher
                                // Matchers to execute: { Object }

                                // @`compound.TypeAlias`: Atom => matcher atom: AtomMatcher
                                foreach(IMatchResult typeAliasResult in TypeAliasPropMatcher.MultiMatchAtom(c.TypeAlias, newBs, ctxt))
                                {
                                    newBs = typeAliasResult;

                                    // Rbracket: Atom? => Specified: OptionAtomMatcher
                                    // Matchers to execute: { Specified }

                                    // @`compound.Rbracket`: Atom => matcher atom: OptionAtomMatcher: specified
                                    IEnumerable<IMatchResult> rbracketResults;
                                    if(c.Rbracket.HasValue && RbracketPropMatcher.Specified)
                                    {
                                        // multimatch the 'specified' match     
                                        rbracketResults = RbracketPropMatcher.Matcher.MultiMatchAtom(c.Rbracket.Value, newBs, ctxt);
                                    }
                                    else if(!c.Rbracket.HasValue && !RbracketPropMatcher.Specified)
                                    {
                                        rbracketResults = MatchResult.SingleElementSequence(newBs);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach(IMatchResult rbracketResult in rbracketResults)
                                    {
                                        newBs = rbracketResult;

                                        // DataTypeSize: SqlDataTypeSize? => compound matcher: OptionCompoundMatcher
                                        // Matchers to execute: { compound }

                                        // @`compound.DataTypeSize`: SqlDataTypeSize => compound matcher: OptionCompoundMatcher: specified
                                        IEnumerable<IMatchResult> dataTypeSizeResults;
                                        if(c.DataTypeSize.HasValue && DataTypeSizePropMatcher.Specified)
                                        {
                                            // multimatch the 'specified' match     
                                            dataTypeSizeResults = DataTypeSizePropMatcher.Matcher.MultiMatchCompound(c.DataTypeSize.Value, newBs, ctxt);
                                        }
                                        else if(!c.DataTypeSize.HasValue && !DataTypeSizePropMatcher.Specified)
                                        {
                                            dataTypeSizeResults = MatchResult.SingleElementSequence(newBs);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach(IMatchResult dataTypeSizeResult in dataTypeSizeResults)
                                        {
                                            newBs = dataTypeSizeResult;
                                            // Yields once per path through all six levels. For
                                            // example, 2 TypeAlias candidates that each allow 2
                                            // DataTypeSize candidates give 4 results, provided
                                            // every other level contributes 1.
                                            yield return newBs;   
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

            }

            /// <summary>
            /// Writes six property groups joined by '&amp;' in the order the match methods use,
            /// which is "(TSqlSimpleDataType _: ((@`_.SchemaName` :…)&amp;…&amp;(@`_.DataTypeSize`
            /// :…)))". Each OptionMatcher writes its own text for its group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                        builder.Append("TSqlSimpleDataType _");
                        builder.Append(": (");
                    // SchemaName: OptionCompoundMatcher
                builder.Append("(");
                builder.Append("@`_.SchemaName` :");
                SchemaNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // Dot: OptionAtomMatcher
                builder.Append("(");
                builder.Append("@`_.Dot` :");
                DotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // Lbracket: OptionAtomMatcher
                builder.Append("(");
                builder.Append("@`_.Lbracket` :");
                LbracketPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // TypeAlias: AtomMatcher
                builder.Append("(");
                builder.Append("@`_.TypeAlias` :");
                TypeAliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // Rbracket: OptionAtomMatcher
                builder.Append("(");
                builder.Append("@`_.Rbracket` :");
                RbracketPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // DataTypeSize: OptionCompoundMatcher
                builder.Append("(");
                builder.Append("@`_.DataTypeSize` :");
                DataTypeSizePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                        builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlUserDefinedType node only through its required TypeName compound. It has
        /// the same one-property structure as the TSqlDateTimeType matcher.
        /// </summary>
        public class TSqlUserDefinedTypeMatcher : BaseTypeMatcher 
        {

            private IMatcher TypeNamePropMatcher;
            

            public TSqlUserDefinedTypeMatcher(
                IMatcher TypeNamePropMatcher)
            {
                this.TypeNamePropMatcher = TypeNamePropMatcher;
            }

            /// <summary>
            /// Returns Fail for any other node type. Otherwise it returns the combined success, or
            /// the TypeName failure exactly as the child matcher reported it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlUserDefinedType)
                {
                    var c = (Miberia.Transact.Sql.Ast.TSqlUserDefinedType)compound;
                
                    IMatchResult result = new MatchResult(true);
                    // check all property matchers
                    IMatchResult propResult;

                // TypeName: TSqlObjectName => compound matcher: CompoundMatcher
                // matchers to execute: { compound }
                    // @`compound.TypeName`: TSqlObjectName => matcher compound: CompoundMatcher
                    propResult = TypeNamePropMatcher.MatchCompound(c.TypeName);
                    // Any failure reported by the TypeName matcher is returned as the failure of
                    // the whole node.
                    if(!propResult.Success)
                        return propResult;
                    result = result.Combine(propResult);

                    return result;
                    
                }
                else {
                    return MatchResult.Fail;
                }  
            }
            
            /// <summary>
            /// Passes through every binding that the TypeName matcher produces from the incoming
            /// one. For any other node type it yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            { 
                IMatchResult newBs= currBs;

                if (compound is global::Miberia.Transact.Sql.Ast.TSqlUserDefinedType)
                {
                    var c = (Miberia.Transact.Sql.Ast.TSqlUserDefinedType)compound;

                    // TypeName: TSqlObjectName => compound matcher: CompoundMatcher
                    // Matchers to execute: { compound }

                    // @`compound.TypeName`: TSqlObjectName => matcher compound: CompoundMatcher
                    foreach(IMatchResult matchResult in TypeNamePropMatcher.MultiMatchCompound(c.TypeName, newBs, ctxt))
                    {
                        newBs = matchResult;
                        yield return newBs;                      
                    }
                }

            }

            /// <summary>
            /// Writes "(TSqlUserDefinedType _: ((@`_.TypeName` :P)))", where P is the text written
            /// by the TypeName matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                        builder.Append("TSqlUserDefinedType _");
                        builder.Append(": (");
                    // TypeName: CompoundMatcher
                builder.Append("(");
                builder.Append("@`_.TypeName` :");
                TypeNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                        builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TSqlXmlType node by checking five properties in order: optional Lbracket,
        /// required TypeAlias, optional Rbracket, optional Schema and required XmlSchemaCollection.
        /// </summary>
        public class TSqlXmlTypeMatcher : BaseTypeMatcher 
        {

            private OptionMatcher LbracketPropMatcher;
            private IMatcher TypeAliasPropMatcher;
            private OptionMatcher RbracketPropMatcher;
            private OptionMatcher SchemaPropMatcher;
            /// <summary>
            /// Applies to XmlSchemaCollection, which is a required compound and is always passed to
            /// this matcher with no presence check.
            /// </summary>
            private IMatcher XmlSchemaCollectionPropMatcher;
            

            public TSqlXmlTypeMatcher(
                OptionMatcher LbracketPropMatcher,
                IMatcher TypeAliasPropMatcher,
                OptionMatcher RbracketPropMatcher,
                OptionMatcher SchemaPropMatcher,
                IMatcher XmlSchemaCollectionPropMatcher)
            {
                this.LbracketPropMatcher = LbracketPropMatcher;
                this.TypeAliasPropMatcher = TypeAliasPropMatcher;
                this.RbracketPropMatcher = RbracketPropMatcher;
                this.SchemaPropMatcher = SchemaPropMatcher;
                this.XmlSchemaCollectionPropMatcher = XmlSchemaCollectionPropMatcher;
            }

            /// <summary>
            /// Returns Fail for any other type. Otherwise it checks each property in turn and
            /// returns the first failing result. Success is returned only if all five pass.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlXmlType)
                {
                    var c = (Miberia.Transact.Sql.Ast.TSqlXmlType)compound;
                
                    IMatchResult result = new MatchResult(true);
                    // check all property matchers
                    IMatchResult propResult;

                    if(c.Lbracket.HasValue && LbracketPropMatcher.Specified)
                    {
                        propResult = LbracketPropMatcher.Matcher.MatchAtom(c.Lbracket.Value);
                    }
                    else if(!c.Lbracket.HasValue && !LbracketPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }
                    if(!propResult.Success)
                        return propResult;
                    result = result.Combine(propResult);

                // TypeAlias: Atom => Object: AtomMatcher
                // matchers to execute: { Object }
                    // @`compound.TypeAlias`: Atom => matcher atom: AtomMatcher
                    propResult = TypeAliasPropMatcher.MatchAtom(c.TypeAlias);
                    if(!propResult.Success)
                        return propResult;
                    result = result.Combine(propResult);

                    if(c.Rbracket.HasValue && RbracketPropMatcher.Specified)
                    {
                        propResult = RbracketPropMatcher.Matcher.MatchAtom(c.Rbracket.Value);
                    }
                    else if(!c.Rbracket.HasValue && !RbracketPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }
                    if(!propResult.Success)
                        return propResult;
                    result = result.Combine(propResult);

                    // Schema is an optional atom and must agree in presence with
                    // SchemaPropMatcher.Specified, just like the bracket properties.
                    if(c.Schema.HasValue && SchemaPropMatcher.Specified)
                    {
                        propResult = SchemaPropMatcher.Matcher.MatchAtom(c.Schema.Value);
                    }
                    else if(!c.Schema.HasValue && !SchemaPropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }
                    if(!propResult.Success)
                        return propResult;
                    result = result.Combine(propResult);

                    // XmlSchemaCollection: TSqlObjectName => compound matcher: CompoundMatcher
                    // matchers to execute: { compound }
                    // @`compound.XmlSchemaCollection`: TSqlObjectName => matcher compound: CompoundMatcher
                    propResult = XmlSchemaCollectionPropMatcher.MatchCompound(c.XmlSchemaCollection);
                    // The last check. If it fails, the earlier results that have been combined so
                    // far are dropped, because the failing result is returned in their place.
                    if(!propResult.Success)
                        return propResult;
                    result = result.Combine(propResult);

                    return result;
                    
                }
                else {
                    return MatchResult.Fail;
                }  
            }
            
            /// <summary>
            /// Enumerates bindings through five nested levels in the same order as Match. Each
            /// optional property whose presence does not agree with its matcher ends the iterator
            /// before anything is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) 
            { 
                IMatchResult newBs= currBs;

                if (compound is global::Miberia.Transact.Sql.Ast.TSqlXmlType)
                {
                    var c = (Miberia.Transact.Sql.Ast.TSqlXmlType)compound;

                    // Lbracket: Atom? => Specified: OptionAtomMatcher
                    // Matchers to execute: { Specified }

                    // @`compound.Lbracket`: Atom => matcher atom: OptionAtomMatcher: specified
                    IEnumerable<IMatchResult> lbracketResults;
                    if(c.Lbracket.HasValue && LbracketPropMatcher.Specified)
                    {
                        // multimatch the 'specified' match     
                        lbracketResults = LbracketPropMatcher.Matcher.MultiMatchAtom(c.Lbracket.Value, newBs, ctxt);
                    }
                    else if(!c.Lbracket.HasValue && !LbracketPropMatcher.Specified)
                    {
                        lbracketResults = MatchResult.SingleElementSequence(newBs);
                    }
                    else
                    {
                        yield break;
                    }
                    foreach(IMatchResult lbracketResult in lbracketResults)
                    {
                        newBs = lbracketResult;

                        // TypeAlias: Atom => Object: AtomMatcher
                        // Matchers to execute: { Object }

                        // @`compound.TypeAlias`: Atom => matcher atom: AtomMatcher
                        foreach(IMatchResult typeAliasResult in TypeAliasPropMatcher.MultiMatchAtom(c.TypeAlias, newBs, ctxt))
                        {
                            newBs = typeAliasResult;

                            // Rbracket: Atom? => Specified: OptionAtomMatcher
                            // Matchers to execute: { Specified }

                            // @`compound.Rbracket`: Atom => matcher atom: OptionAtomMatcher: specified
                            IEnumerable<IMatchResult> rbracketResults;
                            if(c.Rbracket.HasValue && RbracketPropMatcher.Specified)
                            {
                                // multimatch the 'specified' match     
                                rbracketResults = RbracketPropMatcher.Matcher.MultiMatchAtom(c.Rbracket.Value, newBs, ctxt);
                            }
                            else if(!c.Rbracket.HasValue && !RbracketPropMatcher.Specified)
                            {
                                rbracketResults = MatchResult.SingleElementSequence(newBs);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach(IMatchResult rbracketResult in rbracketResults)
                            {
                                newBs = rbracketResult;

                                // Schema: Atom? => Specified: OptionAtomMatcher
                                // Matchers to execute: { Specified }

                                // @`compound.Schema`: Atom => matcher atom: OptionAtomMatcher: specified
                                IEnumerable<IMatchResult> schemaResults;
                                if(c.Schema.HasValue && SchemaPropMatcher.Specified)
                                {
                                    // multimatch the 'specified' match     
                                    schemaResults = SchemaPropMatcher.Matcher.MultiMatchAtom(c.Schema.Value, newBs, ctxt);
                                }
                                else if(!c.Schema.HasValue && !SchemaPropMatcher.Specified)
                                {
                                    schemaResults = MatchResult.SingleElementSequence(newBs);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach(IMatchResult schemaResult in schemaResults)
                                {
                                    newBs = schemaResult;

                                    // XmlSchemaCollection: TSqlObjectName => compound matcher: CompoundMatcher
                                    // Matchers to execute: { compound }

                                    // @`compound.XmlSchemaCollection`: TSqlObjectName => matcher compound: CompoundMatcher
                                    foreach(IMatchResult xmlSchemaCollectionResult in XmlSchemaCollectionPropMatcher.MultiMatchCompound(c.XmlSchemaCollection, newBs, ctxt))
                                    {
                                        newBs = xmlSchemaCollectionResult;
                                        // Only bindings that have passed all five properties are
                                        // yielded. The count is the number of complete paths
                                        // through the nested candidate sequences.
                                        yield return newBs;                      
                                    }
                                }
                            }
                        }
                    }
                }

            }

            /// <summary>
            /// Writes five '&amp;'-joined property groups in match order, beginning with
            /// "(TSqlXmlType _: ((@`_.Lbracket` :…)" and ending with "(@`_.XmlSchemaCollection`
            /// :…)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                        builder.Append("TSqlXmlType _");
                        builder.Append(": (");
                    // Lbracket: OptionAtomMatcher
                builder.Append("(");
                builder.Append("@`_.Lbracket` :");
                LbracketPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // TypeAlias: AtomMatcher
                builder.Append("(");
                builder.Append("@`_.TypeAlias` :");
                TypeAliasPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // Rbracket: OptionAtomMatcher
                builder.Append("(");
                builder.Append("@`_.Rbracket` :");
                RbracketPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // Schema: OptionAtomMatcher
                builder.Append("(");
                builder.Append("@`_.Schema` :");
                SchemaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // XmlSchemaCollection: CompoundMatcher
                builder.Append("(");
                builder.Append("@`_.XmlSchemaCollection` :");
                XmlSchemaCollectionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                        builder.Append(")");
            }
        }

        public partial class TSqlUpdateSetArgumentElementMatcher : BaseTypeMatcher 
        {

            /// <summary>
            /// Both sub-matchers apply to required compounds: Name is checked first and Argument
            /// second. The constructor sets them once.
            /// </summary>
            private IMatcher NamePropMatcher;
            private IMatcher ArgumentPropMatcher;
            

            public TSqlUpdateSetArgumentElementMatcher(
                IMatcher NamePropMatcher,
                IMatcher ArgumentPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ArgumentPropMatcher = ArgumentPropMatcher;
            }

            /// <summary>
            /// Returns Fail for any other node type. Otherwise it checks Name and then Argument,
            /// and returns the first failure or the combined success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is global::Miberia.Transact.Sql.Ast.TSqlUpdateSetArgumentElement)
                {
                    var c = (Miberia.Transact.Sql.Ast.TSqlUpdateSetArgumentElement)compound;
                
                    IMatchResult result = new MatchResult(true);
                    // check all property matchers
                    IMatchResult propResult;

                    // Name: TSqlColumnReferenceExpression => compound matcher: CompoundMatcher
                    // matchers to execute: { compound }
                    // @`compound.Name`: TSqlColumnReferenceExpression => matcher compound: CompoundMatcher
                    propResult = NamePropMatcher.MatchCompound(c.Name);
                    // If the Name check fails, Argument is never checked.
                    if(!propResult.Success)
                        return propResult;
                    result = result.Combine(propResult);

                    // Argument: TSqlExpression => compound matcher: CompoundMatcher
                    // matchers to execute: { compound }
                    // @`compound.Argument`: TSqlExpression => matcher compound: CompoundMatcher
                    propResult = ArgumentPropMatcher.MatchCompound(c.Argument);
                    // Reached only after Name has passed. A failure here discards the Name result
                    // that was already combined.
                    if(!propResult.Success)
                        return propResult;
                    result = result.Combine(propResult);

                    // Both properties have matched, and the result is the initial success combined
                    // with the Name and Argument results in that order.
                    return result;
                    
                }
                else {
                    return MatchResult.Fail;
                }  
            }
            
        }
    }
}
