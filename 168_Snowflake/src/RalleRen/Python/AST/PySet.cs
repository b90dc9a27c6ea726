/*
 * Represents a brace-delimited Python set node with three children: an opening brace, a
 * StarNamedExprs list and a closing brace. The internal constructors check that none of the three
 * is null before storing them. The protected overloads store members unchecked, and the error-node
 * constructors leave them unset. The children are exposed in source order through GetSlot and are
 * written and read in that same order by the Serializer. Copy, Replace and the nested Builder all
 * rebuild the node through PyEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PySet : PyCompound
    {
        public readonly PyPunctuator Lbrace;
        public readonly PyStarNamedExprs StarNamedExprs;
        public readonly PyPunctuator Rbrace;

        public const string NodeName = "Set";

        /// <summary>
        /// Error nodes made by the text or location constructors leave StarNamedExprs null, so they
        /// return the fixed NodeName instead of a child's name.
        /// </summary>
        public override string GetName() { return StarNamedExprs != null ? StarNamedExprs.GetName() : NodeName; }

        [ExcludeFromCodeCoverage]
        internal PySet(PyPunctuator lbrace, PyStarNamedExprs starNamedExprs, PyPunctuator rbrace) :
            this(MemberValidation(lbrace, starNamedExprs, rbrace) ? lbrace : null, starNamedExprs, rbrace, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyPunctuator lbrace, PyStarNamedExprs starNamedExprs, PyPunctuator rbrace)
        {
            // Only the first null member is reported, checked in the order Lbrace, StarNamedExprs,
            // Rbrace; for example, with both lbrace and rbrace null, the exception names only
            // Lbrace.
            String paramName = lbrace == null ? "Lbrace" : starNamedExprs == null ? "StarNamedExprs" : rbrace == null ? "Rbrace" : null;
            if (paramName != null) throw new ArgumentNullException(paramName, "PySet must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PySet(PyPunctuator lbrace, PyStarNamedExprs starNamedExprs, PyPunctuator rbrace, int __filler) : base(0)
        {
            Lbrace = lbrace;
            StarNamedExprs = starNamedExprs;
            Rbrace = rbrace;
        }

        [ExcludeFromCodeCoverage]
        internal PySet(PyPunctuator lbrace, PyStarNamedExprs starNamedExprs, PyPunctuator rbrace, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(lbrace, starNamedExprs, rbrace) ? lbrace : null, starNamedExprs, rbrace)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySet(ref LocationInfo locationInfo, PyPunctuator lbrace, PyStarNamedExprs starNamedExprs, PyPunctuator rbrace) : base(ref locationInfo, false)
        {
            Lbrace = lbrace;
            StarNamedExprs = starNamedExprs;
            Rbrace = rbrace;
        }

        [ExcludeFromCodeCoverage]
        protected PySet(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PySet(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node at the given location; all three members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PySet(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PySet(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Set; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 2 match SlotCount and follow source order, so walkers see the opening
            // brace, then the contents, then the closing brace; any other index throws.
            switch (index)
            {
                case 0: return slot.Fill(Lbrace);
                case 1: return slot.Fill(StarNamedExprs);
                case 2: return slot.Fill(Rbrace);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Created on first access of Factory and then reused for every later call.
        /// </summary>
        private static Factory381 factory;
        /// <summary>
        /// Returned by the Serializer's Key property to identify this node type's serialized
        /// records.
        /// </summary>
        private const long uniqueKey = 638309936253247340L;

        [ExcludeFromCodeCoverage]
        public static new Factory<PySet, Builder> Factory { get { return factory ?? (factory = new Factory381()); } }

        [ExcludeFromCodeCoverage]
        private class Factory381 : Factory<PySet, Builder>
        {
            protected override PySet CreateErrorNode(ref LocationInfo location) { return new PySet(ref location); }
            protected override PySet CreateErrorNode(Sequence<PlainAtom> text) { return new PySet(text); }
            public override Builder CreateBuilder(PySet node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PySet>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Members are written in slot order; CreateObject must read them back in exactly this
            /// order, because its reads are positional casts.
            /// </summary>
            protected override void WriteChildren(PySet node, SerializerContext ctx)
            {
                ctx.Write(node.Lbrace);
                ctx.Write(node.StarNamedExprs);
                ctx.Write(node.Rbrace);
            }
            protected override PySet CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads consume Lbrace,
                // StarNamedExprs and Rbrace in the order WriteChildren wrote them.
                return new PySet((PyPunctuator)ctx.Read(), (PyStarNamedExprs)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public PySet Copy(PyStarNamedExprs starNamedExprs = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current StarNamedExprs, so Copy() with no arguments
            // duplicates the node; both braces are always reused from this node.
            PySet node = PyEmit.Instance.CreateSet(Lbrace, starNamedExprs ?? StarNamedExprs, Rbrace);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context first, so a replacement made for
            // any of the three members appears in the rebuilt set.
            return PyEmit.Instance.CreateSet(ctx.Apply(Lbrace), ctx.Apply(StarNamedExprs), ctx.Apply(Rbrace));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PySet>
        {
            public Builder(PySet origin = null) : base(origin)
            {
                // StarNamedExprs is the only builder member, so the braces cannot be edited here;
                // when an origin exists, they are taken from it at build time through Copy.
                if (origin != null)
                {
                    this.starNamedExprs.Value = origin.StarNamedExprs;
                }
            }

            public override int TypeId { get { return PyConstants.Set; } }

            Member<PyStarNamedExprs> starNamedExprs;
            public PyStarNamedExprs StarNamedExprs
            {
                get { return this.starNamedExprs.Value; }
                // A null value is rejected immediately rather than surfacing later during
                // BuildImpl.
                set { this.starNamedExprs.SetValue(value ?? throw new ArgumentNullException("value", "StarNamedExprs value can't be null."), this); }
            }

            /// <summary>
            /// Returns a builder for the StarNamedExprs member made by the given factory; in
            /// BuildImpl, a builder set on the member takes priority over its plain Value.
            /// </summary>
            public TBuilder GetStarNamedExprsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyStarNamedExprs where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder)this).GetBuilder<PyStarNamedExprs, TNode, TBuilder>(factory, ref this.starNamedExprs); }
            public PyStarNamedExprs.Builder GetStarNamedExprsBuilder() { return GetStarNamedExprsBuilder(PyStarNamedExprs.Factory); }
            public void SetStarNamedExprsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarNamedExprs { this.starNamedExprs.SetBuilder(builder, this); }
            public MemberProxy<PyStarNamedExprs> GetStarNamedExprsSlot() { return CreateMemberProxy<Builder, PyStarNamedExprs>(this, (Builder builder) => ref builder.starNamedExprs); }

            protected override PySet BuildImpl()
            {
                // A builder made from an existing node copies that node, so its braces and copy
                // tracking carry over and only the contents can change.
                if (Origin != null)
                {
                    return Origin.Copy(
                        starNamedExprs: this.starNamedExprs.Builder?.Build() ?? this.starNamedExprs.Value,
                        trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node is created from the contents and the builder's
                    // comments; an ArgumentNullException raised during creation is rethrown as the
                    // builder's missing-member exception.
                    return PyEmit.Instance.Set(
                        starNamedExprs: this.starNamedExprs.Builder?.Build() ?? this.starNamedExprs.Value,
                        comments: Comments);
                }
                catch (ArgumentNullException exception) { throw GetMissingMemberException(exception); }
            }
        }
    }
}
