/*
 * Abstract base for script statements that only forwards each constructor form to SfsCompound:
 * normal nodes, located nodes, and error nodes made from text, a location or a plain atom.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Script.Ast
{
	public abstract class SfsStat : SfsCompound, ISfsScriptStatement
	{
		public const string NodeName = "Stat";

		[ExcludeFromCodeCoverage]
		protected SfsStat(int __filler)
		  : base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfsStat(ref LocationInfo locationInfo, bool isError)
		  : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfsStat(Sequence<PlainAtom> text)
		  : base(text)
		{
		}

		/// <summary>
		/// This overload always marks the node as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfsStat(ref LocationInfo locationInfo)
		  : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfsStat(PlainAtom node)
		  : base(node)
		{
		}
	}
}
