/*
 * Abstract base for sequence generator cycle options that adds no members. It only forwards the
 * normal, located and error constructor forms to SqlBasicSequenceGeneratorOption.
 */
namespace Miberia.AnsiSql.AST {
    using Snow = Miberia.AnsiSql.AST;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;

    public abstract class SqlSequenceGeneratorCycleOption : SqlBasicSequenceGeneratorOption {
        public const string NodeName = "SequenceGeneratorCycleOption";


        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorCycleOption(int __filler) : base(0) { }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorCycleOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorCycleOption(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Passes isError true, making an error node that has only a location; the two-argument
        /// form lets the caller choose.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorCycleOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlSequenceGeneratorCycleOption(PlainAtom node) : base(node) { }
    }
}
