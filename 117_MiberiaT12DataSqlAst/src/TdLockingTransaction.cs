/*
 * Models a statement that applies a sequence of locking clauses to a wrapped SQL statement. Both
 * children are required: the internal constructors reject a null Locking sequence or a null Stat,
 * then chain to protected constructors that store them. The error constructors build nodes from a
 * location or raw text. GetSlot exposes the sequence as slot 0 and the statement as slot 1, and
 * Copy and Replace build new nodes through TdEmit.Instance. The Builder lets the locking list and
 * the statement be edited directly or through nested builders, and Build combines them.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Sql.Ast
{
	public class TdLockingTransaction : SqlStat
	{
		public readonly Sequence<TdLocking> Locking;
		public readonly ISqlStatement Stat;

		public const string NodeName = "LockingTransaction";
		/// <summary>
		/// Filled once by the static constructor from TdLanguageServices.InitToken. This guarantees
		/// that type has been initialized no later than the first TdLockingTransaction.
		/// </summary>
		private static readonly Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723624110429L;

		[ExcludeFromCodeCoverage]
		internal TdLockingTransaction(Sequence<TdLocking> locking, ISqlStatement stat)
			: this(MemberValidation(locking, stat) ? locking : null, stat, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<TdLocking> locking, ISqlStatement stat)
		{
			// Locking is checked before Stat, so when both are null the exception names "Locking".
			// An empty sequence passes; only null is rejected.
			string name = locking == null ? "Locking" : stat == null ? "Stat" : null;
			if (name != null)
			{
				throw new ArgumentNullException(name, "TdLockingTransaction must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only separates this overload. It performs no null checks, and the
		/// Serializer uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdLockingTransaction(Sequence<TdLocking> locking, ISqlStatement stat, int __filler)
			: base(0)
		{
			_ = InitToken;
			Locking = locking;
			Stat = stat;
		}

		[ExcludeFromCodeCoverage]
		internal TdLockingTransaction(Sequence<TdLocking> locking, ISqlStatement stat, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(locking, stat) ? locking : null, stat)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdLockingTransaction(ref LocationInfo locationInfo, Sequence<TdLocking> locking, ISqlStatement stat)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Locking = locking;
			Stat = stat;
		}

		[ExcludeFromCodeCoverage]
		protected TdLockingTransaction(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdLockingTransaction(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdLockingTransaction(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TdLockingTransaction(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		/// <summary>
		/// Because this type declares an explicit static constructor, it runs before the first
		/// instance is created or any static member is used.
		/// </summary>
		static TdLockingTransaction()
		{
			InitToken = TdLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.LockingTransaction; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The sequence fills slot 0 itself, and Stat is placed in slot 1 as a compound.
			if (index == 0)
			{
				return Locking.Fill(ref slot);
			}
			if (index == 1)
			{
				return slot.Fill((ICompound)Stat);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdLockingTransaction, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null argument keeps the current child. For example, Copy(stat: other) keeps Locking
		/// and replaces only the statement. As a result, Copy cannot clear a child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdLockingTransaction Copy(Sequence<TdLocking> locking = null, ISqlStatement stat = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdLockingTransaction copy = TdEmit.Instance.CreateLockingTransaction(locking ?? Locking, stat ?? Stat);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateLockingTransaction(ctx.Apply<TdLocking>(Locking), ctx.Apply<ISqlStatement>(Stat));
		}

		/// <summary>
		/// Ties this statement to TdLanguageServices.Instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return TdLanguageServices.Instance; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdLockingTransaction, Builder>
		{
			protected override TdLockingTransaction CreateErrorNode(ref LocationInfo location)
			{
				return new TdLockingTransaction(ref location);
			}

			protected override TdLockingTransaction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdLockingTransaction(text);
			}

			public override Builder CreateBuilder(TdLockingTransaction node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TdLockingTransaction>
		{
			public override long Key
			{
				get { return TdLockingTransaction.uniqueKey; }
			}

			/// <summary>
			/// The sequence is written before the statement, and CreateObject reads them back in
			/// that same order.
			/// </summary>
			protected override void WriteChildren(TdLockingTransaction node, SerializerContext ctx)
			{
				SequenceExt.Serialize<TdLocking>(node.Locking, ctx);
				ctx.Write<ISqlStatement>(node.Stat);
			}

			protected override TdLockingTransaction CreateObject(SerializerContext ctx)
			{
				return new TdLockingTransaction(Sequence<TdLocking>.Read(ctx), (ISqlStatement)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdLockingTransaction>
		{
			/// <summary>
			/// locking holds the plain sequence. When lockingBuilder exists, its result takes
			/// precedence over locking at build time.
			/// </summary>
			private Sequence<TdLocking> locking;
			private SequenceBuilder<TdLocking> lockingBuilder;
			private BaseBuilder.Member<ISqlStatement> stat;

			public Builder(TdLockingTransaction origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					locking = origin.Locking;
					stat.Value = origin.Stat;
				}
			}

			public override int TypeId
			{
				get { return TdConstants.LockingTransaction; }
			}

			/// <summary>
			/// Created on first use and seeded with the current locking sequence.
			/// </summary>
			public SequenceBuilder<TdLocking> LockingBuilder
			{
				get { return lockingBuilder ?? (lockingBuilder = CreateSequenceBuilder<TdLocking>(locking)); }
			}

			public Sequence<TdLocking> Locking
			{
				get { return locking; }
				// Assigning a new sequence discards any existing lockingBuilder, so edits made
				// through it no longer apply. The next LockingBuilder access starts from the new
				// value.
				set
				{
					locking = value;
					SetModified();
					lockingBuilder = null;
				}
			}

			public ISqlStatement Stat
			{
				get { return stat.Value; }
				// A null statement is refused immediately rather than at build time.
				set { stat.SetValue(value ?? throw new ArgumentNullException("value", "Stat value can't be null."), this); }
			}

			/// <summary>
			/// Gets a builder for the statement child from the given factory, routed through the
			/// stat member.
			/// </summary>
			public TBuilder GetStatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : class, ISqlStatement
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlStatement, TNode, TBuilder>(factory, ref stat);
			}

			/// <summary>
			/// Stores a builder for the statement child in the stat member, in place of a plain
			/// value.
			/// </summary>
			public void SetStatBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : class, ISqlStatement
			{
				stat.SetBuilder((IAstBuilder<ISqlStatement>)builder, this);
			}

			/// <summary>
			/// Exposes the stat member by reference, so callers can read or replace it through a
			/// MemberProxy.
			/// </summary>
			public MemberProxy<ISqlStatement> GetStatSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, ISqlStatement>(this, builder => ref builder.stat);
			}

			/// <summary>
			/// The locking list comes from lockingBuilder if one exists, otherwise from the stored
			/// sequence. With an origin, both children go to Copy, where a null keeps the origin's
			/// value. Without one, they go to TdEmit.Instance.LockingTransaction, and any
			/// ArgumentNullException is rethrown as the builder's missing-member exception.
			/// </summary>
			protected override TdLockingTransaction BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(((BaseBuilder<Sequence<TdLocking>>)lockingBuilder)?.Build() ?? locking, stat.GetValue(), CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.LockingTransaction(stat.GetValue(), ((BaseBuilder<Sequence<TdLocking>>)lockingBuilder)?.Build() ?? locking);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
