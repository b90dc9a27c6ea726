/*
 * Models the DISABLE action of an alter-index statement as a syntax node whose single child slot
 * holds the DISABLE keyword. Ordinary construction goes through internal constructors that throw
 * on a null keyword, whereas the protected, error and deserialization constructors set fields
 * without checking. Copy and Replace produce new nodes through TSqlEmit. The nested Serializer
 * stores only the keyword under a fixed type key. The Builder either copies an origin node or has
 * TSqlEmit build one from its comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Sql.Ast
{
    #pragma warning disable CA1001
    #pragma warning disable CA1062
    #pragma warning disable CA1053
    #pragma warning disable CA1724
    #pragma warning disable CA1032
    #pragma warning disable MA0055
    #pragma warning disable MA0042

    /// <summary>
    /// Belongs to the <c>&lt;alter_index_action&gt;</c> rule. Represents the <c>DISABLE</c> action.
    /// </summary>
    public class TSqlDisableAlterAction
    : SqlAlterIndexAction, ITSqlAst, IVisitable<IAst>
    {
        public readonly TSqlKeyword Disable;

        public const string NodeName = "DisableAlterAction";

        /// <summary>
        /// Identifies this node type to the serializer infrastructure through Serializer.Key;
        /// reusing the value for another type would make deserialization ambiguous.
        /// </summary>
        private const long uniqueKey = 639276723841866932L;

        /// <summary>
        /// A null disable argument throws ArgumentNullException naming Disable before the base
        /// constructor runs. The trailing 0 only picks the overload that assigns the field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDisableAlterAction(TSqlKeyword disable)
        : this(MemberValidation(disable) ? disable : null, 0)
        {
        }

        /// <summary>
        /// Either throws or returns true, so it fits inside the constructor-chaining expressions.
        /// The member name is worked out first and then used as the exception's parameter name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword disable)
        {
            var nullMember =
                disable == null ? nameof(Disable) : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "TSqlDisableAlterAction must not contain null members.");
            return true;
        }

        private static readonly Zenletia.Common.Nil InitToken = TSqlLanguageServices.InitToken;

        /// <summary>
        /// Assigns without validation; the serializer relies on this. The base is built with
        /// base(0), so no location is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDisableAlterAction(TSqlKeyword disable, int __filler)
        : base(0)
        {
            // Reading this static field guarantees that the class's static initializer, and
            // through it TSqlLanguageServices, has run before the node is used.
            _ = InitToken;
            Disable = disable;
        }

        /// <summary>
        /// Validates like the plain constructor, and additionally keeps the source location and
        /// marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlDisableAlterAction(TSqlKeyword disable, ref  LocationInfo locationInfo)
        : this(ref  locationInfo, MemberValidation(disable) ? disable : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDisableAlterAction(
            ref LocationInfo locationInfo,
            TSqlKeyword disable)
        : base(ref  locationInfo, isError: false)
        {
         _ = InitToken;
            Disable = disable;
        }

        /// <summary>
        /// Disable is never assigned here and stays null. The error flag comes from the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDisableAlterAction(ref LocationInfo locationInfo, bool isError)
        : base(ref  locationInfo, isError: isError)
        {
    _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text atoms for the factory. Disable remains null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlDisableAlterAction(Sequence<PlainAtom> text)
        : base(text)
        {
        _ = InitToken;
        }

        /// <summary>
        /// Location-only error node; isError is fixed to true and Disable remains null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlDisableAlterAction(ref LocationInfo locationInfo)
        : base(ref  locationInfo, isError: true)
        {
       _ = InitToken;
        }

       [ExcludeFromCodeCoverage]
       protected TSqlDisableAlterAction(PlainAtom node)
       : base(node)
       {
       _ = InitToken;
       }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.DisableAlterAction;

        /// <summary>
        /// Slot 0 yields Disable. Every other index throws ArgumentException, which keeps GetSlot
        /// consistent with SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
            => index switch
            {
                0 => slot.Fill(Disable),
                _ => throw new ArgumentException("Index out of bounds")
            };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Filled on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory
            <
                TSqlDisableAlterAction,
                TSqlDisableAlterAction.Builder
            >
        {
            protected override TSqlDisableAlterAction CreateErrorNode(ref LocationInfo location)
                => new TSqlDisableAlterAction(ref location);

            protected override TSqlDisableAlterAction CreateErrorNode(Sequence<PlainAtom> text)
                => new TSqlDisableAlterAction(text);

            public override
                TSqlDisableAlterAction.Builder CreateBuilder(TSqlDisableAlterAction node)
                => new TSqlDisableAlterAction.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public static Factory
            <
                TSqlDisableAlterAction,
                TSqlDisableAlterAction.Builder
            >
            Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Creates a new node from the same keyword via TSqlEmit. TrackCopy then registers the
        /// copy, using the token source when one is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDisableAlterAction Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateDisableAlterAction(Disable);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// The replacer context may substitute the keyword, and the result becomes the child of the
        /// new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => TSqlEmit.Instance.CreateDisableAlterAction(ctx.Apply<TSqlKeyword>(Disable));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer
            <
                TSqlDisableAlterAction
            >
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Only the keyword is written. Location and error state are not part of this write.
            /// </summary>
            protected override void WriteChildren(
                TSqlDisableAlterAction node, SerializerContext ctx)
            {
                ctx.Write(node.Disable);
            }

            /// <summary>
            /// Reads the one child written above and builds the node through the unvalidated filler
            /// constructor.
            /// </summary>
            protected override TSqlDisableAlterAction CreateObject(SerializerContext ctx)
                => new TSqlDisableAlterAction((TSqlKeyword)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder
            :
            CompoundBuilder
            <
                TSqlDisableAlterAction
            >
        {
            public Builder(
                TSqlDisableAlterAction origin = null)
                : base(origin)
            { }

            public override int TypeId => TSqlConstants.DisableAlterAction;

            /// <summary>
            /// If the builder was started from an existing node, building returns a tracked copy of
            /// it; otherwise TSqlEmit makes a node carrying the builder's comments.
            /// </summary>
            protected override TSqlDisableAlterAction BuildImpl()
            {
                // Verify if builder has a base element.
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.DisableAlterAction(Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // A null-member exception from TSqlEmit is reported as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
