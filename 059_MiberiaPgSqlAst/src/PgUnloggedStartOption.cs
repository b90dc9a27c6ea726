/*
 * Defines the PostgreSQL start option node that holds a single logged/unlogged keyword.
 * Constructors store that keyword, and the validating ones reject null. GetSlot exposes it as the
 * only slot, the Serializer writes and reads it as the only child, and Replace rebuilds the node
 * from it. Copy and the Builder make new nodes through PgEmit; the Builder keeps no member state
 * of its own.
 */
namespace Miberia.Pg.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public class PgUnloggedStartOption : SqlStartOption
    {
        public readonly PgLoggedUnloggedKeyword Unlogged;

        public const string NodeName = "UnloggedStartOption";

        private static readonly Nil InitToken;

        private static PgUnloggedStartOption.NodeFactory factory;

        /// <summary>
        /// The Serializer reports this constant as its Key, so it must stay the same for data that
        /// has already been written.
        /// </summary>
        private const long uniqueKey = 639276723731713426L;

        [ExcludeFromCodeCoverage]
        internal PgUnloggedStartOption(PgLoggedUnloggedKeyword unlogged)
            : this(PgUnloggedStartOption.MemberValidation(unlogged) ? unlogged : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgLoggedUnloggedKeyword unlogged)
        {
            string text = unlogged == null ? "Unlogged" : null;
            if (text != null)
            {
                throw new ArgumentNullException(text, "PgUnloggedStartOption must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Does no validation. The Serializer's CreateObject constructs nodes through this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgUnloggedStartOption(PgLoggedUnloggedKeyword unlogged, int __filler)
            : base(0)
        {
            _ = PgUnloggedStartOption.InitToken;
            Unlogged = unlogged;
        }

        [ExcludeFromCodeCoverage]
        internal PgUnloggedStartOption(PgLoggedUnloggedKeyword unlogged, ref LocationInfo locationInfo)
            : this(ref locationInfo, PgUnloggedStartOption.MemberValidation(unlogged) ? unlogged : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgUnloggedStartOption(ref LocationInfo locationInfo, PgLoggedUnloggedKeyword unlogged)
            : base(ref locationInfo, false)
        {
            _ = PgUnloggedStartOption.InitToken;
            Unlogged = unlogged;
        }

        [ExcludeFromCodeCoverage]
        protected PgUnloggedStartOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = PgUnloggedStartOption.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgUnloggedStartOption(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = PgUnloggedStartOption.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgUnloggedStartOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = PgUnloggedStartOption.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgUnloggedStartOption(PlainAtom node)
            : base(node)
        {
            _ = PgUnloggedStartOption.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.UnloggedStartOption;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid, which matches SlotCount of 1; any other index throws.
            if (index == 0)
            {
                return slot.Fill(Unlogged);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<PgUnloggedStartOption, PgUnloggedStartOption.Builder> Factory => PgUnloggedStartOption.factory ?? (PgUnloggedStartOption.factory = new PgUnloggedStartOption.NodeFactory());

        [ExcludeFromCodeCoverage]
        public PgUnloggedStartOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgUnloggedStartOption pgUnloggedStartOption = PgEmit.Instance.CreateUnloggedStartOption(Unlogged);
            TrackCopy(pgUnloggedStartOption, trackerTokenSource);
            return pgUnloggedStartOption;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context is applied to the single keyword, and a fresh node is built
            // from the result.
            return PgEmit.Instance.CreateUnloggedStartOption(ctx.Apply<PgLoggedUnloggedKeyword>(this.Unlogged));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => PgLanguageServices.Instance;

        static PgUnloggedStartOption()
        {
            PgUnloggedStartOption.InitToken = PgLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgUnloggedStartOption, PgUnloggedStartOption.Builder>
        {
            protected override PgUnloggedStartOption CreateErrorNode(ref LocationInfo location)
            {
                return new PgUnloggedStartOption(ref location);
            }

            protected override PgUnloggedStartOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgUnloggedStartOption(text);
            }

            public override PgUnloggedStartOption.Builder CreateBuilder(PgUnloggedStartOption node)
            {
                return new PgUnloggedStartOption.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgUnloggedStartOption>
        {
            public override long Key => PgUnloggedStartOption.uniqueKey;

            protected override void WriteChildren(PgUnloggedStartOption node, SerializerContext ctx)
            {
                // The one child written here is the one CreateObject reads back.
                ctx.Write<PgLoggedUnloggedKeyword>(node.Unlogged);
            }

            protected override PgUnloggedStartOption CreateObject(SerializerContext ctx)
            {
                return new PgUnloggedStartOption((PgLoggedUnloggedKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgUnloggedStartOption>
        {
            /// <summary>
            /// Stores only the origin through the base builder; no member values are copied here.
            /// </summary>
            public Builder(PgUnloggedStartOption origin = null)
                : base(origin)
            {
            }

            public override int TypeId => PgConstants.UnloggedStartOption;

            protected override PgUnloggedStartOption BuildImpl()
            {
                // With an origin, building copies it, keeping its keyword and tracking the copy.
                if (Origin != null)
                {
                    return base.Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the node comes from PgEmit with only the builder's
                    // comments; an ArgumentNullException from that call is rethrown as the
                    // builder's missing-member exception.
                    return PgEmit.Instance.UnloggedStartOption(Comments);
                }
                catch (ArgumentNullException innerException)
                {
                    throw GetMissingMemberException(innerException);
                }
            }
        }
    }
}
