/*
 * Holds per-sequence state shared by the Db2 sequence replacers between a definition's
 * BeforeChildren and NewNode.
 */
namespace Miberia.Snow.Db2ToSnow.Sequence
{
    using System.Collections.Generic;

    public class Db2SequenceTransformationInfo
    {
        public long? MinValue { get; set; }

        public long? MaxValue { get; set; }

        public bool HasNegativeIncrement { get; set; }

        public HashSet<string> UnsupportedOptions { get; } = new();
    }
}
