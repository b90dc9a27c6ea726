/*
 * Abstract base for the value that follows TIME ZONE =, with TdTimeZoneString as one concrete
 * form; each constructor passes straight to TdCompound.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.T12Data.Sql.Ast {
public abstract class TdTimeZoneValues : TdCompound {
	public const string NodeName = "TimeZoneValues";
	
	[ExcludeFromCodeCoverage]
	protected TdTimeZoneValues(int __filler)
			: base(0) {
	}

	[ExcludeFromCodeCoverage]
	protected TdTimeZoneValues(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
	}
	
	[ExcludeFromCodeCoverage]
	protected TdTimeZoneValues(Sequence<PlainAtom> text)
			: base(text) {
	}
	
	/// <summary>
	/// This overload always marks the node as an error by passing isError as true.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdTimeZoneValues(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true) {
	}
	
	[ExcludeFromCodeCoverage]
	protected TdTimeZoneValues(PlainAtom node)
			: base(node) {
	}
}
}
