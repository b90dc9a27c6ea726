/*
 * Represents a SQL window specification node: an optional existing window name, partition,
 * ordering and frame clause between two parenthesis tokens. The internal constructors check that
 * both parentheses are present, then chain to protected ones that only assign fields, while
 * separate constructors build error nodes from a location or raw text. GetSlot, the serializer and
 * Replace all walk the same six children in the same order, so any change to the member list must
 * be mirrored in each. The nested Builder edits the four optional clauses and rebuilds either by
 * copying an origin node or by emitting a new one.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public class SqlWindowSpecification : SqlExpr
	{
		protected internal override Miberia.AnsiSql.AST.Precedence Precedence => Miberia.AnsiSql.AST.Precedence.Unary;
		/// <summary>
		/// Opening parenthesis token; the checking constructors reject null here, and Copy always
		/// reuses it unchanged.
		/// </summary>
		public readonly SqlPunctuator Lpar;
		/// <summary>
		/// Each of the four Option members may be empty; GetSlot and the serializer handle them
		/// through Option's own Fill and Serialize rather than the direct token calls used for the
		/// parentheses.
		/// </summary>
		public readonly Option<SqlName> ExistingWindowName;
		public readonly Option<ISqlWindowPartitioning> PartitionClause;
		public readonly Option<ISqlWindowOrdering> OrderByClause;
		public readonly Option<SqlWindowFrameClause> FrameClause;
		public readonly SqlPunctuator Rpar;

		/// <summary>
		/// Runs MemberValidation inside the constructor initializer, which allows only expressions,
		/// so the null check happens before any field is set. The ternary's null branch is never
		/// taken because the check either returns true or throws; the trailing 0 selects the
		/// assigning overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlWindowSpecification([NotNull] SqlPunctuator lpar,Option<SqlName> existingWindowName,Option<ISqlWindowPartitioning> partitionClause,Option<ISqlWindowOrdering> orderByClause,Option<SqlWindowFrameClause> frameClause,[NotNull] SqlPunctuator rpar)
		: this(MemberValidation(lpar, rpar) ? lpar : null,existingWindowName,partitionClause,orderByClause,frameClause,rpar, 0)
		{
		}
		/// <summary>
		/// Checks Lpar before Rpar, so when both are null the exception names only Lpar, passed as
		/// the parameter name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlPunctuator lpar,SqlPunctuator rpar)
		{
			string missingMember = null;
			if (lpar == (SqlPunctuator)null)
			{
				missingMember = nameof(Lpar);
			}
				else if (rpar == (SqlPunctuator)null)
			{
				missingMember = nameof(Rpar);
			}
			if (missingMember != null)
			{
				throw new System.ArgumentNullException(missingMember, "SqlWindowSpecification must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Assigns fields without checks. The __filler argument serves only to give this overload a
		/// signature distinct from the validating one, which takes the same other parameters. The
		/// serializer calls this one, so no null check runs on deserialised nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlWindowSpecification(SqlPunctuator lpar,Option<SqlName> existingWindowName,Option<ISqlWindowPartitioning> partitionClause,Option<ISqlWindowOrdering> orderByClause,Option<SqlWindowFrameClause> frameClause,SqlPunctuator rpar, int __filler)
			: base(0)
		{
			Lpar = lpar;
			ExistingWindowName = existingWindowName;
			PartitionClause = partitionClause;
			OrderByClause = orderByClause;
			FrameClause = frameClause;
			Rpar = rpar;
		}
		/// <summary>
		/// Same validation as the first constructor, for callers that also pass a source location,
		/// which is handed on by reference.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlWindowSpecification([NotNull] SqlPunctuator lpar,Option<SqlName> existingWindowName,Option<ISqlWindowPartitioning> partitionClause,Option<ISqlWindowOrdering> orderByClause,Option<SqlWindowFrameClause> frameClause,[NotNull] SqlPunctuator rpar,ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(lpar, rpar) ? lpar : null, existingWindowName, partitionClause, orderByClause, frameClause, rpar)
		{
		}

		/// <summary>
		/// Assigning counterpart that takes a location; it passes isError false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlWindowSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlPunctuator lpar, Option<SqlName> existingWindowName, Option<ISqlWindowPartitioning> partitionClause, Option<ISqlWindowOrdering> orderByClause, Option<SqlWindowFrameClause> frameClause, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			Lpar = lpar;
			ExistingWindowName = existingWindowName;
			PartitionClause = partitionClause;
			OrderByClause = orderByClause;
			FrameClause = frameClause;
			Rpar = rpar;
		}
		/// <summary>
		/// This and the three constructors below assign no children, so Lpar, Rpar and the Options
		/// stay at their defaults. The factory uses the location and text forms to make error
		/// nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlWindowSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SqlWindowSpecification(Zenletia.Common.AST.Sequence<PlainAtom> text)
			: base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SqlWindowSpecification(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SqlWindowSpecification(PlainAtom node)
			: base(node)
		{
		}
		/// <summary>
		/// Same id as Builder.TypeId, both read from SqlConstants.WindowSpecification.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.WindowSpecification;
		/// <summary>
		/// Exposes children by position: 0 and 5 are the parentheses, and 1 to 4 the optional
		/// clauses in declaration order. Any index outside 0..5 throws, which matches SlotCount of
		/// 6.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill((Atom)Lpar);
				case 1:
					return ExistingWindowName.Fill(ref slot);
				case 2:
					return PartitionClause.Fill(ref slot);
				case 3:
					return OrderByClause.Fill(ref slot);
				case 4:
					return FrameClause.Fill(ref slot);
				case 5:
					return slot.Fill((Atom)Rpar);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		static NodeFactory factory_;
		private const long uniqueKey = 639276723486607522L;

		public const string NodeName = "WindowSpecification";

		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SqlWindowSpecification, Builder> Factory => factory_ ?? (factory_ = new NodeFactory());

		/// <summary>
		/// Implementation of AST.Factory for creating nodes and builders
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Zenletia.Common.AST.Factory<SqlWindowSpecification, Builder>
		{
			/// <summary>
			/// Error nodes made from a location come from the constructor that passes isError true.
			/// </summary>
			protected override SqlWindowSpecification CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new SqlWindowSpecification(ref location);
			}
			protected override SqlWindowSpecification CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
			{
				return new SqlWindowSpecification(text);
			}
			/// <summary>
			/// The builder starts from the given node, so parts left untouched carry over.
			/// </summary>
			public override Builder CreateBuilder(SqlWindowSpecification node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// Serializer of nodes of type <see cref="SqlWindowSpecification"/>
		/// </summary>
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlWindowSpecification>
		{
			/// <summary>
			/// Key reports uniqueKey; the Export attribute on the class lets MEF composition find
			/// this serializer as an ISerializerDelegate.
			/// </summary>
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes Lpar, then the four Options in declaration order, then Rpar. CreateObject
			/// reads them back in exactly this order, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(SqlWindowSpecification node, SerializerContext ctx)
			{
				ctx.Write(node.Lpar);
				node.ExistingWindowName.Serialize(ctx);
				node.PartitionClause.Serialize(ctx);
				node.OrderByClause.Serialize(ctx);
				node.FrameClause.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			/// <summary>
			/// Rebuilds through the assigning overload (the trailing 0), so no null check runs
			/// here.
			/// </summary>
			protected override SqlWindowSpecification CreateObject(SerializerContext ctx)
			{
				return new SqlWindowSpecification(
					(SqlPunctuator)ctx.Read(),
					Zenletia.Common.AST.Option<SqlName>.Read(ctx),
					Zenletia.Common.AST.Option<ISqlWindowPartitioning>.Read(ctx),
					Zenletia.Common.AST.Option<ISqlWindowOrdering>.Read(ctx),
					Zenletia.Common.AST.Option<SqlWindowFrameClause>.Read(ctx),
					(SqlPunctuator)ctx.Read(), 0
				);
			}
		}
		/// <summary>
		/// Builder for SqlWindowSpecification
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlWindowSpecification>
		{
			/// <summary>
			/// Copies only the clauses the origin actually has. The builder holds no Lpar or Rpar;
			/// with an origin, BuildImpl gets them back through Origin.Copy.
			/// </summary>
			public Builder(SqlWindowSpecification origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.ExistingWindowName.HasValue)
					{
						existingWindowName.Value = origin.ExistingWindowName.Value;
					}
					if (origin.PartitionClause.HasValue)
					{
						partitionClause.Value = origin.PartitionClause.Value;
					}
					if (origin.OrderByClause.HasValue)
					{
						orderByClause.Value = origin.OrderByClause.Value;
					}
					if (origin.FrameClause.HasValue)
					{
						frameClause.Value = origin.FrameClause.Value;
					}
				}
			}
			public override int TypeId => SqlConstants.WindowSpecification;
			/// <summary>
			/// The getter reads the stored Value directly, while BuildImpl prefers a nested
			/// builder's output when one is set.
			/// </summary>
			public SqlName ExistingWindowName
			{
				get => existingWindowName.Value;
				set => existingWindowName.SetValue(value, this);
			}
			/// <summary>
			/// Makes a nested builder for the window name with the given factory. The member is
			/// passed by reference, so GetBuilder works on this builder's own storage.
			/// </summary>
			public TBuilder GetExistingWindowNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref existingWindowName);
			}
			/// <summary>
			/// BuildImpl then prefers this builder's Build output over any stored value.
			/// </summary>
			public void SetExistingWindowNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				existingWindowName.SetBuilder(builder, this);
			}

			/// <summary>
			/// The delegate returns a ref to the builder's field, so the proxy works on the field
			/// itself.
			/// </summary>
			public MemberProxy<SqlName> GetExistingWindowNameSlot()
		    {
		        return CreateMemberProxy(this, delegate (Builder builder) { return ref builder.existingWindowName; });
		    }

			/// <summary>
			/// Partition, ordering and frame clause below follow the same value, nested-builder and
			/// slot pattern as the window name.
			/// </summary>
			public ISqlWindowPartitioning PartitionClause
			{
				get => partitionClause.Value;
				set => partitionClause.SetValue(value, this);
			}
			public TBuilder GetPartitionClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : class, ISqlWindowPartitioning
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref partitionClause);
			}
			public void SetPartitionClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : class, ISqlWindowPartitioning
			{
				partitionClause.SetBuilder(builder, this);
			}

			public MemberProxy<ISqlWindowPartitioning> GetPartitionClauseSlot()
		    {
		        return CreateMemberProxy(this, delegate (Builder builder) { return ref builder.partitionClause; });
		    }

			public ISqlWindowOrdering OrderByClause
			{
				get => orderByClause.Value;
				set => orderByClause.SetValue(value, this);
			}
			public TBuilder GetOrderByClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : class, ISqlWindowOrdering
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref orderByClause);
			}
			public void SetOrderByClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : class, ISqlWindowOrdering
			{
				orderByClause.SetBuilder(builder, this);
			}

			public MemberProxy<ISqlWindowOrdering> GetOrderByClauseSlot()
		    {
		        return CreateMemberProxy(this, delegate (Builder builder) { return ref builder.orderByClause; });
		    }

			public SqlWindowFrameClause FrameClause
			{
				get => frameClause.Value;
				set => frameClause.SetValue(value, this);
			}
			public TBuilder GetFrameClauseBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlWindowFrameClause
				where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref frameClause);
			}
			/// <summary>
			/// Shortcut that supplies SqlWindowFrameClause.Factory, giving a typed
			/// SqlWindowFrameClause.Builder without naming type arguments.
			/// </summary>
			public SqlWindowFrameClause.Builder GetFrameClauseBuilder()
			{
				return GetFrameClauseBuilder<Miberia.AnsiSql.AST.SqlWindowFrameClause, Miberia.AnsiSql.AST.SqlWindowFrameClause.Builder>(Miberia.AnsiSql.AST.SqlWindowFrameClause.Factory);
			}
			public void SetFrameClauseBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlWindowFrameClause
			{
				frameClause.SetBuilder(builder, this);
			}

			public MemberProxy<SqlWindowFrameClause> GetFrameClauseSlot()
		    {
		        return CreateMemberProxy(this, delegate (Builder builder) { return ref builder.frameClause; });
		    }

			/// <summary>
			/// For each clause, a nested builder's Build result wins. The stored value is used when
			/// there is no builder or it returns null; for example, a frame set through
			/// SetFrameClauseBuilder overrides FrameClause.
			/// </summary>
			protected override SqlWindowSpecification BuildImpl()
			{
				// With an origin, Copy keeps the origin's parentheses and tracks the result as a
				// copy through CopyTrackerToken.
				if (Origin != null)
				{
					return Origin.Copy(existingWindowName: Option.New<SqlName>(existingWindowName.Builder?.Build() ?? existingWindowName.Value), partitionClause: Option.New<ISqlWindowPartitioning>(partitionClause.Builder?.Build() ?? partitionClause.Value), orderByClause: Option.New<ISqlWindowOrdering>(orderByClause.Builder?.Build() ?? orderByClause.Value), frameClause: Option.New<SqlWindowFrameClause>(frameClause.Builder?.Build() ?? frameClause.Value), trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					// Without an origin, emits a new node from the four clauses and the builder's
					// Comments. GetMissingMemberException converts any ArgumentNullException from
					// the emitter.
					try
					{
						return SqlEmit.Instance.WindowSpecification(existingWindowName.Builder?.Build() ?? existingWindowName.Value, partitionClause.Builder?.Build() ?? partitionClause.Value, orderByClause.Builder?.Build() ?? orderByClause.Value, frameClause.Builder?.Build() ?? frameClause.Value, Comments);
					}
					catch (System.ArgumentNullException ae)
					{
						throw GetMissingMemberException(ae);
					}
				}
			}

			/// <summary>
			/// Each Member keeps a stored Value and possibly a nested Builder for one optional
			/// clause.
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<SqlName> existingWindowName;
			private Zenletia.Common.AST.BaseBuilder.Member<ISqlWindowPartitioning> partitionClause;
			private Zenletia.Common.AST.BaseBuilder.Member<ISqlWindowOrdering> orderByClause;
			private Zenletia.Common.AST.BaseBuilder.Member<SqlWindowFrameClause> frameClause;
		}

		#region Copy Support
		/// Copies the node with modifications.
		/// <param name="trackerTokenSource">An optional token source to associate with the copy result.
			/// When that token is canceled, the copy result no longer guarantees to track its origin.</param>
		[ExcludeFromCodeCoverage]
		public SqlWindowSpecification Copy(System.Nullable<Zenletia.Common.AST.Option<SqlName>> existingWindowName = default, System.Nullable<Zenletia.Common.AST.Option<ISqlWindowPartitioning>> partitionClause = default, System.Nullable<Zenletia.Common.AST.Option<ISqlWindowOrdering>> orderByClause = default, System.Nullable<Zenletia.Common.AST.Option<SqlWindowFrameClause>> frameClause = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument (the default) keeps this node's clause, while any supplied Option,
			// even an empty one, replaces it. For example, Copy(orderByClause: x) changes only the
			// ordering; Lpar and Rpar are always reused.
			var newNode = SqlEmit.Instance.CreateWindowSpecification(Lpar, existingWindowName != null ? existingWindowName.Value : ExistingWindowName, partitionClause != null ? partitionClause.Value : PartitionClause, orderByClause != null ? orderByClause.Value : OrderByClause, frameClause != null ? frameClause.Value : FrameClause, Rpar);
			// Registers the new node as a copy of this one, tied to trackerTokenSource when one is
			// given.
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Applies the replacer context to all six children in slot order, parentheses included,
		/// and builds a fresh node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateWindowSpecification(
				ctx.Apply(Lpar),
				ctx.Apply(ExistingWindowName),
				ctx.Apply(PartitionClause),
				ctx.Apply(OrderByClause),
				ctx.Apply(FrameClause),
				ctx.Apply(Rpar));
		}
		#endregion
	}
}
