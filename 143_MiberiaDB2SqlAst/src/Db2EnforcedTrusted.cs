// Added: the first commit uses this node class (Db2Emit.CreateEnforcedTrusted, Db2Constants.EnforcedTrusted, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// [NOT] ENFORCED [TRUSTED | NOT TRUSTED]: a characteristic of an informational constraint.
	/// </summary>
	public class Db2EnforcedTrusted : SqlEnforcedKeyword, IDb2Ast
	{
		/// <summary>
		/// Empty when the TRUSTED or NOT TRUSTED part is absent. It fills slot 2 and is the last
		/// member the serializer writes.
		/// </summary>
		public readonly Option<Db2TrustedKeyword> Trusted;

		public new const string NodeName = "EnforcedTrusted";

		/// <summary>
		/// Each constructor that sets members reads this field, so Db2LanguageServices.InitToken
		/// has been evaluated before such a node is used.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = Db2LanguageServices.InitToken;
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key, where it identifies this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723799143024L;

		/// <summary>
		/// Validation runs inside the constructor initializer. The conditional calls
		/// MemberValidation before the base constructor gets its arguments, so a null enforced
		/// throws ArgumentNullException before any state is set. MemberValidation only returns true
		/// or throws, so not is passed through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2EnforcedTrusted(Option<SqlNotKeywordBase> not, SqlKeyword enforced, Option<Db2TrustedKeyword> trusted)
			: this(MemberValidation(enforced) ? not : default, enforced, trusted, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword enforced)
		{
			// Only enforced is checked. Not and trusted are options, and empty options are
			// allowed.
			string missing =
				enforced == null ? "Enforced" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "Db2EnforcedTrusted must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int argument only tells this overload apart. It skips validation, and the serializer
		/// and the other constructors reach it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2EnforcedTrusted(Option<SqlNotKeywordBase> not, SqlKeyword enforced, Option<Db2TrustedKeyword> trusted, int __filler)
			: base(not, enforced, 0)
		{
			_ = InitToken;
			Trusted = trusted;
		}

		/// <summary>
		/// Runs the same validation as the first constructor, then keeps the caller's LocationInfo.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2EnforcedTrusted(Option<SqlNotKeywordBase> not, SqlKeyword enforced, Option<Db2TrustedKeyword> trusted, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(enforced) ? not : default, enforced, trusted)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2EnforcedTrusted(ref LocationInfo locationInfo, Option<SqlNotKeywordBase> not, SqlKeyword enforced, Option<Db2TrustedKeyword> trusted)
			: base(ref locationInfo, not, enforced)
		{
			_ = InitToken;
			Trusted = trusted;
		}

		/// <summary>
		/// The error-node constructors never assign Trusted, so it stays at its default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2EnforcedTrusted(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Used by the factory to build an error node from raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2EnforcedTrusted(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Used by the factory's CreateErrorNode. It passes isError as true for a node known only
		/// by its location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2EnforcedTrusted(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2EnforcedTrusted(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// Ties the node to its DB2 type id, which the builder's TypeId also returns.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.EnforcedTrusted;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 3.
			switch (index)
			{
				// Not and Trusted are options and fill the slot themselves. Enforced is always
				// present and is filled directly.
				case 0:
					return Not.Fill(ref slot);
				case 1:
					return slot.Fill(Enforced);
				case 2:
					return Trusted.Fill(ref slot);
				default:
					// Any index outside 0 to 2 is rejected, matching SlotCount.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// The factory is created on first access and reused after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<Db2EnforcedTrusted, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new Db2EnforcedTrusted Copy(Option<SqlNotKeywordBase>? not = null, Option<Db2TrustedKeyword>? trusted = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Copy never changes Enforced. Only Replace can substitute it.
			var copy = Db2Emit.Instance.CreateEnforcedTrusted(not.HasValue ? not.Value : Not, Enforced, trusted.HasValue ? trusted.Value : Trusted);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, every slot, Enforced included, goes through the replacer context before
			// the node is rebuilt.
			return Db2Emit.Instance.CreateEnforcedTrusted(ctx.Apply(Not), ctx.Apply(Enforced), ctx.Apply(Trusted));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2EnforcedTrusted, Builder>
		{
			protected override Db2EnforcedTrusted CreateErrorNode(ref LocationInfo location)
			{
				return new Db2EnforcedTrusted(ref location);
			}

			protected override Db2EnforcedTrusted CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2EnforcedTrusted(text);
			}

			public override Builder CreateBuilder(Db2EnforcedTrusted node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<Db2EnforcedTrusted>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2EnforcedTrusted node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				node.Not.Serialize(ctx);
				// Enforced is written directly because it is never empty. The two options write
				// themselves.
				ctx.Write(node.Enforced);
				node.Trusted.Serialize(ctx);
			}

			protected override Db2EnforcedTrusted CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new Db2EnforcedTrusted(Option<SqlNotKeywordBase>.Read(ctx), (SqlKeyword)ctx.Read(), Option<Db2TrustedKeyword>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<Db2EnforcedTrusted>
		{
			private Member<SqlNotKeywordBase> not;
			private Member<Db2TrustedKeyword> trusted;

			public Builder(Db2EnforcedTrusted origin = null) : base(origin)
			{
				// Only present options are copied into the members. Absent ones leave the member
				// unset.
				if (origin != null)
				{
					if (origin.Not.HasValue)
					{
						not.Value = origin.Not.Value;
					}
					if (origin.Trusted.HasValue)
					{
						trusted.Value = origin.Trusted.Value;
					}
				}
			}

			public override int TypeId => Db2Constants.EnforcedTrusted;

			public SqlNotKeywordBase Not
			{
				get => not.Value;
				set => not.SetValue(value, this);
			}

			public TBuilder GetNotBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlNotKeywordBase
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref not);
			}

			public void SetNotBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNotKeywordBase
			{
				not.SetBuilder(builder, this);
			}

			public MemberProxy<SqlNotKeywordBase> GetNotSlot()
			{
				// The proxy gives ref access to the not member field, so edits through it change
				// this builder.
				return CreateMemberProxy(this, builder => ref builder.not);
			}

			public Db2TrustedKeyword Trusted
			{
				get => trusted.Value;
				set => trusted.SetValue(value, this);
			}

			public TBuilder GetTrustedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Db2TrustedKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref trusted);
			}

			public void SetTrustedBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2TrustedKeyword
			{
				trusted.SetBuilder(builder, this);
			}

			public MemberProxy<Db2TrustedKeyword> GetTrustedSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.trusted);
			}

			protected override Db2EnforcedTrusted BuildImpl()
			{
				if (Origin != null)
				{
					// Option.New wraps each current member value, so both nullable arguments
					// always have a value and Copy uses them instead of the origin's. For example,
					// if Trusted was cleared in the builder, the copy gets an empty Trusted
					// option.
					return Origin.Copy(Option.New(not.GetValue()), Option.New(trusted.GetValue()), CopyTrackerToken);
				}
				try
				{
					// Without an origin the node is built from scratch with the builder's
					// comments. An ArgumentNullException from that build is turned into the
					// builder's missing-member exception.
					return Db2Emit.Instance.EnforcedTrusted(not.GetValue(), trusted.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
