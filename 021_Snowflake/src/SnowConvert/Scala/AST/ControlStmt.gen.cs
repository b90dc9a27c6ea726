using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using static Zenletia.Common.AST.Compound;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Creates a new instance of a derived type of <see cref="SclInfixExpr"/>.
    /// <para>SclInfixExpr = "InfixExpr" ;</para>
    /// </summary>
    [CodelyzerSuppression("CDZ-0004")]
    public abstract partial class SclInfixExpr : SclCompound
    {
        /// <summary>
        /// Node name for this abstract level. It is declared with new so each derived node can
        /// expose its own NodeName without clashing with the base constant.
        /// </summary>
        public new const string NodeName = "InfixExpr" ;
        /// <summary>
        /// Precedence of this infix expression.
        /// </summary>
        internal virtual SclPrecedence Precedence => SclPrecedence.Max;

        #region Constructors

        /// <summary>Initializes a new instance of the derived type of <see cref="SclInfixExpr"/> as a placeholder for deserialization.</summary>
        /// <param name="__filler">Unused argument.</param>
        [ExcludeFromCodeCoverage]
        protected SclInfixExpr(int __filler) : base(0)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected SclInfixExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected SclInfixExpr(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected SclInfixExpr(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected SclInfixExpr(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        #endregion
    }
}
