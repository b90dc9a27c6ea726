/*
 * Defines pattern matchers for a set of DB2 SQL syntax-tree node types, one nested matcher class
 * per node type, each holding a sub-matcher for every property it checks. Each matcher works in
 * three ways. Match tests a node once, stops at the first property that fails and otherwise folds
 * all property results into one. MultiMatchCompound lazily lists every backtracking state by
 * nesting the property sub-matchers' enumerations in a fixed property order, passing each state on
 * to the next property. GenerateMatchinePattern writes a text pattern naming the node type and its
 * properties, joined by '&'.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class Db2DelimiterOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A node that is not a Db2DelimiterOption gets MatchResult.Fail. Otherwise the result
            /// starts as a plain success and is combined with the Name sub-matcher's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2DelimiterOption)
                {
                    Db2DelimiterOption c_ = (Db2DelimiterOption)compound;
                    var success = new MatchResult(true);
                    // If the property fails, its own failing result is returned as is rather than
                    // a generic Fail, so the caller sees the sub-matcher's outcome; on success it
                    // is merged into the running result with Combine.
                    var currRes = NamePropMatcher.MatchCompound(c_.Name); if (!currRes.Success) return currRes; else success = success.Combine(currRes);
                    
                    return success;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// Unlike Match, a node of the wrong type yields an empty sequence rather than a Fail
            /// result. Each state the Name sub-matcher produces from the incoming state is passed
            /// straight on, one per iteration, only as the caller enumerates.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult backtrackstate = currBs;
                if (compound is Db2DelimiterOption)
                {
                    Db2DelimiterOption c_ = (Db2DelimiterOption)compound;
                    foreach( var _resState in NamePropMatcher.MultiMatchCompound(c_.Name, backtrackstate, ctxt))
                    {
                        // With a single property, every yielded state is exactly the one Name
                        // produced; the reassignment keeps the same shape as the multi-property
                        // matchers, where the latest state feeds the next property.
                        backtrackstate = _resState;
                        yield return backtrackstate;
                    }
                }
            }
            
            /// <summary>
            /// For a Name sub-pattern P this writes "(Db2DelimiterOption _: ((@`_.Name` :P)))": a
            /// type header, then the property clause labelled by its path on the bound node "_".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2DelimiterOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :"); NamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2ElementOf nodes by checking their single ArrayTypeName property, which is
        /// treated as a compound node.
        /// </summary>
        public class Db2ElementOfMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Receives the value in the constructor and is the only check applied beyond the type
            /// test.
            /// </summary>
            private IMatcher ArrayTypeNamePropMatcher;
            
            public Db2ElementOfMatcher(IMatcher ArrayTypeNamePropMatcher)
            {
                this.ArrayTypeNamePropMatcher = ArrayTypeNamePropMatcher;
            }
            
            /// <summary>
            /// Type test first. ArrayTypeName is then checked with MatchCompound, and a failing
            /// sub-result ends the match at once.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2ElementOf)
                {
                    Db2ElementOf c_ = (Db2ElementOf)compound;
                    var success = new MatchResult(true);
                    var currRes = ArrayTypeNamePropMatcher.MatchCompound(c_.ArrayTypeName); if (!currRes.Success) return currRes; else success = success.Combine(currRes);
                    
                    return success;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// Produces one state for each state the ArrayTypeName sub-matcher yields from currBs,
            /// and nothing if the node is another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult backtrackstate = currBs;
                if (compound is Db2ElementOf)
                {
                    Db2ElementOf c_ = (Db2ElementOf)compound;
                    foreach( var _resState in ArrayTypeNamePropMatcher.MultiMatchCompound(c_.ArrayTypeName, backtrackstate, ctxt))
                    {
                        backtrackstate = _resState;
                        yield return backtrackstate;
                    }
                }
            }
            
            /// <summary>
            /// Writes the same header-plus-one-clause shape as the other single-property matchers,
            /// with the clause label "@`_.ArrayTypeName` :".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ElementOf _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ArrayTypeName` :"); ArrayTypeNamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2ElseIgnore nodes. Since no property is checked, passing the type test is the
        /// whole match.
        /// </summary>
        public class Db2ElseIgnoreMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Takes no sub-matchers because the node has no property to test.
            /// </summary>
            public Db2ElseIgnoreMatcher()
            {
            }
            
            /// <summary>
            /// Any Db2ElseIgnore yields a fresh success and any other node yields Fail; no property
            /// is inspected.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2ElseIgnore)
                {
                    Db2ElseIgnore c_ = (Db2ElseIgnore)compound;
                    var success = new MatchResult(true);
                    
                    return success;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// Yields the incoming state exactly once, unchanged, so an enclosing nested
            /// enumeration continues with the same backtracking state; a node of another type
            /// yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult backtrackstate = currBs;
                if (compound is Db2ElseIgnore)
                {
                    Db2ElseIgnore c_ = (Db2ElseIgnore)compound;
                    yield return backtrackstate;
                }
            }
            
            /// <summary>
            /// With no property clauses the pattern is just "(Db2ElseIgnore _)", without the ":
            /// (...)" part the other matchers add.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ElseIgnore _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2EncodingOption nodes by their Value property, which is handled as an atom
        /// rather than a compound node.
        /// </summary>
        public class Db2EncodingOptionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Must accept atom values, because it is called through MatchAtom and MultiMatchAtom.
            /// </summary>
            private IMatcher ValuePropMatcher;
            
            public Db2EncodingOptionMatcher(IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }
            
            /// <summary>
            /// The atom form MatchAtom is used for Value. Calling the compound form here would
            /// apply the wrong kind of check to this property.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2EncodingOption)
                {
                    Db2EncodingOption c_ = (Db2EncodingOption)compound;
                    var success = new MatchResult(true);
                    var currRes = ValuePropMatcher.MatchAtom(c_.Value); if (!currRes.Success) return currRes; else success = success.Combine(currRes);
                    
                    return success;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// Iterates MultiMatchAtom over Value, giving one output state per atom match from the
            /// incoming state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult backtrackstate = currBs;
                if (compound is Db2EncodingOption)
                {
                    Db2EncodingOption c_ = (Db2EncodingOption)compound;
                    foreach( var _resState in ValuePropMatcher.MultiMatchAtom(c_.Value, backtrackstate, ctxt))
                    {
                        backtrackstate = _resState;
                        yield return backtrackstate;
                    }
                }
            }
            
            /// <summary>
            /// Writes "(Db2EncodingOption _: ((@`_.Value` :P)))" where P is the Value sub-matcher's
            /// own pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2EncodingOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :"); ValuePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2ExecuteBodyForClause nodes by a Value property. Unlike Db2EncodingOption's
        /// Value, this one is a compound node.
        /// </summary>
        public class Db2ExecuteBodyForClauseMatcher : BaseTypeMatcher
        {
            private IMatcher ValuePropMatcher;
            
            public Db2ExecuteBodyForClauseMatcher(IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }
            
            /// <summary>
            /// A wrong type gives Fail. Otherwise the result is the success combined with the Value
            /// sub-matcher's compound match, or that sub-matcher's failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2ExecuteBodyForClause)
                {
                    Db2ExecuteBodyForClause c_ = (Db2ExecuteBodyForClause)compound;
                    var success = new MatchResult(true);
                    var currRes = ValuePropMatcher.MatchCompound(c_.Value); if (!currRes.Success) return currRes; else success = success.Combine(currRes);
                    
                    return success;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// Enumerates compound matches of Value starting from currBs and yields each resulting
            /// state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult backtrackstate = currBs;
                if (compound is Db2ExecuteBodyForClause)
                {
                    Db2ExecuteBodyForClause c_ = (Db2ExecuteBodyForClause)compound;
                    foreach( var _resState in ValuePropMatcher.MultiMatchCompound(c_.Value, backtrackstate, ctxt))
                    {
                        backtrackstate = _resState;
                        yield return backtrackstate;
                    }
                }
            }
            
            /// <summary>
            /// Produces a single "@`_.Value` :" clause inside the Db2ExecuteBodyForClause header.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ExecuteBodyForClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :"); ValuePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2ExternalTableReference nodes across five properties in a fixed order:
        /// FileName, CorrelationName, ColumndDefinitionOrLikeClause, ImportingOptions, Options.
        /// Match and MultiMatchCompound use the same order.
        /// </summary>
        public class Db2ExternalTableReferenceMatcher : BaseTypeMatcher
        {
            private IMatcher FileNamePropMatcher;
            /// <summary>
            /// An OptionMatcher for a property that may be absent. Specified tells whether the
            /// pattern expects a correlation name, and Matcher checks its value when both sides
            /// have one.
            /// </summary>
            private OptionMatcher CorrelationNamePropMatcher;
            private IMatcher ColumndDefinitionOrLikeClausePropMatcher;
            /// <summary>
            /// Sequence matchers check a whole list of child nodes rather than a single node; both
            /// list properties are matched from index 0.
            /// </summary>
            private ISeqMatcher<Db2ImportingOption> ImportingOptionsPropMatcher;
            private ISeqMatcher<Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher;
            
            public Db2ExternalTableReferenceMatcher(IMatcher FileNamePropMatcher, OptionMatcher CorrelationNamePropMatcher, IMatcher ColumndDefinitionOrLikeClausePropMatcher, ISeqMatcher<Db2ImportingOption> ImportingOptionsPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.FileNamePropMatcher = FileNamePropMatcher;
                this.CorrelationNamePropMatcher = CorrelationNamePropMatcher;
                this.ColumndDefinitionOrLikeClausePropMatcher = ColumndDefinitionOrLikeClausePropMatcher;
                this.ImportingOptionsPropMatcher = ImportingOptionsPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            
            /// <summary>
            /// Checks the five properties in order and returns at the first failure, so later
            /// properties are not examined once an earlier one fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2ExternalTableReference)
                {
                    Db2ExternalTableReference c_ = (Db2ExternalTableReference)compound;
                    var success = new MatchResult(true);
                    var currRes = FileNamePropMatcher.MatchCompound(c_.FileName); if (!currRes.Success) return currRes; else success = success.Combine(currRes);
                    // The optional CorrelationName has three cases. If both the node value and the
                    // pattern are present, the value is matched. If both are absent, the result is
                    // a plain success. If only one side is present, the result is Fail.
                    if (c_.CorrelationName.HasValue && CorrelationNamePropMatcher.Specified)
                    {
                        currRes = CorrelationNamePropMatcher.Matcher.MatchCompound(c_.CorrelationName.Value);
                    }
                    else if (!c_.CorrelationName.HasValue && !CorrelationNamePropMatcher.Specified)
                    {
                        // The node has no correlation name and the pattern asks for none, so the
                        // property counts as matched without calling a sub-matcher.
                        currRes = new MatchResult(true);
                    }
                    else
                    {
                        // The presence of the correlation name differs between node and pattern,
                        // for example a node with one against a pattern that leaves it
                        // unspecified, so the whole match fails.
                        currRes = MatchResult.Fail;
                    }
                    
                    // All three CorrelationName cases share this one success check, which folds
                    // the result or returns the failure.
                    if (!currRes.Success) return currRes; else success = success.Combine(currRes);
                    currRes = ColumndDefinitionOrLikeClausePropMatcher.MatchCompound(c_.ColumndDefinitionOrLikeClause); if (!currRes.Success) return currRes; else success = success.Combine(currRes);
                    // Passing 0 makes the sequence matcher start at the first element of
                    // ImportingOptions; the same start index is used for Options on the next line.
                    currRes = ImportingOptionsPropMatcher.Match(0, c_.ImportingOptions); if (!currRes.Success) return currRes; else success = success.Combine(currRes);
                    currRes = OptionsPropMatcher.Match(0, c_.Options); if (!currRes.Success) return currRes; else success = success.Combine(currRes);
                    
                    return success;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// Nests five enumerations. Each state from an outer property is the starting state for
            /// the next, and only states that pass all five are yielded. For example, if FileName
            /// gives 2 states, CorrelationName 1, ColumndDefinitionOrLikeClause 1, and
            /// ImportingOptions and Options 1 each, the method yields 2 states.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult backtrackstate = currBs;
                if (compound is Db2ExternalTableReference)
                {
                    Db2ExternalTableReference c_ = (Db2ExternalTableReference)compound;
                    foreach( var _resState in FileNamePropMatcher.MultiMatchCompound(c_.FileName, backtrackstate, ctxt))
                    {
                        backtrackstate = _resState;
                        // Holds the CorrelationName enumeration chosen by the three-way presence
                        // test, so that one loop below serves all the cases that can continue.
                        IEnumerable<IMatchResult> currMatchIterator;
                        if (c_.CorrelationName.HasValue && CorrelationNamePropMatcher.Specified)
                        {
                            // Both sides have a correlation name, so its value is enumerated
                            // against the pattern, starting from the state FileName just produced.
                            currMatchIterator = CorrelationNamePropMatcher.Matcher.MultiMatchCompound(c_.CorrelationName.Value, backtrackstate, ctxt);
                        }
                        else if (!c_.CorrelationName.HasValue && !CorrelationNamePropMatcher.Specified)
                        {
                            // When both sides lack a correlation name, the single unchanged state
                            // is wrapped as a one-item sequence. The following loops then run
                            // exactly once with it, the same as a successful match that adds
                            // nothing.
                            currMatchIterator = MatchResult.SingleElementSequence(backtrackstate);
                        }
                        else
                        {
                            // The presence test depends only on the node and the pattern, not on
                            // the FileName state. If it fails for one FileName state it would fail
                            // for all of them, so ending the whole enumeration gives up no result.
                            yield break;
                        }
                        
                        // Each state from the CorrelationName step feeds the three remaining
                        // properties in turn.
                        foreach( var _resState17458 in currMatchIterator)
                        {
                            backtrackstate = _resState17458;
                            foreach( var _resState19826 in ColumndDefinitionOrLikeClausePropMatcher.MultiMatchCompound(c_.ColumndDefinitionOrLikeClause, backtrackstate, ctxt))
                            {
                                backtrackstate = _resState19826;
                                foreach( var _resState47712 in ImportingOptionsPropMatcher.MultiMatch(0, c_.ImportingOptions, backtrackstate, ctxt))
                                {
                                    backtrackstate = _resState47712;
                                    // The innermost level. Only here has a state passed every
                                    // property, so only here are states yielded to the caller.
                                    foreach( var _resState29225 in OptionsPropMatcher.MultiMatch(0, c_.Options, backtrackstate, ctxt))
                                    {
                                        backtrackstate = _resState29225;
                                        yield return backtrackstate;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes the five property clauses inside the Db2ExternalTableReference header,
            /// separated by '&amp;', in the same order the matching methods use. The
            /// CorrelationName clause is written by the OptionMatcher itself.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ExternalTableReference _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FileName` :"); FileNamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CorrelationName` :"); CorrelationNamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ColumndDefinitionOrLikeClause` :"); ColumndDefinitionOrLikeClausePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ImportingOptions` :"); ImportingOptionsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :"); OptionsPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2FileNameOption nodes by their Name property, treated as a compound node.
        /// </summary>
        public class Db2FileNameOptionMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            
            public Db2FileNameOptionMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }
            
            /// <summary>
            /// Returns Fail for other node types. Otherwise the result is the Name sub-matcher's
            /// compound result folded into a success, or that sub-matcher's failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2FileNameOption)
                {
                    Db2FileNameOption c_ = (Db2FileNameOption)compound;
                    var success = new MatchResult(true);
                    var currRes = NamePropMatcher.MatchCompound(c_.Name); if (!currRes.Success) return currRes; else success = success.Combine(currRes);
                    
                    return success;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// Yields every state the Name sub-matcher reaches from currBs; the sequence is empty
            /// for other node types.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult backtrackstate = currBs;
                if (compound is Db2FileNameOption)
                {
                    Db2FileNameOption c_ = (Db2FileNameOption)compound;
                    foreach( var _resState in NamePropMatcher.MultiMatchCompound(c_.Name, backtrackstate, ctxt))
                    {
                        backtrackstate = _resState;
                        yield return backtrackstate;
                    }
                }
            }
            
            /// <summary>
            /// Emits "(Db2FileNameOption _: ((@`_.Name` :P)))" for the Name sub-pattern P.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2FileNameOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :"); NamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2FillRecordOption nodes by their Mode property, which is handled as an atom.
        /// </summary>
        public class Db2FillRecordOptionMatcher : BaseTypeMatcher
        {
            private IMatcher ModePropMatcher;
            
            public Db2FillRecordOptionMatcher(IMatcher ModePropMatcher)
            {
                this.ModePropMatcher = ModePropMatcher;
            }
            
            /// <summary>
            /// Mode goes through MatchAtom. A failure is returned directly, and success is merged
            /// into the starting success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2FillRecordOption)
                {
                    Db2FillRecordOption c_ = (Db2FillRecordOption)compound;
                    var success = new MatchResult(true);
                    var currRes = ModePropMatcher.MatchAtom(c_.Mode); if (!currRes.Success) return currRes; else success = success.Combine(currRes);
                    
                    return success;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// Enumerates the atom matches of Mode from the incoming state and yields each one.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult backtrackstate = currBs;
                if (compound is Db2FillRecordOption)
                {
                    Db2FillRecordOption c_ = (Db2FillRecordOption)compound;
                    foreach( var _resState in ModePropMatcher.MultiMatchAtom(c_.Mode, backtrackstate, ctxt))
                    {
                        backtrackstate = _resState;
                        yield return backtrackstate;
                    }
                }
            }
            
            /// <summary>
            /// Emits a single "@`_.Mode` :" clause under the Db2FillRecordOption header.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2FillRecordOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Mode` :"); ModePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2FormatFileFormatOption nodes by two atom properties, Keyword then Mode.
        /// </summary>
        public class Db2FormatFileFormatOptionMatcher : BaseTypeMatcher
        {
            private IMatcher KeywordPropMatcher;
            private IMatcher ModePropMatcher;
            
            public Db2FormatFileFormatOptionMatcher(IMatcher KeywordPropMatcher, IMatcher ModePropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
                this.ModePropMatcher = ModePropMatcher;
            }
            
            /// <summary>
            /// Keyword is checked before Mode. A Keyword failure returns without ever testing Mode.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2FormatFileFormatOption)
                {
                    Db2FormatFileFormatOption c_ = (Db2FormatFileFormatOption)compound;
                    var success = new MatchResult(true);
                    var currRes = KeywordPropMatcher.MatchAtom(c_.Keyword); if (!currRes.Success) return currRes; else success = success.Combine(currRes);
                    currRes = ModePropMatcher.MatchAtom(c_.Mode); if (!currRes.Success) return currRes; else success = success.Combine(currRes);
                    
                    return success;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// Every Keyword state is tried with every Mode state reached from it. If Keyword
            /// yields 2 states and Mode yields 3 for each, 6 states come out, and all 3 Mode states
            /// for the first Keyword state come before any for the second.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult backtrackstate = currBs;
                if (compound is Db2FormatFileFormatOption)
                {
                    Db2FormatFileFormatOption c_ = (Db2FormatFileFormatOption)compound;
                    foreach( var _resState in KeywordPropMatcher.MultiMatchAtom(c_.Keyword, backtrackstate, ctxt))
                    {
                        backtrackstate = _resState;
                        foreach( var _resState48013 in ModePropMatcher.MultiMatchAtom(c_.Mode, backtrackstate, ctxt))
                        {
                            backtrackstate = _resState48013;
                            yield return backtrackstate;
                        }
                    }
                }
            }
            
            /// <summary>
            /// The two clauses are joined by '&amp;' in the same Keyword-then-Mode order as the
            /// matching methods.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2FormatFileFormatOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :"); KeywordPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Mode` :"); ModePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches Db2ForPeriodClause nodes by three properties: SystemTime as an atom, then Value1
        /// and Value2 as compound nodes.
        /// </summary>
        public class Db2ForPeriodClauseMatcher : BaseTypeMatcher
        {
            private IMatcher SystemTimePropMatcher;
            private IMatcher Value1PropMatcher;
            private IMatcher Value2PropMatcher;
            
            public Db2ForPeriodClauseMatcher(IMatcher SystemTimePropMatcher, IMatcher Value1PropMatcher, IMatcher Value2PropMatcher)
            {
                this.SystemTimePropMatcher = SystemTimePropMatcher;
                this.Value1PropMatcher = Value1PropMatcher;
                this.Value2PropMatcher = Value2PropMatcher;
            }
            
            /// <summary>
            /// Each step uses the atom or compound form to suit its property, and processing stops
            /// at the first failing property in the order SystemTime, Value1, Value2.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2ForPeriodClause)
                {
                    Db2ForPeriodClause c_ = (Db2ForPeriodClause)compound;
                    var success = new MatchResult(true);
                    var currRes = SystemTimePropMatcher.MatchAtom(c_.SystemTime); if (!currRes.Success) return currRes; else success = success.Combine(currRes);
                    currRes = Value1PropMatcher.MatchCompound(c_.Value1); if (!currRes.Success) return currRes; else success = success.Combine(currRes);
                    currRes = Value2PropMatcher.MatchCompound(c_.Value2); if (!currRes.Success) return currRes; else success = success.Combine(currRes);
                    
                    return success;
                }
                else return MatchResult.Fail;
            }

            /// <summary>
            /// Nests three enumerations. Value2 is matched starting from each Value1 state, which
            /// in turn starts from each SystemTime state, so the number of results is the total of
            /// all such combinations.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult backtrackstate = currBs;
                if (compound is Db2ForPeriodClause)
                {
                    Db2ForPeriodClause c_ = (Db2ForPeriodClause)compound;
                    foreach( var _resState in SystemTimePropMatcher.MultiMatchAtom(c_.SystemTime, backtrackstate, ctxt))
                    {
                        backtrackstate = _resState;
                        foreach( var _resState30552 in Value1PropMatcher.MultiMatchCompound(c_.Value1, backtrackstate, ctxt))
                        {
                            backtrackstate = _resState30552;
                            foreach( var _resState90903 in Value2PropMatcher.MultiMatchCompound(c_.Value2, backtrackstate, ctxt))
                            {
                                backtrackstate = _resState90903;
                                yield return backtrackstate;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes the three clauses joined by '&amp;', in the same order the matching methods
            /// check them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2ForPeriodClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SystemTime` :"); SystemTimePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value1` :"); Value1PropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value2` :"); Value2PropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class Db2FunctionalDependencyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Choice matchers, held one for each of the two values of the functional dependency.
            /// </summary>
            private ChoiceMatcher FirstValuePropMatcher;
            private ChoiceMatcher SecondValuePropMatcher;
            
            /// <summary>
            /// Stores the two choice matchers that the matcher uses for FirstValue and SecondValue.
            /// </summary>
            public Db2FunctionalDependencyMatcher(ChoiceMatcher FirstValuePropMatcher, ChoiceMatcher SecondValuePropMatcher)
            {
                this.FirstValuePropMatcher = FirstValuePropMatcher;
                this.SecondValuePropMatcher = SecondValuePropMatcher;
            }
        }
    }
}
