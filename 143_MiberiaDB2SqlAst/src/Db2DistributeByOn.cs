/*
 * Defines a node with two children: a Db2Keyword in DISTRIBUTE and a Db2ByOnKeyword in ByOn. It is
 * one of the Db2Distribution forms. The internal constructors check both children for null before
 * any field is set, while the protected filler constructor used by the serializer skips the check.
 * Tree walkers see the children as slots 0 and 1 in that order, and the serializer writes and
 * reads them in the same order. Copy, Replace and the Builder create new nodes through Db2Emit,
 * and the Builder holds only ByOn.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Miberia.DB2.Sql.Ast
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class Db2DistributeByOn : Db2Distribution
    {
        #region Properties and indexers

        public readonly Db2Keyword DISTRIBUTE;
        public readonly Db2ByOnKeyword ByOn;

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes
        /// dISTRIBUTE through. Its effect is that the null checks run before the chained
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2DistributeByOn(Db2Keyword dISTRIBUTE, Db2ByOnKeyword byOn)
            : this(MemberValidation(dISTRIBUTE, byOn) ? dISTRIBUTE : null, byOn, 0)
        {
        }



        public const string NodeName = "DistributeByOn";

        #endregion


        #region Factory

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<Db2DistributeByOn, Builder> Factory { get { return factory = factory ?? new NodeFactory(); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2DistributeByOn, Builder>
        {
            protected override Db2DistributeByOn CreateErrorNode(ref LocationInfo location)
            {
                return new Db2DistributeByOn(ref location);
            }

            protected override Db2DistributeByOn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2DistributeByOn(text);
            }

            public override Builder CreateBuilder(Db2DistributeByOn node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// DISTRIBUTE is checked first, so when both children are null the exception names
        /// DISTRIBUTE.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword dISTRIBUTE, Db2ByOnKeyword byOn)
        {
            if (dISTRIBUTE == null)
                throw new ArgumentNullException("DISTRIBUTE", "Db2DistributeByOn must not contain null members.");

            if (byOn == null)
                throw new ArgumentNullException("ByOn", "Db2DistributeByOn must not contain null members.");

            return true;
        }

        /// <summary>
        /// The int only selects this overload. No location is recorded and no null check runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DistributeByOn(Db2Keyword dISTRIBUTE, Db2ByOnKeyword byOn, int __filler) : base(0)
        {
            this.DISTRIBUTE = dISTRIBUTE;
            this.ByOn = byOn;
        }

        /// <summary>
        /// Applies the same guard as the two-argument constructor, then records the location
        /// through the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2DistributeByOn(Db2Keyword dISTRIBUTE, Db2ByOnKeyword byOn, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(dISTRIBUTE, byOn) ? dISTRIBUTE : null, byOn)
        {
        }

        /// <summary>
        /// Passing false marks a normal node at the location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DistributeByOn(ref LocationInfo locationInfo, Db2Keyword dISTRIBUTE, Db2ByOnKeyword byOn) : base(ref locationInfo, false)
        {
            this.DISTRIBUTE = dISTRIBUTE;
            this.ByOn = byOn;
        }

        [ExcludeFromCodeCoverage]
        protected Db2DistributeByOn(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2DistributeByOn(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Passing true marks an error node, and both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2DistributeByOn(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2DistributeByOn(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Base class member overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.DistributeByOn; } }

        /// <summary>
        /// Slot 0 is DISTRIBUTE and slot 1 is ByOn. Any index from 2 upward throws, in line with a
        /// SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.DISTRIBUTE);
            if (index == 1)
                return slot.Fill(this.ByOn);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Only ByOn can be replaced here; DISTRIBUTE is always carried over from this node. A null
        /// byOn keeps the current ByOn, so Copy() gives a new node with both children unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2DistributeByOn Copy(Db2ByOnKeyword byOn = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateDistributeByOn(this.DISTRIBUTE, byOn ?? this.ByOn);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Both children pass through ctx.Apply in slot order before Db2Emit builds the
        /// replacement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return
                Db2Emit.Instance.CreateDistributeByOn(
                    ctx.Apply(this.DISTRIBUTE),
                    ctx.Apply(this.ByOn)
                    );
        }
        
        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2DistributeByOn>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(Db2DistributeByOn node, SerializerContext ctx)
            {
                ctx.Write(node.DISTRIBUTE);
                ctx.Write(node.ByOn);
            }

            /// <summary>
            /// The reads must stay in the order WriteChildren wrote them, DISTRIBUTE then ByOn,
            /// because each result is cast to that position's type.
            /// </summary>
            protected override Db2DistributeByOn CreateObject(SerializerContext ctx)
            {
                return
                    new Db2DistributeByOn(
                        (Db2Keyword)ctx.Read(),
                        (Db2ByOnKeyword)ctx.Read(),
                        0
                );
            }
        }

        private const long uniqueKey = 639276723740148019L;

        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2DistributeByOn>
        {
            /// <summary>
            /// Only ByOn is taken from the origin.
            /// </summary>
            public Builder(Db2DistributeByOn origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.byOn = origin.ByOn;
                }
            }

            public override int TypeId { get { return Db2Constants.DistributeByOn; } }

            private Db2ByOnKeyword byOn;

            public Db2ByOnKeyword ByOn
            {
                get { return byOn; }
                set
                { 
                    // The null check applies only without an origin. With an origin, a null ByOn
                    // reaches Copy, whose byOn ?? this.ByOn keeps the origin's ByOn.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "ByOn value can't be null.");
                    this.byOn = value; 
                    SetModified();
                }
            }

            protected override Db2DistributeByOn BuildImpl()
            {
                // With an origin, building goes through Copy so that the new node is tracked with
                // CopyTrackerToken.
                if (Origin != null)
                {
                    return Origin.Copy(byOn, CopyTrackerToken);
                }

                // Without an origin, Db2Emit.DistributeByOn receives ByOn and the builder's
                // Comments. An ArgumentNullException it raises is rethrown as the missing-member
                // exception.
                try
                {
                    return Db2Emit.Instance.DistributeByOn(
                        this.byOn,
                        base.Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
