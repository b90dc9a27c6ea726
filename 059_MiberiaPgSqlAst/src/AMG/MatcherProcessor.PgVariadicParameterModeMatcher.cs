/*
 * Matches a PgVariadicParameterMode node on its type alone, since there are no property matchers
 * to run. Match succeeds for that type, and MultiMatchCompound passes the incoming result through
 * unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Ast.AMG;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.Pg.Sql.Ast.AMG;
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class PgVariadicParameterModeMatcher : BaseTypeMatcher
    {
        public PgVariadicParameterModeMatcher()
        {
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (!(compound is PgVariadicParameterMode))
            {
                return MatchResult.Fail;
            }
            var o = (PgVariadicParameterMode)compound;
            // The node type alone decides the match, so any PgVariadicParameterMode gives the same
            // empty success.
            var r = new MatchResult(true);
            return r;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var currentCtxtResult = currBs;
            if (!(compound is PgVariadicParameterMode))
            {
                yield break;
            }
            var o = (PgVariadicParameterMode)compound;
            // Yields exactly one result, the incoming currBs, adding no match state of its own;
            // other node types yield nothing.
            yield return currentCtxtResult;
        }
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Writes "(PgVariadicParameterMode _)", with no ": (…)" property list, because there
            // are no properties to match.
            builder.Append("(");
            builder.Append($"PgVariadicParameterMode _");
            builder.Append(")");
        }
    }
}
