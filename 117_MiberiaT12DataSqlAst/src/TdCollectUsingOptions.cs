/*
 * Abstract base for COLLECT USING option nodes. It holds the optional ForCurrent member that every
 * option shares. Copying through the base type goes through a protected abstract method that each
 * subclass implements, and each subclass keeps its own members unchanged in that copy.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract class TdCollectUsingOptions : TdCompound
    {
        #region Members
        public readonly Option<TdForCurrent> ForCurrent;

        public const string NodeName = "CollectUsingOptions";
        #endregion

        #region Copy

        /// <summary>
        /// Each subclass overrides this to call its own typed Copy. A null forCurrent keeps the
        /// current value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract TdCollectUsingOptions CopyCollectUsingOptions(System.Nullable<Option<TdForCurrent>> forCurrent,  ICopyTrackerTokenSource trackerTokenSource);
        
        [ExcludeFromCodeCoverage]
        public TdCollectUsingOptions Copy(System.Nullable<Option<TdForCurrent>> forCurrent = null,ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyCollectUsingOptions(forCurrent: forCurrent,trackerTokenSource: trackerTokenSource);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The int parameter does not change what the constructor does, and callers in this code
        /// pass 0. The location variant marks the node as not an error by passing false to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCollectUsingOptions(Option<TdForCurrent> forCurrent, int __filler) : base( 0)
        {
            ForCurrent = forCurrent;
        }


        [ExcludeFromCodeCoverage]
        protected TdCollectUsingOptions( ref LocationInfo locationInfo,Option<TdForCurrent> forCurrent) : base( ref locationInfo, false)
        {
            ForCurrent = forCurrent;
        }


        /// <summary>
        /// These constructors create error nodes and leave ForCurrent at its default value. The
        /// location-only constructor passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCollectUsingOptions( ref LocationInfo locationInfo,bool isError) : base( ref locationInfo, isError)
        {
        }


        [ExcludeFromCodeCoverage]
        protected TdCollectUsingOptions(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCollectUsingOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCollectUsingOptions(PlainAtom node) : base(node)
        {
        }
        #endregion
    }
}
