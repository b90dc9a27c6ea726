/*
 * Matches a PgWhenClause node through its one BooleanExpression property, using the matcher passed
 * to the constructor. Match returns that matcher's failure as is, or its success combined into a
 * fresh result. MultiMatchCompound yields each result the inner matcher produces from the incoming
 * one, and GenerateMatchinePattern wraps the inner pattern text in the node's header.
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
    public partial class PgWhenClauseMatcher : BaseTypeMatcher
    {
        IMatcher BooleanExpressionPropMatcher;
        public PgWhenClauseMatcher(IMatcher BooleanExpressionPropMatcher)
        {
            this.BooleanExpressionPropMatcher = BooleanExpressionPropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (!(compound is PgWhenClause))
            {
                return MatchResult.Fail;
            }
            var o = (PgWhenClause)compound;
            var r = new MatchResult(true);
            // The clause matches exactly when its BooleanExpression matches. A failure is returned
            // unchanged, without being combined.
            var mr = BooleanExpressionPropMatcher.MatchCompound(o.BooleanExpression);
            if (!mr.Success) return mr;
            r = r.Combine(mr);
            return r;
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var currentCtxtResult = currBs;
            if (!(compound is PgWhenClause))
            {
                yield break;
            }
            var o = (PgWhenClause)compound;
            // Yields as many results as the BooleanExpression matcher produces from currBs, and
            // none for other node types.
            foreach (var nr in BooleanExpressionPropMatcher.MultiMatchCompound(o.BooleanExpression, currentCtxtResult, ctxt))
            {
                currentCtxtResult = nr;
                yield return currentCtxtResult;
            }
        }
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
            // Writes "(PgWhenClause _: ((@`_.BooleanExpression` :…)))", where … is the text
            // written by the BooleanExpression matcher.
            builder.Append("(");
            builder.Append($"PgWhenClause _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append($"@`_.BooleanExpression` :");
            BooleanExpressionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
