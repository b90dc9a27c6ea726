/*
 * Matches Db2InsertIntoValues nodes against three member matchers: ColumnList, IncludeColumns and
 * Values. Match gives one result: it stops at the first member that fails, or combines all the
 * successes. MultiMatchCompound enumerates every combination of member results, each level
 * starting from the result of the level above, so a yielded result holds bindings from all three
 * members. Both paths apply the same rule to the two optional members: a present value needs a
 * specified matcher, and an absent value needs an unspecified one. GenerateMatchinePattern writes
 * the same three checks as pattern text.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	namespace AMG
	{
	    public abstract partial class MatcherProcessor
        {
            public class Db2InsertIntoValuesMatcher : BaseTypeMatcher
            {
                private OptionMatcher ColumnListPropMatcher;
                private OptionMatcher IncludeColumnsPropMatcher;
                private IMatcher ValuesPropMatcher;
                public Db2InsertIntoValuesMatcher(
                    OptionMatcher ColumnListPropMatcher,
                    OptionMatcher IncludeColumnsPropMatcher,
                    IMatcher ValuesPropMatcher)
                {
                    this.ColumnListPropMatcher = ColumnListPropMatcher;
                    this.IncludeColumnsPropMatcher = IncludeColumnsPropMatcher;
                    this.ValuesPropMatcher = ValuesPropMatcher;
                }
                /// <summary>
                /// A node of any other type fails outright; members are tried in the order
                /// ColumnList, IncludeColumns, Values.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult _result;
                    if (compound is Db2InsertIntoValues)
                    {
                        Db2InsertIntoValues subject = (Db2InsertIntoValues)compound;
                        _result = new MatchResult(true);
                        IMatchResult subResult;
                        // Option pairing: a present value with a specified matcher goes to the
                        // inner matcher, and both absent succeeds. One without the other fails,
                        // for example a ColumnList on the node with no ColumnList matcher.
                        if (subject.ColumnList.HasValue && this.ColumnListPropMatcher.Specified)
                            subResult = this.ColumnListPropMatcher.Matcher.MatchCompound(subject.ColumnList.Value);
                        else if (!subject.ColumnList.HasValue && !this.ColumnListPropMatcher.Specified)
                            subResult = new MatchResult(true);
                        else subResult = MatchResult.Fail;
                        // The failing result is returned unchanged, so later members are never
                        // examined.
                        if (!subResult.Success)
                            return subResult;
                        // Combine merges this member's result into the running result, which
                        // started as a plain success.
                        _result = _result.Combine(subResult);
                        if (subject.IncludeColumns.HasValue && this.IncludeColumnsPropMatcher.Specified)
                            subResult = this.IncludeColumnsPropMatcher.Matcher.MatchCompound(subject.IncludeColumns.Value);
                        else if (!subject.IncludeColumns.HasValue && !this.IncludeColumnsPropMatcher.Specified)
                            subResult = new MatchResult(true);
                        else subResult = MatchResult.Fail;
                        if (!subResult.Success)
                            return subResult;
                        _result = _result.Combine(subResult);
                        // Values is not optional, so its matcher is always applied.
                        subResult = this.ValuesPropMatcher.MatchCompound(subject.Values);
                        if (!subResult.Success)
                            return subResult;
                        _result = _result.Combine(subResult);
                    }
                    else _result = MatchResult.Fail;
                    return _result;
                }
                /// <summary>
                /// Yields nothing for other node types. The variable _ starts as the incoming
                /// result and is reassigned at each level, so each inner call receives the result
                /// set just above it.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var _ = currBs;
                    if (compound is Db2InsertIntoValues)
                    {
                        Db2InsertIntoValues c = (Db2InsertIntoValues)compound;
                        IEnumerable<IMatchResult> bisColumnList;
                        if (c.ColumnList.HasValue && this.ColumnListPropMatcher.Specified)
                            bisColumnList = this.ColumnListPropMatcher.Matcher.MultiMatchCompound(c.ColumnList.Value, _, ctxt);
                        else if (!c.ColumnList.HasValue && !this.ColumnListPropMatcher.Specified)
                            bisColumnList = MatchResult.SingleElementSequence(_);
                        else yield break;
                        foreach (var _ColumnList in bisColumnList)
                        {
                            _ = _ColumnList;
                            IEnumerable<IMatchResult> bisIncludeColumns;
                            if (c.IncludeColumns.HasValue && this.IncludeColumnsPropMatcher.Specified)
                                bisIncludeColumns = this.IncludeColumnsPropMatcher.Matcher.MultiMatchCompound(c.IncludeColumns.Value, _, ctxt);
                            else if (!c.IncludeColumns.HasValue && !this.IncludeColumnsPropMatcher.Specified)
                                bisIncludeColumns = MatchResult.SingleElementSequence(_);
                            else break;
                            foreach (var _IncludeColumns in bisIncludeColumns)
                            {
                                _ = _IncludeColumns;
                                // Values needs no pairing test; every result it yields is passed
                                // straight out.
                                foreach (var _Values in this.ValuesPropMatcher.MultiMatchCompound(c.Values, _, ctxt))
                                {
                                    _ = _Values;
                                    yield return _;
                                }
                            }
                        }
                    }
                }
                /// <summary>
                /// Produces text of the shape (Db2InsertIntoValues _: ((@`_.ColumnList`
                /// :A)&amp;(@`_.IncludeColumns` :B)&amp;(@`_.Values` :C))), where A, B and C are
                /// what each member matcher writes.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("Db2InsertIntoValues");
                    builder.Append(" ");
                    builder.Append("_");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.ColumnList` :");
                    ColumnListPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.IncludeColumns` :");
                    IncludeColumnsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Values` :");
                    ValuesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
	}
}
