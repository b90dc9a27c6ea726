using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.AST.Compound;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Creates a new instance of a derived type of <see cref="SclPattern1"/>.
    /// <para>SclPattern1 = "Pattern1" ;</para>
    /// </summary>
    public abstract class SclPattern1 : SclCompound
    {
        /// <summary>
        /// Node name for this abstract level, hidden by each concrete pattern.
        /// </summary>
        public new const string NodeName = "Pattern1" ;

        #region Constructors

        /// <summary>Initializes a new instance of the derived type of <see cref="SclPattern1"/> as a placeholder for deserialization.</summary>
        /// <param name="__filler">Unused argument.</param>
        [ExcludeFromCodeCoverage]
        protected SclPattern1(int __filler) : base(0)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected SclPattern1(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected SclPattern1(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected SclPattern1(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected SclPattern1(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        #endregion
    }
}
