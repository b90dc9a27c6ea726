using System.Collections.Generic;
using System.Text;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    partial class MatcherProcessor
    {
        public class OraPlPlaceHolderMatcher : BaseTypeMatcher
        {
            private IMatcher HostVariablePropMatcher;
            private OptionMatcher IndicatorPropMatcher;
            private OptionMatcher IndicatorVariablePropMatcher;

            public OraPlPlaceHolderMatcher(IMatcher HostVariablePropMatcher, OptionMatcher IndicatorPropMatcher, OptionMatcher IndicatorVariablePropMatcher)
            {
                this.HostVariablePropMatcher = HostVariablePropMatcher;
                this.IndicatorPropMatcher = IndicatorPropMatcher;
                this.IndicatorVariablePropMatcher = IndicatorVariablePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlPlaceHolder)
                {
                    OraPlPlaceHolder castedCompound = (OraPlPlaceHolder) compound;
                    IMatchResult result;
                    IMatchResult aux;
                    result = new MatchResult(true);
                    aux = this.HostVariablePropMatcher.MatchCompound(castedCompound.HostVariable);
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                    if (castedCompound.Indicator.HasValue && this.IndicatorPropMatcher.Specified)
                    {
                        aux = this.IndicatorPropMatcher.Matcher.MatchAtom(castedCompound.Indicator.Value);
                    }
                    else if (!castedCompound.Indicator.HasValue && !this.IndicatorPropMatcher.Specified)
                    {
                        aux = new MatchResult(true);
                    }
                    else
                    {
                        aux = MatchResult.Fail;
                    }
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                    if (castedCompound.IndicatorVariable.HasValue && this.IndicatorVariablePropMatcher.Specified)
                    {
                        aux = this.IndicatorVariablePropMatcher.Matcher.MatchCompound(castedCompound.IndicatorVariable.Value);
                    }
                    else if (!castedCompound.IndicatorVariable.HasValue && !this.IndicatorVariablePropMatcher.Specified)
                    {
                        aux = new MatchResult(true);
                    }
                    else
                    {
                        aux = MatchResult.Fail;
                    }
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentB = currBs;
                if (compound is OraPlPlaceHolder)
                {
                    var castedCompound = (OraPlPlaceHolder)compound;
                    foreach (var item2 in this.HostVariablePropMatcher.MultiMatchCompound(castedCompound.HostVariable, currentB, ctxt))
                    {
                        currentB = item2;
                        IEnumerable<IMatchResult> seq;
                        if (castedCompound.Indicator.HasValue && IndicatorPropMatcher.Specified)
                        {
                            seq = IndicatorPropMatcher.Matcher.MultiMatchAtom(
                                castedCompound.Indicator.Value,
                                currentB, ctxt
                            );
                        }
                        else if (!castedCompound.Indicator.HasValue && !IndicatorPropMatcher.Specified)
                        {
                            seq = MatchResult.SingleElementSequence(currentB);
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (var item4 in seq)
                        {
                            currentB = item4;
                            IEnumerable<IMatchResult> seq5;
                            if (castedCompound.@IndicatorVariable.HasValue && IndicatorVariablePropMatcher.Specified)
                            {
                                seq5 = IndicatorVariablePropMatcher.Matcher.MultiMatchCompound(
                                    castedCompound.@IndicatorVariable.Value,
                                    currentB, ctxt
                                );
                            }
                            else if (!castedCompound.@IndicatorVariable.HasValue && !IndicatorVariablePropMatcher.Specified)
                            {
                                seq5 = MatchResult.SingleElementSequence(currentB);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (var item6 in seq5)
                            {
                                currentB = item6;
                                yield return currentB;
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlPlaceHolder _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.HostVariable` :");
                this.HostVariablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Indicator` :");
                this.IndicatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndicatorVariable` :");
                this.IndicatorVariablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
