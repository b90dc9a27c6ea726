/*
 * Represents a syntax node made of a required colon punctuator and an optional expression, with
 * what the tree framework needs to visit, copy, rebuild, serialize and construct it. The internal
 * constructors check that the colon is present and then hand off to protected constructors that
 * store the fields. Error-node constructors leave both fields unset. The node exposes its children
 * as two slots, colon first and then the expression, and the nested serializer writes and reads
 * them in the same order. Copy and Replace both create the new node through PyEmit, and the nested
 * Builder produces a node either by copying its origin or by emitting a fresh one.
 */
using Snowflake.SnowConvert.Python;
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Snowflake.SnowConvert.Python.AST
{
    public class PyColonExpr: PyCompound
    {
        /// <summary>
        /// Required member: the validating constructors throw ArgumentNullException when it is
        /// null, but error-node constructors leave it null.
        /// </summary>
        public readonly PyPunctuator Colon;
        /// <summary>
        /// Optional member, so GetName and the builder have to cope with it holding no expression.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<PyExpr> Expr;
        /// <summary>
        /// Hides the base "Compound" name so this type reports its own node name.
        /// </summary>
        new public const string NodeName = "ColonExpr";
        /// <summary>
        /// Created on the first read of the Factory property and then reused.
        /// </summary>
        static PyColonExpr.Factory417 factory;
        /// <summary>
        /// Returned as the nested Serializer's Key, which marks this node type apart from the
        /// others during serialization, so it must not clash with the key of another node.
        /// </summary>
        new const long uniqueKey = 638309936253284450L;
        /// <summary>
        /// The null-conditional gives a null name when the expression value is null, so a colon
        /// with no expression has no name.
        /// </summary>
        public override string GetName()
        {
            return Expr.Value?.GetName();
        }
        /// <summary>
        /// MemberValidation runs inside the chained constructor's argument list, so a null colon
        /// throws before any base constructor runs. The conditional always passes colon, because
        /// validation either returns true or throws. The trailing 0 selects the storing overload.
        /// </summary>
        [method: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyColonExpr(PyPunctuator colon, Zenletia.Common.AST.Option<PyExpr> expr) : 
                this(MemberValidation(colon)?colon:null, expr, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Snowflake.SnowConvert.Python.AST.PyPunctuator colon)
        {
            string argName = 
                    colon == null? "Colon": 
                    null;
            if(argName != null)
            {
                throw new System.ArgumentNullException(argName, "PyColonExpr must not contain null members.");
            }
            return true;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyColonExpr(PyPunctuator colon, Zenletia.Common.AST.Option<PyExpr> expr, int __filler) : 
                base(0)
        {
            this.Colon = colon;
            this.Expr = expr;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyColonExpr(PyPunctuator colon, Zenletia.Common.AST.Option<PyExpr> expr, ref Zenletia.Common.AST.LocationInfo locationInfo): 
                this(ref locationInfo, MemberValidation(colon)?colon:null, expr)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyColonExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, PyPunctuator colon, Zenletia.Common.AST.Option<PyExpr> expr) : 
                base(ref locationInfo, false)
        {
            this.Colon = colon;
            this.Expr = expr;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyColonExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyColonExpr(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyColonExpr(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyColonExpr(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.ColonExpr;
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if(index == 0)
            {
                return slot.Fill(Colon);
            }
            if(index == 1)
            {
                return Expr.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PyColonExpr, PyColonExpr.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory417());
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyColonExpr Copy(System.Nullable<Zenletia.Common.AST.Option<PyExpr>> expr = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyColonExpr colonExpr1 = PyEmit.Instance.CreateColonExpr(Colon, expr == null? Expr: expr.Value);
            TrackCopy(colonExpr1, trackerTokenSource);
            return colonExpr1;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateColonExpr(ctx.Apply(Colon), ctx.Apply(Expr));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory417: Zenletia.Common.AST.Factory<PyColonExpr, PyColonExpr.Builder>
        {
            protected override PyColonExpr CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyColonExpr(ref location);
            }
            protected override PyColonExpr CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PyColonExpr(text);
            }
            public override PyColonExpr.Builder CreateBuilder(Snowflake.SnowConvert.Python.AST.PyColonExpr node)
            {
                return new PyColonExpr.Builder(node);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<PyColonExpr>
        {
            public override long Key
            {
                get
                {
                    return PyColonExpr.uniqueKey;
                }
            }
            protected override void WriteChildren(PyColonExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Colon);
                node.Expr.Serialize(ctx);
            }
            protected override PyColonExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new PyColonExpr((PyPunctuator)ctx.Read(), Zenletia.Common.AST.Option<PyExpr>.Read(ctx), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: Zenletia.Common.AST.CompoundBuilder<PyColonExpr>
        {
            Zenletia.Common.AST.BaseBuilder.Member<PyExpr> expr;
            public Builder(PyColonExpr origin = null): 
                    base(origin)
            {
                if(origin != null)
                {
                    // The expression is seeded only when the origin has one, so an absent
                    // expression leaves the member unset.
                    if(origin.Expr.HasValue)
                    {
                        expr.Value = origin.Expr.Value;
                    }
                }
            }
            public override int TypeId
            {
                get
                {
                    return PyConstants.ColonExpr;
                }
            }
            public PyExpr Expr
            {
                get
                {
                    return expr.Value;
                }
                set
                {
                    // No null guard here, unlike required members, because the expression is
                    // optional.
                    expr.SetValue(value, this);
                }
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode:
                        Snowflake.SnowConvert.Python.AST.PyExpr
                where TBuilder:
                        Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Gets or creates a typed builder for the expression through the factory and
                // stores it in the expr member by reference.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref expr);
            }
            public void SetExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode:
                        Snowflake.SnowConvert.Python.AST.PyExpr
            {
                expr.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<PyExpr> GetExprSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's own expr
                // field, not a copy of it.
                return CreateMemberProxy(this, (PyColonExpr.Builder builder) => ref builder.expr);
            }
            protected override PyColonExpr BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(expr.Builder?.Build() ?? expr.Value, base.CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.ColonExpr(expr.Builder?.Build() ?? expr.Value, base.Comments);
                }
                catch(System.ArgumentNullException exc)
                {
                    // An ArgumentNullException from emission is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}
