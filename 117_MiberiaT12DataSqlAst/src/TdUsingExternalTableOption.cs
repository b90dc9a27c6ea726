/*
 * Represents an immutable key and value option made of a single-name key, an optional equals
 * operator and an expression value, along with the code that creates, copies, rewrites, serializes
 * and builds it. The validating constructors reject a null Key or Value. The unchecked constructor
 * that takes an int is used by the serializer, and the remaining constructors make error or
 * text-only nodes. GetSlot exposes the children in the order Key, Equal, Value, which is also the
 * order the serializer writes and reads. The nested Builder collects all three members, then
 * either copies an origin node or asks TdEmit to create a new one.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using System.Collections.Immutable;
    
    public class TdUsingExternalTableOption : TdCompound
    {
        /// <summary>
        /// Required child: the validating constructors and the Builder's Key setter both reject
        /// null.
        /// </summary>
        public readonly SqlSingleNameExpr Key;
        
        /// <summary>
        /// An empty Option means no equals operator appears between key and value; Copy and the
        /// Builder expose this member only as a bool? flag.
        /// </summary>
        public readonly Option<SqlOperator> Equal;
        
        /// <summary>
        /// Required child: the validating constructors and the Builder's Value setter both reject
        /// null.
        /// </summary>
        public readonly SqlExpr Value;
        
        public const string NodeName = "UsingExternalTableOption";
        
        private static TdUsingExternalTableOption.NodeFactory factory;
        
        /// <summary>
        /// Serializer.Key returns this value to tag serialized data as this node type, so it must
        /// stay distinct from the keys of other node types.
        /// </summary>
        private const long uniqueKey = 639276723623484315;
        
        /// <summary>
        /// MemberValidation runs inside the argument list, so a null Key or Value throws before
        /// anything is stored. The ternary always yields key, because validation either returns
        /// true or throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdUsingExternalTableOption(SqlSingleNameExpr key, Option<SqlOperator> equal, SqlExpr value)
            : this(TdUsingExternalTableOption.MemberValidation(key, value) ? key : null, equal, value, 0)
        {
        }
        
        /// <summary>
        /// Key is checked before Value, so when both are null the exception names "Key". Equal may
        /// be empty and is not checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlSingleNameExpr key, SqlExpr value)
        {
            string p = ((key == null) ? "Key" : ((value == null) ? "Value" : null));
            if ((p != null))
            {
                throw new System.ArgumentNullException(p, "TdUsingExternalTableOption must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused int only separates this signature from the validating constructor.
        /// Serializer.CreateObject calls this constructor directly, bypassing the null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdUsingExternalTableOption(SqlSingleNameExpr key, Option<SqlOperator> equal, SqlExpr value, int __filler) : 
                base(0)
        {
            this.Key = key;
            this.Equal = equal;
            this.Value = value;
        }
        
        /// <summary>
        /// Same validation as the first constructor, but the node also records its source location
        /// and is marked as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdUsingExternalTableOption(SqlSingleNameExpr key, Option<SqlOperator> equal, SqlExpr value, ref LocationInfo locationInfo) : 
                this(ref locationInfo, TdUsingExternalTableOption.MemberValidation(key, value) ? key : null, equal, value)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdUsingExternalTableOption(ref LocationInfo locationInfo, SqlSingleNameExpr key, Option<SqlOperator> equal, SqlExpr value) : 
                base(ref locationInfo, false)
        {
            this.Key = key;
            this.Equal = equal;
            this.Value = value;
        }
        
        /// <summary>
        /// Lets derived types choose the error flag themselves; the three members keep their
        /// default values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdUsingExternalTableOption(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Builds a node from raw text only, leaving Key and Value null. NodeFactory uses it for
        /// error nodes created from text.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdUsingExternalTableOption(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Passes true as the error flag, so the result is an error node with unset members;
        /// NodeFactory uses it for error nodes created at a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdUsingExternalTableOption(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdUsingExternalTableOption(PlainAtom node) : 
                base(node)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.UsingExternalTableOption;
            }
        }
        
        /// <summary>
        /// Children are numbered 0 Key, 1 Equal, 2 Value, which matches SlotCount of 3. The
        /// optional Equal fills the slot through its Option. Any other index throws
        /// ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Key);
                case 1:
                    return this.Equal.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Value);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdUsingExternalTableOption, TdUsingExternalTableOption.Builder> Factory
        {
            get
            {
                return TdUsingExternalTableOption.factory ?? (TdUsingExternalTableOption.factory = new TdUsingExternalTableOption.NodeFactory());
            }
        }
        
        /// <summary>
        /// Each argument overrides one member, and null keeps the current value. For equal, true
        /// gives Operator.Equal, false gives an empty Option and null keeps this.Equal. For
        /// example, Copy(equal: true) on a node without the operator returns the same Key and Value
        /// with the equals sign added. TrackCopy then links the copy to the tracker token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdUsingExternalTableOption Copy(SqlSingleNameExpr key = null, bool? equal = default(bool?), SqlExpr value = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateUsingExternalTableOption(key ?? this.Key, equal.HasValue ? (equal.Value ? ((Option<SqlOperator>)((SqlOperator)global::Miberia.AnsiSql.AST.Operator.Equal)) : ((Option<SqlOperator>)Option.Empty)) : this.Equal, value ?? this.Value);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Applies the replacer context to Key, Equal and Value in slot order and rebuilds the node
        /// through TdEmit with the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateUsingExternalTableOption(ctx.Apply(this.Key), ctx.Apply(this.Equal), ctx.Apply(this.Value));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdUsingExternalTableOption, TdUsingExternalTableOption.Builder>
        {
            protected override TdUsingExternalTableOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdUsingExternalTableOption(ref location);
            }
            
            protected override TdUsingExternalTableOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdUsingExternalTableOption(text);
            }
            
            public override TdUsingExternalTableOption.Builder CreateBuilder(TdUsingExternalTableOption node)
            {
                return new TdUsingExternalTableOption.Builder(node);
            }
        }
        
        /// <summary>
        /// WriteChildren writes Key, Equal, Value, and CreateObject reads them back in that same
        /// order, so the two must change together.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdUsingExternalTableOption>
        {
            public override long Key
            {
                get
                {
                    return TdUsingExternalTableOption.uniqueKey;
                }
            }
            
            protected override void WriteChildren(TdUsingExternalTableOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SqlSingleNameExpr>(node.Key);
                node.Equal.Serialize(ctx);
                ctx.Write<SqlExpr>(node.Value);
            }
            
            protected override TdUsingExternalTableOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdUsingExternalTableOption(((SqlSingleNameExpr)(ctx.Read())), Option<SqlOperator>.Read(ctx), ((SqlExpr)(ctx.Read())), 0);
            }
        }
        
        /// <summary>
        /// Holds Key and Value as builder members, which can carry either a finished node or a
        /// nested builder, and Equal as a bool? flag that is null until set or copied from an
        /// origin that has the operator.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdUsingExternalTableOption>
        {
            private BaseBuilder.Member<SqlSingleNameExpr> key;
            
            private bool? equal;
            
            private BaseBuilder.Member<SqlExpr> value;
            
            public Builder(TdUsingExternalTableOption origin = null) : 
                    base(origin)
            {
                // Key and Value are copied as finished nodes. equal becomes true only when the
                // origin has the operator; otherwise it stays null, which Copy treats as keeping
                // the origin's empty Equal.
                if ((origin != null))
                {
                    this.key.Value = origin.Key;
                    if (origin.Equal.HasValue)
                    {
                        this.equal = origin.Equal.HasValue;
                    }
                    this.value.Value = origin.Value;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdConstants.UsingExternalTableOption;
                }
            }
            
            public SqlSingleNameExpr Key
            {
                get
                {
                    return this.key.Value;
                }
                // Rejects null with ArgumentNullException. SetValue receives this builder,
                // presumably so the assignment is recorded on it.
                set
                {
                    this.key.SetValue(value ?? throw new System.ArgumentNullException("value", "Key value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Gets or creates a nested builder for Key through the given factory and keeps it in
            /// the key member, so its result is used at build time.
            /// </summary>
            public TBuilder GetKeyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlSingleNameExpr
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlSingleNameExpr, TNode, TBuilder>(factory, ref this.key);
            }
            
            public void SetKeyBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : SqlSingleNameExpr
            {
                this.key.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Returns a proxy bound to the key field by reference, so reads and writes through it
            /// act on this builder's own member.
            /// </summary>
            public MemberProxy<SqlSingleNameExpr> GetKeySlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (TdUsingExternalTableOption.Builder builder) => ref builder.key);
            }
            
            public bool? Equal
            {
                get
                {
                    return this.equal;
                }
                // Any assignment, including null, marks the builder modified. Building from an
                // origin treats null as keeping the origin's Equal.
                set
                {
                    this.equal = value;
                    this.SetModified();
                }
            }
            
            public SqlExpr Value
            {
                get
                {
                    return this.value.Value;
                }
                // Rejects null with ArgumentNullException before the value member is changed.
                set
                {
                    this.value.SetValue(value ?? throw new System.ArgumentNullException("value", "Value value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Gets or creates a nested builder for Value through the given factory and keeps it in
            /// the value member.
            /// </summary>
            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                        where TNode : SqlExpr
                        where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.value);
            }
            
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                        where TNode : SqlExpr
            {
                this.value.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlExpr> GetValueSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (TdUsingExternalTableOption.Builder builder) => ref builder.value);
            }
            
            /// <summary>
            /// With an origin, the node is built via Copy, so a null key, equal or value keeps the
            /// origin's member. Without an origin, TdEmit receives key, value, equal and Comments
            /// in that order, and an ArgumentNullException for a missing Key or Value is rethrown
            /// as the builder's missing-member exception.
            /// </summary>
            protected override TdUsingExternalTableOption BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.key.GetValue(), this.equal, this.value.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.UsingExternalTableOption(this.key.GetValue(), this.value.GetValue(), this.equal, this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
