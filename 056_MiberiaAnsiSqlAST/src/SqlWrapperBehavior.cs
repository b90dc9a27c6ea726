using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using CoreAst = Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Class representing a <c>WrapperBehavior</c>.
    /// </summary>
    public abstract class SqlWrapperBehavior : SqlCompound
    {
        /// <summary>
        /// The key used as an identifier of the node name in the serializer.
        /// </summary>
#pragma warning disable CS8981
        [SuppressMessage("UnitTest", "VSTEST_CODE_SMELLS")]
        public const string NodeName = "WrapperBehavior";
#pragma warning restore CS8981
        #region Constructors


#pragma warning disable CS8618
        /// <summary>
        /// <remarks>Filler param is not used, but it is an easy way to create an specific initializer.</remarks>
        /// </summary>
        /// <param name="__filler">Unused.</param>
        [ExcludeFromCodeCoverage]
        protected SqlWrapperBehavior(int __filler)
            : base(0)
        {
        }
#pragma warning restore CS8618

        /// <summary>
        /// Initializes a new instance of the <c>SqlNode</c> class.
        /// </summary>
        /// <param name="locationInfo">The current node location.</param>
        /// <param name="isError">Flag of the node creation status.</param>
        [ExcludeFromCodeCoverage]
        protected SqlWrapperBehavior(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>SqlNode</c> class for an error AST.
        /// </summary>
        /// <param name="text">The unrecognized plain text to include in the error.</param>
        [ExcludeFromCodeCoverage]
        protected SqlWrapperBehavior(Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>SqlNode</c> class for an error AST.
        /// </summary>
        /// <param name="locationInfo">The error node location.</param>
        [ExcludeFromCodeCoverage]
        protected SqlWrapperBehavior(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <c>SqlNode</c> class for an unknown text.
        /// </summary>
        /// <param name="node">The unrecognized plain text to include in the error.</param>
        [ExcludeFromCodeCoverage]
        protected SqlWrapperBehavior(PlainAtom node)
            : base(node)
        {
        }

        #endregion

    }
}
