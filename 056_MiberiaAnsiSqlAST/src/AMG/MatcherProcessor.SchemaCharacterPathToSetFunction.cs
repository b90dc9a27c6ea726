/*
 * Matchers that test SQL syntax-tree nodes against a pattern, one matcher per node type; each
 * checks the node's runtime type and hands each property to a child matcher given to its
 * constructor. Match produces one combined result and stops at the first property whose result
 * reports no success, returning that result unchanged. MultiMatchCompound threads the incoming
 * binding state through the property matchers in declared property order, nesting one loop per
 * property so that every combination of alternatives is yielded. Optional properties go through an
 * OptionMatcher, where the node's value and the option's Specified flag must agree.
 * GenerateMatchinePattern writes pattern text that lists the properties in that same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor: BaseMatcherProcessor
    {
        #region Base compound type matchers
        #region SqlSchemaCharacterPathMatcher
        public partial class SqlSchemaCharacterPathMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates every way Character and then Path can match, starting from the binding
            /// state currBs; a compound of any other type yields nothing at all. Each Character
            /// result becomes the starting state for Path, so if Character yields 2 results and
            /// Path yields 3 for each, 6 results come out, grouped by Character result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // aux holds the latest binding state; the outer loop resets it to each Character
                // result, so state bound by one inner Path result is never carried into the next
                // outer iteration.
                IMatchResult aux = currBs;
                if (compound is SqlSchemaCharacterPath)
                {
                    SqlSchemaCharacterPath casted = (SqlSchemaCharacterPath)compound;
                    // Character is required and is matched first; each of its results seeds the
                    // Path step below.
                    foreach (IMatchResult x in CharacterPropMatcher.MultiMatchCompound(casted.Character, aux, ctxt))
                    {
                        aux = x;
                        IEnumerable<IMatchResult> sequence;
                        // Path is optional. The option's inner matcher is used only when the node
                        // actually has a Path and the pattern specifies one.
                        if (casted.Path.HasValue && PathPropMatcher.Specified)
                        {
                            sequence = PathPropMatcher.Matcher.MultiMatchCompound(casted.Path.Value, aux, ctxt);
                        }
                        else if (!(casted.Path.HasValue || PathPropMatcher.Specified))
                        {
                            // Neither the node nor the pattern has a Path, so the property counts
                            // as matched and the state from Character is handed on without a child
                            // match.
                            sequence = MatchResult.SingleElementSequence(aux);
                        }
                        else
                        {
                            // Exactly one side has a Path, e.g. a node with a Path against a
                            // pattern without one. That pairing depends only on the node and the
                            // pattern, not on x, so it would fail for every Character result;
                            // leaving the loop ends the enumeration without yielding anything.
                            break;
                        }
                        foreach (IMatchResult x0 in sequence)
                        {
                            aux = x0;
                            // Every yield is a full match of both properties built on top of
                            // currBs.
                            yield return aux;
                        }
                    }
                }
            }
            /// <summary>
            /// Appends the pattern for this node type; with child patterns A and B it writes
            /// (SqlSchemaCharacterPath _: ((@`_.Character` :A)&amp;(@`_.Path` :B))), with clauses
            /// joined by &amp; in the same order MultiMatchCompound uses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSchemaCharacterPath _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Character` :");
                CharacterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Path` :");
                PathPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region SqlSchemaCharacterSetSpecificationMatcher
        /// <summary>
        /// Matches a SqlSchemaCharacterSetSpecification through its single required CharacterSet
        /// property.
        /// </summary>
        public class SqlSchemaCharacterSetSpecificationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for CharacterSet, fixed at construction. Match, MultiMatchCompound and
            /// the pattern text all delegate to it.
            /// </summary>
            private IMatcher CharacterSetPropMatcher;
            public SqlSchemaCharacterSetSpecificationMatcher(IMatcher CharacterSetPropMatcher)
            {
                this.CharacterSetPropMatcher = CharacterSetPropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for any other node type. Otherwise it returns the
            /// CharacterSet result itself when that result reports no success, so the caller sees
            /// the child's own failure rather than a generic one.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlSchemaCharacterSetSpecification)
                {
                    // Seed for the returned value; each successful property result is folded into
                    // it with Combine.
                    result = new MatchResult(true);
                    SqlSchemaCharacterSetSpecification casted = (SqlSchemaCharacterSetSpecification)compound;
                    // This local hides the MatchResult type only inside this block; in the else
                    // branch below, MatchResult.Fail still refers to the type. Inside this block,
                    // a reference to MatchResult.Fail would resolve to the local instead.
                    IMatchResult MatchResult;
                    MatchResult = CharacterSetPropMatcher.MatchCompound(casted.CharacterSet);
                    if (!MatchResult.Success)
                    {
                        return MatchResult;
                    }
                    result = result.Combine(MatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields one result per CharacterSet alternative, each built on currBs. A different
            /// node type ends the iterator at once, giving an empty sequence rather than a failure
            /// result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult aux = currBs;
                if (compound is SqlSchemaCharacterSetSpecification)
                {
                    SqlSchemaCharacterSetSpecification casted = (SqlSchemaCharacterSetSpecification)compound;
                    foreach (IMatchResult x in CharacterSetPropMatcher.MultiMatchCompound(casted.CharacterSet, aux, ctxt))
                    {
                        aux = x;
                        yield return aux;
                    }
                }
            }
            /// <summary>
            /// With child pattern C this writes (SqlSchemaCharacterSetSpecification _:
            /// ((@`_.CharacterSet` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSchemaCharacterSetSpecification _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CharacterSet` :");
                CharacterSetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region SqlSchemaNameAuthorizationClauseMatcher
        /// <summary>
        /// Matches a SqlSchemaNameAuthorizationClause on an optional SchemaName followed by a
        /// required AuthorizationIdentifier.
        /// </summary>
        public class SqlSchemaNameAuthorizationClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// An OptionMatcher rather than a plain IMatcher because SchemaName may be absent on
            /// the node; Specified says whether the pattern expects a value, and Matcher is used
            /// only when it does.
            /// </summary>
            private OptionMatcher SchemaNamePropMatcher;
            private IMatcher AuthorizationIdentifierPropMatcher;
            public SqlSchemaNameAuthorizationClauseMatcher(OptionMatcher SchemaNamePropMatcher, IMatcher AuthorizationIdentifierPropMatcher)
            {
                this.SchemaNamePropMatcher = SchemaNamePropMatcher;
                this.AuthorizationIdentifierPropMatcher = AuthorizationIdentifierPropMatcher;
            }

            /// <summary>
            /// SchemaName is settled first. If it mismatches, the method returns before
            /// AuthorizationIdentifier is ever evaluated.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlSchemaNameAuthorizationClause)
                {
                    result = new MatchResult(true);
                    SqlSchemaNameAuthorizationClause casted = (SqlSchemaNameAuthorizationClause)compound;
                    IMatchResult propResult;
                    if (casted.SchemaName.HasValue && SchemaNamePropMatcher.Specified)
                    {
                        // Both sides have a SchemaName, so the option's inner matcher decides.
                        propResult = SchemaNamePropMatcher.Matcher.MatchCompound(casted.SchemaName.Value);
                    }
                    else if (!(casted.SchemaName.HasValue || SchemaNamePropMatcher.Specified))
                    {
                        // Both sides lack a SchemaName. This counts as a match with nothing to
                        // add.
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        // A value on only one side is a mismatch. MatchResult.Fail then goes
                        // through the Success check below and is returned.
                        propResult = MatchResult.Fail;
                    }
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    // Reached only after SchemaName succeeded. The required identifier is matched
                    // directly, without any presence check.
                    propResult = AuthorizationIdentifierPropMatcher.MatchCompound(casted.AuthorizationIdentifier);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Uses the same optional-then-required order as Match, but produces every combination:
            /// each SchemaName result seeds the AuthorizationIdentifier matcher.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult aux = currBs;
                if (compound is SqlSchemaNameAuthorizationClause)
                {
                    SqlSchemaNameAuthorizationClause casted = (SqlSchemaNameAuthorizationClause)compound;
                    IEnumerable<IMatchResult> sequence;
                    if (casted.SchemaName.HasValue && SchemaNamePropMatcher.Specified)
                    {
                        sequence = SchemaNamePropMatcher.Matcher.MultiMatchCompound(casted.SchemaName.Value, aux, ctxt);
                    }
                    else if (!(casted.SchemaName.HasValue || SchemaNamePropMatcher.Specified))
                    {
                        sequence = MatchResult.SingleElementSequence(aux);
                    }
                    else
                    {
                        // When the SchemaName presence check mismatches, no combination can
                        // succeed, so the iterator ends before AuthorizationIdentifier is matched.
                        yield break;
                    }
                    foreach (IMatchResult x in sequence)
                    {
                        aux = x;
                        // aux equals the SchemaName result x here, so each identifier match builds
                        // on the bindings that SchemaName produced.
                        foreach (IMatchResult x0 in AuthorizationIdentifierPropMatcher.MultiMatchCompound(casted.AuthorizationIdentifier, aux, ctxt))
                        {
                            aux = x0;
                            yield return aux;
                        }
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSchemaNameAuthorizationClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SchemaName` :");
                SchemaNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AuthorizationIdentifier` :");
                AuthorizationIdentifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region SqlSchemaNameClauseMatcher
        /// <summary>
        /// Matches a SqlSchemaNameClause whose only property, SchemaName, is optional.
        /// </summary>
        public class SqlSchemaNameClauseMatcher : BaseTypeMatcher
        {
            private OptionMatcher SchemaNamePropMatcher;
            public SqlSchemaNameClauseMatcher(OptionMatcher SchemaNamePropMatcher)
            {
                this.SchemaNamePropMatcher = SchemaNamePropMatcher;
            }

            /// <summary>
            /// A node with no SchemaName still matches a pattern whose option is unspecified; the
            /// result is then just the seed built below, with nothing combined into it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlSchemaNameClause)
                {
                    result = new MatchResult(true);
                    SqlSchemaNameClause casted = (SqlSchemaNameClause)compound;
                    IMatchResult propResult;
                    if (casted.SchemaName.HasValue && SchemaNamePropMatcher.Specified)
                    {
                        propResult = SchemaNamePropMatcher.Matcher.MatchCompound(casted.SchemaName.Value);
                    }
                    else if (!(casted.SchemaName.HasValue || SchemaNamePropMatcher.Specified))
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields the child's results when both sides have a SchemaName and continues with the
            /// incoming state once when both lack one. On a presence mismatch it yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult aux = currBs;
                if (compound is SqlSchemaNameClause)
                {
                    SqlSchemaNameClause casted = (SqlSchemaNameClause)compound;
                    IEnumerable<IMatchResult> sequence;
                    if (casted.SchemaName.HasValue && SchemaNamePropMatcher.Specified)
                    {
                        sequence = SchemaNamePropMatcher.Matcher.MultiMatchCompound(casted.SchemaName.Value, aux, ctxt);
                    }
                    else if (!(casted.SchemaName.HasValue || SchemaNamePropMatcher.Specified))
                    {
                        sequence = MatchResult.SingleElementSequence(aux);
                    }
                    else
                    {
                        // A mismatch between the node and the option ends the iterator before any
                        // result is yielded.
                        yield break;
                    }
                    foreach (IMatchResult x in sequence)
                    {
                        aux = x;
                        yield return aux;
                    }
                }
            }
            /// <summary>
            /// With child pattern S this writes (SqlSchemaNameClause _: ((@`_.SchemaName` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSchemaNameClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SchemaName` :");
                SchemaNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region SqlSchemaPathCharacterMatcher
        /// <summary>
        /// Matches a SqlSchemaPathCharacter, where Path is required and matched first, then
        /// Character, which is optional.
        /// </summary>
        public class SqlSchemaPathCharacterMatcher : BaseTypeMatcher
        {
            private IMatcher PathPropMatcher;
            /// <summary>
            /// Character may be absent on the node, so it is held as an OptionMatcher and checked
            /// for presence on both sides.
            /// </summary>
            private OptionMatcher CharacterPropMatcher;
            public SqlSchemaPathCharacterMatcher(IMatcher PathPropMatcher, OptionMatcher CharacterPropMatcher)
            {
                this.PathPropMatcher = PathPropMatcher;
                this.CharacterPropMatcher = CharacterPropMatcher;
            }

            /// <summary>
            /// Path is checked before Character, so a failing Path returns its own result without
            /// looking at the optional Character.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlSchemaPathCharacter)
                {
                    result = new MatchResult(true);
                    SqlSchemaPathCharacter casted = (SqlSchemaPathCharacter)compound;
                    IMatchResult propResult;
                    propResult = PathPropMatcher.MatchCompound(casted.Path);
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                    // Character is delegated only when the node has one and the pattern specifies
                    // one.
                    if (casted.Character.HasValue && CharacterPropMatcher.Specified)
                    {
                        propResult = CharacterPropMatcher.Matcher.MatchCompound(casted.Character.Value);
                    }
                    else if (!(casted.Character.HasValue || CharacterPropMatcher.Specified))
                    {
                        // Both sides lack a Character, so this step matches trivially.
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        // Exactly one side has a Character, so the node fails even though Path
                        // already matched.
                        propResult = MatchResult.Fail;
                    }
                    if (!propResult.Success)
                    {
                        return propResult;
                    }
                    result = result.Combine(propResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Each Path result seeds the optional Character step. With 3 Path results and 2
            /// Character results for each, 6 results are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult aux = currBs;
                if (compound is SqlSchemaPathCharacter)
                {
                    SqlSchemaPathCharacter casted = (SqlSchemaPathCharacter)compound;
                    foreach (IMatchResult x in PathPropMatcher.MultiMatchCompound(casted.Path, aux, ctxt))
                    {
                        aux = x;
                        IEnumerable<IMatchResult> sequence;
                        if (casted.Character.HasValue && CharacterPropMatcher.Specified)
                        {
                            sequence = CharacterPropMatcher.Matcher.MultiMatchCompound(casted.Character.Value, aux, ctxt);
                        }
                        else if (!(casted.Character.HasValue || CharacterPropMatcher.Specified))
                        {
                            sequence = MatchResult.SingleElementSequence(aux);
                        }
                        else
                        {
                            // The presence mismatch is the same for every Path result, so the
                            // first Path result already shows that nothing can match; breaking out
                            // ends the enumeration with no results.
                            break;
                        }
                        foreach (IMatchResult x0 in sequence)
                        {
                            aux = x0;
                            yield return aux;
                        }
                    }
                }
            }
            /// <summary>
            /// With child patterns P and C this writes (SqlSchemaPathCharacter _: ((@`_.Path`
            /// :P)&amp;(@`_.Character` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSchemaPathCharacter _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Path` :");
                PathPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Character` :");
                CharacterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region SqlSchemaPathSpecificationMatcher
        /// <summary>
        /// Matches a SqlSchemaPathSpecification through SchemaSequence, a sequence of SqlName
        /// elements handled by a sequence matcher rather than a single-node matcher.
        /// </summary>
        public class SqlSchemaPathSpecificationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sequence matcher over SqlName elements; unlike the other child matchers in this
            /// file, it is called with a start position.
            /// </summary>
            private ISeqMatcher<SqlName> SchemaSequencePropMatcher;
            public SqlSchemaPathSpecificationMatcher(ISeqMatcher<SqlName> SchemaSequencePropMatcher)
            {
                this.SchemaSequencePropMatcher = SchemaSequencePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlSchemaPathSpecification)
                {
                    result = new MatchResult(true);
                    SqlSchemaPathSpecification casted = (SqlSchemaPathSpecification)compound;
                    IMatchResult MatchResult;
                    // Matching begins at position 0 of SchemaSequence. A failing result is
                    // returned as-is, the same way as for single-node properties.
                    MatchResult = SchemaSequencePropMatcher.Match(0, casted.SchemaSequence);
                    if (!MatchResult.Success)
                    {
                        return MatchResult;
                    }
                    result = result.Combine(MatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult aux = currBs;
                if (compound is SqlSchemaPathSpecification)
                {
                    SqlSchemaPathSpecification casted = (SqlSchemaPathSpecification)compound;
                    // MultiMatch also starts at position 0 and threads currBs, so each alternative
                    // that the sequence matcher finds is yielded as a separate result.
                    foreach (IMatchResult x in SchemaSequencePropMatcher.MultiMatch(0, casted.SchemaSequence, aux, ctxt))
                    {
                        aux = x;
                        yield return aux;
                    }
                }
            }
            /// <summary>
            /// With child pattern Q this writes (SqlSchemaPathSpecification _:
            /// ((@`_.SchemaSequence` :Q))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSchemaPathSpecification _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SchemaSequence` :");
                SchemaSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region SqlSearchClauseMatcher
        /// <summary>
        /// Matches a SqlSearchClause on two required properties, RecursiveSearchOrder and then
        /// SequenceColumn.
        /// </summary>
        public class SqlSearchClauseMatcher : BaseTypeMatcher
        {
            private IMatcher RecursiveSearchOrderPropMatcher;
            private IMatcher SequenceColumnPropMatcher;
            public SqlSearchClauseMatcher(IMatcher RecursiveSearchOrderPropMatcher, IMatcher SequenceColumnPropMatcher)
            {
                this.RecursiveSearchOrderPropMatcher = RecursiveSearchOrderPropMatcher;
                this.SequenceColumnPropMatcher = SequenceColumnPropMatcher;
            }

            /// <summary>
            /// Both properties must succeed, in order. A failing RecursiveSearchOrder returns
            /// before SequenceColumn is tried, and the returned value is the first failing child
            /// result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlSearchClause)
                {
                    result = new MatchResult(true);
                    SqlSearchClause casted = (SqlSearchClause)compound;
                    IMatchResult MatchResult;
                    MatchResult = RecursiveSearchOrderPropMatcher.MatchCompound(casted.RecursiveSearchOrder);
                    if (!MatchResult.Success)
                    {
                        return MatchResult;
                    }
                    result = result.Combine(MatchResult);
                    MatchResult = SequenceColumnPropMatcher.MatchCompound(casted.SequenceColumn);
                    if (!MatchResult.Success)
                    {
                        return MatchResult;
                    }
                    result = result.Combine(MatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields every RecursiveSearchOrder result extended by every SequenceColumn result
            /// computed from it. With 2 outer alternatives and 3 inner ones for each, 6 results
            /// come out; an outer result with no inner matches contributes none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult aux = currBs;
                if (compound is SqlSearchClause)
                {
                    SqlSearchClause casted = (SqlSearchClause)compound;
                    foreach (IMatchResult x in RecursiveSearchOrderPropMatcher.MultiMatchCompound(casted.RecursiveSearchOrder, aux, ctxt))
                    {
                        aux = x;
                        // The inner matcher receives aux, which is the current outer result x, so
                        // SequenceColumn sees the bindings made by RecursiveSearchOrder.
                        foreach (IMatchResult x0 in SequenceColumnPropMatcher.MultiMatchCompound(casted.SequenceColumn, aux, ctxt))
                        {
                            aux = x0;
                            yield return aux;
                        }
                    }
                }
            }
            /// <summary>
            /// With child patterns R and S this writes (SqlSearchClause _:
            /// ((@`_.RecursiveSearchOrder` :R)&amp;(@`_.SequenceColumn` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSearchClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RecursiveSearchOrder` :");
                RecursiveSearchOrderPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SequenceColumn` :");
                SequenceColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region SqlSearchConditionMatcher
        /// <summary>
        /// Matches a SqlSearchCondition through its single required BooleanValueExpression.
        /// </summary>
        public class SqlSearchConditionMatcher : BaseTypeMatcher
        {
            private IMatcher BooleanValueExpressionPropMatcher;
            public SqlSearchConditionMatcher(IMatcher BooleanValueExpressionPropMatcher)
            {
                this.BooleanValueExpressionPropMatcher = BooleanValueExpressionPropMatcher;
            }

            /// <summary>
            /// Any other node type gives MatchResult.Fail. Otherwise the outcome is the expression
            /// matcher's result: it is returned unchanged on failure and combined into the seed on
            /// success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlSearchCondition)
                {
                    result = new MatchResult(true);
                    SqlSearchCondition casted = (SqlSearchCondition)compound;
                    IMatchResult MatchResult;
                    MatchResult = BooleanValueExpressionPropMatcher.MatchCompound(casted.BooleanValueExpression);
                    if (!MatchResult.Success)
                    {
                        return MatchResult;
                    }
                    result = result.Combine(MatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields one result per way the boolean expression matches from currBs. If the child
            /// has no alternatives, the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult aux = currBs;
                if (compound is SqlSearchCondition)
                {
                    SqlSearchCondition casted = (SqlSearchCondition)compound;
                    foreach (IMatchResult x in BooleanValueExpressionPropMatcher.MultiMatchCompound(casted.BooleanValueExpression, aux, ctxt))
                    {
                        aux = x;
                        yield return aux;
                    }
                }
            }
            /// <summary>
            /// With child pattern B this writes (SqlSearchCondition _:
            /// ((@`_.BooleanValueExpression` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSearchCondition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BooleanValueExpression` :");
                BooleanValueExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region SqlSequenceGeneratorDataTypeOptionMatcher
        /// <summary>
        /// Matches a SqlSequenceGeneratorDataTypeOption through its single required DataType
        /// property.
        /// </summary>
        public class SqlSequenceGeneratorDataTypeOptionMatcher : BaseTypeMatcher
        {
            private IMatcher DataTypePropMatcher;
            public SqlSequenceGeneratorDataTypeOptionMatcher(IMatcher DataTypePropMatcher)
            {
                this.DataTypePropMatcher = DataTypePropMatcher;
            }

            /// <summary>
            /// Type check first, then DataType. The child's failing result is passed straight back
            /// instead of MatchResult.Fail, so the caller sees the child's own outcome.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlSequenceGeneratorDataTypeOption)
                {
                    result = new MatchResult(true);
                    SqlSequenceGeneratorDataTypeOption casted = (SqlSequenceGeneratorDataTypeOption)compound;
                    IMatchResult MatchResult;
                    MatchResult = DataTypePropMatcher.MatchCompound(casted.DataType);
                    if (!MatchResult.Success)
                    {
                        return MatchResult;
                    }
                    result = result.Combine(MatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields each DataType alternative built on currBs. A node of another type gives an
            /// empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult aux = currBs;
                if (compound is SqlSequenceGeneratorDataTypeOption)
                {
                    SqlSequenceGeneratorDataTypeOption casted = (SqlSequenceGeneratorDataTypeOption)compound;
                    foreach (IMatchResult x in DataTypePropMatcher.MultiMatchCompound(casted.DataType, aux, ctxt))
                    {
                        aux = x;
                        yield return aux;
                    }
                }
            }
            /// <summary>
            /// With child pattern D this writes (SqlSequenceGeneratorDataTypeOption _:
            /// ((@`_.DataType` :D))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSequenceGeneratorDataTypeOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region SqlSetBasicSequenceGeneratorOptionMatcher
        /// <summary>
        /// Matches a SqlSetBasicSequenceGeneratorOption through its single required
        /// SequenceGenerator property.
        /// </summary>
        public class SqlSetBasicSequenceGeneratorOptionMatcher : BaseTypeMatcher
        {
            private IMatcher SequenceGeneratorPropMatcher;
            public SqlSetBasicSequenceGeneratorOptionMatcher(IMatcher SequenceGeneratorPropMatcher)
            {
                this.SequenceGeneratorPropMatcher = SequenceGeneratorPropMatcher;
            }

            /// <summary>
            /// Works like the other single-property matchers: the type check, then
            /// SequenceGenerator, whose failing result is returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlSetBasicSequenceGeneratorOption)
                {
                    result = new MatchResult(true);
                    SqlSetBasicSequenceGeneratorOption casted = (SqlSetBasicSequenceGeneratorOption)compound;
                    IMatchResult MatchResult;
                    MatchResult = SequenceGeneratorPropMatcher.MatchCompound(casted.SequenceGenerator);
                    if (!MatchResult.Success)
                    {
                        return MatchResult;
                    }
                    result = result.Combine(MatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields each SequenceGenerator alternative starting from currBs; any other node type
            /// yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult aux = currBs;
                if (compound is SqlSetBasicSequenceGeneratorOption)
                {
                    SqlSetBasicSequenceGeneratorOption casted = (SqlSetBasicSequenceGeneratorOption)compound;
                    foreach (IMatchResult x in SequenceGeneratorPropMatcher.MultiMatchCompound(casted.SequenceGenerator, aux, ctxt))
                    {
                        aux = x;
                        yield return aux;
                    }
                }
            }
            /// <summary>
            /// With child pattern G this writes (SqlSetBasicSequenceGeneratorOption _:
            /// ((@`_.SequenceGenerator` :G))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlSetBasicSequenceGeneratorOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SequenceGenerator` :");
                SequenceGeneratorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region SqlSetFunctionMatcher
        public partial class SqlSetFunctionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Child matcher for the required ArgList property, supplied by the constructor.
            /// </summary>
            private IMatcher ArgListPropMatcher;
            public SqlSetFunctionMatcher(IMatcher ArgListPropMatcher)
            {
                this.ArgListPropMatcher = ArgListPropMatcher;
            }

            /// <summary>
            /// A SqlSetFunction matches when its ArgList matches. The ArgList result is returned
            /// directly if it fails and combined into the seed if it succeeds; any other node type
            /// gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is SqlSetFunction)
                {
                    result = new MatchResult(true);
                    SqlSetFunction casted = (SqlSetFunction)compound;
                    IMatchResult MatchResult;
                    MatchResult = ArgListPropMatcher.MatchCompound(casted.ArgList);
                    if (!MatchResult.Success)
                    {
                        return MatchResult;
                    }
                    result = result.Combine(MatchResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
        }
        #endregion
        #endregion
    }
}
