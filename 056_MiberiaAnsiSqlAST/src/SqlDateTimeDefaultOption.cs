/*
 * Abstract base for the node that SqlDateTimeValueFunction stores as its Alias. It declares no
 * members of its own and only forwards each way of constructing a node to SqlCompound.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;

    public abstract class SqlDateTimeDefaultOption : SqlCompound
    {
        public const string NodeName = "DateTimeDefaultOption";
        #region Constructors

        [ExcludeFromCodeCoverage]
        protected SqlDateTimeDefaultOption(int __filler) : base(0)
        {
        }


        [ExcludeFromCodeCoverage]
        protected SqlDateTimeDefaultOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDateTimeDefaultOption(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Marks the node as an error by passing true for isError, where the two-argument overload
        /// lets the caller choose.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDateTimeDefaultOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDateTimeDefaultOption(PlainAtom node) : base(node)
        {
        }
        #endregion
    }
}
