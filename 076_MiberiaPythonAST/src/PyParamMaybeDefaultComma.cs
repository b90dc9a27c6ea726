/*
 * Extends the parameter-with-default node with a required Comma punctuator, giving four children
 * in the order Param, Default, Comma, TypeComment. Validation, storage, error-node, slot,
 * serializer, copy and replace members mirror the base class, but they insert Comma between
 * Default and TypeComment wherever an order is fixed. CopyParamMaybeDefault is overridden so that
 * a copy made through the base-typed Copy is also a comma node that keeps this Comma. The nested
 * Builder tracks only Param, Default and TypeComment, and it passes its Comments to PyEmit when it
 * has no origin.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    public class PyParamMaybeDefaultComma : PyParamMaybeDefault
    {
        /// <summary>
        /// A required member, stored only by this class's constructors; the base constructors set
        /// the other three members.
        /// </summary>
        public readonly PyPunctuator Comma;
        /// <summary>
        /// Checks both Param and Comma before delegating to the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyParamMaybeDefaultComma(PyParam param, Option<PyDefault> @default, PyPunctuator comma, Option<PyTypeComment> typeComment)
            : this(MemberValidation(param, comma) ? param : null, @default, comma, typeComment, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyParam param, PyPunctuator comma)
        {
            // Param is checked first, so when both Param and Comma are null, the exception names
            // Param.
            var missingMember = param == null ? "Param" : comma == null ? "Comma" : null;
            if (missingMember != null)
                throw new ArgumentNullException(missingMember, "PyParamMaybeDefaultComma must not contain null members.");

            return true;
        }
        /// <summary>
        /// Uses the base filler overload, so the base does not validate again, and then assigns
        /// Comma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamMaybeDefaultComma(PyParam param, Option<PyDefault> @default, PyPunctuator comma, Option<PyTypeComment> typeComment, int __filler)
            : base(param, @default, typeComment, 0)
        {
            this.Comma = comma;
        }
        [ExcludeFromCodeCoverage]
        internal PyParamMaybeDefaultComma(PyParam param, Option<PyDefault> @default, PyPunctuator comma, Option<PyTypeComment> typeComment, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(param, comma) ? param : null, @default, comma, typeComment)
        {
        }
        /// <summary>
        /// Location-aware storing overload; the base records the location with isError false before
        /// Comma is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamMaybeDefaultComma(ref LocationInfo locationInfo, PyParam param, Option<PyDefault> @default, PyPunctuator comma, Option<PyTypeComment> typeComment)
            : base(ref locationInfo, param, @default, typeComment)
        {
            this.Comma = comma;
        }

        /// <summary>
        /// Error-node constructors like this and the next three leave Comma null along with the
        /// inherited members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamMaybeDefaultComma(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PyParamMaybeDefaultComma(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PyParamMaybeDefaultComma(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyParamMaybeDefaultComma(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// A separate AstType lets consumers tell this node from its base even though it derives
        /// from it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.ParamMaybeDefaultComma;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Comma takes index 2 and TypeComment moves to 3, so code that reads base slots by
            // number gets different members on this subtype.
            switch (index)
            {
                case 0: return slot.Fill(this.Param);
                case 1: return this.Default.Fill(ref slot);
                case 2: return slot.Fill(this.Comma);
                case 3: return this.TypeComment.Fill(ref slot);
                // Any index above 3 throws ArgumentException.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// One more than the base's count of 3, matching the four cases above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;


        public const string NodeName = "ParamMaybeDefaultComma";

        /// <summary>
        /// Hides the base's static factory and Factory members, so PyParamMaybeDefaultComma.Factory
        /// returns a factory for this type.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyParamMaybeDefaultComma, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyParamMaybeDefaultComma, Builder>
        {
            protected override PyParamMaybeDefaultComma CreateErrorNode(ref LocationInfo location) => new PyParamMaybeDefaultComma(ref location);

            protected override PyParamMaybeDefaultComma CreateErrorNode(Sequence<PlainAtom> text) => new PyParamMaybeDefaultComma(text);

            public override Builder CreateBuilder(PyParamMaybeDefaultComma node) => new Builder(node);
        }

        /// <summary>
        /// Serialization key for this subtype; it is distinct from the base node's key, so the two
        /// types stay apart in the stream.
        /// </summary>
        private const long uniqueKey = 637834670804657536L;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyParamMaybeDefaultComma>
        {
            public override long Key => PyParamMaybeDefaultComma.uniqueKey;

            /// <summary>
            /// Writes the four members in slot order; CreateObject must read them in the same
            /// order.
            /// </summary>
            protected override void WriteChildren(PyParamMaybeDefaultComma node, SerializerContext ctx)
            {
                ctx.Write(node.Param);
                node.Default.Serialize(ctx);
                // Comma is written between Default and TypeComment, matching slot index 2.
                ctx.Write(node.Comma);
                node.TypeComment.Serialize(ctx);
            }

            protected override PyParamMaybeDefaultComma CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads follow the write order; the
                // filler overload stores the values without null checks.
                PyParamMaybeDefaultComma node = new PyParamMaybeDefaultComma(
                    (PyParam)ctx.Read(),
                    Option<PyDefault>.Read(ctx),
                    (PyPunctuator)ctx.Read(),
                    Option<PyTypeComment>.Read(ctx),
                    0);

                return node;
            }
        }

        /// <summary>
        /// Overrides the base hook, so calling Copy through a base-typed reference still runs this
        /// class's Copy, returns a comma node and keeps Comma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PyParamMaybeDefault CopyParamMaybeDefault(
            PyParam param,
            Option<PyDefault>? @default,
            Option<PyTypeComment>? typeComment,
            ICopyTrackerTokenSource trackerTokenSource)
            => this.Copy(param, @default, typeComment, trackerTokenSource);

        /// <summary>
        /// Comma cannot be changed through Copy and is always taken from this node; the other
        /// arguments follow the base rule that null means "keep".
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParamMaybeDefaultComma Copy(
            PyParam param = null,
            Option<PyDefault>? @default = null,
            Option<PyTypeComment>? typeComment = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Example: Copy(typeComment: t) yields a node with this Param, Default and Comma and
            // the new TypeComment.
            var node = PyEmit.Instance.CreateParamMaybeDefaultComma(
                param ?? this.Param,
                @default.HasValue ? @default.Value : this.Default,
                this.Comma,
                typeComment.HasValue ? typeComment.Value : this.TypeComment);

            // Links the copy to this node through the base copy tracking.
            base.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Every member, Comma included, goes through the replacer context before the node is
        /// recreated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateParamMaybeDefaultComma(ctx.Apply(this.Param), ctx.Apply(this.Default), ctx.Apply(this.Comma), ctx.Apply(this.TypeComment));


        /// <summary>
        /// Tracks the three shared members; Comma reaches a built node only through Origin.Copy,
        /// which reuses the origin's Comma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyParamMaybeDefaultComma>
        {
            private BaseBuilder.Member<PyParam> param;
            private BaseBuilder.Member<PyDefault> @default;
            private BaseBuilder.Member<PyTypeComment> typeComment;

            /// <summary>
            /// Seeds the shared members from the origin when one is given; empty Options leave
            /// their members unset.
            /// </summary>
            public Builder(PyParamMaybeDefaultComma origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    param.Value = origin.Param;
                    if (origin.Default.HasValue) @default.Value = origin.Default.Value;
                    if (origin.TypeComment.HasValue) typeComment.Value = origin.TypeComment.Value;
                }
            }

            public override int TypeId => PyConstants.ParamMaybeDefaultComma;

            #region Param
            public PyParam Param
            {
                get { return this.param.Value; }
                set
                {
                    // Throws at assignment time on null, so a missing Param shows up here instead
                    // of at build time.
                    this.param.SetValue(
                        value ?? throw new ArgumentNullException(nameof(value), "Param value can't be null."),
                        this);
                }
            }

            public TBuilder GetParamBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyParam
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref param);

            // Troubleshoot: This method is needed only because GetParamBuilder() cannot deduce TNode
            public void SetParamBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyParam
                => this.param.SetBuilder(builder);


            // Don't use this "Slot" pattern. Instead use SetBuilder in the setter.
            public MemberProxy<PyParam> GetParamSlot()
                => CreateMemberProxy<Builder, PyParam>(this, m => ref m.param);
            #endregion

            #region Default
            public PyDefault Default
            {
                get { return this.@default.Value; }
                set
                {
                    // Accepts null, which BuildImpl treats like an unset Default.
                    this.@default.SetValue(value, this);
                }
            }

            public TBuilder GetDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyDefault
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref @default);

            // Troubleshoot: This method is needed only because GetDefaultBuilder() cannot deduce TNode
            public void SetDefaultBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyDefault
                => this.@default.SetBuilder(builder);


            // Don't use this "Slot" pattern. Instead use SetBuilder in the setter.
            public MemberProxy<PyDefault> GetDefaultSlot()
                => CreateMemberProxy<Builder, PyDefault>(this, m => ref m.@default);
            #endregion

            #region TypeComment
            public PyTypeComment TypeComment
            {
                get { return this.typeComment.Value; }
                set
                {
                    this.typeComment.SetValue(value, this);
                }
            }

            public TBuilder GetTypeCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyTypeComment
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref typeComment);

            // Troubleshoot: This method is needed only because GetTypeCommentBuilder() cannot deduce TNode
            public void SetTypeCommentBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyTypeComment
                => this.typeComment.SetBuilder(builder);


            // Don't use this "Slot" pattern. Instead use SetBuilder in the setter.
            public MemberProxy<PyTypeComment> GetTypeCommentSlot()
                => CreateMemberProxy<Builder, PyTypeComment>(this, m => ref m.typeComment);
            #endregion

            protected override PyParamMaybeDefaultComma BuildImpl()
            {
                // With an origin, builds through Origin.Copy, so tracking and the origin's Comma
                // are kept; nested builders take precedence over stored values.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.param.GetValue(),
                        Option.New(((IBuilder<PyDefault>)this.@default.Builder)?.Build() ?? this.@default.Value),
                        Option.New(((IBuilder<PyTypeComment>)this.typeComment.Builder)?.Build() ?? this.typeComment.Value),
                        this.CopyTrackerToken);
                }

                // Without an origin, the three members and this builder's Comments go to
                // PyEmit.ParamMaybeDefaultComma, and an ArgumentNullException it raises becomes
                // the builder's missing-member exception.
                try
                {
                    return PyEmit.Instance.ParamMaybeDefaultComma(
                        param.GetValue(),
                        ((IBuilder<PyDefault>)this.@default.Builder)?.Build() ?? this.@default.Value,
                        ((IBuilder<PyTypeComment>)this.typeComment.Builder)?.Build() ?? this.typeComment.Value,
                        this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }

        }
    }
}
