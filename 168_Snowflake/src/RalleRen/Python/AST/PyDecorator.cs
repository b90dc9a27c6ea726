/*
 * Represents a decorator node made of an "at" operator and a named expression, both required. The
 * internal constructors validate both members before handing off to protected constructors that
 * store them, and error-node constructors leave the members unset. Children are exposed as two
 * slots, the operator and then the named expression, and the nested serializer keeps that order.
 * Copy and Replace rebuild the node through PyEmit. The nested Builder can set only the named
 * expression and refuses null for it.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Snowflake.SnowConvert.Python.AST
{
    public class PyDecorator: PyCompound
    {
        /// <summary>
        /// Required: validation throws if it is null.
        /// </summary>
        public readonly PyOperator At;
        /// <summary>
        /// Required as well, and GetName reads its name directly.
        /// </summary>
        public readonly PyNamedExpr NamedExpr;
        new public const string NodeName = "Decorator";
        static PyDecorator.Factory418 factory;
        new const long uniqueKey = 638309936253287230L;
        /// <summary>
        /// The name comes straight from NamedExpr.
        /// </summary>
        public override string GetName()
        {
            return NamedExpr.GetName();
        }
        [method: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyDecorator(PyOperator at, PyNamedExpr namedExpr) : 
                this(MemberValidation(at, namedExpr)?at:null, namedExpr, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyOperator at, PyNamedExpr namedExpr)
        {
            string argName = 
                    at == null? "At": 
                    namedExpr == null? "NamedExpr": 
                    null;
            if(argName != null)
            {
                throw new System.ArgumentNullException(argName, "PyDecorator must not contain null members.");
            }
            return true;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDecorator(PyOperator at, PyNamedExpr namedExpr, int __filler) : 
                base(0)
        {
            this.At = at;
            this.NamedExpr = namedExpr;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyDecorator(PyOperator at, PyNamedExpr namedExpr, ref Zenletia.Common.AST.LocationInfo locationInfo): 
                this(ref locationInfo, MemberValidation(at, namedExpr)?at:null, namedExpr)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDecorator(ref Zenletia.Common.AST.LocationInfo locationInfo, PyOperator at, PyNamedExpr namedExpr) : 
                base(ref locationInfo, false)
        {
            this.At = at;
            this.NamedExpr = namedExpr;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDecorator(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyDecorator(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyDecorator(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyDecorator(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.Decorator;
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if(index == 0)
            {
                return slot.Fill(At);
            }
            if(index == 1)
            {
                return slot.Fill(NamedExpr);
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
        public static Zenletia.Common.AST.Factory<PyDecorator, PyDecorator.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory418());
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyDecorator Copy(PyNamedExpr namedExpr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyDecorator pyDecorator1 = PyEmit.Instance.CreateDecorator(At, namedExpr ?? NamedExpr);
            TrackCopy(pyDecorator1, trackerTokenSource);
            return pyDecorator1;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateDecorator(ctx.Apply(At), ctx.Apply(NamedExpr));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory418: Zenletia.Common.AST.Factory<PyDecorator, PyDecorator.Builder>
        {
            protected override PyDecorator CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyDecorator(ref location);
            }
            protected override PyDecorator CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PyDecorator(text);
            }
            public override PyDecorator.Builder CreateBuilder(Snowflake.SnowConvert.Python.AST.PyDecorator node)
            {
                return new PyDecorator.Builder(node);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<PyDecorator>
        {
            public override long Key
            {
                get
                {
                    return PyDecorator.uniqueKey;
                }
            }
            protected override void WriteChildren(PyDecorator node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.At);
                ctx.Write(node.NamedExpr);
            }
            protected override PyDecorator CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new PyDecorator((PyOperator)ctx.Read(), (PyNamedExpr)ctx.Read(), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: Zenletia.Common.AST.CompoundBuilder<PyDecorator>
        {
            Zenletia.Common.AST.BaseBuilder.Member<PyNamedExpr> namedExpr;
            public Builder(PyDecorator origin = null): 
                    base(origin)
            {
                if(origin != null)
                {
                    // When editing an existing node, the builder starts from the origin's named
                    // expression.
                    namedExpr.Value = origin.NamedExpr;
                }
            }
            public override int TypeId
            {
                get
                {
                    return PyConstants.Decorator;
                }
            }
            public PyNamedExpr NamedExpr
            {
                get
                {
                    return namedExpr.Value;
                }
                set
                {
                    // Null is rejected at once with ArgumentNullException, because the member is
                    // required.
                    namedExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "NamedExpr value can't be null."), this);
                }
            }
            public TBuilder GetNamedExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode:
                        Snowflake.SnowConvert.Python.AST.PyNamedExpr
                where TBuilder:
                        Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Gets or creates a typed builder for the named expression and stores it in the
                // member by reference.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<PyNamedExpr, TNode, TBuilder>(factory, ref namedExpr);
            }
            public void SetNamedExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode:
                        Snowflake.SnowConvert.Python.AST.PyNamedExpr
            {
                namedExpr.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<PyNamedExpr> GetNamedExprSlot()
            {
                // The ref-returning lambda lets the proxy write to this builder's own field.
                return CreateMemberProxy(this, (PyDecorator.Builder builder) => ref builder.namedExpr);
            }
            protected override PyDecorator BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(namedExpr.GetValue(), base.CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.Decorator(namedExpr.GetValue(), base.Comments);
                }
                catch(System.ArgumentNullException exc)
                {
                    throw GetMissingMemberException(exc);
                }
            }
        }
    }
}
