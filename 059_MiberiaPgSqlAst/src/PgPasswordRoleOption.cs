/*
 * Models a PostgreSQL password role option as an immutable AST node with an optional Encrypted
 * keyword, a required Password keyword, and either a keyword or a literal expression. The
 * validating constructors reject a missing Password or NullOrLiteral. The filler and error-node
 * constructors skip that check. GetSlot, SlotCount and the Serializer all handle the three members
 * in the same order, and Copy and Replace rebuild the node through PgEmit. The nested Builder
 * collects pending changes and on Build either copies its origin or asks PgEmit for a new node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using System;
using Miberia.AnsiSql.AST;
namespace Miberia.Pg.Sql.Ast
{
    public class PgPasswordRoleOption : PgCompound, IPgRoleOption
    {
        /// <summary>
        /// Empty when the keyword is absent; MemberValidation does not check it, so an empty option
        /// is a valid state.
        /// </summary>
        public readonly Option<PgKeyword> Encrypted;
        public readonly PgKeyword Password;
        /// <summary>
        /// Holds either a keyword or a literal expression; the validating constructors require the
        /// Choice's Value to be non-null.
        /// </summary>
        public readonly Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteralExpr> NullOrLiteral;
        /// <summary>
        /// Throws ArgumentNullException naming the first null member, checking Password before
        /// NullOrLiteral. Otherwise it returns true, so it can run inside a constructor
        /// initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgKeyword password, Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteralExpr> nullOrLiteral)
        {
            string nullMember = password == null ? "Password" : nullOrLiteral.Value == null ? "NullOrLiteral" : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "PgPasswordRoleOption must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The ternary forces MemberValidation to run before chaining; because it either throws or
        /// returns true, encrypted is always passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgPasswordRoleOption(Option<PgKeyword> encrypted, PgKeyword password, Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteralExpr> nullOrLiteral) : this(MemberValidation(password, nullOrLiteral) ? encrypted : default, password, nullOrLiteral, 0) { }

        [ExcludeFromCodeCoverage]
        internal PgPasswordRoleOption(Option<PgKeyword> encrypted, PgKeyword password, Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteralExpr> nullOrLiteral, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(password, nullOrLiteral) ? encrypted : default, password, nullOrLiteral) { }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one; it skips
        /// MemberValidation and is the path the Serializer uses when reading nodes back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgPasswordRoleOption(Option<PgKeyword> encrypted, PgKeyword password, Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteralExpr> nullOrLiteral, int __filler) : base(0)
        {
            this.Encrypted = encrypted;
            this.Password = password;
            this.NullOrLiteral = nullOrLiteral;
        }
        /// <summary>
        /// Passes isError false to the base, marking a well-formed node that records its source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgPasswordRoleOption(ref LocationInfo locationInfo, Option<PgKeyword> encrypted, PgKeyword password, Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteralExpr> nullOrLiteral) : base(ref locationInfo, false)
        {
            this.Encrypted = encrypted;
            this.Password = password;
            this.NullOrLiteral = nullOrLiteral;
        }
        [ExcludeFromCodeCoverage]
        protected PgPasswordRoleOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// These error-node constructors leave all three members unset; NodeFactory uses them for a
        /// location or a run of raw text that could not form this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgPasswordRoleOption(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PgPasswordRoleOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PgPasswordRoleOption(PlainAtom node) : base(node)
        {
        }
        public const string NodeName = "PasswordRoleOption";
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.PasswordRoleOption;
            }
        }
        /// <summary>
        /// Maps positions to members: 0 is Encrypted, 1 is Password and 2 is NullOrLiteral, with
        /// the optional and choice members filling the slot themselves. Any other index throws, so
        /// this order must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.Encrypted.Fill(ref slot);
                case 1:
                    return slot.Fill(this.Password);
                case 2:
                    return this.NullOrLiteral.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PgPasswordRoleOption, PgPasswordRoleOption.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgPasswordRoleOption, PgPasswordRoleOption.Builder>
        {
            protected override PgPasswordRoleOption CreateErrorNode(ref LocationInfo location)
            {
                return new PgPasswordRoleOption(ref location);
            }
            protected override PgPasswordRoleOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgPasswordRoleOption(text);
            }
            public override PgPasswordRoleOption.Builder CreateBuilder(PgPasswordRoleOption node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it; Key returns uniqueKey to identify this node type in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgPasswordRoleOption>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Writes Encrypted, Password and NullOrLiteral in that order; CreateObject reads them
            /// back in the same order, so the two must change together.
            /// </summary>
            protected override void WriteChildren(PgPasswordRoleOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Encrypted.Serialize(ctx);
                ctx.Write(node.Password);
                node.NullOrLiteral.Serialize(ctx);
            }
            protected override PgPasswordRoleOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new PgPasswordRoleOption(Option<PgKeyword>.Read(ctx), (PgKeyword)ctx.Read(), Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteralExpr>.Read(ctx), 0);
            }
        }
        const long uniqueKey = 639276723732194577L;
        /// <summary>
        /// A null encrypted keeps the current Encrypted, true sets it to the Encrypted keyword and
        /// false empties it. A nullOrLiteral whose Kind is default keeps the current value.
        /// Password is always carried over, and the copy is recorded through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgPasswordRoleOption Copy(bool? encrypted = default, Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteralExpr> nullOrLiteral = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreatePasswordRoleOption(encrypted.HasValue ? encrypted.Value ? (Option<PgKeyword>)(PgKeyword)Keyword.Encrypted : Option.Empty : this.Encrypted, this.Password, nullOrLiteral.Kind != default ? nullOrLiteral : this.NullOrLiteral);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Applies the context to every member and emits a fresh node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreatePasswordRoleOption(ctx.Apply(this.Encrypted), ctx.Apply(this.Password), ctx.Apply(this.NullOrLiteral));
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgPasswordRoleOption>
        {
            /// <summary>
            /// Seeds only the members this builder can change: encrypted becomes true if the origin
            /// has the keyword and otherwise stays null, which Copy reads as keep the origin's
            /// value.
            /// </summary>
            public Builder(PgPasswordRoleOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if(origin.Encrypted.HasValue)
                    {
                        this.encrypted = origin.Encrypted.HasValue;
                    }
                    this.nullOrLiteral = origin.NullOrLiteral;
                }
            }
            public override int TypeId
            {
                get
                {
                    return PgConstants.PasswordRoleOption;
                }
            }
            // Member Encrypted
            private bool? encrypted;
            public bool? Encrypted
            {
                get
                {
                    return this.encrypted;
                }
                set
                {
                    this.encrypted = value;
                    this.SetModified();
                }
            }
            // Member NullOrLiteral
            private Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteralExpr> nullOrLiteral;
            /// <summary>
            /// Lazily created from nullOrLiteral; once it exists, BuildImpl builds it and stores
            /// the result back into nullOrLiteral before using it.
            /// </summary>
            private ChoiceBuilder<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteralExpr> nullOrLiteralBuilder;
            public ChoiceBuilder<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteralExpr> NullOrLiteralBuilder
            {
                get
                {
                    return this.nullOrLiteralBuilder ?? (this.nullOrLiteralBuilder = base.CreateChoiceBuilder(this.nullOrLiteral));
                }
            }
            public Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlLiteralExpr> NullOrLiteral
            {
                get
                {
                    return this.nullOrLiteral;
                }
                // A null choice value is rejected only when there is no origin, since a node built
                // from scratch needs it. Setting a value drops any nested builder so that builder
                // cannot overwrite the assigned value at build time.
                set
                {
                    if ((object)this.Origin == null && (object)value.Value == null)
                    {
                        throw new ArgumentNullException("value", "NullOrLiteral value can't be null.");
                    }
                    this.nullOrLiteral = value;
                    this.SetModified();
                    this.nullOrLiteralBuilder = null;
                }
            }
            /// <summary>
            /// With an origin, builds through Copy, so untouched members and Password keep the
            /// origin's values. Without one, asks PgEmit for a new node carrying the builder's
            /// comments and turns an ArgumentNullException into the builder's missing-member
            /// exception.
            /// </summary>
            protected override PgPasswordRoleOption BuildImpl()
            {
                if ((object)this.Origin != null)
                {
                    return this.Origin.Copy(this.encrypted, this.nullOrLiteralBuilder != null ? this.nullOrLiteral = this.nullOrLiteralBuilder.Build() : this.nullOrLiteral, base.CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.PasswordRoleOption((this.nullOrLiteralBuilder != null ? this.nullOrLiteral = this.nullOrLiteralBuilder.Build() : nullOrLiteral), this.encrypted, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
