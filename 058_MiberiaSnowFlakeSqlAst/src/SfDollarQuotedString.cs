/*
 * String literal atom in dollar-quote form. The emit constructor wraps the raw value between $$
 * markers and uses the result as the atom text, and the node carries the MultiLineString flag.
 * Structural equality compares that full text, and the MEF-exported Serializer recreates instances
 * from the private parameterless constructor.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public class SfDollarQuotedString : SqlAtom, ISqlSynAtom
{
	private static readonly Nil InitToken = SfLanguageServices.InitToken;

	/// <summary>
	/// For example, a value of abc becomes the text $$abc$$; the value is inserted exactly as
	/// given, with no escaping.
	/// </summary>
	internal SfDollarQuotedString(string value, ref EmitMetadata md)
		: base($"$${value}$$", ref md)
	{
	}

	private SfDollarQuotedString() { }

	protected override Flag Flags => Flag.MultiLineString;

	public override bool SEquals(IAst other)
	{
		return other is SfDollarQuotedString n && n.Text == Text;
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => SfConstants.DollarQuotedString;

	[ExcludeFromCodeCoverage]
	protected override int NodeIndex => nodeIndex;

	const long uniqueKey = 639276724023094196;
	static readonly int nodeIndex = Atom.GetNodeIndex();

	[Export(typeof(ISerializerDelegate))]
	private class Serializer : Atom.Serializer<SfDollarQuotedString>
	{
		protected override SfDollarQuotedString CreateObject(SerializerContext ctx)
		{
			return new SfDollarQuotedString();
		}

		public override long Key => uniqueKey;
	}
}
