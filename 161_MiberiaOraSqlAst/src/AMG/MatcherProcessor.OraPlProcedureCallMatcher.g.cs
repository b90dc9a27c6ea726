using System.Collections.Generic;
using System.Text;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    partial class MatcherProcessor
    {
        public class OraPlProcedureCallMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            private OptionMatcher ParameterListPropMatcher;
            private ISeqMatcher<OraPlNestedCall> NestedCallPropMatcher;

            public OraPlProcedureCallMatcher(IMatcher NamePropMatcher, OptionMatcher ParameterListPropMatcher, ISeqMatcher<OraPlNestedCall> NestedCallPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ParameterListPropMatcher = ParameterListPropMatcher;
                this.NestedCallPropMatcher = NestedCallPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlProcedureCall)
                {
                    OraPlProcedureCall castedCompound = (OraPlProcedureCall) compound;
                    IMatchResult result;
                    IMatchResult aux;
                    result = new MatchResult(true);
                    aux = this.NamePropMatcher.MatchCompound(castedCompound.Name);
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                    if (castedCompound.ParameterList.HasValue && this.ParameterListPropMatcher.Specified)
                    {
                        aux = this.ParameterListPropMatcher.Matcher.MatchCompound(castedCompound.ParameterList.Value);
                    }
                    else if (!castedCompound.ParameterList.HasValue && !this.ParameterListPropMatcher.Specified)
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
                    aux = this.NestedCallPropMatcher.Match(0, castedCompound.NestedCall);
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
                if (compound is OraPlProcedureCall)
                {
                    var castedCompound = (OraPlProcedureCall)compound;
                    foreach (var item2 in this.NamePropMatcher.MultiMatchCompound(castedCompound.Name, currentB, ctxt))
                    {
                        currentB = item2;
                        IEnumerable<IMatchResult> seq4;
                        if (castedCompound.ParameterList.HasValue && ParameterListPropMatcher.Specified)
                        {
                            seq4 = ParameterListPropMatcher.Matcher.MultiMatchCompound(
                                castedCompound.ParameterList.Value,
                                currentB, ctxt
                            );
                        }
                        else if (!castedCompound.ParameterList.HasValue && !ParameterListPropMatcher.Specified)
                        {
                            seq4 = MatchResult.SingleElementSequence(currentB);
                        }
                        else
                        {
                            yield break;
                        }
                        foreach (var item5 in seq4)
                        {
                            currentB = item5;
                            foreach (var item6 in this.NestedCallPropMatcher.MultiMatch(0, castedCompound.NestedCall, currentB, ctxt))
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
                builder.Append("OraPlProcedureCall _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParameterList` :");
                this.ParameterListPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NestedCall` :");
                this.NestedCallPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
