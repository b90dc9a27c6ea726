/*
 * Builds matchers that test syntax tree nodes of the OraSubProgramSpec and OraCreateType families
 * property by property against child matchers supplied at construction. Match checks one node in
 * property order and returns the first failing property's result, or else all per-property results
 * combined. MultiMatchCompound threads a binding result through nested loops, one level per
 * property, and yields every complete binding that survives all levels. An OptionMatcher's
 * Specified flag must agree with whether the node's optional property has a value, and a
 * ChoiceMatcher's Kind must equal the node's alternative. GenerateMatchinePattern writes the same
 * property structure out as pattern text.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{

    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Linq;
    using global::Zenletia.Common.AST;
    using global::Zenletia.Common.Tools.Matching;


    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraSubProgramSpecMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes this matcher's pattern text, with each property's child matcher writing its
            /// own part in place. For example, if every child wrote X, the result would be
            /// (OraSubProgramSpec _: ((@`_.MemberOrStatic` :X)&amp;(@`_.Definition`
            /// :X)&amp;(@`_.IsAs` :X)&amp;(@`_.Body` :X))).
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraSubProgramSpec _");
                builder.Append(": (");

                // Each property clause is wrapped in its own parentheses, so whatever the child
                // matcher writes stays grouped with the property reference in front of it.
                builder.Append("(");
                builder.Append("@`_.MemberOrStatic` :");
                MemberOrStaticPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // The '&' goes before every clause but the first, so clauses are joined without a
                // leading or trailing separator; reordering these blocks changes the emitted order
                // of properties.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Definition` :");
                DefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsAs` :");
                IsAsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                // These two closers balance the '(' written before ': ' and the outermost '('
                // written first; leaving either out gives unbalanced pattern text.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraCreateTypeArrayOrTableDefinition node over six properties: a choice
        /// property, a required compound property and four optional atom properties. The attribute
        /// keeps the class out of code coverage measurement.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class OraCreateTypeArrayOrTableDefinitionMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Stores one child matcher per node property. The types fix how each property is
            /// checked: DefinitionStart goes through a ChoiceMatcher, DefinitionDatatype through a
            /// plain IMatcher, and Lpar, Not, Null and Rpar through OptionMatcher values.
            /// </summary>
            public OraCreateTypeArrayOrTableDefinitionMatcher(ChoiceMatcher DefinitionStartPropMatcher, OptionMatcher LparPropMatcher, IMatcher DefinitionDatatypePropMatcher, OptionMatcher NotPropMatcher, OptionMatcher NullPropMatcher, OptionMatcher RparPropMatcher)
            {
                this.DefinitionStartPropMatcher = DefinitionStartPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.DefinitionDatatypePropMatcher = DefinitionDatatypePropMatcher;
                this.NotPropMatcher = NotPropMatcher;
                this.NullPropMatcher = NullPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            /// <summary>
            /// Holds the expected alternative in Kind and the matcher for that alternative in
            /// Matcher; Kind 1 is matched as an atom and Kind 2 as a compound.
            /// </summary>
            private ChoiceMatcher DefinitionStartPropMatcher;
            private OptionMatcher LparPropMatcher;
            /// <summary>
            /// The only property here that is matched with no presence check, so the node's
            /// DefinitionDatatype is always handed to this matcher.
            /// </summary>
            private IMatcher DefinitionDatatypePropMatcher;
            private OptionMatcher NotPropMatcher;
            private OptionMatcher NullPropMatcher;
            private OptionMatcher RparPropMatcher;

            /// <summary>
            /// Checks the six properties in declaration order and returns at the first failure, so
            /// later properties are not checked once an earlier one fails. A node of any other type
            /// fails at once.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraCreateTypeArrayOrTableDefinition)
                {
                    var n = (OraCreateTypeArrayOrTableDefinition)compound;
                    var returnValue = new MatchResult(true);

                    IMatchResult currentMr;

                    // A node whose DefinitionStart alternative differs from the matcher's Kind
                    // fails without calling the inner matcher.
                    if (n.DefinitionStart.Kind == DefinitionStartPropMatcher.Kind)
                    {
                        switch (n.DefinitionStart.Kind)
                        {
                        // Alternative 1 carries its value in Value1 and is matched as an atom.
                        case 1:
                            currentMr =  DefinitionStartPropMatcher.Matcher.MatchAtom(n.DefinitionStart.Value1);
                            break;
                        // Alternative 2 carries its value in Value2 and is matched as a compound.
                        case 2:
                            currentMr = DefinitionStartPropMatcher.Matcher.MatchCompound(n.DefinitionStart.Value2);
                            break;
                        // A Kind other than 1 or 2 fails here even when node and matcher agree on
                        // it.
                        default:
                            currentMr = MatchResult.Fail;
                            break;
                        }
                        }
                    else {currentMr = MatchResult.Fail;}

                    // The failing result is returned as it is, not combined with the results
                    // gathered so far.
                    if (!currentMr.Success)
                    {
                        return currentMr;
                    }

                    // Folds the passed property's result into the running result, which started as
                    // a plain success, so the returned value carries what every checked property
                    // contributed.
                    returnValue = returnValue.Combine(currentMr);

                    // Presence rule for an optional property: both present means the inner matcher
                    // decides; both absent is a success with nothing to match; present on one side
                    // only fails. For example, a node with Lpar set checked against a matcher
                    // whose LparPropMatcher is not Specified fails here.
                    if (n.Lpar.HasValue && LparPropMatcher.Specified)
                    {
                        currentMr = LparPropMatcher.Matcher.MatchAtom(n.Lpar.Value);
                    }
                    else if (!n.Lpar.HasValue && !LparPropMatcher.Specified)
                    {
                        currentMr = new MatchResult(true);
                    }
                    else
                    {
                        currentMr = MatchResult.Fail;

                        }

                    if (!currentMr.Success)
                    {
                        return currentMr;
                    }

                    returnValue = returnValue.Combine(currentMr);
                    // DefinitionDatatype is passed straight to the child matcher as a compound,
                    // without a presence test.
                    currentMr = DefinitionDatatypePropMatcher.MatchCompound(n.DefinitionDatatype);

                    if (!currentMr.Success)
                    {
                        return currentMr;
                    }

                    returnValue = returnValue.Combine(currentMr);

                    // Same presence rule as Lpar, applied to Not.
                    if (n.Not.HasValue && NotPropMatcher.Specified)
                    {
                        currentMr = NotPropMatcher.Matcher.MatchAtom(n.Not.Value);
                    }
                    else if (!n.Not.HasValue && !NotPropMatcher.Specified)
                    {
                        currentMr = new MatchResult(true);
                    }
                    else
                    {
                        currentMr = MatchResult.Fail;

                        }

                    if (!currentMr.Success)
                    {
                        return currentMr;
                    }

                    returnValue = returnValue.Combine(currentMr);

                    // Same presence rule, applied to Null.
                    if (n.Null.HasValue && NullPropMatcher.Specified)
                    {
                        currentMr = NullPropMatcher.Matcher.MatchAtom(n.Null.Value);
                    }
                    else if (!n.Null.HasValue && !NullPropMatcher.Specified)
                    {
                        currentMr = new MatchResult(true);
                    }
                    else
                    {
                        currentMr = MatchResult.Fail;

                        }

                    if (!currentMr.Success)
                    {
                        return currentMr;
                    }

                    returnValue = returnValue.Combine(currentMr);

                    // Same presence rule, applied to Rpar, the last property checked.
                    if (n.Rpar.HasValue && RparPropMatcher.Specified)
                    {
                        currentMr = RparPropMatcher.Matcher.MatchAtom(n.Rpar.Value);
                    }
                    else if (!n.Rpar.HasValue && !RparPropMatcher.Specified)
                    {
                        currentMr = new MatchResult(true);
                    }
                    else
                    {
                        currentMr = MatchResult.Fail;

                        }

                    if (!currentMr.Success)
                    {
                        return currentMr;
                    }

                    returnValue = returnValue.Combine(currentMr);

                    // Reached only when all six properties succeeded.
                    return returnValue;
                }
                else
                {
                    // Nodes of any other type never match, whatever the child matchers are.
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Enumerates every way the node can match, starting from the bindings in currBs and
            /// extending them one property at a time. Each property gets one nested loop over the
            /// results its matcher yields for the current bindings, and only the innermost loop
            /// yields, so the output is every combination that passes all six properties. For
            /// example, with all four options absent on both sides, two DefinitionStart results and
            /// three DefinitionDatatype results for each give six yielded bindings. A node of
            /// another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // resBSs is the binding passed into each child matcher; every loop below
                // overwrites it with its own current item before going deeper.
                IMatchResult resBSs = currBs;
                if (compound is OraCreateTypeArrayOrTableDefinition)
                {
                    var n = (OraCreateTypeArrayOrTableDefinition)compound;

                    // A DefinitionStart alternative mismatch ends the method with nothing yielded.
                    if (n.DefinitionStart.Kind == DefinitionStartPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> definitionStartResults;
                        switch (n.DefinitionStart.Kind)
                        {
                        case 1:
                            definitionStartResults = DefinitionStartPropMatcher.Matcher.MultiMatchAtom(n.DefinitionStart.Value1, resBSs, ctxt);
                            break;
                        case 2:
                            definitionStartResults = DefinitionStartPropMatcher.Matcher.MultiMatchCompound(n.DefinitionStart.Value2, resBSs, ctxt);
                            break;
                        // An unknown Kind also yields nothing at all.
                        default:
                            yield break;
                        }

                        foreach (var resBs18 in definitionStartResults)
                        {
                            // Resetting resBSs at the top of each iteration is needed because the
                            // inner loops overwrite it; without it a later branch would start from
                            // the bindings a previous branch left behind.
                            resBSs = resBs18;
                            IEnumerable<IMatchResult> lparResults;
                            if (n.Lpar.HasValue && LparPropMatcher.Specified)
                            {
                                lparResults = LparPropMatcher.Matcher.MultiMatchAtom(n.Lpar.Value, resBSs, ctxt);
                            }
                            else if (!n.Lpar.HasValue && !LparPropMatcher.Specified)
                            {
                                // Absent on both sides: the current bindings are carried forward
                                // by SingleElementSequence so the next level runs with them.
                                lparResults = MatchResult.SingleElementSequence(resBSs);
                            }
                            else
                            {
                                // Present on one side only: yield break ends the whole
                                // enumeration, not just this branch. The condition depends only on
                                // the node and the matcher, never on the bindings, so it is met on
                                // the first pass and nothing is yielded.
                                yield break;
                            }

                            foreach (var resBs27 in lparResults)
                            {
                                resBSs = resBs27;
                                // DefinitionDatatype is required, so its results drive this loop
                                // directly without a presence branch.
                                foreach (var resBs45 in DefinitionDatatypePropMatcher.MultiMatchCompound(n.DefinitionDatatype, resBSs, ctxt))
                                {
                                    resBSs = resBs45;
                                    IEnumerable<IMatchResult> notResults;
                                    if (n.Not.HasValue && NotPropMatcher.Specified)
                                    {
                                        notResults = NotPropMatcher.Matcher.MultiMatchAtom(n.Not.Value, resBSs, ctxt);
                                    }
                                    else if (!n.Not.HasValue && !NotPropMatcher.Specified)
                                    {
                                        notResults = MatchResult.SingleElementSequence(resBSs);
                                    }
                                    else
                                    {
                                        // As with Lpar, a Not presence mismatch stops the whole
                                        // enumeration.
                                        yield break;
                                    }

                                    foreach (var resBs54 in notResults)
                                    {
                                        resBSs = resBs54;
                                        IEnumerable<IMatchResult> nullResults;
                                        if (n.Null.HasValue && NullPropMatcher.Specified)
                                        {
                                            nullResults = NullPropMatcher.Matcher.MultiMatchAtom(n.Null.Value, resBSs, ctxt);
                                        }
                                        else if (!n.Null.HasValue && !NullPropMatcher.Specified)
                                        {
                                            nullResults = MatchResult.SingleElementSequence(resBSs);
                                        }
                                        else
                                        {
                                            // A Null presence mismatch stops the whole
                                            // enumeration.
                                            yield break;
                                        }

                                        foreach (var resBs63 in nullResults)
                                        {
                                            resBSs = resBs63;
                                            IEnumerable<IMatchResult> rparResults;
                                            if (n.Rpar.HasValue && RparPropMatcher.Specified)
                                            {
                                                rparResults = RparPropMatcher.Matcher.MultiMatchAtom(n.Rpar.Value, resBSs, ctxt);
                                            }
                                            else if (!n.Rpar.HasValue && !RparPropMatcher.Specified)
                                            {
                                                rparResults = MatchResult.SingleElementSequence(resBSs);
                                            }
                                            else
                                            {
                                                // An Rpar presence mismatch stops the whole
                                                // enumeration.
                                                yield break;
                                            }

                                            foreach (var resBs72 in rparResults)
                                            {
                                                resBSs = resBs72;
                                                // Each binding that has passed all six property
                                                // levels is yielded as one complete match.
                                                yield return resBSs;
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
            /// Writes the six property clauses in the same order that Match checks them, using the
            /// same layout as OraSubProgramSpecMatcher: a type header, the parenthesised @`_.Name`
            /// clauses joined by '&amp;', and two closing parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraCreateTypeArrayOrTableDefinition _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.DefinitionStart` :");
                DefinitionStartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DefinitionDatatype` :");
                DefinitionDatatypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Null` :");
                NullPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }


        }

        /// <summary>
        /// Matches an OraCreateTypeBody node whose seven properties are all optional. Force is
        /// matched as an atom and the other six as compounds.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class OraCreateTypeBodyMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Takes one OptionMatcher per property; each one's Specified flag states whether the
            /// property must be present or absent on the node.
            /// </summary>
            public OraCreateTypeBodyMatcher(OptionMatcher ForcePropMatcher, OptionMatcher OidClausePropMatcher, OptionMatcher SharingClausePropMatcher, OptionMatcher DefaultCollationClausePropMatcher, OptionMatcher TypePropertyPropMatcher, OptionMatcher TypeDefinitionPropMatcher, OptionMatcher OptionListPropMatcher)
            {
                this.ForcePropMatcher = ForcePropMatcher;
                this.OidClausePropMatcher = OidClausePropMatcher;
                this.SharingClausePropMatcher = SharingClausePropMatcher;
                this.DefaultCollationClausePropMatcher = DefaultCollationClausePropMatcher;
                this.TypePropertyPropMatcher = TypePropertyPropMatcher;
                this.TypeDefinitionPropMatcher = TypeDefinitionPropMatcher;
                this.OptionListPropMatcher = OptionListPropMatcher;
            }

            private OptionMatcher ForcePropMatcher;
            private OptionMatcher OidClausePropMatcher;
            private OptionMatcher SharingClausePropMatcher;
            private OptionMatcher DefaultCollationClausePropMatcher;
            private OptionMatcher TypePropertyPropMatcher;
            private OptionMatcher TypeDefinitionPropMatcher;
            private OptionMatcher OptionListPropMatcher;

            /// <summary>
            /// Checks the seven optional properties in declaration order under the presence rule:
            /// both present goes to the inner matcher, both absent succeeds, and present on one
            /// side fails and is returned at once.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraCreateTypeBody)
                {
                    var n = (OraCreateTypeBody)compound;
                    var returnValue = new MatchResult(true);

                    IMatchResult currentMr;

                    // Force is the only property of this node that is matched as an atom.
                    if (n.Force.HasValue && ForcePropMatcher.Specified)
                    {
                        currentMr = ForcePropMatcher.Matcher.MatchAtom(n.Force.Value);
                    }
                    else if (!n.Force.HasValue && !ForcePropMatcher.Specified)
                    {
                        currentMr = new MatchResult(true);
                    }
                    else
                    {
                        currentMr = MatchResult.Fail;

                        }

                    if (!currentMr.Success)
                    {
                        return currentMr;
                    }

                    returnValue = returnValue.Combine(currentMr);

                    // From OidClause onward each present property is matched as a compound node.
                    if (n.OidClause.HasValue && OidClausePropMatcher.Specified)
                    {
                        currentMr = OidClausePropMatcher.Matcher.MatchCompound(n.OidClause.Value);
                    }
                    else if (!n.OidClause.HasValue && !OidClausePropMatcher.Specified)
                    {
                        currentMr = new MatchResult(true);
                    }
                    else
                    {
                        currentMr = MatchResult.Fail;

                        }

                    if (!currentMr.Success)
                    {
                        return currentMr;
                    }

                    returnValue = returnValue.Combine(currentMr);

                    if (n.SharingClause.HasValue && SharingClausePropMatcher.Specified)
                    {
                        currentMr = SharingClausePropMatcher.Matcher.MatchCompound(n.SharingClause.Value);
                    }
                    else if (!n.SharingClause.HasValue && !SharingClausePropMatcher.Specified)
                    {
                        currentMr = new MatchResult(true);
                    }
                    else
                    {
                        currentMr = MatchResult.Fail;

                        }

                    if (!currentMr.Success)
                    {
                        return currentMr;
                    }

                    returnValue = returnValue.Combine(currentMr);

                    if (n.DefaultCollationClause.HasValue && DefaultCollationClausePropMatcher.Specified)
                    {
                        currentMr = DefaultCollationClausePropMatcher.Matcher.MatchCompound(n.DefaultCollationClause.Value);
                    }
                    else if (!n.DefaultCollationClause.HasValue && !DefaultCollationClausePropMatcher.Specified)
                    {
                        currentMr = new MatchResult(true);
                    }
                    else
                    {
                        currentMr = MatchResult.Fail;

                        }

                    if (!currentMr.Success)
                    {
                        return currentMr;
                    }

                    returnValue = returnValue.Combine(currentMr);

                    if (n.TypeProperty.HasValue && TypePropertyPropMatcher.Specified)
                    {
                        currentMr = TypePropertyPropMatcher.Matcher.MatchCompound(n.TypeProperty.Value);
                    }
                    else if (!n.TypeProperty.HasValue && !TypePropertyPropMatcher.Specified)
                    {
                        currentMr = new MatchResult(true);
                    }
                    else
                    {
                        currentMr = MatchResult.Fail;

                        }

                    if (!currentMr.Success)
                    {
                        return currentMr;
                    }

                    returnValue = returnValue.Combine(currentMr);

                    if (n.TypeDefinition.HasValue && TypeDefinitionPropMatcher.Specified)
                    {
                        currentMr = TypeDefinitionPropMatcher.Matcher.MatchCompound(n.TypeDefinition.Value);
                    }
                    else if (!n.TypeDefinition.HasValue && !TypeDefinitionPropMatcher.Specified)
                    {
                        currentMr = new MatchResult(true);
                    }
                    else
                    {
                        currentMr = MatchResult.Fail;

                        }

                    if (!currentMr.Success)
                    {
                        return currentMr;
                    }

                    returnValue = returnValue.Combine(currentMr);

                    // OptionList is the last property checked; a mismatch here still discards all
                    // earlier successes.
                    if (n.OptionList.HasValue && OptionListPropMatcher.Specified)
                    {
                        currentMr = OptionListPropMatcher.Matcher.MatchCompound(n.OptionList.Value);
                    }
                    else if (!n.OptionList.HasValue && !OptionListPropMatcher.Specified)
                    {
                        currentMr = new MatchResult(true);
                    }
                    else
                    {
                        currentMr = MatchResult.Fail;

                        }

                    if (!currentMr.Success)
                    {
                        return currentMr;
                    }

                    returnValue = returnValue.Combine(currentMr);

                    // Reached only when all seven properties passed; the result combines every
                    // per-property result.
                    return returnValue;
                }
                else
                {
                    // A node of any other type fails.
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Enumerates matches through seven nested loops, one per optional property in
            /// declaration order, yielding only from the innermost loop. A property that both sides
            /// leave out adds exactly one pass with unchanged bindings, so with every property
            /// absent on both sides the method yields currBs once.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult resBSs = currBs;
                if (compound is OraCreateTypeBody)
                {
                    var n = (OraCreateTypeBody)compound;

                    IEnumerable<IMatchResult> forceResults;
                    if (n.Force.HasValue && ForcePropMatcher.Specified)
                    {
                        forceResults = ForcePropMatcher.Matcher.MultiMatchAtom(n.Force.Value, resBSs, ctxt);
                    }
                    else if (!n.Force.HasValue && !ForcePropMatcher.Specified)
                    {
                        forceResults = MatchResult.SingleElementSequence(resBSs);
                    }
                    else
                    {
                        // A Force presence mismatch ends the enumeration before any loop starts,
                        // so nothing is yielded.
                        yield break;
                    }

                    foreach (var resBs144 in forceResults)
                    {
                        // Each level sets resBSs from its own loop item, so sibling branches do
                        // not share bindings changed at deeper levels.
                        resBSs = resBs144;
                        IEnumerable<IMatchResult> oidClauseResults;
                        if (n.OidClause.HasValue && OidClausePropMatcher.Specified)
                        {
                            oidClauseResults = OidClausePropMatcher.Matcher.MultiMatchCompound(n.OidClause.Value, resBSs, ctxt);
                        }
                        else if (!n.OidClause.HasValue && !OidClausePropMatcher.Specified)
                        {
                            oidClauseResults = MatchResult.SingleElementSequence(resBSs);
                        }
                        else
                        {
                            // As at every level below, a presence mismatch ends the whole
                            // enumeration rather than skipping one branch; the test does not
                            // depend on the bindings, so it stops on the first pass.
                            yield break;
                        }

                        foreach (var resBs153 in oidClauseResults)
                        {
                            resBSs = resBs153;
                            IEnumerable<IMatchResult> sharingClauseResults;
                            if (n.SharingClause.HasValue && SharingClausePropMatcher.Specified)
                            {
                                sharingClauseResults = SharingClausePropMatcher.Matcher.MultiMatchCompound(n.SharingClause.Value, resBSs, ctxt);
                            }
                            else if (!n.SharingClause.HasValue && !SharingClausePropMatcher.Specified)
                            {
                                sharingClauseResults = MatchResult.SingleElementSequence(resBSs);
                            }
                            else
                            {
                                yield break;
                            }

                            foreach (var resBs162 in sharingClauseResults)
                            {
                                resBSs = resBs162;
                                IEnumerable<IMatchResult> defaultCollationClauseResults;
                                if (n.DefaultCollationClause.HasValue && DefaultCollationClausePropMatcher.Specified)
                                {
                                    defaultCollationClauseResults = DefaultCollationClausePropMatcher.Matcher.MultiMatchCompound(n.DefaultCollationClause.Value, resBSs, ctxt);
                                }
                                else if (!n.DefaultCollationClause.HasValue && !DefaultCollationClausePropMatcher.Specified)
                                {
                                    defaultCollationClauseResults = MatchResult.SingleElementSequence(resBSs);
                                }
                                else
                                {
                                    yield break;
                                }

                                foreach (var resBs171 in defaultCollationClauseResults)
                                {
                                    resBSs = resBs171;
                                    IEnumerable<IMatchResult> typePropertyResults;
                                    if (n.TypeProperty.HasValue && TypePropertyPropMatcher.Specified)
                                    {
                                        typePropertyResults = TypePropertyPropMatcher.Matcher.MultiMatchCompound(n.TypeProperty.Value, resBSs, ctxt);
                                    }
                                    else if (!n.TypeProperty.HasValue && !TypePropertyPropMatcher.Specified)
                                    {
                                        typePropertyResults = MatchResult.SingleElementSequence(resBSs);
                                    }
                                    else
                                    {
                                        yield break;
                                    }

                                    foreach (var resBs180 in typePropertyResults)
                                    {
                                        resBSs = resBs180;
                                        IEnumerable<IMatchResult> typeDefinitionResults;
                                        if (n.TypeDefinition.HasValue && TypeDefinitionPropMatcher.Specified)
                                        {
                                            typeDefinitionResults = TypeDefinitionPropMatcher.Matcher.MultiMatchCompound(n.TypeDefinition.Value, resBSs, ctxt);
                                        }
                                        else if (!n.TypeDefinition.HasValue && !TypeDefinitionPropMatcher.Specified)
                                        {
                                            typeDefinitionResults = MatchResult.SingleElementSequence(resBSs);
                                        }
                                        else
                                        {
                                            yield break;
                                        }

                                        foreach (var resBs189 in typeDefinitionResults)
                                        {
                                            resBSs = resBs189;
                                            IEnumerable<IMatchResult> optionListResults;
                                            if (n.OptionList.HasValue && OptionListPropMatcher.Specified)
                                            {
                                                optionListResults = OptionListPropMatcher.Matcher.MultiMatchCompound(n.OptionList.Value, resBSs, ctxt);
                                            }
                                            else if (!n.OptionList.HasValue && !OptionListPropMatcher.Specified)
                                            {
                                                optionListResults = MatchResult.SingleElementSequence(resBSs);
                                            }
                                            else
                                            {
                                                yield break;
                                            }

                                            foreach (var resBs198 in optionListResults)
                                            {
                                                resBSs = resBs198;
                                                // Yields each binding that passed all seven
                                                // properties.
                                                yield return resBSs;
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
            /// Writes the type header and the seven property clauses joined by '&amp;', in the same
            /// order Match uses.
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraCreateTypeBody _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Force` :");
                ForcePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OidClause` :");
                OidClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SharingClause` :");
                SharingClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DefaultCollationClause` :");
                DefaultCollationClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TypeProperty` :");
                TypePropertyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TypeDefinition` :");
                TypeDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OptionList` :");
                OptionListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an OraCreateTypeObjectDefinition node through its single required DefinitionBody
        /// property.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class OraCreateTypeObjectDefinitionMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// The one child matcher decides the whole match for a node of this type.
            /// </summary>
            public OraCreateTypeObjectDefinitionMatcher(IMatcher DefinitionBodyPropMatcher)
            {
                this.DefinitionBodyPropMatcher = DefinitionBodyPropMatcher;
            }

            private IMatcher DefinitionBodyPropMatcher;

            /// <summary>
            /// With one property, the result is the DefinitionBody result combined into a plain
            /// success, or that property's failing result as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraCreateTypeObjectDefinition)
                {
                    var n = (OraCreateTypeObjectDefinition)compound;
                    var returnValue = new MatchResult(true);

                    IMatchResult currentMr;
                    // DefinitionBody is required and is matched as a compound without a presence
                    // test.
                    currentMr = DefinitionBodyPropMatcher.MatchCompound(n.DefinitionBody);

                    if (!currentMr.Success)
                    {
                        return currentMr;
                    }

                    returnValue = returnValue.Combine(currentMr);

                    return returnValue;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Yields one result for each binding the DefinitionBody matcher yields from currBs; a
            /// node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult resBSs = currBs;
                if (compound is OraCreateTypeObjectDefinition)
                {
                    var n = (OraCreateTypeObjectDefinition)compound;
                    foreach (var resBs218 in DefinitionBodyPropMatcher.MultiMatchCompound(n.DefinitionBody, resBSs, ctxt))
                    {
                        resBSs = resBs218;
                        yield return resBSs;
                    }
                }
            }


            /// <summary>
            /// Writes a single clause for DefinitionBody, so no '&amp;' separator is written.
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraCreateTypeObjectDefinition _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.DefinitionBody` :");
                DefinitionBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }


        }

        /// <summary>
        /// Matches an OraCreateTypeOidClause node through its single ObjectIdentifier property,
        /// which is matched as an atom.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class OraCreateTypeOidClauseMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// The one child matcher decides the whole match for a node of this type.
            /// </summary>
            public OraCreateTypeOidClauseMatcher(IMatcher ObjectIdentifierPropMatcher)
            {
                this.ObjectIdentifierPropMatcher = ObjectIdentifierPropMatcher;
            }

            private IMatcher ObjectIdentifierPropMatcher;

            /// <summary>
            /// Returns the ObjectIdentifier failure unchanged, or that result combined into a plain
            /// success; a node of another type fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraCreateTypeOidClause)
                {
                    var n = (OraCreateTypeOidClause)compound;
                    var returnValue = new MatchResult(true);

                    IMatchResult currentMr;
                    // ObjectIdentifier is an atom with no presence test, unlike the compound
                    // properties of the other matchers here.
                    currentMr = ObjectIdentifierPropMatcher.MatchAtom(n.ObjectIdentifier);

                    if (!currentMr.Success)
                    {
                        return currentMr;
                    }

                    returnValue = returnValue.Combine(currentMr);

                    return returnValue;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Passes each binding produced by matching ObjectIdentifier from currBs straight
            /// through; a node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult resBSs = currBs;
                if (compound is OraCreateTypeOidClause)
                {
                    var n = (OraCreateTypeOidClause)compound;
                    foreach (var resBs219 in ObjectIdentifierPropMatcher.MultiMatchAtom(n.ObjectIdentifier, resBSs, ctxt))
                    {
                        resBSs = resBs219;
                        yield return resBSs;
                    }
                }
            }


            /// <summary>
            /// Writes a single clause for ObjectIdentifier inside the type header, with no '&amp;'
            /// separator.
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraCreateTypeOidClause _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.ObjectIdentifier` :");
                ObjectIdentifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");
            }


        }
    }
}
