/*
 * Represents the format option of an UNLOAD statement as an immutable node with two optional
 * keywords, Format and Aas, and a required RSDataFileTypeFormat. Construction, copying,
 * replacement, serialisation and building follow the same pattern as the statement node: internal
 * constructors validate the required child, Copy and Replace rebuild through RSEmit, and the
 * Serializer writes and reads the three children in slot order. The Builder tracks each optional
 * keyword as a nullable bool rather than a node, so building turns true into the keyword, false
 * into an empty option and null into the origin's current state.
 */
namespace Miberia.RS.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    public class RSUnloadFormat : RSCompound, IRSUnloadOption
    {
        /// <summary>
        /// Format and Aas may be empty options; only FormatType is required.
        /// </summary>
        public readonly Option<SqlKeyword> Format;
        public readonly Option<SqlKeyword> Aas;
        public readonly RSDataFileTypeFormat FormatType;

        public const string NodeName = "UnloadFormat";

        /// <summary>
        /// Only FormatType is validated; either keyword option may be empty without error.
        /// </summary>
        internal RSUnloadFormat(
            Option<SqlKeyword> format,
            Option<SqlKeyword> aas,
            RSDataFileTypeFormat formatType)
                : this(
                    format

                    , aas
                    , MemberValidation(formatType) ? formatType : default
                    , 0
                )
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(
            RSDataFileTypeFormat formatType
        )
        {
            // A single required child, so the exception always names FormatType when it throws.
            string nullChildName = formatType is null ? nameof(FormatType) : null;
            if (nullChildName != null) { throw new System.ArgumentNullException(nullChildName, $"{nameof(RSUnloadFormat)} must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating internal one; it
        /// assigns children without any null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSUnloadFormat(
            Option<SqlKeyword> format,
            Option<SqlKeyword> aas,
            RSDataFileTypeFormat formatType, int __filler)
            : base(0)
        {
            this.Format = format;
            this.Aas = aas;
            this.FormatType = formatType;
        }

        /// <summary>
        /// Well-formed node with a source location; the base receives false as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSUnloadFormat(ref LocationInfo locationInfo,
            Option<SqlKeyword> format,
            Option<SqlKeyword> aas,
            RSDataFileTypeFormat formatType)
            : base(ref locationInfo, false)
        {
            this.Format = format;
            this.Aas = aas;
            this.FormatType = formatType;
        }

        /// <summary>
        /// Error-node constructors leave all three children unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSUnloadFormat(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSUnloadFormat(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal RSUnloadFormat(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected RSUnloadFormat(PlainAtom node)
            : base(node)
        {

        }

        /// <summary>
        /// Shared with Builder.TypeId so node and builder report the same type identifier.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.UnloadFormat; } }

        /// <summary>
        /// Each keyword option fills its slot itself, so an empty option and a present keyword go
        /// through the same call; indices above 2 throw.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.Format.Fill(ref slot);
                case 1: return this.Aas.Fill(ref slot);
                case 2: return slot.Fill(this.FormatType);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the three cases in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<RSUnloadFormat, RSUnloadFormat.Builder> Factory
        {
            get { return factory ?? ( factory = new NodeFactory()); }
        }

        /// <summary>
        /// Keyword arguments are tri-state: null keeps the current option, true inserts the
        /// keyword, false empties it, e.g. Copy(aas: false) on a node with both keywords keeps
        /// Format and drops Aas. A null formatType keeps the current one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public RSUnloadFormat Copy(
            bool? format = default,
            bool? aas = default,
            RSDataFileTypeFormat formatType = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            RSUnloadFormat copy = RSEmit.Instance.CreateUnloadFormat(
                format == null ? this.Format : (bool)format ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Format : (Option<SqlKeyword>)Option.Empty,
                aas == null ? this.Aas : (bool)aas ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Aas : (Option<SqlKeyword>)Option.Empty,
                formatType ?? this.FormatType);
            // Records the copy against this node with the caller's optional token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes both options and the format type through the replacer context before rebuilding.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateUnloadFormat(
                ctx.Apply(this.Format),
                ctx.Apply(this.Aas),
                ctx.Apply(this.FormatType));
        }

        /// <summary>
        /// Produces error nodes from a location or raw text and builders seeded from an existing
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<RSUnloadFormat, RSUnloadFormat.Builder>
        {
            protected override RSUnloadFormat CreateErrorNode(ref LocationInfo location)
            {
                return new RSUnloadFormat(ref location);
            }
            protected override RSUnloadFormat CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSUnloadFormat(text);
            }
            public override RSUnloadFormat.Builder CreateBuilder(RSUnloadFormat node)
            {
                return new RSUnloadFormat.Builder(node);
            }
        }

        /// <summary>
        /// Identified by uniqueKey; the read order in CreateObject must mirror the write order
        /// here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<RSUnloadFormat>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(
                RSUnloadFormat node,
                SerializerContext ctx)
            {
                // Options serialize themselves, including the empty case, matching Option.Read on
                // the read side.
                node.Format.Serialize(ctx);
                node.Aas.Serialize(ctx);
                ctx.Write<RSDataFileTypeFormat>(node.FormatType);

            }

            /// <summary>
            /// Uses the filler constructor, so a deserialised node skips MemberValidation.
            /// </summary>
            protected override RSUnloadFormat
                CreateObject(SerializerContext ctx)
            {
                return new RSUnloadFormat(
                    Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
                    Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
                    (RSDataFileTypeFormat)ctx.Read(),
                    0
                );
            }
        }

        private const long uniqueKey = 639276723833032934L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<RSUnloadFormat>
        {
            /// <summary>
            /// Nullable flags standing in for the keyword options: null means unset, true present,
            /// false absent.
            /// </summary>
            System.Boolean? format;
            System.Boolean? aas;
            Zenletia.Common.AST.BaseBuilder.Member<Miberia.RS.Sql.Ast.RSDataFileTypeFormat> formatType;

            public Builder(RSUnloadFormat origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only a present keyword sets the flag to true; an absent one leaves it null,
                    // which Copy also reads as keep the origin's empty option.
                    if (origin.Format.HasValue)
                        this.format = origin.Format.HasValue;
                    if (origin.Aas.HasValue)
                        this.aas = origin.Aas.HasValue;
                    this.formatType.Value = origin.FormatType;
                }
            }

            public override int TypeId { get { return RSConstants.UnloadFormat; } }

            /// <summary>
            /// On a builder with an origin, setting null keeps the origin's keyword rather than
            /// removing it; assign false to drop it.
            /// </summary>
            public System.Boolean? Format
            {
                get
                {
                    return this.format;
                }
                set
                {
                    this.format = value;
                    this.SetModified();
                }
            }

            public System.Boolean? Aas
            {
                get
                {
                    return this.aas;
                }
                set
                {
                    this.aas = value;
                    this.SetModified();
                }
            }

            public Miberia.RS.Sql.Ast.RSDataFileTypeFormat FormatType
            {
                get
                {
                    return this.formatType.Value;
                }
                set
                {
                    // Null is rejected whether or not there is an origin.
                    this.formatType.SetValue(value ?? throw new ArgumentNullException("value", "FormatType value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder for FormatType created from the given factory and kept in
            /// the member wrapper.
            /// </summary>
            public TBuilder GetFormatTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : RSDataFileTypeFormat
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.formatType);
            }

            /// <summary>
            /// Lets FormatType be supplied as an unbuilt nested builder instead of a finished node.
            /// </summary>
            public void SetFormatTypeBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : RSDataFileTypeFormat
            {
                this.formatType.SetBuilder(builder, this);
            }

            /// <summary>
            /// Proxy bound by reference to the formatType field of this builder.
            /// </summary>
            public MemberProxy<RSDataFileTypeFormat> GetFormatTypeSlot()
            {
                return CreateMemberProxy<Builder, RSDataFileTypeFormat>(this, b => ref b.formatType);
            }
            /// <summary>
            /// With an origin, the tri-state flags go to Copy; without one,
            /// RSEmit.Instance.UnloadFormat receives formatType first, then the two flags and the
            /// builder's Comments, an argument order different from Copy's.
            /// </summary>
            protected override RSUnloadFormat BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        (System.Boolean?)this.format,
                        (System.Boolean?)this.aas,
                        this.formatType.GetValue(),
                        CopyTrackerToken);
                }
                try
                {
                    return RSEmit.Instance.UnloadFormat(
                        this.formatType.GetValue(),
                        (System.Boolean?)this.format,
                        (System.Boolean?)this.aas,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A missing FormatType on the fresh path is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
