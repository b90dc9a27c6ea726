using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Sybase.Script.Ast;

/// <summary>Represents an atom of type <see cref="NodeId.operator_"/>.</summary>
/// <remarks>This class is generated. Do not edit manually.</remarks>
public class SysOperator : SysAtom, IUnfixedAtom
{
	ushort kind;

	internal SysOperator(Operator kind, ref EmitMetadata md) : base(kind.ToString(), (int) kind, ref md) { }

	internal SysOperator(Operator kind, ref AtomMetadata md) : base(EnumValues.GetText(kind), (int) kind, ref md) { }
	// For serialization
	private SysOperator() { }

	// This conversion operator can simplify the creation of simple AST while maintaining strong typing.
	public static implicit operator SysOperator(Operator @operator) => SysEmit.Instance.Operator(@operator);

	[ExcludeFromCodeCoverage]
	protected override int AstType => SysConstants.Operator;

	[ExcludeFromCodeCoverage]
	protected override int NodeIndex => nodeIndex;

	/// <summary>Gets the <see cref="Operator"/> of this atom.</summary>
	[ExcludeFromCodeCoverage]
	public Operator Kind => (Operator) kind;

	[ExcludeFromCodeCoverage]
	protected override int IntKind => kind;

	[ExcludeFromCodeCoverage]
	protected override string SetKind(int value, bool getText)
	{
		kind = (ushort) value;
		return getText ? ((Operator) kind).ToText() : null;
	}

	[ExcludeFromCodeCoverage]
	public override bool SEquals(IAst other)
	{
		return other is SysOperator op && op.kind == kind;
	}

	static readonly int nodeIndex = GetNodeIndex();
	const long uniqueKey = 639276723934888142;

	[Export(typeof(ISerializerDelegate))]
	class Serializer : Atom.Serializer<SysOperator>
	{
		protected override SysOperator CreateObject(SerializerContext ctx) => new SysOperator();

		public override long Key => uniqueKey;
	}
}
