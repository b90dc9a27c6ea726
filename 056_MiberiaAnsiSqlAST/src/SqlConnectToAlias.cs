/*
 * Represents one parsed alias clause of a SQL connect statement as an immutable tree node holding
 * a keyword (Aas) and an expression (Expr). Valid nodes are created through the internal
 * constructors, which check both members for null before delegating to the protected constructors
 * that store them. Error nodes come from the location or text constructors and leave both members
 * null. Tree walkers read the children by index through GetSlot and SlotCount. Copy and Replace
 * build new nodes through SqlEmit, and the nested Serializer and Builder write, read and edit the
 * two members in a fixed order.
 */
namespace Miberia.AnsiSql.AST {
    
    
    public class SqlConnectToAlias : SqlCompound, ISqlCompound, Zenletia.Common.AST.ICompound, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable, ISql {
        
        /// <summary>The name of the element.</summary>
        public const string NodeName = "ConnectToAlias";
        
        /// <summary>
        /// Filled on first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>The unique key read from the source.</summary>
        private const long uniqueKey = 639276723486239542;
        
        /// <summary>
        /// Null only on error nodes; Copy and Builder never replace it, so every copy keeps the
        /// original keyword.
        /// </summary>
        public readonly SqlKeyword Aas;
        
        public readonly SqlExpr Expr;
        
        /// <summary>
        /// MemberValidation runs inside the argument list, so a null member throws before the
        /// chained constructor or the base class runs.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SqlConnectToAlias(SqlKeyword aas, SqlExpr expr) : 
                this(MemberValidation(aas, expr) ? aas : default, expr, 0) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(SqlKeyword aas, SqlExpr expr) {
            // Aas is checked first, so when both are null the exception names "Aas"; with only
            // expr null it names "Expr".
            string nullMember = (aas == null ? "Aas" : expr == null ? "Expr" : null);
            if ((nullMember != null)) {
                throw (new System.ArgumentNullException(nullMember, "SqlConnectToAlias must not contain null members."));
            }
            // Returns true or throws, which lets the call sit inside a conditional expression in a
            // constructor initializer.
            return true;
        }
        
        /// <summary>
        /// The unused int parameter only sets this overload apart from the validating one; the
        /// Serializer calls it directly, so deserialized members are not null-checked here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlConnectToAlias(SqlKeyword aas, SqlExpr expr, int __filler) : 
                base(0) {
            Aas = aas;
            Expr = expr;
        }
        
        /// <summary>
        /// Same check as the first constructor, but the node also records its source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SqlConnectToAlias(SqlKeyword aas, SqlExpr expr, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(aas, expr) ? aas : default, expr) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlConnectToAlias(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlKeyword aas, SqlExpr expr) : 
                base(ref locationInfo, false) {
            Aas = aas;
            Expr = expr;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlConnectToAlias(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        /// <summary>
        /// Used by NodeFactory to make an error node from raw text; Aas and Expr stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SqlConnectToAlias(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// Passes true for the error flag, making a located error node with null members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SqlConnectToAlias(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        /// <summary>
        /// Wraps a single PlainAtom through the base class; Aas and Expr stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SqlConnectToAlias(Zenletia.Common.AST.PlainAtom node) : 
                base(node) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType {
            get {
                return SqlConstants.ConnectToAlias;
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            // Slot 0 is Aas and slot 1 is Expr; this order must agree with SlotCount.
            switch (index) {
                case 0:
                    return slot.Fill(Aas);
                case 1:
                    return slot.Fill(Expr);
            }
            // Any index other than 0 or 1, including negative ones, throws.
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount {
            get {
                // Must equal the number of cases GetSlot handles.
                return 2;
            }
        }
        
        /// <summary>
        /// The factory for this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static Zenletia.Common.AST.Factory<SqlConnectToAlias, Builder> Factory {
            get {
                // Creates the NodeFactory on first use and returns the cached one after that.
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// Creates a new copy for this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public SqlConnectToAlias Copy(SqlExpr expr = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default) {
            // A null or omitted expr keeps the current Expr; Aas is always carried over unchanged.
            SqlConnectToAlias result = SqlEmit.Instance.CreateConnectToAlias(Aas, expr ?? Expr);
            // Records the new node as a copy of this one, using the given token source, which may
            // be null.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // Passes each child through the replacer context and builds a new node from the
            // results.
            return SqlEmit.Instance.CreateConnectToAlias(ctx.Apply(Aas), ctx.Apply(Expr));
        }
        
        /// <summary>
        /// The node factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlConnectToAlias, Builder> {
            
            /// <summary>
            /// Both overloads return error nodes whose members are null.
            /// </summary>
            protected override SqlConnectToAlias CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new SqlConnectToAlias(ref location);
            }
            
            protected override SqlConnectToAlias CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new SqlConnectToAlias(text);
            }
            
            public override Builder CreateBuilder(SqlConnectToAlias node) {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// The Export attribute makes this class discoverable through MEF as a serializer delegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlConnectToAlias> {
            
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(SqlConnectToAlias node, Zenletia.Common.Serialization.SerializerContext ctx) {
                // Write order is Aas then Expr, and CreateObject must read in that same order.
                ctx.Write(node.Aas);
                ctx.Write(node.Expr);
            }
            
            protected override SqlConnectToAlias CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                // Calls the unvalidated constructor, so null members read from the stream are
                // stored as they are.
                return new SqlConnectToAlias(((SqlKeyword)(ctx.Read())), ((SqlExpr)(ctx.Read())), 0);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlConnectToAlias> {
            
            /// <summary>
            /// Only Expr is editable; the builder keeps no member for Aas.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> expr;
            
            public Builder(SqlConnectToAlias origin = default) : 
                    base(origin) {
                // Without an origin, Expr starts empty until it is set.
                if ((origin != null)) {
                    this.expr.Value = origin.Expr;
                }
            }
            
            public override int TypeId {
                get {
                    return SqlConstants.ConnectToAlias;
                }
            }
            
            public SqlExpr Expr {
                get {
                    return this.expr.Value;
                }
                set {
                    // Null is rejected at once with an ArgumentNullException instead of failing
                    // later in BuildImpl.
                    this.expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can\'t be null."), this);
                }
            }
            
            public TBuilder GetExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
                // Returns a nested builder tied to the expr member by reference, so edits through
                // it feed this builder's Expr at build time.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)(this)).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.expr);
            }
            
            public void SetExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr {
                this.expr.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<SqlExpr> GetExprSlot() {
                // The accessor returns a ref to the builder's own expr field, so the proxy works
                // on the field itself.
                return CreateMemberProxy(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<SqlExpr, Builder>(_ => ref _.expr));
            }
            
            protected override SqlConnectToAlias BuildImpl() {
                // With an origin, the result is a copy that keeps the origin's Aas and takes the
                // builder's current Expr.
                if ((this.Origin != null)) {
                    return this.Origin.Copy(expr: this.expr.GetValue(), CopyTrackerToken);
                }
                try {
                    // Without an origin, the node is emitted from Expr and the builder's Comments.
                    return SqlEmit.Instance.ConnectToAlias(expr: this.expr.GetValue(), Comments);
                } catch (System.ArgumentNullException error) {
                    // Turns a null-argument failure into the builder's missing-member exception.
                    throw this.GetMissingMemberException(error);
                }
            }
        }
    }
}
