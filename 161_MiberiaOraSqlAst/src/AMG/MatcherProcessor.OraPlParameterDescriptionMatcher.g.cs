using System.Collections.Generic;
using System.Text;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    partial class MatcherProcessor
    {
        public partial class OraPlParameterDescriptionMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlParameterDescription)
                {
                    OraPlParameterDescription castedCompound = (OraPlParameterDescription) compound;
                    IMatchResult result;
                    IMatchResult aux;
                    result = new MatchResult(true);
                    if (castedCompound.@In.HasValue && this.InPropMatcher.Specified)
                    {
                        aux = this.InPropMatcher.Matcher.MatchAtom(castedCompound.@In.Value);
                    }
                    else if (!castedCompound.@In.HasValue && !this.InPropMatcher.Specified)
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
                    if (castedCompound.Out.HasValue && this.OutPropMatcher.Specified)
                    {
                        aux = this.OutPropMatcher.Matcher.MatchAtom(castedCompound.Out.Value);
                    }
                    else if (!castedCompound.Out.HasValue && !this.OutPropMatcher.Specified)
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
                    if (castedCompound.Nocopy.HasValue && this.NocopyPropMatcher.Specified)
                    {
                        aux = this.NocopyPropMatcher.Matcher.MatchAtom(castedCompound.Nocopy.Value);
                    }
                    else if (!castedCompound.Nocopy.HasValue && !this.NocopyPropMatcher.Specified)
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
                    aux = this.DataTypePropMatcher.MatchCompound(castedCompound.DataType);
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                    if (castedCompound.DefaultExpression.HasValue && this.DefaultExpressionPropMatcher.Specified)
                    {
                        aux = this.DefaultExpressionPropMatcher.Matcher.MatchCompound(castedCompound.DefaultExpression.Value);
                    }
                    else if (!castedCompound.DefaultExpression.HasValue && !this.DefaultExpressionPropMatcher.Specified)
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
                if (compound is OraPlParameterDescription)
                {
                    var castedCompound = (OraPlParameterDescription)compound;
                    IEnumerable<IMatchResult> seq;
                    if (castedCompound.@In.HasValue && InPropMatcher.Specified)
                    {
                        seq = InPropMatcher.Matcher.MultiMatchAtom(
                            castedCompound.@In.Value,
                            currentB, ctxt
                        );
                    }
                    else if (!castedCompound.@In.HasValue && !InPropMatcher.Specified)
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
                        if (castedCompound.@Out.HasValue && OutPropMatcher.Specified)
                        {
                            seq5 = OutPropMatcher.Matcher.MultiMatchAtom(
                                castedCompound.@Out.Value,
                                currentB, ctxt
                            );
                        }
                        else if (!castedCompound.@Out.HasValue && !OutPropMatcher.Specified)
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
                            IEnumerable<IMatchResult> seq7;
                            if (castedCompound.@Nocopy.HasValue && NocopyPropMatcher.Specified)
                            {
                                seq7 = NocopyPropMatcher.Matcher.MultiMatchAtom(
                                    castedCompound.@Nocopy.Value,
                                    currentB, ctxt
                                );
                            }
                            else if (!castedCompound.@Nocopy.HasValue && !NocopyPropMatcher.Specified)
                            {
                                seq7 = MatchResult.SingleElementSequence(currentB);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (var item8 in seq7)
                            {
                                currentB = item8;
                                foreach (var item9 in this.DataTypePropMatcher.MultiMatchCompound(castedCompound.DataType, currentB, ctxt))
                                {
                                    currentB = item9;
                                    IEnumerable<IMatchResult> seq10;
                                    if (castedCompound.@DefaultExpression.HasValue && DefaultExpressionPropMatcher.Specified)
                                    {
                                        seq10 = DefaultExpressionPropMatcher.Matcher.MultiMatchCompound(
                                            castedCompound.@DefaultExpression.Value,
                                            currentB, ctxt
                                        );
                                    }
                                    else if (!castedCompound.@DefaultExpression.HasValue && !DefaultExpressionPropMatcher.Specified)
                                    {
                                        seq10 = MatchResult.SingleElementSequence(currentB);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (var item11 in seq10)
                                    {
                                        currentB = item11;
                                        yield return currentB;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlParameterDescription _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.In` :");
                this.InPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Out` :");
                this.OutPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Nocopy` :");
                this.NocopyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                this.DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DefaultExpression` :");
                this.DefaultExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
