/*
 * Keyword atom whose kind is an AtBefore value. Both internal constructors convert that value to a
 * Keyword number and pass it to SfKeyword, which stores it and supplies its spelling. The implicit
 * conversion creates instances through SfEmit.Instance. The MEF-exported Serializer recreates
 * instances from the protected parameterless constructor and identifies itself with uniqueKey.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.SnowFlake.Sql.Ast;

public class SfAtBeforeKeyword : SfKeyword, IUnfixedAtom
{
	private static readonly Nil InitToken = SfLanguageServices.InitToken;

	/// <summary>
	/// The enum cast keeps only the underlying number, so each AtBefore member must have the same
	/// value as the matching Keyword member.
	/// </summary>
	internal SfAtBeforeKeyword(AtBefore kind, ref EmitMetadata md)
	: base((Keyword)kind, ref md)
	{
	}

	internal SfAtBeforeKeyword(string text, AtBefore kind, ref AtomMetadata md)
	: base(text, (Keyword)kind, ref md)
	{
	}

	protected SfAtBeforeKeyword()
	{
	}

	public static implicit operator SfAtBeforeKeyword(AtBefore kind)
	{
		return SfEmit.Instance.AtBeforeKeyword(kind);
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => SfConstants.AtBeforeKeyword;

	[ExcludeFromCodeCoverage]
	protected override int NodeIndex => nodeIndex;

	const long uniqueKey = 639276724023093629;
	static readonly int nodeIndex = Atom.GetNodeIndex();

	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<SfAtBeforeKeyword>
	{
		protected override SfAtBeforeKeyword CreateObject(SerializerContext ctx)
		{
			return new SfAtBeforeKeyword();
		}

		public override long Key => uniqueKey;
	}
}
