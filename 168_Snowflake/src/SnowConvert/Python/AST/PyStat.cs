/*
 * Abstract base for statement nodes that adds no children of its own. Each constructor only
 * forwards to PyCompound: the int one passes 0, and the location-only one marks the node as an
 * error.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    [GenerateSerializer]
    public abstract class PyStat : PyCompound
    {
        public const string NodeName = "Stat";

        [ExcludeFromCodeCoverage]
        protected PyStat(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected PyStat(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected PyStat(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyStat(PlainAtom node) : base(node) { }
    }
}
