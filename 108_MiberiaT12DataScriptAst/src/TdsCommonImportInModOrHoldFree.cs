/*
 * Abstract base that TdsCommonImportInMod derives from, adding IMLoadAst to TdsCompound and
 * holding no members of its own. Each constructor forwards to the matching TdsCompound
 * constructor, so a derived node can be created with members, with a location, from text or as an
 * error. The overload taking only a location passes true as the error flag.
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
	public abstract class TdsCommonImportInModOrHoldFree : TdsCompound, IMLoadAst
	{
		public const string NodeName = "CommonImportInModOrHoldFree";
		#region .ctors
		[ExcludeFromCodeCoverage]
		protected TdsCommonImportInModOrHoldFree(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsCommonImportInModOrHoldFree(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {}

		[ExcludeFromCodeCoverage]
		protected TdsCommonImportInModOrHoldFree(Sequence<PlainAtom> text)
			: base(text) {}

		[ExcludeFromCodeCoverage]
		protected TdsCommonImportInModOrHoldFree(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected TdsCommonImportInModOrHoldFree(PlainAtom node)
			: base(node) {}
		#endregion
	}
}
