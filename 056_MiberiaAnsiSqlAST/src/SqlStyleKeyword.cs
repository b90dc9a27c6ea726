/*
 * Declares the abstract base for style-keyword nodes. It adds no members of its own, only
 * constructors that forward to SqlCompound for the normal, located, error and raw-text forms, plus
 * the serialization name.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    
    
    using R = Zenletia.Common.AST;
    using S = Zenletia.Common.Serialization;
    using I = Zenletia.Common.Visitor;
    using T = Zenletia.Common.Tools;
    
    [R.CompoundNodeType(typeof(SqlConstants))]
    public abstract partial class SqlStyleKeyword : SqlCompound
    {
        #region Constructors

        #endregion

        /// <summary>
        /// The int argument only selects this overload and is not read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlStyleKeyword(int __filler)
            : base(0)
        {
        }

[ExcludeFromCodeCoverage]
        protected SqlStyleKeyword(ref R.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds from raw text atoms, which are passed straight to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlStyleKeyword(R.Sequence<R.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always builds an error node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlStyleKeyword(ref R.LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlStyleKeyword(R.PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// The serialization name for the node kind <see cref="SqlStyleKeyword"/>.
        /// </summary>
        public const string NodeName = "StyleKeyword";
    }
}
