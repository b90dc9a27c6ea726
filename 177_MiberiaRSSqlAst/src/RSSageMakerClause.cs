/*
 * Defines an immutable syntax-tree node for a routine characteristic that pairs a keyword with a
 * required SqlLiteral stored as Endpoint. Validating internal constructors null-check both
 * children in order and delegate to protected constructors that store them, while deserialization
 * calls the unchecked filler-int constructor. Copy and Replace produce new nodes through
 * RSEmit.Instance, and Copy can swap only the literal. The nested Builder keeps the literal in a
 * plain field, so it holds values only. That field accepts null when the builder was made from an
 * origin, and building then falls back to the origin's literal.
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
    /// AST node class representing a compound of type RSSageMakerClause.
    /// </summary>
    /// <remarks>
    /// The node consists of the following members:
    /// • SageMaker of type <see cref="RSKeyword"/> that can't be null.
    /// • Endpoint of type <see cref="Miberia.AnsiSql.AST.SqlLiteral"/> that can't be null.
    /// </remarks>
    /// <seealso cref="RSSageMakerClause.Builder"/>
    public class RSSageMakerClause : SqlCompound, ISqlRoutineCharacteristic
    {
        #region Members
        /// <summary>
        /// SageMaker with type <see cref="RSKeyword"/>.
        /// </summary>
        /// <value>
        /// SageMaker stores the keyword that must precede the <see cref="Endpoint"/>.
        /// </value>
        /// <remarks>Holds a value that can't be null.</remarks>
        public readonly RSKeyword SageMaker;
        /// <summary>
        /// Endpoint with type <see cref="Miberia.AnsiSql.AST.SqlLiteral"/>.
        /// </summary>
        /// <value>
        /// Endpoint stores the endpoint specification for this characteristic.
        /// </value>
        /// <remarks>Holds a value that can't be null.</remarks>
        public readonly SqlLiteral Endpoint;
        #endregion
        /// <summary>
        /// Specifies the node name as a constant string.
        /// </summary>
        public const string NodeName = @"SageMakerClause";
        /// <summary>
        /// Copied from RSLanguageServices.InitToken by the static constructor; constructors only
        /// read it into a discard.
        /// </summary>
        static readonly Nil InitToken;
        /// <summary>
        /// MemberValidation either throws or returns true, so null! is never chosen and sageMaker
        /// passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSSageMakerClause(RSKeyword sageMaker, SqlLiteral endpoint)
            : this(MemberValidation(sageMaker, endpoint) ? sageMaker : null!, endpoint, 0) { }
        /// <summary>
        /// The keyword is checked first: if both are null the ArgumentNullException names
        /// SageMaker, and if only the literal is null it names Endpoint.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(RSKeyword sageMaker, SqlLiteral endpoint)
        {
            string? nullInvalid = sageMaker == null ? nameof(SageMaker)
                : endpoint == null ? nameof(Endpoint)
                : null;
            if (nullInvalid != null)
                throw new ArgumentNullException(nullInvalid, @"RSSageMakerClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked overload selected by the extra int; the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSSageMakerClause(RSKeyword sageMaker, SqlLiteral endpoint, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.SageMaker = sageMaker;
            this.Endpoint = endpoint;
        }

        /// <summary>
        /// Validates, then forwards to the overload that gives the base false as its error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSSageMakerClause(RSKeyword sageMaker, SqlLiteral endpoint, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(sageMaker, endpoint) ? sageMaker : null!, endpoint) { }

        [ExcludeFromCodeCoverage]
        protected RSSageMakerClause(ref LocationInfo locationInfo, RSKeyword sageMaker, SqlLiteral endpoint)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.SageMaker = sageMaker;
            this.Endpoint = endpoint;
        }

        /// <summary>
        /// These constructors leave SageMaker and Endpoint null; NodeFactory builds error nodes
        /// with the text and location-only forms, and the location-only form passes true as the
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSSageMakerClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal RSSageMakerClause(Sequence<PlainAtom> text)
            : base(text) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal RSSageMakerClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected RSSageMakerClause(PlainAtom node)
            : base(node) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return RSConstants.SageMakerClause; }
        }

        /// <summary>
        /// Slot 0 holds the keyword and slot 1 the literal; any index outside 0..1, the range
        /// SlotCount allows, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(SageMaker);
                case 1: return slot.Fill(Endpoint);
                default: throw new ArgumentException(@"Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory? factory;
        /// <summary>
        /// Gets a factory object to create or parse RSSageMakerClause nodes or node builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public static Factory<RSSageMakerClause, RSSageMakerClause.Builder> Factory
        {
            get { return factory ??= new NodeFactory(); }
        }

        /// <summary>
        /// A null endpoint keeps this node's literal, and the keyword is always reused. For
        /// example, Copy(null, src) duplicates both children and records the copy through TrackCopy
        /// with src.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSSageMakerClause Copy(SqlLiteral? endpoint = default,
                                      ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            var result = RSEmit.Instance.CreateSageMakerClause(
                SageMaker,
                endpoint == null ? this.Endpoint : endpoint);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Both children go through ctx.Apply, so a replacement of either one shows up only in the
        /// returned node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return RSEmit.Instance.CreateSageMakerClause(
                ctx.Apply(this.SageMaker),
                ctx.Apply(this.Endpoint));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return RSLanguageServices.Instance; }
        }

        static RSSageMakerClause()
        {
            InitToken = RSLanguageServices.InitToken;
        }

        #region Builder
        /// <summary>
        /// Represents the optionally transformable builder of type <see cref="RSSageMakerClause"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new public class Builder : CompoundBuilder<RSSageMakerClause>
        {
            /// <summary>
            /// Plain field that stays null until it is set or seeded from an origin; unlike a
            /// Member slot, it cannot hold a nested builder.
            /// </summary>
            SqlLiteral endpoint;
            /// <summary>
            /// Initializes a new instance of <see cref="RSSageMakerClause.Builder"/> class initializing it from an existing node.
            /// </summary>
            public Builder(RSSageMakerClause? origin = default)
                : base(origin)
            {
                if (origin != null)
                {
                    endpoint = origin.Endpoint;
                }
            }

            /// <summary>
            /// Gets a number representing the type of this node.
            /// </summary>
            public override int TypeId
            {
                get { return RSConstants.SageMakerClause; }
            }

            /// <summary>Gets or sets the value of this node's Endpoint while it's being built.</summary>
            public SqlLiteral Endpoint
            {
                get { return endpoint; }
                set
                {
                    // Null is refused only for a builder without an origin. With an origin, null
                    // is stored, and BuildImpl's Copy then falls back to the origin's literal, so
                    // assigning null acts as a reset.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), @"Endpoint value can't be null.");
                    // SetModified runs on every accepted assignment, including null or an
                    // unchanged value.
                    endpoint = value; SetModified();
                }
            }

            /// <summary>
            /// With an origin, Copy receives the field and the builder's tracker token. Without
            /// one, endpoint! only silences the nullable warning, so an unset field still reaches
            /// RSEmit as null, and any ArgumentNullException is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override RSSageMakerClause BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(endpoint, base.CopyTrackerToken);
                try
                {
                    return RSEmit.Instance.SageMakerClause(endpoint!, Comments);
                }
                catch (ArgumentNullException anex)
                {
                    throw this.GetMissingMemberException(anex);
                }
            }
        }
        #endregion Builder

        /// <summary>
        /// Builders made here use the given node as their origin, so null may be assigned to their
        /// Endpoint.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private new class NodeFactory : Factory<RSSageMakerClause, RSSageMakerClause.Builder>
        {
            protected override RSSageMakerClause CreateErrorNode(ref LocationInfo location)
            {
                return new RSSageMakerClause(ref location);
            }

            protected override RSSageMakerClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSSageMakerClause(text);
            }

            public override RSSageMakerClause.Builder CreateBuilder(RSSageMakerClause node)
            {
                return new RSSageMakerClause.Builder(node);
            }
        }

        #region Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. CreateObject reads the keyword and then
        /// the literal, in the order WriteChildren writes them, and each cast depends on that
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSSageMakerClause>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(RSSageMakerClause node, SerializerContext ctx)
            {
                ctx.Write(node.SageMaker);
                ctx.Write(node.Endpoint);
            }

            protected override RSSageMakerClause CreateObject(SerializerContext ctx)
            {
                return new RSSageMakerClause(
                    (RSKeyword)ctx.Read(),
                    (SqlLiteral)ctx.Read(), 0);
            }
        }
        const long uniqueKey = 639276723832801241L;

        #endregion
    }
}
