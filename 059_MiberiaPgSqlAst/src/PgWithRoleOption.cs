/*
 * Models a PostgreSQL role option list with an optional WITH keyword: With is an Option that may
 * be empty, and RoleOption is a sequence of IPgRoleOption items that must not be null. Validating
 * constructors check only RoleOption. Copy, Replace and the Builder each build a new node through
 * PgEmit.Instance. Copy and the Builder handle the keyword as a nullable bool rather than a
 * keyword node. The Builder keeps the list either as a finished Sequence or as a SequenceBuilder
 * created on demand. The Serializer lets each member serialize itself, and reads them back in the
 * same order.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    // Represents a PostgreSQL role option list with an optional WITH keyword.
    public partial class PgWithRoleOption : PgCompound
    {

        /// <summary>
        /// Optional keyword, slot 0. Copy and the Builder express it as a bool, where true means
        /// present.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> With;

        /// <summary>
        /// Required sequence, slot 1. Only null is rejected, so an empty sequence passes
        /// validation.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<IPgRoleOption> RoleOption;
        public const string NodeName = "WithRoleOption";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723732201594L;

        /// <summary>
        /// Checks only the sequence; With is not checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<IPgRoleOption> roleOption)
        {
            string nullParam = null;
            if (roleOption == null) nullParam = "RoleOption";
            if (nullParam != null) throw new System.ArgumentNullException(nullParam, "PgWithRoleOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Validation runs while the arguments are evaluated, so a null roleOption throws before
        /// chaining. On success the ternary passes with through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgWithRoleOption(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> with, Zenletia.Common.AST.Sequence<IPgRoleOption> roleOption) : this(MemberValidation(roleOption) ? with : default, roleOption, 0) { }

        /// <summary>
        /// Validates the same way and also keeps the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgWithRoleOption(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> with, Zenletia.Common.AST.Sequence<IPgRoleOption> roleOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(roleOption) ? with : default, roleOption) { }

        /// <summary>
        /// Stores both members with no checks. The int is ignored and only selects this overload,
        /// which CreateObject uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgWithRoleOption(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> with, Zenletia.Common.AST.Sequence<IPgRoleOption> roleOption, int __filler) : base(0)
        {
            this.With = with;
            this.RoleOption = roleOption;
        }

        [ExcludeFromCodeCoverage]
        protected PgWithRoleOption(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> with, Zenletia.Common.AST.Sequence<IPgRoleOption> roleOption) : base(ref locationInfo, false)
        {
            this.With = with;
            this.RoleOption = roleOption;
        }

        [ExcludeFromCodeCoverage]
        protected PgWithRoleOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgWithRoleOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node: the error flag is true and both members are left at their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgWithRoleOption(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgWithRoleOption(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.WithRoleOption;
            }
        }

        /// <summary>
        /// Each member fills the slot through its own Fill method: 0 is With, 1 is RoleOption, and
        /// any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
            {
                return With.Fill(ref slot);
            }
            if (index == 1)
            {
                return RoleOption.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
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
        public static Zenletia.Common.AST.Factory<PgWithRoleOption, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// with has three states: null keeps the current With, true builds an Option holding
        /// Keyword.With, and false gives Option.Empty. For example, Copy(with: false) drops the
        /// keyword but keeps the list. A null roleOption keeps the current sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgWithRoleOption Copy(System.Nullable<bool> with = null, Zenletia.Common.AST.Sequence<IPgRoleOption> roleOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgWithRoleOption copy = PgEmit.Instance.CreateWithRoleOption(
                with.HasValue
                    ? (with.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.With : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>)Zenletia.Common.AST.Option.Empty)
                    : With,
                roleOption ?? RoleOption);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes both members through the context and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateWithRoleOption(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(With), ctx.Apply<IPgRoleOption>(RoleOption));
        }

        #region Nested Factories

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgWithRoleOption, Builder>
        {
            protected override PgWithRoleOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new PgWithRoleOption(ref location);
            }

            protected override PgWithRoleOption CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PgWithRoleOption(text);
            }

            public override Builder CreateBuilder(PgWithRoleOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgWithRoleOption>
        {
            public override long Key
            {
                get
                {
                    return PgWithRoleOption.uniqueKey;
                }
            }

            /// <summary>
            /// Writes the Option first and then the sequence; CreateObject reads them back in this
            /// order.
            /// </summary>
            protected override void WriteChildren(PgWithRoleOption node, SerializerContext ctx)
            {
                node.With.Serialize(ctx);
                node.RoleOption.Serialize(ctx);
            }

            /// <summary>
            /// Uses each member type's static Read in write order, then the unchecked int-overload
            /// constructor.
            /// </summary>
            protected override PgWithRoleOption CreateObject(SerializerContext ctx)
            {
                return new PgWithRoleOption(
                    Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), 
                    Zenletia.Common.AST.Sequence<IPgRoleOption>.Read(ctx), 
                    0);
            }
        }

        // end nested serializer

        #endregion
    }

    #region PgWithRoleOption Builder

    public partial class PgWithRoleOption : PgCompound
    {
        /// <summary>
        /// The keyword is held as a nullable bool, and the list as either a Sequence or a
        /// SequenceBuilder; the SequenceBuilder wins at build time.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgWithRoleOption>
        {
            /// <summary>
            /// null means unset, true means the keyword is present and false means absent.
            /// </summary>
            private System.Nullable<bool> with;
            private Zenletia.Common.AST.Sequence<IPgRoleOption> roleOption;
            /// <summary>
            /// Created on the first read of RoleOptionBuilder from the current roleOption, and
            /// discarded when RoleOption is assigned.
            /// </summary>
            private SequenceBuilder<IPgRoleOption> roleOptionBuilder;

            public Builder(PgWithRoleOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only a present keyword is recorded, as true. An empty one leaves with null,
                    // which Copy treats as keep-current, so the origin's empty Option carries
                    // over.
                    if (origin.With.HasValue) this.with = new System.Nullable<bool>(origin.With.HasValue);
                    this.roleOption = origin.RoleOption;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PgConstants.WithRoleOption;
                }
            }

            public System.Nullable<bool> With
            {
                get
                {
                    return this.with;
                }
                // Marks the builder modified. With an origin, setting null restores the
                // keep-current behavior in Copy.
                set
                {
                    this.with = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Seeds the sequence builder from the current roleOption on first access; later edits
            /// made through it override roleOption in BuildImpl.
            /// </summary>
            public SequenceBuilder<IPgRoleOption> RoleOptionBuilder
            {
                get
                {
                    return this.roleOptionBuilder ?? (this.roleOptionBuilder = CreateSequenceBuilder<IPgRoleOption>(this.roleOption));
                }
            }

            public Zenletia.Common.AST.Sequence<IPgRoleOption> RoleOption
            {
                get
                {
                    return this.roleOption;
                }
                // Assigning a sequence discards any pending sequence builder, so edits made
                // through an earlier RoleOptionBuilder are lost and the next access starts from
                // this value.
                set
                {
                    this.roleOption = value;
                    SetModified();
                    this.roleOptionBuilder = null;
                }
            }

            protected override PgWithRoleOption BuildImpl()
            {
                // With an origin, Copy keeps the origin's values for members still null;
                // exceptions on this path are not caught.
                if (Origin != null)
                    return Origin.Copy(
                        with: with, 
                        roleOption: roleOptionBuilder != null ? roleOptionBuilder.Build() : roleOption, 
                        trackerTokenSource: CopyTrackerToken);

                // Without an origin, PgEmit.Instance.WithRoleOption receives the resolved members
                // together with the builder's Comments. Any ArgumentNullException it throws is
                // replaced by the exception that GetMissingMemberException returns.
                try
                {
                    return PgEmit.Instance.WithRoleOption(
                        with: with, 
                        roleOption: roleOptionBuilder != null ? roleOptionBuilder.Build() : roleOption, 
                        comments: Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
