/*
 * Models the T-SQL CHECKPOINT statement as an immutable statement node with a required keyword and
 * an optional duration expression. Every constructor touches the static InitToken, which the
 * static constructor takes from TSqlLanguageServices. GetSlot, the nested Serializer and Replace
 * all handle Checkpoint before Duration. The nested Builder holds only the duration, as a plain
 * value or as a nested builder, and builds either by copying its origin node or through TSqlEmit.
 */
namespace Miberia.Transact.Sql.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using Zenletia.Common;
	using Zenletia.Common.Tools;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Miberia.Assessment.AssessmentMode.Attributes;
	using Miberia.AnsiSql.AST;

	/// <summary>
	/// <para>
	/// +---------------------+--------------+--------+
	/// | Name                | Type         | Common |
	/// +---------------------+--------------+--------+
	/// | Checkpoint          | TSqlKeyword  | False  |
	/// | Duration            | SqlExpr      | False  |
	/// +---------------------+--------------+--------+
	/// +------------------------------------------------------+
	/// | CheckpointStat(Checkpoint, Duration?)                |
	/// |    this = SqlFactory .CreateStat( TSqlConstants      |
	/// |     . CheckpointStat , seq =                         |
	/// |      List (MergeInstruction , GetOrEmpty (builder 0) |
	/// |     )) if builder 1 == null ;                        |
	/// |    this = SqlFactory . CreateStat ( TSqlConstants .  |
	/// |     CheckpointStat , seq = List ( MergeInstruction , |
	/// |      builder 0 . Items[ 0 ] , GetOrEmpty (builder 1) |
	/// |     )) ;                                             |
	/// +------------------------------------------------------+
	/// </para>
	/// </summary>
	[GrammarElement("CHECKPOINT", true, false)]
	public class TSqlCheckpointStat: SqlStat, ITSqlAst
	{
		/// <summary>
		/// Checkpoint is required; Duration is an Option, so a statement with no duration still has
		/// a valid node.
		/// </summary>
		public readonly TSqlKeyword Checkpoint;
		public readonly Option<SqlExpr> Duration;
		public const string NodeName = "CheckpointStat";

		/// <summary>
		/// The static constructor sets this field, and each instance constructor reads it.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// Both the category "OTHER" and ElementKind.Checkpoint are fixed for every node of this
		/// type.
		/// </summary>
		public string CodeUnitCategory
		{
			get
			{
				return "OTHER";
			}
		}

		public ElementKind GetElementKind()
		{
			return ElementKind.Checkpoint;
		}

		private static NodeFactory factory;

		private const long uniqueKey = 639276723842451548;

		/// <summary>
		/// Only Checkpoint is validated; duration is an Option and is passed through as given.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		internal TSqlCheckpointStat(TSqlKeyword checkpoint, Option<SqlExpr> duration): 
				this(MemberValidation(checkpoint)? (checkpoint): (null), duration, 0)
		{
		}

		[ExcludeFromCodeCoverage()]
		private static bool MemberValidation(TSqlKeyword checkpoint)
		{
			string __memberName =
				checkpoint == null ? "Checkpoint":
                       null;
			if (__memberName != null)
			{
				throw new System.ArgumentNullException(__memberName, "TSqlCheckpointStat must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage()]
		protected TSqlCheckpointStat(TSqlKeyword checkpoint, Option<SqlExpr> duration, int __filler): base(0)
		{
			// Discarding the read of InitToken ties every construction path to this type's static
			// constructor, which pulls in TSqlLanguageServices.InitToken.
			_ = TSqlCheckpointStat.InitToken;
			this.Checkpoint = checkpoint;
			this.Duration = duration;
		}

		[ExcludeFromCodeCoverage()]
		internal TSqlCheckpointStat(TSqlKeyword checkpoint, Option<SqlExpr> duration, ref LocationInfo locationInfo): 
				this(ref locationInfo, 
				              (MemberValidation(checkpoint))? (checkpoint): (null), 
				              duration)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected TSqlCheckpointStat(ref LocationInfo locationInfo, TSqlKeyword checkpoint, Option<SqlExpr> duration): base(ref locationInfo, false)
		{
			_ = TSqlCheckpointStat.InitToken;
			this.Checkpoint = checkpoint;
			this.Duration = duration;
		}

		/// <summary>
		/// Error-node constructors leave Checkpoint null and Duration at its default; they pass
		/// through the error flag or true to the base.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected TSqlCheckpointStat(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
			_ = TSqlCheckpointStat.InitToken;
		}

		[ExcludeFromCodeCoverage()]
		protected internal TSqlCheckpointStat(Sequence<PlainAtom> text): base(text)
		{
			_ = TSqlCheckpointStat.InitToken;
		}

		[ExcludeFromCodeCoverage()]
		protected internal TSqlCheckpointStat(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
			_ = TSqlCheckpointStat.InitToken;
		}

		[ExcludeFromCodeCoverage()]
		protected TSqlCheckpointStat(PlainAtom node): base(node)
		{
			_ = TSqlCheckpointStat.InitToken;
		}

		[ExcludeFromCodeCoverage()]
		protected override int AstType
		{
			get
			{
				return TSqlConstants.CheckpointStat;
			}
		}

		/// <summary>
		/// Slot 1 is filled by the Option itself, so the slot count stays at 2 whether or not a
		/// duration is present.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(this.Checkpoint);
			}

			if (index == 1)
			{
				return this.Duration.Fill(ref slot);
			}

			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage()]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		[ExcludeFromCodeCoverage()]
		public static Factory<TSqlCheckpointStat, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// The parameter is a nullable Option, so null means keep this.Duration, while any supplied
		/// Option, even an empty one, replaces it; Checkpoint is always kept.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public TSqlCheckpointStat Copy(Option<SqlExpr>? duration = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TSqlEmit.Instance.CreateCheckpointStat(
					this.Checkpoint,
					duration == null ? this.Duration : duration.Value);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext context)
		{
			// The replacer context is applied to both the keyword and the optional duration before
			// the new statement is built.
			return TSqlEmit.Instance.CreateCheckpointStat(
					context.Apply(this.Checkpoint),
					context.Apply(this.Duration));
		}

		[ExcludeFromCodeCoverage()]
		public override LanguageServices Services
		{
			get
			{
				return TSqlLanguageServices.Instance;
			}
		}

		/// <summary>
		/// Reading TSqlLanguageServices.InitToken here means that type's static initialization has
		/// run before the first node of this type is constructed.
		/// </summary>
		static TSqlCheckpointStat()
		{
			InitToken = TSqlLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage()]
		class NodeFactory : Factory<TSqlCheckpointStat, Builder>
		{
			protected override TSqlCheckpointStat CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlCheckpointStat(ref location);
			}

			protected override TSqlCheckpointStat CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlCheckpointStat(text);
			}

			public override Builder CreateBuilder(TSqlCheckpointStat node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage()]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<TSqlCheckpointStat>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Duration serializes itself as an Option; CreateObject must read in this same order,
			/// keyword first.
			/// </summary>
			protected override void WriteChildren(TSqlCheckpointStat node, SerializerContext context)
			{
				context.Write(node.Checkpoint);
				node.Duration.Serialize(context);
			}

			protected override TSqlCheckpointStat CreateObject(SerializerContext context)
			{
				// The unvalidated constructor is used, so a null keyword read from the stream is
				// not rejected here.
				return new TSqlCheckpointStat(
						(TSqlKeyword)(context.Read()),
						Option<SqlExpr>.Read(context), 0);
			}
		}

		/// <summary>
		/// A builder class for TSqlCheckpointStat.
		/// </summary>		
		[ExcludeFromCodeCoverage()]
		public new class Builder: CompoundBuilder<TSqlCheckpointStat>
		{
			public override int TypeId
			{
				get
				{
					return TSqlConstants.CheckpointStat;
				}
			}

			/// <summary>
			/// A Member slot that can hold either a finished SqlExpr or a nested builder for one.
			/// </summary>
			private Member<SqlExpr> duration;
			public SqlExpr Duration
			{
				get
				{
					return this.duration.Value;
				}
				set
				{
					this.duration.SetValue(value, this);
				}
			}

			/// <summary>
			/// Creates or reuses a nested builder for the duration in the shared Member slot, so
			/// later edits go through that builder.
			/// </summary>
			public TBuilder GetDurationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode: SqlExpr
					where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.duration);
			}

			public void SetDurationBuilder<TNode>(IAstBuilder<TNode> builder)
					where TNode: SqlExpr
			{
				this.duration.SetBuilder(builder, this);
			}

			/// <summary>
			/// The proxy reaches the duration slot through a ref to the builder's field, so writes
			/// through it change this builder's state.
			/// </summary>
			public MemberProxy<SqlExpr> GetDurationSlot()
			{
				return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.duration);
			}

			/// <summary>
			/// Duration is copied from the origin only when present; otherwise the Member stays
			/// empty.
			/// </summary>
			public Builder(TSqlCheckpointStat origin = null): base(origin)
			{
				if (origin != null)
				{
					if (origin.Duration.HasValue)
					{
						this.duration.Value = origin.Duration.Value;
					}
				}
			}

			/// <summary>
			/// A nested duration builder takes precedence: its Build() result is used, and Value
			/// only when no builder is set. With an origin, the result is wrapped in Option.New and
			/// always passed, so it replaces the origin's duration.
			/// </summary>
			protected override TSqlCheckpointStat BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						Option.New(this.duration.Builder?.Build() ?? this.duration.Value),
						this.CopyTrackerToken);
				}

				try
				{
					return TSqlEmit.Instance.CheckpointStat(this.duration.Builder?.Build() ?? this.duration.Value, this.Comments);
				}
				catch (ArgumentNullException __exception)
				{
					throw GetMissingMemberException(__exception);
				}
			}
		}
	}
}
