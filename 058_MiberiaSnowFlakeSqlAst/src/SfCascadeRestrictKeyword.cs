/*
 * Keyword atom for a CascadeRestrict value. Both internal constructors hand the value to SfKeyword
 * as a Keyword number, so its spelling comes from the shared keyword table. Other code gets
 * instances through the implicit conversion, which delegates to SfEmit.Instance. The MEF-exported
 * Serializer restores instances through the protected parameterless constructor under this class's
 * key.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.SnowFlake.Sql.Ast;

public class SfCascadeRestrictKeyword : SfKeyword, IUnfixedAtom
{
	private static readonly Nil InitToken = SfLanguageServices.InitToken;

	/// <summary>
	/// Converting between enums keeps the underlying number, so a CascadeRestrict member whose
	/// value differs from its Keyword counterpart would map to another keyword's text.
	/// </summary>
	internal SfCascadeRestrictKeyword(CascadeRestrict kind, ref EmitMetadata md)
	: base((Keyword)kind, ref md)
	{
	}

	internal SfCascadeRestrictKeyword(string text, CascadeRestrict kind, ref AtomMetadata md)
	: base(text, (Keyword)kind, ref md)
	{
	}

	protected SfCascadeRestrictKeyword()
	{
	}

	public static implicit operator SfCascadeRestrictKeyword(CascadeRestrict kind)
	{
		return SfEmit.Instance.CascadeRestrictKeyword(kind);
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => SfConstants.CascadeRestrictKeyword;

	[ExcludeFromCodeCoverage]
	protected override int NodeIndex => nodeIndex;

	const long uniqueKey = 639276724023093825;
	static readonly int nodeIndex = Atom.GetNodeIndex();

	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<SfCascadeRestrictKeyword>
	{
		protected override SfCascadeRestrictKeyword CreateObject(SerializerContext ctx)
		{
			return new SfCascadeRestrictKeyword();
		}

		public override long Key => uniqueKey;
	}
}
