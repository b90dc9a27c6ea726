using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Sybase.Script.Ast;

/// <summary>Represents an atom of type <see cref="NodeId.ident"/>.</summary>
/// <remarks>This class is generated. Do not edit manually.</remarks>
public class SysIdent : SysAtom, IUnfixedAtom
{
	internal SysIdent(string text, ref AtomMetadata md) : base(text, ref md) { }

	internal SysIdent(string text, ref EmitMetadata md) : base(text, ref md) { }
	// For serialization
	private SysIdent() { }

	public override bool SEquals(IAst other)
	{
		return other is SysIdent id && id.Text == Text;
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => SysConstants.Ident;

	[ExcludeFromCodeCoverage]
	protected override int NodeIndex => nodeIndex;

	static readonly int nodeIndex = GetNodeIndex();
	const long uniqueKey = 639276723934887773;

	[Export(typeof(ISerializerDelegate))]
	class Serializer : Atom.Serializer<SysIdent>
	{
		protected override SysIdent CreateObject(SerializerContext ctx) => new SysIdent();

		public override long Key => uniqueKey;
	}
}
