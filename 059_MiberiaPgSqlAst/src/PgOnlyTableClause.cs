/*
 * Represents the PostgreSQL table reference `ONLY name [*]` as an AST node with three slots: an
 * optional ONLY keyword, a required relation name and an optional `*` operator. The internal
 * constructors check that the name is not null and then chain to protected constructors that store
 * the members. Other constructors build error nodes that have no members. Copy, Replace and the
 * Builder create new nodes through PgEmit.Instance. The nested Serializer writes the members in
 * slot order and reads them back in that same order.
 */
#pragma warning disable 1591

namespace Miberia.Pg.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using AST = Zenletia.Common.AST;

    /// <summary>
    ///  PostgreSQL-only table reference: <c>ONLY table_name [*]</c> (excludes inheritance children).
    /// </summary>
    public class PgOnlyTableClause : SqlCompound
    {
        /// <summary>Optional <c>ONLY</c> keyword; maps to the <c>ONLY</c> lexer token.</summary>
        public readonly Option<SqlKeyword> Only;
        /// <summary>Qualified or simple relation name after optional <c>ONLY</c> / before optional <c>*</c>.</summary>
        public readonly SqlName ReferenceName;
        /// <summary>Optional inheritance <c>*</c> suffix.</summary>
        public readonly Option<SqlOperator> Multiply;

        /// <summary>Node type name for the element.</summary>
        public const string NodeName = "OnlyTableClause";
        /// <summary>
        /// Every constructor reads this field, so the static initializer runs, and with it the
        /// PgLanguageServices.InitToken access, before any node of this type exists.
        /// </summary>
        private static readonly Nil InitToken = PgLanguageServices.InitToken; // Initialize the language services.

        /// <summary>
        /// Filled on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// Returned as the Serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723732099046L;

        /// <summary>
        /// Only ReferenceName is checked; Only and Multiply are Option values that may be empty.
        /// The method returns true so it can sit inside a conditional in a constructor initializer;
        /// on failure it throws ArgumentNullException and never returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName referenceName)
        {
            string errorMember =
                referenceName == null ? "ReferenceName"
                : null;
            if (errorMember != null)
                throw new ArgumentNullException(errorMember, "PgOnlyTableClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// The conditional always yields `only`, because MemberValidation either returns true or
        /// throws; it is there only to run the check before chaining. The trailing 0 selects the
        /// unchecked __filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgOnlyTableClause(Option<SqlKeyword> only, SqlName referenceName, Option<SqlOperator> multiply) : this(MemberValidation(referenceName) ? only : default, referenceName, multiply, 0) { }

        /// <summary>
        /// Same check as above, chaining to the location-aware constructor, which marks the node as
        /// not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgOnlyTableClause(Option<SqlKeyword> only, SqlName referenceName, Option<SqlOperator> multiply, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(referenceName) ? only : default, referenceName, multiply) { }

        /// <summary>
        /// __filler only tells this signature apart from the others and does no null check; the
        /// Serializer calls it directly with already-read members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgOnlyTableClause(Option<SqlKeyword> only, SqlName referenceName, Option<SqlOperator> multiply, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Only = only;
            this.ReferenceName = referenceName;
            this.Multiply = multiply;
        }

        [ExcludeFromCodeCoverage]
        protected PgOnlyTableClause(ref LocationInfo locationInfo, Option<SqlKeyword> only, SqlName referenceName, Option<SqlOperator> multiply)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Only = only;
            this.ReferenceName = referenceName;
            this.Multiply = multiply;
        }

        /// <summary>
        /// Members stay at their default values; only the location and the error flag reach the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgOnlyTableClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text atoms; Only, ReferenceName and Multiply are left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgOnlyTableClause(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes isError true; NodeFactory uses this to create error nodes at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgOnlyTableClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgOnlyTableClause(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.OnlyTableClause; } }

        /// <summary>
        /// Slot indexes follow source order: 0 is ONLY, 1 is the name and 2 is `*`. Option members
        /// fill the slot themselves, so an empty one can report nothing. Any index outside 0..2
        /// throws, in line with SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.Only.Fill(ref slot);

                case 1:
                    return slot.Fill(this.ReferenceName);

                case 2:
                    return this.Multiply.Fill(ref slot);

            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PgOnlyTableClause, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// For each flag, null keeps this node's current token, true puts in the standard ONLY
        /// keyword or `*` operator, and false empties the option. For example, Copy(only: false) on
        /// `ONLY t *` gives `t *`. A null referenceName keeps the existing name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgOnlyTableClause Copy(
            bool? only = null,
            SqlName referenceName = null,
            bool? multiply = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgOnlyTableClause copy = PgEmit.Instance.CreateOnlyTableClause(
                only == null ? this.Only : (only.Value ? (SqlKeyword)AnsiSql.AST.Keyword.Only : (Option<SqlKeyword>)Option.Empty),
                referenceName ?? this.ReferenceName,
                multiply == null ? this.Multiply : (multiply.Value ? (SqlOperator)AnsiSql.AST.Operator.Multiply : (Option<SqlOperator>)Option.Empty));
            // Records the new node as a copy of this one, using the given token source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each member in slot order and builds a fresh node from the
            // results.
            return PgEmit.Instance.CreateOnlyTableClause(
                ctx.Apply(this.Only),
                ctx.Apply(this.ReferenceName),
                ctx.Apply(this.Multiply));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return PgLanguageServices.Instance; }
        }

        #region Version and revision control
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgOnlyTableClause>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order (Only, ReferenceName, Multiply) must match the read order in
            /// CreateObject, or members would be read into the wrong fields.
            /// </summary>
            protected override void WriteChildren(PgOnlyTableClause node, SerializerContext ctx)
            {
                node.Only.Serialize(ctx);
                ctx.Write(node.ReferenceName);
                node.Multiply.Serialize(ctx);
            }

            protected override PgOnlyTableClause CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked __filler constructor, so a deserialized null name is not
                // rejected here.
                return new PgOnlyTableClause(
                    Option<SqlKeyword>.Read(ctx), (SqlName)ctx.Read(),
                    Option<SqlOperator>.Read(ctx), 0);
            }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgOnlyTableClause, Builder>
        {
            protected override PgOnlyTableClause CreateErrorNode(ref LocationInfo location)
            {
                return new PgOnlyTableClause(ref location);
            }

            protected override PgOnlyTableClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgOnlyTableClause(text);
            }

            public override Builder CreateBuilder(PgOnlyTableClause node)
            {
                    return new Builder(node);
            }
        }

        /// <summary>
        /// Fluent builder for <see cref="PgOnlyTableClause"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgOnlyTableClause>
        {
            /// <summary>
            /// null means "not set", which BuildImpl passes to Copy as "keep the origin's token";
            /// true or false forces the token on or off.
            /// </summary>
            private bool? only;
            private BaseBuilder.Member<SqlName> referenceName;
            private bool? multiply;

            public Builder(PgOnlyTableClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The flag is copied only when the origin has the keyword. Otherwise it stays
                    // null, which Copy also reads as keeping the origin's empty option.
                    if (origin.Only.HasValue)
                        this.only = origin.Only.HasValue;
                    this.referenceName.Value = origin.ReferenceName;
                    if (origin.Multiply.HasValue)
                        this.multiply = origin.Multiply.HasValue;
                }
            }

            public override int TypeId { get { return PgConstants.OnlyTableClause; } }


            public bool? Only
            {
                get { return this.only; }
                set
                {
                    this.only = value;
                    this.SetModified();
                }
            }

            public SqlName ReferenceName
            {
                get { return this.referenceName.Value; }
                set
                {
                    // A null name is rejected right away, so the builder can never clear a name it
                    // already holds.
                    this.referenceName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ReferenceName value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a nested builder for the name, created with the given factory and stored in
            /// the referenceName member.
            /// </summary>
            public TBuilder GetReferenceNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.referenceName);
            }
            public void SetReferenceNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.referenceName.SetBuilder(builder, this);
            }
            /// <summary>
            /// Exposes the referenceName member through a proxy that works on the field by
            /// reference.
            /// </summary>
            public MemberProxy<SqlName> GetReferenceNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, x => ref x.referenceName);
            }

            public bool? Multiply
            {
                get { return this.multiply; }
                set
                {
                    this.multiply = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, Copy replaces only the members that were set. Without one,
            /// PgEmit.OnlyTableClause takes the name first, then the two flags and the builder's
            /// comments. An ArgumentNullException, such as when ReferenceName was never set, is
            /// turned into a missing-member exception.
            /// </summary>
            protected override PgOnlyTableClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    // We copy the required members into the new node.
                    return this.Origin.Copy(
                        this.only,
                        this.referenceName.GetValue(),
                        this.multiply,
                        this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PgEmit.Instance.OnlyTableClause(
                        this.referenceName.GetValue(),
                            this.only,
                            this.multiply,
                            this.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}

#pragma warning restore 1591
