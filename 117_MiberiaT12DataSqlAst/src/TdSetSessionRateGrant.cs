/*
 * Holds a grant clause built from the keywords Set, Session and Rate as an immutable syntax tree
 * node, with the hooks the tree framework calls to traverse, copy, rewrite and serialize it. The
 * validating constructors check for null children before the storing constructors assign the
 * fields. The error constructors from a location or raw text keep all three children null.
 * Construction, GetSlot and the serializer share the order Set, Session, Rate. Copy, Replace and
 * the Builder obtain new nodes through TdEmit.Instance.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdSetSessionRateGrant : TdCompound, ISqlGrant
    {
        /// <summary>
        /// Readonly children mean any edit produces a new node; error nodes leave all three null.
        /// </summary>
        public readonly SqlKeyword Set;
        public readonly SqlKeyword Session;
        public readonly TdKeyword Rate;

        public const string NodeName = @"SetSessionRateGrant";

        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        private const long uniqueKey = 639276723623709719L;

        [ExcludeFromCodeCoverage]
        internal TdSetSessionRateGrant(SqlKeyword @set, SqlKeyword session, TdKeyword rate)
            : this(MemberValidation(@set, session, rate) ? @set : null, session, rate, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @set, SqlKeyword session, TdKeyword rate)
        {
            // Checks stop at the first null in the order Set, Session, Rate; a null session with a
            // null rate too reports only "Session".
            string missing = @set == null ? "Set"
                : session == null ? "Session"
                : rate == null ? "Rate"
                : null;
            if (missing != null)
                throw new ArgumentNullException(missing, "TdSetSessionRateGrant must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the children without validation; the unused int only gives this constructor a
        /// signature distinct from the internal three-keyword one. Serializer.CreateObject uses it,
        /// so deserialized children are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSetSessionRateGrant(SqlKeyword @set, SqlKeyword session, TdKeyword rate, int __filler) : base(0)
        {
            Set = @set;
            Session = session;
            Rate = rate;
        }

        /// <summary>
        /// Same validation as the three-argument constructor, plus the source location, which is
        /// passed by ref to the non-error constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSetSessionRateGrant(SqlKeyword @set, SqlKeyword session, TdKeyword rate, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@set, session, rate) ? @set : null, session, rate)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdSetSessionRateGrant(ref LocationInfo locationInfo, SqlKeyword @set, SqlKeyword session, TdKeyword rate)
            : base(ref locationInfo, false)
        {
            Set = @set;
            Session = session;
            Rate = rate;
        }

        [ExcludeFromCodeCoverage]
        protected TdSetSessionRateGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdSetSessionRateGrant(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: the base gets isError true and no child is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdSetSessionRateGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdSetSessionRateGrant(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.SetSessionRateGrant;
            }
        }

        /// <summary>
        /// Index 0 is Set, 1 is Session and 2 is Rate, consistent with SlotCount of 3; other
        /// indices throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Set);
                case 1:
                    return slot.Fill((Atom)Session);
                case 2:
                    return slot.Fill((Atom)Rate);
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

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdSetSessionRateGrant, Builder> Factory
        {
            get
            {
                // Created lazily on the first access and cached for later calls.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Emits a fresh node sharing this node's child references, and TrackCopy ties it back to
        /// this node via the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSetSessionRateGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdSetSessionRateGrant copy = TdEmit.Instance.CreateSetSessionRateGrant(Set, Session, Rate);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs each child through ctx.Apply in slot order and emits a new node from the results,
        /// leaving this one untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateSetSessionRateGrant(
                ctx.Apply<SqlKeyword>(Set),
                ctx.Apply<SqlKeyword>(Session),
                ctx.Apply<TdKeyword>(Rate));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdSetSessionRateGrant, Builder>
        {
            protected override TdSetSessionRateGrant CreateErrorNode(ref LocationInfo location)
            {
                return new TdSetSessionRateGrant(ref location);
            }

            protected override TdSetSessionRateGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdSetSessionRateGrant(text);
            }

            public override Builder CreateBuilder(TdSetSessionRateGrant node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdSetSessionRateGrant>
        {
            public Builder(TdSetSessionRateGrant origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.SetSessionRateGrant;
                }
            }

            /// <summary>
            /// A builder with an origin returns a tracked copy of it. Otherwise it emits from the
            /// builder's comments, and an ArgumentNullException from that call is rethrown via
            /// GetMissingMemberException.
            /// </summary>
            protected override TdSetSessionRateGrant BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.SetSessionRateGrant(
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// The MEF export registers it as an ISerializerDelegate; WriteChildren and CreateObject
        /// must agree on child order because reads carry no names.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdSetSessionRateGrant>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdSetSessionRateGrant node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Set);
                ctx.Write<SqlKeyword>(node.Session);
                ctx.Write<TdKeyword>(node.Rate);
            }

            protected override TdSetSessionRateGrant CreateObject(SerializerContext ctx)
            {
                // The first value read becomes Set, the second Session and the third Rate; the
                // trailing 0 selects the constructor that skips validation.
                return new TdSetSessionRateGrant(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (TdKeyword)ctx.Read(),
                    0);
            }
        }
    }
}
