/*
 * Matchers that test whether an SQL syntax-tree node is of one node type and whether each of its
 * properties satisfies a sub-matcher, with one nested matcher class per node type. Match gives a
 * single result by checking properties in order and folding their results together with Combine.
 * MultiMatchCompound lazily enumerates every way the sub-matchers can succeed, threading the
 * result so far from one property into the next. GenerateMatchinePattern writes the matcher out as
 * pattern text. Optional node properties are paired with an OptionMatcher, which succeeds only
 * when the property's presence on the node agrees with whether that matcher is Specified.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG
{
    public partial class MatcherProcessor
    {


 public partial class SqlPartitionByMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Yields nothing unless compound is a SqlPartitionBy; otherwise each alternative
                /// from ElementsPropMatcher, started from currBs, is yielded as it is produced, so
                /// the caller's enumeration decides how many alternatives get computed.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    // ret carries the result of earlier matching into each sub-matcher; starting
                    // it at currBs makes this node's results extend the caller's rather than start
                    // afresh.
                    IMatchResult ret = currBs;
                    if (compound is SqlPartitionBy)
                    { 
                        SqlPartitionBy typedCompound = (SqlPartitionBy)compound;
						foreach (var submatch in ElementsPropMatcher.MultiMatch(0, typedCompound.Elements, ret, ctxt))
						{
							ret = submatch;
							yield return ret;
						}

 
                    }
                }


                /// <summary>
                /// Writes (SqlPartitionBy _: ((@`_.Elements` :X))), where X is whatever
                /// ElementsPropMatcher writes; the three opening and three closing parentheses must
                /// stay balanced if this is edited.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SqlPartitionBy _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Elements` :");
                    this.ElementsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }

            }

 /// <summary>
 /// Matches a SqlSecondaryIndex by its index name, its column list and its optional include-columns
 /// part, in that order.
 /// </summary>
 public class SqlSecondaryIndexMatcher : BaseTypeMatcher
            {
                private IMatcher IndexNamePropMatcher;

                private ISeqMatcher<SqlColumnNameElement> ColumnListPropMatcher;

                /// <summary>
                /// Paired with the nullable IncludeColumns property: it matches only when the
                /// property's presence on the node agrees with Specified.
                /// </summary>
                private OptionMatcher IncludeColumnsPropMatcher;

                public SqlSecondaryIndexMatcher(IMatcher IndexNamePropMatcher, ISeqMatcher<SqlColumnNameElement> ColumnListPropMatcher, OptionMatcher IncludeColumnsPropMatcher)
                {
                    this.IndexNamePropMatcher = IndexNamePropMatcher;
                    this.ColumnListPropMatcher = ColumnListPropMatcher;
                    this.IncludeColumnsPropMatcher = IncludeColumnsPropMatcher;
                }

                /// <summary>
                /// Checks the three properties in order and stops at the first failure, returning
                /// that failing sub-result itself rather than MatchResult.Fail; a node of any other
                /// type gives MatchResult.Fail.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult ret;
                    if (compound is SqlSecondaryIndex)
                    {
                        IMatchResult subres;
                        SqlSecondaryIndex typedCompound = (SqlSecondaryIndex)compound;
                        // Starts from a plain success so that each passing property can be folded
                        // in with Combine.
                        ret = new MatchResult(true);
                        subres = IndexNamePropMatcher.MatchCompound(typedCompound.IndexName);
                        // The early return means later properties are never examined once one has
                        // failed.
                        if (!subres.Success) return subres;
                        ret = ret.Combine(subres);
                        // The whole ColumnList goes to one sequence matcher, and every sequence
                        // call in these matchers passes 0 as the first argument.
                        subres = ColumnListPropMatcher.Match(0, typedCompound.ColumnList);
                        if (!subres.Success) return subres;
                        ret = ret.Combine(subres);
                        // Three-way rule for an optional property: the node has a value and the
                        // matcher is Specified, so the value is matched; neither side has one, so
                        // it succeeds with nothing to add; exactly one side has one, so it fails.
                        // For example, an index with include columns checked against an
                        // unspecified matcher fails.
                        if (typedCompound.IncludeColumns.HasValue && IncludeColumnsPropMatcher.Specified)
                        {
                            subres = IncludeColumnsPropMatcher.Matcher.MatchCompound(typedCompound.IncludeColumns.Value);
                        }
                        else if (!typedCompound.IncludeColumns.HasValue && !IncludeColumnsPropMatcher.Specified)
                        {
                            subres = new MatchResult(true);
                        }
                        else
                        {
                            subres = MatchResult.Fail;  
                        }
                        if (!subres.Success) return subres;
                        ret = ret.Combine(subres);
                    }
                    else
                    {
                        ret = MatchResult.Fail;
                    }
                    return ret;
                }

                /// <summary>
                /// Lazily yields every combination of alternatives: for each index-name
                /// alternative, each column-list alternative built on it, then each include-columns
                /// alternative built on that. Nothing is yielded if compound is not a
                /// SqlSecondaryIndex.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult ret = currBs;
                    if (compound is SqlSecondaryIndex)
                    { 
                        SqlSecondaryIndex typedCompound = (SqlSecondaryIndex)compound;
						foreach (var submatch in IndexNamePropMatcher.MultiMatchCompound(typedCompound.IndexName, ret, ctxt))
						{
							// ret has to be reset from the outer alternative here because the
							// inner loops overwrite it; without this a second index-name
							// alternative would be passed on from the last result of the previous
							// one.
							ret = submatch;
							foreach (var submatch1 in ColumnListPropMatcher.MultiMatch(0, typedCompound.ColumnList, ret, ctxt))
							{
								ret = submatch1;
								// subresults merges the two succeeding option cases, the option
								// matcher's own alternatives or the current result alone through
								// SingleElementSequence, so the single loop below handles both.
								IEnumerable<IMatchResult> subresults;
								// The presence test depends only on the node and the matcher, not
								// on the alternative in hand, so if it fails for the first
								// combination it fails for all; yield break therefore ends the
								// enumeration without losing any result.
								if (typedCompound.IncludeColumns.HasValue && IncludeColumnsPropMatcher.Specified)
									subresults = IncludeColumnsPropMatcher.Matcher.MultiMatchCompound(typedCompound.IncludeColumns.Value, ret, ctxt);
								else if (!typedCompound.IncludeColumns.HasValue && !IncludeColumnsPropMatcher.Specified)
									subresults = MatchResult.SingleElementSequence(ret);
								else
									yield break;
								foreach (var submatch2 in subresults)
								{
									ret = submatch2;
									yield return ret;
								}
							}
						}

 
                    }
                }


                /// <summary>
                /// Properties are joined with &amp; in the order Match checks them; with
                /// sub-patterns A, B and C the text is (SqlSecondaryIndex _: ((@`_.IndexName`
                /// :A)&amp;(@`_.ColumnList` :B)&amp;(@`_.IncludeColumns` :C))).
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SqlSecondaryIndex _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.IndexName` :");
                    this.IndexNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.ColumnList` :");
                    this.ColumnListPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.IncludeColumns` :");
                    // The OptionMatcher writes its own text here, so how a specified or
                    // unspecified option appears is decided by it, not by this method.
                    this.IncludeColumnsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }

            }

 /// <summary>
 /// Matches a SqlTableElementList by its TableElements sequence alone.
 /// </summary>
 public class SqlTableElementListMatcher : BaseTypeMatcher
            {
                private ISeqMatcher<ISqlTableElement> TableElementsPropMatcher;

                public SqlTableElementListMatcher(ISeqMatcher<ISqlTableElement> TableElementsPropMatcher)
                {
                    this.TableElementsPropMatcher = TableElementsPropMatcher;
                }

                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult ret;
                    if (compound is SqlTableElementList)
                    {
                        IMatchResult subres;
                        SqlTableElementList typedCompound = (SqlTableElementList)compound;
                        ret = new MatchResult(true);
                        // The whole TableElements sequence goes to a single sequence matcher;
                        // beyond the type check this matcher adds nothing of its own.
                        subres = TableElementsPropMatcher.Match(0, typedCompound.TableElements);
                        if (!subres.Success) return subres;
                        ret = ret.Combine(subres);
                    }
                    else
                    {
                        ret = MatchResult.Fail;
                    }
                    return ret;
                }

                /// <summary>
                /// Passes on every alternative from the sequence matcher, started from currBs; a
                /// node of another type yields nothing, which a caller enumerating the results sees
                /// as no match.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult ret = currBs;
                    if (compound is SqlTableElementList)
                    { 
                        SqlTableElementList typedCompound = (SqlTableElementList)compound;
						foreach (var submatch in TableElementsPropMatcher.MultiMatch(0, typedCompound.TableElements, ret, ctxt))
						{
							ret = submatch;
							yield return ret;
						}

 
                    }
                }


                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SqlTableElementList _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.TableElements` :");
                    this.TableElementsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }

            }

 /// <summary>
 /// Matches a SqlTableLikeClause by its source table, then by its sequence of like-clause options.
 /// </summary>
 public class SqlTableLikeClauseMatcher : BaseTypeMatcher
            {
                private IMatcher SourceTablePropMatcher;

                private ISeqMatcher<SqlTableLikeClauseOption> LikeClauseOptionsPropMatcher;

                public SqlTableLikeClauseMatcher(IMatcher SourceTablePropMatcher, ISeqMatcher<SqlTableLikeClauseOption> LikeClauseOptionsPropMatcher)
                {
                    this.SourceTablePropMatcher = SourceTablePropMatcher;
                    this.LikeClauseOptionsPropMatcher = LikeClauseOptionsPropMatcher;
                }

                /// <summary>
                /// Returns the first failing sub-result, so a failed source table stops matching
                /// before the options are looked at.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult ret;
                    if (compound is SqlTableLikeClause)
                    {
                        IMatchResult subres;
                        SqlTableLikeClause typedCompound = (SqlTableLikeClause)compound;
                        ret = new MatchResult(true);
                        subres = SourceTablePropMatcher.MatchCompound(typedCompound.SourceTable);
                        if (!subres.Success) return subres;
                        ret = ret.Combine(subres);
                        subres = LikeClauseOptionsPropMatcher.Match(0, typedCompound.LikeClauseOptions);
                        if (!subres.Success) return subres;
                        ret = ret.Combine(subres);
                    }
                    else
                    {
                        ret = MatchResult.Fail;
                    }
                    return ret;
                }

                /// <summary>
                /// The two nested loops give the cross product of alternatives: with 2 source-table
                /// alternatives each allowing 3 option alternatives, 6 results are yielded, grouped
                /// by source-table alternative.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult ret = currBs;
                    if (compound is SqlTableLikeClause)
                    { 
                        SqlTableLikeClause typedCompound = (SqlTableLikeClause)compound;
						foreach (var submatch in SourceTablePropMatcher.MultiMatchCompound(typedCompound.SourceTable, ret, ctxt))
						{
							// Reset from the outer alternative because the inner loop leaves ret
							// at its own last result.
							ret = submatch;
							foreach (var submatch1 in LikeClauseOptionsPropMatcher.MultiMatch(0, typedCompound.LikeClauseOptions, ret, ctxt))
							{
								ret = submatch1;
								yield return ret;
							}
						}

 
                    }
                }


                /// <summary>
                /// Same layout as the other matchers with properties: each property pattern in its
                /// own parentheses, joined with &amp;, inside (SqlTableLikeClause _: (...)).
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SqlTableLikeClause _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.SourceTable` :");
                    this.SourceTablePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.LikeClauseOptions` :");
                    this.LikeClauseOptionsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }

            }

 /// <summary>
 /// Matches a SqlTablePeriodDefinition by its period specification, its optional begin/end part and
 /// its period column list, in that order.
 /// </summary>
 public class SqlTablePeriodDefinitionMatcher : BaseTypeMatcher
            {
                private IMatcher PeriodSpecificationPropMatcher;

                /// <summary>
                /// Paired with the nullable PeriodBeginEnd property under the same
                /// presence-agreement rule as the other OptionMatcher fields.
                /// </summary>
                private OptionMatcher PeriodBeginEndPropMatcher;

                private ISeqMatcher<SqlAddSystemTimePeriodColumnList> PeriodColumnListPropMatcher;

                public SqlTablePeriodDefinitionMatcher(IMatcher PeriodSpecificationPropMatcher, OptionMatcher PeriodBeginEndPropMatcher, ISeqMatcher<SqlAddSystemTimePeriodColumnList> PeriodColumnListPropMatcher)
                {
                    this.PeriodSpecificationPropMatcher = PeriodSpecificationPropMatcher;
                    this.PeriodBeginEndPropMatcher = PeriodBeginEndPropMatcher;
                    this.PeriodColumnListPropMatcher = PeriodColumnListPropMatcher;
                }

                /// <summary>
                /// The optional PeriodBeginEnd sits between two required properties, so a presence
                /// mismatch there returns before PeriodColumnList is examined.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult ret;
                    if (compound is SqlTablePeriodDefinition)
                    {
                        IMatchResult subres;
                        SqlTablePeriodDefinition typedCompound = (SqlTablePeriodDefinition)compound;
                        ret = new MatchResult(true);
                        subres = PeriodSpecificationPropMatcher.MatchCompound(typedCompound.PeriodSpecification);
                        if (!subres.Success) return subres;
                        ret = ret.Combine(subres);
                        // Example: a node with a PeriodBeginEnd value and an unspecified
                        // PeriodBeginEndPropMatcher falls through to the final branch and fails.
                        if (typedCompound.PeriodBeginEnd.HasValue && PeriodBeginEndPropMatcher.Specified)
                        {
                            subres = PeriodBeginEndPropMatcher.Matcher.MatchCompound(typedCompound.PeriodBeginEnd.Value);
                        }
                        else if (!typedCompound.PeriodBeginEnd.HasValue && !PeriodBeginEndPropMatcher.Specified)
                        {
                            subres = new MatchResult(true);
                        }
                        else
                        {
                            subres = MatchResult.Fail;  
                        }
                        if (!subres.Success) return subres;
                        ret = ret.Combine(subres);
                        // Reached only when both earlier properties have passed; its result is
                        // folded in last.
                        subres = PeriodColumnListPropMatcher.Match(0, typedCompound.PeriodColumnList);
                        if (!subres.Success) return subres;
                        ret = ret.Combine(subres);
                    }
                    else
                    {
                        ret = MatchResult.Fail;
                    }
                    return ret;
                }

                /// <summary>
                /// Yields alternatives in nested order: period specification, then PeriodBeginEnd
                /// (or the current result unchanged when both sides lack it), then the period
                /// column list built on each.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult ret = currBs;
                    if (compound is SqlTablePeriodDefinition)
                    { 
                        SqlTablePeriodDefinition typedCompound = (SqlTablePeriodDefinition)compound;
						foreach (var submatch in PeriodSpecificationPropMatcher.MultiMatchCompound(typedCompound.PeriodSpecification, ret, ctxt))
						{
							ret = submatch;
							// Here break, not yield break, leaves the loop over
							// period-specification alternatives; since nothing follows that loop,
							// the enumeration ends just the same, and because the mismatch does
							// not depend on the alternative no result is lost.
							IEnumerable<IMatchResult> subresults;
							if (typedCompound.PeriodBeginEnd.HasValue && PeriodBeginEndPropMatcher.Specified)
								subresults = PeriodBeginEndPropMatcher.Matcher.MultiMatchCompound(typedCompound.PeriodBeginEnd.Value, ret, ctxt);
							else if (!typedCompound.PeriodBeginEnd.HasValue && !PeriodBeginEndPropMatcher.Specified)
								subresults = MatchResult.SingleElementSequence(ret);
							else
								break;
							foreach (var submatch1 in subresults)
							{
								ret = submatch1;
								// Each column-list alternative starts from the begin/end result
								// just chosen, so all three properties' results build on one
								// another.
								foreach (var submatch2 in PeriodColumnListPropMatcher.MultiMatch(0, typedCompound.PeriodColumnList, ret, ctxt))
								{
									ret = submatch2;
									yield return ret;
								}
							}
						}

 
                    }
                }


                /// <summary>
                /// Writes the three property patterns joined by &amp; in the same order Match
                /// checks them.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SqlTablePeriodDefinition _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.PeriodSpecification` :");
                    this.PeriodSpecificationPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.PeriodBeginEnd` :");
                    this.PeriodBeginEndPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.PeriodColumnList` :");
                    this.PeriodColumnListPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }

            }

 /// <summary>
 /// Matches a SqlTemporaryScope, whose two properties are matched as atoms: an optional Keyword and
 /// a required TemporaryKeyword.
 /// </summary>
 public class SqlTemporaryScopeMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Paired with the nullable Keyword atom; the presence-agreement rule is the same
                /// as for the compound options elsewhere in this file.
                /// </summary>
                private OptionMatcher KeywordPropMatcher;

                private IMatcher TemporaryKeywordPropMatcher;

                public SqlTemporaryScopeMatcher(OptionMatcher KeywordPropMatcher, IMatcher TemporaryKeywordPropMatcher)
                {
                    this.KeywordPropMatcher = KeywordPropMatcher;
                    this.TemporaryKeywordPropMatcher = TemporaryKeywordPropMatcher;
                }

                /// <summary>
                /// Both properties go through MatchAtom rather than MatchCompound, and the optional
                /// Keyword is checked first.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult ret;
                    if (compound is SqlTemporaryScope)
                    {
                        IMatchResult subres;
                        SqlTemporaryScope typedCompound = (SqlTemporaryScope)compound;
                        ret = new MatchResult(true);
                        // Example: a scope with no Keyword passes this step only when
                        // KeywordPropMatcher is not Specified, and then TemporaryKeyword alone
                        // decides the result.
                        if (typedCompound.Keyword.HasValue && KeywordPropMatcher.Specified)
                        {
                            subres = KeywordPropMatcher.Matcher.MatchAtom(typedCompound.Keyword.Value);
                        }
                        else if (!typedCompound.Keyword.HasValue && !KeywordPropMatcher.Specified)
                        {
                            subres = new MatchResult(true);
                        }
                        else
                        {
                            subres = MatchResult.Fail;  
                        }
                        if (!subres.Success) return subres;
                        ret = ret.Combine(subres);
                        subres = TemporaryKeywordPropMatcher.MatchAtom(typedCompound.TemporaryKeyword);
                        if (!subres.Success) return subres;
                        ret = ret.Combine(subres);
                    }
                    else
                    {
                        ret = MatchResult.Fail;
                    }
                    return ret;
                }

                /// <summary>
                /// The optional Keyword is tested before any loop starts, so a presence mismatch
                /// ends the enumeration at once and nothing is yielded.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult ret = currBs;
                    if (compound is SqlTemporaryScope)
                    { 
                        SqlTemporaryScope typedCompound = (SqlTemporaryScope)compound;
						IEnumerable<IMatchResult> subresults;
						if (typedCompound.Keyword.HasValue && KeywordPropMatcher.Specified)
							subresults = KeywordPropMatcher.Matcher.MultiMatchAtom(typedCompound.Keyword.Value, ret, ctxt);
						else if (!typedCompound.Keyword.HasValue && !KeywordPropMatcher.Specified)
							subresults = MatchResult.SingleElementSequence(ret);
						else
							yield break;
						foreach (var submatch in subresults)
						{
							ret = submatch;
							// Each Keyword alternative, or currBs when neither side has a Keyword,
							// is extended by every TemporaryKeyword alternative started from it.
							foreach (var submatch1 in TemporaryKeywordPropMatcher.MultiMatchAtom(typedCompound.TemporaryKeyword, ret, ctxt))
							{
								ret = submatch1;
								yield return ret;
							}
						}

 
                    }
                }


                /// <summary>
                /// Two property patterns, Keyword then TemporaryKeyword, joined by &amp; inside
                /// (SqlTemporaryScope _: (...)).
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SqlTemporaryScope _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Keyword` :");
                    this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.TemporaryKeyword` :");
                    this.TemporaryKeywordPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }

            }

 /// <summary>
 /// Matches SqlWithSystemVersioning by node type alone, with no property sub-matchers.
 /// </summary>
 public class SqlWithSystemVersioningMatcher : BaseTypeMatcher
            {
                public SqlWithSystemVersioningMatcher()
                {
                }

                /// <summary>
                /// Any SqlWithSystemVersioning node succeeds with a plain success result; anything
                /// else gives MatchResult.Fail.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult ret;
                    if (compound is SqlWithSystemVersioning)
                    {
                        SqlWithSystemVersioning typedCompound = (SqlWithSystemVersioning)compound;
                        ret = new MatchResult(true);
                    }
                    else
                    {
                        ret = MatchResult.Fail;
                    }
                    return ret;
                }

                /// <summary>
                /// For a matching type, yields currBs unchanged exactly once, so it neither adds to
                /// nor branches the current result; for any other type it yields nothing.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult ret = currBs;
                    if (compound is SqlWithSystemVersioning)
                    { 
                        SqlWithSystemVersioning typedCompound = (SqlWithSystemVersioning)compound;
 
                       yield return ret;
                    }
                }


                /// <summary>
                /// With no properties the pattern is only (SqlWithSystemVersioning _), without the
                /// ": (...)" part the other matchers write.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SqlWithSystemVersioning _");
                    builder.Append(")");
                }

            }

 /// <summary>
 /// Matches a SqlCreateType by its type start, its type name and its optional body, checked in that
 /// order.
 /// </summary>
 public class SqlCreateTypeMatcher : BaseTypeMatcher
            {
                private IMatcher TypeStartPropMatcher;

                private IMatcher TypeNamePropMatcher;

                private OptionMatcher CreateTypeBodyPropMatcher;

                public SqlCreateTypeMatcher(IMatcher TypeStartPropMatcher, IMatcher TypeNamePropMatcher, OptionMatcher CreateTypeBodyPropMatcher)
                {
                    this.TypeStartPropMatcher = TypeStartPropMatcher;
                    this.TypeNamePropMatcher = TypeNamePropMatcher;
                    this.CreateTypeBodyPropMatcher = CreateTypeBodyPropMatcher;
                }

                /// <summary>
                /// Two required compound properties come before the optional CreateTypeBody, and
                /// each failure is returned as it is.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult ret;
                    if (compound is SqlCreateType)
                    {
                        IMatchResult subres;
                        SqlCreateType typedCompound = (SqlCreateType)compound;
                        ret = new MatchResult(true);
                        subres = TypeStartPropMatcher.MatchCompound(typedCompound.TypeStart);
                        if (!subres.Success) return subres;
                        ret = ret.Combine(subres);
                        subres = TypeNamePropMatcher.MatchCompound(typedCompound.TypeName);
                        if (!subres.Success) return subres;
                        ret = ret.Combine(subres);
                        // A node with no CreateTypeBody passes this step only when
                        // CreateTypeBodyPropMatcher is not Specified, and a node with one only
                        // when it is.
                        if (typedCompound.CreateTypeBody.HasValue && CreateTypeBodyPropMatcher.Specified)
                        {
                            subres = CreateTypeBodyPropMatcher.Matcher.MatchCompound(typedCompound.CreateTypeBody.Value);
                        }
                        else if (!typedCompound.CreateTypeBody.HasValue && !CreateTypeBodyPropMatcher.Specified)
                        {
                            subres = new MatchResult(true);
                        }
                        else
                        {
                            subres = MatchResult.Fail;  
                        }
                        if (!subres.Success) return subres;
                        ret = ret.Combine(subres);
                    }
                    else
                    {
                        ret = MatchResult.Fail;
                    }
                    return ret;
                }

                /// <summary>
                /// Three levels deep: type-start alternatives, then type-name alternatives built on
                /// each, then body alternatives built on those; every level starts from the result
                /// yielded by the level above.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    IMatchResult ret = currBs;
                    if (compound is SqlCreateType)
                    { 
                        SqlCreateType typedCompound = (SqlCreateType)compound;
						foreach (var submatch in TypeStartPropMatcher.MultiMatchCompound(typedCompound.TypeStart, ret, ctxt))
						{
							ret = submatch;
							foreach (var submatch1 in TypeNamePropMatcher.MultiMatchCompound(typedCompound.TypeName, ret, ctxt))
							{
								ret = submatch1;
								// A body presence mismatch ends the enumeration at the first
								// combination with yield break; it would recur for every
								// combination, so no result is lost.
								IEnumerable<IMatchResult> subresults;
								if (typedCompound.CreateTypeBody.HasValue && CreateTypeBodyPropMatcher.Specified)
									subresults = CreateTypeBodyPropMatcher.Matcher.MultiMatchCompound(typedCompound.CreateTypeBody.Value, ret, ctxt);
								else if (!typedCompound.CreateTypeBody.HasValue && !CreateTypeBodyPropMatcher.Specified)
									subresults = MatchResult.SingleElementSequence(ret);
								else
									yield break;
								foreach (var submatch2 in subresults)
								{
									ret = submatch2;
									yield return ret;
								}
							}
						}

 
                    }
                }


                /// <summary>
                /// Writes TypeStart, TypeName and CreateTypeBody patterns joined by &amp; in the
                /// order Match checks them, each labelled with its property path.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("SqlCreateType _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.TypeStart` :");
                    this.TypeStartPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.TypeName` :");
                    this.TypeNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.CreateTypeBody` :");
                    this.CreateTypeBodyPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }

            }

 public partial class SqlCreateTypeBodyMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Each of these three fields is an OptionMatcher, so each property they match is
                /// treated as optional under the same presence-agreement rule.
                /// </summary>
                private OptionMatcher SubtypeClausePropMatcher;

                private OptionMatcher TypeDefinitionPropMatcher;

                private OptionMatcher OptionListPropMatcher;

                /// <summary>
                /// Stores the three matchers in the order the constructor lists them: subtype
                /// clause, type definition, then option list.
                /// </summary>
                public SqlCreateTypeBodyMatcher(OptionMatcher SubtypeClausePropMatcher, OptionMatcher TypeDefinitionPropMatcher, OptionMatcher OptionListPropMatcher)
                {
                    this.SubtypeClausePropMatcher = SubtypeClausePropMatcher;
                    this.TypeDefinitionPropMatcher = TypeDefinitionPropMatcher;
                    this.OptionListPropMatcher = OptionListPropMatcher;
                }
            }

        }
}
