/*
 * Models an embedded expression written as a dollar-paren group. It is an immutable syntax-tree
 * node with three children in fixed order: the opening punctuator LQuote1, the inner compound Comp
 * and the closing punctuator LQuote2. The validating constructors require all three to be
 * non-null, and GetSlot, Replace and the Serializer visit them in that same order. The Builder
 * exposes only Comp. Starting from an existing node, it rebuilds by copying that node and keeps
 * both punctuators; otherwise it emits a new node from Comp and the builder's comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
    /// <summary>EmbededExpr = S* “$(“ Expr S* (RCommaExpr S*)* “)”</summary>
    public partial class PyEmbededExpr : PyExpr
    {
        public readonly PyPunctuator LQuote1;
        /// <summary>
        /// Typed as ICompound, so any compound node can sit between the punctuators.
        /// </summary>
        public readonly ICompound Comp;
        public readonly PyPunctuator LQuote2;
        public const string NodeName = "EmbededExpr";
        [ExcludeFromCodeCoverage]
        internal PyEmbededExpr(PyPunctuator lQuote1, ICompound comp, PyPunctuator lQuote2) : this(MemberValidation(lQuote1, comp, lQuote2) ? lQuote1 : null, comp, lQuote2, 0) { }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyPunctuator lQuote1, ICompound comp, PyPunctuator lQuote2)
        {
            // Checks the members in order and names only the first null one. For example, if both
            // lQuote1 and lQuote2 are null, the exception names LQuote1.
            string memberName =
                lQuote1 is null ? nameof(LQuote1) :
                comp is null ? nameof(Comp) :
                lQuote2 is null ? nameof(LQuote2) :
                null;

            if (memberName is object) throw new ArgumentNullException(memberName, "PyEmbededExpr must not contain null members.");

            return true;
        }
        [ExcludeFromCodeCoverage]
        protected PyEmbededExpr(PyPunctuator lQuote1, ICompound comp, PyPunctuator lQuote2, int __filler) :
            base(0)
        {
            this.LQuote1 = lQuote1;
            this.Comp = comp;
            this.LQuote2 = lQuote2;
        }
        [ExcludeFromCodeCoverage]
        internal PyEmbededExpr(PyPunctuator lQuote1, ICompound comp, PyPunctuator lQuote2, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lQuote1, comp, lQuote2) ? lQuote1 : null, comp, lQuote2)
        { }
        [ExcludeFromCodeCoverage]
        protected PyEmbededExpr(ref LocationInfo locationInfo, PyPunctuator lQuote1, ICompound comp, PyPunctuator lQuote2)
            : base(ref locationInfo, false)
        {
            this.LQuote1 = lQuote1;
            this.Comp = comp;
            this.LQuote2 = lQuote2;
        }
        [ExcludeFromCodeCoverage]
        protected PyEmbededExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal PyEmbededExpr(Sequence<PlainAtom> text) : base(text)
        { }
         [ExcludeFromCodeCoverage]
        protected internal PyEmbededExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PyEmbededExpr(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.EmbededExpr; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot indices follow declaration order 0, 1, 2 and must match SlotCount of 3.
                case 0: return slot.Fill(this.LQuote1);
                case 1: return slot.Fill(this.Comp);
                case 2: return slot.Fill(this.LQuote2);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PyEmbededExpr, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        static NodeFactory factory;
        const long uniqueKey = 637691171026790270;

        [ExcludeFromCodeCoverage]
        public PyEmbededExpr Copy(ICompound comp = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Only Comp can be replaced. A null comp keeps the current one, and both punctuators
            // are reused as they are.
            var t = PyEmit.Instance.CreateEmbededExpr(this.LQuote1, comp ?? this.Comp, this.LQuote2);
            this.TrackCopy(t, trackerTokenSource);
            return t;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateEmbededExpr(ctx.Apply<PyPunctuator>(this.LQuote1), ctx.Apply<ICompound>(this.Comp), ctx.Apply<PyPunctuator>(this.LQuote2));
    }

    public partial class PyEmbededExpr
    {
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyEmbededExpr>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(PyEmbededExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.LQuote1);
                // Must stay in the same order as the reads in CreateObject, because children are
                // read back by position.
                ctx.Write(node.Comp);
                ctx.Write(node.LQuote2);
            }

            protected override PyEmbededExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three Read calls take the children
                // in the order they were written.
                var n = new PyEmbededExpr((PyPunctuator)ctx.Read(), (ICompound)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
                return n;
            }
        }
    }

    public partial class PyEmbededExpr
    {
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyEmbededExpr, Builder>
        {
            protected override PyEmbededExpr CreateErrorNode(ref LocationInfo location)
            {
                return new PyEmbededExpr(ref location);
            }

            protected override PyEmbededExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyEmbededExpr(text);
            }

            public override Builder CreateBuilder(PyEmbededExpr node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PyEmbededExpr>
        {
            public Builder(PyEmbededExpr origin = null) : base(origin)
            {
                if (origin is object)
                {
                    // Only Comp is preloaded. The punctuators are not held by the builder and come
                    // back through Origin in BuildImpl.
                    this.comp.Value = origin.Comp;
                }
            }
            public override int TypeId { get { return PyConstants.EmbededExpr; } }

            public ICompound Comp
            {
                get { return this.comp.Value; }
                set { this.comp.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Comp value can't be null."), this); }
            }
            public TBuilder GetCompBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ICompound where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.comp);
            }
            public void SetCompBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ICompound
            {
                this.comp.SetBuilder(builder, this);
            }
            public MemberProxy<ICompound> GetCompSlot()
            {
                // Returns the field by reference so the proxy edits this builder's member
                // directly.
                return CreateMemberProxy(this, static (builder) => ref builder.comp);
            }

            protected override PyEmbededExpr BuildImpl()
            {
                {
                    // With an origin, the result is a copy of it that carries the current Comp and
                    // the builder's copy-tracker token, so the origin's punctuators survive the
                    // rebuild.
                    if (this.Origin is object) return this.Origin.Copy(this.comp.GetValue(),  this.CopyTrackerToken);

                    // Without an origin, only Comp and the comments go to PyEmit. An
                    // ArgumentNullException from it becomes the missing-member exception.
                    try { return PyEmit.Instance.EmbededExpr(this.comp.GetValue(),  this.Comments); }
                    catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
                }
            }

            /// <summary>1. Comp : Block</summary>
            Member<ICompound> comp;
        }
    }
}
