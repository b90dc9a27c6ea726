/*
 * Defines the syntax-tree node for a starred Python parameter with an annotation and no default.
 * An abstract PyParamNoDefaultStarAnnotation base supplies only constructors to PyCompound. The
 * concrete PyParamNoDefStarAnnotation holds a required PyParamStarAnnotation and an optional type
 * comment. It takes its name from the annotation. Nodes come from validating constructors, from
 * Copy or Replace (both rebuild via PyEmit.Instance), from the nested Serializer, or from the
 * Builder. GetSlot, the Serializer and the Builder all handle the two children in the order
 * ParamStarAnnotation, TypeComment.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Abstract base with no members of its own. Each constructor passes its arguments straight to
    /// PyCompound.
    /// </summary>
    public abstract class PyParamNoDefaultStarAnnotation : PyCompound
    {
        public const string NodeName = "ParamNoDefaultStarAnnotation";

        [ExcludeFromCodeCoverage]
        protected PyParamNoDefaultStarAnnotation(int __filler) : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyParamNoDefaultStarAnnotation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyParamNoDefaultStarAnnotation(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyParamNoDefaultStarAnnotation(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyParamNoDefaultStarAnnotation(PlainAtom node) : base(node)
        {
        }
     }

    /// <summary>
    /// The concrete form. Its two readonly members are set only by the member-taking constructors.
    /// </summary>
    public class PyParamNoDefStarAnnotation : PyParamNoDefaultStarAnnotation
    {
        /// <summary>
        /// Required child. MemberValidation rejects null in the internal constructors.
        /// </summary>
        public readonly PyParamStarAnnotation ParamStarAnnotation;
        /// <summary>
        /// Empty when the parameter has no type comment.
        /// </summary>
        public readonly Option<PyTypeComment> TypeComment;
        public const string NodeName = "ParamNoDefStarAnnotation";
        /// <summary>
        /// Cached on the first read of the Factory property.
        /// </summary>
        private static PyParamNoDefStarAnnotation.Factory455 factory;
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 638368419601766230;

        /// <summary>
        /// Delegates to the annotation, so it fails if ParamStarAnnotation is unset, as on error
        /// nodes.
        /// </summary>
        public override string GetName()
        {
            return ParamStarAnnotation.GetName();
        }
        
        [ExcludeFromCodeCoverage]
        internal PyParamNoDefStarAnnotation(PyParamStarAnnotation paramStarAnnotation, Option<PyTypeComment> typeComment) : this(
            MemberValidation(paramStarAnnotation) ? paramStarAnnotation : default,
            typeComment,
            0
)
        {
        }

        /// <summary>
        /// Returns true so it can be used inside the constructor-chaining expression, and throws
        /// ArgumentNullException naming "ParamStarAnnotation" when it is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyParamStarAnnotation paramStarAnnotation)
        {
            string flag = (paramStarAnnotation is null) ? "ParamStarAnnotation" : null;
            if (flag != null) 
                throw new System.ArgumentNullException(flag, $"{nameof(PyParamNoDefStarAnnotation)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns with no null check. Serializer.CreateObject relies on this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamNoDefStarAnnotation(PyParamStarAnnotation paramStarAnnotation, Option<PyTypeComment> typeComment, int __filler) : base(0)
        {
            ParamStarAnnotation = paramStarAnnotation;
            TypeComment = typeComment;
        }

        [ExcludeFromCodeCoverage]
        internal PyParamNoDefStarAnnotation(PyParamStarAnnotation paramStarAnnotation, Option<PyTypeComment> typeComment, ref LocationInfo locationInfo) : this(
            ref locationInfo,
            MemberValidation(paramStarAnnotation) ? paramStarAnnotation : default,
            typeComment
)
        {
        }

        /// <summary>
        /// Passes isError false to the base, marking a normal node that has a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamNoDefStarAnnotation(ref LocationInfo locationInfo, PyParamStarAnnotation paramStarAnnotation, Option<PyTypeComment> typeComment) : base(ref locationInfo, false)
        {
            ParamStarAnnotation = paramStarAnnotation;
            TypeComment = typeComment;
        }

        /// <summary>
        /// Error-node constructors leave both members unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamNoDefStarAnnotation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyParamNoDefStarAnnotation(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Used by Factory455.CreateErrorNode. It always passes isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyParamNoDefStarAnnotation(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyParamNoDefStarAnnotation(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.ParamNoDefStarAnnotation;

        /// <summary>
        /// Index 0 is the annotation and index 1 is the optional type comment. Any other index
        /// throws, matching SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(ParamStarAnnotation);
                case 1: return TypeComment.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Creates Factory455 on first access and returns the same instance after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyParamNoDefStarAnnotation, Builder> Factory => factory ?? (factory = new PyParamNoDefStarAnnotation.Factory455());

        /// <summary>
        /// A null annotation or a default type-comment argument keeps the current member. For
        /// example, Copy(typeComment: Option.Empty) keeps the annotation and drops the type
        /// comment.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParamNoDefStarAnnotation Copy(PyParamStarAnnotation paramStarAnnotation = null, Option<PyTypeComment>? typeComment = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateParamNoDefStarAnnotation(
                paramStarAnnotation: paramStarAnnotation ?? ParamStarAnnotation,
                typeComment: typeComment == null ? TypeComment : typeComment.Value
);
            // Registers the new node with the tracker token source before returning it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs the replacer context over both children and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateParamNoDefStarAnnotation(
                paramStarAnnotation: ctx.Apply(ParamStarAnnotation),
                typeComment: ctx.Apply(TypeComment)
);
        }

        /// <summary>
        /// Supplies error nodes and builders to the generic Factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class Factory455 : Factory<PyParamNoDefStarAnnotation, PyParamNoDefStarAnnotation.Builder>
        {
             protected override PyParamNoDefStarAnnotation CreateErrorNode(ref LocationInfo location) => new PyParamNoDefStarAnnotation(ref location);

             protected override PyParamNoDefStarAnnotation CreateErrorNode(Sequence<PlainAtom> text) => new PyParamNoDefStarAnnotation(text);

                  public override PyParamNoDefStarAnnotation.Builder CreateBuilder(PyParamNoDefStarAnnotation node) => new PyParamNoDefStarAnnotation.Builder(node);
        }

        /// <summary>
        /// Exported as an ISerializerDelegate. WriteChildren and CreateObject must keep the same
        /// member order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyParamNoDefStarAnnotation>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyParamNoDefStarAnnotation node, SerializerContext ctx)
            {
                ctx.Write(node.ParamStarAnnotation);
                node.TypeComment.Serialize(ctx);
            }

            /// <summary>
            /// Reads the annotation, then the type-comment option, mirroring WriteChildren.
            /// </summary>
            protected override PyParamNoDefStarAnnotation CreateObject(SerializerContext ctx)
            {
                return new PyParamNoDefStarAnnotation(
                    (PyParamStarAnnotation)ctx.Read(),
                    Option<PyTypeComment>.Read(ctx), 0
                );
            }
        }

        /// <summary>
        /// Mutable form of the node. Members can hold either a value or a nested builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyParamNoDefStarAnnotation>
        {
            Member<PyParamStarAnnotation> paramStarAnnotation = default;
            Member<PyTypeComment> typeComment = default;
            
            /// <summary>
            /// Seeds the members from the origin. The type comment is copied only when present, so
            /// an absent one stays unset.
            /// </summary>
            public Builder(PyParamNoDefStarAnnotation origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    paramStarAnnotation.Value = origin.ParamStarAnnotation;
                    if (origin.TypeComment.HasValue)
                        typeComment.Value = origin.TypeComment.Value;
                }
            }

            public override int TypeId => PyConstants.ParamNoDefStarAnnotation;

            public PyParamStarAnnotation ParamStarAnnotation
            {
                get => paramStarAnnotation.Value;
                // Null is rejected at assignment, unlike TypeComment.
                set => paramStarAnnotation.SetValue(value ?? throw new System.ArgumentNullException("value", $"{nameof(ParamStarAnnotation)} value can't be null."), this);
            }

            public TBuilder GetParamStarAnnotationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyParamStarAnnotation
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<PyParamStarAnnotation, TNode, TBuilder>(factory, ref paramStarAnnotation);
            public void SetParamStarAnnotationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyParamStarAnnotation
                => paramStarAnnotation.SetBuilder(builder, this);
            public MemberProxy<PyParamStarAnnotation> GetParamStarAnnotationSlot()
                => CreateMemberProxy(this, (ref Builder builder) => ref builder.paramStarAnnotation);

            public PyTypeComment TypeComment
            {
                get => typeComment.Value;
                // Accepts null, which leaves the optional type comment unset.
                set => typeComment.SetValue(value, this);
            }

            public TBuilder GetTypeCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyTypeComment
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<PyTypeComment, TNode, TBuilder>(factory, ref typeComment);
            public void SetTypeCommentBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyTypeComment
                => typeComment.SetBuilder(builder, this);
            public MemberProxy<PyTypeComment> GetTypeCommentSlot()
                => CreateMemberProxy(this, (ref Builder builder) => ref builder.typeComment);

            /// <summary>
            /// If a nested type-comment builder was set, it is built; otherwise the stored value is
            /// used.
            /// </summary>
            protected override PyParamNoDefStarAnnotation BuildImpl()
            {
                // With an origin, the result is a tracked Copy of it.
                if (Origin is not null)
                    return Origin.Copy(paramStarAnnotation.GetValue(), typeComment: (typeComment.Builder as IBuilder<PyTypeComment>)?.Build() ?? typeComment.Value, trackerTokenSource: CopyTrackerToken);
                // Without an origin, an ArgumentNullException from PyEmit, such as for a missing
                // annotation, is turned into the builder's missing-member exception.
                try { return PyEmit.Instance.ParamNoDefStarAnnotation(paramStarAnnotation.GetValue(), (typeComment.Builder as IBuilder<PyTypeComment>)?.Build() ?? typeComment.Value); }
                catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
