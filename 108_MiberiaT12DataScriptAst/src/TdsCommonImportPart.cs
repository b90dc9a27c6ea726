/*
 * Abstract base that TdsCommonImportLayoutName derives from, adding nothing to TdsCompound beyond
 * its node name. Each constructor forwards directly to the matching TdsCompound constructor, so
 * derived parts can create member-filled, located, text-based or error nodes. The overload taking
 * only a location passes true as the error flag.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
	using TdsAst = IAst;

	[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
	[SuppressMessage("Microsoft.Usage", "CA2216:DisposableTypesShouldDeclareFinalizer")]
	public abstract class TdsCommonImportPart : TdsCompound
	{
		public const string NodeName = "CommonImportPart";
		#region .ctors
		[ExcludeFromCodeCoverage]
		protected TdsCommonImportPart(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsCommonImportPart(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected TdsCommonImportPart(Sequence<PlainAtom> text)
			: base(text) {}

		[ExcludeFromCodeCoverage]
		protected TdsCommonImportPart(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected TdsCommonImportPart(PlainAtom node)
			: base(node) {}
		#endregion
	}
}
