/*
 * Represents a syntax tree node with two keyword children, a GP keyword and an SQL keyword, held
 * in read-only fields and exposed to generic tree code through two numbered slots. The internal
 * constructors that take members run MemberValidation first, so a null child raises
 * ArgumentNullException; the protected overloads assign without checks and serve the serializer
 * and error-node creation. A NodeFactory created on first use supplies error nodes and Builders.
 * The nested Serializer writes and reads the two children in a fixed order, and Copy and Replace
 * rebuild the node through GPEmit.Instance.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.GP.Sql.Ast
{
    public class GPCoordinatorOption : GPCompound
    {
        #region Members
        public readonly GPKeyword Coordinator;
        public readonly SqlKeyword Only;
        #endregion

        #region Constructors
        /// <summary>
        /// Validation runs inside the this(...) argument list because a chained constructor call
        /// comes before any body code; MemberValidation either throws or returns true, so
        /// coordinator passes through unchanged and the trailing 0 selects the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPCoordinatorOption(GPKeyword coordinator
            , SqlKeyword only)
            : this(
                MemberValidation(coordinator, only) ? coordinator : null
            ,only
            , 0)
        {
        }

        /// <summary>
        /// Coordinator is tested before Only, so when both are null the exception names
        /// Coordinator; returning true lets the call sit inside a conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]static private bool MemberValidation(GPKeyword coordinator
            , SqlKeyword only)
        {
            var failedMember =
                coordinator == null ? "Coordinator" :
                only == null ? "Only" :
                null;
            if (failedMember != null)
                throw new ArgumentNullException(failedMember, "GPCoordinatorOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked overload: the int parameter is unused and only gives this constructor a
        /// signature distinct from the validating one. The serializer calls it with values read
        /// from the stream, so null children are not rejected here.
        /// </summary>
        [ExcludeFromCodeCoverage]protected GPCoordinatorOption(GPKeyword coordinator, SqlKeyword only
            , int __filler)
            : base(0)
        {
            Coordinator = coordinator;
            Only = only;
        }

        /// <summary>
        /// Same null check as the first constructor, but it keeps the source location and passes
        /// isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]internal GPCoordinatorOption(GPKeyword coordinator
            , SqlKeyword only
            , ref LocationInfo locationInfo)
            : this(ref locationInfo
                , MemberValidation(coordinator, only) ? coordinator : null
                , only )
        {
        }

        [ExcludeFromCodeCoverage]protected GPCoordinatorOption(ref LocationInfo locationInfo
            , GPKeyword coordinator, SqlKeyword only)
            : base(ref locationInfo, false)
        {
            Coordinator = coordinator;
            Only = only;
        }

        /// <summary>
        /// Leaves both children null; the caller decides whether the node counts as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]protected GPCoordinatorOption(ref LocationInfo locationInfo
            , bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]protected internal GPCoordinatorOption(Sequence<PlainAtom> text)
            : base(text)
        {

        }

        /// <summary>
        /// Error node at a location: isError is true and both children stay null. NodeFactory uses
        /// this and the text overload to build error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]protected internal GPCoordinatorOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {

        }

        [ExcludeFromCodeCoverage]protected GPCoordinatorOption(PlainAtom node) : base(node) { }

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]protected override int AstType
        {
            get { return GPConstants.CoordinatorOption; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Slot 0 is Coordinator and slot 1 is Only, matching SlotCount of 2; any other index,
        /// negatives included, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Coordinator);
            if (index == 1)
                return slot.Fill(Only);

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]protected override int SlotCount
        {
            get { return 2; }
        }
        #endregion

        #region NodeFactory

        /// <summary>
        /// Stays null until Factory is first read, then holds the one NodeFactory returned by later
        /// reads.
        /// </summary>
        static private NodeFactory factory;

        [ExcludeFromCodeCoverage]public static Factory<GPCoordinatorOption, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]private class NodeFactory : Factory<GPCoordinatorOption, Builder>
        {
            protected override GPCoordinatorOption CreateErrorNode(ref LocationInfo location)
            { return new GPCoordinatorOption(ref location); }

            protected override GPCoordinatorOption CreateErrorNode(Sequence<PlainAtom> text)
            { return new GPCoordinatorOption(text); }

            public override Builder CreateBuilder(GPCoordinatorOption node)
            { return new Builder(node); }
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]public class Builder : CompoundBuilder<GPCoordinatorOption>
        {
            public Builder(GPCoordinatorOption origin = null)
                : base(origin) { }

            public override int TypeId
            {
                get { return GPConstants.CoordinatorOption; }
            }

            /// <summary>
            /// A builder made from an existing node returns a copy of it, passing CopyTrackerToken
            /// for tracking; otherwise it asks GPEmit for a new node, and an ArgumentNullException
            /// from that call is turned into the exception given by GetMissingMemberException.
            /// </summary>
            protected override GPCoordinatorOption BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return
                        GPEmit.Instance.CoordinatorOption(
						Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw GetMissingMemberException(ane);
                }
            }
        }
        #endregion

        #region Node Serializer

        /// <summary>
        /// The Serializer reports this value as its Key.
        /// </summary>
        const long uniqueKey = 639276723828081147L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPCoordinatorOption>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// CreateObject reads the children back in this same order, Coordinator then Only, so
            /// the two writes must not be swapped.
            /// </summary>
            protected override void WriteChildren(GPCoordinatorOption node, SerializerContext ctx)
            {
                ctx.Write(node.Coordinator);
                ctx.Write(node.Only);
            }

            protected override GPCoordinatorOption CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read yields Coordinator and
                // the second Only; a non-null value of another type makes the cast throw
                // InvalidCastException.
                return new GPCoordinatorOption((GPKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
        #endregion

        public const string NodeName = "CoordinatorOption";

        #region Copy & Replacer

        /// <summary>
        /// The node is rebuilt from this node's own child references through GPEmit, and then
        /// TrackCopy records it against the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]public GPCoordinatorOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
			var copy =
				GPEmit.Instance.CreateCoordinatorOption(
					Coordinator
					, Only
				);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child goes through ctx.Apply first, and the node is rebuilt from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]protected override Compound Replace(ReplacerContext ctx)
        {
			return 
				GPEmit.Instance.CreateCoordinatorOption(
					ctx.Apply(Coordinator)
					, ctx.Apply(Only)
				);
        }

        #endregion
    }
}
