using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Represents a declaring a compress and decompress function to be used when
    /// compressing/decompressing data for a specific column.
    /// </summary>
    public partial class TdCompressUsingColumnConstraint :
        SqlColumnConstraint
    {
        /// <summary>
        /// Reading this field in every constructor forces the static initialization of
        /// TdLanguageServices before any node exists.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// The AST node identifier that uniquely identifies this type.
        /// </summary>
        public const string NodeName = "CompressUsingColumnConstraint";

        /// <summary>
        /// Factory of elements of type TdCompressUsingColumnConstraint.
        /// </summary>
        /// <seealso name="Factory"/>
        private static NodeFactory factory;

        /// <summary>
        /// Serializer id of type TdCompressUsingColumnConstraint.
        /// </summary>
        private const long uniqueKey = 639276723623438818L;

        /// <summary>
        /// Checks that none of the required members is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdCompressUsing compressUsing, TdDecompressUsing decompressUsing)
        {
            // CompressUsing is checked first, so when both are null the exception names
            // CompressUsing.
            var nullMember =
                compressUsing == null ? "CompressUsing" :
                decompressUsing == null ? "DecompressUsing" :
                null;
            if (nullMember != null)
                throw new System.ArgumentNullException(nullMember, $"TdCompressUsingColumnConstraint must not contain null members.");
            return true;
        }

        /// <summary>
        /// Constructor used by the serializer to recreate an element of type TdCompressUsingColumnConstraint.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCompressUsingColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, TdCompressUsing compressUsing, TdDecompressUsing decompressUsing) : this(MemberValidation(compressUsing, decompressUsing) ? nameDefinition : default, compressUsing, decompressUsing, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdCompressUsingColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, TdCompressUsing compressUsing, TdDecompressUsing decompressUsing, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(compressUsing, decompressUsing) ? nameDefinition : default, compressUsing, decompressUsing) { }

        [ExcludeFromCodeCoverage]
        protected TdCompressUsingColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, TdCompressUsing compressUsing, TdDecompressUsing decompressUsing, int __filler) : base(nameDefinition, 0)
        {
            // Same live-token as the other constructors, so deserialized nodes also trigger the
            // initialization first.
            _ = InitToken;
            CompressUsing = compressUsing;
            DecompressUsing = decompressUsing;
        }

        /// <summary>
        /// Constructor for generated class 'TdCompressUsingColumnConstraint'
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCompressUsingColumnConstraint(ref LocationInfo locationInfo, Option<SqlConstraintNameDefinition> nameDefinition, TdCompressUsing compressUsing, TdDecompressUsing decompressUsing)
            : base(ref locationInfo, nameDefinition)
        {
            // This live-token should make the class initialization run before the construction of any generated node.
            _ = InitToken;
            CompressUsing = compressUsing;
            DecompressUsing = decompressUsing;
        }

        /// <summary>
        /// Constructor for generated class 'TdCompressUsingColumnConstraint'
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCompressUsingColumnConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            // This live-token should make the class initialization run before the construction of any generated node.
            _ = InitToken;
        }

        /// <summary>
        /// Constructor for generated class 'TdCompressUsingColumnConstraint'
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCompressUsingColumnConstraint(Sequence<PlainAtom> text) : base(text)
        {
            // This live-token should make the class initialization run before the construction of any generated node.
            _ = InitToken;
        }

        /// <summary>
        /// Constructor for generated class 'TdCompressUsingColumnConstraint'
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCompressUsingColumnConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            // This live-token should make the class initialization run before the construction of any generated node.
            _ = InitToken;
        }

        /// <summary>
        /// Constructor for generated class 'TdCompressUsingColumnConstraint'
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCompressUsingColumnConstraint(PlainAtom node) : base(node)
        {
            // This live-token should make the class initialization run before the construction of any generated node.
            _ = InitToken;
        }

        /// <summary>
        /// A numeric id that identifies the type of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Must equal the TypeId the Builder reports, so builders and nodes agree on the type.
            get { return TdConstants.CompressUsingColumnConstraint; }
        }

        /// <summary>
        /// Returns an slot for all the members of class 'TdCompressUsingColumnConstraint'
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must match SlotCount and the serializer order: 0 name definition, 1
            // compress, 2 decompress.
            switch (index)
            {
                case 0:
                    Option<SqlConstraintNameDefinition> nameDefinition = NameDefinition;
                    return nameDefinition.Fill(ref slot);
                case 1:
                    return slot.Fill(CompressUsing);
                case 2:
                    return slot.Fill(DecompressUsing);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Number of members in class 'TdCompressUsingColumnConstraint'
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled in GetSlot; any index of 3 or more throws.
            get { return 3; }
        }

        /// <summary>
        /// Used to create elements of type "TdCompressUsingColumnConstraint".
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdCompressUsingColumnConstraint, Builder> Factory
        {
            // Created lazily and cached; two threads racing here may each build one, and the last
            // assignment wins.
            get { return factory ??= new NodeFactory(); }
        }
        [ExcludeFromCodeCoverage]
        protected override SqlColumnConstraint CopyColumnConstraint(Option<SqlConstraintNameDefinition>? nameDefinition, ICopyTrackerTokenSource? trackerTokenSource)
        {
            // Only the name definition can change through this path; both function members stay
            // those of this node.
            return Copy(nameDefinition, null, null, trackerTokenSource);
        }

        /// <summary>
        /// Creates a copy of the node using the given children nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCompressUsingColumnConstraint Copy(
        Option<SqlConstraintNameDefinition>? nameDefinition = null,
        TdCompressUsing compressUsing = null,
        TdDecompressUsing decompressUsing = null,
        ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // Null arguments mean "keep the current member"; a null name definition keeps the
            // current name, while an explicit empty Option clears it.
            TdCompressUsingColumnConstraint copy = TdEmit.Instance.CreateCompressUsingColumnConstraint(
                nameDefinition.HasValue ? nameDefinition.Value : NameDefinition,
                compressUsing ?? CompressUsing,
                decompressUsing ?? DecompressUsing);
            // The copy is registered with the tracker so later passes can map it back to this
            // node; a null token source is still passed through.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Used to recreate the element with new members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member is passed through the replacer context, so any member can be substituted
            // while the node type is kept.
            return TdEmit.Instance.CreateCompressUsingColumnConstraint(
            ctx.Apply(NameDefinition),
            ctx.Apply(CompressUsing),
            ctx.Apply(DecompressUsing));
        }

        /// <summary>
        /// Gets the language services for nodes in this AST.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        /// <summary>
        /// A class containing the factory method to create elments of type TdCompressUsingColumnConstraint
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCompressUsingColumnConstraint, Builder>
        {
            /// <summary>
            /// Error nodes come from the location or the raw text and carry neither function
            /// member.
            /// </summary>
            protected override TdCompressUsingColumnConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new TdCompressUsingColumnConstraint(ref location);
            }

            protected override TdCompressUsingColumnConstraint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCompressUsingColumnConstraint(text);
            }

            public override Builder CreateBuilder(TdCompressUsingColumnConstraint node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<TdCompressUsingColumnConstraint>
        {
            /// <summary>
            /// The serializer identifier that uniquely identifies TdCompressUsingColumnConstraint.
            /// </summary>
            public override long Key
            {
                // Identifies this type in serialized streams; changing it stops previously written
                // data from being read back as this node.
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdCompressUsingColumnConstraint node, SerializerContext ctx)
            {
                // Write order is the wire format: name definition, then CompressUsing, then
                // DecompressUsing. CreateObject must read in the same order.
                Option<SqlConstraintNameDefinition> nameDefinition = node.NameDefinition;
                nameDefinition.Serialize(ctx);
                ctx.Write(node.CompressUsing);
                ctx.Write(node.DecompressUsing);
            }

            protected override TdCompressUsingColumnConstraint CreateObject(SerializerContext ctx)
            {
                // The trailing 0 selects the serializer constructor, which skips MemberValidation
                // so a stream is read back as written.
                return new TdCompressUsingColumnConstraint(
                    Option<SqlConstraintNameDefinition>.Read(ctx),
                    (TdCompressUsing)ctx.Read(),
                    (TdDecompressUsing)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// This class represents the builders to create elements of CompressUsingColumnConstraint
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCompressUsingColumnConstraint>
        {
            private Member<SqlConstraintNameDefinition> nameDefinition;
            private Member<TdCompressUsing> compressUsing;
            private Member<TdDecompressUsing> decompressUsing;

            /// <summary>
            /// Constructor for generated class TdCompressUsingColumnConstraint.Builder
            /// </summary>
            public Builder(TdCompressUsingColumnConstraint? origin = default)
              : base(origin)
            {
                // Without an origin every member starts empty and must be set before Build.
                if (origin == null) return;
                // An absent name definition is left unset rather than copied as an empty value.
                if (origin.NameDefinition is { HasValue: true })
                    nameDefinition.Value = origin.NameDefinition.Value;
                this.compressUsing.Value = origin.CompressUsing;
                this.decompressUsing.Value = origin.DecompressUsing;
            }

            public override int TypeId => TdConstants.CompressUsingColumnConstraint;

            public SqlConstraintNameDefinition NameDefinition
            {
                get => nameDefinition.Value;
                // Unlike the function members, the name definition accepts null because it is
                // optional.
                set => nameDefinition.SetValue(value, this);
            }

            public TBuilder GetNameDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlConstraintNameDefinition
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref nameDefinition);

            public void SetNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlConstraintNameDefinition
                => nameDefinition.SetBuilder(builder, this);

            public MemberProxy<SqlConstraintNameDefinition> GetNameDefinitionSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes the
                // builder's own storage.
                return CreateMemberProxy<Builder, SqlConstraintNameDefinition>(this, static builder => ref builder.nameDefinition);
            }

            public TdCompressUsing CompressUsing
            {
                get => compressUsing.Value;
                // Null is rejected at once so a missing required member fails where it is set, not
                // at Build.
                set => compressUsing.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "CompressUsing value can't be null."), this);
            }

            public TBuilder GetCompressUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdCompressUsing
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref compressUsing);

            public void SetCompressUsingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdCompressUsing
                => compressUsing.SetBuilder(builder, this);

            public MemberProxy<TdCompressUsing> GetCompressUsingSlot()
            {
                return CreateMemberProxy<Builder, TdCompressUsing>(this, static builder => ref builder.compressUsing);
            }

            public TdDecompressUsing DecompressUsing
            {
                get => decompressUsing.Value;
                // Same rule as CompressUsing: the decompress function is required.
                set => decompressUsing.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "DecompressUsing value can't be null."), this);
            }

            public TBuilder GetDecompressUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdDecompressUsing
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref decompressUsing);

            public void SetDecompressUsingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdDecompressUsing
                => decompressUsing.SetBuilder(builder, this);

            public MemberProxy<TdDecompressUsing> GetDecompressUsingSlot()
            {
                return CreateMemberProxy<Builder, TdDecompressUsing>(this, static builder => ref builder.decompressUsing);
            }

            /// <summary>
            /// Builds an instance of type <see cref="TdCompressUsingColumnConstraint"/>.
            /// </summary>
            protected override TdCompressUsingColumnConstraint BuildImpl()
            {
                // With an origin, the result is a tracked Copy of it; a pending child builder
                // takes precedence over a stored value.
                if (Origin != null)
                {
                    // Option.New wraps the name even when it is null; how a null name is
                    // represented follows from Option.New.
                    return Origin.Copy(
                    Option.New((nameDefinition.Builder as IBuilder<SqlConstraintNameDefinition>)?.Build() ?? nameDefinition.Value),
                    compressUsing.GetValue(), decompressUsing.GetValue(), CopyTrackerToken);
                }

                try
                {

                    // Note the argument order differs from Copy: the function members come first
                    // and the name definition last.
                    return TdEmit.Instance.CompressUsingColumnConstraint(
                    compressUsing.GetValue(), decompressUsing.GetValue(), (nameDefinition.Builder as IBuilder<SqlConstraintNameDefinition>)?.Build() ?? nameDefinition.Value);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Turns the null-argument failure of a missing member into the builder's
                    // missing-member error.
                    throw GetMissingMemberException(ex);
                }

            }
        }
    }
}
