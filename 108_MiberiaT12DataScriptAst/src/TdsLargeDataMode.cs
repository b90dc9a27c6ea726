/*
 * Represents the BTEQ LARGEDATAMODE statement as an immutable node with four children in source
 * order: optional point, optional SET keyword, the required LARGEDATAMODE keyword, and an optional
 * on/off keyword. Point, Set and OnOrOff are inherited. Each inherited copy hook, at the point,
 * set and on/off levels, funnels into the single Copy here, so a change made at any level yields a
 * TdsLargeDataMode. New nodes come from TdsEmit.Instance, and the Serializer writes the children
 * in slot order and reads them back the same way. The nested Builder holds only the three optional
 * flags.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using SnowFlake.Common.Script.Ast;

    [Category("BTEQ", true, false)]
    [GrammarElement("LARGEDATAMODE", true, false)]
    public class TdsLargeDataMode : TdsStatWithOnOrOFF, ITdsScriptTopLevelStatement {


        /// <summary>
        /// The only child this class adds to those of its bases, and the only one MemberValidation
        /// checks.
        /// </summary>
        [Compound.After("Set")]
        public readonly TdsKeyword LargeDataMode;

        public const string NodeName = "LargeDataMode";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723738638687L;

        /// <summary>
        /// The optional children may be empty, so only the required keyword is tested; the
        /// exception names NodeName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword largeDataMode)
        {
            if (largeDataMode == null)
            {
                throw new ArgumentNullException(NodeName, $"{nameof(TdsLargeDataMode)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Validation runs inside the initializer, and since it throws or returns true, point
        /// always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsLargeDataMode(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword largeDataMode, Option<TdsKeyword> onOrOff) : this(MemberValidation(largeDataMode) ? point : default, set, largeDataMode, onOrOff, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsLargeDataMode(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword largeDataMode, Option<TdsKeyword> onOrOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(largeDataMode) ? point : default, set, largeDataMode, onOrOff) { }

        /// <summary>
        /// __filler separates this unchecked overload, used by the Serializer, from the validating
        /// constructor with the same first four parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsLargeDataMode(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword largeDataMode, Option<TdsKeyword> onOrOff, int __filler)
            : base(point, set, onOrOff, 0)
        {
            LargeDataMode = largeDataMode;
        }

        /// <summary>
        /// Passes point, set and onOrOff to the base and keeps only the keyword itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsLargeDataMode(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword largeDataMode, Option<TdsKeyword> onOrOff)
            : base(ref locationInfo, point, set, onOrOff)
        {
            LargeDataMode = largeDataMode;
        }

        [ExcludeFromCodeCoverage]
        protected TdsLargeDataMode(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsLargeDataMode(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsLargeDataMode(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsLargeDataMode(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdsConstants.LargeDataMode;
            }
        }

        /// <summary>
        /// Slot order matches source order and the Serializer's order. Optional children fill
        /// through their Option, and the four cases must match SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Point.Fill(ref slot);
                case 1: return Set.Fill(ref slot);
                case 2: return slot.Fill(LargeDataMode);
                case 3: return OnOrOff.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsLargeDataMode, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Hook for the on/off base level; all three flags are forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point, bool? set, bool? onOrOff, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point: point, set: set, onOrOff: onOrOff, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Hook for the set level, which has no on/off flag, so onOrOff stays null and is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point: point, set: set, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Hook for the point level; set and onOrOff stay null and are kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point: point, trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// A null flag keeps the current child, true inserts the standard token, and false gives an
        /// empty option. For example, Copy(set: false, onOrOff: true) on a node with a point and
        /// SET but no on/off keyword keeps the point, drops SET and inserts Keyword.OnOrOff. The
        /// LARGEDATAMODE keyword is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsLargeDataMode Copy(bool? point = null, bool? set = null, bool? onOrOff = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateLargeDataMode(
                point: point == null ? Point : point == true ? Operator.Point : Option.Empty,
                set: set == null ? Set : set == true ? Keyword.Set : Option.Empty,
                LargeDataMode,
                onOrOff: onOrOff == null ? OnOrOff : onOrOff == true ? Keyword.OnOrOff : Option.Empty);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from the context's result for each child, in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateLargeDataMode(
                ctx.Apply(Point),
                ctx.Apply(Set),
                ctx.Apply(LargeDataMode),
                ctx.Apply(OnOrOff)
                );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsLargeDataMode, Builder>
        {
            protected override TdsLargeDataMode CreateErrorNode(ref LocationInfo location)
            {
                return new TdsLargeDataMode(ref location);
            }
            protected override TdsLargeDataMode CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsLargeDataMode(text);
            }
            public override Builder CreateBuilder(TdsLargeDataMode node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsLargeDataMode>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Each Option serializes itself even when empty, so the reader can always consume four
            /// entries in this order.
            /// </summary>
            protected override void WriteChildren(TdsLargeDataMode node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                node.Set.Serialize(ctx);
                ctx.Write(node.LargeDataMode);
                node.OnOrOff.Serialize(ctx);
            }

            /// <summary>
            /// Arguments evaluate left to right, so point, set, keyword and on/off are read back
            /// exactly as written.
            /// </summary>
            protected override TdsLargeDataMode CreateObject(SerializerContext ctx)
            {
                return new TdsLargeDataMode(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), Option<TdsKeyword>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Edits are kept as nullable flags: null means keep or omit, true means present, and false
        /// means absent.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsLargeDataMode>
        {
            private bool? point;
            private bool? set;
            private bool? onOrOff;

            public Builder(TdsLargeDataMode origin = null)
                : base(origin)
            {
                // Each flag becomes true when the origin has that child and stays null otherwise;
                // Copy treats null as keep, so an unedited builder reproduces the origin.
                if (origin != null)
                {
                    if (origin.Point.HasValue) { point = origin.Point.HasValue; }
                    if (origin.Set.HasValue) { set = origin.Set.HasValue; }
                    if (origin.OnOrOff.HasValue) { onOrOff = origin.OnOrOff.HasValue; }
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdsConstants.LargeDataMode;
                }
            }
            public bool? Point
            {
                get
                {
                    return point;
                }
                set
                {
                    point = value;
                    this.SetModified();
                }
            }
            public bool? Set
            {
                get
                {
                    return set;
                }
                set
                {
                    set = value;
                    this.SetModified();
                }
            }
            public bool? OnOrOff
            {
                get
                {
                    return onOrOff;
                }
                set
                {
                    onOrOff = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the flags are handed to Copy along with CopyTrackerToken, so unset
            /// flags keep the origin's children.
            /// </summary>
            protected override TdsLargeDataMode BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        point: point,
                        set: set,
                        onOrOff: onOrOff,
                        trackerTokenSource: CopyTrackerToken
                        );
                }

                try
                {
                    // Without an origin, the node is created from the three flags and the
                    // comments. An ArgumentNullException is converted by
                    // GetMissingMemberException.
                    return TdsEmit.Instance.LargeDataMode(
                        point: point,
                        set: set,
                        onOrOff: onOrOff,
                        comments: Comments
                        );
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
