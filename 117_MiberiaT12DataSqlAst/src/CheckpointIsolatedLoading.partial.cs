/*
 * Defines a syntax-tree node made of a checkpoint keyword followed by the isolated-loading members
 * it inherits (optional Concurrent, Isolated, Loading, For, Query_Band and a literal
 * QueryBandValue), together with its factory, serializer and builder. The public constructors
 * validate members before chaining to protected ones that store them. Copy, Replace and the
 * Builder all create new nodes through TdEmit rather than changing one in place. GetSlot, Replace
 * and the Serializer all walk the seven members in the same order, Checkpoint first, so any member
 * change must be made in all three.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// Implementation of the CheckpointIsolatedLoading node.
	/// </summary>
	public class TdCheckpointIsolatedLoading : TdBaseIsolatedLoading
	{
		/// <summary>
		/// Marked as the first part of the compound; it is the only member this class adds to the
		/// base isolated-loading members.
		/// </summary>
		[Compound.First]
		public readonly TdKeyword Checkpoint;

		/// <summary>
		/// Factory to be used to create TdCheckpointIsolatedLoading nodes.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Returned by Serializer.Key to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723623740640L;

		/// <summary>
		/// Runs MemberValidation inside the constructor initializer, so a null member throws before
		/// any base constructor runs; the check always returns true, so checkpoint itself is what
		/// gets passed on.
		/// </summary>
		internal TdCheckpointIsolatedLoading(TdKeyword checkpoint, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, Miberia.AnsiSql.AST.SqlKeyword @for, TdKeyword query_Band, Miberia.AnsiSql.AST.SqlLiteralExpr queryBandValue)
			: this(MemberValidation(checkpoint, isolated, loading, @for, query_Band, queryBandValue) ? checkpoint : null, concurrent, isolated, loading, @for, query_Band, queryBandValue, 0)
		{
		}

		/// <summary>
		/// Concurrent is not checked because it is an Option and may be empty.
		/// </summary>
		private static bool MemberValidation(TdKeyword checkpoint, TdKeyword isolated, TdKeyword loading, Miberia.AnsiSql.AST.SqlKeyword @for, TdKeyword query_Band, Miberia.AnsiSql.AST.SqlLiteralExpr queryBandValue)
		{
			// Members are tested in declaration order, so only the first null is reported; for
			// example, if Isolated and Loading are both null, the exception names "Isolated".
			string missing = checkpoint is null ? "Checkpoint"
				: isolated is null ? "Isolated"
				: loading is null ? "Loading"
				: @for is null ? "For"
				: query_Band is null ? "Query_Band"
				: queryBandValue is null ? "QueryBandValue"
				: null;
			if (missing != null)
			{
				throw new System.ArgumentNullException(missing, "TdCheckpointIsolatedLoading must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused filler argument keeps this signature apart from the internal validating
		/// constructor; the Serializer calls this one, so deserialized nodes skip MemberValidation.
		/// </summary>
		protected TdCheckpointIsolatedLoading(TdKeyword checkpoint, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, Miberia.AnsiSql.AST.SqlKeyword @for, TdKeyword query_Band, Miberia.AnsiSql.AST.SqlLiteralExpr queryBandValue, int filler)
			: base(concurrent, isolated, loading, @for, query_Band, queryBandValue, 0)
		{
			this.Checkpoint = checkpoint;
		}

		internal TdCheckpointIsolatedLoading(TdKeyword checkpoint, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, Miberia.AnsiSql.AST.SqlKeyword @for, TdKeyword query_Band, Miberia.AnsiSql.AST.SqlLiteralExpr queryBandValue, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(checkpoint, isolated, loading, @for, query_Band, queryBandValue) ? checkpoint : null, concurrent, isolated, loading, @for, query_Band, queryBandValue)
		{
		}

		protected TdCheckpointIsolatedLoading(ref Zenletia.Common.AST.LocationInfo locationInfo, TdKeyword checkpoint, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading, Miberia.AnsiSql.AST.SqlKeyword @for, TdKeyword query_Band, Miberia.AnsiSql.AST.SqlLiteralExpr queryBandValue)
			: base(ref locationInfo, concurrent, isolated, loading, @for, query_Band, queryBandValue)
		{
			this.Checkpoint = checkpoint;
		}

		/// <summary>
		/// Builds an error node with no members set, for the factory and for subclasses.
		/// </summary>
		protected TdCheckpointIsolatedLoading(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		protected internal TdCheckpointIsolatedLoading(Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}

		protected internal TdCheckpointIsolatedLoading(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		protected TdCheckpointIsolatedLoading(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// The factory used to create instances of the TdCheckpointIsolatedLoading node.
		/// </summary>
		public static Factory<TdCheckpointIsolatedLoading, TdCheckpointIsolatedLoading.Builder> Factory => factory ??= new NodeFactory();

		/// <summary>
		/// Lets a copy requested through the base type still produce this subclass, with Checkpoint
		/// carried over.
		/// </summary>
		protected override TdBaseIsolatedLoading CopyBaseIsolatedLoading(bool? concurrent, Miberia.AnsiSql.AST.SqlLiteralExpr queryBandValue, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) => Copy(concurrent, queryBandValue, trackerTokenSource);

		/// <summary>
		/// Creates a copy of the TdCheckpointIsolatedLoading with the specified arguments as its members.
		/// </summary>
		/// <param name="concurrent">The copy's Concurrent. If null, uses values from this instance.</param>
		/// <param name="queryBandValue">The copy's QueryBandValue. If null, uses values from this instance.</param>
		/// <param name="trackerTokenSource">Optional tracker for copy tracking and reporting.</param>
		/// <returns>The copy.</returns>
		public TdCheckpointIsolatedLoading Copy(bool? concurrent = null, Miberia.AnsiSql.AST.SqlLiteralExpr queryBandValue = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null concurrent keeps the current keyword, true inserts Keyword.Concurrent and
			// false makes it empty; a null queryBandValue keeps the current value, and all other
			// members are always reused.
			var result = TdEmit.Instance.CreateCheckpointIsolatedLoading(
				this.Checkpoint,
				concurrent == null ? this.Concurrent : concurrent.Value ? Keyword.Concurrent : Option.Empty,
				this.Isolated,
				this.Loading,
				this.For,
				this.Query_Band,
				queryBandValue ?? this.QueryBandValue
			);
			// Reports the new node to the optional tracker before it is returned.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Passes every member, including the optional Concurrent, through the replacer context and
		/// rebuilds the node from the results.
		/// </summary>
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => TdEmit.Instance.CreateCheckpointIsolatedLoading(
			ctx.Apply<TdKeyword>(this.Checkpoint),
			ctx.Apply<TdKeyword>(this.Concurrent),
			ctx.Apply<TdKeyword>(this.Isolated),
			ctx.Apply<TdKeyword>(this.Loading),
			ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.For),
			ctx.Apply<TdKeyword>(this.Query_Band),
			ctx.Apply<Miberia.AnsiSql.AST.SqlLiteralExpr>(this.QueryBandValue)
		);

		protected override int AstType => TdConstants.CheckpointIsolatedLoading;
		/// <summary>
		/// Must equal the number of cases in GetSlot.
		/// </summary>
		protected override int SlotCount => 7;

		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indexes 0 to 6 follow the serializer's write order; an index outside that range
			// throws.
			switch (index)
			{
				case 0: return slot.Fill(this.Checkpoint);
				// Concurrent is an Option, so it fills the slot itself, which copes with an empty
				// value.
				case 1: return this.Concurrent.Fill(ref slot);
				case 2: return slot.Fill(this.Isolated);
				case 3: return slot.Fill(this.Loading);
				case 4: return slot.Fill(this.For);
				case 5: return slot.Fill(this.Query_Band);
				case 6: return slot.Fill(this.QueryBandValue);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// The node's unique identifier.
		/// </summary>
		public const string NodeName = "CheckpointIsolatedLoading";

		/// <summary>
		/// Factory that can create TdCheckpointIsolatedLoading nodes.
		/// </summary>
		private class NodeFactory : Zenletia.Common.AST.Factory<TdCheckpointIsolatedLoading, TdCheckpointIsolatedLoading.Builder>
		{
			/// <summary>
			/// Both error-node paths create members-free nodes, either from a location or from raw
			/// text.
			/// </summary>
			protected override TdCheckpointIsolatedLoading CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new TdCheckpointIsolatedLoading(ref location);
			protected override TdCheckpointIsolatedLoading CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text) => new TdCheckpointIsolatedLoading(text);
			public override TdCheckpointIsolatedLoading.Builder CreateBuilder(TdCheckpointIsolatedLoading node) => new TdCheckpointIsolatedLoading.Builder(node);
		}

		/// <summary>
		/// Serializer of TdCheckpointIsolatedLoading nodes.
		/// </summary>
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdCheckpointIsolatedLoading>
		{
			public override long Key => TdCheckpointIsolatedLoading.uniqueKey;
			protected override void WriteChildren(TdCheckpointIsolatedLoading node, SerializerContext ctx)
			{
				// The write order here must match the read order in CreateObject.
				ctx.Write(node.Checkpoint);
				node.Concurrent.Serialize(ctx);
				ctx.Write(node.Isolated);
				ctx.Write(node.Loading);
				ctx.Write(node.For);
				ctx.Write(node.Query_Band);
				ctx.Write(node.QueryBandValue);
			}

			/// <summary>
			/// Reads the members back in write order and uses the non-validating constructor.
			/// </summary>
			protected override TdCheckpointIsolatedLoading CreateObject(SerializerContext ctx)
			{
				return new TdCheckpointIsolatedLoading(
					(TdKeyword)ctx.Read(),
					Option<TdKeyword>.Read(ctx),
					(TdKeyword)ctx.Read(),
					(TdKeyword)ctx.Read(),
					(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
					(TdKeyword)ctx.Read(),
					(Miberia.AnsiSql.AST.SqlLiteralExpr)ctx.Read(),
					0
				);
			}
		}

		/// <summary>
		/// Builder used to build immutable TdCheckpointIsolatedLoading nodes.
		/// </summary>
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TdCheckpointIsolatedLoading>
		{
			/// <summary>
			/// Null means "keep the origin's Concurrent" when building from an origin; true or
			/// false forces it present or absent.
			/// </summary>
			private bool? concurrent = null;
			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlLiteralExpr> queryBandValue;

			/// <summary>
			/// Builder for TdCheckpointIsolatedLoading nodes.
			/// </summary>
			/// <param name="origin">Node to be used as base for this builder. Optional.</param>
			public Builder(TdCheckpointIsolatedLoading origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// An origin with Concurrent present sets true; an absent one leaves null,
					// which Copy treats as unchanged.
					if (origin.Concurrent.HasValue)
					{
						this.concurrent = origin.Concurrent.HasValue;
					}
					this.queryBandValue.Value = origin.QueryBandValue;
				}
			}

			public override int TypeId =>  TdConstants.CheckpointIsolatedLoading;

			/// <summary>
			/// Gets or sets this builder's Concurrent.
			/// </summary>
			public bool? Concurrent
			{
				get
				{
					return this.concurrent;
				}
				set
				{
					this.concurrent = value;
					// Marks the builder as changed.
					SetModified();
				}
			}

			/// <summary>
			/// Gets or sets this builder's QueryBandValue.
			/// </summary>
			public Miberia.AnsiSql.AST.SqlLiteralExpr QueryBandValue
			{
				get
				{
					return this.queryBandValue.Value;
				}
				set
				{
					// Null is refused, because BuildImpl always needs a QueryBandValue.
					value = value ?? throw new System.ArgumentNullException(nameof(value), "QueryBandValue value can't be null.");
					this.queryBandValue.SetValue(value, this);
				}
			}

			public TBuilder GetQueryBandValueBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlLiteralExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// Returns a nested builder for QueryBandValue, so the value can be edited through
				// a child builder and resolved when this builder is built.
				return GetBuilder(factory, ref this.queryBandValue);
			}

			public void SetQueryBandValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlLiteralExpr => this.queryBandValue.SetBuilder(builder, this);
			/// <summary>
			/// Exposes the QueryBandValue storage by reference, so callers can read or replace it
			/// without going through the property.
			/// </summary>
			public MemberProxy<Miberia.AnsiSql.AST.SqlLiteralExpr> GetQueryBandValueSlot() => CreateMemberProxy(this, x => ref x.queryBandValue);
			protected override TdCheckpointIsolatedLoading BuildImpl()
			{
				// With an origin, Copy reuses Checkpoint and the other keywords, and only
				// Concurrent and QueryBandValue can differ.
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.concurrent, this.queryBandValue.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin, the node is emitted from the builder's values and
					// comments; an ArgumentNullException here means a required member was never
					// set, and it is turned into a missing-member exception.
					return TdEmit.Instance.CheckpointIsolatedLoading(this.queryBandValue.GetValue(), this.concurrent, this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					// NOTE: This part of the catch is used for every builder in Builder.Build cases where a required member is null and cannot compile.
					throw base.GetMissingMemberException(e);
				}
			}
		}
	}
}
