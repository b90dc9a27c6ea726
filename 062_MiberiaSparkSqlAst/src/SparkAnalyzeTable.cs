/*
 * Models a Spark ANALYZE TABLE statement as a syntax tree node with five children in a fixed
 * order: the ANALYZE and TABLE keywords, the table name, an optional partition clause and a
 * compute-statistics child. The internal constructors check that the required children are
 * non-null, then hand off to protected constructors that only assign the readonly fields; the
 * other protected constructors make error nodes from a location or raw text. GetSlot and the
 * nested Serializer both walk the children in the same index order. The Builder holds mutable
 * copies of the name, partition and statistics members, and BuildImpl turns them into a node
 * either by copying an origin node or by emitting a new one through SparkEmit.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Spark.Sql.Ast
{
    [CategoryAttribute("DDL")]
    [GrammarElementAttribute("ANALYZE TABLE")]
    public class SparkAnalyzeTable : SparkCompound, ISqlTopLevelStatement
    {
        public const string NodeName = "AnalyzeTable";
        
        public readonly SqlKeyword Analyze;
        
        public readonly SqlKeyword Table;
        
        public readonly SqlName Name;
        
        /// <summary>
        /// Holds an Option rather than a nullable reference because the partition clause may be
        /// absent, so GetSlot and the serializer delegate filling and writing to the Option itself.
        /// </summary>
        public readonly Option<HvPartitionClause> PartitionClause;
        
        public readonly SparkComputeStatistics ComputeStatistics;
                    
        #region Constructors
        /// <summary>
        /// The check runs inside the constructor initializer because that argument list is
        /// evaluated before any chained constructor. The conditional always yields analyze, since
        /// MemberValidation either returns true or throws. The trailing 0 only selects the
        /// protected overload that takes a filler argument.
        /// </summary>
        internal SparkAnalyzeTable(SqlKeyword analyze, SqlKeyword table, SqlName name, Option<HvPartitionClause> partitionClause, SparkComputeStatistics computeStatistics) 
            : this(
                MemberValidation(analyze, table, name, computeStatistics) ? analyze : null, 
                table, name, partitionClause, computeStatistics,
                0
            )
        {
        }
        
        /// <summary>
        /// Tests the required members in declaration order and reports only the first null one. For
        /// example, a non-null analyze with a null table throws ArgumentNullException naming Table,
        /// even if name is also null. The partition clause is not checked because it is an Option.
        /// </summary>
        private static bool MemberValidation(SqlKeyword analyze, SqlKeyword table, SqlName name, SparkComputeStatistics computeStatistics)
        {
            string argument = null;
            if (analyze == null) argument = nameof(Analyze);
            else if (table == null) argument = nameof(Table);
            else if (name == null) argument = nameof(Name);
            else if (computeStatistics == null) argument = nameof(ComputeStatistics);

            if (argument != null)
                throw new ArgumentNullException(argument, "SparkAnalyzeTable must not contain null members.");

            return true;
        }
        
        /// <summary>
        /// Performs no null checks, so the deserializer can use it directly. The filler parameter
        /// exists only to give this overload a signature distinct from the validating internal one.
        /// </summary>
        protected SparkAnalyzeTable(
            SqlKeyword analyze, SqlKeyword table, SqlName name, Option<HvPartitionClause> partitionClause, SparkComputeStatistics computeStatistics, int __filler) 
            : base(0) 
        {
            Analyze = analyze;
            Table = table;
            Name = name;
            PartitionClause = partitionClause;
            ComputeStatistics = computeStatistics;
        }
                        
        internal SparkAnalyzeTable(
            SqlKeyword analyze, SqlKeyword table, SqlName name, Option<HvPartitionClause> partitionClause, SparkComputeStatistics computeStatistics, ref LocationInfo locationInfo)
            : this(ref locationInfo, 
                  MemberValidation(analyze, table, name, computeStatistics) ? analyze : null, table, name, partitionClause, computeStatistics
            )
        {
        }

        /// <summary>
        /// Passes false for the base error flag, which marks a well-formed node. The error-node
        /// constructors below pass true instead.
        /// </summary>
        protected SparkAnalyzeTable(
            ref LocationInfo locationInfo,
            SqlKeyword analyze, SqlKeyword table, SqlName name, Option<HvPartitionClause> partitionClause, SparkComputeStatistics computeStatistics)
            : base(ref locationInfo, false)
        {
            Analyze = analyze;
            Table = table;
            Name = name;
            PartitionClause = partitionClause;
            ComputeStatistics = computeStatistics;
        }

        /// <summary>
        /// Leaves every child field at its default null or empty value, so callers must not assume
        /// the members are set on error nodes.
        /// </summary>
        protected SparkAnalyzeTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        protected internal SparkAnalyzeTable(Sequence<PlainAtom> text) : base(text)
        {
        }

        protected internal SparkAnalyzeTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected SparkAnalyzeTable(PlainAtom node) : base(node)
        {
        }
        #endregion
        
        protected override int AstType => SparkConstants.AnalyzeTable;
        /// <summary>
        /// Index order 0 to 4 must match SlotCount and the order the Serializer writes, or child
        /// enumeration and round-tripping would disagree.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Analyze);
                case 1: return slot.Fill(Table);
                case 2: return slot.Fill(Name);
                // Lets the Option fill the slot, so an absent partition clause is handled by the
                // Option rather than by passing a null node.
                case 3: return PartitionClause.Fill(ref slot);
                case 4: return slot.Fill(ComputeStatistics);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 5;
        
        /// <summary>
        /// Created lazily on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory = null;
        /// <summary>
        /// Returned as the Serializer's Key so that the serialization framework can match stored
        /// data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723765217766;

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkAnalyzeTable>
        {
            public override long Key => uniqueKey;
            
            /// <summary>
            /// Write order must mirror the read order in CreateObject, since reading is purely
            /// positional with no field names.
            /// </summary>
            protected override void WriteChildren(SparkAnalyzeTable node, SerializerContext ctx)
            {
                ctx.Write(node.Analyze);
                ctx.Write(node.Table);
                ctx.Write(node.Name);
                node.PartitionClause.Serialize(ctx);
                ctx.Write(node.ComputeStatistics);

            }

            /// <summary>
            /// Reads the five children back in written order and uses the filler constructor, so
            /// deserialization skips the null validation that the internal constructors perform.
            /// </summary>
            protected override SparkAnalyzeTable CreateObject(SerializerContext ctx)
            {
                return new SparkAnalyzeTable(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    Option<HvPartitionClause>.Read(ctx),
                    (SparkComputeStatistics)ctx.Read(),
                    0
                );
            }
        }

        /// <summary>
        /// Gets the factory of <see cref="SparkAnalyzeTable"/>
        /// </summary>
        public static Factory<SparkAnalyzeTable, Builder> Factory => factory ?? (factory = new NodeFactory());

        private class NodeFactory : Factory<SparkAnalyzeTable, Builder>
        {
            /// <summary>
            /// Both overloads produce error nodes through constructors that pass true as the base
            /// error flag, with no children assigned.
            /// </summary>
            protected override SparkAnalyzeTable CreateErrorNode(ref LocationInfo location) =>
                new SparkAnalyzeTable(ref location);

            protected override SparkAnalyzeTable CreateErrorNode(Sequence<PlainAtom> text) =>
                new SparkAnalyzeTable(text);

            public override Builder CreateBuilder(SparkAnalyzeTable node) => new Builder(node);
        }
        
        public class Builder : CompoundBuilder<SparkAnalyzeTable>
        {
            private BaseBuilder.Member<SqlName> name;
            private BaseBuilder.Member<HvPartitionClause> partitionClause;
            private BaseBuilder.Member<SparkComputeStatistics> computeStatistics;

            /// <summary>
            /// The builder has no members for the ANALYZE and TABLE keywords. When an origin node
            /// is given, BuildImpl reuses that origin's keywords through Copy.
            /// </summary>
            public Builder(SparkAnalyzeTable origin = null) : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                    // Copies the partition value only when the origin has one, so an absent clause
                    // leaves the builder member unset.
                    if (origin.PartitionClause.HasValue)
                        partitionClause.Value = origin.PartitionClause.Value;

                    computeStatistics.Value = origin.ComputeStatistics;
                }
            }

            public override int TypeId => SparkConstants.AnalyzeTable;

            public SqlName Name
            {
                get => name.Value;
                // The required members reject null here. The PartitionClause setter below accepts
                // null, which is how the optional clause is cleared.
                set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member by reference so that the nested builder that is returned is
                // attached to this member, and its result is used at build time.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this,
                    new BaseBuilder.MemberAccessor<SqlName, Builder>((Builder builder) => ref builder.name));
            }

            public HvPartitionClause PartitionClause
            {
                get => partitionClause.Value;
                set => partitionClause.SetValue(value, this);
            }

            public TBuilder GetPartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : HvPartitionClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<HvPartitionClause, TNode, TBuilder>(factory, ref partitionClause);
            }

            /// <summary>
            /// Shortcut that uses the partition clause's own default factory and builder type.
            /// </summary>
            public HvPartitionClause.Builder GetPartitionClauseBuilder()
            {
                return GetPartitionClauseBuilder<HvPartitionClause, HvPartitionClause.Builder>(HvPartitionClause.Factory);
            }

            public void SetPartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : HvPartitionClause
            {
                partitionClause.SetBuilder((IAstBuilder<HvPartitionClause>)builder, this);
            }

            public MemberProxy<HvPartitionClause> GetPartitionClauseSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, HvPartitionClause>(this,
                    new BaseBuilder.MemberAccessor<HvPartitionClause, Builder>((Builder builder) => ref builder.partitionClause));
            }

            public SparkComputeStatistics ComputeStatistics
            {
                get => computeStatistics.Value;
                set => computeStatistics.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ComputeStatistics value can't be null."), this);
            }

            public TBuilder GetComputeStatisticsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SparkComputeStatistics
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SparkComputeStatistics, TNode, TBuilder>(factory, ref computeStatistics);
            }

            public void SetComputeStatisticsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkComputeStatistics
            {
                computeStatistics.SetBuilder((IAstBuilder<SparkComputeStatistics>)builder, this);
            }

            public MemberProxy<SparkComputeStatistics> GetComputeStatisticsSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SparkComputeStatistics>(this,
                    new BaseBuilder.MemberAccessor<SparkComputeStatistics, Builder>((Builder builder) => ref builder.computeStatistics));
            }

            protected override SparkAnalyzeTable BuildImpl()
            {
                // A nested builder, if one is attached, takes precedence over a directly set
                // value. Without a builder the stored Value is used, and it may be null for the
                // optional clause.
                var builtPartitionClause = ((IBuilder<HvPartitionClause>)partitionClause.Builder)?.Build() ?? partitionClause.Value;
                var builtComputeStatistics = ((IBuilder<SparkComputeStatistics>)computeStatistics.Builder)?.Build() ?? computeStatistics.Value;

                // With an origin, the result is a copy that keeps the origin's keywords, and
                // CopyTrackerToken records the link between the two nodes.
                if (Origin != null)
                {
                    return Origin.Copy(
                        name.GetValue(),
                        Option.New(builtPartitionClause),
                        builtComputeStatistics,
                        CopyTrackerToken);
                }

                // Without an origin, a missing required member surfaces as an
                // ArgumentNullException from emission. It is converted into the builder's
                // missing-member exception.
                try
                {
                    return SparkEmit.Instance.AnalyzeTable(name.GetValue(), builtPartitionClause, builtComputeStatistics, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
        
        /// <summary>
        /// A null argument keeps the current child, so Copy() with no arguments reproduces this
        /// node. For the partition clause, null keeps the existing Option, while any supplied
        /// Option, even an empty one, replaces it.
        /// </summary>
        public SparkAnalyzeTable Copy(
            SqlName name = null,
            Option<HvPartitionClause>? partitionClause = null, 
            SparkComputeStatistics computeStatistics = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var node = SparkEmit.Instance.CreateAnalyzeTable(
                Analyze, Table,
                name ?? Name,
                partitionClause ?? PartitionClause,
                computeStatistics ?? ComputeStatistics
            );
            // Links the new node to this one through the optional token source, after construction
            // and before the node is returned.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Unlike Copy, applies the replacer context to every child, including both keywords, and
        /// passes the partition Option through the context as well.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateAnalyzeTable(
                ctx.Apply(Analyze),
                ctx.Apply(Table),
                ctx.Apply(Name),
                ctx.Apply(PartitionClause),
                ctx.Apply(ComputeStatistics)
            );
        }
    }
}
