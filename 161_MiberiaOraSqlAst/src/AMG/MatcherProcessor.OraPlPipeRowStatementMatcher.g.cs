using System.Collections.Generic;
using System.Text;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    partial class MatcherProcessor
    {
        public class OraPlPipeRowStatementMatcher : BaseTypeMatcher
        {
            private IMatcher RowExprPropMatcher;

            public OraPlPipeRowStatementMatcher(IMatcher RowExprPropMatcher)
            {
                this.RowExprPropMatcher = RowExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlPipeRowStatement)
                {
                    OraPlPipeRowStatement castedCompound = (OraPlPipeRowStatement) compound;
                    IMatchResult result;
                    IMatchResult aux;
                    result = new MatchResult(true);
                    aux = this.RowExprPropMatcher.MatchCompound(castedCompound.RowExpr);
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
                if (compound is OraPlPipeRowStatement)
                {
                    var castedCompound = (OraPlPipeRowStatement)compound;
                    foreach (var item2 in this.RowExprPropMatcher.MultiMatchCompound(castedCompound.RowExpr, currentB, ctxt))
                    {
                        currentB = item2;
                        yield return currentB;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlPipeRowStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RowExpr` :");
                this.RowExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
