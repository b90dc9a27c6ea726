/*
 * Matches PostgreSQL ALTER TABLE syntax nodes against patterns built from one sub-matcher per node
 * property. Each matcher offers three operations. Match checks a node once, combining property
 * results in a fixed order and stopping at the first failure. MultiMatchCompound threads a binding
 * result through the same properties as nested lazy enumerations and yields every combined result
 * the sub-matchers allow. GenerateMatchinePattern writes the pattern as text. Optional properties
 * are paired with OptionMatcher instances and match only when the node value and the option
 * matcher are both present or both absent; each matcher visits its properties in the same order in
 * all three operations.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast.AMG
{
    #region Matcher processor
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        // PgAddTableConstraintUsingIndex
        //
        // ALTER TABLE [ ONLY ] [ IF EXISTS ] { table_name [ * ] | ONLY ( table_name ) }
        //     ADD [ CONSTRAINT constraint_name ] constraint_value USING INDEX index_name 
        //     [ [ NOT ] DEFERRABLE ] [ INITIALLY [ DEFERRED | IMMEDIATE ] ]
        public partial class PgAddTableConstraintUsingIndexMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks ConstraintName, ConstraintValue, UsingIndex and Characteristics in that
            /// order, folding each successful property result into result with Combine. The first
            /// failing property result is returned as it is, so later properties are never tried. A
            /// node of any other type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is PgAddTableConstraintUsingIndex)
                {
                    var c = (PgAddTableConstraintUsingIndex)compound;

                    // Starts from a plain success so that Combine always has a left-hand value,
                    // even for the first property.
                    result = new MatchResult(true);
                    IMatchResult propMatch;

                    // Presence rule for an optional property: if the node has a value and the
                    // option matcher is specified, the inner matcher decides. If exactly one of
                    // them is present, the match fails; for example, a node with a constraint name
                    // against a pattern that leaves the name out. If neither is present, the
                    // property counts as a success.
                    if (c.ConstraintName.HasValue && ConstraintNamePropMatcher.Specified)
                        propMatch = ConstraintNamePropMatcher.Matcher.MatchCompound(c.ConstraintName.Value);
                    else if (c.ConstraintName.HasValue || ConstraintNamePropMatcher.Specified)
                        propMatch = MatchResult.Fail;
                    else
                        propMatch = new MatchResult(true);

                    // Returning the failed result directly skips every Combine below, so a partial
                    // result is never built for a failing node.
                    if (!propMatch.Success)
                        return propMatch;

                    result = result.Combine(propMatch);

                    // ConstraintValue and UsingIndex have no HasValue wrapper, so they go straight
                    // to their matchers as compounds with no presence check.
                    propMatch = ConstraintValuePropMatcher.MatchCompound(c.ConstraintValue);
                    if (!propMatch.Success)
                        return propMatch;

                    result = result.Combine(propMatch);

                    propMatch = UsingIndexPropMatcher.MatchCompound(c.UsingIndex);
                    if (!propMatch.Success)
                        return propMatch;

                    result = result.Combine(propMatch);

                    // Characteristics is a sequence, so it is handed to a sequence matcher rather
                    // than to a single-node matcher.
                    propMatch = CharacteristicsPropMatcher.Match(0, c.Characteristics);
                    if (!propMatch.Success)
                        return propMatch;

                    result = result.Combine(propMatch);
                }

                else
                    result = MatchResult.Fail;

                return result;
            }

            /// <summary>
            /// Lazily enumerates every binding result that extends currBs across all four
            /// properties. Each nested loop feeds the result of the previous property into the next
            /// property's matcher, and only results that survive the innermost loop are yielded. A
            /// node of the wrong type yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currMatch = currBs;
                if (compound is PgAddTableConstraintUsingIndex)
                {
                    var c = (PgAddTableConstraintUsingIndex)compound;

                    IEnumerable<IMatchResult> propMatches;

                    // Same presence rule as in Match. Here a mismatch ends the whole sequence with
                    // yield break, and the both-absent case passes currMatch on unchanged as a
                    // one-element sequence.
                    if (c.ConstraintName.HasValue && ConstraintNamePropMatcher.Specified)
                        propMatches = ConstraintNamePropMatcher.Matcher.MultiMatchCompound(c.ConstraintName.Value, currMatch, ctxt);
                    else if (c.ConstraintName.HasValue || ConstraintNamePropMatcher.Specified)
                        yield break;
                    else
                        propMatches = MatchResult.SingleElementSequence(currMatch);

                    foreach (var bs1 in propMatches)
                    {
                        // currMatch is reassigned from the loop variable at every level. When an
                        // inner loop is exhausted and an outer loop moves on, the next inner
                        // matcher starts from the new outer result and not from a leftover inner
                        // one.
                        currMatch = bs1;
                        foreach (var bs2 in ConstraintValuePropMatcher.MultiMatchCompound(c.ConstraintValue, currMatch, ctxt))
                        {
                            currMatch = bs2;
                            foreach (var bs3 in UsingIndexPropMatcher.MultiMatchCompound(c.UsingIndex, currMatch, ctxt))
                            {
                                currMatch = bs3;
                                foreach (var bs4 in CharacteristicsPropMatcher.MultiMatch(0, c.Characteristics, currMatch, ctxt))
                                {
                                    currMatch = bs4;
                                    // Example: if ConstraintName yields 1 result, ConstraintValue
                                    // 2 per input, UsingIndex 1 and Characteristics 3, the caller
                                    // receives 1 × 2 × 1 × 3 = 6 results.
                                    yield return currMatch;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(PgAddTableConstraintUsingIndex _: (", then one "(@`_.Prop` :" group per
            /// property, closed by ")", and finally two closing parentheses. Each sub-matcher
            /// appends its own pattern text inside its group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAddTableConstraintUsingIndex _");

                builder.Append(": (");

                {
                    // Property ConstraintName
                    builder.Append("(");
                    builder.Append("@`_.ConstraintName` :");
                    ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    // The "&" separates property groups, so it follows every group except the last
                    // one.
                    builder.Append("&");
                }

                {
                    // Property ConstraintValue
                    builder.Append("(");
                    builder.Append("@`_.ConstraintValue` :");
                    ConstraintValuePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                }

                {
                    // Property UsingIndex
                    builder.Append("(");
                    builder.Append("@`_.UsingIndex` :");
                    UsingIndexPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                }

                {
                    // Property Characteristics
                    builder.Append("(");
                    builder.Append("@`_.Characteristics` :");
                    CharacteristicsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }

                // Closes the property list opened by ": (".
                builder.Append(")");

                // Closes the parenthesis opened at the very start of the pattern, keeping the
                // brackets balanced.
                builder.Append(")");
            }
        }

        // PgAddTableElement
        //
        // ADD [COLUMN] [ IF NOT EXISTS ] ( column_name data_type [ COMPRESSION compression_method ] [ COLLATE collation ] [ column_constraint [ ... ] ] [, ... ] )
        public class PgAddTableElementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option matchers for the optional properties: Column, Lpar and Rpar are matched as
            /// atoms, and IfExists as a compound.
            /// </summary>
            private OptionMatcher ColumnPropMatcher;
            private OptionMatcher IfExistsPropMatcher;
            private OptionMatcher LparPropMatcher;
            /// <summary>
            /// Elements has no presence check and is matched as a sequence of SqlAddColumnElement.
            /// </summary>
            private ISeqMatcher<SqlAddColumnElement> ElementsPropMatcher;
            private OptionMatcher RparPropMatcher;

            /// <summary>
            /// Stores the five property matchers; the match methods use them in the same order as
            /// these parameters.
            /// </summary>
            public PgAddTableElementMatcher(OptionMatcher ColumnPropMatcher,
                OptionMatcher IfExistsPropMatcher,
                OptionMatcher LparPropMatcher,
                ISeqMatcher<SqlAddColumnElement> ElementsPropMatcher,
                OptionMatcher RparPropMatcher)
            {
                // setup property matchers
                this.ColumnPropMatcher = ColumnPropMatcher;
                this.IfExistsPropMatcher = IfExistsPropMatcher;
                this.LparPropMatcher = LparPropMatcher;
                this.ElementsPropMatcher = ElementsPropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            /// <summary>
            /// Checks Column, IfExists, Lpar, Elements and Rpar in that order. It combines each
            /// success into result and returns the first failing property result unchanged. Any
            /// node that is not a PgAddTableElement gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is PgAddTableElement)
                {
                    var c = (PgAddTableElement)compound;

                    result = new MatchResult(true);
                    IMatchResult propMatch;

                    // Column is an atom, so it goes through MatchAtom; the presence rule is
                    // otherwise the same as for compound properties.
                    if (c.Column.HasValue && ColumnPropMatcher.Specified)
                        propMatch = ColumnPropMatcher.Matcher.MatchAtom(c.Column.Value);
                    else if (c.Column.HasValue || ColumnPropMatcher.Specified)
                        propMatch = MatchResult.Fail;
                    else
                        propMatch = new MatchResult(true);

                    if (!propMatch.Success)
                        return propMatch;

                    result = result.Combine(propMatch);

                    if (c.IfExists.HasValue && IfExistsPropMatcher.Specified)
                        propMatch = IfExistsPropMatcher.Matcher.MatchCompound(c.IfExists.Value);
                    else if (c.IfExists.HasValue || IfExistsPropMatcher.Specified)
                        propMatch = MatchResult.Fail;
                    else
                        propMatch = new MatchResult(true);

                    if (!propMatch.Success)
                        return propMatch;

                    result = result.Combine(propMatch);

                    // Lpar and Rpar are checked independently of each other. A node with only one
                    // of them still passes, as long as each one agrees with its own option
                    // matcher.
                    if (c.Lpar.HasValue && LparPropMatcher.Specified)
                        propMatch = LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                    else if (c.Lpar.HasValue || LparPropMatcher.Specified)
                        propMatch = MatchResult.Fail;
                    else
                        propMatch = new MatchResult(true);

                    if (!propMatch.Success)
                        return propMatch;

                    result = result.Combine(propMatch);

                    // No HasValue check here: what an empty Elements list means is left entirely
                    // to the sequence matcher.
                    propMatch = ElementsPropMatcher.Match(0, c.Elements);
                    if (!propMatch.Success)
                        return propMatch;

                    result = result.Combine(propMatch);

                    if (c.Rpar.HasValue && RparPropMatcher.Specified)
                        propMatch = RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                    else if (c.Rpar.HasValue || RparPropMatcher.Specified)
                        propMatch = MatchResult.Fail;
                    else
                        propMatch = new MatchResult(true);

                    if (!propMatch.Success)
                        return propMatch;

                    result = result.Combine(propMatch);
                }

                else
                    result = MatchResult.Fail;

                return result;
            }

            /// <summary>
            /// Five nested stages, one per property, in the same order as Match. Every binding
            /// result produced at one stage becomes the starting point for the next stage. Each
            /// result that reaches the Rpar stage and survives it is yielded, so the output is the
            /// cross product of all successful branches.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currMatch = currBs;
                if (compound is PgAddTableElement)
                {
                    var c = (PgAddTableElement)compound;

                    IEnumerable<IMatchResult> propMatches;

                    if (c.Column.HasValue && ColumnPropMatcher.Specified)
                        propMatches = ColumnPropMatcher.Matcher.MultiMatchAtom(c.Column.Value, currMatch, ctxt);
                    else if (c.Column.HasValue || ColumnPropMatcher.Specified)
                        yield break;
                    else
                        propMatches = MatchResult.SingleElementSequence(currMatch);

                    foreach (var bs1 in propMatches)
                    {
                        currMatch = bs1;
                        // propMatches is reused at every stage. Because foreach reads its
                        // collection once when the loop starts, reassigning the variable here does
                        // not change the sequence the enclosing loop is already walking.
                        if (c.IfExists.HasValue && IfExistsPropMatcher.Specified)
                            propMatches = IfExistsPropMatcher.Matcher.MultiMatchCompound(c.IfExists.Value, currMatch, ctxt);
                        else if (c.IfExists.HasValue || IfExistsPropMatcher.Specified)
                            yield break;
                        else
                            propMatches = MatchResult.SingleElementSequence(currMatch);

                        foreach (var bs2 in propMatches)
                        {
                            currMatch = bs2;
                            if (c.Lpar.HasValue && LparPropMatcher.Specified)
                                propMatches = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, currMatch, ctxt);
                            else if (c.Lpar.HasValue || LparPropMatcher.Specified)
                                yield break;
                            else
                                propMatches = MatchResult.SingleElementSequence(currMatch);

                            foreach (var bs3 in propMatches)
                            {
                                currMatch = bs3;
                                foreach (var bs4 in ElementsPropMatcher.MultiMatch(0, c.Elements, currMatch, ctxt))
                                {
                                    currMatch = bs4;
                                    // yield break ends the entire sequence, not just this loop.
                                    // The condition depends only on c and the option matcher, so
                                    // it can only fire on the first pass through the enclosing
                                    // loops, before anything has been yielded.
                                    if (c.Rpar.HasValue && RparPropMatcher.Specified)
                                        propMatches = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, currMatch, ctxt);
                                    else if (c.Rpar.HasValue || RparPropMatcher.Specified)
                                        yield break;
                                    else
                                        propMatches = MatchResult.SingleElementSequence(currMatch);

                                    foreach (var bs5 in propMatches)
                                    {
                                        currMatch = bs5;
                                        // Example: with no Column, IfExists, Lpar or Rpar on
                                        // either side, and Elements yielding 2 results, the caller
                                        // gets exactly those 2 results.
                                        yield return currMatch;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(PgAddTableElement _: (" followed by five "(@`_.Prop` :" groups joined by
            /// "&amp;", in the order Match checks them, then closes both open parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAddTableElement _");

                builder.Append(": (");

                {
                    // Property Column
                    builder.Append("(");
                    builder.Append("@`_.Column` :");
                    ColumnPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                }

                {
                    // Property IfExists
                    builder.Append("(");
                    builder.Append("@`_.IfExists` :");
                    IfExistsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                }

                {
                    // Property Lpar
                    builder.Append("(");
                    builder.Append("@`_.Lpar` :");
                    LparPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                }

                {
                    // Property Elements
                    builder.Append("(");
                    builder.Append("@`_.Elements` :");
                    ElementsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                }

                {
                    // Property Rpar
                    builder.Append("(");
                    builder.Append("@`_.Rpar` :");
                    RparPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }

                // Closes the property list, then the outer pattern.
                builder.Append(")");

                builder.Append(")");
            }
        }

        // PgAlterColumnAddGenerated
        //
        // { ALTER | ALTER COLUMN } column_name ADD GENERATED { ALWAYS | BY DEFAULT } AS IDENTITY [
        //     ( sequence_options ) ]
        public class PgAlterColumnAddGeneratedMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the single Generated property, which is matched as a compound with no
            /// presence check.
            /// </summary>
            private IMatcher GeneratedPropMatcher;

            public PgAlterColumnAddGeneratedMatcher(IMatcher GeneratedPropMatcher)
            {
                // setup property matchers
                this.GeneratedPropMatcher = GeneratedPropMatcher;
            }

            /// <summary>
            /// With only one property, success needs both the right node type and a successful
            /// Generated match. The result is a fresh success combined with that match, or the
            /// Generated failure returned as it is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is PgAlterColumnAddGenerated)
                {
                    var c = (PgAlterColumnAddGenerated)compound;

                    result = new MatchResult(true);
                    IMatchResult propMatch;

                    propMatch = GeneratedPropMatcher.MatchCompound(c.Generated);
                    if (!propMatch.Success)
                        return propMatch;

                    result = result.Combine(propMatch);
                }

                else
                    result = MatchResult.Fail;

                return result;
            }

            /// <summary>
            /// Yields each result of the Generated matcher, started from currBs, one for one. A
            /// node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currMatch = currBs;
                if (compound is PgAlterColumnAddGenerated)
                {
                    var c = (PgAlterColumnAddGenerated)compound;

                    foreach (var bs1 in GeneratedPropMatcher.MultiMatchCompound(c.Generated, currMatch, ctxt))
                    {
                        currMatch = bs1;
                        yield return currMatch;
                    }
                }
            }

            /// <summary>
            /// For a Generated sub-pattern text P, this writes "(PgAlterColumnAddGenerated _:
            /// ((@`_.Generated` :P)))". With only one property, no "&amp;" is needed.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAlterColumnAddGenerated _");

                builder.Append(": (");

                {
                    // Property Generated
                    builder.Append("(");
                    builder.Append("@`_.Generated` :");
                    GeneratedPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }

                builder.Append(")");

                builder.Append(")");
            }
        }

        // PgAlterColumnDataTypeClause
        //
        // USING expression
        //
        // { SET DATA | [ SET DATA ] TYPE } data_type [ COLLATE collation ] [ USING expression ]
        public class PgAlterColumnDataTypeClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Set and Data are optional atoms, and Collate and Using are optional compounds. Each
            /// is paired with an option matcher using the same presence rule.
            /// </summary>
            private OptionMatcher SetPropMatcher;
            private OptionMatcher DataPropMatcher;
            /// <summary>
            /// DataType is the only property matched without a presence check.
            /// </summary>
            private IMatcher DataTypePropMatcher;
            private OptionMatcher CollatePropMatcher;
            private OptionMatcher UsingPropMatcher;

            public PgAlterColumnDataTypeClauseMatcher(OptionMatcher SetPropMatcher,
                OptionMatcher DataPropMatcher,
                IMatcher DataTypePropMatcher,
                OptionMatcher CollatePropMatcher,
                OptionMatcher UsingPropMatcher)
            {
                // setup property matchers
                this.SetPropMatcher = SetPropMatcher;
                this.DataPropMatcher = DataPropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.CollatePropMatcher = CollatePropMatcher;
                this.UsingPropMatcher = UsingPropMatcher;
            }

            /// <summary>
            /// Checks Set, Data, DataType, Collate and Using in that order, combining each success.
            /// It stops at the first failing property and returns that result unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is PgAlterColumnDataTypeClause)
                {
                    var c = (PgAlterColumnDataTypeClause)compound;

                    result = new MatchResult(true);
                    IMatchResult propMatch;

                    // Example: a node that has Set, matched against a pattern whose SetPropMatcher
                    // is unspecified, falls into the second branch. It fails before Data is looked
                    // at.
                    if (c.Set.HasValue && SetPropMatcher.Specified)
                        propMatch = SetPropMatcher.Matcher.MatchAtom(c.Set.Value);
                    else if (c.Set.HasValue || SetPropMatcher.Specified)
                        propMatch = MatchResult.Fail;
                    else
                        propMatch = new MatchResult(true);

                    if (!propMatch.Success)
                        return propMatch;

                    result = result.Combine(propMatch);

                    if (c.Data.HasValue && DataPropMatcher.Specified)
                        propMatch = DataPropMatcher.Matcher.MatchAtom(c.Data.Value);
                    else if (c.Data.HasValue || DataPropMatcher.Specified)
                        propMatch = MatchResult.Fail;
                    else
                        propMatch = new MatchResult(true);

                    if (!propMatch.Success)
                        return propMatch;

                    result = result.Combine(propMatch);

                    // DataType has no HasValue wrapper, so it is matched directly as a compound.
                    propMatch = DataTypePropMatcher.MatchCompound(c.DataType);
                    if (!propMatch.Success)
                        return propMatch;

                    result = result.Combine(propMatch);

                    if (c.Collate.HasValue && CollatePropMatcher.Specified)
                        propMatch = CollatePropMatcher.Matcher.MatchCompound(c.Collate.Value);
                    else if (c.Collate.HasValue || CollatePropMatcher.Specified)
                        propMatch = MatchResult.Fail;
                    else
                        propMatch = new MatchResult(true);

                    if (!propMatch.Success)
                        return propMatch;

                    result = result.Combine(propMatch);

                    if (c.Using.HasValue && UsingPropMatcher.Specified)
                        propMatch = UsingPropMatcher.Matcher.MatchCompound(c.Using.Value);
                    else if (c.Using.HasValue || UsingPropMatcher.Specified)
                        propMatch = MatchResult.Fail;
                    else
                        propMatch = new MatchResult(true);

                    if (!propMatch.Success)
                        return propMatch;

                    result = result.Combine(propMatch);
                }

                else
                    result = MatchResult.Fail;

                return result;
            }

            /// <summary>
            /// Nests the five property stages in Match order and threads currMatch through them.
            /// Every combination of results that survives the Using stage is yielded. A node of
            /// another type yields an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currMatch = currBs;
                if (compound is PgAlterColumnDataTypeClause)
                {
                    var c = (PgAlterColumnDataTypeClause)compound;

                    IEnumerable<IMatchResult> propMatches;

                    if (c.Set.HasValue && SetPropMatcher.Specified)
                        propMatches = SetPropMatcher.Matcher.MultiMatchAtom(c.Set.Value, currMatch, ctxt);
                    else if (c.Set.HasValue || SetPropMatcher.Specified)
                        yield break;
                    else
                        propMatches = MatchResult.SingleElementSequence(currMatch);

                    foreach (var bs1 in propMatches)
                    {
                        currMatch = bs1;
                        if (c.Data.HasValue && DataPropMatcher.Specified)
                            propMatches = DataPropMatcher.Matcher.MultiMatchAtom(c.Data.Value, currMatch, ctxt);
                        else if (c.Data.HasValue || DataPropMatcher.Specified)
                            yield break;
                        else
                            propMatches = MatchResult.SingleElementSequence(currMatch);

                        foreach (var bs2 in propMatches)
                        {
                            currMatch = bs2;
                            // DataType is not optional, so this stage loops over the matcher's
                            // results directly instead of choosing a sequence through the presence
                            // rule.
                            foreach (var bs3 in DataTypePropMatcher.MultiMatchCompound(c.DataType, currMatch, ctxt))
                            {
                                currMatch = bs3;
                                if (c.Collate.HasValue && CollatePropMatcher.Specified)
                                    propMatches = CollatePropMatcher.Matcher.MultiMatchCompound(c.Collate.Value, currMatch, ctxt);
                                else if (c.Collate.HasValue || CollatePropMatcher.Specified)
                                    yield break;
                                else
                                    propMatches = MatchResult.SingleElementSequence(currMatch);

                                foreach (var bs4 in propMatches)
                                {
                                    currMatch = bs4;
                                    // A presence mismatch on Using ends the whole enumeration.
                                    // That can only happen before the first yield, because the
                                    // condition does not depend on earlier bindings.
                                    if (c.Using.HasValue && UsingPropMatcher.Specified)
                                        propMatches = UsingPropMatcher.Matcher.MultiMatchCompound(c.Using.Value, currMatch, ctxt);
                                    else if (c.Using.HasValue || UsingPropMatcher.Specified)
                                        yield break;
                                    else
                                        propMatches = MatchResult.SingleElementSequence(currMatch);

                                    foreach (var bs5 in propMatches)
                                    {
                                        currMatch = bs5;
                                        yield return currMatch;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(PgAlterColumnDataTypeClause _: (" and five "(@`_.Prop` :" groups joined by
            /// "&amp;" in the Set, Data, DataType, Collate, Using order, then closes both
            /// parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAlterColumnDataTypeClause _");

                builder.Append(": (");

                {
                    // Property Set
                    builder.Append("(");
                    builder.Append("@`_.Set` :");
                    SetPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                }

                {
                    // Property Data
                    builder.Append("(");
                    builder.Append("@`_.Data` :");
                    DataPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                }

                {
                    // Property DataType
                    builder.Append("(");
                    builder.Append("@`_.DataType` :");
                    DataTypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                }

                {
                    // Property Collate
                    builder.Append("(");
                    builder.Append("@`_.Collate` :");
                    CollatePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                }

                {
                    // Property Using
                    builder.Append("(");
                    builder.Append("@`_.Using` :");
                    UsingPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }

                // The first ")" ends the property list, and the second one ends the whole pattern.
                builder.Append(")");

                builder.Append(")");
            }
        }

        // PgAlterColumnSetCompression
        //
        // column_name SET COMPRESSION compression_method
        public class PgAlterColumnSetCompressionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the single Compression property, which is matched as a compound with no
            /// presence check.
            /// </summary>
            private IMatcher CompressionPropMatcher;

            public PgAlterColumnSetCompressionMatcher(IMatcher CompressionPropMatcher)
            {
                // setup property matchers
                this.CompressionPropMatcher = CompressionPropMatcher;
            }

            /// <summary>
            /// Succeeds only for a PgAlterColumnSetCompression whose Compression matches. A failing
            /// Compression result is returned as it is, and not combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is PgAlterColumnSetCompression)
                {
                    var c = (PgAlterColumnSetCompression)compound;

                    result = new MatchResult(true);
                    IMatchResult propMatch;

                    propMatch = CompressionPropMatcher.MatchCompound(c.Compression);
                    if (!propMatch.Success)
                        return propMatch;

                    result = result.Combine(propMatch);
                }

                else
                    result = MatchResult.Fail;

                return result;
            }

            /// <summary>
            /// Yields each result of the Compression matcher, started from currBs, one for one. A
            /// node of another type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currMatch = currBs;
                if (compound is PgAlterColumnSetCompression)
                {
                    var c = (PgAlterColumnSetCompression)compound;

                    foreach (var bs1 in CompressionPropMatcher.MultiMatchCompound(c.Compression, currMatch, ctxt))
                    {
                        currMatch = bs1;
                        yield return currMatch;
                    }
                }
            }

            /// <summary>
            /// For a Compression sub-pattern text P, this writes "(PgAlterColumnSetCompression _:
            /// ((@`_.Compression` :P)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAlterColumnSetCompression _");

                builder.Append(": (");

                {
                    // Property Compression
                    builder.Append("(");
                    builder.Append("@`_.Compression` :");
                    CompressionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }

                builder.Append(")");

                builder.Append(")");
            }
        }

        // PgAlterColumnSetResetAttribute
        //
        // NOT NULL
        //
        // SET ( attribute_option = value [, ... ] )
        //     RESET ( attribute_option [, ... ] )
        public partial class PgAlterColumnSetResetAttributeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for the NodeValue property, set once by the constructor.
            /// </summary>
            private IMatcher NodeValuePropMatcher;

            /// <summary>
            /// Stores the single NodeValue property matcher as given.
            /// </summary>
            public PgAlterColumnSetResetAttributeMatcher(IMatcher NodeValuePropMatcher)
            {
                // setup property matchers
                this.NodeValuePropMatcher = NodeValuePropMatcher;
            }
        }
    }
    #endregion
}
