using System.Collections.Generic;
using System.Text;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    partial class MatcherProcessor
    {
        public class OraPlProcedureDeclarationMatcher : BaseTypeMatcher
        {
            private IMatcher HeadingPropMatcher;
            private ISeqMatcher<IOraPropertyClause> PropertiesPropMatcher;
            private OptionMatcher RoutineBodyPropMatcher;

            public OraPlProcedureDeclarationMatcher(IMatcher HeadingPropMatcher, ISeqMatcher<IOraPropertyClause> PropertiesPropMatcher, OptionMatcher RoutineBodyPropMatcher)
            {
                this.HeadingPropMatcher = HeadingPropMatcher;
                this.PropertiesPropMatcher = PropertiesPropMatcher;
                this.RoutineBodyPropMatcher = RoutineBodyPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlProcedureDeclaration)
                {
                    OraPlProcedureDeclaration castedCompound = (OraPlProcedureDeclaration) compound;
                    IMatchResult result;
                    IMatchResult aux;
                    result = new MatchResult(true);
                    aux = this.HeadingPropMatcher.MatchCompound(castedCompound.Heading);
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                    aux = this.PropertiesPropMatcher.Match(0, castedCompound.Properties);
                    if (!aux.Success)
                    {
                        return aux;
                    }
                    result = result.Combine(aux);
                    if (castedCompound.RoutineBody.HasValue && this.RoutineBodyPropMatcher.Specified)
                    {
                        aux = this.RoutineBodyPropMatcher.Matcher.MatchCompound(castedCompound.RoutineBody.Value);
                    }
                    else if (!castedCompound.RoutineBody.HasValue && !this.RoutineBodyPropMatcher.Specified)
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
                if (compound is OraPlProcedureDeclaration)
                {
                    var castedCompound = (OraPlProcedureDeclaration)compound;
                    foreach (var item2 in this.HeadingPropMatcher.MultiMatchCompound(castedCompound.Heading, currentB, ctxt))
                    {
                        currentB = item2;
                        foreach (var item3 in this.PropertiesPropMatcher.MultiMatch(0, castedCompound.Properties, currentB, ctxt))
                        {
                            currentB = item3;
                            IEnumerable<IMatchResult> seq;
                            if (castedCompound.RoutineBody.HasValue && RoutineBodyPropMatcher.Specified)
                            {
                                seq = RoutineBodyPropMatcher.Matcher.MultiMatchCompound(
                                    castedCompound.RoutineBody.Value,
                                    currentB, ctxt
                                );
                            }
                            else if (!castedCompound.RoutineBody.HasValue && !RoutineBodyPropMatcher.Specified)
                            {
                                seq = MatchResult.SingleElementSequence(currentB);
                            }
                            else
                            {
                                yield break;
                            }
                            foreach (var item5 in seq)
                            {
                                currentB = item5;
                                yield return currentB;
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlProcedureDeclaration _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Heading` :");
                this.HeadingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Properties` :");
                this.PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RoutineBody` :");
                this.RoutineBodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
