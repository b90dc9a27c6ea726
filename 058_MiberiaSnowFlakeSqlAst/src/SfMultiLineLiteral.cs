/*
 * Single-quoted string literal atom with the MultiLineString flag. The emit constructor quotes and
 * escapes the value into the atom text, and SEquals compares that text. The MEF-exported
 * Serializer recreates instances from the private parameterless constructor.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public class SfMultiLineLiteral : SqlAtom, ISqlSynAtom
{
	private static readonly Nil InitToken = SfLanguageServices.InitToken;

	/// <summary>
	/// Each single quote in the value is doubled before wrapping, so it's becomes 'it''s'; a null
	/// value throws NullReferenceException from Replace.
	/// </summary>
	internal SfMultiLineLiteral(string value, ref EmitMetadata md)
		: base($"'{value.Replace("'", "''")}'", ref md)
	{
	}

	private SfMultiLineLiteral() { }

	protected override Flag Flags => Flag.MultiLineString;

	public override bool SEquals(IAst other)
	{
		return other is SfMultiLineLiteral n && n.Text == Text;
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => SfConstants.MultiLineLiteral;

	[ExcludeFromCodeCoverage]
	protected override int NodeIndex => nodeIndex;

	const long uniqueKey = 639276724023095138;
	static readonly int nodeIndex = Atom.GetNodeIndex();

	[Export(typeof(ISerializerDelegate))]
	private class Serializer : Atom.Serializer<SfMultiLineLiteral>
	{
		protected override SfMultiLineLiteral CreateObject(SerializerContext ctx)
		{
			return new SfMultiLineLiteral();
		}

		public override long Key => uniqueKey;
	}
}
