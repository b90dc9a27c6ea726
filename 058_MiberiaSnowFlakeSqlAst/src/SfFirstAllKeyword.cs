/*
 * Keyword atom whose kind comes from the FirstAll enum, stored in SfKeyword as a Keyword number.
 * The implicit conversion lets a FirstAll value be used directly where this atom is expected,
 * creating it through SfEmit.Instance. The MEF-exported Serializer recreates instances from the
 * protected parameterless constructor.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.SnowFlake.Sql.Ast;

public class SfFirstAllKeyword : SfKeyword, IUnfixedAtom
{
	private static readonly Nil InitToken = SfLanguageServices.InitToken;

	/// <summary>
	/// The cast reinterprets the FirstAll number as a Keyword, so the two enums must agree on
	/// values for ToText to return the right spelling.
	/// </summary>
	internal SfFirstAllKeyword(FirstAll kind, ref EmitMetadata md)
	: base((Keyword)kind, ref md)
	{
	}

	internal SfFirstAllKeyword(string text, FirstAll kind, ref AtomMetadata md)
	: base(text, (Keyword)kind, ref md)
	{
	}

	protected SfFirstAllKeyword()
	{
	}

	public static implicit operator SfFirstAllKeyword(FirstAll kind)
	{
		return SfEmit.Instance.FirstAllKeyword(kind);
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => SfConstants.FirstAllKeyword;

	[ExcludeFromCodeCoverage]
	protected override int NodeIndex => nodeIndex;

	const long uniqueKey = 639276724023094563;
	static readonly int nodeIndex = Atom.GetNodeIndex();

	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<SfFirstAllKeyword>
	{
		protected override SfFirstAllKeyword CreateObject(SerializerContext ctx)
		{
			return new SfFirstAllKeyword();
		}

		public override long Key => uniqueKey;
	}
}
