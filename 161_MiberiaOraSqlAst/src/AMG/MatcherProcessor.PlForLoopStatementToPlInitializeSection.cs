/*
 * Matchers for several Oracle PL AST node types: FORALL statements, FOR loops, function
 * declarations and definitions, function description items, function headings, and initialize
 * sections. Each matcher first checks that the compound is its node type, then tests that node's
 * properties in a fixed order, using one sub-matcher per property. Match stops at the first
 * property that fails. MultiMatchCompound nests one enumeration per property, passing each result
 * into the next level, so it yields every complete combination of alternatives.
 * GenerateMatchinePattern writes the same structure as text, with the properties in the same
 * order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using static Zenletia.Common.Tools.Matching.ChoiceMatcher;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraPlForAllStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Tests Index, BoundsClause, Save, Exceptions and DmlStatement in that order. The
            /// first failure is returned as is, and later properties are not tried. If all of them
            /// match, the result is every property's result combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlForAllStatement c)
                {
                    IMatchResult rslt;
                    // The seed is an empty success, so the first Combine has something to fold
                    // into. When all five properties match, ret carries the contribution of each
                    // one.
                    IMatchResult ret = new MatchResult(success: true);
                    // Match Index property
                    rslt = IndexPropMatcher.MatchCompound(c.Index);
                    // The failing sub-result is returned rather than MatchResult.Fail, so the
                    // caller gets the sub-matcher's own failure.
                    if (!rslt.Success) return rslt;
                    ret = ret.Combine(rslt);
                    // Match BoundsClause property
                    rslt = BoundsClausePropMatcher.MatchCompound(c.BoundsClause);
                    if (!rslt.Success) return rslt;
                    ret = ret.Combine(rslt);
                    // Match Save property
                    if (c.Save.HasValue && SavePropMatcher.Specified)
                        rslt = SavePropMatcher.Matcher.MatchAtom(c.Save.Value);
                    else if (!c.Save.HasValue && !SavePropMatcher.Specified)
                        rslt = new MatchResult(success: true);
                    else
                        rslt = MatchResult.Fail;
                    // Save is optional, and the three-way test above matches it only when the node
                    // and the pattern agree on whether it is present. If the value is present and
                    // the option is specified, the value goes to the option's matcher. If both are
                    // absent, the result is a plain success. Otherwise it fails. For example, a
                    // node with no Save value checked against a pattern that specifies one gives
                    // Fail.
                    if (!rslt.Success) return rslt;
                    ret = ret.Combine(rslt);
                    // Match Exceptions property
                    if (c.Exceptions.HasValue && ExceptionsPropMatcher.Specified)
                        rslt = ExceptionsPropMatcher.Matcher.MatchAtom(c.Exceptions.Value);
                    else if (!c.Exceptions.HasValue && !ExceptionsPropMatcher.Specified)
                        rslt = new MatchResult(success: true);
                    else
                        rslt = MatchResult.Fail;
                    // Exceptions follows the same presence rule as Save; only a present value is
                    // passed to MatchAtom.
                    if (!rslt.Success) return rslt;
                    ret = ret.Combine(rslt);
                    // Match DmlStatement property
                    rslt = DmlStatementPropMatcher.MatchCompound(c.DmlStatement);
                    // DmlStatement is checked last, so reaching the return below means all five
                    // properties matched.
                    if (!rslt.Success) return rslt;
                    ret = ret.Combine(rslt);
                    return ret;
                }
                // Any compound of another type fails here, whatever its properties are.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields every way all five properties can match together. Each nested loop starts
            /// from a result produced by the level above it, and only complete chains are yielded.
            /// Nothing is yielded for a compound of another type. The method is an iterator, so a
            /// caller that stops enumerating early never makes the deeper matchers produce their
            /// remaining alternatives.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // One local is reused by every level. Each level assigns it just before calling
                // the next matcher, so the deeper matcher always receives the current level's
                // result. When an outer loop moves to its next alternative, it overwrites context
                // before using it again.
                IMatchResult context = currBs;
                if (compound is OraPlForAllStatement c)
                {
                    foreach (var rmi0 in IndexPropMatcher.MultiMatchCompound(c.Index, context, ctxt))
                    {
                        context = rmi0;
                        foreach (var rmi1 in BoundsClausePropMatcher.MultiMatchCompound(c.BoundsClause, context, ctxt))
                        {
                            context = rmi1;
                            IEnumerable<IMatchResult> rslt5;
                            // If the presence test fails, yield break ends the whole enumeration,
                            // not just this branch. The test depends only on c and
                            // SavePropMatcher.Specified, so it would fail the same way for every
                            // other Index or BoundsClause alternative. When both sides are absent,
                            // SingleElementSequence passes the current context through as the only
                            // alternative, and the chain continues unchanged.
                            if (c.Save.HasValue && SavePropMatcher.Specified)
                                rslt5 = SavePropMatcher.Matcher.MultiMatchAtom(c.Save.Value, context, ctxt);
                            else if (!c.Save.HasValue && !SavePropMatcher.Specified)
                                rslt5 = MatchResult.SingleElementSequence(context);
                            else
                                yield break;
                            foreach (var rmi6 in rslt5)
                            { 
                                IEnumerable<IMatchResult> rslt8;
                                context = rmi6;
                                // Exceptions uses the same presence rule and the same yield break
                                // as Save.
                                if (c.Exceptions.HasValue && ExceptionsPropMatcher.Specified)
                                    rslt8 = ExceptionsPropMatcher.Matcher.MultiMatchAtom(c.Exceptions.Value, context, ctxt);
                                else if (!c.Exceptions.HasValue && !ExceptionsPropMatcher.Specified)
                                    rslt8 = MatchResult.SingleElementSequence(context);
                                else
                                    yield break;
                                foreach (var rmi9 in rslt8)
                                {
                                    context = rmi9;
                                    // Worked count: with 2 Index alternatives, 1 BoundsClause
                                    // alternative for each, Save and Exceptions absent on both
                                    // sides, and 2 DmlStatement alternatives for each, this method
                                    // yields 2 × 1 × 1 × 1 × 2 = 4 results, in outer-loop order.
                                    foreach (var rmi11 in DmlStatementPropMatcher.MultiMatchCompound(c.DmlStatement, context, ctxt))
                                    {
                                        context = rmi11;
                                        // Each yielded value ends one full chain, so it reflects
                                        // matches for all five properties.
                                        yield return context;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the type name with `_` standing for the node, then one (@`_.Prop` :
            /// sub-pattern) group per property, in the order Match uses. The sub-matchers append
            /// their own patterns into the same builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlForAllStatement _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.Index` :");
                    IndexPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The & between groups means every property clause must hold.
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.BoundsClause` :");
                    BoundsClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.Save` :");
                    SavePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.Exceptions` :");
                    ExceptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.DmlStatement` :");
                    DmlStatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The last two parentheses close the group opened after the colon, then the
                // outermost group.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a FOR loop node with two required properties, Iterator and then BasicLoop.
        /// Neither one is optional.
        /// </summary>
        public class OraPlForLoopStatementMatcher : BaseTypeMatcher
        {
            private IMatcher IteratorPropMatcher;
            private IMatcher BasicLoopPropMatcher;

            /// <summary>
            /// The sub-matchers are stored as given. Every matching method calls them directly,
            /// without a null check.
            /// </summary>
            public OraPlForLoopStatementMatcher(IMatcher IteratorPropMatcher, IMatcher BasicLoopPropMatcher)
            {
                this.IteratorPropMatcher = IteratorPropMatcher;
                this.BasicLoopPropMatcher = BasicLoopPropMatcher;
            }

            /// <summary>
            /// Iterator is tested before BasicLoop. If Iterator fails, its failing result is
            /// returned and BasicLoop is never tried.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlForLoopStatement c)
                {
                    IMatchResult rslt;
                    IMatchResult ret = new MatchResult(success: true);
                    // Match Iterator property
                    rslt = IteratorPropMatcher.MatchCompound(c.Iterator);
                    if (!rslt.Success) return rslt;
                    ret = ret.Combine(rslt);
                    // Match BasicLoop property
                    rslt = BasicLoopPropMatcher.MatchCompound(c.BasicLoop);
                    if (!rslt.Success) return rslt;
                    ret = ret.Combine(rslt);
                    return ret;
                }
                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields one result for each BasicLoop alternative found under each Iterator
            /// alternative. If Iterator produces no alternatives, nothing is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult context = currBs;
                if (compound is OraPlForLoopStatement c)
                {
                    foreach (var rmi0 in IteratorPropMatcher.MultiMatchCompound(c.Iterator, context, ctxt))
                    {
                        context = rmi0;
                        foreach (var rmi1 in BasicLoopPropMatcher.MultiMatchCompound(c.BasicLoop, context, ctxt))
                        {
                            context = rmi1;
                            yield return context;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlForLoopStatement _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.Iterator` :");
                    IteratorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BasicLoop` :");
                BasicLoopPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a function declaration node: a required Heading, a Properties sequence, and an
        /// optional RoutineBody.
        /// </summary>
        public class OraPlFunctionDeclarationMatcher : BaseTypeMatcher
        {
            private IMatcher HeadingPropMatcher;
            /// <summary>
            /// A sequence matcher over the node's property clauses, called with a start position
            /// rather than a single element.
            /// </summary>
            private ISeqMatcher<IOraPropertyClause> PropertiesPropMatcher;
            /// <summary>
            /// An option matcher: Specified says whether the pattern expects a RoutineBody, and
            /// Matcher tests that body when both sides have one.
            /// </summary>
            private OptionMatcher RoutineBodyPropMatcher;

            public OraPlFunctionDeclarationMatcher(IMatcher HeadingPropMatcher, ISeqMatcher<IOraPropertyClause> PropertiesPropMatcher, OptionMatcher RoutineBodyPropMatcher)
            {
                this.HeadingPropMatcher = HeadingPropMatcher;
                this.PropertiesPropMatcher = PropertiesPropMatcher;
                this.RoutineBodyPropMatcher = RoutineBodyPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlFunctionDeclaration c)
                {
                    IMatchResult rslt;
                    IMatchResult ret = new MatchResult(success: true);
                    // Match Heading property
                    rslt = HeadingPropMatcher.MatchCompound(c.Heading);
                    if (!rslt.Success) return rslt;
                    ret = ret.Combine(rslt);
                    // Match Properties property
                    rslt = PropertiesPropMatcher.Match(0, c.Properties);
                    if (!rslt.Success) return rslt;
                    ret = ret.Combine(rslt);
                    // Match RoutineBody property
                    if (c.RoutineBody.HasValue && RoutineBodyPropMatcher.Specified)
                        rslt = RoutineBodyPropMatcher.Matcher.MatchCompound(c.RoutineBody.Value);
                    else if (!c.RoutineBody.HasValue && !RoutineBodyPropMatcher.Specified)
                        rslt = new MatchResult(success: true);
                    else
                        rslt = MatchResult.Fail;
                    // RoutineBody uses the same presence rule as other optional properties. Here
                    // the value is a compound, so it goes to MatchCompound.
                    if (!rslt.Success) return rslt;
                    ret = ret.Combine(rslt);
                    return ret;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult context = currBs;
                if (compound is OraPlFunctionDeclaration c)
                {
                    foreach (var rmi0 in HeadingPropMatcher.MultiMatchCompound(c.Heading, context, ctxt))
                    {
                        context = rmi0;
                        // The sequence matcher can yield several alternatives for the same list,
                        // and each one feeds the RoutineBody step separately.
                        foreach (var rmi1 in PropertiesPropMatcher.MultiMatch(0, c.Properties, context, ctxt))
                        {
                            context = rmi1;
                            IEnumerable<IMatchResult> rslt5;
                            // A presence mismatch ends the enumeration outright, because it does
                            // not depend on which Heading or Properties alternative is current.
                            if (c.RoutineBody.HasValue && RoutineBodyPropMatcher.Specified)
                                rslt5 = RoutineBodyPropMatcher.Matcher.MultiMatchCompound(c.RoutineBody.Value, context, ctxt);
                            else if (!c.RoutineBody.HasValue && !RoutineBodyPropMatcher.Specified)
                                rslt5 = MatchResult.SingleElementSequence(context);
                            else
                                yield break;
                            foreach (var rmi6 in rslt5)
                            {
                                context = rmi6;
                                yield return context;
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlFunctionDeclaration _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.Heading` :");
                    HeadingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.Properties` :");
                    PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.RoutineBody` :");
                    RoutineBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a function definition node. Every member mirrors the declaration matcher above;
        /// only the node type accepted by the type checks differs.
        /// </summary>
        public class OraPlFunctionDefinitionMatcher : BaseTypeMatcher
        {
            private IMatcher HeadingPropMatcher;
            private ISeqMatcher<IOraPropertyClause> PropertiesPropMatcher;
            private OptionMatcher RoutineBodyPropMatcher;

            public OraPlFunctionDefinitionMatcher(IMatcher HeadingPropMatcher, ISeqMatcher<IOraPropertyClause> PropertiesPropMatcher, OptionMatcher RoutineBodyPropMatcher)
            {
                this.HeadingPropMatcher = HeadingPropMatcher;
                this.PropertiesPropMatcher = PropertiesPropMatcher;
                this.RoutineBodyPropMatcher = RoutineBodyPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlFunctionDefinition c)
                {
                    IMatchResult rslt;
                    IMatchResult ret = new MatchResult(success: true);
                    // Match Heading property
                    rslt = HeadingPropMatcher.MatchCompound(c.Heading);
                    if (!rslt.Success) return rslt;
                    ret = ret.Combine(rslt);
                    // Match Properties property
                    rslt = PropertiesPropMatcher.Match(0, c.Properties);
                    if (!rslt.Success) return rslt;
                    ret = ret.Combine(rslt);
                    // Match RoutineBody property
                    if (c.RoutineBody.HasValue && RoutineBodyPropMatcher.Specified)
                        rslt = RoutineBodyPropMatcher.Matcher.MatchCompound(c.RoutineBody.Value);
                    else if (!c.RoutineBody.HasValue && !RoutineBodyPropMatcher.Specified)
                        rslt = new MatchResult(success: true);
                    else
                        rslt = MatchResult.Fail;
                    if (!rslt.Success) return rslt;
                    ret = ret.Combine(rslt);
                    return ret;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult context = currBs;
                if (compound is OraPlFunctionDefinition c)
                {
                    foreach (var rmi0 in HeadingPropMatcher.MultiMatchCompound(c.Heading, context, ctxt))
                    {
                        context = rmi0;
                        foreach (var rmi1 in PropertiesPropMatcher.MultiMatch(0, c.Properties, context, ctxt))
                        {
                            context = rmi1;
                            IEnumerable<IMatchResult> rslt5;
                            // A presence mismatch on RoutineBody ends the enumeration; when both
                            // sides are absent, the current context passes through unchanged.
                            if (c.RoutineBody.HasValue && RoutineBodyPropMatcher.Specified)
                                rslt5 = RoutineBodyPropMatcher.Matcher.MultiMatchCompound(c.RoutineBody.Value, context, ctxt);
                            else if (!c.RoutineBody.HasValue && !RoutineBodyPropMatcher.Specified)
                                rslt5 = MatchResult.SingleElementSequence(context);
                            else
                                yield break;
                            foreach (var rmi6 in rslt5)
                            {
                                context = rmi6;
                                yield return context;
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlFunctionDefinition _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.Heading` :");
                    HeadingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.Properties` :");
                    PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.RoutineBody` :");
                    RoutineBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a function description item through one choice-valued property,
        /// KeywordOrResultClause.
        /// </summary>
        public class OraPlFunctionDescriptionItemMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The choice matcher's Kind says which alternative the pattern expects. Its Matcher
            /// then tests the value of that alternative.
            /// </summary>
            private ChoiceMatcher KeywordOrResultClausePropMatcher;

            public OraPlFunctionDescriptionItemMatcher(ChoiceMatcher KeywordOrResultClausePropMatcher)
            {
                this.KeywordOrResultClausePropMatcher = KeywordOrResultClausePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlFunctionDescriptionItem c)
                {
                    IMatchResult rslt;
                    IMatchResult ret = new MatchResult(success: true);
                    // The node's Kind must first equal the matcher's Kind. Kind 1 then sends
                    // Value1 to MatchAtom, and Kind 2 sends Value2 to MatchCompound. Any other
                    // Kind fails even when the two Kinds are equal. For example, a node of Kind 2
                    // against a matcher of Kind 1 fails without reaching either value.
                    if (c.KeywordOrResultClause.Kind == KeywordOrResultClausePropMatcher.Kind)
                        if (c.KeywordOrResultClause.Kind == 1)
                            rslt = KeywordOrResultClausePropMatcher.Matcher.MatchAtom(c.KeywordOrResultClause.Value1);
                        else if (c.KeywordOrResultClause.Kind == 2)
                            rslt = KeywordOrResultClausePropMatcher.Matcher.MatchCompound(c.KeywordOrResultClause.Value2);
                        else
                            rslt = MatchResult.Fail;
                    else
                        rslt = MatchResult.Fail;
                    if (!rslt.Success) return rslt;
                    ret = ret.Combine(rslt);
                    return ret;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult context = currBs;
                if (compound is OraPlFunctionDescriptionItem c)
                {
                    // If the Kinds differ, nothing is yielded. If they agree but are neither 1 nor
                    // 2, yield break also ends the sequence empty.
                    if (c.KeywordOrResultClause.Kind == KeywordOrResultClausePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> rslt2;
                        if (c.KeywordOrResultClause.Kind == 1)
                            rslt2 = KeywordOrResultClausePropMatcher.Matcher.MultiMatchAtom(c.KeywordOrResultClause.Value1, context, ctxt);
                        else if (c.KeywordOrResultClause.Kind == 2)
                            rslt2 = KeywordOrResultClausePropMatcher.Matcher.MultiMatchCompound(c.KeywordOrResultClause.Value2, context, ctxt);
                        else
                            yield break;
                        // Each alternative from the chosen value's matcher is yielded as is, since
                        // this node has no further properties.
                        foreach (var rmi3 in rslt2)
                        {
                            context = rmi3;
                            yield return context;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlFunctionDescriptionItem _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.KeywordOrResultClause` :");
                    KeywordOrResultClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a function heading in four steps: ProcedureOrFunction as an atom, Name, an
        /// optional ParametersList, then ReturnClause.
        /// </summary>
        public class OraPlFunctionHeadingMatcher : BaseTypeMatcher
        {
            private IMatcher ProcedureOrFunctionPropMatcher;
            private IMatcher NamePropMatcher;
            private OptionMatcher ParametersListPropMatcher;
            private IMatcher ReturnClausePropMatcher;

            public OraPlFunctionHeadingMatcher(IMatcher ProcedureOrFunctionPropMatcher, IMatcher NamePropMatcher, OptionMatcher ParametersListPropMatcher, IMatcher ReturnClausePropMatcher)
            {
                this.ProcedureOrFunctionPropMatcher = ProcedureOrFunctionPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.ParametersListPropMatcher = ParametersListPropMatcher;
                this.ReturnClausePropMatcher = ReturnClausePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlFunctionHeading c)
                {
                    IMatchResult rslt;
                    IMatchResult ret = new MatchResult(success: true);
                    // Match ProcedureOrFunction property
                    rslt = ProcedureOrFunctionPropMatcher.MatchAtom(c.ProcedureOrFunction);
                    if (!rslt.Success) return rslt;
                    ret = ret.Combine(rslt);
                    // Match Name property
                    rslt = NamePropMatcher.MatchCompound(c.Name);
                    if (!rslt.Success) return rslt;
                    ret = ret.Combine(rslt);
                    // Match ParametersList property
                    if (c.ParametersList.HasValue && ParametersListPropMatcher.Specified)
                        rslt = ParametersListPropMatcher.Matcher.MatchCompound(c.ParametersList.Value);
                    else if (!c.ParametersList.HasValue && !ParametersListPropMatcher.Specified)
                        rslt = new MatchResult(success: true);
                    else
                        rslt = MatchResult.Fail;
                    // ParametersList is matched only when the node and the pattern agree on
                    // whether it is present. For example, a heading with parameters fails against
                    // a pattern whose option is not specified.
                    if (!rslt.Success) return rslt;
                    ret = ret.Combine(rslt);
                    // Match ReturnClause property
                    rslt = ReturnClausePropMatcher.MatchCompound(c.ReturnClause);
                    if (!rslt.Success) return rslt;
                    ret = ret.Combine(rslt);
                    return ret;
                }
                return MatchResult.Fail;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult context = currBs;
                if (compound is OraPlFunctionHeading c)
                {
                    // The atom property uses MultiMatchAtom, and each of its alternatives starts a
                    // separate chain through the remaining three properties.
                    foreach (var rmi0 in ProcedureOrFunctionPropMatcher.MultiMatchAtom(c.ProcedureOrFunction, context, ctxt))
                    {
                        context = rmi0;
                        foreach (var rmi1 in NamePropMatcher.MultiMatchCompound(c.Name, context, ctxt))
                        {
                            context = rmi1;
                            // A presence mismatch on ParametersList ends the whole sequence,
                            // because it would fail the same way for every earlier alternative.
                            IEnumerable<IMatchResult> rslt5;
                            if (c.ParametersList.HasValue && ParametersListPropMatcher.Specified)
                                rslt5 = ParametersListPropMatcher.Matcher.MultiMatchCompound(c.ParametersList.Value, context, ctxt);
                            else if (!c.ParametersList.HasValue && !ParametersListPropMatcher.Specified)
                                rslt5 = MatchResult.SingleElementSequence(context);
                            else
                                yield break;
                            foreach (var rmi6 in rslt5)
                            {
                                context = rmi6;
                                // ReturnClause is innermost, so each result yielded below has gone
                                // through all four properties.
                                foreach (var rmi8 in ReturnClausePropMatcher.MultiMatchCompound(c.ReturnClause, context, ctxt))
                                {
                                    context = rmi8;
                                    yield return context;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// The groups are written in the same order Match tests the properties, joined with
            /// &amp; and wrapped in the outer type group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlFunctionHeading _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.ProcedureOrFunction` :");
                    ProcedureOrFunctionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.Name` :");
                    NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.ParametersList` :");
                    ParametersListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.ReturnClause` :");
                    ReturnClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class OraPlInitializeSectionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A sequence matcher for the section's statements and an option matcher for its
            /// optional exception handler clause, set once by the constructor.
            /// </summary>
            private ISeqMatcher<ISqlStatement> StatementPropMatcher;
            private OptionMatcher ExceptionHandlerClausePropMatcher;

            /// <summary>
            /// Both sub-matchers are stored as given, without a null check.
            /// </summary>
            public OraPlInitializeSectionMatcher(ISeqMatcher<ISqlStatement> StatementPropMatcher, OptionMatcher ExceptionHandlerClausePropMatcher)
            {
                this.StatementPropMatcher = StatementPropMatcher;
                this.ExceptionHandlerClausePropMatcher = ExceptionHandlerClausePropMatcher;
            }
        }
    }
}
