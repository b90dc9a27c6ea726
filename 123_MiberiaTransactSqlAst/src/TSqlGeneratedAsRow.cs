/*
 * Defines the T-SQL syntax-tree node for a GENERATED AS ROW column clause. The node holds AS, ROW
 * and a start/end keyword, which it hands to the base SqlGeneratedAsRow, plus its own optional
 * hidden keyword. The internal constructors check the three required members and then chain to
 * protected overloads, while error-node constructors leave the members unset. Children are exposed
 * by position in the order Aas, Row, Keyword, Hidden, and the serializer writes and reads them in
 * that same order. Copy, Replace and the nested Builder never change this node: each builds a new
 * one through TSqlEmit, because Hidden is readonly.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Language = Zenletia.Common.AST.LanguageServices;
using System.Diagnostics.CodeAnalysis;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.Ast
{
	[ExcludeFromCodeCoverage()]
	public class TSqlGeneratedAsRow : SqlGeneratedAsRow, ITSqlAst
	{
		#region Public Fields

		/// <summary>
		/// Optional trailing keyword, exposed as slot 3; it is Empty when the clause has no hidden
		/// keyword.
		/// </summary>
		public readonly Option<TSqlKeyword> Hidden;

		public const string NodeName = "GeneratedAsRow";

		#endregion

		/// <summary>
		/// Assigned once in the static constructor from TSqlLanguageServices.InitToken; every
		/// instance constructor reads it and discards the value.
		/// </summary>
		private static readonly Nil InitToken;

		#region Constructors and Initializers

		/// <summary>
		/// MemberValidation either throws or returns true, so aas passes through unchanged. It runs
		/// inside the initializer because no statement can come before a chained constructor call,
		/// and the trailing 0 selects the protected overload.
		/// </summary>
		internal TSqlGeneratedAsRow(SqlKeyword aas, SqlKeyword row, SqlStartEndKeyword keyword, Option<TSqlKeyword> hidden)
			: this(MemberValidation(aas, row, keyword) ? aas : default(SqlKeyword), row, keyword, hidden, 0)
		{
		}

		/// <summary>
		/// Checks aas, then row, then keyword, and reports only the first null it finds: if row and
		/// keyword are both null, ParamName is "Row". Hidden is an Option and is not checked.
		/// </summary>
		private static bool MemberValidation(SqlKeyword aas, SqlKeyword row, SqlStartEndKeyword keyword)
		{
			string nullMemberName =
				aas == null ? nameof(Aas) :
				row == null ? nameof(Row) :
				keyword == null ? nameof(Keyword) :
				default(string);
			if (nullMemberName != null)
			{
				throw new System.ArgumentNullException(nullMemberName, $"{nameof(TSqlGeneratedAsRow)} must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The __filler argument only makes this signature distinct from the validating one. The
		/// serializer's CreateObject calls it directly, so deserialized members are not
		/// null-checked.
		/// </summary>
		protected TSqlGeneratedAsRow(SqlKeyword aas, SqlKeyword row, SqlStartEndKeyword keyword, Option<TSqlKeyword> hidden, int __filler)
			: base(aas, row, keyword, 0)
		{
			_ = InitToken;
			Hidden = hidden;
		}

		internal TSqlGeneratedAsRow(SqlKeyword aas, SqlKeyword row, SqlStartEndKeyword keyword, Option<TSqlKeyword> hidden, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(aas, row, keyword) ? aas : default(SqlKeyword), row, keyword, hidden)
		{
		}

		protected TSqlGeneratedAsRow(ref LocationInfo locationInfo, SqlKeyword aas, SqlKeyword row, SqlStartEndKeyword keyword, Option<TSqlKeyword> hidden)
			: base(ref locationInfo, aas, row, keyword)
		{
			_ = InitToken;
			Hidden = hidden;
		}

		/// <summary>
		/// Builds an error node: the base receives no members, and Hidden keeps its default.
		/// </summary>
		protected TSqlGeneratedAsRow(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		// This public constructor is required for reflective construction.
		protected internal TSqlGeneratedAsRow(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Always marks the node as an error; NodeFactory uses it for error nodes that have a
		/// location.
		/// </summary>
		protected internal TSqlGeneratedAsRow(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			_ = InitToken;
		}

		protected TSqlGeneratedAsRow(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[SuppressMessage("Microsoft.Maintainability", "CA1502")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506")]
		[SuppressMessage("Microsoft.Naming", "CA1720")]
		static TSqlGeneratedAsRow()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}

		#endregion

		#region Abstract method overrides

		protected override int AstType => TSqlConstants.GeneratedAsRow;

		/// <summary>
		/// Valid indices are 0 to 3, matching SlotCount, and any other index throws
		/// ArgumentException. Hidden fills the slot through the Option itself because it may be
		/// empty.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Aas);
				case 1:
					return slot.Fill(Row);
				case 2:
					return slot.Fill(Keyword);
				case 3:
					return Hidden.Fill(ref slot);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount => 4;

		public override Language Services => TSqlLanguageServices.Instance;

		#endregion

		#region Factory

		private class NodeFactory : Factory<TSqlGeneratedAsRow, Builder>
		{
			protected override TSqlGeneratedAsRow CreateErrorNode(ref LocationInfo location) =>
				new TSqlGeneratedAsRow(ref location);

			protected override TSqlGeneratedAsRow CreateErrorNode(Sequence<PlainAtom> text) =>
				new TSqlGeneratedAsRow(text);

			public override Builder CreateBuilder(TSqlGeneratedAsRow node) => new Builder(node);
		};

		public static Factory<TSqlGeneratedAsRow, Builder> Factory => factory ?? (factory = new NodeFactory());

		private static NodeFactory factory;

		#endregion

		#region Copy System

		/// <summary>
		/// A null argument keeps the current value. For example, Copy(hidden: false) keeps Keyword
		/// and sets Hidden to Empty, while Copy(hidden: true) sets it to Keyword.Hidden. Aas and
		/// Row are always carried over unchanged.
		/// </summary>
		public TSqlGeneratedAsRow Copy(
			StartEndKeyword? keyword = null,
			bool? hidden = null,
			ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			// Apply changes to constructor parameters
			var result = TSqlEmit.Instance.CreateGeneratedAsRow(
				this.Aas,
				this.Row,
				(keyword.HasValue
					? SqlEmit.Instance.StartEndKeyword(keyword.Value)
					: this.Keyword),
				(hidden.HasValue
					? (hidden.Value
						? (Option<TSqlKeyword>)Miberia.Transact.Sql.Ast.Keyword.Hidden
						: Option<TSqlKeyword>.Empty)
					: this.Hidden));

			// Track copy
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		#endregion

		#region Replace

		/// <summary>
		/// Every child, including the optional Hidden, passes through ctx.Apply before the node is
		/// rebuilt.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Build return tree with parameter replacements
			return TSqlEmit.Instance.CreateGeneratedAsRow(
				ctx.Apply(this.Aas),
				ctx.Apply(this.Row),
				ctx.Apply(this.Keyword),
				ctx.Apply(this.Hidden));
		}

		#endregion

		#region Builder

		public class Builder : CompoundBuilder<TSqlGeneratedAsRow>
		{
			/// <summary>
			/// The keyword is taken from the origin's Kind. Hidden becomes true only when the
			/// origin has it and otherwise stays null, which Copy treats as keep-as-is.
			/// </summary>
			public Builder(TSqlGeneratedAsRow origin = default(TSqlGeneratedAsRow))
				: base(origin)
			{
				if (origin != null)
				{
					this.keyword = (StartEndKeyword)origin.Keyword.Kind;
					if (origin.Hidden.HasValue)
					{
						this.hidden = origin.Hidden.HasValue;
					}
				}
			}

			public override int TypeId => TSqlConstants.GeneratedAsRow;

			public StartEndKeyword Keyword
			{
				get
				{
					return keyword;
				}
				set
				{
					var origin = Origin;
					this.keyword = value;
					SetModified();
				}
			}

			private StartEndKeyword keyword;

			public bool? Hidden
			{
				get
				{
					return hidden;
				}
				set
				{
					this.hidden = value;
					SetModified();
				}
			}

			private bool? hidden;

			/// <summary>
			/// With an origin, the non-nullable keyword converts to a value that HasValue accepts,
			/// so Copy always applies it. Without an origin, any ArgumentNullException from
			/// TSqlEmit is turned into a missing-member exception.
			/// </summary>
			protected override TSqlGeneratedAsRow BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						keyword,
						hidden,
						CopyTrackerToken);
				}
				else
				{
					try
					{
						return TSqlEmit.Instance.GeneratedAsRow(
							keyword,
							hidden,
							Comments);
					}
					catch (System.ArgumentNullException nullException)
					{
						throw GetMissingMemberException(nullException);
					}
				}
			}
		}

		#endregion

		#region Serialization

		[ExcludeFromCodeCoverage()]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlGeneratedAsRow>
		{
			public override long Key => uniqueKey;
			private const long uniqueKey = 639276723842171798L;

			/// <summary>
			/// The write order must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren(TSqlGeneratedAsRow node, SerializerContext ctx)
			{
				ctx.Write(node.Aas);
				ctx.Write(node.Row);
				ctx.Write(node.Keyword);
				node.Hidden.Serialize(ctx);
			}

			/// <summary>
			/// Reads the children in the order WriteChildren wrote them and uses the filler
			/// overload, so no null validation runs here.
			/// </summary>
			protected override TSqlGeneratedAsRow CreateObject(SerializerContext ctx)
			{
				return new TSqlGeneratedAsRow(
					(SqlKeyword)(ctx.Read()),
					(SqlKeyword)(ctx.Read()),
					(SqlStartEndKeyword)(ctx.Read()),
					(Option<TSqlKeyword>.Read(ctx)),
					0);
			}
		}

		#endregion
	}
}
