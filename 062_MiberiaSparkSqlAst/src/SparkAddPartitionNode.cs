/*
 * Defines an immutable syntax-tree node for the ALTER TABLE action that adds partitions. It holds
 * an ADD keyword, an optional clause of type SqlIfNotExists stored as IfExists, and a sequence of
 * partition locations. Generic tree code reaches these children by slot index 0 to 2 in that
 * order, and the serializer writes and reads them in the same order. New instances come from
 * SparkEmit, Copy, Replace or the nested Builder. The Builder collects edits, then either copies
 * its origin node or asks SparkEmit for a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.Spark.Sql.Ast
{
    [Category("DDL Content", true, false)]
    [GrammarElement("ADD PARTITION", true, false)]
    public partial class SparkAddPartition : SqlAlterTableAction, ISparkAst
    {
/// <summary>
/// Required keyword. Copy always reuses it, and Builder exposes no member for it, so edits made
/// through either keep the existing keyword.
/// </summary>
public readonly SqlKeyword Add;

/// <summary>
/// Can hold no value when the clause is absent. Its element type is SqlIfNotExists even though the
/// field is named IfExists.
/// </summary>
public readonly Option<SqlIfNotExists> IfExists;

public readonly Sequence<SparkPartitionLocation> PartitionLocations;


	    public const string NodeName = "AddPartition";

		// Extern properties
		public override LanguageServices Services {
		    // Every instance reports the shared SparkLanguageServices singleton.
		    get { return SparkLanguageServices.Instance; }
		}
	}

    public partial class SparkAddPartition
    {
        protected override int AstType
        {
            get
            {
                return SparkConstants.AddPartition;
            }
        }

        /// <summary>
        /// The slot order here (Add, IfExists, PartitionLocations) must agree with SlotCount below.
        /// Any index outside 0 to 2 throws ArgumentException rather than returning an empty slot.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Add);
                case 1: return IfExists.Fill(ref slot);
                case 2: return PartitionLocations.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount {get { return 3; }}

        /// <summary>
        /// The factory is created on first access and then cached in the static field.
        /// </summary>
        public static Factory<SparkAddPartition, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Each argument left null keeps the current member, so Copy(partitionLocations: seq) keeps
        /// Add and IfExists. Because ifExists is a nullable Option, passing an Option with no value
        /// clears the clause, while passing null keeps it. TrackCopy then links the new node to
        /// this one through the optional token source.
        /// </summary>
        public SparkAddPartition Copy(Option<SqlIfNotExists>? ifExists = null, Sequence<SparkPartitionLocation> partitionLocations = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var output = SparkEmit.Instance.CreateAddPartition(Add, ifExists.HasValue? ifExists.Value: IfExists, partitionLocations ?? PartitionLocations);
            TrackCopy(output, trackerTokenSource);
            return output;
        }

        /// <summary>
        /// Rebuilds the node after applying the replacer context to each child in slot order, so a
        /// replaced child ends up in the new node.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            var output = SparkEmit.Instance.CreateAddPartition(
                ctx.Apply<SqlKeyword>(this.Add)
                , ctx.Apply<SqlIfNotExists>(this.IfExists)
                , ctx.Apply<SparkPartitionLocation>(this.PartitionLocations));

            return output;
        }

        #region Static Constructors

		/// <summary>
		/// Assigned from SparkLanguageServices.InitToken in the static constructor. Constructors
		/// read it into a local, so creating any instance first runs that initialization.
		/// </summary>
		private static readonly Nil InitToken;

        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key. It is used as-is and never computed.
        /// </summary>
        private const long uniqueKey = 639276723765199952L;

        static SparkAddPartition()
        {
            InitToken = SparkLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs inside the constructor chaining expression, so null members throw
        /// before any base construction. Add is checked before PartitionLocations. IfExists is not
        /// checked because it is an Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkAddPartition(SqlKeyword add, Option<SqlIfNotExists> ifExists, Sequence<SparkPartitionLocation> partitionLocations): this(MemberValidation(add, partitionLocations)? add: null, ifExists, partitionLocations, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming the first null member. For example, if both are null
        /// the name is "Add". It only ever returns true, so the ternary at the call site always
        /// passes add through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword add, Sequence<SparkPartitionLocation> partitionLocations)
        {
            var argument = add == null? "Add": partitionLocations == null? "PartitionLocations": null;
            if (argument != null)
            {
                throw new ArgumentNullException(argument, "SparkAddPartition must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Performs no null checks. The serializer and the validated constructor above both reach
        /// the fields through this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkAddPartition(SqlKeyword add, Option<SqlIfNotExists> ifExists, Sequence<SparkPartitionLocation> partitionLocations, int __filler) : base(0)
        {
			var t = InitToken;
            this.Add = add;
			this.IfExists = ifExists;
            this.PartitionLocations = partitionLocations;
		}

        /// <summary>
        /// Same validation as the first internal constructor, but keeps source location information
        /// for the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkAddPartition(SqlKeyword add, Option<SqlIfNotExists> ifExists, Sequence<SparkPartitionLocation> partitionLocations, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(add, partitionLocations)? add: null, ifExists, partitionLocations)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkAddPartition(ref LocationInfo locationInfo, SqlKeyword add, Option<SqlIfNotExists> ifExists, Sequence<SparkPartitionLocation> partitionLocations) : base(ref locationInfo, false)
        {
			var t = InitToken;
            this.Add = add;
			this.IfExists = ifExists;
            this.PartitionLocations = partitionLocations;
		}

        /// <summary>
        /// Error node: members are left at their defaults, so Add and PartitionLocations stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkAddPartition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
			var t = InitToken;
		}

        /// <summary>
        /// Builds a node from raw text atoms and assigns no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkAddPartition(Sequence<PlainAtom> text) : base(text) 
        {
			var t = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkAddPartition(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
        {
			var t = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SparkAddPartition(PlainAtom node) : base(node) 
        {
			var t = InitToken;
        }

        /// <summary>
        /// Lets generic code create error nodes, either from a location (passed to the base as an
        /// error) or from raw text, and hand out Builders for existing nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SparkAddPartition, Builder>
        {
            protected override SparkAddPartition CreateErrorNode(ref LocationInfo location)
            {
                return new SparkAddPartition(ref location);
            }

            protected override SparkAddPartition CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SparkAddPartition(text);
            }

            public override Builder CreateBuilder(SparkAddPartition node)
            {
                return new Builder(node);
            }
        }

        #endregion

		#region Serialization
		/// <summary>
		/// WriteChildren and CreateObject must use the same order (Add, IfExists,
		/// PartitionLocations), or reading back would assign values to the wrong members.
		/// CreateObject uses the unvalidated constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkAddPartition>
		{
			public override long Key { get { return uniqueKey; } } 
			protected override void WriteChildren(SparkAddPartition node, SerializerContext ctx)
			{
				ctx.Write(node.Add);
				node.IfExists.Serialize(ctx);
				node.PartitionLocations.Serialize(ctx);
			}

			protected override SparkAddPartition CreateObject(SerializerContext ctx)
			{
				return new SparkAddPartition((SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), Sequence<SparkPartitionLocation>.Read(ctx), 0);
			}
		}
		#endregion


        /// <summary>
        /// Each member may hold either a plain value or a nested builder. At build time a nested
        /// builder's result takes precedence over the value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkAddPartition>
        {
            private Member<SqlIfNotExists> ifExists;
            private Sequence<SparkPartitionLocation> partitionLocations;
            private SequenceBuilder<SparkPartitionLocation> partitionLocationsBuilder;

            public Builder(SparkAddPartition origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.IfExists.HasValue)
                    {
                        this.ifExists.Value = origin.IfExists.Value;
                    }
                    this.partitionLocations = origin.PartitionLocations;
                }
            }

            public override int TypeId { get { return SparkConstants.AddPartition; } }

            public SqlIfNotExists IfExists
            {
                get { return ifExists.Value; }
                set { ifExists.SetValue(value, this); }
            }

            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder (factory, ref ifExists);
            }

            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
            {
                ifExists.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                return CreateMemberProxy<Builder, SqlIfNotExists>(this, (builder) => ref builder.ifExists);
            }

            public SequenceBuilder<SparkPartitionLocation> PartitionLocationsBuilder
            {
                // Created from the current sequence on first access. Once it exists, BuildImpl
                // uses its result instead of partitionLocations.
                get { return partitionLocationsBuilder ?? (partitionLocationsBuilder = CreateSequenceBuilder<SparkPartitionLocation>(partitionLocations)); }
            }

            public Sequence<SparkPartitionLocation> PartitionLocations
            {
                get { return partitionLocations; }
                // Dropping the sequence builder makes the newly assigned sequence win. Otherwise
                // edits made through an earlier PartitionLocationsBuilder would override it.
                set { 
                    partitionLocations = value; 
                    SetModified(); 
                    this.partitionLocationsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin node, the origin is copied, so the origin's Add keyword is reused.
            /// Without one, SparkEmit creates the node together with the builder's Comments. An
            /// ArgumentNullException, for example when PartitionLocations was never set, is turned
            /// into a missing-member exception for this builder.
            /// </summary>
            protected override SparkAddPartition BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(Option.New<SqlIfNotExists>(ifExists.Builder?.Build() ?? ifExists.Value), partitionLocationsBuilder?.Build() ?? partitionLocations, CopyTrackerToken);
                }

                try 
                { 
                    return SparkEmit.Instance.AddPartition(ifExists.Builder?.Build() ?? ifExists.Value, partitionLocationsBuilder?.Build() ?? partitionLocations, Comments);
                } catch (ArgumentNullException e) {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
