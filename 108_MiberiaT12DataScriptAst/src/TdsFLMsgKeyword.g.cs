using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// <para>Description: Provides a T12-specific keyword for variations FLMsg keywords.
	/// </para>
	/// </summary>
	public class TdsFLMsgKeyword : TdsKeyword
	{
		private const long uniqueKey = 639276723739525437L;

		private TdsFLMsgKeyword()
		{
		}

		internal TdsFLMsgKeyword(MsgKeywords kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}

		internal TdsFLMsgKeyword(string text, MsgKeywords kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		public static implicit operator TdsFLMsgKeyword(MsgKeywords kind)
		{
			return TdsEmit.Instance.FLMsgKeyword(kind, default(Comments));
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.FLMsgKeyword; }
		}

		[ExcludeFromCodeCoverage]
		protected override int NodeIndex
		{
			get { return nodeIndex; }
		}

		private static readonly int nodeIndex = Atom.GetNodeIndex();

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdsFLMsgKeyword>, ISerializerDelegate, IWellKnownDelegate
		{
			protected override TdsFLMsgKeyword CreateObject(SerializerContext ctx)
			{
				return new TdsFLMsgKeyword();
			}

			public override long Key
			{
				get { return TdsFLMsgKeyword.uniqueKey; }
			}
		}
	}
}
