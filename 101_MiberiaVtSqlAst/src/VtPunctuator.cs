/*
 * Provides the punctuator atom and its text table, following the same pattern as VtKeyword and
 * VtOperator: a 16-bit kind set through SetKind, kind-only equality, a Punctuator-to-text lookup
 * and an MEF-exported serializer. The text table is empty, and the static constructor requires it
 * to stay at zero entries.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Vt.Sql.Ast
{
	public class VtPunctuator : SqlAtom
	{
		static readonly Nil InitToken = VtLanguageServices.InitToken;
		UInt16 kind;
		protected VtPunctuator() : base() {}

		internal VtPunctuator(Punctuator kind, ref EmitMetadata md) : base(kind.ToText(), (int)kind, ref md) {}


		internal VtPunctuator(string text, Punctuator kind, ref AtomMetadata md) : base(text, (int)kind, ref md) {}


		public static explicit operator VtPunctuator(Punctuator keyword)
		{
			return VtEmit.Instance.Punctuator(keyword);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return VtConstants.Punctuator; }
		}
		static readonly int nodeIndex = Atom.GetNodeIndex();
		const Int64 uniqueKey = 639276723730855907;
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex {
			get {
				return nodeIndex;
			}
		}

		[ExcludeFromCodeCoverage]
		public Punctuator Kind {
			get { return (Punctuator) kind; }
		}

		[ExcludeFromCodeCoverage]
		protected override int IntKind {
			get { return kind; }
		}

		/// <summary>
		/// Narrows the value to 16 bits and returns null without touching the text table when
		/// getText is false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override string SetKind(int value, bool getText)
		{
			kind = (UInt16)value;
			if (!getText)
			return null;
			return ((Punctuator)kind).ToText();
		}

		/// <summary>
		/// Only another VtPunctuator can match, and only on kind; a VtOperator with the same number
		/// is not equal.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override bool SEquals(IAst other)
		{
			var atom = other as VtPunctuator;
			return atom!=null && atom.kind==kind;
		}

		
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		private class Serializer : Atom.Serializer <VtPunctuator>
		{
			protected override VtPunctuator CreateObject( SerializerContext ctx )
			{
				return new VtPunctuator();
			}

			/// <summary>
			/// Unique key associated to this serializer.
			/// </summary>
			public override long Key {
				get {
					return uniqueKey;
				}
			}


		}


	}

	public static class PunctuatorExt
	{
		static readonly string[] Values =
		new string[]
		{
		};
		/// <summary>
		/// Any entry added to Values must be matched by changing the expected count here, or first
		/// use of PunctuatorExt fails with a TypeInitializationException.
		/// </summary>
		static PunctuatorExt()
		{
			if (Values.Length!=0) throw new InvalidOperationException("Punctuator enumeration is out of sync.");
		}

		public static string ToText(this Punctuator keyword)
		{
			return Values[(int)keyword];
		}


		public static string GetText(Punctuator kw)
		{
			var text = Values[(int)kw];
			if (text == null)
				throw new InvalidOperationException("Missing Operator");
			return text;
		}
	}
}
