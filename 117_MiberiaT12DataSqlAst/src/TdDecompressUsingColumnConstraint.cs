/*
 * Represents a column constraint as an immutable syntax-tree node with an optional constraint name
 * and two required children, a decompress-using part and a compress-using part. Nodes are created
 * through TdEmit, Copy, Replace, the serializer or the nested Builder. The internal constructors
 * validate both children before storing them. Children are exposed by position through GetSlot and
 * SlotCount in the order name, decompress, compress, and the serializer writes and reads them in
 * that same order.
 */
using Zenletia.Common;
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdDecompressUsingColumnConstraint
        : SqlColumnConstraint
        , IT12DataAst
    {
        /// <summary>
        /// This must return the same constant as Builder.TypeId so that a node and its builder
        /// report one type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.DecompressUsingColumnConstraint;

        /// <summary>
        /// These two children are non-null whenever the node comes from a validating constructor,
        /// but the error-node constructors leave both fields null.
        /// </summary>
        public readonly TdDecompressUsing DecompressUsing;
        public readonly TdCompressUsing CompressUsing;

        /// <summary>
        /// The factory is created on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// The serializer exposes this value as its Key, so it has to stay distinct from the keys
        /// of other node serializers.
        /// </summary>
        private const long uniqueKey = 639276723623440006L;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices 0 to 2 match SlotCount of 3, and index 0 delegates to the optional name,
            // which may have no value.
            switch(index)
            {
                case 0: return NameDefinition.Fill(ref slot);
                case 1: return slot.Fill(DecompressUsing);
                case 2: return slot.Fill(CompressUsing);
                // Any index outside 0 to 2, including a negative one, ends up here.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<TdDecompressUsingColumnConstraint,Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        protected override SqlColumnConstraint CopyColumnConstraint(Option<SqlConstraintNameDefinition>? nameDefinition, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Only the name is passed on, so the decompress and compress children are taken from
            // this node.
            return Copy(nameDefinition, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Create a node of type <see cref="TdDecompressUsingColumnConstraint"/>
        /// from the current node and the supplied child nodes.
        /// If some argument is null, value of the current node is used.
        /// </summary>
        /// <returns>The copy of the current node but with the supplied children.</returns>
        [ExcludeFromCodeCoverage]
        public TdDecompressUsingColumnConstraint Copy(Option<SqlConstraintNameDefinition>? nameDefinition = null, TdDecompressUsing decompressUsing = null, TdCompressUsing compressUsing = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current value. Because nameDefinition is a nullable
            // Option, passing null keeps the existing name, while passing an Option without a
            // value produces a copy with no name.
            var result = TdEmit.Instance.CreateDecompressUsingColumnConstraint(
                nameDefinition: nameDefinition ?? NameDefinition,
                decompressUsing: decompressUsing ?? DecompressUsing,
                compressUsing: compressUsing ?? CompressUsing);

            // Tracking runs only after the new node has been fully created and receives the
            // optional token source unchanged.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Create a copy of the current node but applying the mutations described by the ReplacerContext
        /// </summary> 
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is rewritten through the context. Unlike Copy, this path does not call
            // TrackCopy.
            var t12Result = TdEmit.Instance.CreateDecompressUsingColumnConstraint(
                nameDefinition: ctx.Apply(NameDefinition),
                decompressUsing: ctx.Apply(DecompressUsing),
                compressUsing: ctx.Apply(CompressUsing));

            return t12Result;
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        /// <summary>
        /// The check runs inside the constructor initializer, so it happens before any field is
        /// set. MemberValidation either returns true or throws, so the conditional always passes
        /// nameDefinition on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDecompressUsingColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, TdDecompressUsing decompressUsing, TdCompressUsing compressUsing) : this(MemberValidation(decompressUsing, compressUsing) ? nameDefinition : default, decompressUsing, compressUsing, 0) { }

        /// <summary>
        /// This works the same as the constructor above but also carries location information to
        /// the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDecompressUsingColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, TdDecompressUsing decompressUsing, TdCompressUsing compressUsing, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(decompressUsing, compressUsing) ? nameDefinition : default, decompressUsing, compressUsing) { }

        /// <summary>
        /// The unused __filler parameter keeps this signature separate from the validating
        /// constructor. The serializer calls this constructor, so it skips MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDecompressUsingColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, TdDecompressUsing decompressUsing, TdCompressUsing compressUsing, int __filler)
            : base(nameDefinition, 0)
        {
            // Reads the static token, which the static constructor has already set.
            _ = InitToken;
            this.DecompressUsing = decompressUsing;
            this.CompressUsing = compressUsing;
        }

        [ExcludeFromCodeCoverage]
        protected TdDecompressUsingColumnConstraint(ref LocationInfo locationInfo, Option<SqlConstraintNameDefinition> nameDefinition, TdDecompressUsing decompressUsing, TdCompressUsing compressUsing)
            : base(ref locationInfo, nameDefinition)
        {
            _ = InitToken;
            this.DecompressUsing = decompressUsing;
            this.CompressUsing = compressUsing;
        }

        /// <summary>
        /// Builds an error node, which leaves both DecompressUsing and CompressUsing null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDecompressUsingColumnConstraint(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds a node from raw atom text, and the two children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDecompressUsingColumnConstraint(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        public const string NodeName = "DecompressUsingColumnConstraint";

        private static readonly Nil InitToken;


        /// <summary>
        /// InitToken is taken from TdLanguageServices once, before this type is first used.
        /// </summary>
        static TdDecompressUsingColumnConstraint()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// NodeFactory uses this constructor for error nodes at a location, and isError is always
        /// true here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDecompressUsingColumnConstraint(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdDecompressUsingColumnConstraint(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// The decompress child is checked first. If both children are null, the exception names
        /// "DecompressUsing", and "CompressUsing" is reported only when the decompress child is
        /// present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdDecompressUsing decompressUsing, TdCompressUsing compressUsing)
        {
            // A null paramName means both children were supplied.
            var paramName = decompressUsing == null ? "DecompressUsing" : compressUsing == null ? "CompressUsing" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, $"{nameof(TdDecompressUsingColumnConstraint)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Creates error nodes from either a location or raw text, and creates builders seeded from
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDecompressUsingColumnConstraint,Builder>
        {
            protected override TdDecompressUsingColumnConstraint CreateErrorNode(ref LocationInfo location) => new TdDecompressUsingColumnConstraint(ref location);
            protected override TdDecompressUsingColumnConstraint CreateErrorNode(Sequence<PlainAtom> text) => new TdDecompressUsingColumnConstraint(text);
            public override Builder CreateBuilder(TdDecompressUsingColumnConstraint node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<TdDecompressUsingColumnConstraint>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order of name, decompress, compress must match the read order in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(TdDecompressUsingColumnConstraint node, SerializerContext ctx)
            {
                node.NameDefinition.Serialize(ctx);
                ctx.Write(node.DecompressUsing);
                ctx.Write(node.CompressUsing);
            }

            protected override TdDecompressUsingColumnConstraint CreateObject(SerializerContext ctx)
            {
                // The casts assume the stream holds the children in the order WriteChildren wrote
                // them.
                return new TdDecompressUsingColumnConstraint(Option<SqlConstraintNameDefinition>.Read(ctx), (TdDecompressUsing)ctx.Read(), (TdCompressUsing)ctx.Read(), __filler: 0);
            }
        }
		
        /// <summary>
        /// Enables the edition of this node's instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDecompressUsingColumnConstraint>
        {
            /// <summary>
            /// With a null origin the builder starts empty. The name is copied only when the origin
            /// actually has one.
            /// </summary>
            public Builder(TdDecompressUsingColumnConstraint origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.NameDefinition.HasValue)
                    {
                        nameDefinition.Value = origin.NameDefinition.Value;
                    }
                    decompressUsing.Value = origin.DecompressUsing;
                    compressUsing.Value = origin.CompressUsing;
                }
            }

            public override int TypeId => TdConstants.DecompressUsingColumnConstraint;

            public SqlConstraintNameDefinition NameDefinition
            {
               get => nameDefinition.Value;
               // Passing this to SetValue ties the member change to this builder.
               set => nameDefinition.SetValue(value, this);
            }

            /// <summary>
            /// Returns a typed child builder for the name slot by using the given factory on that
            /// member.
            /// </summary>
            public TBuilder GetNameDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlConstraintNameDefinition
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref nameDefinition);

            public void SetNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlConstraintNameDefinition => nameDefinition.SetBuilder(builder, this);

            /// <summary>
            /// The ref lambda lets the proxy read and write this builder's field directly rather
            /// than a copy.
            /// </summary>
            public MemberProxy<SqlConstraintNameDefinition> GetNameDefinitionSlot()
                => CreateMemberProxy(this, b => ref b.nameDefinition);

            public TdDecompressUsing DecompressUsing
            {
               get => decompressUsing.Value;
               // A null value is rejected at assignment time rather than at Build, because the
               // node requires this child.
               set => decompressUsing.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(DecompressUsing)} value can't be null."), this);
            }

            /// <summary>
            /// Works like the name-builder accessor but is limited to TdDecompressUsing nodes.
            /// </summary>
            public TBuilder GetDecompressUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdDecompressUsing
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref decompressUsing);

            public void SetDecompressUsingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdDecompressUsing => decompressUsing.SetBuilder(builder, this);

            public MemberProxy<TdDecompressUsing> GetDecompressUsingSlot()
                => CreateMemberProxy(this, b => ref b.decompressUsing);


            public TdCompressUsing CompressUsing
            {
               get => compressUsing.Value;
               // As with DecompressUsing, null is refused immediately.
               set => compressUsing.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(CompressUsing)} value can't be null."), this);
            }

            public TBuilder GetCompressUsingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdCompressUsing
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref compressUsing);

            public void SetCompressUsingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdCompressUsing => compressUsing.SetBuilder(builder, this);

            public MemberProxy<TdCompressUsing> GetCompressUsingSlot()
                => CreateMemberProxy(this, b => ref b.compressUsing);

            /// <summary>
            /// These members hold either a plain value or a child builder, and BuildImpl prefers
            /// the builder's output for the name.
            /// </summary>
            Member<SqlConstraintNameDefinition> nameDefinition;
            Member<TdDecompressUsing> decompressUsing;
            Member<TdCompressUsing> compressUsing;

            /// <summary>
            /// With an origin, the node is rebuilt through Copy, so any null child passed in is
            /// replaced by the origin's value. Without an origin, a new node is emitted from the
            /// builder's members alone.
            /// </summary>
            protected override TdDecompressUsingColumnConstraint BuildImpl()
            {
                if (Origin != null)
                {
                    // The name is wrapped in an Option and passed as a value, so the name from the
                    // builder replaces the origin's name.
                    return Origin.Copy(Option.New<Miberia.AnsiSql.AST.SqlConstraintNameDefinition>(nameDefinition.Builder?.Build() ??  nameDefinition.Value), decompressUsing.GetValue(), compressUsing.GetValue(), trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // The argument order here is decompress, compress, name, which differs from
                    // the constructor order.
                    return TdEmit.Instance.DecompressUsingColumnConstraint(decompressUsing.GetValue(), compressUsing.GetValue(), nameDefinition.Builder?.Build() ??  nameDefinition.Value);
                }
                catch(System.ArgumentNullException argNull)
                {
                    // A null required child found during emission is reported as a missing-member
                    // error for this builder instead of a raw ArgumentNullException.
                    throw GetMissingMemberException(argNull);
                }
            }
        }
    }
}
