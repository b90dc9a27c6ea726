/*
 * Abstract base for statement nodes that adds no members of its own: each constructor chains to a
 * matching PyCompound constructor, and the location-only one passes true as the error flag.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
	public abstract partial class PyStat: PyCompound
	{
		/// <summary>
		/// Hides the base NodeName; derived statements such as PyFor2 hide it again with their own
		/// names.
		/// </summary>
		public new const string NodeName = "Stat";
		
		[ExcludeFromCodeCoverage]
		protected PyStat(int __filler): base(0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyStat(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyStat(Sequence<PlainAtom> text): base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyStat(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyStat(PlainAtom node): base(node)
		{
		}
	}
}
