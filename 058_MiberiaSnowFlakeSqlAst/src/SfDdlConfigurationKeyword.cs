/*
 * Keyword atom holding a DdlConfigurationOption value, stored through SfKeyword as the Keyword
 * with the same number. The implicit conversion from the option enum routes creation through
 * SfEmit.Instance. The nested Serializer is exported as an ISerializerDelegate and rebuilds
 * instances from the protected parameterless constructor under uniqueKey.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.SnowFlake.Sql.Ast;

public class SfDdlConfigurationKeyword : SfKeyword, IUnfixedAtom
{
	private static readonly Nil InitToken = SfLanguageServices.InitToken;

	/// <summary>
	/// The option is cast to Keyword by number, so every DdlConfigurationOption value must also be
	/// a valid index into the keyword text table.
	/// </summary>
	internal SfDdlConfigurationKeyword(DdlConfigurationOption kind, ref EmitMetadata md)
	: base((Keyword)kind, ref md)
	{
	}

	internal SfDdlConfigurationKeyword(string text, DdlConfigurationOption kind, ref AtomMetadata md)
	: base(text, (Keyword)kind, ref md)
	{
	}

	protected SfDdlConfigurationKeyword()
	{
	}

	public static implicit operator SfDdlConfigurationKeyword(DdlConfigurationOption kind)
	{
		return SfEmit.Instance.DdlConfigurationKeyword(kind);
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => SfConstants.DdlConfigurationKeyword;

	[ExcludeFromCodeCoverage]
	protected override int NodeIndex => nodeIndex;

	const long uniqueKey = 639276724023094021;
	/// <summary>
	/// Fetched once per class from Atom.GetNodeIndex during static initialization; NodeIndex
	/// returns this same value for every instance.
	/// </summary>
	static readonly int nodeIndex = Atom.GetNodeIndex();

	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<SfDdlConfigurationKeyword>
	{
		protected override SfDdlConfigurationKeyword CreateObject(SerializerContext ctx)
		{
			return new SfDdlConfigurationKeyword();
		}

		public override long Key => uniqueKey;
	}
}
