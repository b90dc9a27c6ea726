/*
 * Matches a PgPredicate node by checking Predicative as a compound, the optional Not as an atom,
 * and Predicate as an atom, in that order. It returns the first failing result, or else all
 * successes combined into one result.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Ast.AMG;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.Pg.Sql.Ast.AMG;
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class PgPredicateMatcher : BaseTypeMatcher
    {
        IMatcher PredicativePropMatcher;
        OptionMatcher NotPropMatcher;
        IMatcher PredicatePropMatcher;
        public PgPredicateMatcher(IMatcher PredicativePropMatcher, OptionMatcher NotPropMatcher, IMatcher PredicatePropMatcher)
        {
            this.PredicativePropMatcher = PredicativePropMatcher;
            this.NotPropMatcher = NotPropMatcher;
            this.PredicatePropMatcher = PredicatePropMatcher;
        }
        public override IMatchResult Match(ICompound compound)
        {
            if (!(compound is PgPredicate))
            {
                return MatchResult.Fail;
            }
            var o = (PgPredicate)compound;
            var r = new MatchResult(true);
            var mr = PredicativePropMatcher.MatchCompound(o.Predicative);
            if (!mr.Success) return mr;
            r = r.Combine(mr);
            // Not passes only when its presence matches the option's Specified flag. When both are
            // present, the inner matcher decides. Any other pairing fails.
            if (o.Not.HasValue && NotPropMatcher.Specified)
            {
                mr = NotPropMatcher.Matcher.MatchAtom(o.Not.Value);
            }
            else if (!o.Not.HasValue && !NotPropMatcher.Specified)
            {
                mr = new MatchResult(true);
            }
            else
            {
                return MatchResult.Fail;
            }
            if (!mr.Success) return mr;
            r = r.Combine(mr);
            // Predicate is checked last, so it runs only after Predicative and Not have both
            // succeeded.
            mr = PredicatePropMatcher.MatchAtom(o.Predicate);
            if (!mr.Success) return mr;
            r = r.Combine(mr);
            return r;
        }
    }
}
