/*
 * Represents a Spark SQL INSERT OVERWRITE body as an immutable syntax-tree node with eight
 * children. It extends the base insert body with an overwrite keyword, an optional TABLE keyword,
 * a partition clause, a BY expression and a replace-where clause. Internal constructors reject a
 * null overwrite keyword or insertion target, then delegate to protected constructors that only
 * assign fields; the error-node constructors leave the Spark members unset. GetSlot, Replace and
 * the Serializer all walk the children in one fixed order. Copy and the nested Builder produce
 * changed nodes through SparkEmit instead of mutating this one.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.Hv.Sql.Ast;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Spark.Sql.Ast
{
  [Category("DDL Content", true, false)]
  [GrammarElement("OVERWRITE", true, false)]
  public class SparkInsertIntoBody: SqlInsertIntoBody
  {
	/// <summary>
	/// The First and After attributes chain the members into grammar order: OverwriteInto, then
	/// Table, then the inherited InsertionTarget followed by PartitionClause, ByExpr and
	/// ReplaceWhereClause.
	/// </summary>
	[First]
	public readonly HvOverwriteIntoKeyword OverwriteInto;
    [After("OverwriteInto")]
	public readonly Option<SqlKeyword> Table;
	[After("InsertionTarget")]
	public readonly Option<HvPartitionClause> PartitionClause; // optional
	[After("PartitionClause")]
	public readonly Option<SqlByExpr> ByExpr;
	[After("ByExpr")]
	public readonly Option<SparkReplaceWhereClause> ReplaceWhereClause; // optional

		/// <summary>
		/// Declared with new, so it hides the inherited NodeName constant rather than overriding
		/// it.
		/// </summary>
		public new const string NodeName = "InsertIntoBody";

		/// <summary>
		/// MemberValidation runs inside the ternary so the null check happens before the chained
		/// constructor executes. It either throws or returns true, so the null branch is never
		/// taken. The trailing 0 selects the protected overload by its filler parameter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkInsertIntoBody(HvOverwriteIntoKeyword overwriteInto, Option<SqlKeyword> table, Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<HvPartitionClause> partitionClause, Option<SqlByExpr> byExpr, Option<SparkReplaceWhereClause> replaceWhereClause, Option<SqlInsertIntoValues> insertBody)
			: this(MemberValidation(overwriteInto, insertionTarget)?overwriteInto:null, table, into, insertionTarget, partitionClause, byExpr, replaceWhereClause, insertBody, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(HvOverwriteIntoKeyword overwriteInto, SqlInsertionTarget insertionTarget)
		{
			// OverwriteInto is checked first, so when both arguments are null the exception names
			// OverwriteInto.
			var paramName = overwriteInto == null ? nameof(OverwriteInto) :
							insertionTarget == null ? nameof(InsertionTarget) :
							null;

			if(paramName != null)
			{
				throw new ArgumentNullException(paramName, $"{nameof(SparkInsertIntoBody)} must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Performs no null check of its own; the Serializer's CreateObject calls it directly. The
		/// int parameter only gives it a signature distinct from the internal eight-argument
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkInsertIntoBody(HvOverwriteIntoKeyword overwriteInto, Option<SqlKeyword> table, Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<HvPartitionClause> partitionClause, Option<SqlByExpr> byExpr, Option<SparkReplaceWhereClause> replaceWhereClause, Option<SqlInsertIntoValues> insertBody, int __filler)
			: base(into, insertionTarget, insertBody, 0)
		{
			_ = InitToken;
			OverwriteInto = overwriteInto;
			Table = table;
			PartitionClause = partitionClause;
			ByExpr = byExpr;
			ReplaceWhereClause = replaceWhereClause;
		}
		
		/// <summary>
		/// Same validation pattern as the first internal constructor, but it passes the location
		/// through by ref to the location-aware protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkInsertIntoBody(HvOverwriteIntoKeyword overwriteInto, Option<SqlKeyword> table, Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<HvPartitionClause> partitionClause, Option<SqlByExpr> byExpr, Option<SparkReplaceWhereClause> replaceWhereClause, Option<SqlInsertIntoValues> insertBody, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(overwriteInto, insertionTarget)?overwriteInto:null, table, into, insertionTarget, partitionClause, byExpr, replaceWhereClause, insertBody)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkInsertIntoBody(ref LocationInfo locationInfo, HvOverwriteIntoKeyword overwriteInto, Option<SqlKeyword> table, Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<HvPartitionClause> partitionClause, Option<SqlByExpr> byExpr, Option<SparkReplaceWhereClause> replaceWhereClause, Option<SqlInsertIntoValues> insertBody)
			: base(ref locationInfo, into, insertionTarget, insertBody)
		{
			_ = InitToken;
			OverwriteInto = overwriteInto;
			Table = table;
			PartitionClause = partitionClause;
			ByExpr = byExpr;
			ReplaceWhereClause = replaceWhereClause;
		}

		/// <summary>
		/// Error-node path: only InitToken is touched, so OverwriteInto stays null and the optional
		/// members keep their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkInsertIntoBody(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Used by NodeFactory.CreateErrorNode to wrap unparsed text as an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkInsertIntoBody(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Always passes true for isError, so this location-only constructor yields an error node;
		/// NodeFactory.CreateErrorNode(ref location) relies on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkInsertIntoBody(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SparkInsertIntoBody(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SparkConstants.InsertIntoBody; } }

		/// <summary>
		/// Maps child indices 0–7 to members in grammar order; for example, index 4 yields
		/// PartitionClause. Required members go through slot.Fill, while optional ones fill through
		/// their Option wrapper. Any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.OverwriteInto);
				case 1: return this.Table.Fill(ref slot);
				case 2: return this.Into.Fill(ref slot);
				case 3: return slot.Fill(this.InsertionTarget);
				case 4: return this.PartitionClause.Fill(ref slot);
				case 5: return this.ByExpr.Fill(ref slot);
				case 6: return this.ReplaceWhereClause.Fill(ref slot);
				case 7: return this.InsertBody.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		/// <summary>
		/// Must equal the number of cases handled by GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 8; } }

		/// <summary>
		/// The factory is created on first access and cached in the static field below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SparkInsertIntoBody, Builder> Factory { get { return  factory ?? (factory = new NodeFactory()); } }
		private static NodeFactory factory;
		/// <summary>
		/// Assigned once in the static constructor from SparkLanguageServices.InitToken.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// Each null argument keeps this node's current value. For table and into, true inserts the
		/// TABLE or INTO keyword, false removes it, and null keeps it. The Option arguments are
		/// nullable, so passing an empty Option clears the member while null keeps it. For example,
		/// Copy(table: false) returns a node equal to this one but with Table empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkInsertIntoBody Copy(HvOverwriteIntoKeyword overwriteInto = null, bool? table = null, bool? into = null, SqlInsertionTarget insertionTarget = null, Option<HvPartitionClause>? partitionClause = null, Option<SqlByExpr>? byExpr = null, Option<SparkReplaceWhereClause>? replaceWhereClause = null, Option<SqlInsertIntoValues>? insertBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = SparkEmit.Instance.CreateInsertIntoBody(overwriteInto ?? OverwriteInto, table.HasValue ? (table.Value? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Table : Option.Empty) : Table, into.HasValue ? (into.Value? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Into : Option.Empty) : Into, insertionTarget ?? InsertionTarget, partitionClause.HasValue ? partitionClause.Value : PartitionClause, byExpr.HasValue ? byExpr.Value : ByExpr, replaceWhereClause.HasValue ? replaceWhereClause.Value : ReplaceWhereClause, insertBody.HasValue? insertBody.Value : InsertBody);
			// Records the new node as a copy of this one, using the supplied tracker token source.
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Rebuilds the node with the context applied to every child, in the same order as GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SparkEmit.Instance.CreateInsertIntoBody(ctx.Apply(OverwriteInto), ctx.Apply(Table), ctx.Apply(Into), ctx.Apply(InsertionTarget), ctx.Apply(PartitionClause), ctx.Apply(ByExpr), ctx.Apply(ReplaceWhereClause), ctx.Apply(InsertBody));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return SparkLanguageServices.Instance; } }

		static SparkInsertIntoBody() { InitToken = SparkLanguageServices.InitToken; }

		/// <summary>
		/// Supplies error nodes and builders to the generic Factory machinery behind the static
		/// Factory property.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkInsertIntoBody, Builder>
		{
			protected override SparkInsertIntoBody CreateErrorNode(ref LocationInfo location)
			{
				return new SparkInsertIntoBody(ref location);
			}

			protected override SparkInsertIntoBody CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkInsertIntoBody(text);
			}

			public override Builder CreateBuilder(SparkInsertIntoBody node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Returned as the serializer's Key so the serialization layer can associate stored data
		/// with this node type.
		/// </summary>
		private const long uniqueKey = 639276723765246903L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkInsertIntoBody>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order here must match the read order in CreateObject; reordering either
			/// side breaks round trips.
			/// </summary>
			protected override void WriteChildren(SparkInsertIntoBody node, SerializerContext ctx)
			{
					ctx.Write(node.OverwriteInto);
					node.Table.Serialize(ctx);
					node.Into.Serialize(ctx);
					ctx.Write(node.InsertionTarget);
					node.PartitionClause.Serialize(ctx);
					node.ByExpr.Serialize(ctx);
					node.ReplaceWhereClause.Serialize(ctx);
					node.InsertBody.Serialize(ctx);
			}

			protected override SparkInsertIntoBody CreateObject(SerializerContext ctx)
			{
				// Uses the non-validating protected constructor, so deserialized nodes skip
				// MemberValidation.
				return new SparkInsertIntoBody((HvOverwriteIntoKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlInsertionTarget)ctx.Read(), Option<HvPartitionClause>.Read(ctx), Option<SqlByExpr>.Read(ctx), Option<SparkReplaceWhereClause>.Read(ctx), Option<SqlInsertIntoValues>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<SparkInsertIntoBody>
		{
			private HvOverwriteIntoKeyword overwriteInto;
			private bool? table;
			private bool? into;
			private Member<SqlInsertionTarget> insertionTarget;
			private Member<HvPartitionClause> partitionClause;
			private Member<SqlByExpr> byExpr;
			private Member<SparkReplaceWhereClause> replaceWhereClause;
			private Member<SqlInsertIntoValues> insertBody;

			/// <summary>
			/// When built from an existing node, table and into are set to true only if that
			/// keyword is present and otherwise stay null, which Copy treats as "keep". Empty
			/// optional members are likewise left unset.
			/// </summary>
			public Builder(SparkInsertIntoBody origin = null): base(origin)
			{
				if(origin != null)
				{
					overwriteInto = origin.OverwriteInto;
					if (origin.Table.HasValue) { this.table = origin.Table.HasValue; }
					if (origin.Into.HasValue) { this.into = origin.Into.HasValue; }
					this.insertionTarget.Value = origin.InsertionTarget;
					if (origin.PartitionClause.HasValue) { partitionClause.Value = origin.PartitionClause.Value; }
					if (origin.ByExpr.HasValue) { byExpr.Value = origin.ByExpr.Value; }
					if (origin.ReplaceWhereClause.HasValue) { replaceWhereClause.Value = origin.ReplaceWhereClause.Value; }
					if (origin.InsertBody.HasValue) { insertBody.Value = origin.InsertBody.Value; }
				}
			}

			public override int TypeId { get { return SparkConstants.InsertIntoBody; } }

			public HvOverwriteIntoKeyword OverwriteInto
			{
				get { return this.overwriteInto; }
				set
				{
					// Null is accepted only when the builder has an Origin, because BuildImpl then
					// goes through Copy, which falls back to the origin's keyword on null.
					if (this.Origin == null && value == null)
					{
						throw new ArgumentNullException(nameof(value), "OverwriteInto value can't be null.");
					}
					this.overwriteInto = value;
					SetModified();
				}
			}

			/// <summary>
			/// True adds the keyword and false removes it; null keeps the origin's value when the
			/// builder has an Origin.
			/// </summary>
			public bool? Table
			{
				get { return this.table; }
				set
				{
					this.table = value;
					SetModified();
				}
			}

			public bool? Into
			{
				get { return this.into; }
				set
				{
					this.into = value;
					SetModified();
				}
			}

			public SqlInsertionTarget InsertionTarget
			{
				get { return insertionTarget.Value; }
				// Unlike OverwriteInto, null is rejected even when the builder has an Origin.
				set { insertionTarget.SetValue(value ?? throw new ArgumentNullException(nameof(value), "InsertionTarget value can't be null."), this); }
			}
			
			public TBuilder GetInsertionTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlInsertionTarget
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref insertionTarget);
			}
			public void SetInsertionTargetBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlInsertionTarget
			{
				insertionTarget.SetBuilder(builder, this);
			}
			public MemberProxy<SqlInsertionTarget> GetInsertionTargetSlot()
			{
				return CreateMemberProxy<Builder, SqlInsertionTarget>(this, (Builder builder) => ref builder.insertionTarget);
			}
				
			public HvPartitionClause PartitionClause
			{
				get { return partitionClause.Value; }
				set { partitionClause.SetValue(value, this); }
			}
			
			/// <summary>
			/// A nested builder obtained here or set through SetPartitionClauseBuilder takes
			/// precedence over the stored value when BuildImpl runs.
			/// </summary>
			public TBuilder GetPartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : HvPartitionClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref partitionClause);
			}			
			/// <summary>
			/// Convenience overload that uses HvPartitionClause's own Factory.
			/// </summary>
			public Miberia.Hv.Sql.Ast.HvPartitionClause.Builder GetPartitionClauseBuilder()
			{
				return GetPartitionClauseBuilder(Miberia.Hv.Sql.Ast.HvPartitionClause.Factory);
			}
			public void SetPartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : HvPartitionClause
			{
				partitionClause.SetBuilder(builder, this);
			}
			public MemberProxy<HvPartitionClause> GetPartitionClauseSlot()
			{
				return CreateMemberProxy<Builder, HvPartitionClause>(this, (Builder builder) => ref builder.partitionClause);
			}
				
			public SqlByExpr ByExpr
			{
				get { return byExpr.Value; }
				set { byExpr.SetValue(value, this); }
			}
			
			public TBuilder GetByExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlByExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref byExpr);
			}
			public void SetByExprBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlByExpr
			{
				byExpr.SetBuilder(builder, this);
			}
			public MemberProxy<SqlByExpr> GetByExprSlot()
			{
				return CreateMemberProxy<Builder, SqlByExpr>(this, (Builder builder) => ref builder.byExpr);
			}
				
			public SparkReplaceWhereClause ReplaceWhereClause
			{
				get { return replaceWhereClause.Value; }
				set { replaceWhereClause.SetValue(value, this); }
			}
			
			public TBuilder GetReplaceWhereClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SparkReplaceWhereClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref replaceWhereClause);
			}
			public void SetReplaceWhereClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SparkReplaceWhereClause
			{
				replaceWhereClause.SetBuilder(builder, this);
			}
			public MemberProxy<SparkReplaceWhereClause> GetReplaceWhereClauseSlot()
			{
				return CreateMemberProxy<Builder, SparkReplaceWhereClause>(this, (Builder builder) => ref builder.replaceWhereClause);
			}
				
			public SqlInsertIntoValues InsertBody
			{
				get { return insertBody.Value; }
				set { insertBody.SetValue(value, this); }
			}
			
			public TBuilder GetInsertBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlInsertIntoValues
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref insertBody);
			}
			public void SetInsertBodyBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlInsertIntoValues
			{
				insertBody.SetBuilder(builder, this);
			}
			public MemberProxy<SqlInsertIntoValues> GetInsertBodySlot()
			{
				return CreateMemberProxy<Builder, SqlInsertIntoValues>(this, (Builder builder) => ref builder.insertBody);
			}

			/// <summary>
			/// For every optional member, a nested builder's Build result is preferred over the
			/// stored value. With an Origin the node is produced through Origin.Copy, so unset
			/// fields keep the origin's members. Without an Origin, SparkEmit.InsertIntoBody is
			/// used, whose arguments put insertionTarget second, and the builder's Comments are
			/// passed along.
			/// </summary>
			protected override SparkInsertIntoBody BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(overwriteInto, table, into, insertionTarget.GetValue(), partitionClause.Builder?.Build() ?? partitionClause.Value, byExpr.Builder?.Build() ?? byExpr.Value, replaceWhereClause.Builder?.Build() ?? replaceWhereClause.Value, insertBody.Builder?.Build() ?? insertBody.Value, CopyTrackerToken);
				}
				// Only the origin-less path is wrapped, so an ArgumentNullException from a missing
				// required member is converted by GetMissingMemberException into the builder's
				// missing-member exception.
				try
				{
					return SparkEmit.Instance.InsertIntoBody(overwriteInto, insertionTarget.GetValue(), table, into, partitionClause.Builder?.Build() ?? partitionClause.Value, byExpr.Builder?.Build() ?? byExpr.Value, replaceWhereClause.Builder?.Build() ?? replaceWhereClause.Value, insertBody.Builder?.Build() ?? insertBody.Value, Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
