/*
 * Represents a named expression made of a target name, a walrus operator token and a value
 * expression, stored in three readonly fields that are exposed as slots 0 to 2. The internal
 * constructors check all three for null in a fixed order before storing them, and the serializer
 * reads them back through an unchecked overload in the same order it writes them. Copy can swap
 * the name and the expression but always keeps the node's own Walrus token. The Builder tracks
 * only the name and the expression. When it has an origin, it builds by calling Copy on that
 * origin; otherwise it emits a fresh node through PyEmit.Instance.NamedExprName with the builder's
 * Comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{    
    /// <summary>
    /// A named-expression node with three children; all of them are readonly, so edits go through
    /// Copy, Replace or the Builder.
    /// </summary>
    [SuppressMessage("ReSharper", "UseObjectOrCollectionInitializer")]
    
    public class PyNamedExprName : PyNamedExpr
    {
        public const string NodeName = "NamedExprName";
        
        /// <summary>
        /// Validation runs before chaining, and only the first null member is reported; on success
        /// the three values are forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyNamedExprName(PyName name, PyOperator walrus, PyExpr expr)
            : this(MemberValidation(name, walrus, expr) ? name : null, walrus, expr, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyName name, PyOperator walrus, PyExpr expr) {
            // Checks run in the order Name, Walrus, Expr. For example, with name set, walrus null
            // and expr null, memberName becomes "Walrus" and the exception names that member.
            var memberName = name == null ? "Name" : (walrus == null ? "Walrus" : (expr == null ? "Expr" : null));
            if (memberName != null) throw new ArgumentNullException(memberName, "PyNamedExprName must not contain null members.");
            return true;
        }

        /// <summary>
        /// The trailing int only distinguishes this overload from the validating one with the same
        /// three child parameters; it stores all three without checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyNamedExprName(PyName name, PyOperator walrus, PyExpr expr, int __filler) : base(0)
        {
                        this.Name = name;
            this.Walrus = walrus;
            this.Expr = expr;
        }

        public readonly PyName Name;
        public readonly PyOperator Walrus;
        public readonly PyExpr Expr;

        #region Constructor
        
        /// <summary>
        /// Applies the same ordered null check, then chains to the overload that also takes a
        /// location and clears the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyNamedExprName(PyName name, PyOperator walrus, PyExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, walrus, expr) ? name : null, walrus, expr) {}
        
        [ExcludeFromCodeCoverage]
        protected PyNamedExprName(ref LocationInfo locationInfo, PyName name, PyOperator walrus, PyExpr expr) : base(ref locationInfo, false)
        {
            this.Name = name;
            this.Walrus = walrus;
            this.Expr = expr;
        }

        /// <summary>
        /// No children are assigned, so Name, Walrus and Expr all stay null on nodes made here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyNamedExprName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            
        }

        /// LL error node constructor.
        /// <param name="text">The text of the source node.</param>
        [ExcludeFromCodeCoverage]
        protected internal PyNamedExprName(Sequence<PlainAtom> text) : base(text)
        {
        }
                
        /// Missing node constructor.
        [ExcludeFromCodeCoverage]
        protected internal PyNamedExprName(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
                        
        [ExcludeFromCodeCoverage]
        protected PyNamedExprName(PlainAtom node) : base(node) {}
        #endregion
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.NamedExprName; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow source order: 0 for Name, 1 for Walrus, 2 for Expr, with SlotCount 3
            // below; any other index throws ArgumentException.
            switch(index)
            {
                case 0: return slot.Fill(Name);
                case 1: return slot.Fill(Walrus);
                case 2: return slot.Fill(Expr);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        #region NodeFactory
        
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyNamedExprName, Builder>
        {
            protected override PyNamedExprName CreateErrorNode(ref LocationInfo location)
            {
                return new PyNamedExprName(ref location);
            }

            protected override PyNamedExprName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyNamedExprName(text);
            }

            public override Builder CreateBuilder(PyNamedExprName node)
            {
                return new Builder(node);
            }
            
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<PyNamedExprName, Builder> Factory
        {
            // Built lazily on the first read, then the cached instance is returned.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion

        /// <summary>
        /// Each argument replaces its field only when non-null. For example, Copy(null, e) keeps
        /// Name and Walrus and substitutes e for Expr. There is no parameter for Walrus, so the
        /// copy always reuses this node's operator token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyNamedExprName Copy(PyName name = null, PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateNamedExprName(name == null ? Name : name, Walrus, expr ?? Expr);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, this rebuild also runs the Walrus token through the replacer, along with
        /// the name and the expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateNamedExprName(
            ctx.Apply(Name), 
            ctx.Apply(Walrus), 
            ctx.Apply(Expr)
        );
        
        
        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyNamedExprName>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Children are written in slot order, and CreateObject must read them in that same
            /// order for the casts to line up.
            /// </summary>
            protected override void WriteChildren(PyNamedExprName node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
                ctx.Write(node.Walrus);
                ctx.Write(node.Expr);
            }

            protected override PyNamedExprName CreateObject(SerializerContext ctx)
            {
                // Casts the three values back in written order, and the filler 0 selects the
                // overload that stores them without a null check.
                var result = new PyNamedExprName(
                    (PyName)ctx.Read(),
                    (PyOperator)ctx.Read(),
                    (PyExpr)ctx.Read(),
                    0
                );
                return result;
            }
        }
        
        private const long uniqueKey = 637792158417635282L;
    
        #endregion
        
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyNamedExprName>
        {
            /// <summary>
            /// The name is held as a plain field rather than a Member, so unlike the expression it
            /// has no sub-builder or proxy.
            /// </summary>
            private PyName name;
            private Member<PyExpr> expr;

            public Builder(PyNamedExprName origin = null) : base(origin)
            {
                // Seeds both fields from the origin; the Walrus token is not captured here, but
                // the origin path in BuildImpl still reuses the origin's token.
                if (origin != null)
                {
                    name = origin.Name;
                    expr.Value = origin.Expr;
                }
            }
            
            public override int TypeId
            {
                get { return PyConstants.NamedExprName; }
            }
            
            public PyName Name
            {
                get { return name; }
                set 
                { 
                    // Null is refused only when there is no origin; with an origin, a null name is
                    // allowed, and Copy then falls back to the origin's Name.
                    if (Origin == null && value == null) throw new ArgumentNullException("value", "Name value can't be null.");
                    // SetModified marks the builder as changed, since a plain field assignment
                    // does not do that by itself.
                    name = value; SetModified(); 
                }
            }
            
            public PyExpr Expr
            {
                get {
                    return expr.Value;
                }
                // Unlike Name, the expression rejects null even when the builder has an origin.
                set { expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : PyExpr 
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the expression member by reference to the base GetBuilder along with the
                // caller's factory.
                return GetBuilder(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode : PyExpr
            {
                expr.SetBuilder(builder, this);
            }
            
            public MemberProxy<PyExpr> GetExprSlot()
            {
                return CreateMemberProxy(this, b => ref b.expr);
            }
            
            protected override PyNamedExprName BuildImpl()
            {
                // When editing an existing node, the build becomes a Copy. For example, with name
                // left null and a new expression e, the result keeps the origin's Name and Walrus,
                // uses e, and is tracked with CopyTrackerToken.
                if (Origin != null)
                    return Origin.Copy(name, expr.GetValue(), CopyTrackerToken);
                try
                {
                    // This fresh-node path passes the builder's Comments and no Walrus token, and
                    // only this path turns an ArgumentNullException into a missing-member
                    // exception.
                    return PyEmit.Instance.NamedExprName(name, expr.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
