/*
 * Models the ABORT action of an alter-index statement as a syntax node with exactly one child
 * slot, which holds the ABORT keyword. The internal constructors reject a null keyword, while the
 * protected constructors, the error constructors reached through the factory, and the serializer's
 * read path skip that check. Copy and Replace both rebuild the node through TSqlEmit. The nested
 * Serializer writes and reads the one keyword under a fixed type key. The Builder either copies
 * its origin node or asks TSqlEmit for a new node carrying its comments.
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
    /// Belongs to the <c>&lt;alter_index_action&gt;</c> rule. Represents the <c>ABORT</c> action.
    /// </summary>
    public class TSqlAbortAlterAction
    : SqlAlterIndexAction, ITSqlAst, IVisitable<IAst>
    {
        public readonly TSqlKeyword Abort;

        public const string NodeName = "AbortAlterAction";

        /// <summary>
        /// Returned by Serializer.Key so that a serialized node can be matched back to this class;
        /// it must stay distinct from every other serializer key.
        /// </summary>
        private const long uniqueKey = 639276723841857070L;

        /// <summary>
        /// Validates first, so a null keyword throws ArgumentNullException naming Abort before any
        /// base construction runs. The int argument only selects the unvalidated overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAbortAlterAction(TSqlKeyword abort)
        : this(MemberValidation(abort) ? abort : null, 0)
        {
        }

        /// <summary>
        /// Returns true or throws, which lets it be used inside a constructor-chaining expression.
        /// The null check is done on a local first so that the thrown exception names the offending
        /// member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword abort)
        {
            var nullMember =
                abort == null ? nameof(Abort) : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "TSqlAbortAlterAction must not contain null members.");
            return true;
        }

        private static readonly Zenletia.Common.Nil InitToken = TSqlLanguageServices.InitToken;

        /// <summary>
        /// Unvalidated path, also used by the serializer. It calls base(0) and records no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAbortAlterAction(TSqlKeyword abort, int __filler)
        : base(0)
        {
            // Touching the static field forces this class's static initializer to run, and that
            // initializer in turn initializes TSqlLanguageServices.
            _ = InitToken;
            Abort = abort;
        }

        /// <summary>
        /// Same null check as the plain constructor, but the node also keeps the given source
        /// location and is marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAbortAlterAction(TSqlKeyword abort, ref  LocationInfo locationInfo)
        : this(ref  locationInfo, MemberValidation(abort) ? abort : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlAbortAlterAction(
            ref LocationInfo locationInfo,
            TSqlKeyword abort)
        : base(ref  locationInfo, isError: false)
        {
         _ = InitToken;
            Abort = abort;
        }

        /// <summary>
        /// Leaves Abort null. Callers choose the error flag themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAbortAlterAction(ref LocationInfo locationInfo, bool isError)
        : base(ref  locationInfo, isError: isError)
        {
    _ = InitToken;
        }

        /// <summary>
        /// Error-node form built from raw text atoms, used by the factory. Abort stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAbortAlterAction(Sequence<PlainAtom> text)
        : base(text)
        {
        _ = InitToken;
        }

        /// <summary>
        /// Error-node form that records only a location; isError is always true here and Abort
        /// stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAbortAlterAction(ref LocationInfo locationInfo)
        : base(ref  locationInfo, isError: true)
        {
       _ = InitToken;
        }

       [ExcludeFromCodeCoverage]
       protected TSqlAbortAlterAction(PlainAtom node)
       : base(node)
       {
       _ = InitToken;
       }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.AbortAlterAction;

        /// <summary>
        /// Index 0 is the only valid slot and yields Abort. Any other index, including negative
        /// ones, throws ArgumentException, which matches SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
            => index switch
            {
                0 => slot.Fill(Abort),
                _ => throw new ArgumentException("Index out of bounds")
            };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created on the first read of Factory and cached afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory
            <
                TSqlAbortAlterAction,
                TSqlAbortAlterAction.Builder
            >
        {
            protected override TSqlAbortAlterAction CreateErrorNode(ref LocationInfo location)
                => new TSqlAbortAlterAction(ref location);

            protected override TSqlAbortAlterAction CreateErrorNode(Sequence<PlainAtom> text)
                => new TSqlAbortAlterAction(text);

            public override
                TSqlAbortAlterAction.Builder CreateBuilder(TSqlAbortAlterAction node)
                => new TSqlAbortAlterAction.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public static Factory
            <
                TSqlAbortAlterAction,
                TSqlAbortAlterAction.Builder
            >
            Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Builds a new node from the same Abort keyword through TSqlEmit. TrackCopy then records
        /// the link between the original and the copy using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAbortAlterAction Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateAbortAlterAction(Abort);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes the single child through the replacer context, then builds a new node from
        /// whatever keyword comes back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => TSqlEmit.Instance.CreateAbortAlterAction(ctx.Apply<TSqlKeyword>(Abort));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer
            <
                TSqlAbortAlterAction
            >
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(
                TSqlAbortAlterAction node, SerializerContext ctx)
            {
                ctx.Write(node.Abort);
            }

            /// <summary>
            /// Must read exactly what WriteChildren wrote, in the same order. The filler
            /// constructor skips null validation on this path.
            /// </summary>
            protected override TSqlAbortAlterAction CreateObject(SerializerContext ctx)
                => new TSqlAbortAlterAction((TSqlKeyword)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder
            :
            CompoundBuilder
            <
                TSqlAbortAlterAction
            >
        {
            public Builder(
                TSqlAbortAlterAction origin = null)
                : base(origin)
            { }

            public override int TypeId => TSqlConstants.AbortAlterAction;

            /// <summary>
            /// With an origin node, the build is a tracked copy of that node. Without one, TSqlEmit
            /// creates the node from the builder's comments.
            /// </summary>
            protected override TSqlAbortAlterAction BuildImpl()
            {
                // Verify if builder has a base element.
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.AbortAlterAction(Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // Turns a null-member failure from TSqlEmit into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
