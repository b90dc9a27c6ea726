/*
 * Defines the parse-tree node for a default value: an assignment operator token followed by an
 * expression, plus its node factory, binary serializer and builder. Valid nodes come from the
 * validating internal constructors, or from PyEmit when a node is copied, replaced or built.
 * Deserialized nodes come from the unvalidated filler constructor, and the remaining constructors
 * make error nodes with no children. GetSlot and SlotCount expose the two children by index in the
 * same order the Serializer writes them. The Builder edits only Expr: with an origin node it
 * builds through Copy, which keeps the origin's Assign, and otherwise it calls PyEmit.Default.
 */
namespace Miberia.Python.AST {
    public class PyDefault : PyCompound {
        public readonly PyOperator Assign;
        public readonly PyExpr Expr;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyDefault(PyOperator assign, PyExpr expr) : this(MemberValidation(assign, expr) ? assign : null, expr, 0) {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyOperator assign, PyExpr expr) {
            // Assign is checked first, so when both children are null the exception names Assign
            // rather than Expr.
            string __missingMemberName = assign == null ? "Assign" : expr == null ? "Expr" : null;
            if (__missingMemberName != null) throw new System.ArgumentNullException(__missingMemberName, "PyDefault must not contain null members.");
            return true;
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDefault(PyOperator assign, PyExpr expr, int __filler) : base(0) {
            Assign = assign;
            Expr = expr;
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyDefault(PyOperator assign, PyExpr expr, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(assign, expr) ? assign : null, expr) {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDefault(ref Zenletia.Common.AST.LocationInfo locationInfo, PyOperator assign, PyExpr expr) : base(ref locationInfo, false) {
            Assign = assign;
            Expr = expr;
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDefault(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyDefault(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyDefault(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDefault(Zenletia.Common.AST.PlainAtom node) : base(node) {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get {
            return PyConstants.Default;  
        } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            // Index 0 is Assign and index 1 is Expr, matching SlotCount of 2; any other index
            // throws.
            if (index == 0) return slot.Fill(Assign);
            else if (index == 1) return slot.Fill(Expr);
            else throw new System.ArgumentException("Index out of bounds");
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get {
            return 2;
        } }
    
        /// <summary>
        /// Backing field for Factory, created on the first read of that property and reused after
        /// that.
        /// </summary>
        private static NodeFactory factory;
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyDefault, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyDefault Copy(PyExpr expr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            PyDefault copy = PyEmit.Instance.CreateDefault(Assign, expr ?? Expr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => PyEmit.Instance.CreateDefault(ctx.Apply(Assign), ctx.Apply(Expr));
    
        /// <summary>
        /// Name of the node's type as a parse tree, missing or skipped element.
        /// </summary>
        public const string NodeName = "Default";
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<PyDefault, Builder> {
    
            protected override PyDefault CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) => new PyDefault(ref location);
    
            protected override PyDefault CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) => new PyDefault(text);
    
            public override Builder CreateBuilder(PyDefault node) => new Builder(node);
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyDefault> {
            public override long Key => uniqueKey;
    
            protected override void WriteChildren(PyDefault node, Zenletia.Common.Serialization.SerializerContext ctx) {
                // Assign is written before Expr; CreateObject reads in the same order, so the two
                // methods must change together.
                ctx.Write(node.Assign);
                ctx.Write(node.Expr);
            }
    
            protected override PyDefault CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                // The filler constructor skips null validation, so a deserialized node is not
                // checked for missing children.
                var result = new PyDefault((PyOperator)ctx.Read(), (PyExpr)ctx.Read(), 0);
                return result;
            }
        }
        
        private const long uniqueKey = 637822758185029823L;
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PyDefault> {
            /// <summary>
            /// Only Expr is loaded from the origin. Assign has no builder member and reaches the
            /// result through Copy, which reuses the origin's operator.
            /// </summary>
            public Builder(PyDefault origin = null) : base(origin) {
                if (origin != null) {
                    expr.Value = origin.Expr;
                }
            }
    
            public override int TypeId {
                get { return PyConstants.Default; }
            }
            private Zenletia.Common.AST.BaseBuilder.Member<PyExpr> expr;
            public PyExpr Expr {
                get { return expr.Value; }
                // A null value is rejected with an exception naming the value parameter.
                set { expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }
            
            public TBuilder GetExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref expr);
            public void SetExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyExpr => expr.SetBuilder(builder, this);

            /// <summary>
            /// The accessor returns a reference to this builder's own expr field, so the proxy
            /// reads and writes that member in place rather than a copy.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<PyExpr> GetExprSlot() => Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<PyExpr, PyDefault.Builder>((builder) => ref builder.expr));
            
            protected override PyDefault BuildImpl() {
                // With an origin, the result keeps the origin's Assign and takes the builder's
                // current Expr.
                if (Origin != null) return Origin.Copy(expr.GetValue(), CopyTrackerToken);
    
                try {
                    return PyEmit.Instance.Default(expr.GetValue(), Comments);
                }
                catch (System.ArgumentNullException e) {
                    // An ArgumentNullException raised while emitting is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
