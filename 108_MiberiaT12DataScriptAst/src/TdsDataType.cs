namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    
    
    /// <summary>
    ///Represents a literal value of a data type
    /// DataType:
    ///    Ident
    ///    | Ident Tds_Left_Bracket Tds_Right_Bracket
    ///    | Tds_Ident_Id  TableDataType
    /// </summary>
    public class TdsDataType : TdsCompound
    {
        /// <summary>
        /// [DataType] member.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlDataType DataType;
        
        /// <summary>
        /// The node name, when inlined in a node block.
        /// </summary>
        public const string NodeName = "DataType";
        
        /// <summary>
        /// Created lazily on first read of Factory; the null-coalescing assignment is not locked,
        /// so concurrent first reads may each build a NodeFactory, and the last one written wins.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Serializer.Key returns this value to identify TdsDataType in serialized data; changing
        /// it stops earlier serialized trees from mapping back to this type.
        /// </summary>
        private const long uniqueKey = 639276723739085731L;
        
        /// <summary>
        /// Public entry for a valid node: MemberValidation runs inside the this(...) argument so a
        /// null data type throws before any base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsDataType(Miberia.AnsiSql.AST.SqlDataType dataType) : 
                this(MemberValidation(dataType) ? dataType : default(Miberia.AnsiSql.AST.SqlDataType), 0)
        {
        }
        
        /// <summary>
        /// Returns true only so it can sit inside a constructor-chaining expression; on a null
        /// member it throws instead of returning false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlDataType dataType)
        {
            if ((@dataType == null))
            {
                // The parameter name is the member name, which lets the builder's catch report the
                // missing member by name.
                throw new System.ArgumentNullException("DataType", "TdsDataType must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused int only separates this overload from the validating one with the same first
        /// parameter; Serializer.CreateObject uses it, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsDataType(Miberia.AnsiSql.AST.SqlDataType dataType, int __filler) : 
                base(default(int))
        {
            this.DataType = dataType;
        }
        
        /// <summary>
        /// Same as the first constructor but keeps source location; the member is still validated
        /// before chaining.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsDataType(Miberia.AnsiSql.AST.SqlDataType dataType, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(dataType) ? dataType : default(Miberia.AnsiSql.AST.SqlDataType))
        {
        }
        
        /// <summary>
        /// The leading ref parameter sets this overload apart from the validating one; the false
        /// passed to base marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsDataType(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlDataType dataType) : 
                base(ref locationInfo, false)
        {
            this.DataType = dataType;
        }
        
        /// <summary>
        /// Passing true for isError builds an error node whose DataType is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsDataType(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node built from raw text; DataType stays null, so callers must not assume the
        /// member is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsDataType(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// Error node for a location only, used by NodeFactory.CreateErrorNode; DataType stays
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsDataType(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsDataType(PlainAtom node) : 
                base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdsConstants.DataType;
            }
        }

        /// <summary>
        /// Slot 0 is the only child; keep this in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(DataType);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// Must equal the number of indexes GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<TdsDataType, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// A null argument keeps the current DataType, so Copy cannot clear the member; it only
        /// replaces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsDataType Copy(Miberia.AnsiSql.AST.SqlDataType dataType = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdsEmit.Instance.CreateDataType(dataType ?? DataType);
            // Registers result as a copy of this node against the optional tracker token.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Builds a new node from the rewritten child rather than mutating this one, since DataType
        /// is readonly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateDataType(ctx.Apply(this.DataType));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsDataType, Builder>
        {
            protected override TdsDataType CreateErrorNode(ref LocationInfo location)
            {
                return new TdsDataType(ref location);
            }
            
            protected override TdsDataType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsDataType(text);
            }
            
            public override Builder CreateBuilder(TdsDataType node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Abstract Semantic Tree node serializer
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsDataType>
        {
            public sealed override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Children must be written in the same order CreateObject reads them.
            /// </summary>
            protected sealed override void WriteChildren(TdsDataType node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.DataType);
            }
            
            protected sealed override TdsDataType CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the non-validating overload, so a null read from the stream is accepted
                // rather than thrown.
                return new TdsDataType(((Miberia.AnsiSql.AST.SqlDataType)(ctx.Read())), default(int));
            }
        }

        /// <summary>
        /// Fluent builder interface for <see cref="TdsDataType"/> nodes that allows you to construct
        /// a new node or to make transformations over an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsDataType>
        {
            /// <summary>
            /// Holds either a node value or a child builder, so the member can be edited in place
            /// through GetDataTypeBuilder.
            /// </summary>
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlDataType> dataType;
            
            public Builder(TdsDataType origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    // Seeds the member from origin so BuildImpl's Copy keeps it unless it is set
                    // again.
                    this.dataType.Value = origin.DataType;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdsConstants.DataType;
                }
            }
            
            public Miberia.AnsiSql.AST.SqlDataType DataType
            {
                get
                {
                    return this.dataType.Value;
                }
                set
                {
                    // Null is rejected here even when the builder has an origin, so a copy's data
                    // type cannot be cleared.
                    this.dataType.SetValue(
                        value ?? throw new ArgumentNullException(nameof(value), "DataType value can't be null."), 
                        this);
                }
            }
            
            /// <summary>
            /// Gets a child builder for <see cref="DataType"/>, transitioning it to a builder result
            /// if it's a node or adapting existing builders to the new type.
            /// </summary>
            /// <typeparam name="TNode">The inferred type for the child node</typeparam>
            /// <typeparam name="TBuilder">The inferred type for the child node builder</typeparam>
            /// <param name="factory">The factory to use to resolve a builder for nodes that are not already builders.</param>
            /// <returns>A valid builder for the child <see cref="DataType"/>.</returns>
            /// <exception cref="ArgumentNullException">When no factory is given and the child member is empty or no builder</exception>
            public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataType
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<Miberia.AnsiSql.AST.SqlDataType, TNode, TBuilder>(factory, ref this.dataType);
            }
            
            /// <summary>
            /// Sets a new builder for the child member <see cref="DataType"/>.
            /// </summary>
            /// <typeparam name="TNode">The inferred type for the child node</typeparam>
            /// <param name="builder">The new builder for the child.</param>
            public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataType
            {
                this.dataType.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Gets a member proxy that can be used to get or set the builder for the child member <see cref="DataType"/>.
            /// </summary>
            /// <returns>A <see cref="MemberProxy{TNode}"/> instance that represents the <see cref="DataType"/> member.</returns>
            public MemberProxy<Miberia.AnsiSql.AST.SqlDataType> GetDataTypeSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes the
                // builder's own member slot rather than a copy.
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlDataType>(
                    this,
                    static builder => ref builder.dataType);
            }
            
            /// <summary>
            /// With an origin, the node is copied so copy tracking applies; without one, a fresh
            /// node is emitted.
            /// </summary>
            protected override TdsDataType BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.dataType.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return TdsEmit.Instance.DataType(this.dataType.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    // Turns the constructor's null-member exception into the builder's
                    // missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
