/*
 * Abstract base for order identity options that adds no members. It only forwards each constructor
 * form to SqlBasicSequenceGeneratorOption, so subclasses such as SqlOrder can build normal,
 * located or error nodes.
 */
namespace Miberia.AnsiSql.AST {
    using Snow = Miberia.AnsiSql.AST;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;

    public abstract class SqlOrderIdentityOption : SqlBasicSequenceGeneratorOption {
        public const string NodeName = "OrderIdentityOption";


        [ExcludeFromCodeCoverage]
        protected SqlOrderIdentityOption(int __filler) : base(0) { }

        [ExcludeFromCodeCoverage]
        protected SqlOrderIdentityOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected SqlOrderIdentityOption(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// This form always passes isError true, so it yields an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlOrderIdentityOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlOrderIdentityOption(PlainAtom node) : base(node) { }
    }
}
