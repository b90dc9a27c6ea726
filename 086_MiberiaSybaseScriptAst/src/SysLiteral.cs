using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Sybase.Script.Ast;

/// <summary>Represents a literal atom.</summary>
/// <remarks>This class is generated. Do not edit manually.</remarks>
public class SysLiteral : SysAtom, IAtomWithKind<LiteralKind>, IUnfixedAtom
{
	ushort kind;

	internal SysLiteral(string text, LiteralKind kind, ref EmitMetadata md) : base(text, (int) kind, ref md) { }

	internal SysLiteral(string text, LiteralKind kind, ref AtomMetadata md) : base(text, (int) kind, ref md) { }
	// For serialization
	private SysLiteral() { }

	[ExcludeFromCodeCoverage]
	protected override int AstType => SysConstants.Literal;

	[ExcludeFromCodeCoverage]
	protected override int NodeIndex => nodeIndex;

	/// <summary>Gets the <see cref="LiteralKind"/> of this atom.</summary>
	[ExcludeFromCodeCoverage]
	public LiteralKind Kind => (LiteralKind) kind;

	[ExcludeFromCodeCoverage]
	protected override int IntKind => kind;

	[ExcludeFromCodeCoverage]
	protected override string SetKind(int value, bool getText)
	{
		kind = (ushort) value;
		return null;
	}

	[ExcludeFromCodeCoverage]
	public override bool SEquals(IAst other)
	{
		return other is SysLiteral lit && lit.kind == kind && lit.Text == Text;
	}

	static readonly int nodeIndex = GetNodeIndex();
	const long uniqueKey = 639276723934888026;

	[Export(typeof(ISerializerDelegate))]
	class Serializer : Atom.Serializer<SysLiteral>
	{
		protected override SysLiteral CreateObject(SerializerContext ctx) => new SysLiteral();

		public override long Key => uniqueKey;
	}
}
