/*
 * Wraps a CharacterSetKeyword value as a TdKeyword atom and provides a MEF-exported serializer
 * that recreates it under its own long key.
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
	public class TdCharacterSetKeyword : TdKeyword, IUnfixedAtom
	{
		private TdCharacterSetKeyword(): base() { }

		internal TdCharacterSetKeyword(CharacterSetKeyword kind, ref EmitMetadata md): base((Keyword)kind, ref md) { }

		internal TdCharacterSetKeyword(string text, CharacterSetKeyword kind, ref AtomMetadata md): base(text, (Keyword)kind, ref md) { }

		/// <summary>
		/// Because this conversion is implicit, a CharacterSetKeyword member can be used directly
		/// as this atom; the result is whatever TdEmit.Instance.CharacterSetKeyword returns for
		/// that kind.
		/// </summary>
		public static implicit operator TdCharacterSetKeyword(CharacterSetKeyword kind) 
			=> TdEmit.Instance.CharacterSetKeyword(kind);

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.CharacterSetKeyword;
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => TdCharacterSetKeyword.nodeIndex;
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		static readonly int nodeIndex = Atom.GetNodeIndex();
		/// <summary>
		/// The serializer's Key; each keyword serializer in this document returns a different
		/// constant.
		/// </summary>
		private const long uniqueKey = 639276723624453543L;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdCharacterSetKeyword>
		{
			protected override TdCharacterSetKeyword CreateObject(SerializerContext ctx) => new TdCharacterSetKeyword();

			public override long Key => TdCharacterSetKeyword.uniqueKey;
		}
	}
}
