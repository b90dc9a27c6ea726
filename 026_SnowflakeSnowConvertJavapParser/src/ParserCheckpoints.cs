// Added: the checkpoint classes that JavapParser's rule methods use but the first commit does not hold;
// written from their callers. Before an optional part of a rule the parser keeps what it has read so far
// (new X<...>(...)); when that part fails it puts those values back (throwsToken = savedThrows.thrws).

namespace Snowflake.SnowConvert.Javap.Parser
{
    internal sealed class g<T1, T2, T3>
    {
        public readonly T1 commas;
        public readonly T2 qualIds;
        public readonly T3 thrws;

        public g(T1 commas, T2 qualIds, T3 thrws)
        {
            this.commas = commas;
            this.qualIds = qualIds;
            this.thrws = thrws;
        }
    }

    internal sealed class ConditionalResult<T1, T2>
    {
        public readonly T1 typ;
        public readonly T2 ext;

        public ConditionalResult(T1 typ, T2 ext)
        {
            this.typ = typ;
            this.ext = ext;
        }
    }
}
