/*
 * Defines an SQL syntax-tree node holding two keyword children (Partition, By) and a join column
 * reference list (Columns), each of which must be non-null. Construction goes through
 * MemberValidation, which runs inside the constructor initializer. The same child order
 * (Partition, By, Columns) is used by GetSlot, Replace and the Serializer's write and read, so
 * those four must stay in step. Copy and the nested Builder can only swap Columns. Both reuse this
 * node's Partition and By. Error nodes come from NodeFactory and carry no children.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlPartitionedJoinTable : SqlCompound
    {
        /// <summary>
        /// Filled into slot 0; Copy always reuses it, and Builder has no way to set it.
        /// </summary>
        public readonly SqlKeyword Partition;
        /// <summary>
        /// Filled into slot 1; like Partition, Copy and Builder never replace it.
        /// </summary>
        public readonly SqlKeyword By;
        /// <summary>
        /// Filled into slot 2; the only child that Copy and Builder can replace.
        /// </summary>
        public readonly SqlJoinColumnReferenceList Columns;
        public const string NodeName = "PartitionedJoinTable";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723485853846;

        /// <summary>
        /// MemberValidation runs inside the initializer, so a null member throws before the chained
        /// constructor runs. The ternary always yields partition, because MemberValidation either
        /// returns true or throws.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPartitionedJoinTable(SqlKeyword partition, SqlKeyword by, SqlJoinColumnReferenceList columns)
            : this(MemberValidation(partition, by, columns) ? partition : default, by, columns, default(int))
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword partition, SqlKeyword by, SqlJoinColumnReferenceList columns)
        {
            // Checks in the fixed order Partition, By, Columns, so the exception names the first
            // null one; with By and Columns both null, the parameter name is "By".
            var attrName =
                partition is null ? "Partition" :
                by is null ? "By" :
                columns is null ? "Columns" :
                null;
            if (attrName != null)
                throw new ArgumentNullException(attrName,"SqlPartitionedJoinTable must not contain null members.");

            return true;
        }

        /// <summary>
        /// The int __filler only separates this overload from the validating one with the same
        /// three node parameters; members are assigned exactly as given, null included.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPartitionedJoinTable(SqlKeyword partition, SqlKeyword by, SqlJoinColumnReferenceList columns, int __filler)
            : base(default(int))
        {
            Partition = partition;
            By = by;
            Columns = columns;
        }

        /// <summary>
        /// Location-carrying variant of the validating constructor; it performs the same null check
        /// before chaining.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlPartitionedJoinTable(SqlKeyword partition, SqlKeyword by, SqlJoinColumnReferenceList columns, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(partition, by, columns) ? partition : default, by, columns)
        {
        }

        /// <summary>
        /// Passes isError false, marking a well-formed node that has a source location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlPartitionedJoinTable(ref LocationInfo locationInfo, SqlKeyword partition, SqlKeyword by, SqlJoinColumnReferenceList columns)
            :
            base(ref locationInfo, false)
        {
            Partition = partition;
            By = by;
            Columns = columns;
        }

        /// <summary>
        /// This and the error-node constructors below never assign Partition, By or Columns, so on
        /// such nodes all three stay null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected SqlPartitionedJoinTable(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        // ctor(text) for error nodes
        protected internal SqlPartitionedJoinTable(Sequence<PlainAtom> text) : base(text)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        // ctor(ref locationInfo) for error nodes
        protected internal SqlPartitionedJoinTable(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]

        protected SqlPartitionedJoinTable(PlainAtom node) : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.PartitionedJoinTable; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index order here fixes the child order; 0, 1 and 2 must match SlotCount and the
            // order in Replace and the Serializer.
            switch (index)
            {
                case 0:
                    return slot.Fill(Partition);
                case 1:
                    return slot.Fill(By);
                case 2:
                    return slot.Fill(Columns);
                default:
                    // Any index outside 0–2, including negative ones, throws ArgumentException.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlPartitionedJoinTable, Builder> Factory
        {
            // Created on first access and then reused for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Passing null (the default) for columns keeps the current list, so Copy() yields a node
        /// with the same three children, which TrackCopy then registers with the given tracker
        /// source.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlPartitionedJoinTable Copy(SqlJoinColumnReferenceList columns = default(SqlJoinColumnReferenceList), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SqlEmit.Instance.CreatePartitionedJoinTable(Partition, By, (columns ?? this.Columns));
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through ctx.Apply in slot order, and a new node is always built
            // from the three results.
            var replacementNode = SqlEmit.Instance.CreatePartitionedJoinTable(ctx.Apply(Partition)
, ctx.Apply(By)
, ctx.Apply(Columns));
            return replacementNode;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlPartitionedJoinTable, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads build nodes through the error constructors, whose
            /// children stay null.
            /// </summary>
            protected override SqlPartitionedJoinTable CreateErrorNode(ref LocationInfo location)
            {
                return new SqlPartitionedJoinTable(ref location);
            }

            protected override SqlPartitionedJoinTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlPartitionedJoinTable(text);
            }

            public override Builder CreateBuilder(SqlPartitionedJoinTable node)
            {
                return new Builder(node);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlPartitionedJoinTable>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes children in slot order; CreateObject must read them back in that same order,
            /// or the casts there fail.
            /// </summary>
            protected override void WriteChildren(SqlPartitionedJoinTable node, SerializerContext ctx)
            {
                ctx.Write(node.Partition);
                ctx.Write(node.By);
                ctx.Write(node.Columns);
            }

            protected override SqlPartitionedJoinTable CreateObject(SerializerContext ctx)
            {
                // Reads in write order and uses the __filler constructor, which assigns without
                // MemberValidation.
                return new SqlPartitionedJoinTable(
                (SqlKeyword)ctx.Read()
                , (SqlKeyword)ctx.Read()
                , (SqlJoinColumnReferenceList)ctx.Read(), default(int));
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlPartitionedJoinTable>
        {
            /// <summary>
            /// Holds either a plain Columns value or a nested builder for it; Partition and By are
            /// not held here.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlJoinColumnReferenceList> columns;

            public Builder(SqlPartitionedJoinTable origin = default(SqlPartitionedJoinTable))
                : base(origin)
            {
                // With no origin, columns starts empty, so BuildImpl hands that empty value on and
                // relies on the missing-member exception path.
                if (origin != null)
                {
                    columns.Value = origin.Columns;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.PartitionedJoinTable; }
            }

            public SqlJoinColumnReferenceList Columns
            {
                get
                {
                    return columns.Value;
                }
                set
                {
                    // Null is rejected here, so clearing Columns through this setter is not
                    // possible.
                    columns.SetValue(value ?? throw new ArgumentNullException("value", "Columns value can't be null."), this);
                }
            }

            public TBuilder GetColumnsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlJoinColumnReferenceList where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Returns the nested builder kept in the columns member; once one exists,
                // BuildImpl prefers its output to columns.Value.
                return GetBuilder(factory, ref columns);
            }

            public SqlJoinColumnReferenceList.Builder GetColumnsBuilder()
            {
                return GetColumnsBuilder(SqlJoinColumnReferenceList.Factory);
            }

            public void SetColumnsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlJoinColumnReferenceList
            {
                columns.SetBuilder(builder, this);
            }

            public MemberProxy<SqlJoinColumnReferenceList> GetColumnsSlot()
            {
                // The static lambda returns a reference to the builder's own field, so the proxy
                // reads and writes columns in place without capturing this instance.
                return CreateMemberProxy(this, static (Builder builder) => ref builder.columns);
            }

            protected override SqlPartitionedJoinTable BuildImpl()
            {
                if (Origin != null)
                {
                    // A nested builder's output wins over the stored value; for example, after
                    // GetColumnsBuilder() is edited, its Build() result replaces origin.Columns in
                    // the copy.
                    return Origin.Copy(columns.Builder?.Build() ?? columns.Value, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, only columns and Comments are passed on; an
                        // ArgumentNullException from a missing member is rethrown through
                        // GetMissingMemberException.
                        return SqlEmit.Instance.PartitionedJoinTable(columns.Builder?.Build() ?? columns.Value, Comments);
                    }
                    catch (ArgumentNullException exc)
                    {
                        throw GetMissingMemberException(exc);
                    }
                }
            }
        }
    }
}
