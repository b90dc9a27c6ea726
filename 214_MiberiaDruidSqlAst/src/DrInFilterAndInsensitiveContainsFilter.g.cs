namespace Miberia.Druid.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    
    #pragma warning disable 109
    
    /// <summary>
    /// Syntax-tree node for a filter that tests one dimension expression against a comma-separated
    /// list of value expressions. Instances are immutable. Changes go through Copy, Replace or a
    /// Builder, and each produces a new node.
    /// </summary>
    public class DrInFilter : global::Miberia.Druid.Sql.Ast.DrFilter
    {
        
        public readonly global::Miberia.AnsiSql.AST.SqlExpr Dimension;
        
        public readonly global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma> Values;
        
        public const string NodeName = "InFilter";
        
        /// <summary>
        /// Validated constructor. MemberValidation runs inside the constructor-chain argument, so a
        /// null member throws before the base constructor runs. The ternary always yields
        /// dimension, because validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DrInFilter(global::Miberia.AnsiSql.AST.SqlExpr dimension, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma> values) 
            : this((MemberValidation(dimension, values) ? dimension : null), values, 0)
        {
        }
        
        /// <summary>
        /// Checks members in declaration order and reports only the first null. If both are null,
        /// the exception names Dimension.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlExpr dimension, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma> values)
        {
            string paramErrorName = ((dimension == null) ? "Dimension" : ((values == null) ? "Values"
                         : null));
            if ((paramErrorName != null))
            {
                throw new global::System.ArgumentNullException(paramErrorName, "DrInFilter must not contain null members.");
            }
            return true;
        }
        
        private static NodeFactory factory;
        
        /// <summary>
        /// Key that identifies this node type to the serializer. Data already written carries this
        /// number, so changing it stops that data from being read back as this type.
        /// </summary>
        private const long uniqueKey = 639276723716744725L;
        
        /// <summary>
        /// Unvalidated constructor. The unused int parameter only keeps this overload apart from
        /// the validated one with the same member types. The deserializer calls it with 0, so
        /// members read back are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrInFilter(global::Miberia.AnsiSql.AST.SqlExpr dimension, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma> values, int __filler) 
            : base(0)
        {
            Dimension = dimension;
            Values = values;
        }
        
        /// <summary>
        /// Validated constructor that also records a source location. It checks members the same
        /// way as the location-free overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DrInFilter(global::Miberia.AnsiSql.AST.SqlExpr dimension, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma> values, ref global::Zenletia.Common.AST.LocationInfo locationInfo) 
            : this(ref locationInfo, (MemberValidation(dimension, values) ? dimension : null), values)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected DrInFilter(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlExpr dimension, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma> values) 
            : base(ref locationInfo, false)
        {
            Dimension = dimension;
            Values = values;
        }
        
        /// <summary>
        /// Lets derived types choose whether the location-only node is an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrInFilter(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node built from raw text. Dimension and Values stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DrInFilter(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) 
            : base(text)
        {
        }
        
        /// <summary>
        /// Error node at a location. The base is told isError = true, and no members are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DrInFilter(ref global::Zenletia.Common.AST.LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected DrInFilter(global::Zenletia.Common.AST.PlainAtom node) 
            : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return global::Miberia.Druid.Sql.Ast.DrConstants.InFilter;
            }
        }
        
        /// <summary>
        /// Slot 0 is Dimension and slot 1 is Values. Any other index throws, so this must stay in
        /// step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(this.Dimension);
            }
            if ((index == 1))
            {
                // The sequence fills the slot itself instead of being wrapped as a single node.
                return this.Values.Fill(ref slot);
            }
            throw new global::System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<global::Miberia.Druid.Sql.Ast.DrInFilter>
        {
            
            public override long Key
            {
                get
                {
                    return global::Miberia.Druid.Sql.Ast.DrInFilter.uniqueKey;
                }
            }
            
            /// <summary>
            /// The write order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(global::Miberia.Druid.Sql.Ast.DrInFilter node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Dimension);
                node.Values.Serialize(ctx);
            }
            
            protected override global::Miberia.Druid.Sql.Ast.DrInFilter CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads Dimension first, then Values. It uses the unchecked constructor.
                return new global::Miberia.Druid.Sql.Ast.DrInFilter(((global::Miberia.AnsiSql.AST.SqlExpr)(ctx.Read())), global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma>.Read(ctx), 0);
            }
        }
        
        /// <summary>
        /// The factory is created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<global::Miberia.Druid.Sql.Ast.DrInFilter, global::Miberia.Druid.Sql.Ast.DrInFilter.Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// A null argument keeps the current member, so Copy can replace members but cannot clear
        /// them. The copy is registered with the optional tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public global::Miberia.Druid.Sql.Ast.DrInFilter Copy(global::Miberia.AnsiSql.AST.SqlExpr dimension = null, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma> values = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            global::Miberia.Druid.Sql.Ast.DrInFilter copy = global::Miberia.Druid.Sql.Ast.DrEmit.Instance.CreateInFilter((dimension ?? Dimension), (values ?? Values));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Rebuilds the node from whatever the replacer context returns for each member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return global::Miberia.Druid.Sql.Ast.DrEmit.Instance.CreateInFilter(ctx.Apply<global::Miberia.AnsiSql.AST.SqlExpr>(Dimension), ctx.Apply<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma>(Values));
        }
        
        /// <summary>
        /// Supplies error nodes and builders for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<global::Miberia.Druid.Sql.Ast.DrInFilter, global::Miberia.Druid.Sql.Ast.DrInFilter.Builder>
        {
            
            protected override global::Miberia.Druid.Sql.Ast.DrInFilter CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new global::Miberia.Druid.Sql.Ast.DrInFilter(ref location);
            }
            
            protected override global::Miberia.Druid.Sql.Ast.DrInFilter CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new global::Miberia.Druid.Sql.Ast.DrInFilter(text);
            }
            
            public override global::Miberia.Druid.Sql.Ast.DrInFilter.Builder CreateBuilder(global::Miberia.Druid.Sql.Ast.DrInFilter node)
            {
                return new global::Miberia.Druid.Sql.Ast.DrInFilter.Builder(node);
            }
        }
        
        /// <summary>
        /// Mutable builder for DrInFilter. With an origin, Build copies the origin and keeps the
        /// members that were not changed. Without one, every member must be set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<global::Miberia.Druid.Sql.Ast.DrInFilter>
        {
            
            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> dimension;
            
            private global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma> values;
            
            public Builder(global::Miberia.Druid.Sql.Ast.DrInFilter origin = null) 
                : base(origin)
            {
                if ((origin != null))
                {
                    dimension.Value = origin.Dimension;
                    values = origin.Values;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return global::Miberia.Druid.Sql.Ast.DrConstants.InFilter;
                }
            }
            
            public global::Miberia.AnsiSql.AST.SqlExpr Dimension
            {
                get
                {
                    return this.dimension.Value;
                }
                set
                {
                    // Dimension can't be cleared through this setter, because null throws at once.
                    dimension.SetValue(value ?? throw new ArgumentNullException("value", "Dimension value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Returns a nested builder for Dimension, created through the given factory.
            /// </summary>
            public TBuilder GetDimensionBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlExpr where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<global::Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref dimension);
            }
            
            public void SetDimensionBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlExpr
            {
                dimension.SetBuilder(builder, this);
            }
            
            public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr> GetDimensionSlot()
            {
                // The accessor returns the field by reference, so the proxy reads and writes the
                // builder's own member.
                return CreateMemberProxy<global::Miberia.Druid.Sql.Ast.DrInFilter.Builder, global::Miberia.AnsiSql.AST.SqlExpr>(this, new MemberAccessor<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.Druid.Sql.Ast.DrInFilter.Builder>(static builder => ref builder.dimension));
            }
            
            private global::Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma> valuesBuilder = null;
            
            /// <summary>
            /// Created on first access from the current values. Once created, BuildImpl uses its
            /// result instead of values.
            /// </summary>
            public global::Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma> ValuesBuilder
            {
                get
                {
                    return (valuesBuilder ?? (valuesBuilder = CreateSequenceBuilder(values)));
                }
            }
            
            public global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma> Values
            {
                get
                {
                    return values;
                }
                // Assigning Values drops any sequence builder, so the last assignment wins over
                // earlier ValuesBuilder edits.
                set
                {
                    values = value;
                    SetModified();
                    valuesBuilder = null;
                }
            }
            
            /// <summary>
            /// If a sequence builder exists, its result takes precedence over the stored values.
            /// </summary>
            protected override global::Miberia.Druid.Sql.Ast.DrInFilter BuildImpl()
            {
                if ((Origin != null))
                {
                    // Members left null fall back to the origin's own members through Copy.
                    return Origin.Copy(dimension.GetValue(), ((global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma>)(valuesBuilder?.Build()))
                        ?? values, CopyTrackerToken);
                }
                // Without an origin, a missing member makes the emitter throw
                // ArgumentNullException. That exception is turned into the builder's
                // missing-member exception.
                try
                {
                    return global::Miberia.Druid.Sql.Ast.DrEmit.Instance.InFilter(dimension.GetValue(), ((global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.AnsiSql.AST.SqlComma>)(valuesBuilder?.Build()))
                        ?? values);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
    
    /// <summary>
    /// Syntax-tree node for a case-insensitive contains filter. It holds a dimension, a pattern and
    /// an escape expression, all three required. Instances are immutable.
    /// </summary>
    public class DrInsensitiveContainsFilter : global::Miberia.Druid.Sql.Ast.DrFilter
    {
        
        public readonly global::Miberia.AnsiSql.AST.SqlExpr Dimension;
        
        public readonly global::Miberia.AnsiSql.AST.SqlExpr Pattern;
        
        public readonly global::Miberia.AnsiSql.AST.SqlExpr Escape;
        
        public const string NodeName = "InsensitiveContainsFilter";
        
        /// <summary>
        /// Validated constructor. Validation runs in the constructor-chain argument before the base
        /// constructor. The ternary always yields dimension, because validation either returns true
        /// or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DrInsensitiveContainsFilter(global::Miberia.AnsiSql.AST.SqlExpr dimension, global::Miberia.AnsiSql.AST.SqlExpr pattern, global::Miberia.AnsiSql.AST.SqlExpr escape) 
            : this((MemberValidation(dimension, pattern, escape) ? dimension : null), pattern, escape, 0)
        {
        }
        
        /// <summary>
        /// Reports only the first null member, checked in the order Dimension, Pattern, Escape.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlExpr dimension, global::Miberia.AnsiSql.AST.SqlExpr pattern, global::Miberia.AnsiSql.AST.SqlExpr escape)
        {
            string paramErrorName = ((dimension == null) ? "Dimension" : ((pattern == null) ? "Pattern" : ((escape == null) ? "Escape"
                        : null)));
            if ((paramErrorName != null))
            {
                throw new global::System.ArgumentNullException(paramErrorName, "DrInsensitiveContainsFilter must not contain null members.");
            }
            return true;
        }
        
        private static NodeFactory factory;
        
        /// <summary>
        /// Serializer key for this node type. Changing it stops data already written from being
        /// read back as this type.
        /// </summary>
        private const long uniqueKey = 639276723716746871L;
        
        /// <summary>
        /// Unvalidated constructor. The int parameter only separates it from the validated
        /// overload, and the deserializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrInsensitiveContainsFilter(global::Miberia.AnsiSql.AST.SqlExpr dimension, global::Miberia.AnsiSql.AST.SqlExpr pattern, global::Miberia.AnsiSql.AST.SqlExpr escape, int __filler) 
            : base(0)
        {
            Dimension = dimension;
            Pattern = pattern;
            Escape = escape;
        }
        
        /// <summary>
        /// Validated constructor that also records a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DrInsensitiveContainsFilter(global::Miberia.AnsiSql.AST.SqlExpr dimension, global::Miberia.AnsiSql.AST.SqlExpr pattern, global::Miberia.AnsiSql.AST.SqlExpr escape, ref global::Zenletia.Common.AST.LocationInfo locationInfo) 
            : this(ref locationInfo, (MemberValidation(dimension, pattern, escape) ? dimension : null), pattern, escape)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected DrInsensitiveContainsFilter(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlExpr dimension, global::Miberia.AnsiSql.AST.SqlExpr pattern, global::Miberia.AnsiSql.AST.SqlExpr escape) 
            : base(ref locationInfo, false)
        {
            Dimension = dimension;
            Pattern = pattern;
            Escape = escape;
        }
        
        /// <summary>
        /// Lets derived types choose whether the location-only node is an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DrInsensitiveContainsFilter(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node built from raw text. All three members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DrInsensitiveContainsFilter(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) 
            : base(text)
        {
        }
        
        /// <summary>
        /// Error node at a location. No members are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DrInsensitiveContainsFilter(ref global::Zenletia.Common.AST.LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected DrInsensitiveContainsFilter(global::Zenletia.Common.AST.PlainAtom node) 
            : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return global::Miberia.Druid.Sql.Ast.DrConstants.InsensitiveContainsFilter;
            }
        }
        
        /// <summary>
        /// The slot order is Dimension, Pattern, Escape. It must agree with SlotCount and with the
        /// serializer order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(this.Dimension);
            }
            if ((index == 1))
            {
                return slot.Fill(this.Pattern);
            }
            if ((index == 2))
            {
                return slot.Fill(this.Escape);
            }
            throw new global::System.ArgumentException("Index out of bounds");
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
        [Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter>
        {
            
            public override long Key
            {
                get
                {
                    return global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes members in slot order. CreateObject reads them back in the same order.
            /// </summary>
            protected override void WriteChildren(global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Dimension);
                ctx.Write(node.Pattern);
                ctx.Write(node.Escape);
            }
            
            protected override global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The three reads are evaluated left to right, matching the write order.
                return new global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter(((global::Miberia.AnsiSql.AST.SqlExpr)(ctx.Read())), ((global::Miberia.AnsiSql.AST.SqlExpr)(ctx.Read())), ((global::Miberia.AnsiSql.AST.SqlExpr)(ctx.Read())), 0);
            }
        }
        
        /// <summary>
        /// The factory is created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter, global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter.Builder> Factory
        {
            get
            {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// A null argument keeps the current member, so no member can be cleared through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter Copy(global::Miberia.AnsiSql.AST.SqlExpr dimension = null, global::Miberia.AnsiSql.AST.SqlExpr pattern = null, global::Miberia.AnsiSql.AST.SqlExpr escape = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter copy = global::Miberia.Druid.Sql.Ast.DrEmit.Instance.CreateInsensitiveContainsFilter((dimension ?? Dimension), (pattern ?? Pattern), (escape ?? Escape));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Rebuilds the node from the replacer context's result for each member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return global::Miberia.Druid.Sql.Ast.DrEmit.Instance.CreateInsensitiveContainsFilter(ctx.Apply<global::Miberia.AnsiSql.AST.SqlExpr>(Dimension), ctx.Apply<global::Miberia.AnsiSql.AST.SqlExpr>(Pattern), ctx.Apply<global::Miberia.AnsiSql.AST.SqlExpr>(Escape));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : global::Zenletia.Common.AST.Factory<global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter, global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter.Builder>
        {
            
            protected override global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter(ref location);
            }
            
            protected override global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter(text);
            }
            
            public override global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter.Builder CreateBuilder(global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter node)
            {
                return new global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter.Builder(node);
            }
        }
        
        /// <summary>
        /// Mutable builder for DrInsensitiveContainsFilter. With an origin, unset members come from
        /// the origin. Without one, all three must be set before Build.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter>
        {
            
            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> dimension;
            
            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> pattern;
            
            private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> escape;
            
            /// <summary>
            /// Starts from the origin's members when one is given.
            /// </summary>
            public Builder(global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter origin = null) 
                : base(origin)
            {
                if ((origin != null))
                {
                    dimension.Value = origin.Dimension;
                    pattern.Value = origin.Pattern;
                    escape.Value = origin.Escape;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return global::Miberia.Druid.Sql.Ast.DrConstants.InsensitiveContainsFilter;
                }
            }
            
            public global::Miberia.AnsiSql.AST.SqlExpr Dimension
            {
                get
                {
                    return this.dimension.Value;
                }
                set
                {
                    // Null throws at once, so a member can't be cleared once set.
                    dimension.SetValue(value ?? throw new ArgumentNullException("value", "Dimension value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Returns a nested builder for Dimension, created through the given factory.
            /// </summary>
            public TBuilder GetDimensionBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlExpr where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<global::Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref dimension);
            }
            
            public void SetDimensionBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlExpr
            {
                dimension.SetBuilder(builder, this);
            }
            
            public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr> GetDimensionSlot()
            {
                // The proxy reaches the builder's field by reference.
                return CreateMemberProxy<global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter.Builder, global::Miberia.AnsiSql.AST.SqlExpr>(this, new MemberAccessor<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter.Builder>(static builder => ref builder.dimension));
            }
            
            public global::Miberia.AnsiSql.AST.SqlExpr Pattern
            {
                get
                {
                    return this.pattern.Value;
                }
                set
                {
                    // Pattern is required, so null throws here.
                    pattern.SetValue(value ?? throw new ArgumentNullException("value", "Pattern value can't be null."), this);
                }
            }
            
            public TBuilder GetPatternBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlExpr where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<global::Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref pattern);
            }
            
            public void SetPatternBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlExpr
            {
                pattern.SetBuilder(builder, this);
            }
            
            public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr> GetPatternSlot()
            {
                return CreateMemberProxy<global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter.Builder, global::Miberia.AnsiSql.AST.SqlExpr>(this, new MemberAccessor<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter.Builder>(static builder => ref builder.pattern));
            }
            
            public global::Miberia.AnsiSql.AST.SqlExpr Escape
            {
                get
                {
                    return this.escape.Value;
                }
                set
                {
                    // Escape is required too, so null throws here.
                    escape.SetValue(value ?? throw new ArgumentNullException("value", "Escape value can't be null."), this);
                }
            }
            
            public TBuilder GetEscapeBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlExpr where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<global::Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref escape);
            }
            
            public void SetEscapeBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlExpr
            {
                escape.SetBuilder(builder, this);
            }
            
            public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlExpr> GetEscapeSlot()
            {
                return CreateMemberProxy<global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter.Builder, global::Miberia.AnsiSql.AST.SqlExpr>(this, new MemberAccessor<global::Miberia.AnsiSql.AST.SqlExpr, global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter.Builder>(static builder => ref builder.escape));
            }
            
            /// <summary>
            /// With an origin, members left null fall back to the origin through Copy. Without one,
            /// a missing member becomes the builder's missing-member exception.
            /// </summary>
            protected override global::Miberia.Druid.Sql.Ast.DrInsensitiveContainsFilter BuildImpl()
            {
                if ((Origin != null))
                {
                    return Origin.Copy(dimension.GetValue(), pattern.GetValue(), escape.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return global::Miberia.Druid.Sql.Ast.DrEmit.Instance.InsensitiveContainsFilter(dimension.GetValue(), pattern.GetValue(), escape.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
