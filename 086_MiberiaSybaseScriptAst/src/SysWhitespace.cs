/*
 * Whitespace node held as a CustomComment. It equals another whitespace with the same Text and has
 * its own AST type, node index and serializer.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Sybase.Script.Ast;

public class SysWhitespace : CustomComment, ISysComment
{
	/// <summary>
	/// Private, so it is used only by the nested Serializer's CreateObject.
	/// </summary>
	SysWhitespace() { }

	internal SysWhitespace(string spaces, ref LocationInfo loc)
		: base(spaces, ref loc)
	{ }

	public override bool SEquals(IAst other)
	{
		// Location and any other state are ignored, so two nodes with equal Text are equal even if
		// they come from different positions.
		return other is SysWhitespace comment && comment.Text == Text;
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => SysConstants.Whitespace;

	[ExcludeFromCodeCoverage]
	protected override int NodeIndex => nodeIndex;

	static readonly Nil InitToken = SysLanguageServices.InitToken;
	static readonly int nodeIndex = GetNodeIndex();
	const long uniqueKey = 639276723934888602;

	[Export(typeof(ISerializerDelegate))]
	class Serializer : CustomComment.Serializer<SysWhitespace>
	{
		protected override SysWhitespace CreateObject(SerializerContext ctx) => new SysWhitespace();
		public override long Key => uniqueKey;
	}
}
