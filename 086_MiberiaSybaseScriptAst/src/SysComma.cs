/*
 * Comma atom: a SysPunctuator whose constructors always pass Punctuator.Comma, with its own AST
 * type, node index and serializer key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Sybase.Script.Ast;

/// <summary>Represents an atom of type <see cref="Punctuator.Comma"/>.</summary>
public class SysComma : SysPunctuator
{
	internal SysComma(ref EmitMetadata md) : base(Punctuator.Comma, ref md) { }
	internal SysComma(ref AtomMetadata md) : base(Punctuator.Comma, ref md) { }
	// For serialization
	private SysComma() { }

	[ExcludeFromCodeCoverage]
	protected override int AstType => SysConstants.Comma;

	[ExcludeFromCodeCoverage]
	protected override int NodeIndex => nodeIndex;

	static readonly int nodeIndex = GetNodeIndex();
	/// <summary>
	/// Serializer key for commas; it differs from SysPunctuator's key, so the two serializers stay
	/// distinct.
	/// </summary>
	const long uniqueKey = 639276723934887642;

	[Export(typeof(ISerializerDelegate))]
	class Serializer : SysPunctuator.Serializer
	{
		/// <summary>
		/// Only object creation is overridden here; the rest of serialization is inherited from
		/// SysPunctuator.Serializer.
		/// </summary>
		protected override SysPunctuator CreateObject(SerializerContext ctx) => new SysComma();

		public override long Key => uniqueKey;
	}
}
