/*
 * Declares an abstract base node with no members of its own, and each of its constructors forwards
 * to TdCompound. The int overload ignores its argument and passes 0, while the overload taking
 * only a LocationInfo marks the node as an error.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
	public abstract class TdLoggingFrecuency: TdCompound
	{
		public const string NodeName = "LoggingFrecuency";

		[ExcludeFromCodeCoverage]
		protected TdLoggingFrecuency(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdLoggingFrecuency(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdLoggingFrecuency(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdLoggingFrecuency(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdLoggingFrecuency(PlainAtom node)
			: base(node)
		{
		}
	}
}
