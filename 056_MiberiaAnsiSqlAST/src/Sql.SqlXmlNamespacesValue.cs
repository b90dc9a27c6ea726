/*
 * Abstract base for the XML namespaces declaration nodes. It adds no members and only forwards
 * each constructor form to SqlCompound for its subclasses. The constructor taking just a location
 * always passes true as the error flag.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
public abstract class SqlXmlNamespacesValue : SqlCompound
{
	[ExcludeFromCodeCoverage]
	protected SqlXmlNamespacesValue(int __filler)
		: base(0)
	{}

	[ExcludeFromCodeCoverage]
	protected SqlXmlNamespacesValue(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{}

	[ExcludeFromCodeCoverage]
	protected SqlXmlNamespacesValue(Sequence<PlainAtom> text) : base(text) {}

	[ExcludeFromCodeCoverage]
	protected SqlXmlNamespacesValue(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

	[ExcludeFromCodeCoverage]
	protected SqlXmlNamespacesValue(PlainAtom node) : base(node) {}

	public const string NodeName = "XmlNamespacesValue";
}
}
