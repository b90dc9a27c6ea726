/*
 * Models a COMMENT ON OPERATOR clause as an immutable node holding an operator keyword and an
 * operator name. The internal constructors check both members for null before storing them, while
 * the filler and location overloads store them without checks. Copy, Replace and the builder never
 * change a node: each makes a new one through OraEmit.Instance. The serializer writes and reads
 * the two members in a fixed order. The builder exposes only the name, so the keyword comes from
 * the origin node when there is one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public class OraCommentOnOperatorClause : OraCommentOnBaseClause
	{
		/// <summary>
		/// Stored at slot 0. The builder has no setter for it, so rebuilding from an origin always
		/// keeps the origin's keyword.
		/// </summary>
		public readonly OraKeyword Operator;
		public readonly SqlName OperatorName;
		[ExcludeFromCodeCoverage]
		internal OraCommentOnOperatorClause(OraKeyword @operator, SqlName operatorName)
			: this(MemberValidation(@operator, operatorName) ? @operator : default!, operatorName, 0) { }
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(OraKeyword @operator, SqlName operatorName) {
			string? paramName = (object)@operator == null ? "Operator" : (object)operatorName == null ? "OperatorName" : default;
			if (paramName != null) throw new ArgumentNullException(paramName, "OraCommentOnOperatorClause must not contain null members.");
			return true;
		}
		[ExcludeFromCodeCoverage]
		protected OraCommentOnOperatorClause(OraKeyword @operator, SqlName operatorName, int __filler)
			: base(0)
		{
			this.Operator = @operator;
			this.OperatorName = operatorName;
		}
		
		[ExcludeFromCodeCoverage]
		internal OraCommentOnOperatorClause(OraKeyword @operator, SqlName operatorName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@operator, operatorName) ? @operator : default!, operatorName) {}
		[ExcludeFromCodeCoverage]
		protected OraCommentOnOperatorClause(ref LocationInfo locationInfo, OraKeyword @operator, SqlName operatorName) : base(ref locationInfo, false)
		{
			this.Operator = @operator;
			this.OperatorName = operatorName;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraCommentOnOperatorClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		[ExcludeFromCodeCoverage]
		protected internal OraCommentOnOperatorClause(Sequence<PlainAtom> text) : base(text) { }
		[ExcludeFromCodeCoverage]
		protected internal OraCommentOnOperatorClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected OraCommentOnOperatorClause(PlainAtom node) : base(node) { }
		public const string NodeName = "CommentOnOperatorClause";
		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.CommentOnOperatorClause;
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index)
			{
				case 0: return slot.Fill(this.Operator);
				case 1: return slot.Fill(OperatorName);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;
		static Factory<OraCommentOnOperatorClause, Builder>? factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraCommentOnOperatorClause, Builder> Factory => factory ?? (factory = new Factory1399());
		[ExcludeFromCodeCoverage]
		public OraCommentOnOperatorClause Copy(SqlName? operatorName = default, ICopyTrackerTokenSource? trackerTokenSource = default) {
			var ret = OraEmit.Instance.CreateCommentOnOperatorClause(this.Operator, operatorName ?? this.OperatorName);
			base.TrackCopy(ret, trackerTokenSource);
			return ret;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Runs the replacer context over both members and returns a new node, leaving this one
			// unchanged.
			return OraEmit.Instance.CreateCommentOnOperatorClause(ctx.Apply(this.Operator), ctx.Apply(this.OperatorName));
		}
		
		[ExcludeFromCodeCoverage]
		private class Factory1399 : Factory<OraCommentOnOperatorClause, Builder> {
            protected override OraCommentOnOperatorClause CreateErrorNode(ref LocationInfo location) => new(ref location);
            protected override OraCommentOnOperatorClause CreateErrorNode(Sequence<PlainAtom> text) => new(text);
			public override Builder CreateBuilder(OraCommentOnOperatorClause node) => new(node);
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCommentOnOperatorClause>
		{
			public override long Key => uniqueKey;
			
			/// <summary>
			/// Writes Operator before OperatorName. CreateObject reads them back in that same
			/// order, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(OraCommentOnOperatorClause node, SerializerContext ctx) {
				ctx.Write(node.Operator);
				ctx.Write(node.OperatorName);
			}
			
			protected override OraCommentOnOperatorClause CreateObject(SerializerContext ctx) {
				// Goes through the filler constructor, so deserialized members are not
				// null-checked.
				return new OraCommentOnOperatorClause((OraKeyword)ctx.Read(),(SqlName)ctx.Read(), 0);
			}
		}
		const long uniqueKey = 637472734048721073L;
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraCommentOnOperatorClause>
		{
			public Builder(OraCommentOnOperatorClause? origin = default) : base(origin)
			{
				// Seeds the name slot from the origin, so building without changes reuses the
				// origin's name.
				if ((object)origin is not null) {
					operatorName.Value = origin.OperatorName;
				}
			}
			
			public override int TypeId => OraConstants.CommentOnOperatorClause;
			[AllowNull]
			public SqlName OperatorName {
				get => operatorName.Value;
				// AllowNull permits assigning null at compile time, but a null value still throws
				// ArgumentNullException at run time.
				set => operatorName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "OperatorName value can't be null."), this);
			}
			public TBuilder GetOperatorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref operatorName);
			public void SetOperatorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName => operatorName.SetBuilder(builder, this);
			public MemberProxy<SqlName> GetOperatorNameSlot() => CreateMemberProxy(this, static builder => ref builder.operatorName);
			Member<SqlName> operatorName;
			/// <summary>
			/// With an origin, this copies it using the builder's name and the origin's keyword.
			/// Without one, it creates a node from the name and the builder's Comments.
			/// </summary>
			protected override OraCommentOnOperatorClause BuildImpl() => Origin is not null ? Origin.Copy(operatorName.GetValue(), CopyTrackerToken) : BuildCore();
			OraCommentOnOperatorClause BuildCore() {
				try {
					return OraEmit.Instance.CommentOnOperatorClause(operatorName.GetValue(), Comments);
				} catch (ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
