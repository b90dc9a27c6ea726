/*
 * Matches several Oracle LOB storage syntax-tree node types. Each matcher checks that a node has
 * the expected runtime type and then tests its properties in a fixed order against sub-matchers.
 * Match returns one pass-or-fail result built with Combine and stops at the first failing
 * property. MultiMatchCompound lazily lists every surviving binding state, using one nested loop
 * per property and passing each property's state to the next. GenerateMatchinePattern appends a
 * textual pattern to a StringBuilder, and each property's matcher writes its own piece in place.
 * Optional properties pass only when presence on the node agrees with the option matcher's
 * Specified flag, and choice properties pass only when the Kinds agree and are 1 or 2.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using Miberia.Ora.Sql.Ast;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Linq;

namespace Miberia.Ora.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        
        public partial class OraLobPartitioningStoragePartMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Checks LobSegname, Lpar, Tablespace and Rpar in that order and returns the first
            /// failing local result as is, so later properties are never evaluated once one fails;
            /// a node of any other type gets MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is OraLobPartitioningStoragePart)) {
                    IMatchResult localMatchResult;
                    OraLobPartitioningStoragePart castedCompound = ((OraLobPartitioningStoragePart)(compound));
                    // Seeds an empty success so that each property's result can be folded in with
                    // Combine; when all four pass, the return value is this seed combined with the
                    // four local results.
                    result = new MatchResult(true);
                    // The optional-property rule, case by case: value present and matcher
                    // specified goes to the sub-matcher; value absent and matcher unspecified
                    // counts as success; present but unspecified, or absent but specified, falls
                    // through to Fail.
                    if (castedCompound.LobSegname.HasValue && LobSegnamePropMatcher.Specified) {
                        // LobSegname and Tablespace hold compound nodes and go through
                        // MatchCompound, while Lpar and Rpar hold atoms and go through MatchAtom.
                        localMatchResult = LobSegnamePropMatcher.Matcher.MatchCompound(castedCompound.LobSegname.Value);
                    }
                    else if ((castedCompound.LobSegname.HasValue == false) && (LobSegnamePropMatcher.Specified == false)) {
                        localMatchResult = new MatchResult(true);
                    }
                    else {
                        localMatchResult = MatchResult.Fail;
                    }
                    // Returning here skips Combine, so the caller gets this property's failing
                    // result rather than a partial accumulation of the earlier successes.
                    if ((localMatchResult.Success == false)) {
                        return localMatchResult;
                    }
                    result = result.Combine(localMatchResult);
                    // Lpar is an atom, hence MatchAtom; the same presence rule decides whether the
                    // sub-matcher is consulted at all.
                    if (castedCompound.Lpar.HasValue && LparPropMatcher.Specified) {
                        localMatchResult = LparPropMatcher.Matcher.MatchAtom(castedCompound.Lpar.Value);
                    }
                    else if ((castedCompound.Lpar.HasValue == false) && (LparPropMatcher.Specified == false)) {
                        localMatchResult = new MatchResult(true);
                    }
                    else {
                        localMatchResult = MatchResult.Fail;
                    }
                    if ((localMatchResult.Success == false)) {
                        return localMatchResult;
                    }
                    result = result.Combine(localMatchResult);
                    // Tablespace is checked only after both LobSegname and Lpar have passed.
                    if (castedCompound.Tablespace.HasValue && TablespacePropMatcher.Specified) {
                        localMatchResult = TablespacePropMatcher.Matcher.MatchCompound(castedCompound.Tablespace.Value);
                    }
                    else if ((castedCompound.Tablespace.HasValue == false) && (TablespacePropMatcher.Specified == false)) {
                        localMatchResult = new MatchResult(true);
                    }
                    else {
                        localMatchResult = MatchResult.Fail;
                    }
                    if ((localMatchResult.Success == false)) {
                        return localMatchResult;
                    }
                    result = result.Combine(localMatchResult);
                    // Rpar is the last property; its success completes the combined result
                    // returned below.
                    if (castedCompound.Rpar.HasValue && RparPropMatcher.Specified) {
                        localMatchResult = RparPropMatcher.Matcher.MatchAtom(castedCompound.Rpar.Value);
                    }
                    else if ((castedCompound.Rpar.HasValue == false) && (RparPropMatcher.Specified == false)) {
                        localMatchResult = new MatchResult(true);
                    }
                    else {
                        localMatchResult = MatchResult.Fail;
                    }
                    if ((localMatchResult.Success == false)) {
                        return localMatchResult;
                    }
                    result = result.Combine(localMatchResult);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Lazily lists every combined binding state by nesting one loop per property: each
            /// LobSegname alternative seeds the Lpar search, each of those seeds Tablespace, and so
            /// on. Example: two LobSegname states, one each for Lpar and Rpar, and three Tablespace
            /// states per input yield six results, depth first. A node of another type yields
            /// nothing rather than a failure.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // newBs carries the bindings into the next sub-matcher. Each loop reassigns it
                // from its own loop variable before building the next sequence, so values written
                // by deeper loops do not leak into the next sibling alternative.
                IMatchResult newBs = currBs;
                if ((compound is OraLobPartitioningStoragePart)) {
                    OraLobPartitioningStoragePart castedCompound = ((OraLobPartitioningStoragePart)(compound));
                    IEnumerable<IMatchResult> alts;
                    if (castedCompound.LobSegname.HasValue && LobSegnamePropMatcher.Specified) {
                        alts = LobSegnamePropMatcher.Matcher.MultiMatchCompound(castedCompound.LobSegname.Value, newBs, ctxt);
                    }
                    else if ((castedCompound.LobSegname.HasValue == false) && (LobSegnamePropMatcher.Specified == false)) {
                        // An absent value with an unspecified matcher passes the current state
                        // through unchanged as a one-element sequence, so the nesting stays the
                        // same whether or not the property is present.
                        alts = MatchResult.SingleElementSequence(newBs);
                    }
                    else {
                        // A presence mismatch does not depend on any alternative, so the iterator
                        // ends at once with no results.
                        yield break;
                    }
                    foreach (IMatchResult altLL in alts) {
                        IEnumerable<IMatchResult> alts1;
                        newBs = altLL;
                        if (castedCompound.Lpar.HasValue && LparPropMatcher.Specified) {
                            alts1 = LparPropMatcher.Matcher.MultiMatchAtom(castedCompound.Lpar.Value, newBs, ctxt);
                        }
                        else if ((castedCompound.Lpar.HasValue == false) && (LparPropMatcher.Specified == false)) {
                            alts1 = MatchResult.SingleElementSequence(newBs);
                        }
                        else {
                            // break leaves the outermost loop and no code follows it, so the
                            // sequence ends here too; the same mismatch would repeat for every
                            // LobSegname alternative anyway.
                            break;
                        }
                        foreach (IMatchResult altL in alts1) {
                            IEnumerable<IMatchResult> alts2;
                            newBs = altL;
                            if (castedCompound.Tablespace.HasValue && TablespacePropMatcher.Specified) {
                                alts2 = TablespacePropMatcher.Matcher.MultiMatchCompound(castedCompound.Tablespace.Value, newBs, ctxt);
                            }
                            else if ((castedCompound.Tablespace.HasValue == false) && (TablespacePropMatcher.Specified == false)) {
                                alts2 = MatchResult.SingleElementSequence(newBs);
                            }
                            else {
                                // yield break stops the whole iterator even from inside two
                                // enclosing loops, discarding any outer alternatives not yet
                                // visited.
                                yield break;
                            }
                            foreach (IMatchResult alt in alts2) {
                                IEnumerable<IMatchResult> alts3;
                                newBs = alt;
                                if (castedCompound.Rpar.HasValue && RparPropMatcher.Specified) {
                                    alts3 = RparPropMatcher.Matcher.MultiMatchAtom(castedCompound.Rpar.Value, newBs, ctxt);
                                }
                                else if ((castedCompound.Rpar.HasValue == false) && (RparPropMatcher.Specified == false)) {
                                    alts3 = MatchResult.SingleElementSequence(newBs);
                                }
                                else {
                                    yield break;
                                }
                                // Only states that got through all four properties reach the
                                // caller, each one yielded as soon as it is found.
                                foreach (IMatchResult alt1 in alts3) {
                                    newBs = alt1;
                                    yield return newBs;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(OraLobPartitioningStoragePart _: ((@`_.LobSegname` :P1)&amp;(@`_.Lpar`
            /// :P2)&amp;(@`_.Tablespace` :P3)&amp;(@`_.Rpar` :P4)))". Each P is appended in place
            /// by that property's matcher, and the order of the groups matches the order Match
            /// checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraLobPartitioningStoragePart _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LobSegname` :");
                LobSegnamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The & joins the per-property groups, and each group has its own parentheses so
                // that every sub-pattern is set apart from its neighbours.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Tablespace` :");
                TablespacePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers balance the "(" after the type name and the "(" at the very
                // start.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraLobPartitionStorage node on a required partition name, a list of items
        /// checked by a sequence matcher, and an optional subpartition.
        /// </summary>
        public class OraLobPartitionStorageMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Required matcher, applied to PartitionName with no presence check.
            /// </summary>
            private IMatcher PartitionNamePropMatcher;
            
            /// <summary>
            /// Sequence matcher over the LobOrVarrayItems list; both match methods call it with
            /// start position 0.
            /// </summary>
            private ISeqMatcher<OraLobStorageClauseOrVarrayColProperties> LobOrVarrayItemsPropMatcher;
            
            /// <summary>
            /// Option matcher whose Specified flag must agree with whether the node has a
            /// Subpartition value.
            /// </summary>
            private OptionMatcher SubpartitionPropMatcher;
            
            /// <summary>
            /// Stores the three sub-matchers as given with no checks, so a null argument surfaces
            /// only when a match or pattern method dereferences it.
            /// </summary>
            public OraLobPartitionStorageMatcher(IMatcher PartitionNamePropMatcher, ISeqMatcher<OraLobStorageClauseOrVarrayColProperties> LobOrVarrayItemsPropMatcher, OptionMatcher SubpartitionPropMatcher) {
                this.PartitionNamePropMatcher = PartitionNamePropMatcher;
                this.LobOrVarrayItemsPropMatcher = LobOrVarrayItemsPropMatcher;
                this.SubpartitionPropMatcher = SubpartitionPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is OraLobPartitionStorage)) {
                    IMatchResult localMatchResult;
                    OraLobPartitionStorage castedCompound = ((OraLobPartitionStorage)(compound));
                    result = new MatchResult(true);
                    // PartitionName is matched first and unconditionally, and a failure returns
                    // before the item list is looked at.
                    localMatchResult = this.PartitionNamePropMatcher.MatchCompound(castedCompound.PartitionName);
                    if ((localMatchResult.Success == false)) {
                        return localMatchResult;
                    }
                    result = result.Combine(localMatchResult);
                    // Position 0 makes the sequence matcher start at the first element of
                    // LobOrVarrayItems.
                    localMatchResult = this.LobOrVarrayItemsPropMatcher.Match(0, castedCompound.LobOrVarrayItems);
                    if ((localMatchResult.Success == false)) {
                        return localMatchResult;
                    }
                    result = result.Combine(localMatchResult);
                    // Same optional rule as elsewhere: presence on the node and Specified on the
                    // matcher must agree.
                    if (castedCompound.Subpartition.HasValue && SubpartitionPropMatcher.Specified) {
                        localMatchResult = SubpartitionPropMatcher.Matcher.MatchCompound(castedCompound.Subpartition.Value);
                    }
                    else if ((castedCompound.Subpartition.HasValue == false) && (SubpartitionPropMatcher.Specified == false)) {
                        localMatchResult = new MatchResult(true);
                    }
                    else {
                        localMatchResult = MatchResult.Fail;
                    }
                    if ((localMatchResult.Success == false)) {
                        return localMatchResult;
                    }
                    result = result.Combine(localMatchResult);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Three nested levels: every partition-name state feeds the item-sequence search, and
            /// every sequence state feeds the subpartition step, so the number of results is the
            /// product of the alternatives found at each level.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult newBs = currBs;
                if ((compound is OraLobPartitionStorage)) {
                    OraLobPartitionStorage castedCompound = ((OraLobPartitionStorage)(compound));
                    foreach (IMatchResult altLL in this.PartitionNamePropMatcher.MultiMatchCompound(castedCompound.PartitionName, newBs, ctxt)) {
                        IEnumerable<IMatchResult> alts;
                        newBs = altLL;
                        // The sequence matcher may yield several states for the same list, and
                        // each one is carried into the subpartition step in turn.
                        foreach (IMatchResult altL in this.LobOrVarrayItemsPropMatcher.MultiMatch(0, castedCompound.LobOrVarrayItems, newBs, ctxt)) {
                            newBs = altL;
                            if (castedCompound.Subpartition.HasValue && SubpartitionPropMatcher.Specified) {
                                alts = SubpartitionPropMatcher.Matcher.MultiMatchCompound(castedCompound.Subpartition.Value, newBs, ctxt);
                            }
                            else if ((castedCompound.Subpartition.HasValue == false) && (SubpartitionPropMatcher.Specified == false)) {
                                alts = MatchResult.SingleElementSequence(newBs);
                            }
                            else {
                                // A subpartition presence mismatch ends the iterator even from
                                // inside two loops, because no earlier alternative could change
                                // it.
                                yield break;
                            }
                            foreach (IMatchResult alt in alts) {
                                newBs = alt;
                                yield return newBs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Emits "(OraLobPartitionStorage _: ((@`_.PartitionName`
            /// :P1)&amp;(@`_.LobOrVarrayItems` :P2)&amp;(@`_.Subpartition` :P3)))", with each P
            /// written by the matching sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraLobPartitionStorage _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionName` :");
                PartitionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LobOrVarrayItems` :");
                LobOrVarrayItemsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Subpartition` :");
                SubpartitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an OraLobSegnameOrLobParameters node whose LobClause holds one of two
        /// alternative values.
        /// </summary>
        public class OraLobSegnameOrLobParametersMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Choice matcher: its Kind names the alternative it expects, and its single Matcher is
            /// applied to that alternative's value.
            /// </summary>
            private ChoiceMatcher LobClausePropMatcher;
            
            public OraLobSegnameOrLobParametersMatcher(ChoiceMatcher LobClausePropMatcher) {
                this.LobClausePropMatcher = LobClausePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is OraLobSegnameOrLobParameters)) {
                    IMatchResult localMatchResult;
                    OraLobSegnameOrLobParameters castedCompound = ((OraLobSegnameOrLobParameters)(compound));
                    result = new MatchResult(true);
                    // The Kinds must agree first; for example, a node holding Kind 2 checked
                    // against a matcher of Kind 1 fails without consulting the sub-matcher.
                    if ((castedCompound.LobClause.Kind == LobClausePropMatcher.Kind)) {
                        // Kind 1 reads Value1 and Kind 2 reads Value2; any other Kind fails even
                        // when node and matcher agree on it.
                        if ((castedCompound.LobClause.Kind == 1)) {
                            localMatchResult = LobClausePropMatcher.Matcher.MatchCompound(castedCompound.LobClause.Value1);
                        }
                        else if ((castedCompound.LobClause.Kind == 2)) {
                            localMatchResult = LobClausePropMatcher.Matcher.MatchCompound(castedCompound.LobClause.Value2);
                        }
                        else {
                            localMatchResult = MatchResult.Fail;
                        }
                    }
                    else {
                        localMatchResult = MatchResult.Fail;
                    }
                    if ((localMatchResult.Success == false)) {
                        return localMatchResult;
                    }
                    result = result.Combine(localMatchResult);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult newBs = currBs;
                if ((compound is OraLobSegnameOrLobParameters)) {
                    OraLobSegnameOrLobParameters castedCompound = ((OraLobSegnameOrLobParameters)(compound));
                    // On a Kind mismatch the block is skipped and the iterator yields nothing.
                    if ((castedCompound.LobClause.Kind == LobClausePropMatcher.Kind)) {
                        IEnumerable<IMatchResult> alts;
                        if ((castedCompound.LobClause.Kind == 1)) {
                            alts = LobClausePropMatcher.Matcher.MultiMatchCompound(castedCompound.LobClause.Value1, newBs, ctxt);
                        }
                        else if ((castedCompound.LobClause.Kind == 2)) {
                            alts = LobClausePropMatcher.Matcher.MultiMatchCompound(castedCompound.LobClause.Value2, newBs, ctxt);
                        }
                        else {
                            // An agreed Kind other than 1 or 2 also ends the sequence empty.
                            yield break;
                        }
                        foreach (IMatchResult alt in alts) {
                            newBs = alt;
                            yield return newBs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Emits "(OraLobSegnameOrLobParameters _: ((@`_.LobClause` :P)))", where P comes from
            /// the choice matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraLobSegnameOrLobParameters _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LobClause` :");
                LobClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches an OraLobSegnameWithLobParameters node on a required segment name followed by
        /// optional LOB parameters.
        /// </summary>
        public class OraLobSegnameWithLobParametersMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Required matcher for LobSegName, always consulted before the parameters.
            /// </summary>
            private IMatcher LobSegNamePropMatcher;
            
            /// <summary>
            /// Option matcher for LobParameters, whose Specified flag must agree with whether the
            /// node has parameters.
            /// </summary>
            private OptionMatcher LobParametersPropMatcher;
            
            public OraLobSegnameWithLobParametersMatcher(IMatcher LobSegNamePropMatcher, OptionMatcher LobParametersPropMatcher) {
                this.LobSegNamePropMatcher = LobSegNamePropMatcher;
                this.LobParametersPropMatcher = LobParametersPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is OraLobSegnameWithLobParameters)) {
                    IMatchResult localMatchResult;
                    OraLobSegnameWithLobParameters castedCompound = ((OraLobSegnameWithLobParameters)(compound));
                    result = new MatchResult(true);
                    // A failing segment name returns at once, so the parameters are only checked
                    // for a node whose name already matched.
                    localMatchResult = this.LobSegNamePropMatcher.MatchCompound(castedCompound.LobSegName);
                    if ((localMatchResult.Success == false)) {
                        return localMatchResult;
                    }
                    result = result.Combine(localMatchResult);
                    // Optional rule: a present value needs a specified matcher and an absent one
                    // needs an unspecified matcher; any other pairing fails.
                    if (castedCompound.LobParameters.HasValue && LobParametersPropMatcher.Specified) {
                        localMatchResult = LobParametersPropMatcher.Matcher.MatchCompound(castedCompound.LobParameters.Value);
                    }
                    else if ((castedCompound.LobParameters.HasValue == false) && (LobParametersPropMatcher.Specified == false)) {
                        localMatchResult = new MatchResult(true);
                    }
                    else {
                        localMatchResult = MatchResult.Fail;
                    }
                    if ((localMatchResult.Success == false)) {
                        return localMatchResult;
                    }
                    result = result.Combine(localMatchResult);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Each segment-name state is extended by the LobParameters step, and every surviving
            /// state is yielded in order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult newBs = currBs;
                if ((compound is OraLobSegnameWithLobParameters)) {
                    OraLobSegnameWithLobParameters castedCompound = ((OraLobSegnameWithLobParameters)(compound));
                    foreach (IMatchResult altLL in this.LobSegNamePropMatcher.MultiMatchCompound(castedCompound.LobSegName, newBs, ctxt)) {
                        IEnumerable<IMatchResult> alts;
                        newBs = altLL;
                        if (castedCompound.LobParameters.HasValue && LobParametersPropMatcher.Specified) {
                            alts = LobParametersPropMatcher.Matcher.MultiMatchCompound(castedCompound.LobParameters.Value, newBs, ctxt);
                        }
                        else if ((castedCompound.LobParameters.HasValue == false) && (LobParametersPropMatcher.Specified == false)) {
                            alts = MatchResult.SingleElementSequence(newBs);
                        }
                        else {
                            // break exits the only loop and nothing follows, so a parameters
                            // presence mismatch leaves the sequence empty.
                            break;
                        }
                        foreach (IMatchResult altL in alts) {
                            newBs = altL;
                            yield return newBs;
                        }
                    }
                }
            }
            
            /// <summary>
            /// Emits "(OraLobSegnameWithLobParameters _: ((@`_.LobSegName`
            /// :P1)&amp;(@`_.LobParameters` :P2)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraLobSegnameWithLobParameters _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LobSegName` :");
                LobSegNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LobParameters` :");
                LobParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraLobStorageClause node on required Items followed by three optional
        /// properties: SecureBasic, Name and Parameters.
        /// </summary>
        public class OraLobStorageClauseMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Required matcher for Items, applied through MatchCompound with no presence check.
            /// </summary>
            private IMatcher ItemsPropMatcher;
            
            /// <summary>
            /// Option matcher for SecureBasic, the only atom-valued property here, so it goes
            /// through MatchAtom and MultiMatchAtom.
            /// </summary>
            private OptionMatcher SecureBasicPropMatcher;
            
            /// <summary>
            /// Option matcher for Name.
            /// </summary>
            private OptionMatcher NamePropMatcher;
            
            /// <summary>
            /// Option matcher for Parameters.
            /// </summary>
            private OptionMatcher ParametersPropMatcher;
            
            /// <summary>
            /// Arguments are positional, and the last three share the OptionMatcher type, so
            /// swapping two of them still compiles but checks the wrong properties.
            /// </summary>
            public OraLobStorageClauseMatcher(IMatcher ItemsPropMatcher, OptionMatcher SecureBasicPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher ParametersPropMatcher) {
                this.ItemsPropMatcher = ItemsPropMatcher;
                this.SecureBasicPropMatcher = SecureBasicPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.ParametersPropMatcher = ParametersPropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is OraLobStorageClause)) {
                    IMatchResult localMatchResult;
                    OraLobStorageClause castedCompound = ((OraLobStorageClause)(compound));
                    result = new MatchResult(true);
                    // Items is matched first, and a failure returns before any optional property
                    // is considered.
                    localMatchResult = this.ItemsPropMatcher.MatchCompound(castedCompound.Items);
                    if ((localMatchResult.Success == false)) {
                        return localMatchResult;
                    }
                    result = result.Combine(localMatchResult);
                    // SecureBasic is atom-valued, hence MatchAtom; presence must still agree with
                    // Specified.
                    if (castedCompound.SecureBasic.HasValue && SecureBasicPropMatcher.Specified) {
                        localMatchResult = SecureBasicPropMatcher.Matcher.MatchAtom(castedCompound.SecureBasic.Value);
                    }
                    else if ((castedCompound.SecureBasic.HasValue == false) && (SecureBasicPropMatcher.Specified == false)) {
                        localMatchResult = new MatchResult(true);
                    }
                    else {
                        localMatchResult = MatchResult.Fail;
                    }
                    if ((localMatchResult.Success == false)) {
                        return localMatchResult;
                    }
                    result = result.Combine(localMatchResult);
                    // Name is checked only after Items and SecureBasic have passed.
                    if (castedCompound.Name.HasValue && NamePropMatcher.Specified) {
                        localMatchResult = NamePropMatcher.Matcher.MatchCompound(castedCompound.Name.Value);
                    }
                    else if ((castedCompound.Name.HasValue == false) && (NamePropMatcher.Specified == false)) {
                        localMatchResult = new MatchResult(true);
                    }
                    else {
                        localMatchResult = MatchResult.Fail;
                    }
                    if ((localMatchResult.Success == false)) {
                        return localMatchResult;
                    }
                    result = result.Combine(localMatchResult);
                    // Parameters is the final check; its success completes the combined result.
                    if (castedCompound.Parameters.HasValue && ParametersPropMatcher.Specified) {
                        localMatchResult = ParametersPropMatcher.Matcher.MatchCompound(castedCompound.Parameters.Value);
                    }
                    else if ((castedCompound.Parameters.HasValue == false) && (ParametersPropMatcher.Specified == false)) {
                        localMatchResult = new MatchResult(true);
                    }
                    else {
                        localMatchResult = MatchResult.Fail;
                    }
                    if ((localMatchResult.Success == false)) {
                        return localMatchResult;
                    }
                    result = result.Combine(localMatchResult);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Four nested levels in the order Items, SecureBasic, Name, Parameters, each seeded
            /// with the state produced by the level above, so results come out depth first.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult newBs = currBs;
                if ((compound is OraLobStorageClause)) {
                    OraLobStorageClause castedCompound = ((OraLobStorageClause)(compound));
                    foreach (IMatchResult altLL in this.ItemsPropMatcher.MultiMatchCompound(castedCompound.Items, newBs, ctxt)) {
                        IEnumerable<IMatchResult> alts;
                        newBs = altLL;
                        if (castedCompound.SecureBasic.HasValue && SecureBasicPropMatcher.Specified) {
                            alts = SecureBasicPropMatcher.Matcher.MultiMatchAtom(castedCompound.SecureBasic.Value, newBs, ctxt);
                        }
                        else if ((castedCompound.SecureBasic.HasValue == false) && (SecureBasicPropMatcher.Specified == false)) {
                            alts = MatchResult.SingleElementSequence(newBs);
                        }
                        else {
                            // break exits the outermost loop with nothing after it, so a
                            // SecureBasic presence mismatch ends the sequence with no results.
                            break;
                        }
                        foreach (IMatchResult altL in alts) {
                            IEnumerable<IMatchResult> alts1;
                            newBs = altL;
                            if (castedCompound.Name.HasValue && NamePropMatcher.Specified) {
                                alts1 = NamePropMatcher.Matcher.MultiMatchCompound(castedCompound.Name.Value, newBs, ctxt);
                            }
                            else if ((castedCompound.Name.HasValue == false) && (NamePropMatcher.Specified == false)) {
                                alts1 = MatchResult.SingleElementSequence(newBs);
                            }
                            else {
                                // A Name presence mismatch stops the iterator outright, abandoning
                                // any remaining Items or SecureBasic alternatives.
                                yield break;
                            }
                            foreach (IMatchResult alt in alts1) {
                                IEnumerable<IMatchResult> alts2;
                                newBs = alt;
                                if (castedCompound.Parameters.HasValue && ParametersPropMatcher.Specified) {
                                    alts2 = ParametersPropMatcher.Matcher.MultiMatchCompound(castedCompound.Parameters.Value, newBs, ctxt);
                                }
                                else if ((castedCompound.Parameters.HasValue == false) && (ParametersPropMatcher.Specified == false)) {
                                    alts2 = MatchResult.SingleElementSequence(newBs);
                                }
                                else {
                                    // The same holds for Parameters: the mismatch cannot change
                                    // across alternatives, so enumeration ends here.
                                    yield break;
                                }
                                foreach (IMatchResult alt1 in alts2) {
                                    newBs = alt1;
                                    yield return newBs;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Emits "(OraLobStorageClause _: ((@`_.Items` :P1)&amp;(@`_.SecureBasic`
            /// :P2)&amp;(@`_.Name` :P3)&amp;(@`_.Parameters` :P4)))", in the same order Match
            /// checks the properties.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraLobStorageClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Items` :");
                ItemsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SecureBasic` :");
                SecureBasicPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Parameters` :");
                ParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class OraLobStorageClauseOrVarrayColPropertiesMatcher : BaseTypeMatcher {
            
            /// <summary>
            /// Choice matcher for Item: its Kind must equal the node's Item.Kind before its Matcher
            /// is applied.
            /// </summary>
            private ChoiceMatcher ItemPropMatcher;
            
            /// <summary>
            /// Stores the choice matcher as given; Match and MultiMatchCompound read its Kind and
            /// Matcher on every call.
            /// </summary>
            public OraLobStorageClauseOrVarrayColPropertiesMatcher(ChoiceMatcher ItemPropMatcher) {
                this.ItemPropMatcher = ItemPropMatcher;
            }
            
            /// <summary>
            /// Same choice logic as for LobClause: the Kinds must agree, Kind 1 uses Value1, Kind 2
            /// uses Value2, and anything else fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound is OraLobStorageClauseOrVarrayColProperties)) {
                    IMatchResult localMatchResult;
                    OraLobStorageClauseOrVarrayColProperties castedCompound = ((OraLobStorageClauseOrVarrayColProperties)(compound));
                    result = new MatchResult(true);
                    // For example, a node whose Item holds Kind 1 against a matcher of Kind 1
                    // reaches the sub-matcher with Value1, while Kind 2 against it fails here.
                    if ((castedCompound.Item.Kind == ItemPropMatcher.Kind)) {
                        if ((castedCompound.Item.Kind == 1)) {
                            localMatchResult = ItemPropMatcher.Matcher.MatchCompound(castedCompound.Item.Value1);
                        }
                        else if ((castedCompound.Item.Kind == 2)) {
                            localMatchResult = ItemPropMatcher.Matcher.MatchCompound(castedCompound.Item.Value2);
                        }
                        else {
                            localMatchResult = MatchResult.Fail;
                        }
                    }
                    else {
                        localMatchResult = MatchResult.Fail;
                    }
                    if ((localMatchResult.Success == false)) {
                        return localMatchResult;
                    }
                    result = result.Combine(localMatchResult);
                }
                else {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Yields the sub-matcher's states for the selected value; a wrong node type, a Kind
            /// mismatch or a Kind other than 1 or 2 yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult newBs = currBs;
                if ((compound is OraLobStorageClauseOrVarrayColProperties)) {
                    OraLobStorageClauseOrVarrayColProperties castedCompound = ((OraLobStorageClauseOrVarrayColProperties)(compound));
                    if ((castedCompound.Item.Kind == ItemPropMatcher.Kind)) {
                        IEnumerable<IMatchResult> alts;
                        if ((castedCompound.Item.Kind == 1)) {
                            alts = ItemPropMatcher.Matcher.MultiMatchCompound(castedCompound.Item.Value1, newBs, ctxt);
                        }
                        else if ((castedCompound.Item.Kind == 2)) {
                            alts = ItemPropMatcher.Matcher.MultiMatchCompound(castedCompound.Item.Value2, newBs, ctxt);
                        }
                        else {
                            yield break;
                        }
                        foreach (IMatchResult alt in alts) {
                            newBs = alt;
                            yield return newBs;
                        }
                    }
                }
            }
        }
    }
}
