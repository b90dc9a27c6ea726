/*
 * Defines an immutable tree node that pairs an if keyword with an FExpr child, laid out like the
 * other Python nodes here. The internal constructors reject null members before storing them, and
 * GetSlot lists the keyword first, then the FExpr. Copy and Replace rebuild the node through
 * PyEmit. The Serializer stores both children in a fixed order, and the nested Builder can change
 * only the FExpr, because it keeps no field for the keyword.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyIfFExpr : PyCompound
    {
        public readonly PyKeyword If;
        public readonly PyFExpr FExpr;

        /// <summary>
        /// Factory created on the first read of the Factory property and cached here afterwards.
        /// </summary>
        private static PyIfFExpr.Factory338 factory;

        private const long uniqueKey = 638309936253205580L;

        /// <summary>
        /// The node's name comes from its FExpr, not from the keyword.
        /// </summary>
        public override string GetName() => FExpr.GetName();

        public const string NodeName = "IfFExpr";

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.IfFExpr;

        /// <summary>
        /// Validation runs in the initializer, so a null member throws ArgumentNullException before
        /// any field is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyIfFExpr(PyKeyword @if, PyFExpr fExpr)
          : this(MemberValidation(@if, fExpr) ? @if : null, fExpr, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKeyword @if, PyFExpr fExpr)
        {
            // Checks If before FExpr, so if both are null the exception names If.
            string str = @if == null ? "If" : (fExpr == null ? "FExpr" : null);
            if (str != null)
                throw new ArgumentNullException(str, "PyIfFExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the members unchecked; the Serializer's CreateObject uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyIfFExpr(PyKeyword @if, PyFExpr fExpr, int __filler)
          : base(0)
        {
            this.If = @if;
            this.FExpr = fExpr;
        }

        [ExcludeFromCodeCoverage]
        internal PyIfFExpr(PyKeyword @if, PyFExpr fExpr, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(@if, fExpr) ? @if : null, fExpr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyIfFExpr(ref LocationInfo locationInfo, PyKeyword @if, PyFExpr fExpr)
          : base(ref locationInfo, false)
        {
            this.If = @if;
            this.FExpr = fExpr;
        }

        /// <summary>
        /// The constructors from here on set no members, so If and FExpr stay null on error nodes
        /// built with them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyIfFExpr(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyIfFExpr(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyIfFExpr(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyIfFExpr(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the keyword and index 1 the FExpr, as the SlotCount of 2 says; any other
            // index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom) this.If);
                case 1:
                    return slot.Fill((ICompound) this.FExpr);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PyIfFExpr, PyIfFExpr.Builder> Factory
        {
            get
            {
                return PyIfFExpr.factory ?? (PyIfFExpr.factory = new PyIfFExpr.Factory338());
            }
        }

        [ExcludeFromCodeCoverage]
        public PyIfFExpr Copy(PyFExpr fExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyIfFExpr node = PyEmit.Instance.CreateIfFExpr(this.If, fExpr ?? this.FExpr);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, Replace also passes the keyword through the replacer context, so the
            // keyword can change here.
            return PyEmit.Instance.CreateIfFExpr(ctx.Apply<PyKeyword>(this.If), ctx.Apply<PyFExpr>(this.FExpr));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyIfFExpr>
        {
            public override long Key => PyIfFExpr.uniqueKey;

            protected override void WriteChildren(PyIfFExpr node, SerializerContext ctx)
            {
                // CreateObject reads the children back in this same order, so the two methods must
                // change together.
                ctx.Write<PyKeyword>(node.If);
                ctx.Write<PyFExpr>(node.FExpr);
            }

            protected override PyIfFExpr CreateObject(SerializerContext ctx)
            {
                return new PyIfFExpr((PyKeyword) ctx.Read(), (PyFExpr) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyIfFExpr>
        {
            /// <summary>
            /// Only the FExpr is tracked, because the builder holds no keyword member.
            /// </summary>
            private BaseBuilder.Member<PyFExpr> fExpr;

            public Builder(PyIfFExpr origin = null)
              : base(origin)
            {
                if (origin != null)
                    this.fExpr.Value = origin.FExpr;
            }

            public override int TypeId => PyConstants.IfFExpr;

            public PyFExpr FExpr
            {
                get => this.fExpr.Value;
                // Null is rejected whether or not the builder has an origin.
                set => this.fExpr.SetValue(value ?? throw new ArgumentNullException(nameof (value), "FExpr value can't be null."), this);
            }

            public TBuilder GetFExprBuilder<TNode, TBuilder>(
              IBuilderFactory<TNode, TBuilder> factory)
              where TNode : PyFExpr
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets a child builder of the requested factory type for the FExpr slot, kept in
                // the same Member field.
                return ((BaseBuilder.IBaseBuilder) this).GetBuilder<PyFExpr, TNode, TBuilder>(factory, ref this.fExpr);
            }

            public void SetFExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyFExpr
            {
                this.fExpr.SetBuilder<TNode>(builder, this);
            }

            public MemberProxy<PyFExpr> GetFExprSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, PyFExpr>(this, (PyIfFExpr.Builder builder) => ref builder.fExpr);
            }

            protected override PyIfFExpr BuildImpl()
            {
                // For an existing node, Copy keeps its keyword and takes the builder's current
                // FExpr value.
                if (this.Origin != null)
                    return this.Origin.Copy(this.fExpr.GetValue(), this.CopyTrackerToken);
                try
                {
                    // A new node gets only the FExpr and comments; the builder passes no keyword.
                    return PyEmit.Instance.IfFExpr(this.fExpr.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A missing FExpr is rethrown as the builder's missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        private class Factory338 : Factory<PyIfFExpr, PyIfFExpr.Builder>
        {
            protected override PyIfFExpr CreateErrorNode(ref LocationInfo location)
            {
                return new PyIfFExpr(ref location);
            }

            protected override PyIfFExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyIfFExpr(text);
            }

            public override PyIfFExpr.Builder CreateBuilder(PyIfFExpr node)
            {
                return new PyIfFExpr.Builder(node);
            }
        }
    }
}
