using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dsx.AST {
    /// <summary>
    /// Base class for all specific compound nodes
    /// </summary>
    /// <category>Dsx AST.SyntaxNodes</category>
    public abstract class DsxCompound : Compound, IDsxCompound {
        /// <summary>
        /// Reading this static value makes the language services initialize before any compound
        /// node is used.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = DsxLanguageServices.InitToken;
        
        // it is default for "protected" to deny all non-child classes to use
        // the constructors. This empty constructor is using to exactly that:
        // to deny non-child types to use it with the serializer.
        [ExcludeFromCodeCoverage]
        protected DsxCompound(int __filler) : base(0) { _ = InitToken; }
        /// <summary>
        /// The discard in each constructor body reads InitToken, so the static initializer has run
        /// before any compound instance is created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DsxCompound(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) { _ = InitToken; }
        /// <summary>
        /// Builds the compound from a sequence of plain atoms; InitToken is read again for the same
        /// reason as in the other constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DsxCompound(Sequence<PlainAtom> text): base(text) { _ = InitToken; }

        /// <summary>
        /// This overload always passes true as the error flag to the base, unlike the overload that
        /// takes isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DsxCompound(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        /// <summary>
        /// Builds the compound around a single atom node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DsxCompound(PlainAtom node) : base(node) { _ = InitToken; }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => DsxLanguageServices.Instance;

        /// <summary>
        /// The name of the node.
        /// It has to be a string constant due to the use of the attribute.
        /// </summary>
        public const string NodeName = "Compound";
    }
}
