/*
 * Punctuation atom that stores its Punctuator as a ushort kind. It converts implicitly from
 * Punctuator through SysEmit, gets its text from ToText and compares by kind alone. SysComma
 * derives from it and reuses its protected serializer.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Sybase.Script.Ast;

/// <summary>Represents an atom of type <see cref="NodeId.separator"/>.</summary>
public class SysPunctuator : SysAtom
{
	ushort kind;

	/// <summary>
	/// Passes only the text, for example "," for Comma, and no kind.
	/// </summary>
	internal SysPunctuator(Punctuator kind, ref AtomMetadata md) : base(kind.ToText(), ref md) { }
	/// <summary>
	/// Passes only the kind as an int, for example 2 for Rpar.
	/// </summary>
	internal SysPunctuator(Punctuator kind, ref EmitMetadata md) : base((int) kind, ref md) { }

	internal SysPunctuator(string text, Punctuator kind, ref AtomMetadata md) : base(text, (int) kind, ref md) { }
	// For serialization
	protected SysPunctuator() { }

	// This conversion operator can simplify the creation of simple AST while maintaining strong typing.
	public static implicit operator SysPunctuator(Punctuator punctuator) => SysEmit.Instance.Punctuator(punctuator);

	[ExcludeFromCodeCoverage]
	protected override int AstType => SysConstants.Punctuator;

	[ExcludeFromCodeCoverage]
	protected override int NodeIndex => nodeIndex;

	/// <summary>Gets the <see cref="Punctuator"/> of this atom.</summary>
	[ExcludeFromCodeCoverage]
	public Punctuator Kind => (Punctuator) kind;

	[ExcludeFromCodeCoverage]
	protected override int IntKind => kind;

	[ExcludeFromCodeCoverage]
	protected override string SetKind(int value, bool getText)
	{
		kind = (ushort) value;
		// Text is built only when asked: a value of 5 with getText set gives "$". ToText throws
		// InvalidOperationException for a value outside the enum.
		return getText ? ((Punctuator) kind).ToText() : null;
	}

	[ExcludeFromCodeCoverage]
	public override bool SEquals(IAst other)
	{
		// Text is not compared, and a SysComma also matches a plain SysPunctuator of kind Comma.
		return other is SysPunctuator sep && sep.kind == kind;
	}

	static readonly int nodeIndex = GetNodeIndex();
	const long uniqueKey = 639276723934888268;

	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<SysPunctuator>
	{
		protected override SysPunctuator CreateObject(SerializerContext ctx) => new SysPunctuator();

		public override long Key => uniqueKey;
	}
}
