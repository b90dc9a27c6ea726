/*
 * Abstract common base for the by-any and hash-range partition-argument nodes. It adds no members
 * and only forwards each of its constructor shapes to OraCompound.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>Ast of the PlPartitionArgumentByValue production.</summary>
#pragma warning disable CA1001
    public abstract partial class OraPlPartitionArgumentByValue : OraCompound
#pragma warning restore CA1001
    {
        /// <summary>The constant name for the production represented by 'OraPlPartitionArgumentByValue' on this or any derived class.</summary>
        public new const string NodeName = @"PlPartitionArgumentByValue";
        
        #region Constructor
        
        #pragma warning disable CA1000
        #pragma warning disable CA1002
        /// <summary>
        /// The int argument only marks this as the ordinary non-error constructor. The derived
        /// storing constructors call it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlPartitionArgumentByValue(int __filler) : base (0)
        {
        }
        #endregion //Constructor

        #region ErrorConstructors

        [ExcludeFromCodeCoverage]
        protected OraPlPartitionArgumentByValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlPartitionArgumentByValue(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always flags the node as an error, unlike the overload that takes isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlPartitionArgumentByValue(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlPartitionArgumentByValue(PlainAtom node) : base(node)
        {
        }
        #pragma warning restore CA1002
        #pragma warning restore CA1000
        #endregion //ErrorConstructors
    }
}
