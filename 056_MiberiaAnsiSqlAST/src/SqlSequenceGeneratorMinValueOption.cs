/*
 * Abstract base for nodes that state a sequence generator's minimum value, placed under
 * SqlBasicSequenceGeneratorOption. It adds no members of its own. Its constructors forward to the
 * base, and the one taking only a location marks the node as an error.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlSequenceGeneratorMinValueOption : SqlBasicSequenceGeneratorOption
    {
        public const string NodeName = "SequenceGeneratorMinValueOption";

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorMinValueOption(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorMinValueOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorMinValueOption(Sequence<PlainAtom> text) : base(text)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorMinValueOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorMinValueOption(PlainAtom node) : base(node)
        {}

    }    
}
