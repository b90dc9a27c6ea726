// Added: the first commit uses this node class (SparkEmit.CreateStat, SparkConstants.Stat, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the other generated
// node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;

namespace Miberia.Spark.Sql.Ast
{
	/// <summary>
	/// A Spark SQL statement with its optional semicolon: the Hive statement node of this dialect.
	/// </summary>
	public class SparkStat : HvStat, ISparkAst
	{

		/// <summary>
		/// Hides the base class's NodeName constant.
		/// </summary>
		public new const string NodeName = "Stat";

		private static readonly Zenletia.Common.Nil InitToken = SparkLanguageServices.InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723799100001L;

		/// <summary>
		/// Only stat is checked: semicolon is an Option, whose empty value stands for a statement
		/// without ';'.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SparkStat(ISqlStatement stat, Option<SqlPunctuator> semicolon)
			: this(MemberValidation(stat) ? stat : null, semicolon, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(ISqlStatement stat)
		{
			string missing =
				stat == null ? "Stat" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "SparkStat must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The members live in HvStat, so this constructor stores nothing itself; it only forces
		/// the static initialization, as the other constructors do.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkStat(ISqlStatement stat, Option<SqlPunctuator> semicolon, int __filler)
			: base(stat, semicolon, 0)
		{
			_ = InitToken;

		}

		[ExcludeFromCodeCoverage]
		internal SparkStat(ISqlStatement stat, Option<SqlPunctuator> semicolon, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(stat) ? stat : null, semicolon)
		{
		}

		/// <summary>
		/// Hands the location and members to HvStat unchecked; the internal overload above
		/// validates first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkStat(ref LocationInfo locationInfo, ISqlStatement stat, Option<SqlPunctuator> semicolon)
			: base(ref locationInfo, stat, semicolon)
		{
			_ = InitToken;

		}

		/// <summary>
		/// These error constructors pass straight to HvStat without member checks, and NodeFactory
		/// uses two of them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkStat(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkStat(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkStat(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkStat(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// Reports SparkConstants.Stat in place of the base class's value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => SparkConstants.Stat;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SparkLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 2.
			switch (index)
			{
				case 0:
					return slot.Fill(Stat);
				case 1:
					// Slot 1 is filled through the Option, which also covers a statement without a
					// semicolon.
					return Semicolon.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public new static Factory<SparkStat, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new SparkStat Copy(ISqlStatement stat = null, bool? semicolon = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The bool? picks the semicolon: null keeps the current Option, true builds a fresh
			// semicolon punctuator, and false drops it. Example: Copy(semicolon: false) on "SELECT
			// 1;" gives the same statement with no ';'.
			var copy = SparkEmit.Instance.CreateStat(stat ?? Stat, semicolon.HasValue ? semicolon.Value ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon) : Option<SqlPunctuator>.Empty : Semicolon);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to the statement and to the semicolon Option, then
			// builds a new node from both.
			return SparkEmit.Instance.CreateStat(ctx.Apply(Stat), ctx.Apply(Semicolon));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkStat, Builder>
		{
			protected override SparkStat CreateErrorNode(ref LocationInfo location)
			{
				return new SparkStat(ref location);
			}

			protected override SparkStat CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkStat(text);
			}

			public override Builder CreateBuilder(SparkStat node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<SparkStat>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SparkStat node, SerializerContext ctx)
			{
				ctx.Write(node.Stat);
				// The Option writes itself, including the empty case, and
				// Option<SqlPunctuator>.Read in CreateObject reads it back in the same position
				// after Stat.
				node.Semicolon.Serialize(ctx);
			}

			protected override SparkStat CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new SparkStat((ISqlStatement)ctx.Read(), Option<SqlPunctuator>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SparkStat>
		{
			private Member<ISqlStatement> stat;
			/// <summary>
			/// Three states: null means not set, which keeps the origin's semicolon in BuildImpl
			/// and means no semicolon when there is no origin.
			/// </summary>
			private bool? semicolon;

			public Builder(SparkStat origin = null) : base(origin)
			{
				if (origin != null)
				{
					stat.Value = origin.Stat;
					// Only whether the origin has a semicolon is kept, so a build from this origin
					// through Copy with true gets a new token, not the origin's.
					semicolon = origin.Semicolon.HasValue;
				}
			}

			public override int TypeId => SparkConstants.Stat;

			public ISqlStatement Stat
			{
				get => stat.Value;
				// Null is refused, so the statement cannot be cleared through this property.
				set => stat.SetValue(value ?? throw new ArgumentNullException("value", "Stat value can't be null."), this);
			}

			public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : ISqlStatement
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref stat);
			}

			public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : ISqlStatement
			{
				stat.SetBuilder(builder, this);
			}

			public MemberProxy<ISqlStatement> GetStatSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.stat);
			}

			public bool? Semicolon
			{
				get => semicolon;
				set
				{
					semicolon = value;
					// The field is a plain bool?, not a Member, so the builder is marked modified
					// by hand.
					SetModified();
				}
			}

			protected override SparkStat BuildImpl()
			{
				if (Origin != null)
				{
					// Copy receives the builder's members, and a null semicolon keeps the
					// origin's.
					return Origin.Copy(stat.GetValue(), semicolon, CopyTrackerToken);
				}
				try
				{
					// Only semicolon == true adds one, and the builder's Comments are attached to
					// that punctuator; with no semicolon they are not passed on in this call.
					return SparkEmit.Instance.CreateStat(stat.GetValue(), semicolon == true ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon, Comments) : Option<SqlPunctuator>.Empty);
				}
				catch (ArgumentNullException exception)
				{
					// Turns the ArgumentNullException from a missing statement into the builder's
					// missing-member exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
