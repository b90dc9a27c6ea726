/*
 * Matches Db2SpecificConditionName nodes by their one required ConditionName member. Match gives a
 * single result, MultiMatchCompound every result of the member matcher, and
 * GenerateMatchinePattern the text form.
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
            public class Db2SpecificConditionNameMatcher : BaseTypeMatcher
            {
                private IMatcher ConditionNamePropMatcher;
                public Db2SpecificConditionNameMatcher(
                    IMatcher ConditionNamePropMatcher)
                {
                    this.ConditionNamePropMatcher = ConditionNamePropMatcher;
                }
                /// <summary>
                /// Other node types fail. Otherwise a failing ConditionName result is returned
                /// unchanged, and a success is combined into an initial success.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult _result;
                    if (compound is Db2SpecificConditionName)
                    {
                        Db2SpecificConditionName subject = (Db2SpecificConditionName)compound;
                        _result = new MatchResult(true);
                        IMatchResult subResult;
                        subResult = this.ConditionNamePropMatcher.MatchCompound(subject.ConditionName);
                        if (!subResult.Success)
                            return subResult;
                        _result = _result.Combine(subResult);
                    }
                    else _result = MatchResult.Fail;
                    return _result;
                }
                /// <summary>
                /// Yields every ConditionName result, starting from the incoming state; other node
                /// types yield nothing.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var _ = currBs;
                    if (compound is Db2SpecificConditionName)
                    {
                        Db2SpecificConditionName c = (Db2SpecificConditionName)compound;
                        foreach (var _ConditionName in this.ConditionNamePropMatcher.MultiMatchCompound(c.ConditionName, _, ctxt))
                        {
                            _ = _ConditionName;
                            yield return _;
                        }
                    }
                }
                /// <summary>
                /// Writes (Db2SpecificConditionName _: ((@`_.ConditionName` :N))), where N comes
                /// from the ConditionName matcher.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("Db2SpecificConditionName");
                    builder.Append(" ");
                    builder.Append("_");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.ConditionName` :");
                    ConditionNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }
        }
	}
}
