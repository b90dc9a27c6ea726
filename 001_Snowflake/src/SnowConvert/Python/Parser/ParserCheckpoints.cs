// Added: the checkpoint classes that PythonParser's rule methods use but the first commit does not hold;
// written from their callers. Before an optional or repeated part of a rule the parser keeps the counts
// of the lists it fills (new X<int, int>(items.Count, separators.Count)); when that part fails it cuts the
// lists back to those counts (SetLength(items, checkpoint.items)). SavedOperandPair keeps the right
// operand and its operator token of a binary expression for the next round of the loop.
namespace Snowflake.SnowConvert.Python.Parser
{
    internal sealed class SequenceCounts<T1, T2>
    {
        public readonly T1 exprs;
        public readonly T2 commas;

        public SequenceCounts(T1 exprs, T2 commas)
        {
            this.exprs = exprs;
            this.commas = commas;
        }
    }

    internal sealed class SequenceCounts2<T1, T2>
    {
        public readonly T1 maybePattern;
        public readonly T2 commas;

        public SequenceCounts2(T1 maybePattern, T2 commas)
        {
            this.maybePattern = maybePattern;
            this.commas = commas;
        }
    }

    internal sealed class PatternCounts2<T1, T2>
    {
        public readonly T1 ptrns;
        public readonly T2 commas;

        public PatternCounts2(T1 ptrns, T2 commas)
        {
            this.ptrns = ptrns;
            this.commas = commas;
        }
    }

    internal sealed class StatCounts<T1, T2>
    {
        public readonly T1 stats;
        public readonly T2 semiColons;

        public StatCounts(T1 stats, T2 semiColons)
        {
            this.stats = stats;
            this.semiColons = semiColons;
        }
    }

    internal sealed class WithCommaCounts<T1, T2>
    {
        public readonly T1 withItems;
        public readonly T2 commas;

        public WithCommaCounts(T1 withItems, T2 commas)
        {
            this.withItems = withItems;
            this.commas = commas;
        }
    }

    internal sealed class GlobalStatCounts<T1, T2>
    {
        public readonly T1 globalStatNames;
        public readonly T2 commas;

        public GlobalStatCounts(T1 globalStatNames, T2 commas)
        {
            this.globalStatNames = globalStatNames;
            this.commas = commas;
        }
    }

    internal sealed class DottedNameCheckpoint<T1, T2>
    {
        public readonly T1 names;
        public readonly T2 dots;

        public DottedNameCheckpoint(T1 names, T2 dots)
        {
            this.names = names;
            this.dots = dots;
        }
    }

    internal sealed class ImportNameCheckpoint<T1, T2>
    {
        public readonly T1 dottedAsNames;
        public readonly T2 commas;

        public ImportNameCheckpoint(T1 dottedAsNames, T2 commas)
        {
            this.dottedAsNames = dottedAsNames;
            this.commas = commas;
        }
    }

    internal sealed class ImportFromAsNamesCheckpoint<T1, T2>
    {
        public readonly T1 importFromAsNames;
        public readonly T2 commas;

        public ImportFromAsNamesCheckpoint(T1 importFromAsNames, T2 commas)
        {
            this.importFromAsNames = importFromAsNames;
            this.commas = commas;
        }
    }

    internal sealed class PatternLengths<T1, T2>
    {
        public readonly T1 keyValuePtrn;
        public readonly T2 commas;

        public PatternLengths(T1 keyValuePtrn, T2 commas)
        {
            this.keyValuePtrn = keyValuePtrn;
            this.commas = commas;
        }
    }

    internal sealed class SavedOperandPair<TExpr, TToken>
    {
        public readonly TExpr expr2;
        public readonly TToken tk;

        public SavedOperandPair(TExpr expr2, TToken tk)
        {
            this.expr2 = expr2;
            this.tk = tk;
        }
    }
}
