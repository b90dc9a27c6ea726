/*
 * Holds the structural matchers for the JSON table column definition nodes (formatted, regular,
 * ordinality and nested) and for the conditional/unconditional array wrapper node, all nested in
 * MatcherProcessor. Each column-definition matcher works in three ways. Match checks one node in a
 * single pass and stops at the first failing property. MultiMatchCompound lists every way the node
 * can match by feeding each property's results into the next property as its starting bindings.
 * GenerateMatchinePattern writes the same conditions as text. Properties are always visited in a
 * fixed order, and an optional property held in an OptionMatcher passes only when the node's value
 * and the matcher are both present or both absent.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region SqlJsonTableFormattedColumnDefinitionMatcher

        /// <summary>
        ///   Matches a target of type <see cref="SqlJsonTableFormattedColumnDefinition"/>,
        ///   where:
        /// <list type="bullet">
        ///   <item>The value of the node's <see cref="SqlJsonTableFormattedColumnDefinition.ColumnName"/> property matches <see cref="SqlJsonTableFormattedColumnDefinitionMatcher.ColumnNamePropMatcher"/>
        ///   <item>The node's <see cref="SqlJsonTableFormattedColumnDefinition.DataType"/> property is specified if and only if <see cref="SqlJsonTableFormattedColumnDefinitionMatcher.DataTypePropMatcher"/> is specified, and the value matches that matcher in such case.
        ///   <item>The node's <see cref="SqlJsonTableFormattedColumnDefinition.Path"/> property is specified if and only if <see cref="SqlJsonTableFormattedColumnDefinitionMatcher.PathPropMatcher"/> is specified, and the value matches that matcher in such case.
        ///   <item>The node's <see cref="SqlJsonTableFormattedColumnDefinition.ColumnPathSpecification"/> property is specified if and only if <see cref="SqlJsonTableFormattedColumnDefinitionMatcher.ColumnPathSpecificationPropMatcher"/> is specified, and the value matches that matcher in such case.
        ///   <item>The node's <see cref="SqlJsonTableFormattedColumnDefinition.WrapperBehavior"/> property is specified if and only if <see cref="SqlJsonTableFormattedColumnDefinitionMatcher.WrapperBehaviorPropMatcher"/> is specified, and the value matches that matcher in such case.
        ///   <item>The node's <see cref="SqlJsonTableFormattedColumnDefinition.QuotesBehavior"/> property is specified if and only if <see cref="SqlJsonTableFormattedColumnDefinitionMatcher.QuotesBehaviorPropMatcher"/> is specified, and the value matches that matcher in such case.
        ///   <item>The value of the node's <see cref="SqlJsonTableFormattedColumnDefinition.OnEmptyError"/> property matches <see cref="SqlJsonTableFormattedColumnDefinitionMatcher.OnEmptyErrorPropMatcher"/>
        /// </list>
        ///   
        /// </summary>
        /// 
        public partial class SqlJsonTableFormattedColumnDefinitionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Visits the seven properties in the order ColumnName, DataType, Path,
            /// ColumnPathSpecification, WrapperBehavior, QuotesBehavior, OnEmptyError. The first
            /// failing sub-result is returned as it is, not merged into ret. On full success the
            /// caller gets all seven sub-results folded together with Combine. A compound of any
            /// other type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                // The type test is the only guard before the cast below, and nothing else checks
                // the runtime type.
                if (compound is SqlJsonTableFormattedColumnDefinition)
                {
    
					IMatchResult sr;
					SqlJsonTableFormattedColumnDefinition target = (SqlJsonTableFormattedColumnDefinition) compound;
					// Starts from a successful result so Combine has something to fold each
					// property's result onto; if every check passes, this accumulated value is
					// what comes back.
					ret = new MatchResult(true);
					// ColumnName is required, so its matcher runs directly with no presence check.
					sr = ColumnNamePropMatcher.MatchCompound(target.ColumnName);
					if (!sr.Success)
						return sr;
					ret = ret.Combine(sr);
					
					// Optional-property rule: if both are present the inner matcher decides, if
					// both are absent the check passes, and any one-sided case fails. For example,
					// a node without a DataType checked against a matcher whose Specified is true
					// falls through to the else branch and fails. A node that has a DataType
					// checked against an unspecified matcher fails the same way.
					if (target.DataType.HasValue && DataTypePropMatcher.Specified)
					{
						sr = DataTypePropMatcher.Matcher.MatchCompound(target.DataType.Value);
					}
					else if (!target.DataType.HasValue && !DataTypePropMatcher.Specified)
					{
						sr = new MatchResult(true);
					}
					else
					{
						sr = MatchResult.Fail;
					}
					// Returning here means no later property matcher runs once one property has
					// failed, so their side effects and cost are skipped.
					if (!sr.Success)
						return sr;
					ret = ret.Combine(sr);
					
					if (target.Path.HasValue && PathPropMatcher.Specified)
					{
						// Path goes to the atom entry point of its inner matcher, while every
						// other optional property here uses the compound entry point.
						sr = PathPropMatcher.Matcher.MatchAtom(target.Path.Value);
					}
					else if (!target.Path.HasValue && !PathPropMatcher.Specified)
					{
						sr = new MatchResult(true);
					}
					else
					{
						sr = MatchResult.Fail;
					}
					if (!sr.Success)
						return sr;
					ret = ret.Combine(sr);
					
					if (target.ColumnPathSpecification.HasValue && ColumnPathSpecificationPropMatcher.Specified)
					{
						sr = ColumnPathSpecificationPropMatcher.Matcher.MatchCompound(target.ColumnPathSpecification.Value);
					}
					else if (!target.ColumnPathSpecification.HasValue && !ColumnPathSpecificationPropMatcher.Specified)
					{
						sr = new MatchResult(true);
					}
					else
					{
						sr = MatchResult.Fail;
					}
					if (!sr.Success)
						return sr;
					ret = ret.Combine(sr);
					
					// WrapperBehavior and QuotesBehavior are checked only in this formatted
					// matcher; the regular definition matcher has no stages for them.
					if (target.WrapperBehavior.HasValue && WrapperBehaviorPropMatcher.Specified)
					{
						sr = WrapperBehaviorPropMatcher.Matcher.MatchCompound(target.WrapperBehavior.Value);
					}
					else if (!target.WrapperBehavior.HasValue && !WrapperBehaviorPropMatcher.Specified)
					{
						sr = new MatchResult(true);
					}
					else
					{
						sr = MatchResult.Fail;
					}
					if (!sr.Success)
						return sr;
					ret = ret.Combine(sr);
					
					if (target.QuotesBehavior.HasValue && QuotesBehaviorPropMatcher.Specified)
					{
						sr = QuotesBehaviorPropMatcher.Matcher.MatchCompound(target.QuotesBehavior.Value);
					}
					else if (!target.QuotesBehavior.HasValue && !QuotesBehaviorPropMatcher.Specified)
					{
						sr = new MatchResult(true);
					}
					else
					{
						sr = MatchResult.Fail;
					}
					if (!sr.Success)
						return sr;
					ret = ret.Combine(sr);
					
					// OnEmptyError is not optional. It goes to a sequence matcher, called with 0
					// and the node's OnEmptyError value, and its result joins the others like any
					// other property.
					sr = OnEmptyErrorPropMatcher.Match(0, target.OnEmptyError);
					if (!sr.Success)
						return sr;
					ret = ret.Combine(sr);
					
				}
                else
                {
                    // A node of another type fails outright, without calling any property matcher.
                    ret = MatchResult.Fail;
                }

                return ret;
            }

            /// <summary>
            /// Lists every combined result under which the node matches, starting from the bindings
            /// in currBs. The nested loops form a depth-first search: each alternative from one
            /// property becomes prev, the input for the next property's matcher. A result is
            /// yielded only after OnEmptyError has matched, so the output is every full chain of
            /// alternatives across all seven properties. A node of another type gives an empty
            /// sequence rather than a Fail result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult prev = currBs;
                if (compound is SqlJsonTableFormattedColumnDefinition)
                {
                    SqlJsonTableFormattedColumnDefinition target = (SqlJsonTableFormattedColumnDefinition)compound;
                    // If ColumnName yields two alternatives and every other stage yields one per
                    // chain, this loop runs twice and the method yields two results, one per
                    // ColumnName alternative.
                    foreach (var child0 in ColumnNamePropMatcher.MultiMatchCompound(target.ColumnName, prev, ctxt))
					{
						// prev is overwritten for each alternative so the next stage starts from
						// the bindings of this chain, not from those of an earlier sibling.
						prev = child0;
						IEnumerable<IMatchResult> child1;
						if (target.DataType.HasValue && DataTypePropMatcher.Specified)
						{
							child1 = DataTypePropMatcher.Matcher.MultiMatchCompound(target.DataType.Value, prev, ctxt);
						}
						else if (!target.DataType.HasValue && !DataTypePropMatcher.Specified)
						{
							// When the property and its matcher are both absent, the current
							// bindings pass through unchanged as a one-element sequence so the
							// chain goes on.
							child1 = MatchResult.SingleElementSequence(prev);
						}
						else
						{
							// Leaves the ColumnName loop, after which the method ends. The
							// mismatch depends only on the node and the matcher, not on prev, so
							// it is met on the first pass, before anything has been yielded, and
							// the sequence is empty. The deeper stages reach the same outcome with
							// yield break.
							break;
						}
						foreach (var child2 in child1)
						{
							prev = child2;
						
							IEnumerable<IMatchResult> child3;
							if (target.Path.HasValue && PathPropMatcher.Specified)
							{
								// Path again uses the atom form, MultiMatchAtom, in step with
								// Match.
								child3 = PathPropMatcher.Matcher.MultiMatchAtom(target.Path.Value, prev, ctxt);
							}
							else if (!target.Path.HasValue && !PathPropMatcher.Specified)
							{
								child3 = MatchResult.SingleElementSequence(prev);
							}
							else
							{
								// Ends the whole enumeration, not just this level. The check does
								// not depend on prev, so it fires on the first pass, before any
								// result has been yielded.
								yield break;
							}
							// Only alternatives that the Path matcher actually produces reach the
							// stages below, so a failing property prunes the search instead of
							// being returned as a result.
							foreach (var child4 in child3)
							{
								prev = child4;
							
								IEnumerable<IMatchResult> child5;
								if (target.ColumnPathSpecification.HasValue && ColumnPathSpecificationPropMatcher.Specified)
								{
									child5 = ColumnPathSpecificationPropMatcher.Matcher.MultiMatchCompound(target.ColumnPathSpecification.Value, prev, ctxt);
								}
								else if (!target.ColumnPathSpecification.HasValue && !ColumnPathSpecificationPropMatcher.Specified)
								{
									child5 = MatchResult.SingleElementSequence(prev);
								}
								else
								{
									yield break;
								}
								foreach (var child6 in child5)
								{
									prev = child6;
								
									IEnumerable<IMatchResult> child7;
									if (target.WrapperBehavior.HasValue && WrapperBehaviorPropMatcher.Specified)
									{
										child7 = WrapperBehaviorPropMatcher.Matcher.MultiMatchCompound(target.WrapperBehavior.Value, prev, ctxt);
									}
									else if (!target.WrapperBehavior.HasValue && !WrapperBehaviorPropMatcher.Specified)
									{
										child7 = MatchResult.SingleElementSequence(prev);
									}
									else
									{
										yield break;
									}
									foreach (var child8 in child7)
									{
										prev = child8;
									
										IEnumerable<IMatchResult> child9;
										if (target.QuotesBehavior.HasValue && QuotesBehaviorPropMatcher.Specified)
										{
											child9 = QuotesBehaviorPropMatcher.Matcher.MultiMatchCompound(target.QuotesBehavior.Value, prev, ctxt);
										}
										else if (!target.QuotesBehavior.HasValue && !QuotesBehaviorPropMatcher.Specified)
										{
											child9 = MatchResult.SingleElementSequence(prev);
										}
										else
										{
											yield break;
										}
										foreach (var child10 in child9)
										{
											prev = child10;
										
											// Results are yielded only here, after the last
											// property; each one already carries the bindings
											// gathered through every earlier stage.
											foreach (var child11 in OnEmptyErrorPropMatcher.MultiMatch(0, target.OnEmptyError, prev, ctxt))
											{
												prev = child11;
												yield return prev;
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
            /// Writes the conditions Match checks as a pattern. It starts with the type name and
            /// the binder _, then adds one parenthesised clause per property of the form @`_.Name`
            /// : followed by that sub-matcher's own pattern. The clauses are joined with &amp; and
            /// wrapped in an outer group. The clause order is the order Match visits the
            /// properties.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // The _ after the type name is the name that every property clause refers to, as
                // in `_.ColumnName`.
                builder.Append("SqlJsonTableFormattedColumnDefinition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ColumnName` :");
				ColumnNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// & is written only between clauses, never after the last one, so the group stays
				// well formed.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DataType` :");
				DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Path` :");
				PathPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ColumnPathSpecification` :");
				ColumnPathSpecificationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.WrapperBehavior` :");
				WrapperBehaviorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.QuotesBehavior` :");
				QuotesBehaviorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OnEmptyError` :");
				OnEmptyErrorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// Closes the property group opened by ": (" and then the outer parenthesis opened
				// first.
				builder.Append(")");
				builder.Append(")");
			}
        }
        #endregion
        #region SqlJsonTableNestedColumnsMatcher

        /// <summary>
        ///   Matches a target of type <see cref="SqlJsonTableNestedColumns"/>,
        ///   where:
        /// <list type="bullet">
        ///   <item>The node's <see cref="SqlJsonTableNestedColumns.Path"/> property is specified if and only if <see cref="SqlJsonTableNestedColumnsMatcher.PathPropMatcher"/> is specified, and the value matches that matcher in such case.
        ///   <item>The value of the node's <see cref="SqlJsonTableNestedColumns.PathSpecification"/> property matches <see cref="SqlJsonTableNestedColumnsMatcher.PathSpecificationPropMatcher"/>
        ///   <item>The node's <see cref="SqlJsonTableNestedColumns.NestedPathName"/> property is specified if and only if <see cref="SqlJsonTableNestedColumnsMatcher.NestedPathNamePropMatcher"/> is specified, and the value matches that matcher in such case.
        ///   <item>The value of the node's <see cref="SqlJsonTableNestedColumns.ColumnsClause"/> property matches <see cref="SqlJsonTableNestedColumnsMatcher.ColumnsClausePropMatcher"/>
        /// </list>
        ///   
        /// </summary>
        /// 
        public class SqlJsonTableNestedColumnsMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Path and NestedPathName are optional and held as OptionMatcher; PathSpecification
            /// and ColumnsClause are required and go through a plain IMatcher.
            /// </summary>
            private OptionMatcher PathPropMatcher;
            private IMatcher PathSpecificationPropMatcher;
            private OptionMatcher NestedPathNamePropMatcher;
            private IMatcher ColumnsClausePropMatcher;

            /// <summary>
            /// Stores the four sub-matchers as given, without checks; they are only read
            /// afterwards.
            /// </summary>
            public SqlJsonTableNestedColumnsMatcher(OptionMatcher PathPropMatcher, IMatcher PathSpecificationPropMatcher, OptionMatcher NestedPathNamePropMatcher, IMatcher ColumnsClausePropMatcher)
            {
                this.PathPropMatcher = PathPropMatcher;
                this.PathSpecificationPropMatcher = PathSpecificationPropMatcher;
                this.NestedPathNamePropMatcher = NestedPathNamePropMatcher;
                this.ColumnsClausePropMatcher = ColumnsClausePropMatcher;
            }

            /// <summary>
            /// Visits Path, PathSpecification, NestedPathName and ColumnsClause in that order and
            /// stops at the first failure. Unlike the column-definition matchers, the first
            /// property checked here is an optional one.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is SqlJsonTableNestedColumns)
                {
    
					IMatchResult sr;
					SqlJsonTableNestedColumns target = (SqlJsonTableNestedColumns) compound;
					ret = new MatchResult(true);
					if (target.Path.HasValue && PathPropMatcher.Specified)
					{
						sr = PathPropMatcher.Matcher.MatchAtom(target.Path.Value);
					}
					else if (!target.Path.HasValue && !PathPropMatcher.Specified)
					{
						sr = new MatchResult(true);
					}
					else
					{
						sr = MatchResult.Fail;
					}
					if (!sr.Success)
						return sr;
					ret = ret.Combine(sr);
					
					// PathSpecification is required, so it is matched directly.
					sr = PathSpecificationPropMatcher.MatchCompound(target.PathSpecification);
					if (!sr.Success)
						return sr;
					ret = ret.Combine(sr);
					
					if (target.NestedPathName.HasValue && NestedPathNamePropMatcher.Specified)
					{
						sr = NestedPathNamePropMatcher.Matcher.MatchCompound(target.NestedPathName.Value);
					}
					else if (!target.NestedPathName.HasValue && !NestedPathNamePropMatcher.Specified)
					{
						sr = new MatchResult(true);
					}
					else
					{
						sr = MatchResult.Fail;
					}
					if (!sr.Success)
						return sr;
					ret = ret.Combine(sr);
					
					// ColumnsClause is matched as one compound by its own matcher, and its result
					// is the last one combined.
					sr = ColumnsClausePropMatcher.MatchCompound(target.ColumnsClause);
					if (!sr.Success)
						return sr;
					ret = ret.Combine(sr);
					
				}
                else
                {
                    ret = MatchResult.Fail;
                }

                return ret;
            }

            /// <summary>
            /// Uses the same depth-first chaining as the other matchers, but its first stage is the
            /// optional Path. A presence mismatch there ends the sequence through yield break
            /// before any loop starts.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult prev = currBs;
                if (compound is SqlJsonTableNestedColumns)
                {
                    SqlJsonTableNestedColumns target = (SqlJsonTableNestedColumns)compound;
                    IEnumerable<IMatchResult> child0;
					if (target.Path.HasValue && PathPropMatcher.Specified)
					{
						child0 = PathPropMatcher.Matcher.MultiMatchAtom(target.Path.Value, prev, ctxt);
					}
					else if (!target.Path.HasValue && !PathPropMatcher.Specified)
					{
						child0 = MatchResult.SingleElementSequence(prev);
					}
					else
					{
						yield break;
					}
					// With two Path alternatives, two PathSpecification alternatives and one for
					// each later stage per chain, four results are yielded: every pairing of the
					// two lists.
					foreach (var child1 in child0)
					{
						prev = child1;
					
						// PathSpecification is required, so its alternatives are listed directly
						// with no presence check.
						foreach (var child2 in PathSpecificationPropMatcher.MultiMatchCompound(target.PathSpecification, prev, ctxt))
						{
							prev = child2;
						
							IEnumerable<IMatchResult> child3;
							if (target.NestedPathName.HasValue && NestedPathNamePropMatcher.Specified)
							{
								child3 = NestedPathNamePropMatcher.Matcher.MultiMatchCompound(target.NestedPathName.Value, prev, ctxt);
							}
							else if (!target.NestedPathName.HasValue && !NestedPathNamePropMatcher.Specified)
							{
								child3 = MatchResult.SingleElementSequence(prev);
							}
							else
							{
								yield break;
							}
							foreach (var child4 in child3)
							{
								prev = child4;
							
								foreach (var child5 in ColumnsClausePropMatcher.MultiMatchCompound(target.ColumnsClause, prev, ctxt))
								{
									prev = child5;
									// A result comes out only once ColumnsClause has matched on
									// top of the chain built so far.
									yield return prev;
								}
							}
						}
					}
                }
    
            }

            /// <summary>
            /// Emits four clauses in the order Path, PathSpecification, NestedPathName,
            /// ColumnsClause, matching the order Match uses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlJsonTableNestedColumns _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Path` :");
				PathPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.PathSpecification` :");
				PathSpecificationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.NestedPathName` :");
				NestedPathNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ColumnsClause` :");
				ColumnsClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
        }
        #endregion
        #region SqlJsonTableOrdinalityColumnDefinitionMatcher

        /// <summary>
        ///   Matches a target of type <see cref="SqlJsonTableOrdinalityColumnDefinition"/>,
        ///   where:
        /// <list type="bullet">
        ///   <item>The value of the node's <see cref="SqlJsonTableOrdinalityColumnDefinition.ColumnName"/> property matches <see cref="SqlJsonTableOrdinalityColumnDefinitionMatcher.ColumnNamePropMatcher"/>
        /// </list>
        ///   
        /// </summary>
        /// 
        public class SqlJsonTableOrdinalityColumnDefinitionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The ordinality definition has only ColumnName to match, so this one required matcher
            /// decides the outcome.
            /// </summary>
            private IMatcher ColumnNamePropMatcher;

            public SqlJsonTableOrdinalityColumnDefinitionMatcher(IMatcher ColumnNamePropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
            }

            /// <summary>
            /// With one property, the result is Fail for another node type, the ColumnName failure
            /// itself, or that result combined onto an initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is SqlJsonTableOrdinalityColumnDefinition)
                {
    
					IMatchResult sr;
					SqlJsonTableOrdinalityColumnDefinition target = (SqlJsonTableOrdinalityColumnDefinition) compound;
					ret = new MatchResult(true);
					sr = ColumnNamePropMatcher.MatchCompound(target.ColumnName);
					if (!sr.Success)
						return sr;
					ret = ret.Combine(sr);
					
				}
                else
                {
                    ret = MatchResult.Fail;
                }

                return ret;
            }

            /// <summary>
            /// Passes each ColumnName alternative straight through, so there are as many results as
            /// ColumnName produces; another node type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult prev = currBs;
                if (compound is SqlJsonTableOrdinalityColumnDefinition)
                {
                    SqlJsonTableOrdinalityColumnDefinition target = (SqlJsonTableOrdinalityColumnDefinition)compound;
                    foreach (var child0 in ColumnNamePropMatcher.MultiMatchCompound(target.ColumnName, prev, ctxt))
					{
						prev = child0;
						yield return prev;
					}
					yield break;
                }
    
            }

            /// <summary>
            /// For a ColumnName matcher that writes P, the output is
            /// (SqlJsonTableOrdinalityColumnDefinition _: ((@`_.ColumnName` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlJsonTableOrdinalityColumnDefinition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ColumnName` :");
				ColumnNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
        }
        #endregion
        #region SqlJsonTableRegularColumnDefinitionMatcher

        /// <summary>
        ///   Matches a target of type <see cref="SqlJsonTableRegularColumnDefinition"/>,
        ///   where:
        /// <list type="bullet">
        ///   <item>The value of the node's <see cref="SqlJsonTableRegularColumnDefinition.ColumnName"/> property matches <see cref="SqlJsonTableRegularColumnDefinitionMatcher.ColumnNamePropMatcher"/>
        ///   <item>The node's <see cref="SqlJsonTableRegularColumnDefinition.DataType"/> property is specified if and only if <see cref="SqlJsonTableRegularColumnDefinitionMatcher.DataTypePropMatcher"/> is specified, and the value matches that matcher in such case.
        ///   <item>The node's <see cref="SqlJsonTableRegularColumnDefinition.Path"/> property is specified if and only if <see cref="SqlJsonTableRegularColumnDefinitionMatcher.PathPropMatcher"/> is specified, and the value matches that matcher in such case.
        ///   <item>The node's <see cref="SqlJsonTableRegularColumnDefinition.ColumnPathSpecification"/> property is specified if and only if <see cref="SqlJsonTableRegularColumnDefinitionMatcher.ColumnPathSpecificationPropMatcher"/> is specified, and the value matches that matcher in such case.
        ///   <item>The value of the node's <see cref="SqlJsonTableRegularColumnDefinition.OnEmptyError"/> property matches <see cref="SqlJsonTableRegularColumnDefinitionMatcher.OnEmptyErrorPropMatcher"/>
        /// </list>
        ///   
        /// </summary>
        /// 
        public class SqlJsonTableRegularColumnDefinitionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Same shape as the formatted definition without WrapperBehavior and QuotesBehavior:
            /// ColumnName and OnEmptyError are required, and the three in between are optional.
            /// </summary>
            private IMatcher ColumnNamePropMatcher;
            private OptionMatcher DataTypePropMatcher;
            private OptionMatcher PathPropMatcher;
            private OptionMatcher ColumnPathSpecificationPropMatcher;
            /// <summary>
            /// OnEmptyError is a sequence of SqlJsonTableBehavior values, so it takes a sequence
            /// matcher instead of an IMatcher.
            /// </summary>
            private ISeqMatcher<SqlJsonTableBehavior> OnEmptyErrorPropMatcher;

            /// <summary>
            /// Stores the five sub-matchers as given, without checks.
            /// </summary>
            public SqlJsonTableRegularColumnDefinitionMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher PathPropMatcher, OptionMatcher ColumnPathSpecificationPropMatcher, ISeqMatcher<SqlJsonTableBehavior> OnEmptyErrorPropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.PathPropMatcher = PathPropMatcher;
                this.ColumnPathSpecificationPropMatcher = ColumnPathSpecificationPropMatcher;
                this.OnEmptyErrorPropMatcher = OnEmptyErrorPropMatcher;
            }

            /// <summary>
            /// Same early-exit walk as the formatted matcher, over five properties: ColumnName,
            /// DataType, Path, ColumnPathSpecification, OnEmptyError.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult ret;
                if (compound is SqlJsonTableRegularColumnDefinition)
                {
    
					IMatchResult sr;
					SqlJsonTableRegularColumnDefinition target = (SqlJsonTableRegularColumnDefinition) compound;
					ret = new MatchResult(true);
					sr = ColumnNamePropMatcher.MatchCompound(target.ColumnName);
					if (!sr.Success)
						return sr;
					ret = ret.Combine(sr);
					
					// A DataType present on both sides goes to the inner matcher, absence on both
					// sides passes, and one-sided presence fails.
					if (target.DataType.HasValue && DataTypePropMatcher.Specified)
					{
						sr = DataTypePropMatcher.Matcher.MatchCompound(target.DataType.Value);
					}
					else if (!target.DataType.HasValue && !DataTypePropMatcher.Specified)
					{
						sr = new MatchResult(true);
					}
					else
					{
						sr = MatchResult.Fail;
					}
					if (!sr.Success)
						return sr;
					ret = ret.Combine(sr);
					
					if (target.Path.HasValue && PathPropMatcher.Specified)
					{
						sr = PathPropMatcher.Matcher.MatchAtom(target.Path.Value);
					}
					else if (!target.Path.HasValue && !PathPropMatcher.Specified)
					{
						sr = new MatchResult(true);
					}
					else
					{
						sr = MatchResult.Fail;
					}
					if (!sr.Success)
						return sr;
					ret = ret.Combine(sr);
					
					if (target.ColumnPathSpecification.HasValue && ColumnPathSpecificationPropMatcher.Specified)
					{
						sr = ColumnPathSpecificationPropMatcher.Matcher.MatchCompound(target.ColumnPathSpecification.Value);
					}
					else if (!target.ColumnPathSpecification.HasValue && !ColumnPathSpecificationPropMatcher.Specified)
					{
						sr = new MatchResult(true);
					}
					else
					{
						sr = MatchResult.Fail;
					}
					if (!sr.Success)
						return sr;
					ret = ret.Combine(sr);
					
					// OnEmptyError is checked last, so it runs only after every optional property
					// has passed.
					sr = OnEmptyErrorPropMatcher.Match(0, target.OnEmptyError);
					if (!sr.Success)
						return sr;
					ret = ret.Combine(sr);
					
				}
                else
                {
                    ret = MatchResult.Fail;
                }

                return ret;
            }

            /// <summary>
            /// Chains five stages depth first. If every chain gets one ColumnName, two DataType,
            /// one Path, one ColumnPathSpecification and three OnEmptyError alternatives, 1·2·1·1·3
            /// gives six results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult prev = currBs;
                if (compound is SqlJsonTableRegularColumnDefinition)
                {
                    SqlJsonTableRegularColumnDefinition target = (SqlJsonTableRegularColumnDefinition)compound;
                    foreach (var child0 in ColumnNamePropMatcher.MultiMatchCompound(target.ColumnName, prev, ctxt))
					{
						prev = child0;
						IEnumerable<IMatchResult> child1;
						if (target.DataType.HasValue && DataTypePropMatcher.Specified)
						{
							child1 = DataTypePropMatcher.Matcher.MultiMatchCompound(target.DataType.Value, prev, ctxt);
						}
						else if (!target.DataType.HasValue && !DataTypePropMatcher.Specified)
						{
							child1 = MatchResult.SingleElementSequence(prev);
						}
						else
						{
							// Leaves the ColumnName loop, which ends the method with no results,
							// just as the later yield break lines do.
							break;
						}
						foreach (var child2 in child1)
						{
							prev = child2;
						
							IEnumerable<IMatchResult> child3;
							if (target.Path.HasValue && PathPropMatcher.Specified)
							{
								child3 = PathPropMatcher.Matcher.MultiMatchAtom(target.Path.Value, prev, ctxt);
							}
							else if (!target.Path.HasValue && !PathPropMatcher.Specified)
							{
								child3 = MatchResult.SingleElementSequence(prev);
							}
							else
							{
								yield break;
							}
							foreach (var child4 in child3)
							{
								prev = child4;
							
								IEnumerable<IMatchResult> child5;
								if (target.ColumnPathSpecification.HasValue && ColumnPathSpecificationPropMatcher.Specified)
								{
									child5 = ColumnPathSpecificationPropMatcher.Matcher.MultiMatchCompound(target.ColumnPathSpecification.Value, prev, ctxt);
								}
								else if (!target.ColumnPathSpecification.HasValue && !ColumnPathSpecificationPropMatcher.Specified)
								{
									child5 = MatchResult.SingleElementSequence(prev);
								}
								else
								{
									yield break;
								}
								foreach (var child6 in child5)
								{
									prev = child6;
								
									// The innermost stage yields each result, carrying the
									// bindings from all five stages.
									foreach (var child7 in OnEmptyErrorPropMatcher.MultiMatch(0, target.OnEmptyError, prev, ctxt))
									{
										prev = child7;
										yield return prev;
									}
								}
							}
						}
					}
                }
    
            }

            /// <summary>
            /// Five clauses joined by &amp;, in the order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlJsonTableRegularColumnDefinition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ColumnName` :");
				ColumnNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DataType` :");
				DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Path` :");
				PathPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ColumnPathSpecification` :");
				ColumnPathSpecificationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OnEmptyError` :");
				OnEmptyErrorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
        }
        #endregion
        #region SqlWithConditionalUnconditionalArrayMatcher

        /// <summary>
        ///   Matches a target of type <see cref="SqlWithConditionalUnconditionalArray"/>,
        ///   where:
        /// <list type="bullet">
        ///   <item>The node's <see cref="SqlWithConditionalUnconditionalArray.ConKeyword"/> property is specified if and only if <see cref="SqlWithConditionalUnconditionalArrayMatcher.ConKeywordPropMatcher"/> is specified, and the value matches that matcher in such case.
        ///   <item>The node's <see cref="SqlWithConditionalUnconditionalArray.Array"/> property is specified if and only if <see cref="SqlWithConditionalUnconditionalArrayMatcher.ArrayPropMatcher"/> is specified, and the value matches that matcher in such case.
        /// </list>
        ///   
        /// </summary>
        /// 
        public partial class SqlWithConditionalUnconditionalArrayMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Both sub-matchers are OptionMatcher, the wrapper the other matchers here use for
            /// optional node properties.
            /// </summary>
            private OptionMatcher ConKeywordPropMatcher;
            private OptionMatcher ArrayPropMatcher;

            /// <summary>
            /// Stores both sub-matchers as given, without checks.
            /// </summary>
            public SqlWithConditionalUnconditionalArrayMatcher(OptionMatcher ConKeywordPropMatcher, OptionMatcher ArrayPropMatcher)
            {
                this.ConKeywordPropMatcher = ConKeywordPropMatcher;
                this.ArrayPropMatcher = ArrayPropMatcher;
            }
        }

        #endregion

    }

}
