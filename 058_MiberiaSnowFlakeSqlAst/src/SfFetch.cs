/*
 * Defines the SnowFlake fetch node: a required fetch-first clause plus an optional result-offset
 * clause, built on the shared SfFetchLimit base. The internal constructors reject a null fetch
 * clause, while the protected, error-node and serializer paths assign the fields directly. Tree
 * walkers see the offset as slot 0, which may be empty, and the fetch clause as slot 1; copies,
 * replacements and builds are all routed through SfEmit. The nested Builder holds each member
 * either as a value or as a child builder, and on build either copies its origin with those
 * members or creates a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.SnowFlake.Sql.Ast
{
	/// <summary>
	/// Normalizes an optional <see cref="SqlResultOffsetClause"/>
	/// together with a <see cref="SqlFetchFirstClause"/>.
	/// </summary>
	public class SfFetch
		: SfFetchLimit
		, ISfAst
	{
		public new const string NodeName = "Fetch";

		private static SfFetch.NodeFactory factory;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlFetchFirstClause fetch)
		{
			// Only fetch is checked, since an empty ResultOffset option is allowed; the reported
			// parameter name is NodeName, which is "Fetch".
			string argumentNull =
				fetch == null ? NodeName :
				null;
			if (argumentNull != null)
			{
				throw new ArgumentNullException(argumentNull, "SfFetch must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// MemberValidation throws or returns true, so resultOffset is always forwarded and the
		/// default branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfFetch(Option<SqlResultOffsetClause> resultOffset, SqlFetchFirstClause fetch) : this(MemberValidation(fetch) ? resultOffset : default, fetch, 0) { }

		[ExcludeFromCodeCoverage]
		internal SfFetch(Option<SqlResultOffsetClause> resultOffset, SqlFetchFirstClause fetch, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(fetch) ? resultOffset : default, fetch) { }

		/// <summary>
		/// The int argument is never read; it only separates this unchecked overload from the
		/// validating one, and the serializer calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfFetch(Option<SqlResultOffsetClause> resultOffset, SqlFetchFirstClause fetch, int __filler)
			: base(0)
		{
			ResultOffset = resultOffset;
			Fetch = fetch;
		}
		[ExcludeFromCodeCoverage]
		protected SfFetch(ref LocationInfo locationInfo, Option<SqlResultOffsetClause> resultOffset, SqlFetchFirstClause fetch)
			: base(ref locationInfo, false)
		{
			ResultOffset = resultOffset;
			Fetch = fetch;
		}

		/// <summary>
		/// Error-node constructors assign neither member, leaving ResultOffset at its default and
		/// Fetch null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfFetch(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SfFetch(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SfFetch(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SfFetch(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SfConstants.Fetch; } }

		/// <summary>
		/// May be empty; when present it comes before Fetch in both slot order and serialization
		/// order.
		/// </summary>
		public readonly Option<SqlResultOffsetClause> ResultOffset;

		public readonly SqlFetchFirstClause Fetch;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// The Option fills the slot itself, which covers the empty case; any index other
				// than 0 or 1 throws.
				case 0: return ResultOffset.Fill(ref slot);
				case 1: return slot.Fill(Fetch);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory
			: Factory<SfFetch, Builder>
		{
			protected override SfFetch CreateErrorNode(
				ref LocationInfo location)
			{
				return new SfFetch(ref location);
			}

			protected override SfFetch CreateErrorNode(
				Sequence<PlainAtom> text)
			{
				return new SfFetch(text);
			}

			public override Builder CreateBuilder(SfFetch node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<SfFetch, Builder> Factory
		{
			// Created on first access and cached in the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null argument keeps this node's value. Because resultOffset is a nullable Option,
		/// passing a non-null empty Option clears the offset, whereas Fetch can only be replaced
		/// and never removed. For example, Copy() reproduces both members, and Copy(fetch: f) keeps
		/// ResultOffset and swaps in f.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfFetch Copy(
			Option<SqlResultOffsetClause>? resultOffset = null,
			SqlFetchFirstClause fetch = null,
			ICopyTrackerTokenSource trackerTokenSource = null
			)
		{
			var copy = SfEmit.Instance.CreateFetch(
				resultOffset ?? ResultOffset,
				fetch ?? Fetch
				);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both members pass through ctx.Apply, an empty option included, and a new node is
			// returned.
			var copy = SfEmit.Instance.CreateFetch(
				ctx.Apply(ResultOffset),
				ctx.Apply(Fetch)
				);
			return copy;
		}

        #region Serialization
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfFetch>
        {
            public override Int64 Key { get { return uniqueKey; } }
			private const long uniqueKey = 639276724022947299L;

            protected override void WriteChildren(SfFetch node, SerializerContext ctx)
            {
				// The option serializes itself before Fetch; CreateObject reads them back in this
				// same order, so the two methods must change together.
				node.ResultOffset.Serialize(ctx);
				ctx.Write(node.Fetch);
            }

            protected override SfFetch CreateObject(SerializerContext ctx)
            {
				// Uses the unchecked constructor, so MemberValidation is not run on the fetch
				// clause that was read.
				return new SfFetch(
					Option<SqlResultOffsetClause>.Read(ctx),
					(SqlFetchFirstClause)ctx.Read(),
					__filler: 0
					);
            }
        }
        #endregion

		[ExcludeFromCodeCoverage]
		public class Builder
				: CompoundBuilder<SfFetch>
			{

			public Builder(SfFetch origin = null)
					: base(origin)
			{ //default constructor for builder Design Pattern
				// Copies the origin's members; the offset is set only when present, so an empty
				// origin offset leaves the member unset.
				if (origin != null)
				{
					if (origin.ResultOffset.HasValue)
					{
						resultOffset.Value = origin.ResultOffset.Value;
					}
					fetch.Value = origin.Fetch;
				}
			}

			public override int TypeId { get { return SfConstants.Fetch; } }
			#region Members
			public SqlResultOffsetClause ResultOffset
			{
				get
				{
					return resultOffset.Value;
				}
				// Unlike the Fetch setter, this one does not reject null itself.
				set
				{
					resultOffset.SetValue(value, this);
				}
			}

			public TBuilder GetResultOffsetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlResultOffsetClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlResultOffsetClause, TNode, TBuilder>(factory, ref resultOffset);
			}

			/// <remarks> <see cref="Builders.BaseBuilder.Parent"/> of <paramref name="builder"/> is set
			/// to <c>this</c> builder.</remarks>
			public void SetResultOffsetBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlResultOffsetClause
			{
				resultOffset.SetBuilder(builder, this);
			}

			public MemberProxy<SqlResultOffsetClause> GetResultOffsetSlot()
			{
				// The ref-returning lambda lets the proxy read and write this builder's own member
				// field rather than a copy of it.
				return CreateMemberProxy(this, b => ref b.resultOffset);
			}

			private Member<SqlResultOffsetClause> resultOffset;

			public SqlFetchFirstClause Fetch
			{
				get
				{
					return fetch.Value;
				}
				set
				{
					// Rejects null before storing, because Fetch is the node's required member.
					fetch.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Fetch value can't be null."), this);
				}
			}

			public TBuilder GetFetchBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlFetchFirstClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlFetchFirstClause, TNode, TBuilder>(factory, ref fetch);
			}

			public SqlFetchFirstClause.Builder  GetFetchBuilder()
			{
				// Uses the default SqlFetchFirstClause factory to create the child builder.
				return GetFetchBuilder(SqlFetchFirstClause.Factory);
			}

			/// <remarks> <see cref="Builders.BaseBuilder.Parent"/> of <paramref name="builder"/> is set
			/// to <c>this</c> builder.</remarks>
			public void SetFetchBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlFetchFirstClause
			{
				fetch.SetBuilder(builder, this);
			}

			public MemberProxy<SqlFetchFirstClause> GetFetchSlot()
			{
				return CreateMemberProxy(this, b => ref b.fetch);
			}

			private Member<SqlFetchFirstClause> fetch;
			#endregion

			protected override SfFetch BuildImpl()
			{
				if (this.Origin != null)
				{
					// If a child builder was set for the offset it is built first; otherwise the
					// stored value is used. The result is wrapped with Option.New and passed to
					// Copy together with fetch and the copy tracker token.
					return Origin.Copy(
						resultOffset: Option.New(((IBuilder<SqlResultOffsetClause>)resultOffset.Builder)?.Build() ?? resultOffset.Value),
						fetch: fetch.GetValue(),
						CopyTrackerToken
						);
				}
				try
				{
					// The argument order here is fetch first, then offset, which is the reverse of
					// CreateFetch.
					return SfEmit.Instance.Fetch(
						fetch.GetValue(),
						((IBuilder<SqlResultOffsetClause>)resultOffset.Builder)?.Build() ?? resultOffset.Value
						);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException raised while building is rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
    }
}
