/*
 * Represents a default value in Python source as an immutable syntax node with two children: an
 * assignment operator and an expression. Nodes come from the validating constructors or from
 * PyEmit. Tree walkers reach the children through a two-entry slot table, and Replace and Copy
 * produce new nodes. The nested serializer round-trips a node by writing and reading the children
 * in one fixed order. The Builder edits only the expression: building from an existing node copies
 * it and keeps its operator, while building from scratch goes through PyEmit.
 */
namespace Snowflake.SnowConvert.Python.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    
    
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
    public class PyDefault : PyCompound
    {
        
        /// <summary>
        /// Child at slot 0. The Builder has no member for it, so every copy made through the
        /// Builder or Copy keeps the operator of the node it started from.
        /// </summary>
        public readonly PyOperator Assign;
        
        public readonly PyExpr Expr;
        
        public const string NodeName = "Default";
        
        /// <summary>
        /// Single factory for this node kind, created by the Factory property on first use and
        /// reused afterwards.
        /// </summary>
        private static PyDefault.Factory448 factory;
        
        /// <summary>
        /// Value that the nested Serializer reports as its Key.
        /// </summary>
        private const long uniqueKey = 638309936253320210L;
        
        /// <summary>
        /// The node has no name of its own and reports the name of the expression it holds.
        /// </summary>
        public override string GetName()
        {
            return Expr.GetName()
              ;
        }
        
        /// <summary>
        /// Validating constructor. MemberValidation runs inside the chained call's argument list,
        /// so a null child throws before the base constructor runs. The ternary always yields
        /// assign, because MemberValidation either throws or returns true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal PyDefault(PyOperator assign, PyExpr expr) : 
                this(MemberValidation(assign, expr) ? assign : null, expr, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(PyOperator assign, PyExpr expr)
        {
            // Assign is tested first. For example, (null, null) reports "Assign", (op, null)
            // reports "Expr", and only (op, e) returns true.
            string member = assign == null ? "Assign" : expr == null ? "Expr" : null;
            if (member != null) {
                throw new System.ArgumentNullException(member, "PyDefault must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor that stores the children as given. The int parameter only sets
        /// this overload apart from the validating one with the same child types.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected PyDefault(PyOperator assign, PyExpr expr, int __filler) : 
                base(0)
        {
            this.Assign = assign;
            this.Expr = expr;
        }

        /// <summary>
        /// Same null checks as the first constructor, but the node also records the given source
        /// location and is created as a non-error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal PyDefault(PyOperator assign, PyExpr expr, ref Zenletia.Common.AST.LocationInfo 
                locationInfo) : 
                this(ref locationInfo, MemberValidation(assign, expr) ? assign : null, expr)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected PyDefault(ref Zenletia.Common.AST.LocationInfo locationInfo, PyOperator assign, 
                PyExpr expr) : 
                base(ref locationInfo, false)
        {
            this.Assign = assign;
            this.Expr = expr;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected PyDefault(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal PyDefault(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// Error node with a location and no children. Factory448 builds these, so Assign and Expr
        /// are null on such nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal PyDefault(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single plain atom; the children are not assigned here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected PyDefault(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                return PyConstants.Default;
            }
        }
        
        /// <summary>
        /// Index 0 maps to Assign and 1 to Expr, and any other index throws. SlotCount must
        /// therefore stay 2, and the two members must change together.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if ((index == 0)) {
                return slot.Fill(Assign);
            }
            if ((index == 1)) {
                return slot.Fill(Expr);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static Zenletia.Common.AST.Factory<PyDefault, PyDefault.Builder> Factory
        {
            get
            {
                if ((factory == null)) {
                    factory = new PyDefault.Factory448();
                }
                return factory;
            }
        }
        
        /// <summary>
        /// A null expr means "keep the current one": Copy() reuses this.Expr, and Copy(e) puts e in
        /// its place. Assign always comes from this node. The new node is made by PyEmit and then
        /// registered through TrackCopy with the given token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public PyDefault Copy(PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyDefault copiedNode = PyEmit.Instance.CreateDefault(this.Assign, (expr ?? this.Expr));
            TrackCopy(copiedNode, trackerTokenSource);
            return copiedNode;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node with each child passed through the replacer context, keeping the
            // Assign, Expr argument order of the factory call.
            return PyEmit.Instance.CreateDefault(ctx.Apply(Assign), ctx.Apply(Expr));
        }
        
        /// <summary>
        /// Factory returned by the Factory property. Its error nodes have no children, and its
        /// builders start from the node they are given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class Factory448 : Zenletia.Common.AST.Factory<PyDefault, PyDefault.Builder>
        {
            
            protected override PyDefault CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyDefault(ref location);
            }
            
            protected override PyDefault CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PyDefault(text);
            }

            public override PyDefault.Builder CreateBuilder(PyDefault node)
            {
                return new PyDefault.Builder(node);
            }
        }
        
        /// <summary>
        /// Exported with MEF as an ISerializerDelegate so that a composition container can discover
        /// it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyDefault>
        {
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(PyDefault node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Children are written as Assign then Expr. CreateObject reads them back in the
                // same order, so the two methods must change together.
                ctx.Write(node.Assign);
                ctx.Write(node.Expr);
            }
            
            protected override PyDefault CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the unchecked constructor, so MemberValidation is not applied to children
                // read from the stream.
                return new PyDefault(((PyOperator)(ctx.Read())), ((PyExpr)(ctx.Read())), 0);
            }
        }
        
        /// <summary>
        /// Mutable builder for PyDefault. The expression can be set either as a finished node or as
        /// a nested builder; the operator cannot be set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PyDefault> 
        {
            
            private BaseBuilder.Member<PyExpr> expr;
            
            public Builder(PyDefault origin = null) : 
                    base(origin)
            {
                if ((origin != null)) {
                    // Seeds the expression from the origin so that a build with no edits copies
                    // the original expression.
                    this.expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.Default;
                }
            }

            public PyExpr Expr
            {
                get
                {
                    return this.expr.Value;
                }
                set
                {
                    // Null is rejected when it is assigned, not at build time, and the exception
                    // names the property's value parameter.
                    this.expr.SetValue((value ?? throw new System.ArgumentNullException("value", "Expr value can\'t be null.")), this);
                }
            }
            
            public TBuilder GetExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
            where TNode: PyExpr
            where TBuilder: BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Returns a nested builder for the expression, created through the given factory
                // and kept in the expr member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref this.expr);
            }
            
            public void SetExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
            where TNode: PyExpr
            {
                this.expr.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<PyExpr> GetExprSlot()
            {
                // Gives the proxy a by-reference accessor to the expr field, so it can read and
                // replace the member inside this builder.
                return CreateMemberProxy(this, static (builder) => ref builder.expr);
            }

            protected override PyDefault BuildImpl()
            {
                // With an origin, the result is a copy that keeps the origin's operator and passes
                // on the copy-tracker token.
                if ((base.Origin != null)) {
                    return base.Origin.Copy(this.expr.GetValue(), base.CopyTrackerToken);
                }
                try {
                    // Without an origin, only the expression and the collected comments go to
                    // PyEmit. A null-argument failure there is turned into the builder's
                    // missing-member exception.
                    return PyEmit.Instance.Default(this.expr.GetValue(), base.Comments);
                }
                catch (System.ArgumentNullException vmember) {
                    throw base.GetMissingMemberException(vmember);
                }
            }
        }
    }
}
