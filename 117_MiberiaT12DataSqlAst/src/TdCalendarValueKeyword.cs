/*
 * Wraps a CalendarValues value as a TdKeyword atom. Instances are built through TdEmit.Instance or
 * through the MEF-exported serializer, which identifies this type by a fixed long key.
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
	public class TdCalendarValueKeyword : TdKeyword, IUnfixedAtom
	{
		private TdCalendarValueKeyword(): base() { }

		/// <summary>
		/// Takes CalendarValues and passes it on as a Keyword; the cast keeps the member's
		/// underlying number unchanged.
		/// </summary>
		internal TdCalendarValueKeyword(CalendarValues kind, ref EmitMetadata md): base((Keyword)kind, ref md) { }

		internal TdCalendarValueKeyword(string text, CalendarValues kind, ref AtomMetadata md): base(text, (Keyword)kind, ref md) { }

		public static implicit operator TdCalendarValueKeyword(CalendarValues kind) 
			=> TdEmit.Instance.CalendarValueKeyword(kind);

		[ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.CalendarValueKeyword;
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex => TdCalendarValueKeyword.nodeIndex;
		private static readonly Nil InitToken = TdLanguageServices.InitToken;
		static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723624453405L;

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<TdCalendarValueKeyword>
		{
			/// <summary>
			/// Returns a new instance from the private constructor, which passes no kind, text or
			/// metadata to the base.
			/// </summary>
			protected override TdCalendarValueKeyword CreateObject(SerializerContext ctx) => new TdCalendarValueKeyword();

			public override long Key => TdCalendarValueKeyword.uniqueKey;
		}
	}
}
