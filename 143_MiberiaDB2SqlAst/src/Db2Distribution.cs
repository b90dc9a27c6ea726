/*
 * Abstract base for the distribution forms such as Db2DistributeByOn. It has no children of its
 * own and passes each constructor's arguments to Db2Compound. This lets subclasses offer the same
 * normal, error and raw-text constructors.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.DB2.Sql.Ast
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public abstract class Db2Distribution : Db2Compound
    {
        #region Properties and indexers



        public const string NodeName = "Distribution";
        #endregion


        #region Constructors

        [ExcludeFromCodeCoverage]
        protected Db2Distribution(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2Distribution(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2Distribution(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always passes true, so the node is an error node at the location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2Distribution(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2Distribution(PlainAtom node)
            : base(node)
        {
        }

        #endregion
    }
}
