/*
 * Provides the base operator atom and the table that maps an Operator number to its text.
 * VtOperator mirrors VtKeyword: a 16-bit kind set by SetKind, kind-only equality in SEquals, and
 * text from ToText for emitted nodes. OperatorExt holds exactly 30 strings, checked when the class
 * is first used.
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
	public class VtOperator : SqlAtom
	{
		static readonly Nil InitToken = VtLanguageServices.InitToken;
		UInt16 kind;
		protected VtOperator() : base() {}

		internal VtOperator(Operator kind, ref EmitMetadata md) : base(kind.ToText(), (int)kind, ref md) {}


		internal VtOperator(string text, Operator kind, ref AtomMetadata md) : base(text, (int)kind, ref md) {}


		public static explicit operator VtOperator(Operator keyword)
		{
			return VtEmit.Instance.Operator(keyword);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return VtConstants.Operator; }
		}
		static readonly int nodeIndex = Atom.GetNodeIndex();
		const Int64 uniqueKey = 639276723730855739;
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex {
			get {
				return nodeIndex;
			}
		}

		[ExcludeFromCodeCoverage]
		public Operator Kind {
			get { return (Operator) kind; }
		}

		[ExcludeFromCodeCoverage]
		protected override int IntKind {
			get { return kind; }
		}

		/// <summary>
		/// Values above 65535 wrap when narrowed in the default unchecked context; the text is
		/// fetched only when getText is true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override string SetKind(int value, bool getText)
		{
			kind = (UInt16)value;
			if (!getText)
			return null;
			return ((Operator)kind).ToText();
		}

		/// <summary>
		/// A VtLikeOperator and a VtRegexOperator with the same kind compare equal, since only the
		/// kind is checked after the cast to VtOperator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override bool SEquals(IAst other)
		{
			var atom = other as VtOperator;
			return atom!=null && atom.kind==kind;
		}

		
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer <VtOperator>
		{
			protected override VtOperator CreateObject( SerializerContext ctx )
			{
				return new VtOperator();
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

	public static class OperatorExt
	{
		static readonly string[] Values =
		new[]
		{
			"@",
			"|//",
			"^",
			"++", // modulus
			"??",
			"!!",
			"//",
			"<=>",
			"!"  // factorial
			,
			"#",
			"ILIKE",
			"LIKEB",
			"ILIKEB",
			"~~",
			"~#",
			"~~*",
			"~#*",
			"!~~",
			"!~#",
			"!~~*",
			"!~#*",
			"+?",
			"%", "|", "?", "?+",
			"::!",
			"|/",
			"*?", "*+"
		};
		static OperatorExt()
		{
			if (Values.Length!=30) throw new InvalidOperationException("Operator enumeration is out of sync.");
		}

		/// <summary>
		/// Indexes by the enum's number, so an Operator of 22 gives % and one at or past 30 throws
		/// IndexOutOfRangeException.
		/// </summary>
		public static string ToText(this Operator keyword)
		{
			return Values[(int)keyword];
		}


		/// <summary>
		/// Unlike ToText, rejects a null table entry with InvalidOperationException instead of
		/// returning it.
		/// </summary>
		public static string GetText(Operator kw)
		{
			var text = Values[(int)kw];
			if (text == null)
				throw new InvalidOperationException("Missing Operator");
			return text;
		}
	}
}
