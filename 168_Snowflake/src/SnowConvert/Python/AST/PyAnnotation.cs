/*
 * Models an annotation node, a colon punctuator followed by a type hint, as an immutable tree node
 * whose two children are set once in a constructor. The internal constructors check that neither
 * child is null before delegating to the protected ones. The serializer rebuilds nodes through the
 * overload that skips that check. Tree walkers reach the children through GetSlot in a fixed
 * order. The nested Builder collects edits that BuildImpl turns into a new node, either by copying
 * an existing origin or by asking PyEmit to emit a fresh one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyAnnotation : PyCompound
    {
        public const string NodeName = "Annotation";

/// <summary>
/// Null only on error nodes built from a location or from raw text, because the validating
/// constructors reject null here.
/// </summary>
public readonly PyPunctuator Colon;
public readonly PyTypeHint TypeHint;

        /// <summary>
        /// Uses the type hint's name as the node's name, so asking an annotation for its name
        /// yields the annotated type's name.
        /// </summary>
        public override string GetName()
        {
            return TypeHint.GetName();
        }

        /// <summary>
        /// Gives the same result as GetName, through a member that is not an override.
        /// </summary>
        public string GetTypeName()
        {
            return TypeHint.GetName();
        }

        /// <summary>
        /// Stays null until the Factory property first creates it and caches it here.
        /// </summary>
        private static NodeFactory factory;

        /// <exclude />
        [ExcludeFromCodeCoverage]
        internal PyAnnotation(PyPunctuator colon, PyTypeHint typeHint)
            : this(MemberValidation(colon, typeHint) ? colon : null, typeHint, 0)
        {
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator colon, PyTypeHint typeHint)
        {
            // Colon is checked before TypeHint, so when both are null the exception names Colon.
            var __string__ = colon == null ? "Colon" : typeHint == null ? "TypeHint" : null;
            if(__string__ != null)
                throw new ArgumentNullException(__string__, $"PyAnnotation must not contain null members.");
            // Returning true lets the check sit inside the constructor-chain argument; a failed
            // check throws, so the null branch of that conditional is never taken.
            return true;
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected PyAnnotation(PyPunctuator colon, PyTypeHint typeHint, int __filler) : base(0)
        {

            // Stores the children without any null check; the int parameter only separates this
            // overload from the validating one, and the serializer uses it.
            this.Colon = colon;
this.TypeHint = typeHint;

        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        internal PyAnnotation(PyPunctuator colon, PyTypeHint typeHint, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(colon, typeHint) ? colon : null, typeHint)
        {
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected PyAnnotation(ref LocationInfo locationInfo, PyPunctuator colon, PyTypeHint typeHint) : base(ref locationInfo, false)
        {

            this.Colon = colon;
this.TypeHint = typeHint;

        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected PyAnnotation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected internal PyAnnotation(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected internal PyAnnotation(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected PyAnnotation(PlainAtom node) : base(node)
        {
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Annotation; } }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Colon and slot 1 is TypeHint, which matches SlotCount of 2; any other
            // index throws.
            switch (index)
            {
case 0: return slot.Fill(this.Colon);
case 1: return slot.Fill(this.TypeHint);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        public static Factory<PyAnnotation, PyAnnotation.Builder> Factory
        {
            // Builds the factory on first access and reuses that instance afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyAnnotation, PyAnnotation.Builder>
        {
            /// <summary>
            /// Error nodes made from a location or from raw text leave Colon and TypeHint null.
            /// </summary>
            protected override PyAnnotation CreateErrorNode(ref LocationInfo location)
            {
                return new PyAnnotation(ref location);
            }

            protected override PyAnnotation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyAnnotation(text);
            }

            public override PyAnnotation.Builder CreateBuilder(PyAnnotation node)
            {
                return new PyAnnotation.Builder(node);
            }
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyAnnotation>
        {
            /// <summary>
            /// Returned as Key to tell this serializer apart from others; the Export attribute lets
            /// MEF discover the class as an ISerializerDelegate.
            /// </summary>
            const long uniqueKey = 638309936253319270;
            public override long Key => uniqueKey;

            /// <exclude />
            protected override void WriteChildren(PyAnnotation node, SerializerContext ctx)
            {
// Writes Colon, then TypeHint; CreateObject must read them in that same order.
ctx.Write(node.Colon);
ctx.Write(node.TypeHint);
            }

            /// <exclude />
            protected override PyAnnotation CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read yields Colon and the
                // second yields TypeHint.
                return new PyAnnotation((PyPunctuator)ctx.Read(), (PyTypeHint)ctx.Read(), 0);
            }

        }

        /// <summary>
        /// The builder for the compound node <see cref="PyAnnotation"/>.
        /// </summary>
        /// <exclude />
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyAnnotation>
        {
            /// <exclude />
            public Builder(PyAnnotation origin = null) : base(origin)
            {
                // Only TypeHint is taken from the origin; the colon comes from Origin itself when
                // BuildImpl copies it.
                if(!ReferenceEquals(origin, null))
                {
                    typeHint.Value = origin.TypeHint;
                }
            }

            /// <exclude />
            public override int TypeId
            {
                get { return PyConstants.Annotation; }
            }

private Member<PyTypeHint> typeHint;
/// <exclude />
public PyTypeHint TypeHint
{
    get { return typeHint.Value; }
    set
    {
        // A null assignment throws here at once, instead of failing later in BuildImpl.
        typeHint.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"TypeHint value can't be null."), this);
    }
}
/// <exclude />
public TBuilder GetTypeHintBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : PyTypeHint
{
    // Hands out a nested builder for the type hint, made by the given factory; the field goes by
    // ref so the link is stored in this builder's own member.
    return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyTypeHint, TNode, TBuilder>(factory, ref typeHint);
}

/// <exclude />
public void SetTypeHintBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTypeHint
{
    typeHint.SetBuilder(builder, this);
}

/// <exclude />
public MemberProxy<PyTypeHint> GetTypeHintSlot()
{
    // The ref-returning lambda lets the proxy read and write this builder's typeHint field in
    // place.
    return CreateMemberProxy<PyAnnotation.Builder, PyTypeHint>(this, builder => ref builder.typeHint);
}

            /// <exclude />
            protected override PyAnnotation BuildImpl()
            {
                // With an origin, Copy keeps the origin's Colon and swaps in only the type hint.
                if (!ReferenceEquals(this.Origin, null))
                    return Origin.Copy(typeHint: typeHint.GetValue(), CopyTrackerToken);
                try
                {
                    // Without an origin, the node is emitted from the type hint plus the collected
                    // comments.
                    return PyEmit.Instance.Annotation(typeHint: typeHint.GetValue(), Comments);
                }
                catch(ArgumentNullException exception)
                {
                    // Turns the null-argument failure into the builder's missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }

        /// <summary>
        /// Copies the old node with updated values/children.
        /// </summary>
        /// <param name="typeHint">New value for member TypeHint, or <value>null</value> to use a the old one.</param>
        /// <param name="trackerTokenSource"><see cref="ICopyTrackerTokenSource"/> for tracking the creation of new nodes.</param>
        /// <exclude />
        [ExcludeFromCodeCoverage]
        public PyAnnotation Copy(PyTypeHint typeHint = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null typeHint keeps the current one, so Copy() with no arguments yields a new node
            // with the same children.
            var result = PyEmit.Instance.CreateAnnotation(colon: Colon, typeHint: typeHint ?? TypeHint);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <exclude />
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs each child through the replacer context and emits a new annotation from the
            // results.
            return PyEmit.Instance.CreateAnnotation(colon: ctx.Apply<PyPunctuator>(Colon), typeHint: ctx.Apply<PyTypeHint>(TypeHint));
        }
    }
}
