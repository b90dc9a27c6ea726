/*
 * Defines two syntax-tree node types for Oracle SQL: a LONG or LONG RAW data type, and a numeric
 * precision with an optional scale written without parentheses. Each node keeps its children in
 * readonly fields, exposes them to the base tree walker through GetSlot and SlotCount, and is
 * rebuilt rather than changed in place, through Copy, Replace or its nested Builder. The mutating
 * paths create new nodes through OraEmit.Instance, while the serializer's CreateObject calls the
 * protected constructor directly. Each type also has a lazily cached factory for error nodes and
 * builders. Each type also has a MEF-exported serializer that writes the children in slot order
 * and reads them back in that same order.
 */
#region using

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

#endregion using
namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// LONG or LONG RAW column type; the optional RAW keyword decides both the SQL type reported by
    /// Value and the text given by GetName.
    /// </summary>
    [Category("Data Type", true, false)]
    public class OraLongRawType : SqlDataType, IDynamicGrammarElement
    {
        /// <summary>
        /// Required first keyword; the validating constructors reject null here.
        /// </summary>
        public readonly SqlKeyword Long;
        /// <summary>
        /// Present only when RAW follows LONG; an empty option means plain LONG.
        /// </summary>
        public readonly Option<OraKeyword> Raw;
        public const string NodeName = "LongRawType";
        /// <summary>
        /// Set only by the static constructor from OraLanguageServices.InitToken, so building any
        /// node of this type first runs OraLanguageServices' static initialization.
        /// </summary>
        private static readonly Nil InitToken;

        private static NodeFactory factory;

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        internal OraLongRawType(SqlKeyword @long, Option<OraKeyword> raw)
            : this(MemberValidation(@long) ? @long : null, raw, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException with parameter name "Long" when the keyword is missing; the
        /// Builder turns that exception into a missing-member error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @long)
        {
            string name;
            if (@long == null) name = "Long";
            else return true;
            throw new ArgumentNullException(name, "OraLongRawType must not contain null members.");
        }

        /// <summary>
        /// The unused int only gives this non-validating overload a distinct signature; the
        /// serializer calls it directly, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLongRawType(SqlKeyword @long, Option<OraKeyword> raw, int __filler)
            : base(0)
        {
            GC.KeepAlive(InitToken);
                Long = @long;
            Raw = raw;
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal OraLongRawType(SqlKeyword @long, Option<OraKeyword> raw, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@long) ? @long : null, raw)
        {
        }

        /// <summary>
        /// Located counterpart of the non-validating constructor; passes isError false so the node
        /// counts as well-formed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLongRawType(ref LocationInfo locationInfo, SqlKeyword @long, Option<OraKeyword> raw)
            : base(ref locationInfo, false)
        {
            GC.KeepAlive(InitToken);
                Long = @long;
            Raw = raw;
        }

        /// <summary>
        /// The error constructors below set no members, so Long stays null and Raw stays at its
        /// default on these nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLongRawType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected internal OraLongRawType(Sequence<PlainAtom> text)
            : base(text)
        {
            GC.KeepAlive(InitToken);
        }

        /// <summary>
        /// Used by NodeFactory for error nodes that carry only a source location; it passes isError
        /// true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraLongRawType(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected OraLongRawType(PlainAtom node)
            : base(node)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.LongRawType;
            }
        }

        /// <summary>
        /// Slot 0 is Long and slot 1 is Raw; the order must match SlotCount, WriteChildren and
        /// CreateObject. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill((Atom)Long);
            if (index == 1)
                return Raw.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Created on first access and cached in the static field afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraLongRawType, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// raw null keeps this node's Raw; true puts in a new RAW keyword; false empties it. For
        /// example, Copy(false) on LONG RAW yields plain LONG with the same Long keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraLongRawType Copy(bool? raw=default(bool?), ICopyTrackerTokenSource trackerTokenSource=null)
        {
            var newNode = OraEmit.Instance.CreateLongRawType(this.Long, raw.HasValue ? raw.Value ? (Option<OraKeyword>)(OraKeyword)Keyword.Raw : (Option<OraKeyword>)Option.Empty : this.Raw);
            // Records the link from this node to its copy through the optional token source.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Applies the replacer context to each child and builds a fresh node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateLongRawType(ctx.Apply(Long), ctx.Apply(Raw));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Maps plain LONG to Bigint and LONG RAW to Blob.
        /// </summary>
        public override SqlType Value
        {
            get
            {
                if (!this.Raw.HasValue)
                    return SqlType.Bigint;
                else
                    return SqlType.Blob;
            }
        }

        /// <summary>
        /// The grammar element is the full type name, so it reads LONG or LONG RAW as written in
        /// the source.
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            return GetName(NameFormat.Fullname);
        }

        /// <summary>
        /// Builds the name from the keyword tokens' text, so it keeps the original casing; the
        /// format argument is not used.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            if (!this.Raw.HasValue)
                return $"{Long.Text}";
            else
                return $"{Long.Text} {Raw.Value.Text}";
        }

        /// <summary>
        /// Yields exactly one entry, the empty string.
        /// </summary>
        public override IEnumerable<string> Names
        {
            get
            {
                yield return string.Empty;
            }
        }

        /// <summary>
        /// Builds error nodes from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraLongRawType, Builder>
        {
            protected override OraLongRawType CreateErrorNode(ref LocationInfo location)
            {
                return new OraLongRawType(ref location);
            }

            protected override OraLongRawType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraLongRawType(text);
            }

            public override Builder CreateBuilder(OraLongRawType node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraLongRawType>
        {
            /// <summary>
            /// Fixed key that identifies this node type in serialized data.
            /// </summary>
            private const Int64 uniqueKey = 639276723780889132L;

            public override Int64 Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes Long first, then Raw; CreateObject reads the two in the same order.
            /// </summary>
            protected override void WriteChildren(OraLongRawType node, SerializerContext ctx)
            {
                ctx.Write(node.Long);
                node.Raw.Serialize(ctx);
            }

            protected override OraLongRawType CreateObject(SerializerContext ctx)
            {
                return new OraLongRawType((SqlKeyword)ctx.Read(), Option<OraKeyword>.Read(ctx), 0);
            }
        }

        #region Builder

        /// <summary>
        /// Mutable form of the node; it holds Raw as a nullable flag instead of a keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraLongRawType>
        {
            public Builder(OraLongRawType origin = null)
                : base(origin)
            {
                // raw becomes true only when the origin has RAW; otherwise it stays null, so Copy
                // later keeps the origin's empty Raw.
                if (origin != null)
                {
                    if (origin.Raw.HasValue)
                        this.raw = new bool?(origin.Raw.HasValue);
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.LongRawType;
                }
            }

            private bool? raw;

            public bool? Raw
            {
                get
                {
                    return raw;
                }
                // Any assignment, even of the current value, marks the builder modified.
                set
                {
                    this.raw = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the flag goes to Copy, so null keeps the origin's Raw. Without an
            /// origin, OraEmit builds the node from the flag and collected comments, and a missing
            /// member surfaces as ArgumentNullException, which is converted here.
            /// </summary>
            protected override OraLongRawType BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(raw, CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.LongRawType(raw, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion Builder

        /// <summary>
        /// Runs before the first instance is created or any static member is used, filling
        /// InitToken.
        /// </summary>
        static OraLongRawType()
        {
            InitToken = OraLanguageServices.InitToken;
        }
    }
}
namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Numeric precision with an optional scale written without parentheses; Precision is required
    /// and Scale may be absent.
    /// </summary>
    public class OraNumberPrecisionWithoutParenthesis : OraCompound
    {
        public readonly SqlDataTypeSizeArgument Precision;
        public readonly Option<OraPrecisionDecimals> Scale;
        public const string NodeName = "NumberPrecisionWithoutParenthesis";

        private static NodeFactory factory;

        /// <summary>
        /// Validating constructor; a null precision throws ArgumentNullException named "Precision"
        /// before any field is set.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [ExcludeFromCodeCoverage]
        internal OraNumberPrecisionWithoutParenthesis(SqlDataTypeSizeArgument precision, Option<OraPrecisionDecimals> scale)
            : this(MemberValidation(precision) ? precision : null, scale, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlDataTypeSizeArgument precision)
        {
            string name;
            if (precision == null) name = "Precision";
            else return true;
            throw new ArgumentNullException(name, "OraNumberPrecisionWithoutParenthesis must not contain null members.");
        }

        /// <summary>
        /// Non-validating overload told apart by the unused int; the serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraNumberPrecisionWithoutParenthesis(SqlDataTypeSizeArgument precision, Option<OraPrecisionDecimals> scale, int __filler)
            : base(0)
        {
            this.Precision = precision;
            Scale = scale;
        }

        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        internal OraNumberPrecisionWithoutParenthesis(SqlDataTypeSizeArgument precision, Option<OraPrecisionDecimals> scale, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(precision) ? precision : null, scale)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraNumberPrecisionWithoutParenthesis(ref LocationInfo locationInfo, SqlDataTypeSizeArgument precision, Option<OraPrecisionDecimals> scale)
            : base(ref locationInfo, false)
        {
            this.Precision = precision;
            Scale = scale;
        }

        /// <summary>
        /// The error constructors leave Precision null and Scale at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraNumberPrecisionWithoutParenthesis(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraNumberPrecisionWithoutParenthesis(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraNumberPrecisionWithoutParenthesis(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraNumberPrecisionWithoutParenthesis(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.NumberPrecisionWithoutParenthesis;
            }
        }

        /// <summary>
        /// Slot 0 is Precision and slot 1 is Scale, matching SlotCount and the serializer order;
        /// any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill((ICompound)Precision);
            if (index == 1)
                return Scale.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraNumberPrecisionWithoutParenthesis, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// precision null keeps this node's Precision; scale null keeps this node's Scale, while an
        /// empty option clears it. For example, Copy(scale: Option.Empty) keeps the precision and
        /// drops the scale.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraNumberPrecisionWithoutParenthesis Copy(SqlDataTypeSizeArgument precision=default(SqlDataTypeSizeArgument), Option<OraPrecisionDecimals>? scale=default(Option<OraPrecisionDecimals>?), ICopyTrackerTokenSource trackerTokenSource=null)
        {
            var newNode = OraEmit.Instance.CreateNumberPrecisionWithoutParenthesis((precision ?? this.Precision), scale.HasValue ? scale.Value : this.Scale);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds from the replaced children, so an unchanged child is passed back as the
            // same value.
            return OraEmit.Instance.CreateNumberPrecisionWithoutParenthesis(ctx.Apply(Precision), ctx.Apply(Scale));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraNumberPrecisionWithoutParenthesis, Builder>
        {
            protected override OraNumberPrecisionWithoutParenthesis CreateErrorNode(ref LocationInfo location)
            {
                return new OraNumberPrecisionWithoutParenthesis(ref location);
            }

            protected override OraNumberPrecisionWithoutParenthesis CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraNumberPrecisionWithoutParenthesis(text);
            }

            public override Builder CreateBuilder(OraNumberPrecisionWithoutParenthesis node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraNumberPrecisionWithoutParenthesis>
        {
            /// <summary>
            /// Fixed key identifying this node type in serialized data.
            /// </summary>
            private const Int64 uniqueKey = 639276723780891228L;

            public override Int64 Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Precision is written first, then the optional Scale; CreateObject relies on this
            /// order.
            /// </summary>
            protected override void WriteChildren(OraNumberPrecisionWithoutParenthesis node, SerializerContext ctx)
            {
                ctx.Write(node.Precision);
                node.Scale.Serialize(ctx);
            }

            protected override OraNumberPrecisionWithoutParenthesis CreateObject(SerializerContext ctx)
            {
                return new OraNumberPrecisionWithoutParenthesis((SqlDataTypeSizeArgument)ctx.Read(), Option<OraPrecisionDecimals>.Read(ctx), 0);
            }
        }

        #region Builder

        /// <summary>
        /// Mutable form with one builder member per child; each member holds either a finished node
        /// or a nested builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraNumberPrecisionWithoutParenthesis>
        {
            public Builder(OraNumberPrecisionWithoutParenthesis origin = null)
                : base(origin)
            {
                // Seeds both members from the origin, and sets the scale only when the origin has
                // one.
                if (origin != null)
                {
                    this.precision.Value = origin.Precision;
                    if (origin.Scale.HasValue)
                        this.scale.Value = origin.Scale.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.NumberPrecisionWithoutParenthesis;
                }
            }

            private BaseBuilder.Member<SqlDataTypeSizeArgument> precision;

            public SqlDataTypeSizeArgument Precision
            {
                get
                {
                    return this.precision.Value;
                }
                set
                {
                    // Null is rejected at once with ArgumentNullException, unlike the Scale
                    // setter, which accepts null.
                    this.precision.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Precision value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns the nested builder for the precision, created through the given factory.
            /// </summary>
            public TBuilder GetPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataTypeSizeArgument where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlDataTypeSizeArgument, TNode, TBuilder>(factory, ref this.precision);
            }

            /// <summary>
            /// Attaches a nested builder whose result becomes the precision at build time.
            /// </summary>
            public void SetPrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSizeArgument
            {
                this.precision.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the member through a by-ref accessor, so writes through it change
            /// this builder's field.
            /// </summary>
            public MemberProxy<SqlDataTypeSizeArgument> GetPrecisionSlot()
            {
                return CreateMemberProxy<Builder, SqlDataTypeSizeArgument>(this, new BaseBuilder.MemberAccessor<SqlDataTypeSizeArgument, Builder>((Builder builder) => ref builder.precision));
            }

            private BaseBuilder.Member<OraPrecisionDecimals> scale;

            public OraPrecisionDecimals Scale
            {
                get
                {
                    return this.scale.Value;
                }
                set
                {
                    // Accepts null; a null scale reaches BuildImpl as the scale member's value.
                    this.scale.SetValue(value, this);
                }
            }

            public TBuilder GetScaleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPrecisionDecimals where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<OraPrecisionDecimals, TNode, TBuilder>(factory, ref this.scale);
            }

            public void SetScaleBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPrecisionDecimals
            {
                this.scale.SetBuilder(builder, this);
            }

            public MemberProxy<OraPrecisionDecimals> GetScaleSlot()
            {
                return CreateMemberProxy<Builder, OraPrecisionDecimals>(this, new BaseBuilder.MemberAccessor<OraPrecisionDecimals, Builder>((Builder builder) => ref builder.scale));
            }

            /// <summary>
            /// With an origin, Copy receives the precision, where null keeps the origin's, and a
            /// scale wrapped by Option.New. The wrapped scale always counts as supplied, so the
            /// builder's scale always replaces the origin's. Without an origin, a missing precision
            /// raises ArgumentNullException, which is converted to a missing-member error.
            /// </summary>
            protected override OraNumberPrecisionWithoutParenthesis BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(this.precision.GetValue(), Option.New(this.scale.GetValue()), CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.NumberPrecisionWithoutParenthesis(this.precision.GetValue(), this.scale.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion Builder
    }
}
