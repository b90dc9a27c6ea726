/*
 * Serves as an abstract node base with no members, slots, factory or serializer of its own. Its
 * constructors only forward to OraCompound for normal nodes, location-based nodes with an explicit
 * error flag, and error nodes made from text or a single atom.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

using Zenletia.Common.Serialization;

using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
	public abstract partial class OraSubpartsSequence : OraCompound
	{
		[ExcludeFromCodeCoverage]
		protected OraSubpartsSequence(int __filler) : base(0)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraSubpartsSequence(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){ }

		[ExcludeFromCodeCoverage]
		protected OraSubpartsSequence(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// This location-only form always marks the node as an error by passing true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSubpartsSequence(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true){ }
		[ExcludeFromCodeCoverage]
		protected OraSubpartsSequence(PlainAtom node) : base(node) { }
	}
}
