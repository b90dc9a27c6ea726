/*
 * Models the PAUSE action of an alter-index statement as a syntax node with one child slot, the
 * PAUSE keyword. The internal constructors throw when that keyword is null, while the protected,
 * error and deserialization constructors assign fields without that check. Copy and Replace create
 * replacement nodes through TSqlEmit. The nested Serializer persists only the keyword under a
 * fixed type key. The Builder returns a copy of its origin node or has TSqlEmit build a new one
 * with its comments.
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
    /// Belongs to the <c>&lt;alter_index_action&gt;</c> rule. Represents the <c>PAUSE</c> action.
    /// </summary>
    public class TSqlPauseAlterAction
    : SqlAlterIndexAction, ITSqlAst, IVisitable<IAst>
    {
        public readonly TSqlKeyword Pause;

        public const string NodeName = "PauseAlterAction";

        /// <summary>
        /// The serializer key for this node type, exposed through Serializer.Key; it has to differ
        /// from every other type's key.
        /// </summary>
        private const long uniqueKey = 639276723841868375L;

        /// <summary>
        /// A null pause argument makes MemberValidation throw ArgumentNullException naming Pause
        /// before base construction. The 0 argument just selects the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlPauseAlterAction(TSqlKeyword pause)
        : this(MemberValidation(pause) ? pause : null, 0)
        {
        }

        /// <summary>
        /// Returns true or throws, so it can sit inside constructor chaining. The member name is
        /// computed first and becomes the exception's parameter name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword pause)
        {
            var nullMember =
                pause == null ? nameof(Pause) : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "TSqlPauseAlterAction must not contain null members.");
            return true;
        }

        private static readonly Zenletia.Common.Nil InitToken = TSqlLanguageServices.InitToken;

        /// <summary>
        /// No validation, which is the path the serializer uses. The base is built with base(0), so
        /// no location is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlPauseAlterAction(TSqlKeyword pause, int __filler)
        : base(0)
        {
            // Touching this static field makes the runtime run the class's static initializer,
            // which reads TSqlLanguageServices.InitToken and so initializes that class too.
            _ = InitToken;
            Pause = pause;
        }

        /// <summary>
        /// Validated like the plain constructor, but the source location is kept and the node is
        /// marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlPauseAlterAction(TSqlKeyword pause, ref  LocationInfo locationInfo)
        : this(ref  locationInfo, MemberValidation(pause) ? pause : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlPauseAlterAction(
            ref LocationInfo locationInfo,
            TSqlKeyword pause)
        : base(ref  locationInfo, isError: false)
        {
         _ = InitToken;
            Pause = pause;
        }

        /// <summary>
        /// Leaves Pause null and takes the error flag from the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlPauseAlterAction(ref LocationInfo locationInfo, bool isError)
        : base(ref  locationInfo, isError: isError)
        {
    _ = InitToken;
        }

        /// <summary>
        /// Error node made from raw text atoms for the factory; Pause is not set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlPauseAlterAction(Sequence<PlainAtom> text)
        : base(text)
        {
        _ = InitToken;
        }

        /// <summary>
        /// Error node carrying only a location, always flagged isError: true; Pause is not set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlPauseAlterAction(ref LocationInfo locationInfo)
        : base(ref  locationInfo, isError: true)
        {
       _ = InitToken;
        }

       [ExcludeFromCodeCoverage]
       protected TSqlPauseAlterAction(PlainAtom node)
       : base(node)
       {
       _ = InitToken;
       }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.PauseAlterAction;

        /// <summary>
        /// Only index 0 is valid and it yields Pause. Any other index throws ArgumentException,
        /// matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
            => index switch
            {
                0 => slot.Fill(Pause),
                _ => throw new ArgumentException("Index out of bounds")
            };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Assigned on the first read of Factory and returned from then on.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory
            <
                TSqlPauseAlterAction,
                TSqlPauseAlterAction.Builder
            >
        {
            protected override TSqlPauseAlterAction CreateErrorNode(ref LocationInfo location)
                => new TSqlPauseAlterAction(ref location);

            protected override TSqlPauseAlterAction CreateErrorNode(Sequence<PlainAtom> text)
                => new TSqlPauseAlterAction(text);

            public override
                TSqlPauseAlterAction.Builder CreateBuilder(TSqlPauseAlterAction node)
                => new TSqlPauseAlterAction.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public static Factory
            <
                TSqlPauseAlterAction,
                TSqlPauseAlterAction.Builder
            >
            Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// TSqlEmit builds a new node around the same keyword. TrackCopy then ties the copy to this
        /// node, using the token source when one is supplied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlPauseAlterAction Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreatePauseAlterAction(Pause);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// The replacer context may hand back a different keyword, which becomes the child of the
        /// rebuilt node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => TSqlEmit.Instance.CreatePauseAlterAction(ctx.Apply<TSqlKeyword>(Pause));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer
            <
                TSqlPauseAlterAction
            >
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the single child. CreateObject must read children back in this same order.
            /// </summary>
            protected override void WriteChildren(
                TSqlPauseAlterAction node, SerializerContext ctx)
            {
                ctx.Write(node.Pause);
            }

            /// <summary>
            /// Rebuilds the node from the one value read back, bypassing null validation through
            /// the filler constructor.
            /// </summary>
            protected override TSqlPauseAlterAction CreateObject(SerializerContext ctx)
                => new TSqlPauseAlterAction((TSqlKeyword)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder
            :
            CompoundBuilder
            <
                TSqlPauseAlterAction
            >
        {
            public Builder(
                TSqlPauseAlterAction origin = null)
                : base(origin)
            { }

            public override int TypeId => TSqlConstants.PauseAlterAction;

            /// <summary>
            /// An origin node yields a tracked copy. Without one, TSqlEmit builds a fresh node with
            /// the builder's comments.
            /// </summary>
            protected override TSqlPauseAlterAction BuildImpl()
            {
                // Verify if builder has a base element.
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.PauseAlterAction(Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // A null-member error from TSqlEmit is reported through the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
