/*
 * Defines a concrete PyKeyPattern whose key is a single PyAttr, so it can sit in the key position
 * of PyKeyValuePattern. It follows the same scheme as PyKeyValuePattern: internal constructors
 * validated in the initializer, one numbered slot, a lazily created factory, a MEF-exported
 * serializer keyed by uniqueKey, and a Builder that creates nodes through PyEmit.Instance. Both
 * the node's name and its copies come from the wrapped Attr.
 */
namespace Snowflake.SnowConvert.Python.AST
{
    using System;
    using Zenletia.Common.AST;
    using AST = Zenletia.Common.AST;
    using Serialization = Zenletia.Common.Serialization;

    public class PyKeyAttrPattern : PyKeyPattern
    {
        /// <summary>
        /// The internal constructors reject a null Attr, but the error-node constructors leave it
        /// null.
        /// </summary>
        public readonly PyAttr Attr;

        public const string NodeName = "KeyAttrPattern";

        private static Factory<PyKeyAttrPattern, Builder> factory;

        private const long uniqueKey = 638309936253263380L;

        /// <summary>
        /// The key's name is the name of the wrapped attribute.
        /// </summary>
        public override string GetName()
        {
            return this.Attr.GetName();
        }

        /// <summary>
        /// The ternary runs the null check in the initializer, before the storing constructor is
        /// reached; it yields attr or throws.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyKeyAttrPattern(PyAttr attr)
            : this(
                MemberValidation(attr) ? attr : default,
                0)
        {
            return;
        }

        /// <summary>
        /// With only one member, a null Attr is the only failure, and it throws an
        /// ArgumentNullException that names Attr.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            PyAttr attr)
        {
            string nullMemberName = null;
            if (attr == null) nullMemberName = "Attr";
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "PyKeyAttrPattern must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores Attr with no check; both the validating constructor and Serializer.CreateObject
        /// reach it, and the int parameter only separates its signature.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKeyAttrPattern(
                PyAttr attr,
                int __filler)
            : base(0)
        {
            this.Attr = attr;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyKeyAttrPattern(PyAttr attr, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(attr) ? attr : default)
        {
            return;
        }

        /// <summary>
        /// Used after validation has passed; records the location and passes isError as false.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKeyAttrPattern(ref Zenletia.Common.AST.LocationInfo locationInfo, PyAttr attr)
            : base(ref locationInfo, false)
        {
            this.Attr = attr;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKeyAttrPattern(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyKeyAttrPattern(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location with Attr left null; Factory397 creates error nodes
        /// through it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyKeyAttrPattern(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyKeyAttrPattern(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.KeyAttrPattern; }
        }

        /// <summary>
        /// Slot 0 is Attr and any other index throws, matching a SlotCount of 1.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Attr);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Created on the first access and cached in the static field after that.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyKeyAttrPattern, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory397());
            }
        }

        /// <summary>
        /// Unlike PyKeyValuePattern.Copy, this takes no replacement child; it copies the existing
        /// Attr through Attr.Copy with names and the same token source, then tracks this node's own
        /// copy with that source as well.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyKeyAttrPattern Copy(Zenletia.Common.AST.Sequence<PyName, PyDot> names = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateKeyAttrPattern(this.Attr.Copy(names, trackerTokenSource));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node around whatever the replacer context returns for Attr.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateKeyAttrPattern(ctx.Apply<PyAttr>(this.Attr));
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory397 : Zenletia.Common.AST.Factory<PyKeyAttrPattern, Builder>
        {
            protected override PyKeyAttrPattern CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PyKeyAttrPattern(ref location);
            }

            protected override PyKeyAttrPattern CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PyKeyAttrPattern(text);
            }

            public override Builder CreateBuilder(PyKeyAttrPattern node)
            {
                return new Builder(node);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Serialization.ISerializerDelegate))]
        internal class Serializer : AST.Compound.CompoundSerializer<PyKeyAttrPattern>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the single child that CreateObject reads back.
            /// </summary>
            protected override void WriteChildren(PyKeyAttrPattern node, Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Attr);
            }

            protected override PyKeyAttrPattern CreateObject(Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, so the child that was read is stored without
                // validation.
                return new PyKeyAttrPattern(
                    (PyAttr) ctx.Read(),
                    0);
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<PyKeyAttrPattern>
        {
            /// <summary>
            /// Seeds attr from the origin; BuildImpl here has no origin branch, so the origin only
            /// supplies this starting value.
            /// </summary>
            public Builder(PyKeyAttrPattern origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.attr.Value = origin.Attr;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.KeyAttrPattern; }
            }

            private AST.BaseBuilder.Member<PyAttr> attr;

            /// <summary>
            /// Setting null throws; a child builder set through SetAttrBuilder is used in place of
            /// this value at build time.
            /// </summary>
            public PyAttr Attr
            {
                get { return this.attr.Value; }
                set { this.attr.SetValue(value ?? throw new ArgumentNullException("value", "Attr value can't be null."), this); }
            }

            public TBuilder GetAttrBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : PyAttr where TBuilder : AST.BaseBuilder, AST.IAstBuilder<TNode>
            {
                return ((AST.BaseBuilder.IBaseBuilder) this).GetBuilder(factory, ref this.attr);
            }

            /// <summary>
            /// Uses PyAttr.Factory as the default factory.
            /// </summary>
            public PyAttr.Builder GetAttrBuilder()
            {
                return this.GetAttrBuilder(PyAttr.Factory);
            }

            public void SetAttrBuilder<TNode>(AST.IAstBuilder<TNode> builder) where TNode : PyAttr
            {
                this.attr.SetBuilder(builder, this);
            }

            public AST.MemberProxy<PyAttr> GetAttrSlot()
            {
                return CreateMemberProxy<Builder, PyAttr>(this, static b => ref b.attr);
            }

            /// <summary>
            /// Always creates a new node through PyEmit.Instance.KeyAttrPattern and passes neither
            /// Comments nor a copy tracker token.
            /// </summary>
            protected override PyKeyAttrPattern BuildImpl()
            {
                try
                {
                    // A child builder that has been set is built and used before the stored value,
                    // and an ArgumentNullException from creation is rethrown as the builder's
                    // missing-member exception.
                    return PyEmit.Instance.KeyAttrPattern(((AST.IBuilder<PyAttr>)this.attr.Builder)?.Build() ?? this.attr.Value);
                }
                catch (ArgumentNullException ane)
                {
                    throw this.GetMissingMemberException(ane);
                }
            }
        }
    }
}
