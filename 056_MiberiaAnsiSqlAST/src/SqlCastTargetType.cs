/*
 * Defines an immutable syntax-tree node for a cast to an explicit data type, holding one
 * SqlDataType child named TypeTarget. Unlike the other cast-target nodes shown, it reports a data
 * type, taken from that child. The internal constructors reject a null child, while protected
 * overloads store it unchecked or build error nodes that leave it unset. Copy and Replace rebuild
 * the node through SqlEmit, and a nested MEF-exported Serializer writes and reads the child. The
 * nested Builder gathers TypeTarget and produces a node from an origin copy or a fresh emit.
 */
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    
    
    public partial class SqlCastTargetType : SqlCastTarget
    {
        
        /// <summary>
        /// The node's only child. It is null only on nodes made by the error constructors.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlDataType TypeTarget;
        
        public const string NodeName = "CastTargetType";
        
        /// <summary>
        /// Backing field for Factory, filled on first access.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Identifier the nested Serializer returns as its Key. It is distinct from the keys of the
        /// sibling cast-target nodes.
        /// </summary>
        private const long uniqueKey = 639276723486222553L;
        
        /// <summary>
        /// Returns the Value held by TypeTarget. The domain-name and expression targets return null
        /// instead.
        /// </summary>
        public override Miberia.AnsiSql.AST.SqlType? GetDataType() {
            return this.TypeTarget.Value;
        }
        
        /// <summary>
        /// The conditional always yields typeTarget, since MemberValidation either returns true or
        /// throws. The 0 then picks the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlCastTargetType(Miberia.AnsiSql.AST.SqlDataType typeTarget) : 
                this(((SqlCastTargetType.MemberValidation(typeTarget) == true) ? typeTarget : null), 0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlDataType typeTarget) {
            // Produces the name of the missing member when TypeTarget is null; that is the only
            // check.
            string missingMember = ((typeTarget == null) ? "TypeTarget" : null);
            if ((missingMember != null)) {
                throw new System.ArgumentNullException(missingMember, "SqlCastTargetType must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores typeTarget unchecked. The unused int separates this signature from the validating
        /// one, and the Serializer calls this overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlCastTargetType(Miberia.AnsiSql.AST.SqlDataType typeTarget, int __filler) : 
                base(0)
        {
            this.TypeTarget = typeTarget;
        }
        
        /// <summary>
        /// Validates typeTarget and then passes it, with the source location, to the location-first
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlCastTargetType(Miberia.AnsiSql.AST.SqlDataType typeTarget, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, ((SqlCastTargetType.MemberValidation(typeTarget) == true) ? typeTarget : null))
        {
        }
        
        /// <summary>
        /// The false flag makes this a normal node, not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlCastTargetType(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlDataType typeTarget) : 
                base(ref locationInfo, false)
        {
            this.TypeTarget = typeTarget;
        }
        
        /// <summary>
        /// Leaves TypeTarget null and lets the caller decide the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlCastTargetType(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Text-based error node used by NodeFactory; TypeTarget stays null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlCastTargetType(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Location-based error node: isError is always true and TypeTarget is never assigned.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlCastTargetType(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected SqlCastTargetType(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }
        
        /// <summary>
        /// Returns the same code as Builder.TypeId for this node kind.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType {
            get {
                return SqlConstants.CastTargetType;
            }
        }
        
        /// <summary>
        /// TypeTarget is slot 0 and the only slot, in line with SlotCount of 1. For example,
        /// GetSlot(1) throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(this.TypeTarget);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount {
            get {
                return 1;
            }
        }
        
        /// <summary>
        /// Lazily creates the NodeFactory once and returns the cached one afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<SqlCastTargetType, Builder> Factory {
            get {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// A null typeTarget keeps the current one. So Copy() clones the node, Copy(t) substitutes
        /// t, and there is no way to clear the child through this method.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SqlCastTargetType Copy(Miberia.AnsiSql.AST.SqlDataType typeTarget = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            SqlCastTargetType node = Miberia.AnsiSql.AST.SqlEmit.Instance.CreateCastTargetType((typeTarget ?? this.TypeTarget));
            // Ties the copy to this node via the optional tracker token source.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        /// <summary>
        /// Applies the replacer context to TypeTarget before emitting a new node around the
        /// replaced child.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            return Miberia.AnsiSql.AST.SqlEmit.Instance.CreateCastTargetType(ctx.Apply<SqlDataType>(this.TypeTarget));
        }
        
        /// <summary>
        /// Provides the generic Factory with error nodes and builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlCastTargetType, Builder> {
            
            protected override SqlCastTargetType CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new SqlCastTargetType(ref location);
            }
            
            protected override SqlCastTargetType CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new SqlCastTargetType(text);
            }
            
            public override Builder CreateBuilder(SqlCastTargetType node) {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// MEF finds this through the ISerializerDelegate export. WriteChildren and CreateObject
        /// each handle TypeTarget as the sole child.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlCastTargetType> {
            
            public override long Key {
                get {
                    return SqlCastTargetType.uniqueKey;
                }
            }
            
            protected override void WriteChildren(SqlCastTargetType node, SerializerContext ctx) {
                ctx.Write(node.TypeTarget);
            }
            
            /// <summary>
            /// Casts the single read child to SqlDataType and stores it through the unchecked
            /// constructor, without MemberValidation.
            /// </summary>
            protected override SqlCastTargetType CreateObject(SerializerContext ctx) {
                return new SqlCastTargetType(((SqlDataType)(ctx.Read())), 0);
            }
        }
    }
    
    public partial class SqlCastTargetType {
        
        /// <summary>
        /// Strongly-typed AST builder for
        ///  <see cref="T:SqlCastTargetType"/> nodes
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlCastTargetType> {
            
            /// <summary>
            /// Holds TypeTarget as a value or a nested builder, changed through TypeTarget,
            /// SetTypeTargetBuilder or GetTypeTargetBuilder.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlDataType> typeTarget;
            
            /// <summary>
            /// Seeds the member from the origin's TypeTarget when an origin is given; otherwise it
            /// stays empty.
            /// </summary>
            public Builder(SqlCastTargetType origin = null) : 
                    base(origin)
            {
                if ((origin != null)) {
                    this.typeTarget.Value = origin.TypeTarget;
                }
            }
            
            public override int TypeId {
                get {
                    return SqlConstants.CastTargetType;
                }
            }
            
            public Miberia.AnsiSql.AST.SqlDataType TypeTarget {
                get {
                    return this.typeTarget.Value;
                }
                set {
                    // Throws ArgumentNullException on null, so the member never takes a null value
                    // through this setter.
                    this.typeTarget.SetValue(value ?? throw new System.ArgumentNullException("value", "TypeTarget value can't be null."), this);
                }
            }

            /// <summary>
            /// Asks the given factory for a child builder. The member is passed by reference so
            /// GetBuilder can update it in place.
            /// </summary>
            public TBuilder GetTypeTargetBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlDataType where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.typeTarget);
            }
            
            public void SetTypeTargetBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlDataType {
                this.typeTarget.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy works on this builder's field through a ref-returning lambda, so changes
            /// land on the builder itself.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlDataType> GetTypeTargetSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SqlCastTargetType.Builder, SqlDataType>(this, (SqlCastTargetType.Builder builder) => ref builder.typeTarget);
            }
            
            /// <summary>
            /// With an origin, copies it, and a null from GetValue falls back to the origin's
            /// TypeTarget through the ?? in Copy. Without an origin, it emits a new node and
            /// converts an ArgumentNullException from that call into the builder's missing-member
            /// exception.
            /// </summary>
            protected override SqlCastTargetType BuildImpl() {
                if ((this.Origin != null)) {
                    return this.Origin.Copy(typeTarget.GetValue(), this.CopyTrackerToken);
                }
                else {
                    try {
                        return Miberia.AnsiSql.AST.SqlEmit.Instance.CastTargetType(typeTarget.GetValue());
                    }
                    catch (System.ArgumentNullException ex) {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
