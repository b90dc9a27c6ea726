/*
 * Represents the truncate part of a listagg overflow clause: a required TRUNCATE keyword, an
 * optional literal stored as ListaggFunctionFilter, and an optional with-or-without-count subnode.
 * Only the keyword is checked for null; either option may be empty. Copy takes nullable options,
 * so a null argument keeps the current member and a supplied option replaces it, even an empty
 * one. The Builder keeps the literal as a plain field and the count as a member that may carry its
 * own nested builder. BuildImpl resolves that nested builder before copying the origin or creating
 * a node through SqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Miberia.AnsiSql.Tools;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlListaggOverflowTruncate : SqlCompound
    {
        /// <summary>
        /// Name of this AST node.
        /// </summary>
        public const string NodeName = "ListaggOverflowTruncate";

        #region GENERATED codespec.yaml

        // GENERATED: BEGIN GENERATED FIELDS
        public readonly SqlKeyword Truncate;
        /// <summary>
        /// May be empty; GetSlot and the Serializer still give it a position of its own.
        /// </summary>
        public readonly Option<SqlLiteral> ListaggFunctionFilter;
        public readonly Option<SqlWithOrWithoutCount> WithOrWithoutCount;
        // GENERATED: END GENERATED FIELDS

        /// <summary>
        /// Initializes a new instance of <see cref="SqlListaggOverflowTruncate"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlListaggOverflowTruncate(SqlKeyword truncate, Option<SqlLiteral> listaggFunctionFilter, Option<SqlWithOrWithoutCount> withOrWithoutCount)
            : this(MemberValidation(truncate) ? truncate : default, listaggFunctionFilter, withOrWithoutCount, default)
        {
        }

        /// <summary>
        /// Only Truncate is required, so a null keyword is the only way this throws; it returns
        /// true so it can run inside the constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword truncate)
        {
            string nullMember =
                truncate == null ? nameof(Truncate) :
                default;
            if (nullMember != default) { throw new ArgumentNullException(nullMember, string.Concat(nameof(SqlListaggOverflowTruncate), " must not contain null members.")); }
            return true;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SqlListaggOverflowTruncate"/> class with no validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlListaggOverflowTruncate(SqlKeyword truncate, Option<SqlLiteral> listaggFunctionFilter, Option<SqlWithOrWithoutCount> withOrWithoutCount, int __filler)
            : base(default(int)) // do not chain constructors so instance gets allocated only once
        {
            // No checks run here; the Serializer calls it with 0 as the unused extra argument, and
            // it may store empty options.
            this.Truncate = truncate;
            this.ListaggFunctionFilter = listaggFunctionFilter;
            this.WithOrWithoutCount = withOrWithoutCount;
        }

        /// <summary>
        /// Validates the keyword, then chains to the located constructor, which marks the node as
        /// not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlListaggOverflowTruncate(SqlKeyword truncate, Option<SqlLiteral> listaggFunctionFilter, Option<SqlWithOrWithoutCount> withOrWithoutCount, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(truncate) ? truncate : default, listaggFunctionFilter, withOrWithoutCount)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlListaggOverflowTruncate(ref LocationInfo locationInfo, SqlKeyword truncate, Option<SqlLiteral> listaggFunctionFilter, Option<SqlWithOrWithoutCount> withOrWithoutCount)
            : base(ref locationInfo, isError: false)
        {
            this.Truncate = truncate;
            this.ListaggFunctionFilter = listaggFunctionFilter;
            this.WithOrWithoutCount = withOrWithoutCount;
        }

        [ExcludeFromCodeCoverage]
        protected SqlListaggOverflowTruncate(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlListaggOverflowTruncate(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node with no members set, created by NodeFactory from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlListaggOverflowTruncate(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlListaggOverflowTruncate(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.ListaggOverflowTruncate;

        /// <summary>
        /// Slot 0 is Truncate, 1 is the filter literal and 2 is the count; the two options fill the
        /// slot themselves because they may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Truncate);
                case 1: return ListaggFunctionFilter.Fill(ref slot);
                case 2: return WithOrWithoutCount.Fill(ref slot);
                // SlotCount is 3, so any index outside 0 to 2 throws here.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Gets the factory instance that acts as a helper to create nodes of type <see cref="SqlListaggOverflowTruncate" />.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlListaggOverflowTruncate, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Create a copy of this instance with possibly some members replaced.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlListaggOverflowTruncate Copy(Option<SqlLiteral>? listaggFunctionFilter = default, Option<SqlWithOrWithoutCount>? withOrWithoutCount = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The null-coalescing keeps the current option when no argument is given. For example,
            // Copy(withOrWithoutCount: x) keeps this filter and Truncate and replaces only the
            // count with x. Truncate is never replaced.
            var result = SqlEmit.Instance.CreateListaggOverflowTruncate(Truncate, listaggFunctionFilter ?? ListaggFunctionFilter, withOrWithoutCount ?? WithOrWithoutCount);
            // Records the new node as a copy of this one through the given token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected sealed override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to all three members in slot order and rebuilds the node
            // through SqlEmit.
            return SqlEmit.Instance.CreateListaggOverflowTruncate(ctx.Apply(Truncate), ctx.Apply(ListaggFunctionFilter), ctx.Apply(WithOrWithoutCount));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlListaggOverflowTruncate, Builder>
        {
            protected sealed override SqlListaggOverflowTruncate CreateErrorNode(ref LocationInfo location)
            {
                return new SqlListaggOverflowTruncate(ref location);
            }

            protected sealed override SqlListaggOverflowTruncate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlListaggOverflowTruncate(text);
            }

            public sealed override Builder CreateBuilder(SqlListaggOverflowTruncate node)
            {
                return new Builder(node);
            }
        }

        #region Builder

        /// <summary>
        /// Internal serializer of object <see cref="SqlListaggOverflowTruncate"/>.
        /// This type is provided to support the SnowConvert.AST infrastructure and should not be used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlListaggOverflowTruncate>
        {
            public sealed override long Key => uniqueKey;

            protected sealed override void WriteChildren(SqlListaggOverflowTruncate node, SerializerContext ctx)
            {
                ctx.Write(node.Truncate);
                // Options are written after the keyword, and CreateObject must read them back in
                // this order.
                node.ListaggFunctionFilter.Serialize(ctx);
                node.WithOrWithoutCount.Serialize(ctx);
            }

            protected sealed override SqlListaggOverflowTruncate CreateObject(SerializerContext ctx)
            {
                // Reads the keyword, filter and count in write order and uses the unvalidated
                // constructor.
                return new SqlListaggOverflowTruncate((SqlKeyword)ctx.Read(), Option<SqlLiteral>.Read(ctx), Option<SqlWithOrWithoutCount>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Provides methods to construct instances of type <see cref="SqlListaggOverflowTruncate"/> with possibly some initialized members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlListaggOverflowTruncate>
        {
            /// <summary>
            /// Kept as a plain literal rather than an option; null means no filter was given or
            /// copied.
            /// </summary>
            private SqlLiteral listaggFunctionFilter;
        
            /// <summary>
            /// Can hold either a finished value or a nested builder, and BuildImpl prefers the
            /// builder.
            /// </summary>
            private Member<SqlWithOrWithoutCount> withOrWithoutCount;
        
            /// <summary>
            /// Initializes a new instance of <see cref="SqlListaggOverflowTruncate.Builder"/> class to build a new instance of the node <see cref="SqlListaggOverflowTruncate"/>.
            /// </summary>
            public Builder(SqlListaggOverflowTruncate origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Only present options are copied; an empty one leaves the builder field at
                    // its default.
                    if (origin.ListaggFunctionFilter.HasValue) { this.listaggFunctionFilter = origin.ListaggFunctionFilter.Value; }
                    if (origin.WithOrWithoutCount.HasValue) { this.withOrWithoutCount.Value = origin.WithOrWithoutCount.Value; }
                }
            }
        
            public sealed override int TypeId => SqlConstants.ListaggOverflowTruncate;

            public SqlLiteral ListaggFunctionFilter
            {
                get => listaggFunctionFilter;
                set
                {
                    listaggFunctionFilter = value;
                    // Marks the builder as changed after the assignment; the setter takes any
                    // value, including null.
                    SetModified();
                }
            }
            
            public SqlWithOrWithoutCount WithOrWithoutCount
            {
                get => withOrWithoutCount.Value;
                set => withOrWithoutCount.SetValue(value, this);
            }
            
            /// <summary>
            /// Returns a typed nested builder for the count member through the base builder, using
            /// the given factory.
            /// </summary>
            public TBuilder GetWithOrWithoutCountBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWithOrWithoutCount where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlWithOrWithoutCount, TNode, TBuilder>(factory, ref withOrWithoutCount);
            public void SetWithOrWithoutCountBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWithOrWithoutCount => withOrWithoutCount.SetBuilder(builder, this);
            /// <summary>
            /// Exposes the count member by reference, so callers can read or replace it in place.
            /// </summary>
            public MemberProxy<SqlWithOrWithoutCount> GetWithOrWithoutCountSlot() { return CreateMemberProxy(this, static builder => ref builder.withOrWithoutCount); }
        
            protected sealed override SqlListaggOverflowTruncate BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the node is rebuilt by Copy; the count comes from its nested
                    // builder's output when one exists, otherwise from the stored value.
                    return Origin.Copy(listaggFunctionFilter, Option.New(withOrWithoutCount.Builder?.Build() ?? withOrWithoutCount.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the filter and resolved count go to SqlEmit with the
                    // comments; a null-member error becomes the builder's missing-member exception
                    // below.
                    return SqlEmit.Instance.ListaggOverflowTruncate(listaggFunctionFilter, withOrWithoutCount.Builder?.Build() ?? withOrWithoutCount.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion Builder

        #endregion GENERATED codespec.yaml

        /// <summary>
        /// Internal factory instance.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Unique key assigned to all instances of this node type during analysis.
        /// </summary>
        const long uniqueKey = 639276723485996426;
    }
}
