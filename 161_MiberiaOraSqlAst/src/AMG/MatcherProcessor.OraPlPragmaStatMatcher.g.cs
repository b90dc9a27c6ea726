using System.Collections.Generic;
using System.Text;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
    partial class MatcherProcessor
    {
        public class OraPlPragmaStatMatcher : BaseTypeMatcher
        {
            private IMatcher PragmaPropMatcher;

            public OraPlPragmaStatMatcher(IMatcher PragmaPropMatcher)
            {
                this.PragmaPropMatcher = PragmaPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is OraPlPragmaStat)
                {
                    OraPlPragmaStat castedCompound = (OraPlPragmaStat) compound;
                    IMatchResult result;
                    IMatchResult aux;
                    result = new MatchResult(true);
                    aux = this.PragmaPropMatcher.MatchCompound(castedCompound.Pragma);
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
                if (compound is OraPlPragmaStat)
                {
                    var castedCompound = (OraPlPragmaStat)compound;
                    foreach (var item2 in this.PragmaPropMatcher.MultiMatchCompound(castedCompound.Pragma, currentB, ctxt))
                    {
                        currentB = item2;
                        yield return currentB;
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlPragmaStat _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Pragma` :");
                this.PragmaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
