/*
 * Abstract base for nodes such as SqlSetSession; it adds only a NodeName and passes each
 * constructor form unchanged to SqlCompound.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public abstract class SqlSetSessionAbstract
		: SqlCompound
	{
		
		public const string NodeName = "SetSessionAbstract";
		
		[ExcludeFromCodeCoverage]
		protected SqlSetSessionAbstract(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlSetSessionAbstract(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}
		
		[ExcludeFromCodeCoverage]
		protected SqlSetSessionAbstract(Sequence<PlainAtom> text)
			: base(text)
		{}
		
		/// <summary>
		/// Always passes true as the error flag, so nodes made through this constructor are error
		/// nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlSetSessionAbstract(
			ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}
		
		[ExcludeFromCodeCoverage]
		protected SqlSetSessionAbstract(PlainAtom node)
			: base(node)
		{}
		
	}
}
