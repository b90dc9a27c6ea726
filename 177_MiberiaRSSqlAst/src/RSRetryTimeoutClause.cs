/*
 * Defines an immutable syntax-tree node for a routine characteristic made of a keyword and a
 * literal expression stored as Milliseconds, and both are required. Validating internal
 * constructors check the two children in order and delegate to protected constructors that store
 * them, while deserialization uses the unchecked filler-int constructor. Copy and Replace create
 * new nodes through RSEmit.Instance, and Copy allows only the literal to be swapped. The nested
 * Builder keeps the literal in a Member slot that can hold either a value or a nested builder.
 * BuildImpl turns that slot into a node, either by copying an origin or by emitting a fresh node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// AST node class representing a compound of type RSRetryTimeoutClause.
    /// </summary>
    /// <remarks>
    /// The node consists of the following members:
    /// • RetryTimeout of type <see cref="RSKeyword"/> that can't be null.
    /// • Milliseconds of type <see cref="Miberia.AnsiSql.AST.SqlLiteralExpr"/> that can't be null.
    /// </remarks>
    /// <seealso cref="RSRetryTimeoutClause.Builder"/>
    public class RSRetryTimeoutClause : SqlCompound, ISqlRoutineCharacteristic
    {
        #region Members
        /// <summary>
        /// RetryTimeout with type <see cref="RSKeyword"/>.
        /// </summary>
        /// <value>
        /// RetryTimeout represents the keyword RETRY_TIMEOUT in the clause..
        /// </value>
        /// <remarks>Holds a value that can't be null.</remarks>
        public readonly RSKeyword RetryTimeout;
        /// <summary>
        /// Milliseconds with type <see cref="Miberia.AnsiSql.AST.SqlLiteralExpr"/>.
        /// </summary>
        /// <value>
        /// Milliseconds stores the specified <see cref="SqlLiteralExpr"/>.
        /// </value>
        /// <remarks>Holds a value that can't be null.</remarks>
        public readonly SqlLiteralExpr Milliseconds;
        #endregion
        /// <summary>
        /// Specifies the node name as a constant string.
        /// </summary>
        public const string NodeName = @"RetryTimeoutClause";
        /// <summary>
        /// Set by the static constructor from RSLanguageServices.InitToken; constructors only read
        /// it into a discard.
        /// </summary>
        static readonly Nil InitToken;
        /// <summary>
        /// Validation runs before chaining, and it either throws or returns true, so null! is never
        /// selected.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSRetryTimeoutClause(RSKeyword retryTimeout, SqlLiteralExpr milliseconds)
            : this(MemberValidation(retryTimeout, milliseconds) ? retryTimeout : null!, milliseconds, 0) { }
        /// <summary>
        /// Checks run in order, so the first null wins. With both arguments null the
        /// ArgumentNullException names RetryTimeout, and with only the literal null it names
        /// Milliseconds; these are member names, not parameter names.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(RSKeyword retryTimeout, SqlLiteralExpr milliseconds)
        {
            string? nullInvalid = retryTimeout == null ? nameof(RetryTimeout)
                : milliseconds == null ? nameof(Milliseconds)
                : null;
            if (nullInvalid != null)
                throw new ArgumentNullException(nullInvalid, @"RSRetryTimeoutClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked overload: the int exists only to pick this constructor, and the serializer's
        /// CreateObject calls it with 0, storing whatever was read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSRetryTimeoutClause(RSKeyword retryTimeout, SqlLiteralExpr milliseconds, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.RetryTimeout = retryTimeout;
            this.Milliseconds = milliseconds;
        }

        /// <summary>
        /// Validates both children, then forwards to the overload that passes false as the base
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSRetryTimeoutClause(RSKeyword retryTimeout, SqlLiteralExpr milliseconds, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(retryTimeout, milliseconds) ? retryTimeout : null!, milliseconds) { }

        [ExcludeFromCodeCoverage]
        protected RSRetryTimeoutClause(ref LocationInfo locationInfo, RSKeyword retryTimeout, SqlLiteralExpr milliseconds)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.RetryTimeout = retryTimeout;
            this.Milliseconds = milliseconds;
        }

        /// <summary>
        /// These error and raw-text constructors leave both children null; NodeFactory uses the
        /// text and location-only forms, and the location-only form forces the error flag to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSRetryTimeoutClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal RSRetryTimeoutClause(Sequence<PlainAtom> text)
            : base(text) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal RSRetryTimeoutClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected RSRetryTimeoutClause(PlainAtom node)
            : base(node) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.RetryTimeoutClause; }
        }

        /// <summary>
        /// Slot 0 is the keyword and slot 1 the literal, the same order used by serialization;
        /// indices outside 0..SlotCount-1 throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(RetryTimeout);
                case 1: return slot.Fill(Milliseconds);
                default: throw new ArgumentException(@"Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Created on the first read of Factory, then reused.
        /// </summary>
        static NodeFactory? factory;
        /// <summary>
        /// Gets a factory object to create or parse RSRetryTimeoutClause nodes or node builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public static Factory<RSRetryTimeoutClause, RSRetryTimeoutClause.Builder> Factory
        {
            get { return factory ??= new NodeFactory(); }
        }

        /// <summary>
        /// A null milliseconds argument keeps this node's literal, so Copy() with no arguments
        /// duplicates the node. The RetryTimeout keyword is always reused, because Copy has no
        /// parameter for it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSRetryTimeoutClause Copy(SqlLiteralExpr? milliseconds = default,
                                         ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            var result = RSEmit.Instance.CreateRetryTimeoutClause(
                RetryTimeout,
                milliseconds ?? this.Milliseconds);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Both children go through ctx.Apply, so a replacement for either one appears in the new
        /// node while this node keeps its own readonly fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateRetryTimeoutClause(
                ctx.Apply(this.RetryTimeout),
                ctx.Apply(this.Milliseconds));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return RSLanguageServices.Instance; }
        }

        static RSRetryTimeoutClause()
        {
            InitToken = RSLanguageServices.InitToken;
        }

        #region Builder
        /// <summary>
        /// Represents the optionally transformable builder of type <see cref="RSRetryTimeoutClause"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<RSRetryTimeoutClause>
        {
            /// <summary>
            /// Holds either a plain value or a nested builder for the literal. BuildImpl reads it
            /// through GetValue, and the ref-returning lambda in GetMillisecondsSlot gives proxies
            /// access to this same field.
            /// </summary>
            Member<SqlLiteralExpr> milliseconds;
            /// <summary>
            /// Initializes a new instance of <see cref="RSRetryTimeoutClause.Builder"/> class initializing it from an existing node.
            /// </summary>
            public Builder(RSRetryTimeoutClause? origin = default)
                : base(origin)
            {
                // Seeds the slot from the origin, so reading Milliseconds before any change
                // returns the origin's literal.
                if (origin != null)
                {
                    milliseconds.Value = origin.Milliseconds;
                }
            }

            /// <summary>
            /// Gets a number representing the type of this node.
            /// </summary>
            public override int TypeId
            {
                get { return RSConstants.RetryTimeoutClause; }
            }

#pragma warning disable CS8765 // Nullability of type of parameter doesn't match overridden member (possibly because of nullability attributes).

            /// <summary>Gets or sets the value of this node's Milliseconds while it's being built.</summary>
            public SqlLiteralExpr Milliseconds
            {
                get { return milliseconds.Value; }
                // Null is rejected here even for a builder that has an origin.
                set { milliseconds.SetValue(value ?? throw new ArgumentNullException(nameof(value), @"Milliseconds value can't be null."), this); }
            }

            /// <summary>Provides a compatible builder for builders' composition.</summary>
            public TBuilder GetMillisecondsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                // GetBuilder is reached through the BaseBuilder.IBaseBuilder interface, hence the
                // cast. The slot is passed by ref, so the call works on this builder's own field
                // and not on a copy.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref milliseconds);
            }

            /// <summary>Defines the <paramref name="builder"/> to be used as Milliseconds while this builder is being built.</summary>
            public void SetMillisecondsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
            {
                milliseconds.SetBuilder((IAstBuilder<SqlLiteralExpr>)builder, this);
            }

            /// <summary>Gets a proxy to this builder's Milliseconds member.</summary>
            public MemberProxy<SqlLiteralExpr> GetMillisecondsSlot()
            {
                return CreateMemberProxy<Builder, SqlLiteralExpr>(this, builder => ref builder.milliseconds);
            }
#pragma warning restore CS8765 // Nullability of type of parameter doesn't match overridden member (possibly because of nullability attributes).

            /// <summary>
            /// With an origin, the slot's current value goes to Copy, which falls back to the
            /// origin's literal when that value is null. Without an origin, RSEmit builds from the
            /// slot and Comments, and any ArgumentNullException is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override RSRetryTimeoutClause BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(milliseconds.GetValue(), base.CopyTrackerToken);
                try
                {
                    return RSEmit.Instance.RetryTimeoutClause(milliseconds.GetValue(), Comments);
                }
                catch (ArgumentNullException anex)
                {
                    throw this.GetMissingMemberException(anex);
                }
            }
        }
        #endregion Builder

        /// <summary>
        /// Builders made here take the given node as their origin, so their BuildImpl takes the
        /// copying path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private new class NodeFactory : Factory<RSRetryTimeoutClause, RSRetryTimeoutClause.Builder>
        {
            protected override RSRetryTimeoutClause CreateErrorNode(ref LocationInfo location)
            {
                return new RSRetryTimeoutClause(ref location);
            }

            protected override RSRetryTimeoutClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSRetryTimeoutClause(text);
            }

            public override RSRetryTimeoutClause.Builder CreateBuilder(RSRetryTimeoutClause node)
            {
                return new RSRetryTimeoutClause.Builder(node);
            }
        }

        #region Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. CreateObject reads the keyword and then
        /// the literal, in the order WriteChildren writes them, and casts each value; reordering
        /// only one side would hand the wrong value to each cast.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSRetryTimeoutClause>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(RSRetryTimeoutClause node, SerializerContext ctx)
            {
                ctx.Write(node.RetryTimeout);
                ctx.Write(node.Milliseconds);
            }

            protected override RSRetryTimeoutClause CreateObject(SerializerContext ctx)
            {
                return new RSRetryTimeoutClause(
                    (RSKeyword)ctx.Read(),
                    (SqlLiteralExpr)ctx.Read(), 0);
            }
        }
        const long uniqueKey = 639276723832798371L;

        #endregion
    }
}
