/*
 * Wraps one is-or-not keyword as a null-predicate option node of the Pg syntax tree. Unlike the
 * simpler nodes, it also hooks into the Pg language services. A static constructor takes the
 * shared init token from PgLanguageServices, and Services returns the Pg language services
 * instance. The builder holds the keyword as an IsOrNotKeyword enum value rather than as a node.
 * Building converts that value back into a keyword through PgEmit, either for a new node or for a
 * copy of an origin. Constructors, slots, replacement and serialization follow the same validated,
 * filler and error-node pattern as the other compounds.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.Pg.Sql.Ast
{
    public class PgNullPredicateIsOrNotNull : SqlNullPredicateOption
    {
        #region Fields

        /// <summary>
        /// Shared init token, copied once per type by the static constructor.
        /// </summary>
        private static readonly global::Zenletia.Common.Nil InitToken;

        /// <summary>
        /// The single child keyword; stays null in error nodes.
        /// </summary>
        public readonly PgIsOrNotKeyword PredicateIsOrNot;

        #endregion

        #region Constructors

        /// <summary>
        /// Runs once, before the type is first used, and copies the token from PgLanguageServices
        /// into the static field.
        /// </summary>
        static PgNullPredicateIsOrNotNull()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        /// <summary>
        /// Validation runs in the initializer, so a null keyword throws ArgumentNullException
        /// before the base constructor executes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgNullPredicateIsOrNotNull(PgIsOrNotKeyword predicateIsOrNot) : this(MemberValidation(predicateIsOrNot) ? predicateIsOrNot : default(PgIsOrNotKeyword), 0)
        {
        }

        /// <summary>
        /// Throws, naming "PredicateIsOrNot", when the keyword is null; otherwise returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(PgIsOrNotKeyword predicateIsOrNot)
        {
            string message =
                predicateIsOrNot == null ? "PredicateIsOrNot" :
                null;
            if (message != null)
                throw new ArgumentNullException(message, "PgNullPredicateIsOrNotNull must not contain null members.");
            return true;
        }

        /// <summary>
        /// The Int32 parameter only distinguishes this overload from the validated one. The keyword
        /// is stored unchecked, as deserialization requires.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgNullPredicateIsOrNotNull(
            PgIsOrNotKeyword predicateIsOrNot,
            Int32 __filler
            ) : base(0)
        {
            var xxx = InitToken;
            this.PredicateIsOrNot = predicateIsOrNot;
        }

        /// <summary>
        /// Validated form that also records the location and creates a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgNullPredicateIsOrNotNull(
            PgIsOrNotKeyword predicateIsOrNot,
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(predicateIsOrNot) ? predicateIsOrNot : default(PgIsOrNotKeyword))
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgNullPredicateIsOrNotNull(
            ref LocationInfo locationInfo,
            PgIsOrNotKeyword predicateIsOrNot) :
            base(
            ref locationInfo,
            false)
        {
            var xxx = InitToken;
            this.PredicateIsOrNot = predicateIsOrNot;
        }

        [ExcludeFromCodeCoverage]
        protected PgNullPredicateIsOrNotNull(
            ref LocationInfo locationInfo,
            Boolean isError)
            : base(ref locationInfo, isError) { var xxx = InitToken; }

        /// <summary>
        /// Error node built from raw text; no keyword is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgNullPredicateIsOrNotNull(Sequence<PlainAtom> text) : base(text) { var xxx = InitToken; }

        /// <summary>
        /// Error node at a location, created with isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgNullPredicateIsOrNotNull(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { var xxx = InitToken; }

        [ExcludeFromCodeCoverage]
        protected PgNullPredicateIsOrNotNull(PlainAtom node)
            : base(node) { var xxx = InitToken; }

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.NullPredicateIsOrNotNull;

        #endregion

        #region Methods

        /// <summary>
        /// Exposes the keyword at index 0; any other index throws, since SlotCount is 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.PredicateIsOrNot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        #endregion

        #region Factory

        /// <summary>
        /// Lazily creates and caches the NodeFactory used for error nodes and builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgNullPredicateIsOrNotNull, PgNullPredicateIsOrNotNull.Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgNullPredicateIsOrNotNull, PgNullPredicateIsOrNotNull.Builder>
        {
            protected override PgNullPredicateIsOrNotNull CreateErrorNode(ref LocationInfo location)
            {
                return new PgNullPredicateIsOrNotNull(ref location);
            }

            protected override PgNullPredicateIsOrNotNull CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgNullPredicateIsOrNotNull(text);
            }

            public override Builder CreateBuilder(PgNullPredicateIsOrNotNull node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// When predicateIsOrNot is null, the existing keyword node is reused. When it has a value,
        /// PgEmit makes a new keyword from that enum value. Either way, the result is tracked
        /// against the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgNullPredicateIsOrNotNull Copy(IsOrNotKeyword? predicateIsOrNot = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateNullPredicateIsOrNotNull(!predicateIsOrNot.HasValue ? this.PredicateIsOrNot : PgEmit.Instance.IsOrNotKeyword(predicateIsOrNot.Value));
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from the replacer's result for the keyword child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateNullPredicateIsOrNotNull(ctx.Apply(this.PredicateIsOrNot));
        }
        #endregion
    
    #region Language Services
        /// <summary>
        /// Points this node at the Pg language services rather than the base implementation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }
        #endregion

        #region Export

        public const string NodeName = "NullPredicateIsOrNotNull";
        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgNullPredicateIsOrNotNull>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// A single child is written, and CreateObject reads a single value back.
            /// </summary>
            protected override void WriteChildren(PgNullPredicateIsOrNotNull node, SerializerContext ctx)
            {
                ctx.Write(node.PredicateIsOrNot);
            }

            /// <summary>
            /// Casts the read value to PgIsOrNotKeyword and stores it without the null check.
            /// </summary>
            protected override PgNullPredicateIsOrNotNull CreateObject(SerializerContext ctx)
            {
                return new PgNullPredicateIsOrNotNull((PgIsOrNotKeyword)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder

        /// <summary>
        /// Serializer key for this node type; it differs from the keys of the other types in these
        /// files.
        /// </summary>
        private const long uniqueKey = 639276723732092544L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgNullPredicateIsOrNotNull>
        {
            /// <summary>
            /// Starts from the origin's keyword by casting its Kind to the enum. With no origin,
            /// the field keeps the enum's default value.
            /// </summary>
            public Builder(PgNullPredicateIsOrNotNull origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.predicateIsOrNot = (IsOrNotKeyword)origin.PredicateIsOrNot.Kind;
                }
            }

            public override int TypeId => PgConstants.NullPredicateIsOrNotNull;
            private IsOrNotKeyword predicateIsOrNot;

            /// <summary>
            /// Every assignment calls SetModified, even when the new value equals the old one.
            /// </summary>
            public IsOrNotKeyword PredicateIsOrNot
            {
                get
                {
                    return this.predicateIsOrNot;
                }
                set
                {
                    this.predicateIsOrNot = value;
                    this.SetModified();
                }
            }
            /// <summary>
            /// The field is a non-nullable enum, so Copy always receives a value and builds a new
            /// keyword, even if the value has not changed. Without an origin, PgEmit creates the
            /// node from the value and the comments, and a null-argument failure is rethrown as a
            /// missing-member error.
            /// </summary>
            protected override PgNullPredicateIsOrNotNull BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.predicateIsOrNot, this.CopyTrackerToken);

                try
                {
                    return PgEmit.Instance.NullPredicateIsOrNotNull(this.predicateIsOrNot, this.Comments);
                }
                catch (ArgumentNullException a)
                {
                    throw this.GetMissingMemberException(a);
                }
            }

        }
        #endregion
    }
}
