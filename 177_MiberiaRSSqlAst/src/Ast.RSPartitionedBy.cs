/*
 * Models a table option made of two keyword children and a column list, accepted both as a
 * create-table option and as an external-table option. The internal constructors check that no
 * child is null before handing off to protected constructors that only store the children. Other
 * constructors build error nodes from a location or from raw text. Slot access, copying,
 * replacement and serialization all walk the same three children in the order Partitioned, By,
 * Columns. The nested Builder edits only the column list and produces new nodes either through
 * Copy on an existing node or through the RSEmit emitter.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.AST;

namespace Miberia.RS.Sql.Ast
{
    #pragma warning disable
    public class RSPartitionedBy: RSCompound, ISqlCreateTableOption, IRSExternalTableOption
    {
    
        public readonly RSKeyword Partitioned;
        public readonly SqlKeyword By;
        public readonly SqlTableElementList Columns;
        
        public const string NodeName = "PartitionedBy";
        
        private static NodeFactory factory;
        
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so the null check happens
        /// before any base constructor. On success partitioned passes through unchanged, and the
        /// trailing 0 selects the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSPartitionedBy(RSKeyword partitioned, SqlKeyword by, SqlTableElementList columns)
            : this(MemberValidation(partitioned, by, columns) ? partitioned : null, by, columns, 0)
        {
        }
        
        /// <summary>
        /// Checks the children in declaration order and names the first null one. With partitioned
        /// set and by null, p becomes "By" and an ArgumentNullException carries that name. It
        /// returns true only so that it can sit inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(RSKeyword partitioned, SqlKeyword by, SqlTableElementList columns)
        {
            var p = partitioned == null ? "Partitioned" : by == null ? "By" : columns == null ? "Columns" : null;
            if (p != null) throw new System.ArgumentNullException(p, "RSPartitionedBy must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The unused __filler argument only separates this unchecked overload from the validating
        /// one, which takes the same child types. Children are stored as given, and the Serializer
        /// calls this overload, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSPartitionedBy(RSKeyword partitioned, SqlKeyword by, SqlTableElementList columns, int __filler)
            : base(0)
        {
            this.Partitioned = partitioned;
            this.By = by;
            this.Columns = columns;
        }
        
        [ExcludeFromCodeCoverage]
        internal RSPartitionedBy(RSKeyword partitioned, SqlKeyword by, SqlTableElementList columns, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(partitioned, by, columns) ? partitioned : null, by, columns)
        {
        }
        
        /// <summary>
        /// This is the location-bearing form of the unchecked constructor; the false passed to the
        /// base marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSPartitionedBy(ref LocationInfo locationInfo, RSKeyword partitioned, SqlKeyword by, SqlTableElementList columns)
            : base(ref locationInfo, false)
        {
            this.Partitioned = partitioned;
            this.By = by;
            this.Columns = columns;
        }
        
        [ExcludeFromCodeCoverage]
        protected RSPartitionedBy(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Builds an error node from raw text atoms instead of children; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSPartitionedBy(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// Passes true to the base and sets no children, giving the error node that NodeFactory
        /// creates from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSPartitionedBy(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected RSPartitionedBy(PlainAtom node)
            : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.PartitionedBy; } }
        
        /// <summary>
        /// Maps slot indexes to children in source order: 0 is Partitioned, 1 is By and 2 is
        /// Columns. Any other index throws, so SlotCount must stay in step with these cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
            case 0: return slot.Fill(this.Partitioned);
            case 1: return slot.Fill(this.By);
            case 2: return slot.Fill(this.Columns);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        
        /// <summary>
        /// The factory is created on first access and kept in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<RSPartitionedBy, RSPartitionedBy.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// Only the column list can be replaced; both keywords are reused from this node. A null
        /// columns argument keeps the current Columns, so Copy() with no arguments yields a
        /// structural duplicate, which TrackCopy then links to this node through the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSPartitionedBy Copy(SqlTableElementList columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            RSPartitionedBy newNode = RSEmit.Instance.CreatePartitionedBy(Partitioned, By, columns ?? Columns);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Applies the context to every child and rebuilds through the emitter, so the new node
        /// reflects replacements made anywhere beneath it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreatePartitionedBy(ctx.Apply(Partitioned), ctx.Apply(By), ctx.Apply(Columns));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<RSPartitionedBy, RSPartitionedBy.Builder>
        {
            protected override RSPartitionedBy CreateErrorNode(ref LocationInfo location)
            {
                return new RSPartitionedBy(ref location);
            }
            
            protected override RSPartitionedBy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSPartitionedBy(text);
            }
            
            public override RSPartitionedBy.Builder CreateBuilder(RSPartitionedBy node)
            {
                return new RSPartitionedBy.Builder(node);
            }
        }
        
        /// <summary>
        /// Exported for composition as an ISerializerDelegate. CreateObject reads and casts values
        /// by position, so it must keep the same child order that WriteChildren writes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<RSPartitionedBy>
        {
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(RSPartitionedBy node, SerializerContext ctx)
            {
                ctx.Write(node.Partitioned);
                ctx.Write(node.By);
                ctx.Write(node.Columns);
            }
            
            protected override RSPartitionedBy CreateObject(SerializerContext ctx)
            {
                return new RSPartitionedBy((RSKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlTableElementList) ctx.Read(), 0);
            }
        }

        
        private const long uniqueKey = 639276723832828150L;

        /// <summary>
        /// Holds only the column list. When editing an existing node, the keywords come from Origin
        /// through Copy; otherwise the emitter builds the node from the columns and Comments alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<RSPartitionedBy>
        {
            private BaseBuilder.Member<SqlTableElementList> columns;
            
            public Builder(RSPartitionedBy origin = null): base(origin)
            {
                if(origin != null)
                {
                    columns.Value = origin.Columns;
                }
            }
            
            public override int TypeId { get { return RSConstants.PartitionedBy; } }
            
            public SqlTableElementList Columns
            {
                get { return columns.Value; }
                // Null is refused here, so the column list can be missing only if it was never
                // set.
                set { columns.SetValue(value ?? throw new System.ArgumentNullException("value", "Columns value can't be null."), this); }
            }
            
            /// <summary>
            /// Binds a nested builder to the columns member; BuildImpl builds it and prefers its
            /// result over a directly stored value.
            /// </summary>
            public TBuilder GetColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlTableElementList where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref columns);
            }
            
            public SqlTableElementList.Builder GetColumnsBuilder()
            {
                return GetColumnsBuilder<SqlTableElementList, SqlTableElementList.Builder>(SqlTableElementList.Factory);
            }
            
            public void SetColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlTableElementList
            {
                columns.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The ref-returning lambda lets the proxy read and write this builder's own columns
            /// field rather than a copy of it.
            /// </summary>
            public MemberProxy<SqlTableElementList> GetColumnsSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.columns);
            }
            
            /// <summary>
            /// With an Origin, the result is a copy that keeps the origin's keywords and carries
            /// CopyTrackerToken. Without one, any ArgumentNullException from the emitter is
            /// rethrown as a missing-member error through GetMissingMemberException.
            /// </summary>
            protected override RSPartitionedBy BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(columns.Builder?.Build() ?? columns.Value, CopyTrackerToken);
                }
                try
                {
                    return RSEmit.Instance.PartitionedBy(columns.Builder?.Build() ?? columns.Value, Comments);
                }
                catch(System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

        }

    }
    #pragma warning restore
}
