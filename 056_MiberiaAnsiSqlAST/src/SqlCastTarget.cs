/*
 * Abstract base for cast-target nodes; it forwards each constructor form to SqlCompound.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlCastTarget : SqlCompound
    {
        #region Constants
        
        public new const string NodeName = "CastTarget";
        #endregion
    
        /// <summary>
        /// Each subclass reports the SQL type it casts to. The result is nullable, so a target may
        /// report no type.
        /// </summary>
        public abstract SqlType? GetDataType();

        [ExcludeFromCodeCoverage]
        protected SqlCastTarget(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCastTarget(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCastTarget(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error form with no children; it always passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCastTarget(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCastTarget(PlainAtom node) : base(node)
        {
        }
    }
}
