/*
 * Models a node made of a PyTPrimary followed by a PyDotName and provides what is needed to
 * create, copy, rewrite, serialize and build it. The internal constructors check that neither
 * child is null. The error constructors produce nodes without children, and the serializer
 * rebuilds nodes through an unchecked constructor. GetSlot and SlotCount expose the two children
 * by position. The nested Builder accumulates the members, and BuildImpl then copies from its
 * origin or emits a new node through PyEmit.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
    [ExcludeFromCodeCoverage]
    public class PyTPrimaryDotName : PyCompound
    {
        /// <summary>
        /// Child in slot 0; it is left null on error nodes.
        /// </summary>
        public readonly PyTPrimary TPrimary;
        public readonly PyDotName DotName;

        public const string NodeName = "TPrimaryDotName";
        /// <summary>
        /// The validation call sits in the this(...) initializer because no statement can run
        /// before a chained constructor, so a null child throws before any base construction.
        /// </summary>
        internal PyTPrimaryDotName(PyTPrimary tPrimary, PyDotName dotName)
            : this(MemberValidation(tPrimary,dotName) ? tPrimary : null, dotName, 0) {}

        /// <summary>
        /// Reports TPrimary when both children are null, since it is tested first. For example,
        /// (null, d) names TPrimary and (t, null) names DotName.
        /// </summary>
        private static bool MemberValidation(PyTPrimary tPrimary, PyDotName dotName)
        {
            string memberName = tPrimary == null ? "TPrimary" :
                                dotName == null ? "DotName" : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "PyTPrimaryDotName must not contain null members.");
            return true;
        }

        /// <summary>
        /// The __filler argument only separates this overload's signature, and callers such as the
        /// serializer get no null check here.
        /// </summary>
        protected PyTPrimaryDotName(PyTPrimary tPrimary, PyDotName dotName, int __filler)
            : base( 0)
        {
            TPrimary = tPrimary;
            DotName = dotName;
        }

        /// <summary>
        /// Adds location info to the validated path and passes isError: false to the base.
        /// </summary>
        internal PyTPrimaryDotName(PyTPrimary tPrimary, PyDotName dotName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tPrimary,dotName) ? tPrimary : null, dotName) {}
        
        protected PyTPrimaryDotName(ref LocationInfo locationInfo, PyTPrimary tPrimary, PyDotName dotName)
            : base(ref locationInfo, isError: false)
        {
            TPrimary = tPrimary;
            DotName = dotName;
        }

        /// <summary>
        /// Children stay unassigned whatever isError value is passed.
        /// </summary>
        protected PyTPrimaryDotName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Builds a childless node from raw text, and the factory's text-based error path uses it.
        /// </summary>
        protected internal PyTPrimaryDotName(Sequence<PlainAtom> text)
            : base(text)
        { }

        protected internal PyTPrimaryDotName(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        protected PyTPrimaryDotName(PlainAtom node)
            : base(node)
        { }

        protected override int AstType
        {
            get { return PyConstants.TPrimaryDotName; }
        }

        /// <summary>
        /// Positions must agree with SlotCount: 0 is TPrimary, 1 is DotName, and any other index
        /// throws ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)  return slot.Fill(TPrimary);
            if (index == 1)  return slot.Fill(DotName);
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount
        {
            get { return 2; }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Created on first access, and the cached instance is reused after that.
        /// </summary>
        public static Factory<PyTPrimaryDotName, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Omitted or null arguments fall back to this node's children; for example, Copy(dotName:
        /// d) keeps TPrimary and swaps DotName. The copy is registered against this node through
        /// TrackCopy with the optional token source.
        /// </summary>
        public PyTPrimaryDotName Copy(PyTPrimary tPrimary = null, PyDotName dotName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateTPrimaryDotName(tPrimary ?? this.TPrimary, dotName ?? this.DotName);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from whatever the context maps each child to.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateTPrimaryDotName(ctx.Apply<PyTPrimary>(this.TPrimary), ctx.Apply<PyDotName>(this.DotName));

        private class NodeFactory : Factory<PyTPrimaryDotName, Builder>
        {
            protected override PyTPrimaryDotName CreateErrorNode(ref LocationInfo location)
            {
                return new PyTPrimaryDotName(ref location);
            }

            protected override PyTPrimaryDotName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyTPrimaryDotName(text);
            }

            public override Builder CreateBuilder(PyTPrimaryDotName node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<PyTPrimaryDotName>
        {
            public override long Key { get { return PyTPrimaryDotName.uniqueKey; } }

            /// <summary>
            /// The order matters, because CreateObject reads TPrimary and then DotName, matching
            /// what is written here.
            /// </summary>
            protected override void WriteChildren(PyTPrimaryDotName node, SerializerContext ctx)
            {
                ctx.Write(node.TPrimary);
                ctx.Write(node.DotName);
            }

            protected override PyTPrimaryDotName CreateObject(SerializerContext ctx)
            {
                var node = new PyTPrimaryDotName(
                    tPrimary: ctx.Read<PyTPrimary>(),
                    dotName: ctx.Read<PyDotName>(),
                    __filler: 0);
                return node;
            }
        }
        private const long uniqueKey = 637818994579701038L;
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTPrimaryDotName>
        {
            /// <summary>
            /// Seeds both members from origin when one is given; otherwise they start unset.
            /// </summary>
            public Builder(PyTPrimaryDotName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.tPrimary.Value = origin.TPrimary;
                    this.dotName.Value = origin.DotName;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.TPrimaryDotName; }
            }

            public PyTPrimary TPrimary
            {
                get { return this.tPrimary.Value; }
                // A null value throws at once, with the message naming TPrimary.
                set
                {
                    this.tPrimary.SetValue(
                        value ?? throw new ArgumentNullException(paramName: "value", message: "TPrimary value can't be null."),
                        owner: this
                    );
                }
            }

            /// <summary>
            /// The member is passed by ref so that GetBuilder can install the child builder in this
            /// builder's own field.
            /// </summary>
            public TBuilder GetTPrimaryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyTPrimary
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.tPrimary);

            public PyTPrimary.Builder GetTPrimaryBuilder()
                => this.GetTPrimaryBuilder(PyTPrimary.Factory);

            /// <summary>
            /// Lets a child builder stand in for the TPrimary value until build time.
            /// </summary>
            public void SetTPrimaryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTPrimary
                => this.tPrimary.SetBuilder(builder, this);

            public MemberProxy<PyTPrimary> GetTPrimarySlot()
                => BaseBuilder.CreateMemberProxy(this, builder => ref builder.tPrimary );
            
            public PyDotName DotName
            {
                get { return this.dotName.Value; }
                set
                {
                    this.dotName.SetValue(
                        value ?? throw new ArgumentNullException(paramName: "value", message: "DotName value can't be null."),
                        owner: this
                    );
                }
            }

            public TBuilder GetDotNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyDotName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.dotName);

            public void SetDotNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDotName
                => this.dotName.SetBuilder(builder, this);

            /// <summary>
            /// Reads and writes through the proxy go to this builder's dotName field by way of the
            /// ref-returning lambda.
            /// </summary>
            public MemberProxy<PyDotName> GetDotNameSlot()
                => BaseBuilder.CreateMemberProxy(this, builder => ref builder.dotName );
            

            /// <summary>
            /// When an origin exists, Origin.Copy receives the current member values, and any null
            /// falls back to the origin's child. Without an origin, PyEmit creates the node, and
            /// its ArgumentNullException for a missing member is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override PyTPrimaryDotName BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.tPrimary.GetValue(),this.dotName.GetValue(),this.CopyTrackerToken); 
                try
                {
                    return PyEmit.Instance.TPrimaryDotName(
                                    this.tPrimary.GetValue(),
                                    this.dotName.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
            /// <summary>
            /// Each of the two children has a member here, holding either a value or a child
            /// builder.
            /// </summary>
            private Member<PyTPrimary> tPrimary;
            private Member<PyDotName> dotName;
        }
    }
}
