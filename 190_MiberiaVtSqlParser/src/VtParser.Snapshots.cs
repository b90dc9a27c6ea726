// The snapshot class of a generated rule is not in the first commit: the named-argument rule
// (VtParser.ForBodiesAndCursorArguments.cs) keeps the ":=" token and the name bound before it tries "name :=" in it and puts
// them back for the positional retry. Written from that rule, as 136, 144 and 147 have theirs.
namespace Miberia.Vt.Sql.Parser
{
    /// <summary>":=" token and name of a named argument, before "name :=" is tried.</summary>
    internal sealed class e<T1, T2>
    {
        public readonly T1 tkColonAssign;
        public readonly T2 name;

        public e(T1 tkColonAssign, T2 name)
        {
            this.tkColonAssign = tkColonAssign;
            this.name = name;
        }
    }
}
