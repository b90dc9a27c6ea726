/*
 * Models one move-table-partition action of an ALTER TABLE statement as an immutable syntax-tree
 * node holding the Move and Partition keywords, a partition name, a sequence of option clauses and
 * an optional Online keyword. The internal constructors check that the four required members are
 * non-null before chaining to protected constructors that only store fields. Copy, Replace and the
 * nested Builder all produce new nodes through OraEmit rather than mutating this one. The
 * Serializer writes and reads the five children in the same order GetSlot exposes them, and
 * NodeFactory supplies error nodes and builders to the shared AST infrastructure.
 */
using Miberia.AnsiSql.AST;
using System;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
	public class OraMoveTablePartitionClause : SqlAlterTableAction, IOraAst
	{
		public const string NodeName = "MoveTablePartitionClause";
		public readonly SqlKeyword Move;
		public readonly SqlKeyword Partition;
		public readonly SqlName PartitionName;
		public readonly Sequence<SqlClause> Options;
		/// <summary>
		/// Empty when the Online keyword is absent; Copy and the Builder expose it as a bool? where
		/// true means the keyword is present.
		/// </summary>
		public readonly Option<OraKeyword> Online;

		/// <summary>
		/// The static constructor copies OraLanguageServices.InitToken here, so that type is
		/// initialized no later than this one; every instance constructor reads the field for the
		/// same reason.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;
		private static NodeFactory factory;
		private const long uniqueKey = 639276723778269891L;

		static OraMoveTablePartitionClause()
		{
			InitToken = OraLanguageServices.InitToken;
		}

		/// <summary>
		/// The conditional runs MemberValidation before the chained constructor; validation either
		/// throws or returns true, so move itself is always what gets passed on.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraMoveTablePartitionClause(SqlKeyword move, SqlKeyword partition, SqlName partitionName, Sequence<SqlClause> options, Option<OraKeyword> online)
			: this(MemberValidation(move, partition, partitionName, options) ? move : null, partition, partitionName, options, online, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword move, SqlKeyword partition, SqlName partitionName, Sequence<SqlClause> options)
		{
			// Only the first null member in declaration order is named, e.g. move and options both
			// null report "Move"; Online is an Option and is not checked.
			string missing = move == null ? "Move"
				: partition == null ? "Partition"
				: partitionName == null ? "PartitionName"
				: options == null ? "Options"
				: null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "OraMoveTablePartitionClause must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The unused __filler only separates this overload from the validating one with the same
		/// five members; the Serializer calls it directly, so deserialized nodes skip validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraMoveTablePartitionClause(SqlKeyword move, SqlKeyword partition, SqlName partitionName, Sequence<SqlClause> options, Option<OraKeyword> online, int __filler)
			: base(0)
		{
			_ = InitToken;
			Move = move;
			Partition = partition;
			PartitionName = partitionName;
			Options = options;
			Online = online;
		}

		[ExcludeFromCodeCoverage]
		internal OraMoveTablePartitionClause(SqlKeyword move, SqlKeyword partition, SqlName partitionName, Sequence<SqlClause> options, Option<OraKeyword> online, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(move, partition, partitionName, options) ? move : null, partition, partitionName, options, online)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraMoveTablePartitionClause(ref LocationInfo locationInfo, SqlKeyword move, SqlKeyword partition, SqlName partitionName, Sequence<SqlClause> options, Option<OraKeyword> online)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Move = move;
			Partition = partition;
			PartitionName = partitionName;
			Options = options;
			Online = online;
		}

		/// <summary>
		/// Error-node constructors leave every member null, so code reading Move, PartitionName or
		/// Options must expect null on such nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraMoveTablePartitionClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraMoveTablePartitionClause(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraMoveTablePartitionClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraMoveTablePartitionClause(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.MoveTablePartitionClause; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order is Move, Partition, PartitionName, Options, Online and must agree with
			// SlotCount and with the Serializer's write and read order.
			switch (index)
			{
				case 0:
					return slot.Fill((Atom)Move);
				case 1:
					return slot.Fill((Atom)Partition);
				case 2:
					return slot.Fill((ICompound)PartitionName);
				case 3:
					return Options.Fill(ref slot);
				case 4:
					return Online.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 5; }
		}

		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraMoveTablePartitionClause, Builder> Factory
		{
			// Created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public OraMoveTablePartitionClause Copy(SqlName partitionName = null, Sequence<SqlClause> options = null, bool? online = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null online keeps the current Option; true yields the Online keyword and false
			// yields an empty Option, e.g. Copy(online: false) drops the keyword.
			Option<OraKeyword> newOnline = online.HasValue
				? (online.Value ? (Option<OraKeyword>)(OraKeyword)Keyword.Online : (Option<OraKeyword>)Option.Empty)
				: Online;
			// Null arguments keep the current partition name and options; Move and Partition are
			// always carried over from this node.
			OraMoveTablePartitionClause result = OraEmit.Instance.CreateMoveTablePartitionClause(Move, Partition, partitionName ?? PartitionName, options ?? Options, newOnline);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child is passed through the replacer context and a new node is emitted from the
			// results, so the replacement is a fresh node, not an edit of this one.
			return OraEmit.Instance.CreateMoveTablePartitionClause(
				ctx.Apply<SqlKeyword>(Move),
				ctx.Apply<SqlKeyword>(Partition),
				ctx.Apply<SqlName>(PartitionName),
				ctx.Apply<SqlClause>(Options),
				ctx.Apply<OraKeyword>(Online));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return OraLanguageServices.Instance; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraMoveTablePartitionClause, Builder>
		{
			protected override OraMoveTablePartitionClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraMoveTablePartitionClause(ref location);
			}

			protected override OraMoveTablePartitionClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraMoveTablePartitionClause(text);
			}

			public override Builder CreateBuilder(OraMoveTablePartitionClause node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraMoveTablePartitionClause>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Options and Online serialize themselves after the three single children;
			/// CreateObject must read them back in this exact order.
			/// </summary>
			protected override void WriteChildren(OraMoveTablePartitionClause node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Move);
				ctx.Write<SqlKeyword>(node.Partition);
				ctx.Write<SqlName>(node.PartitionName);
				node.Options.Serialize(ctx);
				node.Online.Serialize(ctx);
			}

			protected override OraMoveTablePartitionClause CreateObject(SerializerContext ctx)
			{
				return new OraMoveTablePartitionClause(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					(SqlName)ctx.Read(),
					Sequence<SqlClause>.Read(ctx),
					Option<OraKeyword>.Read(ctx),
					0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraMoveTablePartitionClause>
		{
			/// <summary>
			/// Holds either a partition name or a nested builder for one; GetValue yields whichever
			/// is current.
			/// </summary>
			private BaseBuilder.Member<SqlName> partitionName;
			private Sequence<SqlClause> options;
			private SequenceBuilder<SqlClause> optionsBuilder;
			private bool? online;

			public Builder(OraMoveTablePartitionClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					partitionName.Value = origin.PartitionName;
					options = origin.Options;
					// online becomes true only when the origin has the keyword; otherwise it stays
					// null, which Copy treats as keeping the origin's Online.
					if (origin.Online.HasValue)
					{
						online = origin.Online.HasValue;
					}
				}
			}

			public override int TypeId
			{
				get { return OraConstants.MoveTablePartitionClause; }
			}

			public SqlName PartitionName
			{
				get { return partitionName.Value; }
				// Null is rejected here, so a name can only be cleared by never setting it on a
				// builder without an origin.
				set { partitionName.SetValue(value ?? throw new ArgumentNullException("value", "PartitionName value can't be null."), this); }
			}

			public TBuilder GetPartitionNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref partitionName);
			}

			public void SetPartitionNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				partitionName.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}

			public MemberProxy<SqlName> GetPartitionNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.partitionName);
			}

			public SequenceBuilder<SqlClause> OptionsBuilder
			{
				// The sequence builder is seeded from the current options on first access; once it
				// exists its built result takes precedence in BuildImpl.
				get { return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder<SqlClause>(options)); }
			}

			public Sequence<SqlClause> Options
			{
				get { return options; }
				set
				{
					options = value;
					SetModified();
					// Dropping the sequence builder keeps its older contents from overriding the
					// value just assigned when BuildImpl runs.
					optionsBuilder = null;
				}
			}

			public bool? Online
			{
				get { return online; }
				set
				{
					online = value;
					SetModified();
				}
			}

			protected override OraMoveTablePartitionClause BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, unset members come through as null and Copy keeps the
					// origin's values for them.
					return Origin.Copy(partitionName.GetValue(), optionsBuilder?.Build() ?? options, online, CopyTrackerToken);
				}
				try
				{
					// Without an origin every required member must have been supplied; collected
					// comments are attached to the new node.
					return OraEmit.Instance.MoveTablePartitionClause(partitionName.GetValue(), optionsBuilder?.Build() ?? options, online, Comments);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException from member validation is turned into the builder's
					// missing-member error.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
