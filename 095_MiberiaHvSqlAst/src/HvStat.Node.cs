// Added: the other half of the partial node class HvStat (its first half, HvStat.cs, declares only
// its members); the first commit uses it (HvEmit.CreateStat, HvConstants.Stat, the delegate provider, the
// matchers and the parser) but does not hold this half; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Ast
{
	public partial class HvStat
	{

		private static readonly Zenletia.Common.Nil InitToken = HvLanguageServices.InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723799000030L;

		[ExcludeFromCodeCoverage]
		internal HvStat(ISqlStatement stat, Option<SqlPunctuator> semicolon)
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
				throw new ArgumentNullException(missing, "HvStat must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected HvStat(ISqlStatement stat, Option<SqlPunctuator> semicolon, int __filler)
			: base(0)
		{
			_ = InitToken;
			Stat = stat;
			Semicolon = semicolon;
		}

		[ExcludeFromCodeCoverage]
		internal HvStat(ISqlStatement stat, Option<SqlPunctuator> semicolon, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(stat) ? stat : null, semicolon)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvStat(ref LocationInfo locationInfo, ISqlStatement stat, Option<SqlPunctuator> semicolon)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Stat = stat;
			Semicolon = semicolon;
		}

		[ExcludeFromCodeCoverage]
		protected HvStat(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvStat(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal HvStat(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected HvStat(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => HvConstants.Stat;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => HvLanguageServices.Instance;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 2.
			switch (index)
			{
				case 0:
					return slot.Fill(Stat);
				case 1:
					return Semicolon.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<HvStat, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public HvStat Copy(ISqlStatement stat = null, bool? semicolon = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = HvEmit.Instance.CreateStat(stat ?? Stat, semicolon.HasValue ? semicolon.Value ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon) : Option<SqlPunctuator>.Empty : Semicolon);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return HvEmit.Instance.CreateStat(ctx.Apply(Stat), ctx.Apply(Semicolon));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvStat, Builder>
		{
			protected override HvStat CreateErrorNode(ref LocationInfo location)
			{
				return new HvStat(ref location);
			}

			protected override HvStat CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvStat(text);
			}

			public override Builder CreateBuilder(HvStat node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<HvStat>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(HvStat node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Stat);
				node.Semicolon.Serialize(ctx);
			}

			protected override HvStat CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new HvStat((ISqlStatement)ctx.Read(), Option<SqlPunctuator>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvStat>
		{
			private Member<ISqlStatement> stat;
			private bool? semicolon;

			public Builder(HvStat origin = null) : base(origin)
			{
				if (origin != null)
				{
					stat.Value = origin.Stat;
					semicolon = origin.Semicolon.HasValue;
				}
			}

			public override int TypeId => HvConstants.Stat;

			public ISqlStatement Stat
			{
				get => stat.Value;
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
					SetModified();
				}
			}

			protected override HvStat BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(stat.GetValue(), semicolon, CopyTrackerToken);
				}
				try
				{
					return HvEmit.Instance.Stat(stat.GetValue(), semicolon, Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
