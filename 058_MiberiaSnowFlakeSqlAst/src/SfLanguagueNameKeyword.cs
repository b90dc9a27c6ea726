/*
 * Keyword atom for a LanguageName value, stored through SfKeyword as the Keyword with the same
 * number so its text comes from the shared table. The implicit conversion creates instances
 * through SfEmit.Instance. The MEF-exported Serializer rebuilds instances from the protected
 * parameterless constructor under its own key.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.SnowFlake.Sql.Ast;

public class SfLanguagueNameKeyword : SfKeyword, IUnfixedAtom
{
	protected SfLanguagueNameKeyword()
	{
	}

	/// <summary>
	/// Only the number survives the cast to Keyword, so each LanguageName value must line up with
	/// the matching Keyword entry.
	/// </summary>
	internal SfLanguagueNameKeyword(LanguageName kind, ref EmitMetadata md)
	: base((Keyword)kind, ref md)
	{
	}

	internal SfLanguagueNameKeyword(string text, LanguageName kind, ref AtomMetadata md)
	: base(text, (Keyword)kind, ref md)
	{
	}

	public static implicit operator SfLanguagueNameKeyword(LanguageName kind)
	{
		return SfEmit.Instance.LanguagueNameKeyword(kind);
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => SfConstants.LanguagueNameKeyword;

	[ExcludeFromCodeCoverage]
	protected override int NodeIndex => nodeIndex;

	const long uniqueKey = 639276724023094941;
	static readonly int nodeIndex = Atom.GetNodeIndex();

	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<SfLanguagueNameKeyword>
	{
		protected override SfLanguagueNameKeyword CreateObject(SerializerContext ctx)
		{
			return new SfLanguagueNameKeyword();
		}

		public override long Key => uniqueKey;
	}
}
