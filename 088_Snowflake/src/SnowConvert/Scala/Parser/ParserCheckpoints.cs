// Added: the checkpoint classes that ScalaParser's rule methods use but the first commit does not hold;
// written from their callers. Before an optional or repeated part of a rule the parser keeps the counts of
// the lists it fills (new X<int, int>(items.Count, separators.Count)) or the tokens read so far; when that
// part fails it cuts the lists back to those counts (SetLength(items, checkpoint.items)) or puts the tokens back.
namespace Snowflake.SnowConvert.Scala.Parser
{
    internal sealed class CommaMark<T1, T2>
    {
        public readonly T1 nlsList;
        public readonly T2 comma;

        public CommaMark(T1 nlsList, T2 comma)
        {
            this.nlsList = nlsList;
            this.comma = comma;
        }
    }

    internal sealed class EarlyDefSemiCounts<T1, T2>
    {
        public readonly T1 earlyDefs;
        public readonly T2 semis;

        public EarlyDefSemiCounts(T1 earlyDefs, T2 semis)
        {
            this.earlyDefs = earlyDefs;
            this.semis = semis;
        }
    }

    internal sealed class ExistentialCounts<T1, T2>
    {
        public readonly T1 extDcls;
        public readonly T2 semis;

        public ExistentialCounts(T1 extDcls, T2 semis)
        {
            this.extDcls = extDcls;
            this.semis = semis;
        }
    }

    internal sealed class ExprMark<T1, T2, T3>
    {
        public readonly T1 expr;
        public readonly T2 nlsList;
        public readonly T3 comma;

        public ExprMark(T1 expr, T2 nlsList, T3 comma)
        {
            this.expr = expr;
            this.nlsList = nlsList;
            this.comma = comma;
        }
    }

    internal sealed class GeneratorSemiCounts<T1, T2>
    {
        public readonly T1 gens;
        public readonly T2 semis;

        public GeneratorSemiCounts(T1 gens, T2 semis)
        {
            this.gens = gens;
            this.semis = semis;
        }
    }

    internal sealed class PackageSemiCounts<T1, T2>
    {
        public readonly T1 pkgs;
        public readonly T2 semis;

        public PackageSemiCounts(T1 pkgs, T2 semis)
        {
            this.pkgs = pkgs;
            this.semis = semis;
        }
    }

    internal sealed class PatternTokenPair<T1, T2>
    {
        public readonly T1 pt3;
        public readonly T2 at;

        public PatternTokenPair(T1 pt3, T2 at)
        {
            this.pt3 = pt3;
            this.at = at;
        }
    }

    internal sealed class StatCounts<T1, T2>
    {
        public readonly T1 tmplsts;
        public readonly T2 semis;

        public StatCounts(T1 tmplsts, T2 semis)
        {
            this.tmplsts = tmplsts;
            this.semis = semis;
        }
    }

    internal sealed class StatementCounts<T1, T2>
    {
        public readonly T1 stats;
        public readonly T2 semis;

        public StatementCounts(T1 stats, T2 semis)
        {
            this.stats = stats;
            this.semis = semis;
        }
    }

    internal sealed class TokenPair<T1, T2>
    {
        public readonly T1 und;
        public readonly T2 comma;

        public TokenPair(T1 und, T2 comma)
        {
            this.und = und;
            this.comma = comma;
        }
    }

    internal sealed class TopStatSemiCounts<T1, T2>
    {
        public readonly T1 tds;
        public readonly T2 semis;

        public TopStatSemiCounts(T1 tds, T2 semis)
        {
            this.tds = tds;
            this.semis = semis;
        }
    }
}
