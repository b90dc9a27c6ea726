/*
 * Wraps a BeginOrEndKeyword value as a TdKeyword atom. Instances come either from TdEmit.Instance
 * through the implicit conversion or from the nested serializer through the private constructor.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdBeginOrEndKeyword : TdKeyword, IUnfixedAtom
	{
		/// <summary>
		/// Only the nested Serializer calls this, from CreateObject; a nested class may reach a
		/// private constructor of its outer type.
		/// </summary>
		private TdBeginOrEndKeyword(): base() { }

		internal TdBeginOrEndKeyword(BeginOrEndKeyword kind, ref EmitMetadata md): base((Keyword)kind, ref md) { }

		internal TdBeginOrEndKeyword(string text, BeginOrEndKeyword kind, ref AtomMetadata md): base(text, (Keyword)kind, ref md) { }

		/// <summary>
		/// Lets a BeginOrEndKeyword member be written where this atom is expected; the instance
		/// comes from TdEmit.Instance.BeginOrEndKeyword, so no constructor here runs.
		/// </summary>
		public static implicit operator TdBeginOrEndKeyword(BeginOrEndKeyword kind) 
			=> TdEmit.Instance.BeginOrEndKeyword(kind);

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.BeginOrEndKeyword;
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => TdBeginOrEndKeyword.nodeIndex;
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723624453043L;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdBeginOrEndKeyword>
		{
			protected override TdBeginOrEndKeyword CreateObject(SerializerContext ctx) => new TdBeginOrEndKeyword();

			public override long Key => TdBeginOrEndKeyword.uniqueKey;
		}
	}
}
