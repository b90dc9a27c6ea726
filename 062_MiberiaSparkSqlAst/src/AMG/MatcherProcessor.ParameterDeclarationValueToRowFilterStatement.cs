/*
 * Matches Spark SQL syntax tree nodes against patterns built from sub-matchers. Each nested
 * matcher class first tests that a compound is one specific node type, then checks that node's
 * properties in a fixed order, using sub-matchers passed to its constructor. Match gives one
 * combined result and stops at the first property that fails. MultiMatchCompound lazily lists
 * every binding under which all properties match, passing the binding from each property on to the
 * next. GenerateMatchinePattern writes the same pattern as text. Optional properties go through an
 * OptionMatcher, whose Specified flag must agree with whether the node has a value.
 */
namespace Miberia.Spark.Sql.Ast.AMG;

public abstract partial class MatcherProcessor: Zenletia.Common.Tools.Matching.BaseMatcherProcessor
{
    public partial class SparkParameterDeclarationValueMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Checks the node type, then ParameterMode, Name, ColumnType and DefaultClause in that
        /// order, folding each success into result__ with Combine. The first failing property
        /// result is returned at once, so later properties are never examined. Example: a node with
        /// no DefaultClause, checked by a matcher whose DefaultClausePropMatcher is specified,
        /// passes the first three steps and then returns Fail from the DefaultClause step.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult @Match(Zenletia.Common.AST.ICompound @compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult @result__;
            if ((@compound is SparkParameterDeclarationValue))
            {
                Zenletia.Common.Tools.Matching.IMatchResult @result_;
                SparkParameterDeclarationValue @_ = (Miberia.Spark.Sql.Ast.SparkParameterDeclarationValue)@compound;
                // Starts from a plain success so each property result has something to combine
                // into, even when every optional property is absent on both sides.
                @result__ = new Zenletia.Common.Tools.Matching.MatchResult(true);
                // Rule for optional properties, used by every OptionMatcher in this file. If the
                // value is present and the sub-matcher is specified, the inner Matcher decides. If
                // both are absent, the step succeeds. If only one is present, the step fails, so
                // an unspecified option matcher is no wildcard: it accepts only a missing value.
                if ((@_.@ParameterMode.HasValue && this.@ParameterModePropMatcher.Specified))
                {
                    @result_ = this.@ParameterModePropMatcher.@Matcher.@MatchCompound(@_.@ParameterMode.Value);
                }
                else
                {
                    // !(HasValue || Specified) is true only when both are absent. Example:
                    // ParameterMode has a value but the matcher is not specified, so this test is
                    // false and the step falls to Fail.
                    if (((!(@_.@ParameterMode.HasValue || this.@ParameterModePropMatcher.Specified))))
                    {
                        @result_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        @result_ = Zenletia.Common.Tools.Matching.MatchResult.@Fail;
                    }
                }

                // Returns the failing sub-result itself, not MatchResult.Fail, so whatever that
                // result carries reaches the caller unchanged.
                if ((!@result_.@Success))
                {
                    return @result_;
                }
                // Combine is reached only for successes, so result__ holds success combined with
                // each property result checked so far.
                @result__ = @result__.@Combine(@result_);
                // Name is read through the Miberia.AnsiSql.AST.SqlParameterDeclaration type, and
                // its value is passed to the sub-matcher as an ICompound. The presence rule is the
                // same as for ParameterMode.
                if ((((Miberia.AnsiSql.AST.SqlParameterDeclaration)@_).@Name.HasValue && this.@NamePropMatcher.Specified))
                {
                    @result_ = this.@NamePropMatcher.@Matcher.@MatchCompound(((Zenletia.Common.AST.ICompound)(((Miberia.AnsiSql.AST.SqlParameterDeclaration)@_).@Name.Value)));
                }
                else
                {
                    if (((!(((Miberia.AnsiSql.AST.SqlParameterDeclaration)@_).@Name.HasValue || this.@NamePropMatcher.Specified))))
                    {
                        @result_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        @result_ = Zenletia.Common.Tools.Matching.MatchResult.@Fail;
                    }
                }

                if ((!@result_.@Success))
                {
                    return @result_;
                }
                @result__ = @result__.@Combine(@result_);
                // ColumnType is required here, so its matcher is applied directly with no presence
                // check and no option wrapper.
                @result_ = this.@ColumnTypePropMatcher.@MatchCompound(@_.@ColumnType);
                if ((!@result_.@Success))
                {
                    return @result_;
                }
                @result__ = @result__.@Combine(@result_);
                if ((@_.@DefaultClause.HasValue && this.@DefaultClausePropMatcher.Specified))
                {
                    @result_ = this.@DefaultClausePropMatcher.@Matcher.@MatchCompound(@_.@DefaultClause.Value);
                }
                else
                {
                    if (((!(@_.@DefaultClause.HasValue || this.@DefaultClausePropMatcher.Specified))))
                    {
                        @result_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        @result_ = Zenletia.Common.Tools.Matching.MatchResult.@Fail;
                    }
                }

                if ((!@result_.@Success))
                {
                    return @result_;
                }
                @result__ = @result__.@Combine(@result_);
            }
            else
            {
                // A node of any other type fails without any of its properties being looked at.
                @result__ = Zenletia.Common.Tools.Matching.MatchResult.@Fail;
            }

            return @result__;
        }

        /// <summary>
        /// Enumerates lazily every binding under which all four properties match. It starts from
        /// currBs and nests one loop per property in the order ParameterMode, Name, ColumnType,
        /// DefaultClause, so each result found at one level is the starting binding for the next.
        /// Only the innermost results are yielded, and a node of another type yields nothing.
        /// Example: 1 ParameterMode result, 2 Name results, 1 ColumnType result and 1 DefaultClause
        /// result for each input give 2 bindings in all.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> @MultiMatchCompound(Zenletia.Common.AST.ICompound @compound, Zenletia.Common.Tools.Matching.IMatchResult @currBs, Zenletia.Common.Tools.Matching.IMatchContext @ctxt)
        {
            // @_ holds the binding being extended. Each loop level overwrites it with its own
            // current result before calling the next property's matcher.
            Zenletia.Common.Tools.Matching.IMatchResult @_ = @currBs;
            if ((@compound is SparkParameterDeclarationValue))
            {
                SparkParameterDeclarationValue @c = (Miberia.Spark.Sql.Ast.SparkParameterDeclarationValue)@compound;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> @result_;
                if ((@c.@ParameterMode.HasValue && this.@ParameterModePropMatcher.Specified))
                {
                    @result_ = this.@ParameterModePropMatcher.@Matcher.@MultiMatchCompound(@c.@ParameterMode.Value, @_, @ctxt);
                }
                else
                {
                    // The presence test for ParameterMode failed, meaning exactly one of value and
                    // matcher is present, so the sequence ends with no results.
                    if ((@c.@ParameterMode.HasValue || this.@ParameterModePropMatcher.Specified))
                    {
                        yield break;
                    }
                    // There is nothing to match, so the incoming binding passes through unchanged
                    // as a one-element sequence and the loops below still run once.
                    @result_ = Zenletia.Common.Tools.Matching.MatchResult.@SingleElementSequence(@_);
                }

                foreach (Zenletia.Common.Tools.Matching.IMatchResult @_0 in @result_)
                {
                    @_ = @_0;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> @result_0;
                    // Name is read straight from the node here, while Match reads it through the
                    // SqlParameterDeclaration type.
                    if ((@c.@Name.HasValue && this.@NamePropMatcher.Specified))
                    {
                        @result_0 = this.@NamePropMatcher.@Matcher.@MultiMatchCompound(@c.@Name.Value, @_, @ctxt);
                    }
                    else
                    {
                        if (((!(@c.@Name.HasValue || this.@NamePropMatcher.Specified))))
                        {
                            @result_0 = Zenletia.Common.Tools.Matching.MatchResult.@SingleElementSequence(@_);
                        }
                        else
                        {
                            // break leaves the outer ParameterMode loop, and since nothing follows
                            // that loop the method ends. The test depends only on the node and
                            // this matcher, not on the binding, so if it fails it fails on the
                            // first pass, before anything has been yielded.
                            break;
                        }
                    }

                    foreach (Zenletia.Common.Tools.Matching.IMatchResult @_1 in @result_0)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> @result_1;
                        @_ = @_1;
                        // ColumnType is required, so its matcher is called with the binding from
                        // the Name step and no presence check.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult @_2 in this.@ColumnTypePropMatcher.@MultiMatchCompound(@c.@ColumnType, @_, @ctxt))
                        {
                            @_ = @_2;
                            if ((@c.@DefaultClause.HasValue && this.@DefaultClausePropMatcher.Specified))
                            {
                                @result_1 = this.@DefaultClausePropMatcher.@Matcher.@MultiMatchCompound(@c.@DefaultClause.Value, @_, @ctxt);
                            }
                            else
                            {
                                if (((!(@c.@DefaultClause.HasValue || this.@DefaultClausePropMatcher.Specified))))
                                {
                                    @result_1 = Zenletia.Common.Tools.Matching.MatchResult.@SingleElementSequence(@_);
                                }
                                else
                                {
                                    // yield break ends the whole enumeration. Like the Name test,
                                    // the DefaultClause test does not depend on the binding, so it
                                    // stops things on the first pass, before any result is
                                    // yielded.
                                    yield break;
                                }
                            }

                            foreach (Zenletia.Common.Tools.Matching.IMatchResult @_3 in @result_1)
                            {
                                @_ = @_3;
                                // Each binding that has passed all four properties is yielded. A
                                // caller that stops enumerating early never triggers the remaining
                                // sub-matcher work.
                                yield return @_;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the pattern as text: the type name with the binder _, then one group (@`_.Prop`
        /// :sub) per property, joined by &amp;, in the order used for matching. Each sub-matcher
        /// appends its own text at its marked point, so nested patterns come out in place.
        /// </summary>
        public override void @GenerateMatchinePattern(System.Text.StringBuilder @builder)
        {
            @builder.@Append("(");
            @builder.@Append("SparkParameterDeclarationValue _");
            @builder.@Append(": (");
            @builder.@Append("(");
            @builder.@Append("@`_.ParameterMode` :");
            this.@ParameterModePropMatcher.@GenerateMatchinePattern(@builder);
            @builder.@Append(")");
            @builder.@Append("&");
            @builder.@Append("(");
            @builder.@Append("@`_.Name` :");
            this.@NamePropMatcher.@GenerateMatchinePattern(@builder);
            @builder.@Append(")");
            @builder.@Append("&");
            @builder.@Append("(");
            @builder.@Append("@`_.ColumnType` :");
            this.@ColumnTypePropMatcher.@GenerateMatchinePattern(@builder);
            @builder.@Append(")");
            @builder.@Append("&");
            @builder.@Append("(");
            @builder.@Append("@`_.DefaultClause` :");
            this.@DefaultClausePropMatcher.@GenerateMatchinePattern(@builder);
            @builder.@Append(")");
            @builder.@Append(")");
            @builder.@Append(")");
        }
    }

    /// <summary>
    /// Matches SparkPartitionLocation nodes: PartitionClause is required and is checked first, then
    /// Location is checked under the optional-property rule.
    /// </summary>
    public class SparkPartitionLocationMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Sub-matcher for the required PartitionClause compound. It is applied directly in both
        /// Match and MultiMatchCompound.
        /// </summary>
        private Zenletia.Common.Tools.Matching.IMatcher PartitionClausePropMatcher;

        /// <summary>
        /// Wrapper for the optional Location property. Its Specified flag must agree with
        /// Location.HasValue, or the match fails.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher LocationPropMatcher;

        public SparkPartitionLocationMatcher(Zenletia.Common.Tools.Matching.IMatcher @PartitionClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher @LocationPropMatcher)
        {
            this.@PartitionClausePropMatcher = @PartitionClausePropMatcher;
            this.@LocationPropMatcher = @LocationPropMatcher;
        }

        /// <summary>
        /// Type test, then PartitionClause, then Location. The first failing sub-result is returned
        /// as is, and the successes are combined into result__.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult @Match(Zenletia.Common.AST.ICompound @compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult @result__;
            if ((@compound is SparkPartitionLocation))
            {
                Zenletia.Common.Tools.Matching.IMatchResult @result_;
                SparkPartitionLocation @_ = (Miberia.Spark.Sql.Ast.SparkPartitionLocation)@compound;
                @result__ = new Zenletia.Common.Tools.Matching.MatchResult(true);
                @result_ = this.@PartitionClausePropMatcher.@MatchCompound(@_.@PartitionClause);
                if ((!@result_.@Success))
                {
                    return @result_;
                }
                @result__ = @result__.@Combine(@result_);
                // Location is present and a Location pattern is given, so the inner Matcher
                // decides; the other cases below succeed only when both are absent.
                if ((@_.@Location.HasValue && this.@LocationPropMatcher.Specified))
                {
                    @result_ = this.@LocationPropMatcher.@Matcher.@MatchCompound(@_.@Location.Value);
                }
                else
                {
                    if (((!(@_.@Location.HasValue || this.@LocationPropMatcher.Specified))))
                    {
                        @result_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        @result_ = Zenletia.Common.Tools.Matching.MatchResult.@Fail;
                    }
                }

                if ((!@result_.@Success))
                {
                    return @result_;
                }
                @result__ = @result__.@Combine(@result_);
            }
            else
            {
                @result__ = Zenletia.Common.Tools.Matching.MatchResult.@Fail;
            }

            return @result__;
        }

        /// <summary>
        /// For each binding the PartitionClause matcher produces from currBs, matches Location from
        /// that binding and yields each result. If PartitionClause produces nothing, nothing is
        /// yielded.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> @MultiMatchCompound(Zenletia.Common.AST.ICompound @compound, Zenletia.Common.Tools.Matching.IMatchResult @currBs, Zenletia.Common.Tools.Matching.IMatchContext @ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult @_ = @currBs;
            if ((@compound is SparkPartitionLocation))
            {
                SparkPartitionLocation @c = (Miberia.Spark.Sql.Ast.SparkPartitionLocation)@compound;
                foreach (Zenletia.Common.Tools.Matching.IMatchResult @_0 in this.@PartitionClausePropMatcher.@MultiMatchCompound(@c.@PartitionClause, @_, @ctxt))
                {
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> @result_;
                    @_ = @_0;
                    if ((@c.@Location.HasValue && this.@LocationPropMatcher.Specified))
                    {
                        @result_ = this.@LocationPropMatcher.@Matcher.@MultiMatchCompound(@c.@Location.Value, @_, @ctxt);
                    }
                    else
                    {
                        if (((!(@c.@Location.HasValue || this.@LocationPropMatcher.Specified))))
                        {
                            @result_ = Zenletia.Common.Tools.Matching.MatchResult.@SingleElementSequence(@_);
                        }
                        else
                        {
                            // break exits the PartitionClause loop, and the method ends with it.
                            // The Location presence test does not depend on the binding, so it
                            // fails on the first PartitionClause result, before any yield.
                            break;
                        }
                    }

                    foreach (Zenletia.Common.Tools.Matching.IMatchResult @_1 in @result_)
                    {
                        @_ = @_1;
                        yield return @_;
                    }
                }
            }
        }

        /// <summary>
        /// Example output: (SparkPartitionLocation _: ((@`_.PartitionClause` :P)&amp;(@`_.Location`
        /// :L))), where P and L stand for the text the two sub-matchers append.
        /// </summary>
        public override void @GenerateMatchinePattern(System.Text.StringBuilder @builder)
        {
            @builder.@Append("(");
            @builder.@Append("SparkPartitionLocation _");
            @builder.@Append(": (");
            @builder.@Append("(");
            @builder.@Append("@`_.PartitionClause` :");
            this.@PartitionClausePropMatcher.@GenerateMatchinePattern(@builder);
            @builder.@Append(")");
            @builder.@Append("&");
            @builder.@Append("(");
            @builder.@Append("@`_.Location` :");
            this.@LocationPropMatcher.@GenerateMatchinePattern(@builder);
            @builder.@Append(")");
            @builder.@Append(")");
            @builder.@Append(")");
        }
    }

    /// <summary>
    /// Matches SparkPositionIdentifierAfter nodes by their one optional Identifier property.
    /// </summary>
    public class SparkPositionIdentifierAfterMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Wrapper for the optional Identifier. Specified must match Identifier.HasValue for the
        /// node to be accepted.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher IdentifierPropMatcher;

        public SparkPositionIdentifierAfterMatcher(Zenletia.Common.Tools.Matching.OptionMatcher @IdentifierPropMatcher)
        {
            this.@IdentifierPropMatcher = @IdentifierPropMatcher;
        }

        /// <summary>
        /// After the type test, only Identifier is checked. Present with a specified matcher gives
        /// the inner result, both absent gives success, and any other mix gives Fail.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult @Match(Zenletia.Common.AST.ICompound @compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult @result__;
            if ((@compound is SparkPositionIdentifierAfter))
            {
                Zenletia.Common.Tools.Matching.IMatchResult @result_;
                SparkPositionIdentifierAfter @_ = (Miberia.Spark.Sql.Ast.SparkPositionIdentifierAfter)@compound;
                @result__ = new Zenletia.Common.Tools.Matching.MatchResult(true);
                if ((@_.@Identifier.HasValue && this.@IdentifierPropMatcher.Specified))
                {
                    @result_ = this.@IdentifierPropMatcher.@Matcher.@MatchCompound(@_.@Identifier.Value);
                }
                else
                {
                    if (((!(@_.@Identifier.HasValue || this.@IdentifierPropMatcher.Specified))))
                    {
                        @result_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        @result_ = Zenletia.Common.Tools.Matching.MatchResult.@Fail;
                    }
                }

                if ((!@result_.@Success))
                {
                    return @result_;
                }
                @result__ = @result__.@Combine(@result_);
            }
            else
            {
                @result__ = Zenletia.Common.Tools.Matching.MatchResult.@Fail;
            }

            return @result__;
        }

        /// <summary>
        /// Yields each binding the Identifier sub-matcher produces from currBs. When both value and
        /// matcher are absent, it yields currBs once unchanged.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> @MultiMatchCompound(Zenletia.Common.AST.ICompound @compound, Zenletia.Common.Tools.Matching.IMatchResult @currBs, Zenletia.Common.Tools.Matching.IMatchContext @ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult @_ = @currBs;
            if ((@compound is SparkPositionIdentifierAfter))
            {
                SparkPositionIdentifierAfter @c = (Miberia.Spark.Sql.Ast.SparkPositionIdentifierAfter)@compound;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> @result_;
                if ((@c.@Identifier.HasValue && this.@IdentifierPropMatcher.Specified))
                {
                    @result_ = this.@IdentifierPropMatcher.@Matcher.@MultiMatchCompound(@c.@Identifier.Value, @_, @ctxt);
                }
                else
                {
                    if (((!(@c.@Identifier.HasValue || this.@IdentifierPropMatcher.Specified))))
                    {
                        @result_ = Zenletia.Common.Tools.Matching.MatchResult.@SingleElementSequence(@_);
                    }
                    else
                    {
                        // One of Identifier and its matcher is present without the other, so the
                        // sequence is empty.
                        yield break;
                    }
                }

                foreach (Zenletia.Common.Tools.Matching.IMatchResult @_0 in @result_)
                {
                    @_ = @_0;
                    yield return @_;
                }
            }
        }

        /// <summary>
        /// With a single property, the output has one group and no &amp; separator.
        /// </summary>
        public override void @GenerateMatchinePattern(System.Text.StringBuilder @builder)
        {
            @builder.@Append("(");
            @builder.@Append("SparkPositionIdentifierAfter _");
            @builder.@Append(": (");
            @builder.@Append("(");
            @builder.@Append("@`_.Identifier` :");
            this.@IdentifierPropMatcher.@GenerateMatchinePattern(@builder);
            @builder.@Append(")");
            @builder.@Append(")");
            @builder.@Append(")");
        }
    }

    /// <summary>
    /// Matches SparkPositionIdentifierFirst nodes by type alone. It takes no sub-matchers, so any
    /// node of that type is accepted.
    /// </summary>
    public class SparkPositionIdentifierFirstMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        public SparkPositionIdentifierFirstMatcher()
        {
        }

        public override Zenletia.Common.Tools.Matching.IMatchResult @Match(Zenletia.Common.AST.ICompound @compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult @result__;
            if ((@compound is SparkPositionIdentifierFirst))
            {
                // Only the type test decides the result; the node's contents are not consulted.
                SparkPositionIdentifierFirst @_ = (Miberia.Spark.Sql.Ast.SparkPositionIdentifierFirst)@compound;
                @result__ = new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            else
            {
                @result__ = Zenletia.Common.Tools.Matching.MatchResult.@Fail;
            }

            return @result__;
        }

        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> @MultiMatchCompound(Zenletia.Common.AST.ICompound @compound, Zenletia.Common.Tools.Matching.IMatchResult @currBs, Zenletia.Common.Tools.Matching.IMatchContext @ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult @_ = @currBs;
            // A matching node yields currBs exactly once and unchanged. Any other type yields an
            // empty sequence.
            if ((@compound is SparkPositionIdentifierFirst))
            {
                SparkPositionIdentifierFirst @_0 = (Miberia.Spark.Sql.Ast.SparkPositionIdentifierFirst)@compound;
                yield return @_;
            }
        }

        /// <summary>
        /// Output is just (SparkPositionIdentifierFirst _), with no property section.
        /// </summary>
        public override void @GenerateMatchinePattern(System.Text.StringBuilder @builder)
        {
            @builder.@Append("(");
            @builder.@Append("SparkPositionIdentifierFirst _");
            @builder.@Append(")");
        }
    }

    /// <summary>
    /// Matches SparkQueryParameter nodes by their required Literal. Literal is handled as an atom,
    /// not as a compound.
    /// </summary>
    public class SparkQueryParameterMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        private Zenletia.Common.Tools.Matching.IMatcher LiteralPropMatcher;

        public SparkQueryParameterMatcher(Zenletia.Common.Tools.Matching.IMatcher @LiteralPropMatcher)
        {
            this.@LiteralPropMatcher = @LiteralPropMatcher;
        }

        public override Zenletia.Common.Tools.Matching.IMatchResult @Match(Zenletia.Common.AST.ICompound @compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult @result__;
            if ((@compound is SparkQueryParameter))
            {
                Zenletia.Common.Tools.Matching.IMatchResult @result_;
                SparkQueryParameter @_ = (Miberia.Spark.Sql.Ast.SparkQueryParameter)@compound;
                @result__ = new Zenletia.Common.Tools.Matching.MatchResult(true);
                // MatchAtom is used rather than MatchCompound because Literal is an atom value,
                // and the sub-matcher decides how to compare it.
                @result_ = this.@LiteralPropMatcher.@MatchAtom(@_.@Literal);
                if ((!@result_.@Success))
                {
                    return @result_;
                }
                @result__ = @result__.@Combine(@result_);
            }
            else
            {
                @result__ = Zenletia.Common.Tools.Matching.MatchResult.@Fail;
            }

            return @result__;
        }

        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> @MultiMatchCompound(Zenletia.Common.AST.ICompound @compound, Zenletia.Common.Tools.Matching.IMatchResult @currBs, Zenletia.Common.Tools.Matching.IMatchContext @ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult @_ = @currBs;
            if ((@compound is SparkQueryParameter))
            {
                SparkQueryParameter @c = (Miberia.Spark.Sql.Ast.SparkQueryParameter)@compound;
                // MultiMatchAtom extends currBs by the Literal, and each binding it produces is
                // yielded as is.
                foreach (Zenletia.Common.Tools.Matching.IMatchResult @_0 in this.@LiteralPropMatcher.@MultiMatchAtom(@c.@Literal, @_, @ctxt))
                {
                    @_ = @_0;
                    yield return @_;
                }
            }
        }

        public override void @GenerateMatchinePattern(System.Text.StringBuilder @builder)
        {
            @builder.@Append("(");
            @builder.@Append("SparkQueryParameter _");
            @builder.@Append(": (");
            @builder.@Append("(");
            @builder.@Append("@`_.Literal` :");
            this.@LiteralPropMatcher.@GenerateMatchinePattern(@builder);
            @builder.@Append(")");
            @builder.@Append(")");
            @builder.@Append(")");
        }
    }

    /// <summary>
    /// Matches SparkQueryParameterName nodes by their required Name compound, with no optional
    /// properties.
    /// </summary>
    public class SparkQueryParameterNameMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;

        public SparkQueryParameterNameMatcher(Zenletia.Common.Tools.Matching.IMatcher @NamePropMatcher)
        {
            this.@NamePropMatcher = @NamePropMatcher;
        }

        public override Zenletia.Common.Tools.Matching.IMatchResult @Match(Zenletia.Common.AST.ICompound @compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult @result__;
            if ((@compound is SparkQueryParameterName))
            {
                Zenletia.Common.Tools.Matching.IMatchResult @result_;
                SparkQueryParameterName @_ = (Miberia.Spark.Sql.Ast.SparkQueryParameterName)@compound;
                @result__ = new Zenletia.Common.Tools.Matching.MatchResult(true);
                // Name is required, so its matcher runs directly, and a failure is returned
                // without being combined.
                @result_ = this.@NamePropMatcher.@MatchCompound(@_.@Name);
                if ((!@result_.@Success))
                {
                    return @result_;
                }
                @result__ = @result__.@Combine(@result_);
            }
            else
            {
                @result__ = Zenletia.Common.Tools.Matching.MatchResult.@Fail;
            }

            return @result__;
        }

        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> @MultiMatchCompound(Zenletia.Common.AST.ICompound @compound, Zenletia.Common.Tools.Matching.IMatchResult @currBs, Zenletia.Common.Tools.Matching.IMatchContext @ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult @_ = @currBs;
            if ((@compound is SparkQueryParameterName))
            {
                SparkQueryParameterName @c = (Miberia.Spark.Sql.Ast.SparkQueryParameterName)@compound;
                // Each binding the Name sub-matcher produces from currBs is yielded unchanged.
                foreach (Zenletia.Common.Tools.Matching.IMatchResult @_0 in this.@NamePropMatcher.@MultiMatchCompound(@c.@Name, @_, @ctxt))
                {
                    @_ = @_0;
                    yield return @_;
                }
            }
        }

        public override void @GenerateMatchinePattern(System.Text.StringBuilder @builder)
        {
            @builder.@Append("(");
            @builder.@Append("SparkQueryParameterName _");
            @builder.@Append(": (");
            @builder.@Append("(");
            @builder.@Append("@`_.Name` :");
            this.@NamePropMatcher.@GenerateMatchinePattern(@builder);
            @builder.@Append(")");
            @builder.@Append(")");
            @builder.@Append(")");
        }
    }

    /// <summary>
    /// Same checks as SparkQueryParameterNameMatcher, but the type test is for
    /// SparkQueryParameterNameExpr nodes.
    /// </summary>
    public class SparkQueryParameterNameExprMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;

        public SparkQueryParameterNameExprMatcher(Zenletia.Common.Tools.Matching.IMatcher @NamePropMatcher)
        {
            this.@NamePropMatcher = @NamePropMatcher;
        }

        public override Zenletia.Common.Tools.Matching.IMatchResult @Match(Zenletia.Common.AST.ICompound @compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult @result__;
            if ((@compound is SparkQueryParameterNameExpr))
            {
                Zenletia.Common.Tools.Matching.IMatchResult @result_;
                SparkQueryParameterNameExpr @_ = (Miberia.Spark.Sql.Ast.SparkQueryParameterNameExpr)@compound;
                @result__ = new Zenletia.Common.Tools.Matching.MatchResult(true);
                // The single required Name property decides the match after the type test.
                @result_ = this.@NamePropMatcher.@MatchCompound(@_.@Name);
                if ((!@result_.@Success))
                {
                    return @result_;
                }
                @result__ = @result__.@Combine(@result_);
            }
            else
            {
                @result__ = Zenletia.Common.Tools.Matching.MatchResult.@Fail;
            }

            return @result__;
        }

        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> @MultiMatchCompound(Zenletia.Common.AST.ICompound @compound, Zenletia.Common.Tools.Matching.IMatchResult @currBs, Zenletia.Common.Tools.Matching.IMatchContext @ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult @_ = @currBs;
            if ((@compound is SparkQueryParameterNameExpr))
            {
                SparkQueryParameterNameExpr @c = (Miberia.Spark.Sql.Ast.SparkQueryParameterNameExpr)@compound;
                // Passes the Name sub-matcher's bindings straight through, one yield for each.
                foreach (Zenletia.Common.Tools.Matching.IMatchResult @_0 in this.@NamePropMatcher.@MultiMatchCompound(@c.@Name, @_, @ctxt))
                {
                    @_ = @_0;
                    yield return @_;
                }
            }
        }

        public override void @GenerateMatchinePattern(System.Text.StringBuilder @builder)
        {
            @builder.@Append("(");
            @builder.@Append("SparkQueryParameterNameExpr _");
            @builder.@Append(": (");
            @builder.@Append("(");
            @builder.@Append("@`_.Name` :");
            this.@NamePropMatcher.@GenerateMatchinePattern(@builder);
            @builder.@Append(")");
            @builder.@Append(")");
            @builder.@Append(")");
        }
    }

    /// <summary>
    /// Matches SparkRefresh nodes: the optional Table property, matched as an atom, comes before
    /// the required Name compound.
    /// </summary>
    public class SparkRefreshMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Wrapper for the optional Table atom. Specified must agree with Table.HasValue.
        /// </summary>
        private Zenletia.Common.Tools.Matching.OptionMatcher TablePropMatcher;

        /// <summary>
        /// Sub-matcher for the required Name compound. It is applied only after Table has passed.
        /// </summary>
        private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;

        public SparkRefreshMatcher(Zenletia.Common.Tools.Matching.OptionMatcher @TablePropMatcher, Zenletia.Common.Tools.Matching.IMatcher @NamePropMatcher)
        {
            this.@TablePropMatcher = @TablePropMatcher;
            this.@NamePropMatcher = @NamePropMatcher;
        }

        public override Zenletia.Common.Tools.Matching.IMatchResult @Match(Zenletia.Common.AST.ICompound @compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult @result__;
            if ((@compound is SparkRefresh))
            {
                Zenletia.Common.Tools.Matching.IMatchResult @result_;
                SparkRefresh @_ = (Miberia.Spark.Sql.Ast.SparkRefresh)@compound;
                @result__ = new Zenletia.Common.Tools.Matching.MatchResult(true);
                // Table holds an atom, so the inner Matcher's MatchAtom is used. The presence rule
                // is the same as for the other optional properties.
                if ((@_.@Table.HasValue && this.@TablePropMatcher.Specified))
                {
                    @result_ = this.@TablePropMatcher.@Matcher.@MatchAtom(@_.@Table.Value);
                }
                else
                {
                    if (((!(@_.@Table.HasValue || this.@TablePropMatcher.Specified))))
                    {
                        @result_ = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        @result_ = Zenletia.Common.Tools.Matching.MatchResult.@Fail;
                    }
                }

                if ((!@result_.@Success))
                {
                    return @result_;
                }
                @result__ = @result__.@Combine(@result_);
                // Name is matched only after Table succeeds. Its failure result is returned
                // directly.
                @result_ = this.@NamePropMatcher.@MatchCompound(@_.@Name);
                if ((!@result_.@Success))
                {
                    return @result_;
                }
                @result__ = @result__.@Combine(@result_);
            }
            else
            {
                @result__ = Zenletia.Common.Tools.Matching.MatchResult.@Fail;
            }

            return @result__;
        }

        /// <summary>
        /// For each Table outcome, every Name binding is yielded. Example: Table absent on both
        /// sides passes currBs through once, and if Name then yields 3 bindings, 3 results come
        /// out.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> @MultiMatchCompound(Zenletia.Common.AST.ICompound @compound, Zenletia.Common.Tools.Matching.IMatchResult @currBs, Zenletia.Common.Tools.Matching.IMatchContext @ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult @_ = @currBs;
            if ((@compound is SparkRefresh))
            {
                SparkRefresh @c = (Miberia.Spark.Sql.Ast.SparkRefresh)@compound;
                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> @result_;
                if ((@c.@Table.HasValue && this.@TablePropMatcher.Specified))
                {
                    @result_ = this.@TablePropMatcher.@Matcher.@MultiMatchAtom(@c.@Table.Value, @_, @ctxt);
                }
                else
                {
                    if (((!(@c.@Table.HasValue || this.@TablePropMatcher.Specified))))
                    {
                        @result_ = Zenletia.Common.Tools.Matching.MatchResult.@SingleElementSequence(@_);
                    }
                    else
                    {
                        // Table and its matcher disagree on presence, so the sequence ends before
                        // Name is tried.
                        yield break;
                    }
                }

                foreach (Zenletia.Common.Tools.Matching.IMatchResult @_0 in @result_)
                {
                    @_ = @_0;
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult @_1 in this.@NamePropMatcher.@MultiMatchCompound(@c.@Name, @_, @ctxt))
                    {
                        @_ = @_1;
                        yield return @_;
                    }
                }
            }
        }

        /// <summary>
        /// Writes two property groups, Table and Name, joined by &amp;.
        /// </summary>
        public override void @GenerateMatchinePattern(System.Text.StringBuilder @builder)
        {
            @builder.@Append("(");
            @builder.@Append("SparkRefresh _");
            @builder.@Append(": (");
            @builder.@Append("(");
            @builder.@Append("@`_.Table` :");
            this.@TablePropMatcher.@GenerateMatchinePattern(@builder);
            @builder.@Append(")");
            @builder.@Append("&");
            @builder.@Append("(");
            @builder.@Append("@`_.Name` :");
            this.@NamePropMatcher.@GenerateMatchinePattern(@builder);
            @builder.@Append(")");
            @builder.@Append(")");
            @builder.@Append(")");
        }
    }

    /// <summary>
    /// Matches SparkRowFilter nodes by type alone, with no property checks.
    /// </summary>
    public class SparkRowFilterMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        public SparkRowFilterMatcher()
        {
        }

        public override Zenletia.Common.Tools.Matching.IMatchResult @Match(Zenletia.Common.AST.ICompound @compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult @result__;
            if ((@compound is SparkRowFilter))
            {
                SparkRowFilter @_ = (Miberia.Spark.Sql.Ast.SparkRowFilter)@compound;
                @result__ = new Zenletia.Common.Tools.Matching.MatchResult(true);
            }
            else
            {
                @result__ = Zenletia.Common.Tools.Matching.MatchResult.@Fail;
            }

            return @result__;
        }

        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> @MultiMatchCompound(Zenletia.Common.AST.ICompound @compound, Zenletia.Common.Tools.Matching.IMatchResult @currBs, Zenletia.Common.Tools.Matching.IMatchContext @ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult @_ = @currBs;
            if ((@compound is SparkRowFilter))
            {
                SparkRowFilter @_0 = (Miberia.Spark.Sql.Ast.SparkRowFilter)@compound;
                // A SparkRowFilter node yields currBs once and unchanged. Other types yield
                // nothing.
                yield return @_;
            }
        }

        /// <summary>
        /// Output is just (SparkRowFilter _).
        /// </summary>
        public override void @GenerateMatchinePattern(System.Text.StringBuilder @builder)
        {
            @builder.@Append("(");
            @builder.@Append("SparkRowFilter _");
            @builder.@Append(")");
        }
    }

    public partial class SparkRowFilterStatementMatcher: Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {
        /// <summary>
        /// Sub-matcher for the RowFilter property of SparkRowFilterStatement nodes, supplied
        /// through the constructor.
        /// </summary>
        private Zenletia.Common.Tools.Matching.IMatcher RowFilterPropMatcher;

        /// <summary>
        /// Sub-matcher for the FunctionName property. Like RowFilter, it is a plain IMatcher rather
        /// than an OptionMatcher.
        /// </summary>
        private Zenletia.Common.Tools.Matching.IMatcher FunctionNamePropMatcher;

        /// <summary>
        /// Sequence matcher over SqlName elements for the ColumnName property. Unlike the
        /// single-value matchers beside it, it matches a list of names.
        /// </summary>
        private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> ColumnNamePropMatcher;

        /// <summary>
        /// Stores the three sub-matchers exactly as passed, in the order RowFilter, FunctionName,
        /// ColumnName.
        /// </summary>
        public SparkRowFilterStatementMatcher(Zenletia.Common.Tools.Matching.IMatcher @RowFilterPropMatcher, Zenletia.Common.Tools.Matching.IMatcher @FunctionNamePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlName> @ColumnNamePropMatcher)
        {
            this.@RowFilterPropMatcher = @RowFilterPropMatcher;
            this.@FunctionNamePropMatcher = @FunctionNamePropMatcher;
            this.@ColumnNamePropMatcher = @ColumnNamePropMatcher;
        }
    }
}
