/*
 * Defines the syntax-tree node for a Python parameter without a default that is followed by a
 * comma, optionally a backslash, and an optional type comment. Param and TypeComment are held by
 * the PyParamNoDefault base, while Comma and BackSlash are held here. Nodes are made through the
 * validating constructors, through Copy and Replace (which both rebuild via PyEmit.Instance),
 * through the nested Serializer, or through the mutable Builder. GetSlot and SlotCount expose the
 * four children in the fixed order Param, Comma, BackSlash, TypeComment, and the Serializer writes
 * and reads them in that same order.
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
    public class PyParamNoDefaultComma : PyParamNoDefault
    {
        /// <summary>
        /// Required punctuator. The validating constructors reject null, and Copy and the Builder
        /// never change it.
        /// </summary>
        public readonly PyPunctuator Comma;
        /// <summary>
        /// Optional backslash after the comma. Empty when absent.
        /// </summary>
        public readonly Option<PyPunctuator> BackSlash;
        public const string NodeName = "ParamNoDefaultComma";
        /// <summary>
        /// Cached on the first read of the Factory property.
        /// </summary>
        private static PyParamNoDefaultComma.Factory454 factory;
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 638309936253326580;
        
        [ExcludeFromCodeCoverage]
        internal PyParamNoDefaultComma(PyParam param, PyPunctuator comma, Option<PyPunctuator> backSlash, Option<PyTypeComment> typeComment) : this(
            MemberValidation(param, comma) ? param : default,
            comma,
            backSlash,
            typeComment,
            0
)
        {
        }

        /// <summary>
        /// Returns true so it can sit inside a constructor-chaining expression, and throws before
        /// any field is assigned. The exception's parameter name is the member name, such as
        /// "Param".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyParam param, PyPunctuator comma)
        {
            // Param is checked first, so when both are null the exception names "Param".
            string flag = (param is null) ? "Param" :
                          (comma is null) ? "Comma" : null;
            if (flag != null) 
                throw new System.ArgumentNullException(flag, $"{nameof(PyParamNoDefaultComma)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without calling MemberValidation. Serializer.CreateObject uses this overload, so
        /// deserialized nodes skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamNoDefaultComma(PyParam param, PyPunctuator comma, Option<PyPunctuator> backSlash, Option<PyTypeComment> typeComment, int __filler) : base(param, typeComment, 0)
        {
            Comma = comma;
            BackSlash = backSlash;
        }

        [ExcludeFromCodeCoverage]
        internal PyParamNoDefaultComma(PyParam param, PyPunctuator comma, Option<PyPunctuator> backSlash, Option<PyTypeComment> typeComment, ref LocationInfo locationInfo) : this(
            ref locationInfo,
            MemberValidation(param, comma) ? param : default,
            comma,
            backSlash,
            typeComment
)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyParamNoDefaultComma(ref LocationInfo locationInfo, PyParam param, PyPunctuator comma, Option<PyPunctuator> backSlash, Option<PyTypeComment> typeComment) : base(ref locationInfo, param, typeComment)
        {
            Comma = comma;
            BackSlash = backSlash;
        }

        /// <summary>
        /// Error-node constructors leave Comma, BackSlash and the base members unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamNoDefaultComma(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyParamNoDefaultComma(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Used by Factory454.CreateErrorNode. It always passes isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyParamNoDefaultComma(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyParamNoDefaultComma(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.ParamNoDefaultComma;

        /// <summary>
        /// Maps child index to member. Optional members fill through their Option, and any index
        /// outside 0 to 3 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Param);
                case 1: return slot.Fill(Comma);
                case 2: return BackSlash.Fill(ref slot);
                case 3: return TypeComment.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Creates Factory454 on first access and returns the same instance after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyParamNoDefaultComma, Builder> Factory => factory ?? (factory = new Factory454());

        /// <summary>
        /// Lets base-class code copy through the PyParamNoDefault shape. BackSlash is left as null
        /// here, so the copy keeps the current BackSlash and Comma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PyParamNoDefault CopyParamNoDefault(PyParam param, Option<PyTypeComment>? typeComment, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(
                param: param,
                typeComment: typeComment,
                trackerTokenSource: trackerTokenSource);
        }
        
        /// <summary>
        /// A null or default argument keeps the current member. For backSlash, true makes a fresh
        /// backslash punctuator and false makes it empty. For example, Copy(backSlash: false) on a
        /// node with a backslash yields a node with the same Param, Comma and TypeComment and no
        /// backslash.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParamNoDefaultComma Copy(PyParam param = null, bool? backSlash = default, Option<PyTypeComment>? typeComment = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateParamNoDefaultComma(
                param: param ?? Param,
                comma: Comma,
                backSlash: backSlash == null ? BackSlash : (backSlash.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty),
                typeComment: typeComment == null ? TypeComment : typeComment.Value
);
            // Registers the new node with the tracker token source before returning it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs the replacer context over every child, including Comma, and builds a new node from
        /// the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateParamNoDefaultComma(
                param: ctx.Apply(Param),
                comma: ctx.Apply(Comma),
                backSlash: ctx.Apply(BackSlash),
                typeComment: ctx.Apply(TypeComment)
);
        }

        [ExcludeFromCodeCoverage]
        class Factory454 : Factory<PyParamNoDefaultComma, Builder>
        {
             protected override PyParamNoDefaultComma CreateErrorNode(ref LocationInfo location) => new PyParamNoDefaultComma(ref location);

             protected override PyParamNoDefaultComma CreateErrorNode(Sequence<PlainAtom> text) => new PyParamNoDefaultComma(text);

                  public override Builder CreateBuilder(PyParamNoDefaultComma node) => new Builder(node);
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so serializers can be discovered by type.
        /// WriteChildren and CreateObject must keep the same member order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyParamNoDefaultComma>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyParamNoDefaultComma node, SerializerContext ctx)
            {
                ctx.Write(node.Param);
                ctx.Write(node.Comma);
                node.BackSlash.Serialize(ctx);
                node.TypeComment.Serialize(ctx);
            }

            /// <summary>
            /// The reads mirror WriteChildren: Param, Comma, BackSlash option, then TypeComment
            /// option.
            /// </summary>
            protected override PyParamNoDefaultComma CreateObject(SerializerContext ctx)
            {
                return new PyParamNoDefaultComma(
                    (PyParam)ctx.Read(),
                    (PyPunctuator)ctx.Read(),
                    Option<PyPunctuator>.Read(ctx),
                    Option<PyTypeComment>.Read(ctx), 0
                );
            }
        }

        /// <summary>
        /// Mutable form of the node. Comma is not a builder member, so a build from an origin keeps
        /// the origin's comma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyParamNoDefaultComma>
        {
            Member<PyParam> param = default;
            /// <summary>
            /// Null means no explicit choice. When building from an origin, null keeps the origin's
            /// BackSlash.
            /// </summary>
            bool? backSlash = default;
            Member<PyTypeComment> typeComment = default;
            
            public Builder(PyParamNoDefaultComma origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    param.Value = origin.Param;
                    // Only ever stores true here. With no origin backslash it stays null, and Copy
                    // then keeps the empty option.
                    if (origin.BackSlash.HasValue)
                        this.backSlash = origin.BackSlash.HasValue;
                    if (origin.TypeComment.HasValue)
                        typeComment.Value = origin.TypeComment.Value;
                }
            }

            public override int TypeId => PyConstants.ParamNoDefaultComma;

            public PyParam Param
            {
                get => param.Value;
                // Null is rejected at assignment, unlike TypeComment.
                set => param.SetValue(value ?? throw new System.ArgumentNullException("value", $"{nameof(Param)} value can't be null."), this);
            }

            public TBuilder GetParamBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyParam
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<PyParam, TNode, TBuilder>(factory, ref param);
            public void SetParamBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyParam
                => param.SetBuilder(builder, this);
            public MemberProxy<PyParam> GetParamSlot()
                => CreateMemberProxy(this, (ref Builder builder) => ref builder.param);

            public bool? BackSlash
            {
                get => backSlash;
                set { backSlash = value; SetModified(); }
            }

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
            protected override PyParamNoDefaultComma BuildImpl()
            {
                // With an origin, the result is a tracked Copy of it, so Comma comes from the
                // origin.
                if (Origin is not null)
                    return Origin.Copy(param.GetValue(), backSlash, typeComment: (typeComment.Builder as IBuilder<PyTypeComment>)?.Build() ?? typeComment.Value, trackerTokenSource: CopyTrackerToken);
                // Without an origin, an ArgumentNullException from PyEmit is turned into the
                // builder's missing-member exception.
                try { return PyEmit.Instance.ParamNoDefaultComma(param.GetValue(), backSlash, (typeComment.Builder as IBuilder<PyTypeComment>)?.Build() ?? typeComment.Value, Comments); }
                catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
