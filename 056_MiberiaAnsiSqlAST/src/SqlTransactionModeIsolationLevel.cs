/*
 * Models an immutable transaction mode made of the Isolation and Level keywords followed by an
 * isolation level node. The keywords are fixed per node: Copy reuses them, and the Builder exposes
 * only IsolationLevel, which it holds in a Member slot that can take a finished node or a child
 * builder. The internal constructors null-check every member, while the protected filler
 * constructor used by the serializer's CreateObject assigns them as given; GetSlot, WriteChildren
 * and CreateObject share the order Isolation, Level, IsolationLevel.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
	public class SqlTransactionModeIsolationLevel: SqlTransactionMode
	{

		/// <summary>
		/// Chaining through MemberValidation in the argument list rejects nulls before the
		/// protected constructor assigns anything; for example, a null isolationLevel throws
		/// ArgumentNullException naming the IsolationLevel field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlTransactionModeIsolationLevel(SqlKeyword isolation, SqlKeyword level, SqlIsolationLevel isolationLevel) : this(MemberValidation(isolation, level, isolationLevel) ? isolation : default, level, isolationLevel, default) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword isolation, SqlKeyword level, SqlIsolationLevel isolationLevel)
		{
			if (isolation is null) throw new ArgumentNullException(nameof(Isolation), $"{nameof(SqlTransactionModeIsolationLevel)} must not contain null members.");
			if (level is null) throw new ArgumentNullException(nameof(Level), $"{nameof(SqlTransactionModeIsolationLevel)} must not contain null members.");
			if (isolationLevel is null) throw new ArgumentNullException(nameof(IsolationLevel), $"{nameof(SqlTransactionModeIsolationLevel)} must not contain null members.");
			return true;
		}

		#pragma warning disable RCS1163, IDE0060
		/// <summary>
		/// Plain assignment with no checks; the int exists only to keep this signature apart from
		/// the validating constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlTransactionModeIsolationLevel(SqlKeyword isolation, SqlKeyword level, SqlIsolationLevel isolationLevel, int __filler) : base(0)
		{
			this.Isolation = isolation;
			this.Level = level;
			this.IsolationLevel = isolationLevel;
		}

		/// <summary>
		/// Same validation as above, but chains to the location-aware constructor, which passes the
		/// location on to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlTransactionModeIsolationLevel(SqlKeyword isolation, SqlKeyword level, SqlIsolationLevel isolationLevel, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(isolation, level, isolationLevel) ? isolation : default, level, isolationLevel) { }

		[ExcludeFromCodeCoverage]
		protected SqlTransactionModeIsolationLevel(ref LocationInfo locationInfo, SqlKeyword isolation, SqlKeyword level, SqlIsolationLevel isolationLevel) : base(ref locationInfo, false)
		{
			this.Isolation = isolation;
			this.Level = level;
			this.IsolationLevel = isolationLevel;
		}

		/// <summary>
		/// Lets derived types choose the error flag themselves without assigning any children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlTransactionModeIsolationLevel(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal SqlTransactionModeIsolationLevel(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal SqlTransactionModeIsolationLevel(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected SqlTransactionModeIsolationLevel(PlainAtom node) : base(node) { }
		#pragma warning restore RCS1163, IDE0060

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.TransactionModeIsolationLevel;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// A switch maps 0, 1 and 2 to the three fields in declaration order; any other index
			// throws ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(this.Isolation);
				case 1: return slot.Fill(this.Level);
				case 2: return slot.Fill(this.IsolationLevel);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<SqlTransactionModeIsolationLevel, Builder>
		{
			protected override SqlTransactionModeIsolationLevel CreateErrorNode(ref LocationInfo location) { return new SqlTransactionModeIsolationLevel(ref location); }
			protected override SqlTransactionModeIsolationLevel CreateErrorNode(Sequence<PlainAtom> text) { return new SqlTransactionModeIsolationLevel(text); }
			public override Builder CreateBuilder(SqlTransactionModeIsolationLevel node) { return new Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<SqlTransactionModeIsolationLevel, Builder> Factory => factory ?? (factory = new NodeFactory());
		private static NodeFactory factory;

		/// <summary>
		/// Pass an isolation level to swap that child; leaving it null keeps the current one, and
		/// Isolation and Level come across unchanged either way.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlTransactionModeIsolationLevel Copy(SqlIsolationLevel isolationLevel = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var copy = SqlEmit.Instance.CreateTransactionModeIsolationLevel(this.Isolation, this.Level, isolationLevel ?? this.IsolationLevel);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// ctx.Apply is called on all three children, and a new node is created even if none of
		/// them changes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateTransactionModeIsolationLevel(
				ctx.Apply(this.Isolation), ctx.Apply(this.Level), ctx.Apply(this.IsolationLevel));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlTransactionModeIsolationLevel>
		{
			public override long Key => SqlTransactionModeIsolationLevel.uniqueKey;
			protected override void WriteChildren(SqlTransactionModeIsolationLevel node, SerializerContext ctx)
			{
				ctx.Write<SqlKeyword>(node.Isolation);
				ctx.Write<SqlKeyword>(node.Level);
				ctx.Write<SqlIsolationLevel>(node.IsolationLevel);
			}
			/// <summary>
			/// Reads mirror the writes one for one; since arguments evaluate left to right, the
			/// first two Reads become Isolation and Level.
			/// </summary>
			protected override SqlTransactionModeIsolationLevel CreateObject(SerializerContext ctx) { return new SqlTransactionModeIsolationLevel((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlIsolationLevel)ctx.Read(), default); }
		}

		/// <summary>
		/// Isolation and Level are not exposed here, so they come from the origin via Copy or are
		/// left to SqlEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlTransactionModeIsolationLevel>
		{
			private Member<SqlIsolationLevel> isolationLevel;

			/// <summary>
			/// Seeds the member from the origin's IsolationLevel; without an origin the member
			/// stays unset.
			/// </summary>
			public Builder(SqlTransactionModeIsolationLevel origin = null) : base(origin)
			{
				if (origin is {})
				{
					this.isolationLevel.Value = origin.IsolationLevel;
				}
			}

			public override int TypeId => SqlConstants.TransactionModeIsolationLevel;

			public SqlIsolationLevel IsolationLevel
			{
				get { return this.isolationLevel.Value; }
				// Throws on null instead of storing it.
				set { this.isolationLevel.SetValue(value ?? throw new ArgumentNullException(nameof(value), "IsolationLevel value can't be null."), this); }
			}
			
			public TBuilder GetIsolationLevelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlIsolationLevel
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The ref hands the base helper the member field itself, so whatever it stores
				// there is what BuildImpl later reads.
				return this.GetBuilder<SqlIsolationLevel, TNode, TBuilder>(factory, ref this.isolationLevel);
			}

			public void SetIsolationLevelBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlIsolationLevel
			{
				// Stores a child builder in place of a node; BuildImpl obtains the value through
				// GetValue.
				this.isolationLevel.SetBuilder(builder, this);
			}

			public MemberProxy<SqlIsolationLevel> GetIsolationLevelSlot()
			{
				// The cast to MemberAccessor fixes the lambda's delegate type, and the ref return
				// lets the proxy act on the target builder's own field.
				return BaseBuilder.CreateMemberProxy(this, (MemberAccessor<SqlIsolationLevel, Builder>)((Builder builder) => ref builder.isolationLevel));
			}

			/// <summary>
			/// An origin turns the build into Copy with the current member value, where null falls
			/// back to the origin's child; otherwise SqlEmit builds the node, and an
			/// ArgumentNullException is rethrown through GetMissingMemberException.
			/// </summary>
			protected override SqlTransactionModeIsolationLevel BuildImpl()
			{
				if (this.Origin is {})
				{
					return this.Origin.Copy(this.isolationLevel.GetValue(), CopyTrackerToken);
				}
				else
				{
					try
					{
						return SqlEmit.Instance.TransactionModeIsolationLevel(
							this.isolationLevel.GetValue(), this.Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}

		public readonly SqlKeyword Isolation;
		public readonly SqlKeyword Level;
		public readonly SqlIsolationLevel IsolationLevel;
		
		private const long uniqueKey = 639276723486040519L;
		public const string NodeName = "TransactionModeIsolationLevel";
	}
}
