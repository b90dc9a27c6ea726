// Added: the first commit uses this node class (SyEmit.CreateStat, SyConstants.Stat, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Sybase.Sql.Ast
{
	/// <summary>
	/// A Sybase statement with its optional terminating semicolon (the T-SQL stat of this dialect).
	/// </summary>
	public class SyStat : TSqlStat, ISyAst
	{

		public new const string NodeName = "Stat";

		private static readonly Zenletia.Common.Nil InitToken = SyLanguageServices.InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723798185002L;

		[ExcludeFromCodeCoverage]
		internal SyStat(ISqlStatement stat, Option<SqlPunctuator> semicolon)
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
				throw new ArgumentNullException(missing, "SyStat must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SyStat(ISqlStatement stat, Option<SqlPunctuator> semicolon, int __filler)
			: base(stat, semicolon, 0)
		{
			_ = InitToken;

		}

		[ExcludeFromCodeCoverage]
		internal SyStat(ISqlStatement stat, Option<SqlPunctuator> semicolon, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(stat) ? stat : null, semicolon)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SyStat(ref LocationInfo locationInfo, ISqlStatement stat, Option<SqlPunctuator> semicolon)
			: base(ref locationInfo, stat, semicolon)
		{
			_ = InitToken;

		}

		[ExcludeFromCodeCoverage]
		protected SyStat(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SyStat(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SyStat(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SyStat(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => SyConstants.Stat;

		/// <summary>
		/// The node belongs to this dialect although its base class is an ANSI node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => SyLanguageServices.Instance;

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
		public new static Factory<SyStat, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new SyStat Copy(ISqlStatement stat = null, bool? semicolon = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SyEmit.Instance.CreateStat(stat ?? Stat, semicolon.HasValue ? semicolon.Value ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon) : Option<SqlPunctuator>.Empty : Semicolon);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SyEmit.Instance.CreateStat(ctx.Apply(Stat), ctx.Apply(Semicolon));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SyStat, Builder>
		{
			protected override SyStat CreateErrorNode(ref LocationInfo location)
			{
				return new SyStat(ref location);
			}

			protected override SyStat CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SyStat(text);
			}

			public override Builder CreateBuilder(SyStat node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal new class Serializer : CompoundSerializer<SyStat>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SyStat node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.Stat);
				node.Semicolon.Serialize(ctx);
			}

			protected override SyStat CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new SyStat((ISqlStatement)ctx.Read(), Option<SqlPunctuator>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SyStat>
		{
			private Member<ISqlStatement> stat;
			private bool? semicolon;

			public Builder(SyStat origin = null) : base(origin)
			{
				if (origin != null)
				{
					stat.Value = origin.Stat;
					semicolon = origin.Semicolon.HasValue;
				}
			}

			public override int TypeId => SyConstants.Stat;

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

			protected override SyStat BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(stat.GetValue(), semicolon, CopyTrackerToken);
				}
				try
				{
					return SyEmit.Instance.Stat(stat.GetValue(), semicolon, Comments);
				}
				catch (ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
