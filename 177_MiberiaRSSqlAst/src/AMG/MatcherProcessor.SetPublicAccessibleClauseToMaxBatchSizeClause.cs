/*
 * Matches syntax-tree nodes for several RS clause and statement types against per-property
 * sub-matchers. Each matcher is nested in MatcherProcessor. Each matcher first tests the node's
 * runtime type, then visits that type's properties in a fixed order. Match tests the properties
 * one at a time and stops at the first failure. MultiMatchCompound passes a binding result down
 * through nested enumerations and yields every combination that survives. GenerateMatchinePattern
 * writes a text pattern with one group per property. Optional properties all follow the same rule:
 * a present value needs a specified OptionMatcher, an absent value needs an unspecified one, and
 * any other pairing fails.
 */
#pragma warning disable  
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Atom = Zenletia.Common.AST.Atom;
using Miberia.AnsiSql.AST;
namespace Miberia.RS.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        /// <summary>
        /// RSSetPublicAccessibleClauseMatcher Match RSSetPublicAccessibleClause
        /// </summary>
        public partial class RSSetPublicAccessibleClauseMatcher : BaseTypeMatcher {
            /// <summary>
            /// Match
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // The combined result is returned only when every property matches; otherwise the
                // first failing partial result is returned as is.
                IMatchResult result;
                // The `is` test is also true for types derived from RSSetPublicAccessibleClause,
                // so such nodes are matched property by property here as well.
                if (compound is RSSetPublicAccessibleClause) {
                    IMatchResult partialResult;
                    RSSetPublicAccessibleClause c = (RSSetPublicAccessibleClause)compound;
                    //RSSetPublicAccessibleClause
                    result = new MatchResult(true);
                    //RSSetPublicAccessibleClause.Set: BoolLiteral
                    if (c.Set.HasValue && SetPropMatcher.Specified) {
                        // Set is present and the pattern constrains it, so the BoolLiteral value
                        // goes to the atom matcher and the outcome depends entirely on that
                        // matcher.
                        partialResult = SetPropMatcher.Matcher.MatchAtom(c.Set.Value);
                    }
                    else if (!c.Set.HasValue && !SetPropMatcher.Specified) {
                        // Set is absent and the pattern leaves it unspecified, so the property
                        // counts as matched through a new successful result.
                        partialResult = new MatchResult(true);
                    }
                    else {
                        // Exactly one side is present, for example the clause has Set but the
                        // pattern left Set unspecified, or the reverse. This fails without
                        // consulting any sub-matcher.
                        partialResult = MatchResult.Fail;
                    }
                    // The failing partial result is returned directly, so Equals and IsAccesible
                    // are never examined once Set fails.
                    if (!partialResult.Success) {
                        return partialResult;
                    }
                    // Properties are combined in the order Set, Equals, IsAccesible, which is also
                    // the order GenerateMatchinePattern writes their groups.
                    result = result.Combine(partialResult);
                    //RSSetPublicAccessibleClause.Equals: BoolLiteral
                    if (c.Equals.HasValue && EqualsPropMatcher.Specified) {
                        // Equals follows the same three-way rule as Set: present and specified
                        // goes to the atom matcher.
                        partialResult = EqualsPropMatcher.Matcher.MatchAtom(c.Equals.Value);
                    }
                    else if (!c.Equals.HasValue && !EqualsPropMatcher.Specified) {
                        // Absent and unspecified counts as a match.
                        partialResult = new MatchResult(true);
                    }
                    else {
                        // A presence mismatch in either direction fails.
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success) {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    //RSSetPublicAccessibleClause.IsAccesible: BoolLiteral
                    partialResult = IsAccesiblePropMatcher.MatchCompound(c.IsAccesible);
                    if (!partialResult.Success) {
                        return partialResult;
                    }
                    // Reaching this point means all three properties matched, and result holds
                    // their combination on top of the initial success.
                    result = result.Combine(partialResult);
                }
                else {
                    // A node of an unrelated type fails at once, before any sub-matcher runs.
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// MultiMatchCompound match compound producing multiple results
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // bs carries the binding result down the nesting. Each level reassigns it before
                // calling the next property's matcher, so deeper properties extend the bindings
                // chosen at shallower levels.
                var bs = currBs;
                // For a node of another type the iterator simply yields nothing. Match, by
                // contrast, returns an explicit failure.
                if (compound is RSSetPublicAccessibleClause) {
                    RSSetPublicAccessibleClause c = (RSSetPublicAccessibleClause)compound;
                    //RSSetPublicAccessibleClause
                    //RSSetPublicAccessibleClause.Set: BoolLiteral
                    IEnumerable<IMatchResult> matchResults;
                    if (c.Set.HasValue && SetPropMatcher.Specified) {
                        // The atom matcher may yield zero, one or several binding results for Set,
                        // and each one starts a separate branch below.
                        matchResults = SetPropMatcher.Matcher.MultiMatchAtom(c.Set.Value, bs, ctxt);
                    }
                    else if (!c.Set.HasValue && !SetPropMatcher.Specified) {
                        // With Set absent on both sides, the sequence holds only the incoming bs.
                        // The loop therefore runs once and passes the bindings through unchanged.
                        matchResults = MatchResult.SingleElementSequence(bs);
                    }
                    else {
                        // A presence mismatch ends the enumeration with no results at all.
                        yield break;
                    }
                    foreach (var r1 in matchResults) {
                        // Resetting bs from r1 makes each branch start from its own Set bindings
                        // rather than from whatever a previous branch left behind.
                        bs = r1;
                        //RSSetPublicAccessibleClause.Equals: BoolLiteral
                        IEnumerable<IMatchResult> matchResults2;
                        if (c.Equals.HasValue && EqualsPropMatcher.Specified) {
                            // Equals is matched against the bindings of the current Set branch.
                            matchResults2 = EqualsPropMatcher.Matcher.MultiMatchAtom(c.Equals.Value, bs, ctxt);
                        }
                        else if (!c.Equals.HasValue && !EqualsPropMatcher.Specified) {
                            matchResults2 = MatchResult.SingleElementSequence(bs);
                        }
                        else {
                            // This test depends only on the clause and the matcher, not on r1. So
                            // whenever the loop body runs, this break is reached on the first
                            // pass, before anything is yielded, and the sequence ends empty.
                            break;
                        }
                        foreach (var r2 in matchResults2) {
                            // bs now holds the bindings after both Set and Equals for this branch.
                            bs = r2;
                            //RSSetPublicAccessibleClause.IsAccesible: BoolLiteral
                            foreach (var r3 in IsAccesiblePropMatcher.MultiMatchCompound(c.IsAccesible, bs, ctxt)) {
                                bs = r3;
                                // Results are produced lazily, so a caller that stops after the
                                // first one never computes the remaining branches.
                                yield return bs;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// GenerateMatchinePattern generates the matching pattern string for this matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // With sub-patterns S, E and I, this writes `(RSSetPublicAccessibleClause _:
                // ((@`_.Set` :S)&(@`_.Equals` :E)&(@`_.IsAccesible` :I)))`, one parenthesized
                // group per property joined by &.
                builder.Append("(");
                builder.Append("RSSetPublicAccessibleClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                // The sub-matcher appends its own pattern into the same builder, so its text lands
                // between this label and the closing parenthesis.
                SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Equals` :");
                EqualsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsAccesible` :");
                IsAccesiblePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The first closer ends the group opened by ": (" and the second ends the outer
                // "(" written first.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// RSCreateExternalFunctionMatcher Match RSCreateExternalFunction
        /// </summary>
        public class RSCreateExternalFunctionMatcher : BaseTypeMatcher {
            /// <summary>
            /// Required properties use a plain IMatcher. Optional ones use an OptionMatcher, whose
            /// Specified flag must agree with whether the node has the property. The Specs list
            /// uses a sequence matcher typed to ISqlRoutineCharacteristic.
            /// </summary>
            private IMatcher FunctionStartPropMatcher;
            private IMatcher SchemaQualifiedRoutineNamePropMatcher;
            private OptionMatcher ParameterListPropMatcher;
            private OptionMatcher ReturnsClausePropMatcher;
            /// <summary>
            /// Specs is matched as a sequence, through Match and MultiMatch with a start position,
            /// rather than element by element here.
            /// </summary>
            private ISeqMatcher<ISqlRoutineCharacteristic> SpecsPropMatcher;
            private OptionMatcher DispathClausePropMatcher;
            private OptionMatcher BodyPropMatcher;
            /// <summary>
            /// Constructor for RSCreateExternalFunctionMatcher
            /// </summary>
            public RSCreateExternalFunctionMatcher(IMatcher FunctionStartPropMatcher, IMatcher SchemaQualifiedRoutineNamePropMatcher, OptionMatcher ParameterListPropMatcher, OptionMatcher ReturnsClausePropMatcher, ISeqMatcher<ISqlRoutineCharacteristic> SpecsPropMatcher, OptionMatcher DispathClausePropMatcher, OptionMatcher BodyPropMatcher)
             : base() {
                // The constructor only stores the arguments. A null matcher is not rejected here
                // and would throw a NullReferenceException only when a match method or the pattern
                // generator first reaches that property.
                this.FunctionStartPropMatcher = FunctionStartPropMatcher;
                this.SchemaQualifiedRoutineNamePropMatcher = SchemaQualifiedRoutineNamePropMatcher;
                this.ParameterListPropMatcher = ParameterListPropMatcher;
                this.ReturnsClausePropMatcher = ReturnsClausePropMatcher;
                this.SpecsPropMatcher = SpecsPropMatcher;
                this.DispathClausePropMatcher = DispathClausePropMatcher;
                this.BodyPropMatcher = BodyPropMatcher;
            }
            /// <summary>
            /// Match
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // The seven properties are checked in a fixed order: FunctionStart,
                // SchemaQualifiedRoutineName, ParameterList, ReturnsClause, Specs, DispathClause,
                // Body. The first failure ends the match.
                IMatchResult result;
                if (compound is RSCreateExternalFunction) {
                    IMatchResult partialResult;
                    RSCreateExternalFunction c = (RSCreateExternalFunction)compound;
                    //RSCreateExternalFunction
                    result = new MatchResult(true);
                    //RSCreateExternalFunction.FunctionStart: RSCreateExternalFunctionStart
                    partialResult = FunctionStartPropMatcher.MatchCompound(c.FunctionStart);
                    // FunctionStart is required and goes straight to its compound matcher. A
                    // failure here skips all six later properties.
                    if (!partialResult.Success) {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    //RSCreateExternalFunction.SchemaQualifiedRoutineName: Identifier
                    partialResult = SchemaQualifiedRoutineNamePropMatcher.MatchCompound(c.SchemaQualifiedRoutineName);
                    // SchemaQualifiedRoutineName is also required and has no presence check.
                    if (!partialResult.Success) {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    //RSCreateExternalFunction.ParameterList: SqlParameterList
                    if (c.ParameterList.HasValue && ParameterListPropMatcher.Specified) {
                        // ParameterList is present and the pattern specifies it, so the
                        // SqlParameterList compound is matched by the wrapped matcher.
                        partialResult = ParameterListPropMatcher.Matcher.MatchCompound(c.ParameterList.Value);
                    }
                    else if (!c.ParameterList.HasValue && !ParameterListPropMatcher.Specified) {
                        // No parameter list on either side counts as a match.
                        partialResult = new MatchResult(true);
                    }
                    else {
                        // A parameter list on only one side fails without calling any matcher.
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success) {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    //RSCreateExternalFunction.ReturnsClause: SqlReturnsClause
                    if (c.ReturnsClause.HasValue && ReturnsClausePropMatcher.Specified) {
                        // ReturnsClause uses the same optional rule as ParameterList.
                        partialResult = ReturnsClausePropMatcher.Matcher.MatchCompound(c.ReturnsClause.Value);
                    }
                    else if (!c.ReturnsClause.HasValue && !ReturnsClausePropMatcher.Specified) {
                        partialResult = new MatchResult(true);
                    }
                    else {
                        // A ReturnsClause mismatch fails here, before Specs is looked at.
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success) {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    //RSCreateExternalFunction.Specs: SqlRoutineCharacteristic
                    partialResult = SpecsPropMatcher.Match(0, c.Specs);
                    // Specs was matched by the sequence matcher from start position 0; a failing
                    // result is returned as is.
                    if (!partialResult.Success) {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    //RSCreateExternalFunction.DispathClause: SqlDispatchClause
                    if (c.DispathClause.HasValue && DispathClausePropMatcher.Specified) {
                        // DispathClause follows the same optional rule, matching the
                        // SqlDispatchClause value only when both sides are present.
                        partialResult = DispathClausePropMatcher.Matcher.MatchCompound(c.DispathClause.Value);
                    }
                    else if (!c.DispathClause.HasValue && !DispathClausePropMatcher.Specified) {
                        partialResult = new MatchResult(true);
                    }
                    else {
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success) {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    //RSCreateExternalFunction.Body: SqlRoutineBody
                    if (c.Body.HasValue && BodyPropMatcher.Specified) {
                        // Body is the last property; its optional value is checked the same way.
                        partialResult = BodyPropMatcher.Matcher.MatchCompound(c.Body.Value);
                    }
                    else if (!c.Body.HasValue && !BodyPropMatcher.Specified) {
                        partialResult = new MatchResult(true);
                    }
                    else {
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success) {
                        return partialResult;
                    }
                    // Reaching this point means all seven properties matched, and result holds
                    // their combination in declaration order.
                    result = result.Combine(partialResult);
                }
                else {
                    // Nodes that are not RSCreateExternalFunction fail at once.
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// MultiMatchCompound match compound producing multiple results
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // bs is passed down seven nested levels, one per property in Match's order. Each
                // loop variable resets it, so every branch extends only its own ancestors'
                // bindings.
                var bs = currBs;
                if (compound is RSCreateExternalFunction) {
                    RSCreateExternalFunction c = (RSCreateExternalFunction)compound;
                    //RSCreateExternalFunction
                    //RSCreateExternalFunction.FunctionStart: RSCreateExternalFunctionStart
                    foreach (var r1 in FunctionStartPropMatcher.MultiMatchCompound(c.FunctionStart, bs, ctxt)) {
                        // Each FunctionStart result opens an independent branch for the remaining
                        // properties.
                        bs = r1;
                        //RSCreateExternalFunction.SchemaQualifiedRoutineName: Identifier
                        foreach (var r2 in SchemaQualifiedRoutineNamePropMatcher.MultiMatchCompound(c.SchemaQualifiedRoutineName, bs, ctxt)) {
                            // bs now reflects FunctionStart and SchemaQualifiedRoutineName for
                            // this branch.
                            bs = r2;
                            //RSCreateExternalFunction.ParameterList: SqlParameterList
                            IEnumerable<IMatchResult> matchResults4;
                            if (c.ParameterList.HasValue && ParameterListPropMatcher.Specified) {
                                // The optional ParameterList contributes its own set of results,
                                // each continuing the current branch.
                                matchResults4 = ParameterListPropMatcher.Matcher.MultiMatchCompound(c.ParameterList.Value, bs, ctxt);
                            }
                            else if (!c.ParameterList.HasValue && !ParameterListPropMatcher.Specified) {
                                matchResults4 = MatchResult.SingleElementSequence(bs);
                            }
                            else {
                                // The mismatch test ignores r1 and r2. If this level is reached at
                                // all, it ends the whole iterator on the first pass, before any
                                // result is yielded.
                                yield break;
                            }
                            foreach (var r3 in matchResults4) {
                                bs = r3;
                                //RSCreateExternalFunction.ReturnsClause: SqlReturnsClause
                                IEnumerable<IMatchResult> matchResults12;
                                if (c.ReturnsClause.HasValue && ReturnsClausePropMatcher.Specified) {
                                    matchResults12 = ReturnsClausePropMatcher.Matcher.MultiMatchCompound(c.ReturnsClause.Value, bs, ctxt);
                                }
                                else if (!c.ReturnsClause.HasValue && !ReturnsClausePropMatcher.Specified) {
                                    // An absent ReturnsClause on both sides passes bs through as a
                                    // single result.
                                    matchResults12 = MatchResult.SingleElementSequence(bs);
                                }
                                else {
                                    // Like the ParameterList case, this yield break can only
                                    // happen before any yield, so the sequence ends empty.
                                    yield break;
                                }
                                foreach (var r4 in matchResults12) {
                                    bs = r4;
                                    //RSCreateExternalFunction.Specs: SqlRoutineCharacteristic
                                    foreach (var r5 in SpecsPropMatcher.MultiMatch(0, c.Specs, bs, ctxt)) {
                                        bs = r5;
                                        //RSCreateExternalFunction.DispathClause: SqlDispatchClause
                                        IEnumerable<IMatchResult> matchResults15;
                                        if (c.DispathClause.HasValue && DispathClausePropMatcher.Specified) {
                                            matchResults15 = DispathClausePropMatcher.Matcher.MultiMatchCompound(c.DispathClause.Value, bs, ctxt);
                                        }
                                        else if (!c.DispathClause.HasValue && !DispathClausePropMatcher.Specified) {
                                            matchResults15 = MatchResult.SingleElementSequence(bs);
                                        }
                                        else {
                                            // A DispathClause mismatch likewise ends the
                                            // enumeration with nothing yielded.
                                            yield break;
                                        }
                                        foreach (var r6 in matchResults15) {
                                            bs = r6;
                                            //RSCreateExternalFunction.Body: SqlRoutineBody
                                            IEnumerable<IMatchResult> matchResults18;
                                            if (c.Body.HasValue && BodyPropMatcher.Specified) {
                                                matchResults18 = BodyPropMatcher.Matcher.MultiMatchCompound(c.Body.Value, bs, ctxt);
                                            }
                                            else if (!c.Body.HasValue && !BodyPropMatcher.Specified) {
                                                matchResults18 = MatchResult.SingleElementSequence(bs);
                                            }
                                            else {
                                                // A Body mismatch ends the enumeration in the same
                                                // way.
                                                yield break;
                                            }
                                            foreach (var r7 in matchResults18) {
                                                bs = r7;
                                                // Each yielded result carries the bindings of all
                                                // seven properties along one path. The total count
                                                // is the product of the counts at each level.
                                                yield return bs;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// GenerateMatchinePattern generates the matching pattern string for this matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // This writes `(RSCreateExternalFunction _: (` followed by seven `(@`_.Prop` :…)`
                // groups joined by &, then two closers. The optional properties' OptionMatcher
                // instances write their own parts.
                builder.Append("(");
                builder.Append("RSCreateExternalFunction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FunctionStart` :");
                FunctionStartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SchemaQualifiedRoutineName` :");
                SchemaQualifiedRoutineNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParameterList` :");
                ParameterListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReturnsClause` :");
                ReturnsClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Specs` :");
                SpecsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DispathClause` :");
                DispathClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// RSCreateExternalFunctionStartMatcher Match RSCreateExternalFunctionStart
        /// </summary>
        public class RSCreateExternalFunctionStartMatcher : BaseTypeMatcher {
            /// <summary>
            /// Options is a sequence matcher over SqlStartOption; IfNotExists is optional and must
            /// agree with the node's presence.
            /// </summary>
            private ISeqMatcher<SqlStartOption> OptionsPropMatcher;
            private OptionMatcher IfNotExistsPropMatcher;
            /// <summary>
            /// Constructor for RSCreateExternalFunctionStartMatcher
            /// </summary>
            public RSCreateExternalFunctionStartMatcher(ISeqMatcher<SqlStartOption> OptionsPropMatcher, OptionMatcher IfNotExistsPropMatcher)
             : base() {
                // The arguments are stored as given; nothing is checked until a match method runs.
                this.OptionsPropMatcher = OptionsPropMatcher;
                this.IfNotExistsPropMatcher = IfNotExistsPropMatcher;
            }
            /// <summary>
            /// Match
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // Options is checked before IfNotExists. A failure on Options returns without
                // looking at IfNotExists.
                IMatchResult result;
                if (compound is RSCreateExternalFunctionStart) {
                    IMatchResult partialResult;
                    RSCreateExternalFunctionStart c = (RSCreateExternalFunctionStart)compound;
                    //RSCreateExternalFunctionStart
                    result = new MatchResult(true);
                    //RSCreateExternalFunctionStart.Options: SqlStartOption
                    partialResult = OptionsPropMatcher.Match(0, ((SqlFunctionDefinitionStart)c).Options);
                    // Options was read through the SqlFunctionDefinitionStart view of the node, so
                    // the member declared on that type is the one passed to the sequence matcher.
                    if (!partialResult.Success) {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    //RSCreateExternalFunctionStart.IfNotExists: SqlIfNotExists
                    if (c.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) {
                        // IfNotExists is present and specified, so the SqlIfNotExists compound
                        // goes to the wrapped matcher.
                        partialResult = IfNotExistsPropMatcher.Matcher.MatchCompound(c.IfNotExists.Value);
                    }
                    else if (!c.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) {
                        // An absent IfNotExists on both sides counts as a match.
                        partialResult = new MatchResult(true);
                    }
                    else {
                        // IfNotExists on only one side fails.
                        partialResult = MatchResult.Fail;
                    }
                    if (!partialResult.Success) {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                }
                else {
                    // Any other node type fails immediately.
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// MultiMatchCompound match compound producing multiple results
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                var bs = currBs;
                if (compound is RSCreateExternalFunctionStart) {
                    // Options is enumerated from position 0 through the same
                    // SqlFunctionDefinitionStart view as in Match. Each result then goes through
                    // the IfNotExists check.
                    RSCreateExternalFunctionStart c = (RSCreateExternalFunctionStart)compound;
                    //RSCreateExternalFunctionStart
                    //RSCreateExternalFunctionStart.Options: SqlStartOption
                    foreach (var r1 in OptionsPropMatcher.MultiMatch(0, ((SqlFunctionDefinitionStart)c).Options, bs, ctxt)) {
                        // bs takes the Options bindings of this branch before IfNotExists is
                        // tried.
                        bs = r1;
                        //RSCreateExternalFunctionStart.IfNotExists: SqlIfNotExists
                        IEnumerable<IMatchResult> matchResults;
                        if (c.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) {
                            matchResults = IfNotExistsPropMatcher.Matcher.MultiMatchCompound(c.IfNotExists.Value, bs, ctxt);
                        }
                        else if (!c.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) {
                            matchResults = MatchResult.SingleElementSequence(bs);
                        }
                        else {
                            // The test does not depend on r1, so this break is reached on the
                            // first iteration if at all, before any yield, and no results are
                            // produced.
                            break;
                        }
                        foreach (var r2 in matchResults) {
                            bs = r2;
                            // Each yielded result combines one Options alignment with one
                            // IfNotExists result.
                            yield return bs;
                        }
                    }
                }
            }
            /// <summary>
            /// GenerateMatchinePattern generates the matching pattern string for this matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("RSCreateExternalFunctionStart _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IfNotExists` :");
                IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// RSLambdaClauseMatcher Match RSLambdaClause
        /// </summary>
        public class RSLambdaClauseMatcher : BaseTypeMatcher {
            /// <summary>
            /// Name is a required StringLiteral, matched as an atom.
            /// </summary>
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Constructor for RSLambdaClauseMatcher
            /// </summary>
            public RSLambdaClauseMatcher(IMatcher NamePropMatcher)
             : base() {
                // The single sub-matcher is stored without a null check.
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Match
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // Only one property is involved, so on success the result is the initial success
                // combined with Name's result.
                IMatchResult result;
                if (compound is RSLambdaClause) {
                    IMatchResult partialResult;
                    RSLambdaClause c = (RSLambdaClause)compound;
                    //RSLambdaClause
                    result = new MatchResult(true);
                    //RSLambdaClause.Name: StringLiteral
                    partialResult = NamePropMatcher.MatchAtom(c.Name);
                    // A failing Name result is returned unchanged.
                    if (!partialResult.Success) {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                }
                else {
                    // Nodes that are not RSLambdaClause fail.
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// MultiMatchCompound match compound producing multiple results
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // bs is passed unchanged to the Name matcher, so the output holds exactly the Name
                // matcher's results.
                var bs = currBs;
                if (compound is RSLambdaClause) {
                    RSLambdaClause c = (RSLambdaClause)compound;
                    //RSLambdaClause
                    //RSLambdaClause.Name: StringLiteral
                    foreach (var r1 in NamePropMatcher.MultiMatchAtom(c.Name, bs, ctxt)) {
                        // Each result from MultiMatchAtom is yielded as it arrives, with no
                        // further filtering.
                        bs = r1;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// GenerateMatchinePattern generates the matching pattern string for this matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // This writes `(RSLambdaClause _: ((@`_.Name` :N)))`, where N is the Name
                // matcher's pattern.
                builder.Append("(");
                builder.Append("RSLambdaClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// RSMaxBatchRowsClauseMatcher Match RSMaxBatchRowsClause
        /// </summary>
        public class RSMaxBatchRowsClauseMatcher : BaseTypeMatcher {
            /// <summary>
            /// Count is a required NumberLiteral, matched through MatchCompound.
            /// </summary>
            private IMatcher CountPropMatcher;
            /// <summary>
            /// Constructor for RSMaxBatchRowsClauseMatcher
            /// </summary>
            public RSMaxBatchRowsClauseMatcher(IMatcher CountPropMatcher)
             : base() {
                // The matcher is stored as given.
                this.CountPropMatcher = CountPropMatcher;
            }
            /// <summary>
            /// Match
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // Count is the only property; its failure or success decides the whole match.
                IMatchResult result;
                if (compound is RSMaxBatchRowsClause) {
                    IMatchResult partialResult;
                    RSMaxBatchRowsClause c = (RSMaxBatchRowsClause)compound;
                    //RSMaxBatchRowsClause
                    result = new MatchResult(true);
                    //RSMaxBatchRowsClause.Count: NumberLiteral
                    partialResult = CountPropMatcher.MatchCompound(c.Count);
                    // A failing Count result is returned as is rather than replaced by a generic
                    // failure.
                    if (!partialResult.Success) {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                }
                else {
                    // Nodes that are not RSMaxBatchRowsClause fail.
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// MultiMatchCompound match compound producing multiple results
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // The yielded results are exactly those the Count matcher produces from the
                // incoming bs.
                var bs = currBs;
                if (compound is RSMaxBatchRowsClause) {
                    RSMaxBatchRowsClause c = (RSMaxBatchRowsClause)compound;
                    //RSMaxBatchRowsClause
                    //RSMaxBatchRowsClause.Count: NumberLiteral
                    foreach (var r1 in CountPropMatcher.MultiMatchCompound(c.Count, bs, ctxt)) {
                        bs = r1;
                        // Results stream out lazily, one per Count result.
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// GenerateMatchinePattern generates the matching pattern string for this matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // This writes `(RSMaxBatchRowsClause _: ((@`_.Count` :C)))`, with C appended by
                // the Count matcher.
                builder.Append("(");
                builder.Append("RSMaxBatchRowsClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Count` :");
                CountPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// RSMaxBatchSizeClauseMatcher Match RSMaxBatchSizeClause
        /// </summary>
        public partial class RSMaxBatchSizeClauseMatcher : BaseTypeMatcher {
            /// <summary>
            /// Size is a required NumberLiteral, matched as a compound.
            /// </summary>
            private IMatcher SizePropMatcher;
            /// <summary>
            /// DataUnit is an optional StringLiteral. Its OptionMatcher's Specified flag must agree
            /// with whether the clause has a data unit.
            /// </summary>
            private OptionMatcher DataUnitPropMatcher;
            /// <summary>
            /// Constructor for RSMaxBatchSizeClauseMatcher
            /// </summary>
            public RSMaxBatchSizeClauseMatcher(IMatcher SizePropMatcher, OptionMatcher DataUnitPropMatcher)
             : base() {
                // Both matchers are stored without checks.
                this.SizePropMatcher = SizePropMatcher;
                this.DataUnitPropMatcher = DataUnitPropMatcher;
            }
            /// <summary>
            /// Match
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // Size is checked first. DataUnit is reached only when Size succeeds.
                IMatchResult result;
                if (compound is RSMaxBatchSizeClause) {
                    IMatchResult partialResult;
                    RSMaxBatchSizeClause c = (RSMaxBatchSizeClause)compound;
                    //RSMaxBatchSizeClause
                    result = new MatchResult(true);
                    //RSMaxBatchSizeClause.Size: NumberLiteral
                    partialResult = SizePropMatcher.MatchCompound(c.Size);
                    // A failing Size result is returned directly, skipping DataUnit.
                    if (!partialResult.Success) {
                        return partialResult;
                    }
                    result = result.Combine(partialResult);
                    //RSMaxBatchSizeClause.DataUnit: StringLiteral
                    if (c.DataUnit.HasValue && DataUnitPropMatcher.Specified) {
                        // A present, specified DataUnit is matched as an atom, unlike Size, which
                        // goes through MatchCompound.
                        partialResult = DataUnitPropMatcher.Matcher.MatchAtom(c.DataUnit.Value);
                    }
                    else if (!c.DataUnit.HasValue && !DataUnitPropMatcher.Specified) {
                        // With no data unit on either side, for example a size given without a
                        // unit, the property counts as matched.
                        partialResult = new MatchResult(true);
                    }
                    else {
                        // A data unit on only one side fails.
                        partialResult = MatchResult.Fail;
                    }
                    // A DataUnit failure, including a presence mismatch, is returned as is.
                    if (!partialResult.Success) {
                        return partialResult;
                    }
                    // Reaching this point means both Size and DataUnit matched.
                    result = result.Combine(partialResult);
                }
                else {
                    result = MatchResult.Fail;
                }
                // Nodes of any other type fall through with result set to failure.
                return result;
            }
        }
    }
}

#pragma warning restore
