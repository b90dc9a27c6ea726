// Added: the first commit uses this node class (TSqlAlterAssembly, TSqlEmit, the delegate provider, the
// matchers, the parser and the language setup take it; TSqlConstants holds its kind) but does not hold it;
// written from its callers, in the form of the other node classes (TSqlAlterAssemblyDropFile).
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// The FROM clause of ALTER ASSEMBLY: FROM client_assembly_specifier | assembly_bits.
    /// </summary>
    public class TSqlAlterAssemblyFrom : TSqlCompound
    {
        /// <summary>
        /// The FROM keyword token. The builder never sets it: a copy reuses this node's token, and
        /// a fresh build passes only the source and comments to TSqlEmit.
        /// </summary>
        public readonly SqlKeyword From;
        public readonly SqlExpr Source;
        public const string NodeName = "AlterAssemblyFrom";
        /// <summary>
        /// The static constructor copies this from TSqlLanguageServices.InitToken, and every
        /// instance constructor reads it, so the language services type is initialized before any
        /// node of this kind exists.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// NodeFactory instance; the Factory property creates it on first access.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// The nested Serializer reports this key so stored data maps back to this type. It must
        /// stay unique among exported serializers and must not change, or saved nodes stop loading
        /// as this type.
        /// </summary>
        private const long uniqueKey = 639311132972085117L;

        /// <summary>
        /// A constructor initializer can hold only expressions, so the null check runs inside the
        /// argument. MemberValidation either throws or returns true, so from always passes through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterAssemblyFrom(SqlKeyword from, SqlExpr source)
            : this(MemberValidation(from, source) ? from : null, source, 0)
        {
        }

        /// <summary>
        /// From is checked before Source, and only the first null member is named. For example, if
        /// both are null, the ArgumentNullException's parameter name is "From".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword from, SqlExpr source)
        {
            string nullMemberName =
                from == null ? "From" :
                source == null ? "Source" :
                null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "TSqlAlterAssemblyFrom must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This constructor skips validation. The int parameter only separates it from the internal
        /// two-argument overload, and the serializer uses it to rebuild stored nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterAssemblyFrom(SqlKeyword from, SqlExpr source, int __filler)
            : base(0)
        {
            _ = InitToken;
            From = from;
            Source = source;
        }

        /// <summary>
        /// This runs the same null check as the two-argument constructor, but the node also keeps
        /// the given source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAlterAssemblyFrom(SqlKeyword from, SqlExpr source, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(from, source) ? from : null, source)
        {
        }

        /// <summary>
        /// Passing false to the base marks this located node as not being an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterAssemblyFrom(ref LocationInfo locationInfo, SqlKeyword from, SqlExpr source)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            From = from;
            Source = source;
        }

        /// <summary>
        /// Error and location-only constructors leave From and Source null; NodeFactory uses the
        /// text and location forms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAlterAssemblyFrom(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterAssemblyFrom(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal TSqlAlterAssemblyFrom(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected TSqlAlterAssemblyFrom(PlainAtom node) : base(node) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.AlterAssemblyFrom;

        /// <summary>
        /// From is slot 0 and Source is slot 1, which must agree with SlotCount. Any other index
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(From);
                case 1:
                    return slot.Fill(Source);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlAlterAssemblyFrom, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>FROM is always carried over; a null source keeps the current one.</summary>
        [ExcludeFromCodeCoverage]
        public TSqlAlterAssemblyFrom Copy(SqlExpr source = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // This always produces a new node through TSqlEmit, even when source is null and
            // nothing changes.
            var result = TSqlEmit.Instance.CreateAlterAssemblyFrom(From, source ?? Source);
            // Links the new node to this one through the tracker token source, if one is given.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context and a new node is built from the
            // results, so a replacement inside either child reaches this clause.
            return TSqlEmit.Instance.CreateAlterAssemblyFrom(ctx.Apply(From), ctx.Apply(Source));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        /// <summary>
        /// Because the static constructor is explicit, it runs before any instance is created or
        /// any static member is used.
        /// </summary>
        static TSqlAlterAssemblyFrom()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlAlterAssemblyFrom, Builder>
        {
            protected override TSqlAlterAssemblyFrom CreateErrorNode(ref LocationInfo location) => new TSqlAlterAssemblyFrom(ref location);

            protected override TSqlAlterAssemblyFrom CreateErrorNode(Sequence<PlainAtom> text) => new TSqlAlterAssemblyFrom(text);

            public override Builder CreateBuilder(TSqlAlterAssemblyFrom node) => new Builder(node);
        }

        /// <summary>
        /// The Export attribute lets MEF register this serializer as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlAlterAssemblyFrom>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Children are written From first, then Source, and CreateObject reads them in that
            /// same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TSqlAlterAssemblyFrom node, SerializerContext ctx)
            {
                ctx.Write(node.From);
                ctx.Write(node.Source);
            }

            protected override TSqlAlterAssemblyFrom CreateObject(SerializerContext ctx)
            {
                // This uses the non-validating constructor, so stored nodes are rebuilt without
                // the null check.
                return new TSqlAlterAssemblyFrom((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlAlterAssemblyFrom>
        {
            /// <summary>
            /// Only Source is copied from the origin. From stays with the origin, and BuildImpl's
            /// copy reuses it.
            /// </summary>
            public Builder(TSqlAlterAssemblyFrom origin = null) : base(origin)
            {
                if (origin != null)
                {
                    source.Value = origin.Source;
                }
            }

            public override int TypeId => TSqlConstants.AlterAssemblyFrom;

            private Member<SqlExpr> source;
            public SqlExpr Source
            {
                get => source.Value;
                // Null is rejected here, so Source can be empty only if no value was ever set.
                set => source.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Source value can't be null."), this);
            }

            /// <summary>
            /// Gets a builder for the source slot from the given factory, so the source can be
            /// edited in place instead of replaced.
            /// </summary>
            public TBuilder GetSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref source);
            }

            public void SetSourceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                source.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns the field by reference, so the proxy works on this
            /// builder's own source member.
            /// </summary>
            public MemberProxy<SqlExpr> GetSourceSlot()
            {
                return CreateMemberProxy(this, static (Builder builder) => ref builder.source);
            }

            /// <summary>
            /// With an origin, the result is a copy that keeps the origin's FROM token and takes
            /// the current source. Without one, TSqlEmit builds the node from the source and the
            /// builder's comments.
            /// </summary>
            protected override TSqlAlterAssemblyFrom BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(source.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.AlterAssemblyFrom(source.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // If building throws ArgumentNullException, for example because no source was
                    // set, the exception returned by GetMissingMemberException is thrown instead.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
