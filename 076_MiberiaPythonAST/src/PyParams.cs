using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System.Linq;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    /// <summary>
    /// This class represents an AST node which encapsulates a single sytnactic construct from the language.<br />
    /// </summary>
    public abstract partial class PyParams : PyCompound
    {
        

        /// <summary>
        /// Node name for this abstract parameters kind.
        /// </summary>
        public const string NodeName = "Params";

        /// <summary>
        /// PyParams sintethic constructor. To prevent conflicts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParams(int __filler) : base(0)
        {
        }

        /// <summary>
        /// PyParams constructor with location info and isError switch, used in the error case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParams(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// PyParams Sequence based constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParams(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text) { }
        /// <summary>
        /// PyParams error constructor
        /// </summary>
       [ExcludeFromCodeCoverage]
        protected PyParams(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        /// <summary>
        /// PyParams Encapsulator based constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParams(Zenletia.Common.AST.PlainAtom node) : base(node) { }

    }
}
