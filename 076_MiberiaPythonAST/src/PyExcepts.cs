/*
 * Defines an immutable syntax node that holds a sequence of PyExcept clauses, an optional PyElse
 * and an optional PyFinally. Callers create it through internal constructors that validate,
 * through PyEmit calls made by Copy and Replace, or by reading it back with the nested Serializer.
 * The nested Builder collects member values or member sub-builders and produces a node in
 * BuildImpl. GetSlot, WriteChildren and CreateObject all handle the three members in the same
 * order (Excepts, Else, Finally), so a change in one must be made in all three.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Python.AST
{
    public class PyExcepts : PyCompound
    {
        /// <summary>
        /// Slot 0. The internal constructors reject a null sequence, but the protected constructors
        /// store whatever they are given.
        /// </summary>
        public readonly Sequence<PyExcept> Excepts;
        public readonly Option<PyElse> Else;
        public readonly Option<PyFinally> Finally;

        public const string NodeName = @"Excepts";

        /// <summary>
        /// MemberValidation throws on a null sequence, so the null branch of the ternary is never
        /// taken. The call runs before delegating only so that the check happens inside a
        /// constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyExcepts(Sequence<PyExcept> excepts, Option<PyElse> @else, Option<PyFinally> @finally)
            : this(MemberValidation(excepts) ? excepts : null, @else, @finally, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<PyExcept> excepts)
        {
            // memberName is non-null only when excepts is null, so only Excepts is checked. Else
            // and Finally are Option values and get no check.
            string memberName;
            if (null != (memberName = null == excepts ? "Excepts" : null))
                throw new ArgumentNullException(memberName, @"PyExcepts must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler argument only sets this overload apart from the internal one with
        /// the same member parameters. The node gets no location (base(0)). Serializer.CreateObject
        /// calls this overload directly, so it skips MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyExcepts(Sequence<PyExcept> excepts, Option<PyElse> @else, Option<PyFinally> @finally, int __filler)
            : base(0)
        {
            Excepts = excepts;
            Else = @else;
            Finally = @finally;
        }

        /// <summary>
        /// This is the validating entry point for a node with a source location. It forwards to the
        /// protected overload, which passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyExcepts(Sequence<PyExcept> excepts, Option<PyElse> @else, Option<PyFinally> @finally, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(excepts) ? excepts : null, @else, @finally)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyExcepts(ref LocationInfo locationInfo, Sequence<PyExcept> excepts, Option<PyElse> @else, Option<PyFinally> @finally)
            : base(ref locationInfo, false)
        {
            Excepts = excepts;
            Else = @else;
            Finally = @finally;
        }
        /// <summary>
        /// This constructor and the three after it leave every member at its default and build
        /// error or placeholder nodes. NodeFactory.CreateErrorNode uses the text and ref
        /// LocationInfo variants.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyExcepts(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PyExcepts(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Unlike the isError overload above, this one always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyExcepts(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected PyExcepts(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.Excepts; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Excepts, 1 is Else and 2 is Finally. The optional members fill the slot
            // through their Option wrapper.
            switch (index)
            {
                case 0: return Excepts.Fill(ref slot);
                case 1: return Else.Fill(ref slot);
                case 2: return Finally.Fill(ref slot);
            }
            // Any index outside 0 to 2 ends here.
            throw new ArgumentException(@"Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // This must equal the number of cases handled in GetSlot.
            get { return 3; }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyExcepts, Builder> Factory
        {
            // The factory is created on first access and cached in the static field for later
            // calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 636625024530489243L;

        [ExcludeFromCodeCoverage]
        public PyExcepts Copy(Sequence<PyExcept> excepts = null, Option<PyElse>? @else = null, Option<PyFinally>? @finally = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null excepts keeps the current sequence, so Copy cannot clear it. For the options,
            // a null Option? means keep the current member, while any supplied Option replaces it,
            // even an empty one.
            var result = PyEmit.Instance.CreateExcepts(excepts ?? Excepts, @else.HasValue ? @else.Value : Else, @finally.HasValue ? @finally.Value : Finally);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through the replacer context, and a new node is emitted from the
            // results instead of this one being changed.
            return PyEmit.Instance.CreateExcepts(ctx.Apply(Excepts), ctx.Apply(Else), ctx.Apply(Finally));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyExcepts, Builder>
        {
            protected override PyExcepts CreateErrorNode(ref LocationInfo location)
            {
                return new PyExcepts(ref location);
            }
            protected override PyExcepts CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyExcepts(text);
            }
            public override Builder CreateBuilder(PyExcepts node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyExcepts>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(PyExcepts node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Excepts.Serialize(ctx);
                node.Else.Serialize(ctx);
                node.Finally.Serialize(ctx);
            }
            protected override PyExcepts CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The members are read in the order WriteChildren wrote them: Excepts, then Else,
                // then Finally.
                var result = new PyExcepts(Sequence<PyExcept>.Read(ctx), Option<PyElse>.Read(ctx), Option<PyFinally>.Read(ctx), 0);
                return result;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyExcepts>
        {
            /// <summary>
            /// The Excepts sequence is copied as it is. Else and Finally are copied only when the
            /// origin has them, so an absent option leaves the member at its default.
            /// </summary>
            public Builder(PyExcepts origin = null)
                : base(origin)
            {
                if (null != origin)
                {
                    excepts = origin.Excepts;
                    if (origin.Else.HasValue)
                        @else.Value = origin.Else.Value;
                    if (origin.Finally.HasValue)
                        @finally.Value = origin.Finally.Value;
                }
            }
            public override int TypeId
            {
                get { return PyConstants.Excepts; }
            }

            Sequence<PyExcept> excepts;
            SequenceBuilder<PyExcept> exceptsBuilder;
            public SequenceBuilder<PyExcept> ExceptsBuilder
            {
                // The sequence builder is created on first use from the current excepts. Once it
                // exists, BuildImpl builds from it instead of from excepts.
                get { return exceptsBuilder ?? (exceptsBuilder = CreateSequenceBuilder(excepts)); }
            }
            public Sequence<PyExcept> Excepts
            {
                get { return excepts; }
                set 
                { 
                    // Assigning a sequence drops any existing sequence builder, so earlier edits
                    // made through ExceptsBuilder do not override the new value.
                    excepts = value;
                    SetModified();
                    exceptsBuilder = null; 
                }
            }

            BaseBuilder.Member<PyElse> @else;
            public PyElse Else
            {
                get { return @else.Value; }
                set { @else.SetValue(value, this); }
            }
            public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyElse 
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref @else);
            }
            public PyElse.Builder GetElseBuilder()
            {
                return GetElseBuilder(PyElse.Factory);
            }
            public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyElse
            {
                @else.SetBuilder(builder, this);
            }
            public MemberProxy<PyElse> GetElseSlot()
            {
                // The proxy reaches the @else member by ref, so writes through it change this
                // builder.
                return BaseBuilder.CreateMemberProxy(this, b => ref b.@else);
            }

            BaseBuilder.Member<PyFinally> @finally;
            public PyFinally Finally
            {
                get { return @finally.Value; }
                set { @finally.SetValue(value, this); }
            }
            public TBuilder GetFinallyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyFinally 
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref @finally);
            }
            public PyFinally.Builder GetFinallyBuilder()
            {
                return GetFinallyBuilder(PyFinally.Factory);
            }
            public void SetFinallyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyFinally
            {
                @finally.SetBuilder(builder, this);
            }
            public MemberProxy<PyFinally> GetFinallySlot()
            {
                return BaseBuilder.CreateMemberProxy(this, b => ref b.@finally);
            }
            protected override PyExcepts BuildImpl()
            {
                // With an origin, the node is built through Copy so that the copy-tracking token
                // is passed on. For each member, a pending sub-builder wins over a stored value.
                if (null != Origin)
                    return Origin.Copy(exceptsBuilder != null ? exceptsBuilder.Build() : excepts, Option.New(@else.Builder != null ? @else.Builder.Build() : @else.Value), Option.New(@finally.Builder != null ? @finally.Builder.Build() : @finally.Value), CopyTrackerToken);
                // Without an origin, PyEmit validates the members. Its ArgumentNullException is
                // turned into the builder's missing-member exception.
                try { return PyEmit.Instance.Excepts(exceptsBuilder != null ? exceptsBuilder.Build() : excepts, @else.Builder != null ? @else.Builder.Build() : @else.Value, @finally.Builder != null ? @finally.Builder.Build() : @finally.Value); }
                catch (System.ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}
