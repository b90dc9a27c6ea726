/*
 * Represents a PARTITION BY clause as an immutable syntax node: two required keywords, optional
 * parentheses around a comma-separated list of partitioning levels, and an optional trailing
 * TdWithInsertDelete element. The internal constructors run MemberValidation before handing off to
 * protected constructors that assign the fields, so a null Partition, By or PartitioningLevel
 * throws ArgumentNullException. GetSlot and SlotCount expose the six members by position in
 * grammar order. Copy, Replace and Builder.BuildImpl never mutate a node; they create new ones
 * through TdEmit.Instance. The nested Serializer writes children in the same order CreateObject
 * reads them back.
 */
#pragma warning disable
using System;

using Zenletia.Common.AST;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using ISerializerDelegate = Zenletia.Common.Serialization.ISerializerDelegate;
using System.ComponentModel.Composition;
using Word = Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

using SqlKeyword = Miberia.AnsiSql.AST.SqlKeyword;
using SqlPunctuator = Miberia.AnsiSql.AST.SqlPunctuator;
using SqlComma = Miberia.AnsiSql.AST.SqlComma;

using Miberia.Assessment.AssessmentMode.Attributes;
namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// <BNF id="TdAlterPartitioningPartition" alias="TdAlterPartitioningPartition">
	///     <Choice name="partition" value="SqlKeyword"/>
	///     <Choice name="by" value="SqlKeyword"/>
	///     <Choice name="lpar" value="SqlPunctuator"/>
	///     <Choice name="PartitioningLevel" value="TdPartitioningLevel"/>
	///     <Choice name="rpar" value="SqlPunctuator"/>
	///     <Choice name="firstWith" value="TdWithInsertDelete"/>
	///     <Content>
	///        <NonTerminal name="partition"/>
	///        <NonTerminal name="by"/>
	///        <NonTerminal name="lpar" nullable="true"/>
	///        <NonTerminal name="PartitioningLevel" separator="comma"/>
	///        <NonTerminal name="rpar" nullable="true"/>
	///        <NonTerminal name="firstWith" nullable="true"/>
	///     </Content>
	/// </BNF>
	/// </summary>
	[Category("DDL Content", true, false)]
	[GrammarElement("[Create Table] PARTITION BY", true, false)]
	public class TdAlterPartitioningPartition : TdAlterPartitioning
	{
		#region Members
		public readonly SqlKeyword Partition;
		public readonly SqlKeyword By;
		/// <summary>
		/// An empty Option means the parenthesis is absent. Lpar and Rpar are stored independently
		/// of each other.
		/// </summary>
		public readonly Option<SqlPunctuator> Lpar;
		public readonly Sequence<TdPartitioningLevel, SqlComma> PartitioningLevel;
		public readonly Option<SqlPunctuator> Rpar;
		public readonly Option<TdWithInsertDelete> FirstWith;
		#endregion

		/// <summary>
		/// Node name associated with <c>TdAlterPartitioningPartition</c>
		/// </summary>
		public const string NodeName = "AlterPartitioningPartition";

		/// <summary>
		/// Created on the first read of the Factory property and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to identify this node type to the serialization layer.
		/// </summary>
		private const long uniqueKey = 639276723623387741L;

        /// <summary>
        /// The ternary calls MemberValidation only for its effect: it either throws or returns
        /// true, so partition is always passed through unchanged. The trailing default(Int32)
        /// selects the protected overload, which assigns the fields after base(0).
        /// </summary>
        [ExcludeFromCodeCoverage]
		internal TdAlterPartitioningPartition(SqlKeyword partition, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<TdPartitioningLevel, SqlComma> partitioningLevel, Option<SqlPunctuator> rpar, Option<TdWithInsertDelete> firstWith)
            :this((MemberValidation(partition, by, partitioningLevel) ? partition : default(SqlKeyword)), by, lpar, partitioningLevel, rpar, firstWith, default(Int32))
		{
		}
        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(SqlKeyword partition, SqlKeyword by, Sequence<TdPartitioningLevel, SqlComma> partitioningLevel)
        {
            // The first null member in the order Partition, By, PartitioningLevel names the
            // exception. For example, if both By and PartitioningLevel are null, "By" is reported.
            // Lpar, Rpar and FirstWith are Options and are not checked.
            string memberName = 
                (object)partition == null ? "Partition"
                : (object)by == null ? "By"
                : (object)partitioningLevel == null ? "PartitioningLevel"
                : default(string);
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "TdAlterPartitioningPartition must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// __filler only gives this overload a signature distinct from the internal one. It assigns
        /// the fields without validation, and Serializer.CreateObject reaches it by passing
        /// default(Int32).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAlterPartitioningPartition(SqlKeyword partition, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<TdPartitioningLevel, SqlComma> partitioningLevel, Option<SqlPunctuator> rpar, Option<TdWithInsertDelete> firstWith, Int32 __filler)
            : base(0)
        {
            Partition = partition;
            By = by;
            Lpar = lpar;
            PartitioningLevel = partitioningLevel;
            Rpar = rpar;
            FirstWith = firstWith;
        }

        /// <summary>
        /// Follows the same validate-then-delegate pattern, forwarding locationInfo by reference to
        /// a base constructor with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAlterPartitioningPartition(SqlKeyword partition, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<TdPartitioningLevel, SqlComma> partitioningLevel, Option<SqlPunctuator> rpar, Option<TdWithInsertDelete> firstWith, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(partition, by, partitioningLevel) ? partition : default(SqlKeyword)), by, lpar, partitioningLevel, rpar, firstWith)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdAlterPartitioningPartition(ref LocationInfo locationInfo, SqlKeyword partition, SqlKeyword by, Option<SqlPunctuator> lpar, Sequence<TdPartitioningLevel, SqlComma> partitioningLevel, Option<SqlPunctuator> rpar, Option<TdWithInsertDelete> firstWith)
            : base(ref locationInfo, false)
        {
            Partition = partition;
            By = by;
            Lpar = lpar;
            PartitioningLevel = partitioningLevel;
            Rpar = rpar;
            FirstWith = firstWith;
        }
        
        /// <summary>
        /// Builds an error node whose members all keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAlterPartitioningPartition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }



        /// <summary>
        /// Used by NodeFactory.CreateErrorNode to wrap raw text as an error node with default
        /// members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdAlterPartitioningPartition(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passes isError true to the base constructor, so this overload always yields an error
        /// node; NodeFactory uses it for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdAlterPartitioningPartition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAlterPartitioningPartition(PlainAtom node)
            : base(node)
        {
        }

        #region Base Overrides
        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        {
            get
            {
                return TdConstants.AlterPartitioningPartition;
            }
        }
        /// <summary>
        /// Indices 0 to 5 follow grammar order and must agree with SlotCount. The required keywords
        /// fill the slot directly, while the Option and Sequence members fill it themselves. Any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Partition);
                case 1:
                    return slot.Fill(By);
                case 2:
                    return Lpar.Fill(ref slot);
                case 3:
                    return PartitioningLevel.Fill(ref slot);
                case 4:
                    return Rpar.Fill(ref slot);
                case 5:
                    return FirstWith.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        {
            get
            {
                return 6;
            }
        }
        #endregion

        #region AST State Properties
        [ExcludeFromCodeCoverage]
        public static Factory<TdAlterPartitioningPartition, TdAlterPartitioningPartition.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        #endregion

		#region Copy Method
        /// <summary>
        /// Partition and By are always taken from this node, so Copy cannot change them. For lpar
        /// and rpar, null keeps the current value, true inserts a new punctuator token and false
        /// removes it. For example, Copy(lpar: false) gives an empty Lpar and leaves Rpar as it
        /// was. For firstWith, null keeps the current value, and any supplied Option, including an
        /// empty one, replaces it. TrackCopy records the result against trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public TdAlterPartitioningPartition Copy(Nullable<Boolean> lpar = null, Sequence<TdPartitioningLevel, SqlComma> partitioningLevel = null, Nullable<Boolean> rpar = null, Nullable<Option<TdWithInsertDelete>> firstWith = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdEmit.Instance.CreateAlterPartitioningPartition(Partition, By, (lpar.HasValue ? (lpar.Value ? (Option<SqlPunctuator>)((SqlPunctuator)(Miberia.AnsiSql.AST.Punctuator.Lpar)) : Option.Empty) : this.Lpar), (partitioningLevel ?? this.PartitioningLevel), (rpar.HasValue ? (rpar.Value ? (Option<SqlPunctuator>)((SqlPunctuator)(Miberia.AnsiSql.AST.Punctuator.Rpar)) : Option.Empty) : this.Rpar), (firstWith.HasValue ? (firstWith.Value) : this.FirstWith));
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		#endregion

        #region Replacement Methods
        /// <summary>
        /// Passes every member through ctx.Apply in slot order and emits a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateAlterPartitioningPartition(ctx.Apply(Partition), ctx.Apply(By), ctx.Apply(Lpar), ctx.Apply(PartitioningLevel), ctx.Apply(Rpar), ctx.Apply(FirstWith));
        }

        #endregion
        #region Node Factory
        /// <summary>
        /// Supplies error nodes and builders for the Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdAlterPartitioningPartition, TdAlterPartitioningPartition.Builder>
        {
            protected override TdAlterPartitioningPartition CreateErrorNode(ref LocationInfo location)
            {
                return new TdAlterPartitioningPartition(ref location);
            }
            protected override TdAlterPartitioningPartition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAlterPartitioningPartition(text);
            }
            public override TdAlterPartitioningPartition.Builder CreateBuilder(TdAlterPartitioningPartition node)
            {
                return new TdAlterPartitioningPartition.Builder(node);
            }
        }
        #endregion
        #region Serialization Code
        /// <summary>
        /// The Export attribute registers this class as an ISerializerDelegate for discovery
        /// through composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdAlterPartitioningPartition>
        {
            public override Int64 Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// The write order Partition, By, Lpar, PartitioningLevel, Rpar, FirstWith must match
            /// the read order in CreateObject. Changing one without the other corrupts
            /// round-tripping.
            /// </summary>
            protected override void WriteChildren(TdAlterPartitioningPartition node, SerializerContext ctx)
            {
                ctx.Write((SqlKeyword)(node.Partition));
                ctx.Write((SqlKeyword)(node.By));
                node.Lpar.Serialize(ctx);
                node.PartitioningLevel.Serialize(ctx);
                node.Rpar.Serialize(ctx);
                node.FirstWith.Serialize(ctx);
            }
            protected override TdAlterPartitioningPartition CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the two ctx.Read calls consume
                // Partition and then By.
                return new TdAlterPartitioningPartition(((SqlKeyword)(ctx.Read())), ((SqlKeyword)(ctx.Read())), Option<SqlPunctuator>.Read(ctx), Sequence<TdPartitioningLevel, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<TdWithInsertDelete>.Read(ctx), default(Int32));
            }
        }
        #endregion
        #region Builder Definition
        [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdAlterPartitioningPartition>
		{
			#region Constructors

			/// <summary>
			/// lpar and rpar are set only when the origin has that parenthesis, and then become
			/// true. A later Copy call therefore creates a new punctuator token instead of reusing
			/// the origin's. When a parenthesis is absent, the flag stays null, which Copy treats
			/// as keeping the existing empty Option.
			/// </summary>
			public Builder(TdAlterPartitioningPartition origin = null)
				: base(origin)
			{
				if ((object)origin != null)
				{
					if (origin.Lpar.HasValue)
					{
						this.lpar = new Nullable<Boolean>(origin.Lpar.HasValue);
					}
					this.partitioningLevel = origin.PartitioningLevel;
					if (origin.Rpar.HasValue)
					{
						this.rpar = new Nullable<Boolean>(origin.Rpar.HasValue);
					}
					if (origin.FirstWith.HasValue)
					{
						// When the origin has no FirstWith, the member keeps its default value.
						firstWith.Value = origin.FirstWith.Value;
					}
				}
			}
			#endregion
			#region Properties
			public override int TypeId
			{
				get
				{
					return TdConstants.AlterPartitioningPartition;
				}
			}
			public Nullable<Boolean> Lpar
			{
				get
				{
					return this.lpar;
				}
				set
				{
					lpar = value;
					this.SetModified();
				}
			}

            /// <summary>
            /// Created lazily and seeded from the current partitioningLevel. When this builder
            /// exists, BuildImpl uses its output in preference to the plain field.
            /// </summary>
            public SequenceBuilder<TdPartitioningLevel, SqlComma> PartitioningLevelBuilder
            {
                get
                {
                    return partitioningLevelBuilder ?? (partitioningLevelBuilder = this.CreateSequenceBuilder<TdPartitioningLevel, SqlComma>(partitioningLevel));
                }
            }
			/// <summary>
			/// The setter discards any sequence builder, so BuildImpl then uses the assigned
			/// sequence rather than earlier builder edits.
			/// </summary>
			public Sequence<TdPartitioningLevel, SqlComma> PartitioningLevel
			{
				get
				{
					return this.partitioningLevel;
				}
				set
				{
					partitioningLevel = value;
					this.SetModified();
                    this.partitioningLevelBuilder = null;
				}
			}
			public Nullable<Boolean> Rpar
			{
				get
				{
					return this.rpar;
				}
				set
				{
					rpar = value;
					this.SetModified();
				}
			}
			/// <summary>
			/// The getter returns only the stored value. A builder set through SetFirstWithBuilder
			/// is not reflected here, although BuildImpl gives it precedence.
			/// </summary>
			public TdWithInsertDelete FirstWith
			{
				get
				{
					return this.firstWith.Value;
				}
				set
				{
					this.firstWith.SetValue(value, this);
				}
			}
			/// <summary>
			/// Passes firstWith by reference so the base builder can create and attach a nested
			/// builder for that member.
			/// </summary>
			public TBuilder GetFirstWithBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				 where TNode : TdWithInsertDelete
				 where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdWithInsertDelete, TNode, TBuilder>(factory, ref firstWith);
			}
			public void SetFirstWithBuilder<TNode>(IAstBuilder<TNode> builder)
				 where TNode : TdWithInsertDelete
			{
				firstWith.SetBuilder(builder, this);
			}

			/// <summary>
			/// The proxy reads and writes the firstWith field through a ref-returning accessor.
			/// </summary>
			public MemberProxy<TdWithInsertDelete> GetFirstWithSlot()
			{
				return CreateMemberProxy<TdAlterPartitioningPartition.Builder, TdWithInsertDelete>(this, b => ref b.firstWith);
			}

			#endregion
			#region Protected Methods
			/// <summary>
			/// With an origin, the node is built through Copy: Partition and By come from the
			/// origin, null lpar and rpar keep the origin's parentheses, FirstWith is wrapped with
			/// Option.New, and the copy is tracked with CopyTrackerToken. Without an origin, TdEmit
			/// builds a fresh node that also carries Comments, and a null required member is
			/// reported through GetMissingMemberException instead of the raw ArgumentNullException.
			/// </summary>
			protected override TdAlterPartitioningPartition BuildImpl()
			{
				if ((object)this.Origin != null)
				{
					return this.Origin.Copy(this.lpar, this.partitioningLevelBuilder?.Build() ?? this.partitioningLevel, this.rpar, Option.New(firstWith.Builder?.Build() ?? firstWith.Value), this.CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdEmit.Instance.AlterPartitioningPartition(this.lpar, this.partitioningLevelBuilder?.Build() ?? this.partitioningLevel, this.rpar, firstWith.Builder?.Build() ?? firstWith.Value, this.Comments);
					}
					catch (ArgumentNullException e)
					{
						throw GetMissingMemberException(e);
					}
				}
			}
			#endregion
			#region Members

			/// <summary>
			/// Null means no explicit choice was made: in copy mode the origin's parenthesis is
			/// kept, and otherwise the null is passed on to TdEmit.
			/// </summary>
			private Nullable<Boolean> lpar;
            private Sequence<TdPartitioningLevel, SqlComma> partitioningLevel;
            private SequenceBuilder<TdPartitioningLevel, SqlComma> partitioningLevelBuilder;
			private Nullable<Boolean> rpar;
			private Member<TdWithInsertDelete> firstWith;
			#endregion

		}
        #endregion

    }
}
