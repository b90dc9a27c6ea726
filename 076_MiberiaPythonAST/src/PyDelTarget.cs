/*
 * Abstract base for the deletion-target node types; it declares no members, and each of its
 * constructors only forwards to PyCompound.
 */
namespace Miberia.Python.AST
{
	public abstract class PyDelTarget : PyCompound
	{
		public const string NodeName = "DelTarget";
		
		
		protected PyDelTarget(int __filler)
			: base(0)
		{
		}
		
		protected PyDelTarget(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		protected PyDelTarget(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text) { }
		
		/// <summary>
		/// Always passes true as the error flag, unlike the overload that takes isError.
		/// </summary>
		protected PyDelTarget(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		protected PyDelTarget(Zenletia.Common.AST.PlainAtom node)
			: base(node) { }
			
	}
}
