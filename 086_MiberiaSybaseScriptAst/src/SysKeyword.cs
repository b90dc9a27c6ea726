using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Sybase.Script.Ast;

/// <summary>Represents an atom of type <see cref="NodeId.keyword"/>.</summary>
/// <remarks>This class is generated. Do not edit manually.</remarks>
public class SysKeyword : SysAtom
{
	ushort kind;

	internal SysKeyword(Keyword kind, ref EmitMetadata md) : base((int) kind, ref md) { }

	internal SysKeyword(string text, Keyword kind, ref AtomMetadata md) : base(text, (int) kind, ref md) { }
	// For serialization
	protected SysKeyword() { }

	// This conversion operator can simplify the creation of simple AST while maintaining strong typing.
	public static implicit operator SysKeyword(Keyword keyword) => SysEmit.Instance.Keyword(keyword);

	[ExcludeFromCodeCoverage]
	protected override int AstType => SysConstants.Keyword;

	[ExcludeFromCodeCoverage]
	protected override int NodeIndex => nodeIndex;

	/// <summary>Gets the <see cref="Keyword"/> of this atom.</summary>
	[ExcludeFromCodeCoverage]
	public Keyword Kind => (Keyword) kind;

	[ExcludeFromCodeCoverage]
	protected override int IntKind => kind;

	[ExcludeFromCodeCoverage]
	protected override string SetKind(int value, bool getText)
	{
		kind = (ushort) value;
		return getText ? ((Keyword) kind).ToText() : null;
	}

	[ExcludeFromCodeCoverage]
	public override bool SEquals(IAst other)
	{
		return other is SysKeyword keyw && keyw.kind == kind;
	}

	static readonly int nodeIndex = GetNodeIndex();
	const long uniqueKey = 639276723934887900;

	[Export(typeof(ISerializerDelegate))]
	class Serializer : Atom.Serializer<SysKeyword>
	{
		protected override SysKeyword CreateObject(SerializerContext ctx) => new SysKeyword();

		public override long Key => uniqueKey;
	}
}
