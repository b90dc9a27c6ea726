/*
 * Defines the ORDER BY node: an ORDER keyword, a BY keyword and a comma-separated sequence of
 * ordering values, exposed as three numbered slots. It implements several role interfaces,
 * reporting a SelectOrderBy relation kind and returning the column sequence as its ordering
 * criteria. Validating constructors reject null children, error constructors build placeholders,
 * and Copy and Replace rebuild through the shared emitter. A nested serializer writes and reads
 * the three children in a fixed order. A nested builder edits only the column sequence, either
 * directly or through a lazily created sequence builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST {
	[Category("Query", true, false)]
	[GrammarElement("ORDER BY")]
	public class SqlOrderBy : SqlSelectBodyClause, ISqlPostArgument, IScriptLineageRelation, ISqlWindowOrdering, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, ISqlRowLocatorExcludeScope {
		#region Members

		public RelationKind RelationKind => RelationKind.SelectOrderBy;

		public readonly SqlKeyword Order;

		public readonly SqlKeyword By;

		/// <summary>
		/// The ordering items with their separating commas, held in slot 2.
		/// </summary>
		public readonly Sequence<SqlOrderByValue, SqlComma> Columns;

		/// <summary>
		/// Returns the same sequence instance as Columns, not a copy.
		/// </summary>
		public Sequence<SqlOrderByValue, SqlComma> GetOrderingCriteria() => Columns;

		public const string NodeName = "OrderBy";
		#endregion // Members

		#region Constructors and Factory

		private static SqlOrderBy.NodeFactory factory;

		private const long uniqueKey = 639276723486187010L;

		/// <summary>
		/// Validation runs first inside the chained call and either throws or returns true, so
		/// order passes through unchanged to the filler overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlOrderBy(SqlKeyword order, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns) : 
				this(MemberValidation(order, by, columns) ? order : null, by, columns, 0) {
		}

		/// <summary>
		/// The first null wins, checked in the order Order, By, Columns. For example, with both By
		/// and Columns null, the exception names By.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword order, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns) {
			string paramName =
				(order == null) ? "Order" :
				(by == null) ? "By" :
				(columns == null) ? "Columns" : null;
			if (paramName != null) throw new ArgumentNullException(paramName, "SqlOrderBy must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int parameter only separates this signature from the validating one. The children
		/// are stored without checks.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlOrderBy(SqlKeyword order, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns, int __filler) : base(0) {
			this.Order = order;
			this.By = by;
			this.Columns = columns;
		}

		/// <summary>
		/// Same validate-then-chain pattern, plus the source location, with the error flag passed
		/// as false.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlOrderBy(SqlKeyword order, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns, ref LocationInfo locationInfo) :
				this(ref locationInfo, MemberValidation(order, by, columns) ? order : null, by, columns) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlOrderBy(ref LocationInfo locationInfo, SqlKeyword order, SqlKeyword by, Sequence<SqlOrderByValue, SqlComma> columns) : 
				base(ref locationInfo, false) {
			this.Order = order;
			this.By = by;
			this.Columns = columns;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlOrderBy(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		/// <summary>
		/// Builds a node from raw text. NodeFactory uses it for error nodes, and all three children
		/// stay null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlOrderBy(Sequence<PlainAtom> text) : base(text) {
		}

		/// <summary>
		/// The location-only form always marks the node as an error, with no children set.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlOrderBy(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlOrderBy(PlainAtom node) : base(node) {
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return SqlConstants.OrderBy;
			}
		}

		/// <summary>
		/// Slots 0 and 1 hold the keywords. Slot 2 delegates to the sequence, which fills the slot
		/// itself rather than going through slot.Fill. SlotCount, 3, must match these cases.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
			case 0: return slot.Fill(this.Order);
			case 1: return slot.Fill(this.By);
			case 2: return this.Columns.Fill(ref slot);
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 3;
			}
		}

		/// <summary>
		/// The factory is created on first access, then the cached instance is returned.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<SqlOrderBy, SqlOrderBy.Builder> Factory {
			get {
				if (factory == null) factory = new NodeFactory();
				return factory;
			}
		}
		#endregion

		#region Copy method

		/// <summary>
		/// A null columns argument keeps the existing sequence, and both keywords are always
		/// reused.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SqlOrderBy Copy(Sequence<SqlOrderByValue, SqlComma> columns = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var node = SqlEmit.Instance.CreateOrderBy(
				this.Order, this.By, columns ?? this.Columns);
			this.TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Each child, including the column sequence, goes through the replacer in slot order
		/// before a new node is emitted.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return SqlEmit.Instance.CreateOrderBy(
				ctx.Apply<SqlKeyword>(this.Order),
				ctx.Apply<SqlKeyword>(this.By),
				ctx.Apply<SqlOrderByValue, SqlComma>(this.Columns));
		}
		#endregion

		#region NodeFactory

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlOrderBy, SqlOrderBy.Builder> {
			protected override SqlOrderBy CreateErrorNode(ref LocationInfo location) {
				return new SqlOrderBy(ref location);
			}

			protected override SqlOrderBy CreateErrorNode(Sequence<PlainAtom> text) {
				return new SqlOrderBy(text);
			}

			public override SqlOrderBy.Builder CreateBuilder(SqlOrderBy node) {
				return new SqlOrderBy.Builder(node);
			}
		}
		#endregion

		#region Serializer

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlOrderBy> {
			public override long Key {
				get {
					return SqlOrderBy.uniqueKey;
				}
			}

			/// <summary>
			/// The keywords go through ctx.Write while the sequence serializes itself. CreateObject
			/// must read in this same order.
			/// </summary>
			protected override void WriteChildren(SqlOrderBy node, SerializerContext ctx) {
				ctx.Write(node.Order);
				ctx.Write(node.By);
				node.Columns.Serialize(ctx);
			}

			/// <summary>
			/// Left-to-right argument evaluation fixes the read order: two keywords, then
			/// Sequence.Read for the columns. The filler constructor means no null validation runs
			/// here.
			/// </summary>
			protected override SqlOrderBy CreateObject(SerializerContext ctx) {
				return new SqlOrderBy(
					(SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<SqlOrderByValue, SqlComma>.Read(ctx), 0);
			}
		}
		#endregion

		#region Builder

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlOrderBy> {
			/// <summary>
			/// Holds a sequence that is either copied from origin or assigned through the Columns
			/// setter.
			/// </summary>
			private Sequence<SqlOrderByValue, SqlComma> columns;

			/// <summary>
			/// A lazily created editor over the columns; when present, its output takes precedence
			/// at build time.
			/// </summary>
			private SequenceBuilder<SqlOrderByValue, SqlComma> columnsBuilder;

			public Builder(SqlOrderBy origin = null) : base(origin) {
				if (origin != null) {
					this.columns = origin.Columns;
				}
			}

			public override int TypeId {
				get {
					return SqlConstants.OrderBy;
				}
			}

			/// <summary>
			/// The builder is seeded from the columns current at first access. Later reads return
			/// that same builder until Columns is set again.
			/// </summary>
			public SequenceBuilder<SqlOrderByValue, SqlComma> ColumnsBuilder {
				get {
					if (this.columnsBuilder == null) {
						this.columnsBuilder = this.CreateSequenceBuilder<SqlOrderByValue, SqlComma>(this.columns);
					}
					return this.columnsBuilder;
				}
			}

			public Sequence<SqlOrderByValue, SqlComma> Columns {
				get { return this.columns; }
				// Marks the builder modified and discards any sequence builder, so BuildImpl uses
				// the new value instead of earlier edits.
				set {
					this.columns = value;
					this.SetModified();
					this.columnsBuilder = null;
				}
			}

			/// <summary>
			/// The sequence builder's output is preferred over the stored sequence. With an origin,
			/// Copy keeps its keywords and, if the result is null, its columns. Otherwise the
			/// emitter builds from the columns and comments, and any ArgumentNullException it
			/// throws is rethrown as the builder's missing-member exception.
			/// </summary>
			protected override SqlOrderBy BuildImpl() {
				if (this.Origin != null) {
					return this.Origin.Copy(
						this.columnsBuilder?.Build() ?? this.columns, this.CopyTrackerToken);
				} else {
					try {
						return SqlEmit.Instance.OrderBy(
							this.columnsBuilder?.Build() ?? this.columns, this.Comments);
					} catch (ArgumentNullException e) {
						throw GetMissingMemberException(e);
					}
				}
			}
		}
		#endregion
	}
}
