/*
 * Models the body of an Oracle type declaration as an immutable syntax node with three children in
 * a fixed order: the IS/AS keyword, a sequence of declaration elements and the closing END
 * keyword. Public-facing constructors reject null children before any field is set, while the
 * protected overloads assign without checks and also serve the deserializer. Children are exposed
 * to generic tree code by slot index, and the same order is used for serialization and
 * replacement. Changes go through the nested Builder, which either copies an existing node or
 * creates a new one through OraEmit.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;

    public class OraTypeDeclBody : SqlCreateTypeBaseBody
    {
        public readonly OraIsAsKeyword AsIsKeyword;
        public readonly Sequence<OraTypeDeclElement> BodyElements;
        public readonly SqlKeyword End_;

        public const string NodeName = "TypeDeclBody";

        /// <summary>
        /// Validation runs inside the constructor-chaining argument, so a null child throws before
        /// the base constructor runs. The check returns true, which means the conditional always
        /// passes asIsKeyword through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTypeDeclBody(OraIsAsKeyword asIsKeyword, Sequence<OraTypeDeclElement> bodyElements, SqlKeyword end_) : this(MemberValidation(asIsKeyword, bodyElements, end_) ? asIsKeyword : null, bodyElements, end_, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraIsAsKeyword asIsKeyword, Sequence<OraTypeDeclElement> bodyElements, SqlKeyword end_)
        {
            // Only the first null child is reported, checked in this order; for example, if
            // asIsKeyword and end_ are both null, the exception names "AsIsKeyword".
            string paramName = asIsKeyword == null ? "AsIsKeyword" :
                               bodyElements == null ? "BodyElements" :
                               end_ == null ? "End_" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "OraTypeDeclBody must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int parameter only makes this overload's signature different from the
        /// validating internal one, so callers that already trust their children can skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTypeDeclBody(OraIsAsKeyword asIsKeyword, Sequence<OraTypeDeclElement> bodyElements, SqlKeyword end_, int __filler) : base(0)
        {
            // Reading InitToken makes the runtime run this class's static field initializers, and
            // so read OraLanguageServices.InitToken, before the instance is used; the empty body
            // means the value itself is ignored.
            if (InitToken != null) { }
            this.AsIsKeyword = asIsKeyword;
            this.BodyElements = bodyElements;
            this.End_ = end_;
        }
        /// <summary>
        /// This is the validating counterpart that also records source location, and it forwards to
        /// the location-aware protected constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTypeDeclBody(OraIsAsKeyword asIsKeyword, Sequence<OraTypeDeclElement> bodyElements, SqlKeyword end_, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(asIsKeyword, bodyElements, end_) ? asIsKeyword : null, bodyElements, end_)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraTypeDeclBody(ref LocationInfo locationInfo, OraIsAsKeyword asIsKeyword, Sequence<OraTypeDeclElement> bodyElements, SqlKeyword end_) : base(ref locationInfo, false)
        {
            if (InitToken != null) { }
            this.AsIsKeyword = asIsKeyword;
            this.BodyElements = bodyElements;
            this.End_ = end_;
        }
        /// <summary>
        /// Error nodes leave all three child fields null, so code reading AsIsKeyword, BodyElements
        /// or End_ on such a node must allow for null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTypeDeclBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            if (InitToken != null) { }
        }
        [ExcludeFromCodeCoverage]
        protected internal OraTypeDeclBody(Sequence<PlainAtom> text) : base(text)
        {
            if (InitToken != null) { }
        }

        /// <summary>
        /// Always builds an error node, because it passes isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTypeDeclBody(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            if (InitToken != null) { }
        }
        [ExcludeFromCodeCoverage]
        protected OraTypeDeclBody(PlainAtom node) : base(node)
        {
            if (InitToken != null) { }
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.TypeDeclBody; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow source order; index 1 lets the sequence fill the slot itself,
            // and any index other than 0 to 2 throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(AsIsKeyword);
                case 1:
                    return this.BodyElements.Fill(ref slot);
                case 2:
                    return slot.Fill(End_);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // This must match the number of cases handled in GetSlot.
                return 3;
            }
        }

        /// <summary>
        /// The factory supplies the two kinds of error node and wraps an existing node in a Builder
        /// for editing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTypeDeclBody, OraTypeDeclBody.Builder>
        {
            protected override OraTypeDeclBody CreateErrorNode(ref LocationInfo location)
            {
                return new OraTypeDeclBody(ref location);
            }
            protected override OraTypeDeclBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraTypeDeclBody(text);
            }
            public override OraTypeDeclBody.Builder CreateBuilder(OraTypeDeclBody node)
            {
                return new OraTypeDeclBody.Builder(node);
            }
        }
        private static OraTypeDeclBody.NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraTypeDeclBody, OraTypeDeclBody.Builder> Factory 
        {
            // The factory is created on first access and cached in the static field after that.
            get { return factory ?? (factory = new OraTypeDeclBody.NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public OraTypeDeclBody Copy(OraIsAsKeyword asIsKeyword = null, Sequence<OraTypeDeclElement> bodyElements = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current child", so Copy cannot clear a child; End_
            // has no parameter and is always carried over from this node.
            var copy = OraEmit.Instance.CreateTypeDeclBody((asIsKeyword == null) ? this.AsIsKeyword : asIsKeyword, bodyElements ?? this.BodyElements, this.End_);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer in slot order and a new node is built from
            // the results; this node is not changed.
            return OraEmit.Instance.CreateTypeDeclBody(ctx.Apply(this.AsIsKeyword), ctx.Apply(this.BodyElements), ctx.Apply(this.End_));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return OraLanguageServices.Instance; }
        }
        static readonly Nil InitToken = OraLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraTypeDeclBody>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraTypeDeclBody node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, otherwise
                // deserialized children end up in the wrong fields.
                ctx.Write(node.AsIsKeyword);
                node.BodyElements.Serialize(ctx);
                ctx.Write(node.End_);
            }

            protected override OraTypeDeclBody CreateObject(SerializerContext ctx)
            {
                // Deserialization uses the filler overload, so restored nodes skip the null
                // checks.
                return new OraTypeDeclBody((OraIsAsKeyword)ctx.Read(), Sequence<OraTypeDeclElement>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// The serializer reports this constant as its key, so it must stay distinct from the keys
        /// of other node types' serializers.
        /// </summary>
        private const long uniqueKey = 639276723779077301L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraTypeDeclBody>
        {
            private OraIsAsKeyword asIsKeyword;
            private Sequence<OraTypeDeclElement> bodyElements;
            private SequenceBuilder<OraTypeDeclElement> bodyElementsBuilder;

            /// <summary>
            /// With an origin, the builder starts from that node's keyword and elements; End_ is
            /// not stored here, because Copy takes it from the origin.
            /// </summary>
            public Builder(OraTypeDeclBody origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.asIsKeyword = origin.AsIsKeyword;
                    this.bodyElements = origin.BodyElements;
                }
            }
            public override int TypeId
            {
                get { return OraConstants.TypeDeclBody; }
            }

            public OraIsAsKeyword AsIsKeyword
            {
                get { return this.asIsKeyword; }
                set
                {
                    // Null is rejected only when there is no origin, because on the origin path a
                    // null keyword makes Copy keep the origin's keyword.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "AsIsKeyword value can't be null.");
                    this.asIsKeyword = value;
                    SetModified();
                }
            }

            public SequenceBuilder<OraTypeDeclElement> BodyElementsBuilder
            {
                // The sequence builder is created on first access from the current bodyElements,
                // and its result takes precedence over bodyElements in BuildImpl.
                get { return this.bodyElementsBuilder ?? (this.bodyElementsBuilder = CreateSequenceBuilder<OraTypeDeclElement>(this.bodyElements)); }
            }

            public Sequence<OraTypeDeclElement> BodyElements
            {
                get { return this.bodyElements; }
                set
                {
                    this.bodyElements = value;
                    SetModified();
                    // Dropping the sequence builder makes BuildImpl use the newly assigned
                    // sequence instead of edits made to the old one.
                    this.bodyElementsBuilder = null;
                }
            }

            protected override OraTypeDeclBody BuildImpl()
            {
                // When editing an existing node, Build calls Copy, so unchanged members come from
                // the origin.
                if (Origin != null)
                    return Origin.Copy(this.asIsKeyword, this.bodyElementsBuilder?.Build() ?? this.bodyElements, CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.TypeDeclBody(this.asIsKeyword, this.bodyElementsBuilder?.Build() ?? this.bodyElements, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null-argument failure from OraEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
