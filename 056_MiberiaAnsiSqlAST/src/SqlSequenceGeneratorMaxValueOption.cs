/*
 * Declares an abstract node type under SqlBasicSequenceGeneratorOption with no members of its own,
 * only a node name and protected constructors that forward to the base. Concrete subclasses supply
 * the content.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Provides a ANSI SQL SqlSequenceGeneratorMaxValueOption node implementation.
    /// </summary>
    public abstract class SqlSequenceGeneratorMaxValueOption : SqlBasicSequenceGeneratorOption
    {
        /// <summary>
        /// Node reference name used in serialization and reflection contexts.
        /// </summary>
        public const string NodeName = "SequenceGeneratorMaxValueOption";

        /// <summary>
        /// The __filler argument is ignored, and the base always receives 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorMaxValueOption(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorMaxValueOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorMaxValueOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes true as the base error flag, unlike the two-argument overload, where the caller
        /// chooses the flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorMaxValueOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorMaxValueOption(PlainAtom node) : base(node)
        {
        }
    }
}
