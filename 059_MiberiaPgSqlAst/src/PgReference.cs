/*
 * Defines an immutable syntax-tree node, derived from SqlReference, that holds one required Alias
 * keyword. It also holds the node's factory, serializer and builder. The validating constructors
 * check Alias through MemberValidation before handing off to protected overloads that store it,
 * while the error and text constructors leave it unset. Every instance constructor reads
 * InitToken, which the static constructor copies from PgLanguageServices. The node exposes one
 * child slot, rebuilds itself through PgEmit in Copy and Replace, and reports
 * PgLanguageServices.Instance as its Services.
 */
#pragma warning disable 1591

namespace Miberia.Pg.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// <file_summary>Represents a reference to a sql.</file_summary>
    /// </summary>
    public class PgReference : SqlReference, IPgAst
    {
        /// <summary>
        /// Member Alias.
        /// </summary>
        public readonly PgReferenceKeyword Alias;

        /// <summary>
        /// Constant that represents the name of this node
        /// </summary>
        public const string NodeName = "Reference";

        /// <summary>
        /// Only read, never used as a value; reading it ties node creation to the static
        /// constructor below.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        static PgReference()
        {
            // Reading this static field forces PgLanguageServices to finish its static
            // initialization before the first PgReference is created.
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// Validation runs inside the this(...) argument because a constructor initializer cannot
        /// hold statements; a null alias throws ArgumentNullException before anything is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgReference(PgReferenceKeyword alias)
            : this(MemberValidation(alias) ? alias : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgReferenceKeyword alias)
        {
            // With a single required member, @as is either "Alias" or null, and a non-null value
            // becomes the exception's parameter name.
            var @as = alias == null ? "Alias" : null;
            if (@as != null)
            {
                throw new ArgumentNullException(@as, $"{nameof(PgReference)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only tells this non-validating overload apart from the internal one; the
        /// serializer relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgReference(PgReferenceKeyword alias, int __filler)
            : base(0)
        {
            // The discarded read keeps the InitToken dependency in every constructor path.
            _ = InitToken;
            Alias = alias;
        }

        /// <summary>
        /// Putting locationInfo first selects the protected overload below instead of calling this
        /// constructor again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgReference(PgReferenceKeyword alias, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alias) ? alias : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgReference(ref LocationInfo locationInfo, PgReferenceKeyword alias)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Alias = alias;
        }

        [ExcludeFromCodeCoverage]
        protected PgReference(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgReference(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error constructor used by NodeFactory; Alias stays null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgReference(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgReference(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
            => PgConstants.Reference;

        /// <summary>
        /// Only index 0, the alias, is valid, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Alias);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
            => 1;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgReference, PgReference.Builder>
        {
            protected override PgReference CreateErrorNode(ref LocationInfo location)
            {
                return new PgReference(ref location);
            }

            protected override PgReference CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgReference(text);
            }

            public override Builder CreateBuilder(PgReference node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Created on first access and cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgReference, PgReference.Builder> Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null alias keeps the current Alias, so Copy() with no arguments yields an equal node
        /// passed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgReference Copy(PgReferenceKeyword alias = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateReference(
                        (alias == null ? this.Alias : alias)
                        );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// The alias passes through the replacer context and the node is rebuilt through PgEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateReference(
                        ctx.Apply(Alias)
                        );
        }

        /// <summary>
        /// Ties this node to the Pg language services instance, overriding what SqlReference
        /// provides.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
            => PgLanguageServices.Instance;

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<PgReference>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PgReference node, SerializerContext ctx)
            {
                ctx.Write(node.Alias);
            }

            protected override PgReference CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a null alias read from the stream is not
                // rejected here.
                return new PgReference((PgReferenceKeyword)ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 639276723731814685L;

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgReference>
        {
            private PgReferenceKeyword alias;

            public Builder(PgReference origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.alias = origin.Alias;
                }
            }

            public override int TypeId
                => PgConstants.Reference;

            public PgReferenceKeyword Alias
            {
                get => alias;
                set
                {
                    // Null is rejected only for a fresh builder; with an origin, a null alias
                    // reaches Copy, which keeps the origin's alias.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "Alias value can't be null.");
                    }
                    alias = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the node is copied with CopyTrackerToken; without one, PgEmit builds
            /// a fresh node, and a missing alias surfaces through GetMissingMemberException.
            /// </summary>
            protected override PgReference BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(alias,
                        CopyTrackerToken);

                try
                {
                    return PgEmit.Instance.Reference(alias);
                }
                catch (ArgumentNullException missing)
                {
                    throw GetMissingMemberException(missing);
                }
            }
        }
    }


}
