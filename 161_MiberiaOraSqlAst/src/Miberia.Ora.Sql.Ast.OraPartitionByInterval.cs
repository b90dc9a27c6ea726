/*
 * Models a partition-by-interval clause as a syntax-tree node with four required children (a
 * keyword, an opening punctuator, an expression, a closing punctuator) and an optional
 * `OraStoreIn`. The internal constructors check the required children for null and then chain to
 * protected constructors that only assign fields, which the serializer also uses. Error-node
 * constructors leave every child unset. `GetSlot`, `WriteChildren` and `CreateObject` all use the
 * same child order. `Copy`, `Replace` and the nested `Builder` rebuild nodes through
 * `OraEmit.Instance`, and the builder can change only `Expr` and `Store`.
 */
namespace Miberia.Ora.Sql.Ast
{
	public class OraPartitionByInterval : OraCompound
	{
		public readonly Miberia.AnsiSql.AST.SqlKeyword Interval;
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
		public readonly Miberia.AnsiSql.AST.SqlExpr Expr;
		public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
		/// <summary>
		/// Optional child. An empty option is handled by the `Option` type's own `Fill` and
		/// `Serialize` methods, so it is never checked for null.
		/// </summary>
		public readonly Zenletia.Common.AST.Option<OraStoreIn> Store;
		public const string NodeName = "PartitionByInterval";

		/// <summary>
		/// Runs `MemberValidation` inside the chained call, so it fails before the base constructor
		/// runs. The ternary always yields `interval` because validation either returns true or
		/// throws. The trailing 0 selects the unchecked copy constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraPartitionByInterval(Miberia.AnsiSql.AST.SqlKeyword interval, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr expr, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<OraStoreIn> store) : this(MemberValidation(interval, lpar, expr, rpar) ? interval : null, lpar, expr, rpar, store, 0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword interval, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr expr, Miberia.AnsiSql.AST.SqlPunctuator rpar)
		{
			// Reports only the first null member, in the order `Interval`, `Lpar`, `Expr`, `Rpar`.
			// If both `lpar` and `rpar` are null, the exception names `Lpar`. `Store` is not
			// checked.
			var argumentName = interval == null ? "Interval" : lpar == null ? "Lpar" : expr == null ? "Expr" : rpar == null ? "Rpar" : null;
			if (argumentName != null) throw new System.ArgumentNullException(argumentName, "OraPartitionByInterval must not contain null members.");
			return true;
		}

		/// <summary>
		/// Constructor for copying nodes.
		/// The __filler argument is needed to avoid ambiguity with the checked copy constructor
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPartitionByInterval(Miberia.AnsiSql.AST.SqlKeyword interval, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr expr, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<OraStoreIn> store, int __filler) : base(0)
		{
			// Assigns the children without any null check. The serializer's `CreateObject` also
			// reaches this constructor, so deserialized nodes skip `MemberValidation`.
			this.Interval = interval;
			this.Lpar = lpar;
			this.Expr = expr;
			this.Rpar = rpar;
			this.Store = store;
		}

		/// <summary>
		/// Same validation as the location-free internal constructor, but it also passes the source
		/// location on by reference.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraPartitionByInterval(Miberia.AnsiSql.AST.SqlKeyword interval, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr expr, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<OraStoreIn> store, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(interval, lpar, expr, rpar) ? interval : null, lpar, expr, rpar, store)
		{
		}

		/// <summary>
		/// Unchecked counterpart that keeps location information; it passes false as the error flag
		/// to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPartitionByInterval(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword interval, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr expr, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<OraStoreIn> store) : base(ref locationInfo, false)
		{
			this.Interval = interval;
			this.Lpar = lpar;
			this.Expr = expr;
			this.Rpar = rpar;
			this.Store = store;
		}

		/// <summary>
		/// Lets derived types choose the error flag. No children are assigned here, so all child
		/// fields stay at their defaults.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPartitionByInterval(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Builds an error node from raw text; `NodeFactory.CreateErrorNode(text)` uses it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraPartitionByInterval(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node that carries only a location, with the error flag fixed to true;
		/// `NodeFactory.CreateErrorNode(ref location)` uses it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraPartitionByInterval(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraPartitionByInterval(Zenletia.Common.AST.PlainAtom node) : base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.PartitionByInterval; }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			// Indices 0 to 4 follow the field order and the serializer's write order, and
			// `SlotCount` must stay 5 to match. Index 4 defers to the option, so an empty `Store`
			// fills nothing of its own. Any other index throws.
			switch (index)
			{
				case 0:
					return slot.Fill(this.Interval);
				case 1:
					return slot.Fill(this.Lpar);
				case 2:
					return slot.Fill(this.Expr);
				case 3:
					return slot.Fill(this.Rpar);
				case 4:
					return this.Store.Fill(ref slot);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 5; }
		}

		/// <summary>
		/// Created on the first read of `Factory` and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's `Key` to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723778843151L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Zenletia.Common.AST.Factory<OraPartitionByInterval, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraPartitionByInterval, Builder>
		{
			protected override OraPartitionByInterval CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new OraPartitionByInterval(ref location);
			}

			protected override OraPartitionByInterval CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new OraPartitionByInterval(text);
			}

			public override Builder CreateBuilder(OraPartitionByInterval node)
			{
				return new OraPartitionByInterval.Builder(node);
			}
		}

		/// <summary>
		/// Exported as an `ISerializerDelegate`, so composition can find it without an explicit
		/// registration.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraPartitionByInterval>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraPartitionByInterval node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// This order must match the reads in `CreateObject`: four children, then the
				// option's own serialized form.
				ctx.Write(node.Interval);
				ctx.Write(node.Lpar);
				ctx.Write(node.Expr);
				ctx.Write(node.Rpar);
				node.Store.Serialize(ctx);
			}

			protected override OraPartitionByInterval CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The casts rely on the read order matching the write order. A mismatch fails with
				// an invalid cast.
				return new OraPartitionByInterval((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), Zenletia.Common.AST.Option<OraStoreIn>.Read(ctx), 0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new OraPartitionByInterval Copy(Miberia.AnsiSql.AST.SqlExpr expr = null, System.Nullable<Zenletia.Common.AST.Option<OraStoreIn>> store = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null `expr` keeps the current expression. `store` is a nullable `Option`, so null
			// means keep the current `Store`, while a present but empty option clears it.
			// `Interval`, `Lpar` and `Rpar` are always reused from this node.
			OraPartitionByInterval res = OraEmit.Instance.CreatePartitionByInterval(this.Interval, this.Lpar, expr ?? this.Expr, this.Rpar, store != null ? store.Value : this.Store);
			// Records `res` as a copy of this node, using the caller's token source when one is
			// given.
			this.TrackCopy(res, trackerTokenSource);
			return res;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Applies the replacer context to every child, including the optional `Store`, then
			// emits a fresh node.
			return OraEmit.Instance.CreatePartitionByInterval(ctx.Apply(this.Interval), ctx.Apply(this.Lpar), ctx.Apply(this.Expr), ctx.Apply(this.Rpar), ctx.Apply(this.Store));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraPartitionByInterval>
		{
			/// <summary>
			/// Seeds the editable members from `origin`. `store` is set only when the origin's
			/// option has a value, so a builder from a node without `Store` starts empty.
			/// </summary>
			public Builder(OraPartitionByInterval origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.expr.Value = origin.Expr;
					if (origin.Store.HasValue)
					{
						this.store.Value = origin.Store.Value;
					}
				}
			}

			public override int TypeId
			{
				get { return OraConstants.PartitionByInterval; }
			}

			private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> expr;
			public Miberia.AnsiSql.AST.SqlExpr Expr
			{
				get { return this.expr.Value; }
				// `Expr` is required, so null is rejected here, whereas the `Store` setter accepts
				// null.
				set { this.expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this); }
			}

			public TBuilder GetExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return this.GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.expr);
			}

			public void SetExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
			{
				this.expr.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetExprSlot()
			{
				// The static lambda returns a reference to the `expr` field, so the proxy reads
				// and writes the builder's member in place without capturing state.
				return CreateMemberProxy(this, static builder => ref builder.expr);
			}

			private Zenletia.Common.AST.BaseBuilder.Member<OraStoreIn> store;
			public OraStoreIn Store
			{
				get { return this.store.Value; }
				set { this.store.SetValue(value, this); }
			}

			public TBuilder GetStoreBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : OraStoreIn where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return this.GetBuilder<OraStoreIn, TNode, TBuilder>(factory, ref this.store);
			}

			public OraStoreIn.Builder GetStoreBuilder()
			{
				return this.GetStoreBuilder<OraStoreIn, OraStoreIn.Builder>(OraStoreIn.Factory);
			}

			public void SetStoreBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraStoreIn
			{
				this.store.SetBuilder(builder, this);
			}

			public Zenletia.Common.AST.MemberProxy<OraStoreIn> GetStoreSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.store);
			}

			protected override OraPartitionByInterval BuildImpl()
			{
				// With an origin, building goes through `Copy`, so the origin's `Interval`, `Lpar`
				// and `Rpar` are reused unchanged.
				if (this.Origin != null)
				{
					// A nested store builder's result takes precedence over a directly set value.
					// `Option.New` wraps the result, so `Copy` always receives a non-null option
					// and replaces the origin's `Store`.
					return this.Origin.Copy(expr.GetValue(), Zenletia.Common.AST.Option.New(store.Builder?.Build() ?? store.Value), this.CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin, the node is created from `expr` and `store` alone,
						// together with the builder's comments.
						return OraEmit.Instance.PartitionByInterval(expr.GetValue(), store.Builder?.Build() ?? store.Value, this.Comments);
					}
					catch (System.ArgumentNullException e)
					{
						// A null-argument failure, such as an unset `Expr`, is turned into the
						// builder's missing-member exception.
						throw this.GetMissingMemberException(e);
					}
				}
			}
		}
	}

}
