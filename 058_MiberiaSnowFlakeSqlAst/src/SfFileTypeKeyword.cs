/*
 * Keyword atom for a FileType value: the constructors pass it to SfKeyword as the Keyword with the
 * same number, and the implicit conversion gets instances from SfEmit.Instance. The MEF-exported
 * Serializer rebuilds instances through the protected parameterless constructor and reports
 * uniqueKey as its key.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.SnowFlake.Sql.Ast;

public class SfFileTypeKeyword : SfKeyword, IUnfixedAtom
{
	/// <summary>
	/// Initializing this field reads SfLanguageServices.InitToken, so SfLanguageServices gets
	/// initialized as part of this class's static setup.
	/// </summary>
	private static readonly Nil InitToken = SfLanguageServices.InitToken;

	internal SfFileTypeKeyword(FileType kind, ref EmitMetadata md)
	: base((Keyword)kind, ref md)
	{
	}

	internal SfFileTypeKeyword(string text, FileType kind, ref AtomMetadata md)
	: base(text, (Keyword)kind, ref md)
	{
	}

	protected SfFileTypeKeyword()
	{
	}

	public static implicit operator SfFileTypeKeyword(FileType kind)
	{
		return SfEmit.Instance.FileTypeKeyword(kind);
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType => SfConstants.FileTypeKeyword;

	[ExcludeFromCodeCoverage]
	protected override int NodeIndex => nodeIndex;

	const long uniqueKey = 639276724023094382;
	static readonly int nodeIndex = Atom.GetNodeIndex();

	[Export(typeof(ISerializerDelegate))]
	protected class Serializer : Atom.Serializer<SfFileTypeKeyword>
	{
		protected override SfFileTypeKeyword CreateObject(SerializerContext ctx)
		{
			return new SfFileTypeKeyword();
		}

		public override long Key => uniqueKey;
	}
}
