/*
 * Abstract base for alter-identity-column option nodes in the SQL syntax tree. It has no members
 * of its own and only forwards each construction route to SqlCompound: plain, located,
 * error-location and raw-text.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.AnsiSql.AST
{
    public abstract class SqlAlterIdentityColumnOption : SqlCompound
    {
    
        public const string NodeName = "AlterIdentityColumnOption";

        #region Constructors

        [ExcludeFromCodeCoverage]
        protected SqlAlterIdentityColumnOption(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterIdentityColumnOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterIdentityColumnOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error, unlike the two-argument overload, where the caller
        /// chooses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterIdentityColumnOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }


        [ExcludeFromCodeCoverage]
        protected SqlAlterIdentityColumnOption(PlainAtom node)
            : base(node)
        {
        }

        #endregion
    
    }
}
