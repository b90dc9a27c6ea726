/*
 * Represents a Python parameter that may carry a default value and a type comment as an immutable
 * tree node, with a required Param and two optional members wrapped in Option. The internal
 * constructors check Param for null and then hand off to protected constructors that store the
 * fields. Other constructors build error nodes from a location or from raw text. GetSlot and
 * SlotCount expose the three children at fixed indexes, and the nested Serializer writes and reads
 * them in that same order. Copy, Replace and the nested Builder all make new nodes through
 * PyEmit.Instance instead of changing this one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    public class PyParamMaybeDefault : PyCompound
    {
        [FirstAttribute()]
        public readonly PyParam Param;
        /// <summary>
        /// Default and TypeComment are Option values, so a missing member is an empty Option rather
        /// than null; only Param is null-checked by MemberValidation.
        /// </summary>
        public readonly Option<PyDefault> Default;
        [LastAttribute()]
        public readonly Option<PyTypeComment> TypeComment;

        /// <summary>
        /// Validation runs inside the constructor initializer: MemberValidation either throws or
        /// returns true, so the conditional always forwards param unchanged, and the trailing 0
        /// only picks the protected storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyParamMaybeDefault(PyParam param, Option<PyDefault> @default, Option<PyTypeComment> typeComment)
            : this(MemberValidation(param) ? param : null, @default, typeComment, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyParam param)
        {
            // Holds the name of the missing member so that ArgumentNullException reports it as the
            // parameter name; Builder.BuildImpl turns that exception into its missing-member
            // exception.
            var missingMember = param == null ? "Param" : null;
            if (missingMember != null)
                throw new ArgumentNullException(missingMember, "PyParamMaybeDefault must not contain null members.");

            return true;
        }
        /// <summary>
        /// Stores the members without any null check; the deserializer calls this overload
        /// directly, so a value read from the stream is stored as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamMaybeDefault(PyParam param, Option<PyDefault> @default, Option<PyTypeComment> typeComment, int __filler)
            : base(0)
        {
            this.Param = param;
            this.Default = @default;
            this.TypeComment = typeComment;
        }
        /// <summary>
        /// Same validation as the plain overload, but also records the source location, which is
        /// forwarded by ref ahead of the members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyParamMaybeDefault(PyParam param, Option<PyDefault> @default, Option<PyTypeComment> typeComment, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(param) ? param : null, @default, typeComment)
        {
        }
        /// <summary>
        /// Passes isError false to the base, unlike the location-only constructor below, which
        /// passes true to mark an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamMaybeDefault(ref LocationInfo locationInfo, PyParam param, Option<PyDefault> @default, Option<PyTypeComment> typeComment)
            : base(ref locationInfo, false)
        {
            this.Param = param;
            this.Default = @default;
            this.TypeComment = typeComment;
        }

        [ExcludeFromCodeCoverage]
        protected PyParamMaybeDefault(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error-node constructor built from raw text and used by NodeFactory.CreateErrorNode; no
        /// members are assigned, so Param stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyParamMaybeDefault(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// Error node from a location alone; the members keep their default values, so Param is
        /// null on such a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyParamMaybeDefault(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyParamMaybeDefault(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.ParamMaybeDefault;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index order 0 Param, 1 Default, 2 TypeComment must agree with SlotCount and with the
            // serializer's write order; optional members fill the slot through Option.Fill.
            switch (index)
            {
                case 0: return slot.Fill(this.Param);
                case 1: return this.Default.Fill(ref slot);
                case 2: return this.TypeComment.Fill(ref slot);
                // Any index outside 0 to 2, for example 3, throws ArgumentException.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;


        public const string NodeName = "ParamMaybeDefault";

        /// <summary>
        /// Created on the first read of Factory and reused by later reads.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyParamMaybeDefault, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PyParamMaybeDefault, Builder>
        {
            protected override PyParamMaybeDefault CreateErrorNode(ref LocationInfo location) => new PyParamMaybeDefault(ref location);

            protected override PyParamMaybeDefault CreateErrorNode(Sequence<PlainAtom> text) => new PyParamMaybeDefault(text);

            public override Builder CreateBuilder(PyParamMaybeDefault node) => new Builder(node);
        }

        /// <summary>
        /// Identifies this node type to the serialization layer through Serializer.Key; the comma
        /// subclass uses a different key.
        /// </summary>
        private const long uniqueKey = 637828445271024439L;

        /// <summary>
        /// The MEF Export attribute publishes this as an ISerializerDelegate, so the serialization
        /// system can find it through composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyParamMaybeDefault>
        {
            public override long Key => PyParamMaybeDefault.uniqueKey;

            protected override void WriteChildren(PyParamMaybeDefault node, SerializerContext ctx)
            {
                // Write order Param, Default, TypeComment must match the read order in
                // CreateObject; changing one without the other misaligns the stream.
                ctx.Write(node.Param);
                node.Default.Serialize(ctx);
                node.TypeComment.Serialize(ctx);
            }

            protected override PyParamMaybeDefault CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads happen in the written
                // order; the filler overload means a null Param read here is stored without a
                // check.
                PyParamMaybeDefault node = new PyParamMaybeDefault(
                    (PyParam)ctx.Read(),
                    Option<PyDefault>.Read(ctx),
                    Option<PyTypeComment>.Read(ctx),
                    0);

                return node;
            }
        }

        /// <summary>
        /// A null argument keeps the current value. The Option? parameters tell "not given" (null)
        /// apart from an explicitly empty Option, so a caller can clear Default by passing an empty
        /// Option. The call dispatches virtually, so subclasses can return their own type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParamMaybeDefault Copy(
            PyParam param = null,
            Option<PyDefault>? @default = null,
            Option<PyTypeComment>? typeComment = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
            => this.CopyParamMaybeDefault(param, @default, typeComment, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected virtual PyParamMaybeDefault CopyParamMaybeDefault(
            PyParam param,
            Option<PyDefault>? @default,
            Option<PyTypeComment>? typeComment,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            // Example: Copy(@default: x) keeps Param and TypeComment from this node and replaces
            // only Default; because param uses ??, passing null can never clear Param.
            var node = PyEmit.Instance.CreateParamMaybeDefault(
                param ?? this.Param,
                @default.HasValue ? @default.Value : this.Default,
                typeComment.HasValue ? typeComment.Value : this.TypeComment);

            // Links the new node to this one through the base copy tracking before returning it.
            base.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Rebuilds the node with each member passed through the replacer context, in the same
        /// member order as the slots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateParamMaybeDefault(ctx.Apply(this.Param), ctx.Apply(this.Default), ctx.Apply(this.TypeComment));


        /// <summary>
        /// Mutable counterpart for building or editing a node. Each member holds either a finished
        /// value or a nested builder, and BuildImpl resolves nested builders before it uses stored
        /// values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyParamMaybeDefault>
        {
            private BaseBuilder.Member<PyParam> param;
            private BaseBuilder.Member<PyDefault> @default;
            private BaseBuilder.Member<PyTypeComment> typeComment;

            /// <summary>
            /// When editing an existing node, the builder seeds its members from that node; an
            /// empty Option leaves the member unset.
            /// </summary>
            public Builder(PyParamMaybeDefault origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    param.Value = origin.Param;
                    if (origin.Default.HasValue) @default.Value = origin.Default.Value;
                    if (origin.TypeComment.HasValue) typeComment.Value = origin.TypeComment.Value;
                }
            }

            public override int TypeId => PyConstants.ParamMaybeDefault;

            #region Param
            public PyParam Param
            {
                get { return this.param.Value; }
                // Param rejects null when it is assigned, while the Default and TypeComment
                // setters accept any value.
                set
                {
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

            protected override PyParamMaybeDefault BuildImpl()
            {
                // With an origin, the result comes from Origin.Copy, which keeps copy tracking and
                // the origin's concrete type. A nested builder's Build() result wins, and the
                // stored Value is used when there is no builder or the build yields null.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.param.GetValue(),
                        Option.New(((IBuilder<PyDefault>)this.@default.Builder)?.Build() ?? this.@default.Value),
                        Option.New(((IBuilder<PyTypeComment>)this.typeComment.Builder)?.Build() ?? this.typeComment.Value),
                        this.CopyTrackerToken);
                }

                // Without an origin, a missing Param comes out of PyEmit as ArgumentNullException,
                // which is rethrown as this builder's missing-member exception.
                try
                {
                    return PyEmit.Instance.ParamMaybeDefault(
                        this.param.GetValue(),
                        ((IBuilder<PyDefault>)this.@default.Builder)?.Build() ?? this.@default.Value,
                        ((IBuilder<PyTypeComment>)this.typeComment.Builder)?.Build() ?? this.typeComment.Value);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }

        }
    }
}
