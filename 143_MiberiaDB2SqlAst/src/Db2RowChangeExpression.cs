/*
 * Db2RowChangeExpression is an immutable syntax-tree expression with five child nodes: a ROW
 * keyword, the CHANGE keyword, a timestamp-token keyword, a FOR keyword and a table designator
 * name. The child order is fixed, and GetSlot, serialization, Replace and the Db2Emit factory
 * calls all follow it. Public-facing constructors reject null members before the base constructor
 * runs. The serializer uses an unchecked overload. Copy, Replace and the Builder produce new nodes
 * rather than changing existing ones. Only Keyword and TableDesignator can be changed through Copy
 * or the Builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using static Miberia.DB2.Sql.Ast.Db2Constants;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2RowChangeExpression : SqlExpr, IDb2Ast
	{
		/// <summary>
		/// Each constructor reads this field, which makes sure Db2LanguageServices.InitToken is
		/// initialised before any node is created.
		/// </summary>
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Serializer returns this value as its Key to identify the node type.
		/// </summary>
		private const long uniqueKey = 639276723740563018L;

		#region Constructors
		/// <summary>
		/// Validation runs in the this(...) argument list, so a null member throws before any base
		/// constructor runs. The 0 routes to the unchecked overload.
		/// </summary>
		internal Db2RowChangeExpression(SqlKeyword row, Db2Keyword cHANGE, Db2TimestampTokenKeyword keyword, SqlKeyword @for, SqlName tableDesignator)
			: this(MemberValidation(row, cHANGE, keyword, @for, tableDesignator) ? row : null, cHANGE, keyword, @for, tableDesignator, 0)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword row, Db2Keyword cHANGE, Db2TimestampTokenKeyword keyword, SqlKeyword @for, SqlName tableDesignator)
		{
			// Members are checked in declaration order, and only the first null is reported. For
			// example, with cHANGE and tableDesignator both null, the exception names "CHANGE".
			string argName = row == null ? "Row" : cHANGE == null ? "CHANGE" : keyword == null ? "Keyword" : @for == null ? "For" : tableDesignator == null ? "TableDesignator" : null;
			if (argName != null) throw new ArgumentNullException(argName, "Db2RowChangeExpression must not contain null members.");
			return true;
		}

		/// <summary>
		/// This overload does not check for nulls. CreateObject depends on this by passing 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2RowChangeExpression(SqlKeyword row, Db2Keyword cHANGE, Db2TimestampTokenKeyword keyword, SqlKeyword @for, SqlName tableDesignator, int __filler)
			: base(0)
		 {
			_ = InitToken;

			Row = row;
			CHANGE = cHANGE;
			Keyword = keyword;
			For = @for;
			TableDesignator = tableDesignator;
		}

		/// <summary>
		/// This is the same check as above, but it keeps a source location and reaches the base
		/// with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2RowChangeExpression(SqlKeyword row, Db2Keyword cHANGE, Db2TimestampTokenKeyword keyword, SqlKeyword @for, SqlName tableDesignator, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(row, cHANGE, keyword, @for, tableDesignator) ? row : null, cHANGE, keyword, @for, tableDesignator)
		{ }

		[ExcludeFromCodeCoverage]
		protected Db2RowChangeExpression(ref LocationInfo locationInfo, SqlKeyword row, Db2Keyword cHANGE, Db2TimestampTokenKeyword keyword, SqlKeyword @for, SqlName tableDesignator)
			: base(ref locationInfo, false)
		{
			_ = InitToken;

			Row = row;
			CHANGE = cHANGE;
			Keyword = keyword;
			For = @for;
			TableDesignator = tableDesignator;
		}

		[ExcludeFromCodeCoverage]
		protected Db2RowChangeExpression(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ _ = InitToken; }

		#endregion

		[ExcludeFromCodeCoverage]
		protected internal Db2RowChangeExpression(Sequence<PlainAtom> text) : base(text)
			{ _ = InitToken; }

		/// <summary>
		/// This error-node constructor passes true for isError. NodeFactory.CreateErrorNode(ref
		/// LocationInfo) uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2RowChangeExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
			{ _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected Db2RowChangeExpression(PlainAtom node) : base(node)
			{ _ = InitToken; }

		public const string NodeName = "RowChangeExpression";

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return RowChangeExpression; } }

		/// <summary>
		/// Indices 0 to 4 map to Row, CHANGE, Keyword, For and TableDesignator, which agrees with
		/// SlotCount 5. Other indices throw ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) 
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Row);

				case 1:
					return slot.Fill(CHANGE);

				case 2:
					return slot.Fill(Keyword);

				case 3:
					return slot.Fill(For);

				case 4:
					return slot.Fill(TableDesignator);

				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		public readonly SqlKeyword Row;
		public readonly Db2Keyword CHANGE;
		public readonly Db2TimestampTokenKeyword Keyword;
		public readonly SqlKeyword For;
		public readonly SqlName TableDesignator;

		/// <summary>
		/// The factory is created lazily on first use and cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2RowChangeExpression, Builder> Factory
		{ get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2RowChangeExpression, Builder>
		{
			protected override Db2RowChangeExpression CreateErrorNode(ref LocationInfo location) { return new Db2RowChangeExpression(ref location); }

			protected override Db2RowChangeExpression CreateErrorNode(Sequence<PlainAtom> text) { return new Db2RowChangeExpression(text); }

			public override Builder CreateBuilder(Db2RowChangeExpression node) { return new Builder(node); }
		}

		/// <summary>
		/// A null argument keeps the existing member. For example, Copy(tableDesignator: t) keeps
		/// Keyword and replaces only the designator. Row, CHANGE and For are always reused.
		/// TrackCopy records the link to this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2RowChangeExpression Copy(Db2TimestampTokenKeyword keyword = null, SqlName tableDesignator = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = Db2Emit.Instance.CreateRowChangeExpression(Row, CHANGE, keyword ?? Keyword, For, tableDesignator ?? TableDesignator);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child passes through ctx.Apply, and a fresh node is emitted from the results.
			return Db2Emit.Instance.CreateRowChangeExpression(ctx.Apply(Row), ctx.Apply(CHANGE), ctx.Apply(Keyword), ctx.Apply(For), ctx.Apply(TableDesignator));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

		protected override Precedence Precedence { get { return (Precedence)11; } }

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<Db2RowChangeExpression>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(Db2RowChangeExpression node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject, or the children come
				// back in the wrong members.
				ctx.Write(node.Row);
				ctx.Write(node.CHANGE);
				ctx.Write(node.Keyword);
				ctx.Write(node.For);
				ctx.Write(node.TableDesignator);
			}

			protected override Db2RowChangeExpression CreateObject(SerializerContext ctx)
			{
				// The casts follow WriteChildren's order. The 0 filler bypasses the null check on
				// deserialized values.
				return new Db2RowChangeExpression((SqlKeyword) ctx.Read(), (Db2Keyword) ctx.Read(), (Db2TimestampTokenKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlName) ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2RowChangeExpression>
		{
			/// <summary>
			/// The keyword is stored directly, without the Member wrapper, so it cannot be given a
			/// nested builder.
			/// </summary>
			private Db2TimestampTokenKeyword keyword;
			private Member<SqlName> tableDesignator;

			public Builder(Db2RowChangeExpression origin = null) 
				: base(origin)
			{
				// Without an origin, both members start unset and must be assigned before
				// building.
				if (origin == null) return;
				keyword = origin.Keyword;
				tableDesignator.Value = origin.TableDesignator;
			}

			public override int TypeId { get { return Db2Constants.RowChangeExpression; } }

			public Db2TimestampTokenKeyword Keyword
			{
				get { return keyword; }
				set
				{
					// Null is accepted only when an origin exists. A null keyword then flows into
					// Copy, which keeps the origin's Keyword.
					if (Origin == null && value == null)
						throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
					keyword = value;
					SetModified();
				}
			}

			public SqlName TableDesignator
			{
				get { return tableDesignator.Value; }
				// Unlike Keyword, this setter rejects null even when an origin exists.
				set { tableDesignator.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableDesignator value can't be null."), this); }
			}

			public TBuilder GetTableDesignatorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref tableDesignator);
			}

			public void SetTableDesignatorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { tableDesignator.SetBuilder(builder, this); }

			/// <summary>
			/// The proxy reads and writes the tableDesignator field by reference, so changes go
			/// straight into this builder.
			/// </summary>
			public MemberProxy<SqlName> GetTableDesignatorSlot() { return CreateMemberProxy(this, obj => ref obj.tableDesignator); }

			protected override Db2RowChangeExpression BuildImpl()
			{
				// With an origin, Copy keeps Row, CHANGE and For, and takes the current keyword
				// and designator. Otherwise the emitter builds the node from those two and
				// Comments. An ArgumentNullException from that call becomes the builder's
				// missing-member exception.
				if (Origin != null) return Origin.Copy(keyword, tableDesignator.GetValue(), CopyTrackerToken);
				try { return Db2Emit.Instance.RowChangeExpression(keyword, tableDesignator.GetValue(), Comments); }
				catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}
	}
}
