/*
 * Defines an immutable syntax-tree node for a cast whose target is an expression, holding one
 * SqlExpr child named Target. The internal constructors reject a null Target before storing it.
 * Protected overloads store it unchecked or create error nodes from a location or text, and these
 * leave Target null. Copy and Replace rebuild the node through SqlEmit, and the nested Serializer
 * round-trips the single child. The nested Builder collects Target, then copies its origin or
 * emits a new node in BuildImpl.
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
    
    
    public partial class SqlCastTargetExpr : SqlCastTarget
    {
        
        /// <summary>
        /// The node's only child. It is null only on error nodes, whose constructors never assign
        /// it.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlExpr Target;
        
        public const string NodeName = "CastTargetExpr";
        
        /// <summary>
        /// Backing field for Factory. It stays null until Factory is first read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Identifier returned as the nested Serializer's Key. It is distinct from the keys of the
        /// other cast-target nodes.
        /// </summary>
        private const long uniqueKey = 639276723486221515L;
        
        /// <summary>
        /// An expression target yields no data type from this node, so the result is always null.
        /// </summary>
        public override Miberia.AnsiSql.AST.SqlType? GetDataType() {
            return null;
        }
        
        /// <summary>
        /// MemberValidation returns true or throws, so target passes through unchanged. The
        /// trailing 0 routes to the unchecked constructor.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlCastTargetExpr(Miberia.AnsiSql.AST.SqlExpr target) : 
                this(((SqlCastTargetExpr.MemberValidation(target) == true) ? target : null), 0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr target) {
            // Yields the member name for the ArgumentNullException when Target is null, and null
            // otherwise.
            string missingMember = ((target == null) ? "Target" : null);
            if ((missingMember != null)) {
                throw new System.ArgumentNullException(missingMember, "SqlCastTargetExpr must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores target without any check. The int parameter is never read and only distinguishes
        /// this overload; the Serializer uses it too.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlCastTargetExpr(Miberia.AnsiSql.AST.SqlExpr target, int __filler) : 
                base(0)
        {
            this.Target = target;
        }
        
        /// <summary>
        /// Checks target, then forwards to the location-first overload together with the source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlCastTargetExpr(Miberia.AnsiSql.AST.SqlExpr target, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, ((SqlCastTargetExpr.MemberValidation(target) == true) ? target : null))
        {
        }
        
        /// <summary>
        /// Passes false to the base, so nodes built here are not error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlCastTargetExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr target) : 
                base(ref locationInfo, false)
        {
            this.Target = target;
        }
        
        /// <summary>
        /// Error-capable constructor that never assigns Target; the caller supplies the flag.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlCastTargetExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Creates an error node from raw text for NodeFactory; Target stays null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlCastTargetExpr(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Always passes true to the base, so this creates an error node with no Target.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlCastTargetExpr(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected SqlCastTargetExpr(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }
        
        /// <summary>
        /// Matches Builder.TypeId, so nodes and builders of this kind share one type code.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType {
            get {
                return SqlConstants.CastTargetExpr;
            }
        }
        
        /// <summary>
        /// Only index 0, the Target, is valid, matching SlotCount of 1. Any other index, such as 2,
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(this.Target);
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
        /// On the first read this creates and stores a NodeFactory; every later read returns the
        /// stored instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<SqlCastTargetExpr, Builder> Factory {
            get {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// Each null argument keeps the existing value. So Copy() duplicates this node, Copy(e)
        /// replaces Target with e, and null cannot remove Target.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public SqlCastTargetExpr Copy(Miberia.AnsiSql.AST.SqlExpr target = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            SqlCastTargetExpr node = Miberia.AnsiSql.AST.SqlEmit.Instance.CreateCastTargetExpr((target ?? this.Target));
            // Records the new node as a copy of this one via the optional tracker token source.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        /// <summary>
        /// Rewrites the Target through the replacer context first, then emits a new node from the
        /// result.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            return Miberia.AnsiSql.AST.SqlEmit.Instance.CreateCastTargetExpr(ctx.Apply<SqlExpr>(this.Target));
        }
        
        /// <summary>
        /// Gives the generic Factory its error-node and builder constructors for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlCastTargetExpr, Builder> {
            
            protected override SqlCastTargetExpr CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new SqlCastTargetExpr(ref location);
            }
            
            protected override SqlCastTargetExpr CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new SqlCastTargetExpr(text);
            }
            
            public override Builder CreateBuilder(SqlCastTargetExpr node) {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported as ISerializerDelegate for MEF discovery. It writes Target as the only child
        /// and reads it back in the same order.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlCastTargetExpr> {
            
            public override long Key {
                get {
                    return SqlCastTargetExpr.uniqueKey;
                }
            }
            
            protected override void WriteChildren(SqlCastTargetExpr node, SerializerContext ctx) {
                ctx.Write(node.Target);
            }
            
            /// <summary>
            /// Casts the single read child to SqlExpr and stores it through the unchecked
            /// constructor, skipping MemberValidation.
            /// </summary>
            protected override SqlCastTargetExpr CreateObject(SerializerContext ctx) {
                return new SqlCastTargetExpr(((SqlExpr)(ctx.Read())), 0);
            }
        }
    }
    
    public partial class SqlCastTargetExpr {
        
        /// <summary>
        /// Strongly-typed AST builder for
        ///  <see cref="T:SqlCastTargetExpr"/> nodes
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlCastTargetExpr> {
            
            /// <summary>
            /// Holds Target as a value or as a nested builder, set through Target, SetTargetBuilder
            /// or GetTargetBuilder.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> target;
            
            /// <summary>
            /// When given an origin node, the builder begins with that node's Target; otherwise the
            /// member stays empty.
            /// </summary>
            public Builder(SqlCastTargetExpr origin = null) : 
                    base(origin)
            {
                if ((origin != null)) {
                    this.target.Value = origin.Target;
                }
            }
            
            public override int TypeId {
                get {
                    return SqlConstants.CastTargetExpr;
                }
            }
            
            public Miberia.AnsiSql.AST.SqlExpr Target {
                get {
                    return this.target.Value;
                }
                set {
                    // Rejects null immediately with ArgumentNullException instead of storing it.
                    this.target.SetValue(value ?? throw new System.ArgumentNullException("value", "Target value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Gets a builder for Target from the given factory. The member is passed by reference
            /// so GetBuilder can change this builder's field in place.
            /// </summary>
            public TBuilder GetTargetBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.target);
            }
            
            public void SetTargetBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr {
                this.target.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The ref-returning lambda lets the proxy read and write this builder's target field
            /// directly.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetTargetSlot() {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<SqlCastTargetExpr.Builder, SqlExpr>(this, (SqlCastTargetExpr.Builder builder) => ref builder.target);
            }

            /// <summary>
            /// With an origin, builds by copying it, where a null GetValue result keeps the
            /// origin's Target because of the ?? in Copy. Without an origin, it emits a new node,
            /// and any ArgumentNullException from that call is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override SqlCastTargetExpr BuildImpl() {
                if ((this.Origin != null)) {
                    return this.Origin.Copy(target.GetValue(), this.CopyTrackerToken);
                }
                else {
                    try {
                        return Miberia.AnsiSql.AST.SqlEmit.Instance.CastTargetExpr(target.GetValue());
                    }
                    catch (System.ArgumentNullException ex) {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
