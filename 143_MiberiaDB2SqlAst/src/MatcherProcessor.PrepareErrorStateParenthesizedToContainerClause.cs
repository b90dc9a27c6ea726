/*
 * Matches Db2DiffB nodes on their left expression, optional quantifier alias and right expression,
 * in that order. It returns the first failing member result, or all three combined.
 */
using System.ComponentModel.Composition;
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
            public partial class Db2DiffBMatcher : BaseTypeMatcher
            {
                /// <summary>
                /// Left and Right are matched as whole expressions, while the alias goes through an
                /// OptionMatcher and is matched as an atom.
                /// </summary>
                private IMatcher LeftPropMatcher;
                private OptionMatcher AliasPropMatcher;
                private IMatcher RightPropMatcher;
                public Db2DiffBMatcher(
                    IMatcher LeftPropMatcher,
                    OptionMatcher AliasPropMatcher,
                    IMatcher RightPropMatcher)
                {
                    this.LeftPropMatcher = LeftPropMatcher;
                    this.AliasPropMatcher = AliasPropMatcher;
                    this.RightPropMatcher = RightPropMatcher;
                }
                /// <summary>
                /// The node's operator is never examined, so any Db2DiffB whose left, alias and
                /// right match succeeds.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult _result;
                    if (compound is Db2DiffB)
                    {
                        Db2DiffB subject = (Db2DiffB)compound;
                        _result = new MatchResult(true);
                        IMatchResult subResult;
                        subResult = this.LeftPropMatcher.MatchCompound(subject.Left);
                        if (!subResult.Success)
                            return subResult;
                        _result = _result.Combine(subResult);
                        // An alias present with a specified matcher is matched, absent on both
                        // sides succeeds, and any other pairing fails.
                        if (subject.Alias.HasValue && this.AliasPropMatcher.Specified)
                            subResult = this.AliasPropMatcher.Matcher.MatchAtom(subject.Alias.Value);
                        else if (!subject.Alias.HasValue && !this.AliasPropMatcher.Specified)
                            subResult = new MatchResult(true);
                        else subResult = MatchResult.Fail;
                        if (!subResult.Success)
                            return subResult;
                        _result = _result.Combine(subResult);
                        subResult = this.RightPropMatcher.MatchCompound(subject.Right);
                        if (!subResult.Success)
                            return subResult;
                        _result = _result.Combine(subResult);
                    }
                    else _result = MatchResult.Fail;
                    return _result;
                }
            }
        }
	}
}
