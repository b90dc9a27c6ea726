// Added: the first commit uses this node class (Db2Emit.CreateLobOption, Db2Constants.LobOption, the delegate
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
	/// [NOT] LOGGED | [NOT] COMPACT: an option of a LOB column.
	/// </summary>
	public class Db2LobOption : Db2Compound, ISqlColumnDefinitionOption
	{
		/// <summary>
		/// Only whether this option has a value matters elsewhere: Builder and Copy turn it into a
		/// bool, and Copy rebuilds a present value as a fresh NOT keyword.
		/// </summary>
		public readonly Option<SqlKeyword> Not;
		/// <summary>
		/// Required: both validating constructors throw ArgumentNullException when this is null.
		/// </summary>
		public readonly Db2LoggedCompactKeyword Keyword;

		public const string NodeName = "LobOption";

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Serializer reports this key, and stored data names the node type by it, so it must stay
		/// unchanged and differ from every other serializer key.
		/// </summary>
		private const long uniqueKey = 639276723799143023L;

		/// <summary>
		/// MemberValidation sits inside the conditional so that it runs before the chained
		/// constructor. It either returns true, which passes not through, or it throws, so the
		/// default branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2LobOption(Option<SqlKeyword> not, Db2LoggedCompactKeyword keyword)
			: this(MemberValidation(keyword) ? not : default, keyword, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2LoggedCompactKeyword keyword)
		{
			// Keyword is the only member checked, so missing ends up either "Keyword" or null.
			string missing =
				keyword == null ? "Keyword" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "Db2LobOption must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused int only gives this constructor a signature of its own. It skips
		/// MemberValidation, which is why Serializer.CreateObject calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2LobOption(Option<SqlKeyword> not, Db2LoggedCompactKeyword keyword, int __filler)
			: base(0)
		{
			Not = not;
			Keyword = keyword;
		}

		[ExcludeFromCodeCoverage]
		internal Db2LobOption(Option<SqlKeyword> not, Db2LoggedCompactKeyword keyword, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(keyword) ? not : default, keyword)
		{
		}

		/// <summary>
		/// Passes false as the base's error flag. The error constructors below pass true or the
		/// flag they are given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2LobOption(ref LocationInfo locationInfo, Option<SqlKeyword> not, Db2LoggedCompactKeyword keyword)
			: base(ref locationInfo, false)
		{
			Not = not;
			Keyword = keyword;
		}

		[ExcludeFromCodeCoverage]
		protected Db2LobOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2LobOption(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Like the Sequence constructor, this one leaves Not empty and Keyword null. NodeFactory
		/// uses both to build error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2LobOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2LobOption(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.LobOption;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 2.
			switch (index)
			{
				case 0:
					return Not.Fill(ref slot);
				case 1:
					return slot.Fill(Keyword);
				default:
					// Only indexes 0 and 1 exist, matching SlotCount.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<Db2LobOption, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2LobOption Copy(bool? not = null, Db2LoggedCompactKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null not keeps the current Not, true makes a new NOT keyword, and false gives an
			// empty option. For example, Copy(not: false) on a NOT LOGGED node gives a node
			// without NOT that reuses the same Keyword node.
			var copy = Db2Emit.Instance.CreateLobOption(not.HasValue ? not.Value ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not) : Option<SqlKeyword>.Empty : Not, keyword ?? Keyword);
			// The copy is handed to the tracker source so that it stays linked to this node.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer in slot order, and the node is rebuilt through
			// the emitter rather than changed in place.
			return Db2Emit.Instance.CreateLobOption(ctx.Apply(Not), ctx.Apply(Keyword));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2LobOption, Builder>
		{
			protected override Db2LobOption CreateErrorNode(ref LocationInfo location)
			{
				return new Db2LobOption(ref location);
			}

			protected override Db2LobOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2LobOption(text);
			}

			public override Builder CreateBuilder(Db2LobOption node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2LobOption>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2LobOption node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				node.Not.Serialize(ctx);
				ctx.Write(node.Keyword);
			}

			protected override Db2LobOption CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new Db2LobOption(Option<SqlKeyword>.Read(ctx), (Db2LoggedCompactKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2LobOption>
		{
			/// <summary>
			/// Stays null until it is set or copied from an origin. When there is an origin, the
			/// constructor always stores true or false.
			/// </summary>
			private bool? not;
			private Member<Db2LoggedCompactKeyword> keyword;

			public Builder(Db2LobOption origin = null) : base(origin)
			{
				if (origin != null)
				{
					not = origin.Not.HasValue;
					keyword.Value = origin.Keyword;
				}
			}

			public override int TypeId => Db2Constants.LobOption;

			public bool? Not
			{
				get => not;
				set
				{
					not = value;
					SetModified();
				}
			}

			public Db2LoggedCompactKeyword Keyword
			{
				get => keyword.Value;
				// Null is rejected here, so Keyword can only be missing if it was never set.
				set => keyword.SetValue(value ?? throw new ArgumentNullException("value", "Keyword value can't be null."), this);
			}

			public TBuilder GetKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : Db2LoggedCompactKeyword
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref keyword);
			}

			public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2LoggedCompactKeyword
			{
				keyword.SetBuilder(builder, this);
			}

			public MemberProxy<Db2LoggedCompactKeyword> GetKeywordSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.keyword);
			}

			protected override Db2LobOption BuildImpl()
			{
				if (Origin != null)
				{
					// When the builder started from a node, the result is a Copy of it. Copy
					// receives the tracker token, so the link to the origin is kept.
					return Origin.Copy(not, keyword.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin, the node is built fresh through the emitter and takes the
					// builder's comments.
					return Db2Emit.Instance.LobOption(keyword.GetValue(), not, Comments);
				}
				catch (ArgumentNullException exception)
				{
					// An ArgumentNullException from the emitter is turned into the base builder's
					// missing-member exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
