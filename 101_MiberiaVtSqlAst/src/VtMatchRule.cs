/*
 * Defines an immutable syntax-tree node with four children: two keywords plus an AllFirst part and
 * an Events part. Its constructors build validated, located, unvalidated and error nodes. GetSlot,
 * SlotCount and the nested Serializer all use the same child order, and Copy and Replace rebuild
 * the node through VtEmit.Instance. The nested Builder keeps only the AllFirst and Events members.
 * With an origin node it delegates to Copy, otherwise to VtEmit.Instance.MatchRule. The lazily
 * created NodeFactory hands out error nodes and builders.
 */
namespace Miberia.Vt.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    using SnowFlake.Common.Script.Ast;  
    
    public partial class VtMatchRule : VtCompound
    {
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, before any field is set, and
        /// either throws or returns true, so the ternary always forwards rows unchanged to the
        /// unvalidated constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtMatchRule(SqlKeyword rows, SqlKeyword match, VtAllFirst allFirst, VtEventEvents events)
            : this(
                MemberValidation(rows, match, allFirst, events) ? rows : null, match, allFirst, events, default(int))/* Non Interned & Non Terminal Version*/
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword rows, SqlKeyword match, VtAllFirst allFirst, VtEventEvents events)
        {
            // The chained conditionals report only the first null member, in the order Rows,
            // Match, AllFirst, Events; for example, with rows set but match and events both null,
            // the exception names Match.
            var resultNameof = (rows is null) ? "Rows" : (match is null) ? "Match" : (allFirst is null) ? "AllFirst" : (events is null) ? "Events" : null;
            if (resultNameof != null)
                throw new ArgumentNullException(resultNameof, "VtMatchRule must not contain null members.");
            return true;
        }

        /// <summary>
        /// The trailing int only separates this signature from the validating internal overload
        /// with the same four members; the Serializer calls it with 0, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtMatchRule(SqlKeyword rows, SqlKeyword match, VtAllFirst allFirst, VtEventEvents events, int __filler) : base(/*Token=*/0)
        {
            Rows = rows;
            Match = match;
            AllFirst = allFirst;
            Events = events;
        }
        
        /// <summary>
        /// Validates like the first constructor, but also records the given source location and
        /// marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtMatchRule(SqlKeyword rows, SqlKeyword match, VtAllFirst allFirst, VtEventEvents events, ref LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(rows, match, allFirst, events) ? rows : null, match, allFirst, events)/* Non Interned & Non Terminal Version*/
        { }

        [ExcludeFromCodeCoverage]
        protected VtMatchRule(ref LocationInfo locationInfo, SqlKeyword rows, SqlKeyword match, VtAllFirst allFirst, VtEventEvents events) : base(ref locationInfo, isError: false)/* Non Interned Version*/
        {
            Rows = rows;
            Match = match;
            AllFirst = allFirst;
            Events = events;
        }

        /// <summary>
        /// No children are assigned here, so all four fields stay null whatever isError says.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtMatchRule(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal VtMatchRule(Sequence<PlainAtom> text) : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal VtMatchRule(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        { }

        [ExcludeFromCodeCoverage]
        protected VtMatchRule(PlainAtom node) : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return VtConstants.MatchRule; } }

        /// <summary>
        /// Indexes follow the field order, 0 for Rows up to 3 for Events, and must agree with
        /// SlotCount; any other index, including a negative one, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
            index switch
            {
                0 => slot.Fill(Rows),
                1 => slot.Fill(Match),
                2 => slot.Fill(AllFirst),
                3 => slot.Fill(Events),
                _ => throw new ArgumentException("Index out of bounds")
            };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        public readonly SqlKeyword Rows;
        public readonly SqlKeyword Match;
        public readonly VtAllFirst AllFirst;
        public readonly VtEventEvents Events;
        public const string NodeName = "MatchRule";

        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on the first read of this property and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<VtMatchRule, VtMatchRule.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null argument means keep the current child, so Copy cannot clear AllFirst or Events,
        /// and Rows and Match are always taken from this node. TrackCopy then links the clone to
        /// this node through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtMatchRule Copy(VtAllFirst allFirst = null, VtEventEvents events = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var cloned = VtEmit.Instance.CreateMatchRule(
                Rows,
                Match,
                allFirst == null ? AllFirst : allFirst,
                events == null ? Events : events);
            TrackCopy(cloned, trackerTokenSource);
            return cloned;
        }

        /// <summary>
        /// Passes each of the four children through the replacer context in slot order and emits a
        /// fresh node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return VtEmit.Instance.CreateMatchRule(
                ctx.Apply(Rows),
                ctx.Apply(Match),
                ctx.Apply(AllFirst),
                ctx.Apply(Events));
        }

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Zenletia.Common.AST.Factory<VtMatchRule, VtMatchRule.Builder>
        {
            protected override VtMatchRule CreateErrorNode(ref LocationInfo location)
            {
                return new VtMatchRule(ref location);
            }

            protected override VtMatchRule CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtMatchRule(text);
            }

            public override Builder CreateBuilder(VtMatchRule node)
            {
                return new VtMatchRule.Builder(node);
            }
        }

        /// <summary>
        /// Serialization delegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<VtMatchRule>
        {
            private const long uniqueKey = 639276723730749633L;
            public override long Key { get { return uniqueKey; } }
            
            /// <summary>
            /// Children are written in slot order, and CreateObject reads them back in the same
            /// order; changing one side alone would put values into the wrong members or fail the
            /// casts.
            /// </summary>
            protected override void WriteChildren(VtMatchRule node, SerializerContext ctx)
            {
                ctx.Write(node.Rows);
                ctx.Write(node.Match);
                ctx.Write(node.AllFirst);
                ctx.Write(node.Events);
            }

            protected override VtMatchRule CreateObject(SerializerContext ctx)
            {
                return new VtMatchRule(
                    /*Rows*/(SqlKeyword)ctx.Read(),
                    /*Match*/(SqlKeyword)ctx.Read(),
                    /*AllFirst*/(VtAllFirst)ctx.Read(),
                    /*Events*/(VtEventEvents)ctx.Read(),
                    0);
            }

            /// <summary>
            /// Auto-Generated Constructor.
            /// </summary>
            public Serializer(){ }
        }

        /// <summary>
        /// Represents a builder for <see cref="VtMatchRule" />.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtMatchRule>
        {
            private VtAllFirst allFirst;
            private VtEventEvents events;

            /// <summary>
            /// Starting from an origin seeds both members with its children, so an unmodified
            /// builder rebuilds a node with the same children.
            /// </summary>
            public Builder(VtMatchRule origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    allFirst = origin.AllFirst;
                    events = origin.Events;
                }

            }

            public override int TypeId { get { return VtConstants.MatchRule; } }
        
            public VtAllFirst AllFirst
            {
                get
                {
                    return allFirst;
                }

                // Null is rejected only when there is no origin. With an origin, a null value is
                // stored, and BuildImpl passes it to Copy, which then keeps the origin's child.
                set
                {
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "AllFirst value can't be null.");
                    allFirst = value;
                    SetModified();
                }
            }
            public VtEventEvents Events
            {
                get
                {
                    return events;
                }

                set
                {
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "Events value can't be null.");
                    events = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, Rows and Match come from that node through Copy. Without one, only
            /// AllFirst and Events are passed to VtEmit.Instance.MatchRule, and an
            /// ArgumentNullException from it is turned into the base builder's missing-member
            /// exception.
            /// </summary>
            protected override VtMatchRule BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(allFirst, events, CopyTrackerToken);
                }

                try
                {
                    return VtEmit.Instance.MatchRule(
                        allFirst,
                        events,
                        comments: Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

    }
}
