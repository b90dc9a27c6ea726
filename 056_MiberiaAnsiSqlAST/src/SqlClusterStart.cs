/*
 * Abstract base for the clustering lead-in node that SqlClusterBy stores as its first child; it
 * declares no children and only forwards each constructor form to SqlCompound.
 */
using PlainAtom = Zenletia.Common.AST.PlainAtom;
using PlainAtomSequence = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;
using LocationInfo = Zenletia.Common.AST.LocationInfo;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlClusterStart: SqlCompound
    {
        /// <summary>
        /// It is used by node-factories to carry over language values.
        /// </summary>
        public const string NodeName = "ClusterStart";

		/// <summary>
		/// The int argument is ignored; it only sets this overload apart from the others, and
		/// base(0) is always called.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlClusterStart(int __filler)
            : base(0)
        { }

		[ExcludeFromCodeCoverage]
		protected SqlClusterStart(ref LocationInfo locationInfo,bool isError)
           : base (ref locationInfo, isError)
        {
        }

		[ExcludeFromCodeCoverage]
		protected SqlClusterStart(PlainAtomSequence text): base(text)
        {
        }

		/// <summary>
		/// Always marks the node as an error, unlike the overload above, which takes the flag from
		/// the caller.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlClusterStart(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }

		[ExcludeFromCodeCoverage]
		protected SqlClusterStart(PlainAtom node): base(node) {}
    }
}
