/*
 * Wraps a DateformValues value as a TdKeyword atom built by TdEmit.Instance or by its nested
 * serializer.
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
	public class TdDateformKeyword : TdKeyword, IUnfixedAtom
	{
		private TdDateformKeyword(): base() { }

		/// <summary>
		/// Casting DateformValues to Keyword keeps the numeric value, so the base stores it
		/// directly as a Keyword.
		/// </summary>
		internal TdDateformKeyword(DateformValues kind, ref EmitMetadata md): base((Keyword)kind, ref md) { }

		internal TdDateformKeyword(string text, DateformValues kind, ref AtomMetadata md): base(text, (Keyword)kind, ref md) { }

		/// <summary>
		/// Converting a DateformValues member, for example by assigning it to a TdDateformKeyword
		/// variable, calls TdEmit.Instance.DateformKeyword with that member.
		/// </summary>
		public static implicit operator TdDateformKeyword(DateformValues kind) 
			=> TdEmit.Instance.DateformKeyword(kind);

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.DateformKeyword;
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => TdDateformKeyword.nodeIndex;
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723624454116L;

		/// <summary>
		/// Exported as ISerializerDelegate so that MEF composition can find it.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdDateformKeyword>
		{
			protected override TdDateformKeyword CreateObject(SerializerContext ctx) => new TdDateformKeyword();

			public override long Key => TdDateformKeyword.uniqueKey;
		}
	}
}
