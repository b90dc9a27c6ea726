// The snapshot class of a generated rule is not in the first commit: a rule that tries another
// ", literal" keeps the list lengths and the last comma bound before the attempt in it and puts them
// back when it backtracks. Written from the rule that uses it (BQParser.CreateTableOptions.cs), as 136, 144 and 147
// have theirs.
namespace Miberia.BQ.Sql.Parser
{
    /// <summary>Comma count, literal count and last comma of a literal list, before another ", literal" is tried.</summary>
    internal sealed class b<T1, T2, T3>
    {
        public readonly T1 commas;
        public readonly T2 literals;
        public readonly T3 comma;

        public b(T1 commas, T2 literals, T3 comma)
        {
            this.commas = commas;
            this.literals = literals;
            this.comma = comma;
        }
    }
}
