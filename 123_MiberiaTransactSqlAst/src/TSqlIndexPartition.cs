/*
 * Models a PARTITION = value option as an immutable syntax node made of a keyword, an equals
 * operator, and a value that is either a literal expression or a TSqlPartitionAll node. The
 * internal constructors reject null members. The protected ones store members as given and serve
 * the serializer, the error-node factory and subclasses. The tree machinery sees the three
 * children through GetSlot and SlotCount. New nodes come from TSqlEmit in Copy, Replace and the
 * nested Builder, and the nested Serializer writes and reads the children in a fixed order.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    
    public class TSqlIndexPartition : TSqlCompound
    {
        
        public readonly SqlKeyword Partition;
        
        public readonly SqlOperator Equal;
        
        /// <summary>
        /// A two-way choice whose Kind tells which alternative is held; Copy treats Kind 0 as "no
        /// new value given".
        /// </summary>
        public readonly 
        Choice<SqlLiteralExpr, TSqlPartitionAll> Value;
        
        public const string NodeName = "IndexPartition";
        
        private static NodeFactory factory;
        
        private const long uniqueKey = 639276723842504348L;
        
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null member throws before
        /// the base constructor is reached. It either throws or returns true, so the conditional
        /// always passes partition on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlIndexPartition(SqlKeyword partition, SqlOperator equal, Choice<SqlLiteralExpr, TSqlPartitionAll> value) : 
                this(MemberValidation(partition, equal, value) ? partition : null, equal, value, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword partition, SqlOperator equal, Choice<SqlLiteralExpr, TSqlPartitionAll> value)
        {
            // Members are checked in declaration order and only the first null is named. For
            // example, with Partition set and Equal null, the exception's parameter name is
            // "Equal" even if Value is also null. For Value, the Choice's inner Value is tested.
            string invalidMember = partition == null ? "Partition" : (equal == null ? "Equal" : (value.Value == null ? "Value" : null));
            if ((invalidMember != null))
            {
                throw new System.ArgumentNullException(invalidMember, "TSqlIndexPartition must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused int parameter only separates this non-validating overload from the validating
        /// one with the same member types; Serializer.CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlIndexPartition(SqlKeyword partition, SqlOperator equal, Choice<SqlLiteralExpr, TSqlPartitionAll> value, int __filler) : 
                base(0)
        {
            this.Partition = partition;
            this.Equal = equal;
            this.Value = value;
        }
        
        [ExcludeFromCodeCoverage]
        internal TSqlIndexPartition(SqlKeyword partition, SqlOperator equal, Choice<SqlLiteralExpr, TSqlPartitionAll> value, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(partition, equal, value) ? partition : null, equal, value)
        {
        }
        
        /// <summary>
        /// Also records source location. Base receives false as its error flag, whereas the
        /// single-argument location constructor below passes true to make an error node with no
        /// members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlIndexPartition(ref LocationInfo locationInfo, SqlKeyword partition, SqlOperator equal, Choice<SqlLiteralExpr, TSqlPartitionAll> value) : 
                base(ref locationInfo, false)
        {
            this.Partition = partition;
            this.Equal = equal;
            this.Value = value;
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlIndexPartition(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TSqlIndexPartition(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TSqlIndexPartition(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlIndexPartition(PlainAtom node) : 
                base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.IndexPartition;
            }
        }
        
        /// <summary>
        /// Slots follow source order: 0 is Partition, 1 is Equal, 2 is Value. Value fills the slot
        /// itself because it may hold either alternative. Any index outside 0 to 2, matching
        /// SlotCount 3, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Partition);
                case 1:
                    return slot.Fill(this.Equal);
                case 2:
                    return this.Value.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlIndexPartition, Builder> Factory
        {
            get
            {
                return factory != null ? factory : (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Calling with no value (Kind 0) keeps this node's Value, so Copy() reproduces the node
        /// through TSqlEmit. The new node is then registered with TrackCopy using the given token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlIndexPartition Copy(Choice<SqlLiteralExpr, TSqlPartitionAll> value = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlIndexPartition node = TSqlEmit.Instance.CreateIndexPartition(this.Partition, this.Equal, (value.Kind == 0 ? this.Value : value));
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        /// <summary>
        /// Both fixed tokens also go through the replacer context, so a replacement can change
        /// Partition and Equal, not only Value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateIndexPartition(ctx.Apply(this.Partition), ctx.Apply(this.Equal), ctx.Apply(this.Value));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlIndexPartition, Builder>
        {
            
            protected override TSqlIndexPartition CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlIndexPartition(ref location);
            }
            
            protected override TSqlIndexPartition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlIndexPartition(text);
            }
            
            public override Builder CreateBuilder(TSqlIndexPartition node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlIndexPartition>
        {
            
            public override long Key
            {
                get
                {
                    return TSqlIndexPartition.uniqueKey;
                }
            }
            
            /// <summary>
            /// The write order Partition, Equal, Value must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TSqlIndexPartition node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Partition);
                ctx.Write<SqlOperator>(node.Equal);
                node.Value.Serialize(ctx);
            }
            
            protected override TSqlIndexPartition CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the two ctx.Read calls yield Partition
                // and then Equal before the Choice is read. The filler constructor skips null
                // validation on this path.
                return new TSqlIndexPartition(((SqlKeyword)(ctx.Read())), ((SqlOperator)(ctx.Read())), Zenletia.Common.AST.Choice<SqlLiteralExpr, TSqlPartitionAll>.
                                Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlIndexPartition>
        {
            
            private Choice<SqlLiteralExpr, TSqlPartitionAll> value;
            
            private ChoiceBuilder<SqlLiteralExpr, TSqlPartitionAll> valueBuilder;
            
            public Builder(TSqlIndexPartition origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.value = origin.Value;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TSqlConstants.IndexPartition;
                }
            }
            
            public ChoiceBuilder<SqlLiteralExpr, TSqlPartitionAll> ValueBuilder
            {
                get
                {
                    // Created on first access from the current value and reused until Value is set
                    // again.
                    return this.valueBuilder != null ? this.valueBuilder : (this.valueBuilder = this.CreateChoiceBuilder(this.value));
                }
            }
            
            public Choice<SqlLiteralExpr, TSqlPartitionAll> Value
            {
                get
                {
                    return this.value;
                }
                set
                {
                    // Null is rejected only for a builder without an origin; with an origin, a
                    // choice whose inner Value is null is accepted.
                    if ((this.Origin == null && value.Value == null))
                    {
                        throw new System.ArgumentNullException("value", "Value value can't be null.");
                    }
                    this.value = value;
                    this.SetModified();
                    // Dropping the child builder makes the value just set win at build time,
                    // instead of a ValueBuilder seeded from the old value.
                    this.valueBuilder = null;
                }
            }
            
            protected override TSqlIndexPartition BuildImpl()
            {
                // With an origin, the result is a copy of the origin carrying the chosen value,
                // tracked through CopyTrackerToken. A value of Kind 0 leaves the origin's Value in
                // place.
                if ((this.Origin != null))
                {
                    TSqlIndexPartition origin = this.Origin;
                    Choice<SqlLiteralExpr, TSqlPartitionAll> value_;
                    if ((this.valueBuilder != null))
                    {
                        // A built choice takes precedence over value and is stored back into it,
                        // so the Value getter reflects what was built.
                        value_ = (this.value = this.valueBuilder.Build());
                    }
                    else
                    {
                        value_ = this.value;
                    }
                    return origin.Copy(value_, this.CopyTrackerToken);
                }
                try
                {
                    TSqlEmit emit = TSqlEmit.Instance;
                    Choice<SqlLiteralExpr, TSqlPartitionAll> value_;
                    if ((this.valueBuilder != null))
                    {
                        value_ = (this.value = this.valueBuilder.Build());
                    }
                    else
                    {
                        value_ = this.value;
                    }
                    // Without an origin, emit.IndexPartition makes the node from the value and the
                    // builder's comments. Any ArgumentNullException raised meanwhile is rethrown
                    // as the exception GetMissingMemberException makes from it.
                    return emit.IndexPartition(value_, this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
