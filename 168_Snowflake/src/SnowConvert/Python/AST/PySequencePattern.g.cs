using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
    public abstract class PySequencePattern : PyClosedPattern
    {
        public new const string NodeName = "SequencePattern";

        [ExcludeFromCodeCoverage]
        protected PySequencePattern(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySequencePattern(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySequencePattern(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySequencePattern(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySequencePattern(PlainAtom node) : base(node)
        {
        }
    }
}
