/*
 * Defines an immutable syntax-tree node that pairs a parameter with its default value and an
 * optional type comment, along with a cached factory, a serializer and a mutable builder. The
 * internal constructors run MemberValidation on Param and Default before storing them. The
 * protected constructors store what they are given without checks, and the serializer rebuilds
 * nodes through one of them. GetSlot, SlotCount, WriteChildren and CreateObject all handle the
 * children in the same order: Param, Default, TypeComment. Copy and Replace build new nodes
 * through PyEmit.Instance.CreateParamWithDefault, while a builder with no origin calls
 * PyEmit.Instance.ParamWithDefault.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Represents an AST node that corresponds to a ParamWithDefault rule.
    /// </summary>
    public class PyParamWithDefault : PyCompound
    {
        /// <summary>
        /// Node's name.
        /// </summary>
        public const string NodeName = "ParamWithDefault";

        /// <summary>
        /// Param and Default are non-null in nodes built through the internal constructors or the
        /// builder. The error-node constructors never assign these fields, so they stay null there.
        /// </summary>
        [First]
        public readonly PyParam Param;
        public readonly PyDefault Default;
        [Last]
        public readonly Option<PyTypeComment> TypeComment;

        /// <summary>
        /// Gets the node factory, which allows to create new instances
        /// and provides Null Object support.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyParamWithDefault, Builder> Factory
        {
            get
            {
                // The factory is created on first access and then reused from the static field for
                // every later call.
                return factory ?? (factory = new Factory463());
            }
        }
        private static Factory463 factory;

        [ExcludeFromCodeCoverage]
        private class Factory463 : Factory<PyParamWithDefault, Builder>
        {
            /// <summary>
            /// Error nodes made from a location pass isError true to the base class and leave all
            /// three members unassigned.
            /// </summary>
            protected override PyParamWithDefault CreateErrorNode(ref LocationInfo location)
            {
                return new PyParamWithDefault(ref location);
            }

            protected override PyParamWithDefault CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyParamWithDefault(text);
            }

            public override Builder CreateBuilder(PyParamWithDefault node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The name comes from the parameter. The null-conditional call makes error nodes, whose
        /// Param is null, return null instead of throwing.
        /// </summary>
        public override string GetName()
        {
            return Param?.GetName();
        }

        /// <summary>
        /// This number serves as the serializer's Key for this node type, so it must stay stable
        /// for data that was already written.
        /// </summary>
        private const long uniqueKey = 638309936253333190L;

        /// <summary>
        /// The validation call sits inside the chained arguments so that it runs before the
        /// protected constructor stores anything. MemberValidation either returns true or throws,
        /// so the null branch is never taken. The trailing 0 only selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyParamWithDefault(
            PyParam param, PyDefault @default, Option<PyTypeComment> typeComment
            ) : this(
                MemberValidation(param, @default)?param : null,
                @default,
                typeComment,
                0
            )
        {
        }

        /// <summary>
        /// Only the required members are checked, since TypeComment may legitimately hold no value.
        /// The exception names the first missing member: with param present and default null, the
        /// parameter name reported is "Default".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            PyParam param, PyDefault @default
            )
        {
            if ((param == null)
                || (@default == null)
                )
            {
                throw new System.ArgumentNullException((param == null)?"Param" : ((@default == null)?"Default" : null), "PyParamWithDefault must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this overload a signature distinct from the internal
        /// constructor. It skips validation, which lets the serializer call it with whatever it
        /// reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamWithDefault(
            PyParam param, PyDefault @default, Option<PyTypeComment> typeComment, int __filler
            ) : base(0)
        {
            this.Param = param;
            this.Default = @default;
            this.TypeComment = typeComment;
        }

        [ExcludeFromCodeCoverage]
        internal PyParamWithDefault(
            PyParam param, PyDefault @default, Option<PyTypeComment> typeComment, ref LocationInfo locationInfo
            ) : this(
                ref locationInfo,
                MemberValidation(param, @default)?param : null,
                @default,
                typeComment
            )
        {
        }

        /// <summary>
        /// Same as the validating path, but keeps source location and marks the node as not an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamWithDefault(
            ref LocationInfo locationInfo, PyParam param, PyDefault @default, Option<PyTypeComment> typeComment
            ) : base(ref locationInfo, false)
        {
            this.Param = param;
            this.Default = @default;
            this.TypeComment = typeComment;
        }

        /// <summary>
        /// Lets derived types choose the error flag explicitly. No members are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamWithDefault(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyParamWithDefault(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Used by the factory for error nodes; location is kept, error flag set, members left
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyParamWithDefault(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyParamWithDefault(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Must match the builder's TypeId, which returns the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.ParamWithDefault;
            }
        }

        /// <summary>
        /// Index 0 maps to Param, 1 to Default and 2 to TypeComment. The optional member is filled
        /// through Option.Fill rather than slot.Fill, so the Option type decides what an absent
        /// value does. Any index outside 0–2 throws, which matches SlotCount returning 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Param);
                case 1:
                    return slot.Fill(this.Default);
                case 2:
                    return this.TypeComment.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Creates a copy of this <see cref="PyParamWithDefault" /> instance and allows modifications on the copy.
        /// </summary>
        /// <param name="param">Value of the copied <see cref="Param" /> member. If not specified, the original value is preserved.</param>
        /// <param name="default">Value of the copied <see cref="Default" /> member. If not specified, the original value is preserved.</param>
        /// <param name="typeComment">Value of the copied <see cref="TypeComment" /> member. If not specified, the original value is preserved.</param>
        /// <param name="trackerTokenSource">Token used to track copies.</param>
        [ExcludeFromCodeCoverage]
        public PyParamWithDefault Copy(
            PyParam param = null,
            PyDefault @default = null,
            Option<PyTypeComment>? typeComment = null,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            return this.CopyParamWithDefault(param, @default, typeComment, trackerTokenSource);
        }

        /// <summary>
        /// A null param or default means "keep the original", so these members cannot be cleared
        /// through Copy. The nullable Option separates two cases: omitting typeComment keeps the
        /// original, while passing an Option with no value produces a copy without a type comment.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected virtual PyParamWithDefault CopyParamWithDefault(
            PyParam param,
            PyDefault @default,
            Option<PyTypeComment>? typeComment,
            ICopyTrackerTokenSource trackerTokenSource
            )
        {
            var copy = PyEmit.Instance.CreateParamWithDefault(param ?? this.Param, @default ?? this.Default, typeComment.HasValue?typeComment.Value : this.TypeComment);
            // The copy is registered against this node via the tracker token source before being
            // returned.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child is passed through the replacer context and a fresh node is emitted, so every
        /// replacement flows through the same creation path as Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateParamWithDefault(
                ctx.Apply<PyParam>(this.Param),
                ctx.Apply<PyDefault>(this.Default),
                ctx.Apply<PyTypeComment>(this.TypeComment)
            );
        }

        /// <summary>
        /// Serializer of the <see cref="PyParamWithDefault" /> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyParamWithDefault>
        {
            public override long Key
            {
                get
                {
                    return PyParamWithDefault.uniqueKey;
                }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject. Swapping any two
            /// lines would make deserialization cast the wrong child.
            /// </summary>
            protected override void WriteChildren(PyParamWithDefault node, SerializerContext ctx)
            {
                ctx.Write<PyParam>(node.Param);
                ctx.Write<PyDefault>(node.Default);
                node.TypeComment.Serialize(ctx);
            }

            /// <summary>
            /// Reads children in the order WriteChildren wrote them. It goes through the
            /// unvalidated constructor, so MemberValidation is not applied to deserialized nodes.
            /// </summary>
            protected override PyParamWithDefault CreateObject(SerializerContext ctx)
            {
                return new PyParamWithDefault(
                    (PyParam)ctx.Read(),
                    (PyDefault)ctx.Read(),
                    Zenletia.Common.AST.Option<PyTypeComment>.Read(ctx),
                    0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder
            : Zenletia.Common.AST.CompoundBuilder<PyParamWithDefault>
        {
            /// <summary>
            /// When seeded from an existing node, the type comment member is only set if the origin
            /// actually has one, so it stays unset otherwise.
            /// </summary>
            public Builder(PyParamWithDefault origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.param.Value = origin.Param;
                    this.@default.Value = origin.Default;
                    if (origin.TypeComment.HasValue)
                    {
                        this.typeComment.Value = origin.TypeComment.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.ParamWithDefault;
                }
            }

            private BaseBuilder.Member<PyParam> param;
            public PyParam Param
            {
                get
                {
                    return param.Value;
                }
                set
                {
                    // Required member: null is rejected immediately by the throw expression
                    // instead of surfacing at Build time.
                    param.SetValue(value ?? throw new System.ArgumentNullException("value", "Param value can't be null."), this);
                }
            }

                /// <summary>
                /// Returns a nested builder for the Param member, created through the given factory
                /// and tied to this builder's param field by reference.
                /// </summary>
                public TBuilder GetParamBuilder<TNode, TBuilder>(
                    Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory
                    ) where TNode : PyParam where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
                {
                    return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyParam, TNode, TBuilder>(factory, ref param);
                }

                /// <summary>
                /// Attaches an external builder for Param; its output is used when this builder is
                /// built.
                /// </summary>
                public void SetParamBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyParam
                {
                    param.SetBuilder(builder, this);
                }

                public Zenletia.Common.AST.MemberProxy<PyParam> GetParamSlot()
                {
                    // The static lambda returns a reference to the field, so the proxy reads and
                    // writes this builder's member directly without capturing state.
                    return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.param);
                }

            private BaseBuilder.Member<PyDefault> @default;
            public PyDefault Default
            {
                get
                {
                    return @default.Value;
                }
                set
                {
                    // Same null rule as Param, since Default is also required by MemberValidation.
                    @default.SetValue(value ?? throw new System.ArgumentNullException("value", "Default value can't be null."), this);
                }
            }

                public TBuilder GetDefaultBuilder<TNode, TBuilder>(
                    Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory
                    ) where TNode : PyDefault where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
                {
                    return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyDefault, TNode, TBuilder>(factory, ref @default);
                }

                public void SetDefaultBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyDefault
                {
                    @default.SetBuilder(builder, this);
                }

                public Zenletia.Common.AST.MemberProxy<PyDefault> GetDefaultSlot()
                {
                    return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.@default);
                }

            private BaseBuilder.Member<PyTypeComment> typeComment;
            public PyTypeComment TypeComment
            {
                get
                {
                    return typeComment.Value;
                }
                set
                {
                    // Unlike the other setters, null is accepted because the type comment is
                    // optional.
                    typeComment.SetValue(value, this);
                }
            }

                public TBuilder GetTypeCommentBuilder<TNode, TBuilder>(
                    Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory
                    ) where TNode : PyTypeComment where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
                {
                    return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyTypeComment, TNode, TBuilder>(factory, ref typeComment);
                }

                public void SetTypeCommentBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : PyTypeComment
                {
                    typeComment.SetBuilder(builder, this);
                }

                public Zenletia.Common.AST.MemberProxy<PyTypeComment> GetTypeCommentSlot()
                {
                    return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.typeComment);
                }

            /// <summary>
            /// With an origin, the node is produced through Copy, where null members fall back to
            /// the origin's values. For the type comment, a nested builder's result wins over a
            /// directly set value.
            /// </summary>
            protected override PyParamWithDefault BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        param.GetValue(),
                        @default.GetValue(),
                        (typeComment.Builder?.Build() ?? typeComment.Value),
                        this.CopyTrackerToken
                    );
                }
                // Without an origin there is nothing to fall back on, so a missing Param or
                // Default makes the emit call throw ArgumentNullException.
                try
                {
                    return PyEmit.Instance.ParamWithDefault(
                        param.GetValue(),
                        @default.GetValue(),
                        (typeComment.Builder?.Build() ?? typeComment.Value)
                    );
                }
                catch (System.ArgumentNullException x)
                {
                    // The null-argument failure is converted into the builder's missing-member
                    // exception, which carries the builder's own context.
                    throw this.GetMissingMemberException(x);
                }
            }
        }
    }
}
