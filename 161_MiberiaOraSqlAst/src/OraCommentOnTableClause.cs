/*
 * Models a COMMENT ON TABLE clause as an immutable node holding a table keyword and the name of a
 * table or view. The internal constructors reject null members, while the filler and location
 * overloads store members directly. New nodes come only from OraEmit.Instance, through Copy,
 * Replace or the builder. The serializer fixes the member order on the wire, and the builder edits
 * only TableOrView, so the keyword is kept from an origin node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
	public class OraCommentOnTableClause : OraCommentOnBaseClause
	{
		/// <summary>
		/// Slot 0. The builder cannot set it, so Copy and a builder with an origin always carry
		/// this keyword forward.
		/// </summary>
		public readonly SqlKeyword Table;
		public readonly SqlName TableOrView;
		[ExcludeFromCodeCoverage]
		internal OraCommentOnTableClause(SqlKeyword table, SqlName tableOrView)
			: this(MemberValidation(table, tableOrView) ? table : default!, tableOrView, 0) { }
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword table, SqlName tableOrView) {
			string? paramName = (object)table == null ? "Table" : (object)tableOrView == null ? "TableOrView" : default;
			if (paramName != null) throw new ArgumentNullException(paramName, "OraCommentOnTableClause must not contain null members.");
			return true;
		}
		[ExcludeFromCodeCoverage]
		protected OraCommentOnTableClause(SqlKeyword table, SqlName tableOrView, int __filler)
			: base(0)
		{
			Table = table;
			TableOrView = tableOrView;
		}
		
		[ExcludeFromCodeCoverage]
		internal OraCommentOnTableClause(SqlKeyword table, SqlName tableOrView, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(table, tableOrView) ? table : default!, tableOrView) {}
		[ExcludeFromCodeCoverage]
		protected OraCommentOnTableClause(ref LocationInfo locationInfo, SqlKeyword table, SqlName tableOrView) : base(ref locationInfo, false)
		{
			Table = table;
			TableOrView = tableOrView;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraCommentOnTableClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		[ExcludeFromCodeCoverage]
		protected internal OraCommentOnTableClause(Sequence<PlainAtom> text) : base(text) { }
		[ExcludeFromCodeCoverage]
		protected internal OraCommentOnTableClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected OraCommentOnTableClause(PlainAtom node) : base(node) { }
		public const string NodeName = "CommentOnTableClause";
		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.CommentOnTableClause;
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index)
			{
				case 0: return slot.Fill(Table);
				case 1: return slot.Fill(TableOrView);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;
		static Factory<OraCommentOnTableClause, Builder>? factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraCommentOnTableClause, Builder> Factory => factory ?? (factory = new Factory1400());
		[ExcludeFromCodeCoverage]
		public OraCommentOnTableClause Copy(SqlName? tableOrView = default, ICopyTrackerTokenSource? trackerTokenSource = default) {
			var ret = OraEmit.Instance.CreateCommentOnTableClause(this.Table, tableOrView ?? this.TableOrView);
			base.TrackCopy(ret, trackerTokenSource);
			return ret;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Builds a new node from the replacer's result for each member. The current node is
			// not modified.
			return OraEmit.Instance.CreateCommentOnTableClause(ctx.Apply(this.Table), ctx.Apply(this.TableOrView));
		}
		
		[ExcludeFromCodeCoverage]
		private class Factory1400 : Factory<OraCommentOnTableClause, Builder> {
            protected override OraCommentOnTableClause CreateErrorNode(ref LocationInfo location) => new(ref location);
            protected override OraCommentOnTableClause CreateErrorNode(Sequence<PlainAtom> text) => new(text);
			public override Builder CreateBuilder(OraCommentOnTableClause node) => new(node);
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCommentOnTableClause>
		{
			public override long Key => uniqueKey;
			
			/// <summary>
			/// Table is written before TableOrView, and CreateObject must read them in that same
			/// order.
			/// </summary>
			protected override void WriteChildren(OraCommentOnTableClause node, SerializerContext ctx) {
				ctx.Write(node.Table);
				ctx.Write(node.TableOrView);
			}
			
			protected override OraCommentOnTableClause CreateObject(SerializerContext ctx) {
				// Deserialization goes through the filler constructor, so there is no null
				// validation here.
				return new OraCommentOnTableClause((SqlKeyword)ctx.Read(),(SqlName)ctx.Read(), 0);
			}
		}
		const long uniqueKey = 637472734048731081L;
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraCommentOnTableClause>
		{
			public Builder(OraCommentOnTableClause? origin = default) : base(origin)
			{
				// Copies the origin's name into the member, so an untouched builder rebuilds the
				// same name.
				if ((object)origin is not null) {
					tableOrView.Value = origin.TableOrView;
				}
			}
			
			public override int TypeId => OraConstants.CommentOnTableClause;
			[AllowNull]
			public SqlName TableOrView {
				get => tableOrView.Value;
				// The AllowNull attribute only relaxes nullable analysis, and assigning null still
				// throws ArgumentNullException.
				set => tableOrView.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableOrView value can't be null."), this);
			}
			public TBuilder GetTableOrViewBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref tableOrView);
			public void SetTableOrViewBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName => tableOrView.SetBuilder(builder, this);
			public MemberProxy<SqlName> GetTableOrViewSlot() => CreateMemberProxy(this, static builder => ref builder.tableOrView);
			Member<SqlName> tableOrView;
			/// <summary>
			/// With an origin, this copies it with the builder's current name and keeps the
			/// origin's keyword. Otherwise BuildCore creates a node from the name and Comments.
			/// </summary>
			protected override OraCommentOnTableClause BuildImpl() => Origin is not null ? Origin.Copy(tableOrView.GetValue(), CopyTrackerToken) : BuildCore();
			OraCommentOnTableClause BuildCore() {
				try {
					return OraEmit.Instance.CommentOnTableClause(tableOrView.GetValue(), Comments);
				} catch (ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
