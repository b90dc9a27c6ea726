/*
 * Represents a parsed DROP TRIGGER statement as an immutable syntax node with the DROP and TRIGGER
 * keywords and a comma-separated list of trigger names. Validating constructors check for nulls
 * and then forward to unvalidated ones. GetSlot and the serializer's write and read steps share
 * the order Drop, Trigger, TriggerNames. The nested Builder either copies an origin node through
 * Copy or emits a new node through SqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    [Category("DDL")]
    [GrammarElement("DROP TRIGGER")]
    public class SqlDropTrigger : SqlDataDefinitionLanguage, ISqlCodeUnit
    {
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Trigger;
        public readonly Sequence<SqlName, SqlComma> TriggerNames;

        public const string NodeName = "DropTrigger";

        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key so serialized data of this node type can be matched back to
        /// this serializer.
        /// </summary>
        private const long uniqueKey = 639276723486022899L;

        public string CodeUnitCategory => "TRIGGER";

        public ElementKind GetElementKind() { return ElementKind.DropTrigger; }

        /// <summary>
        /// MemberValidation throws before chaining when a member is null. Its always-true result
        /// only lets the check sit inside the constructor argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDropTrigger(SqlKeyword drop, SqlKeyword trigger, Sequence<SqlName, SqlComma> triggerNames)
            : this(MemberValidation(drop, trigger, triggerNames) ? drop : null, trigger, triggerNames, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword trigger, Sequence<SqlName, SqlComma> triggerNames)
        {
            // Reports only the first null in the order Drop, Trigger, TriggerNames: with trigger
            // and triggerNames both null, the exception names Trigger.
            var missingMember = drop is null ? nameof(Drop) : trigger is null ? nameof(Trigger) : triggerNames is null ? nameof(TriggerNames) : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlDropTrigger must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this unvalidated constructor's signature; the
        /// serializer calls it to skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropTrigger(SqlKeyword drop, SqlKeyword trigger, Sequence<SqlName, SqlComma> triggerNames, int __filler)
            : base(0)
        {
            Drop = drop;
            Trigger = trigger;
            TriggerNames = triggerNames;
        }



        [ExcludeFromCodeCoverage]
        internal SqlDropTrigger(SqlKeyword drop, SqlKeyword trigger, Sequence<SqlName, SqlComma> triggerNames, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, trigger, triggerNames) ? drop : null, trigger, triggerNames)
        {}

        /// <summary>
        /// Passing false to the base marks a regular node with members; the error constructors
        /// below pass true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDropTrigger(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword trigger, Sequence<SqlName, SqlComma> triggerNames)
            : base(ref locationInfo, false)
        {
            Drop = drop;
            Trigger = trigger;
            TriggerNames = triggerNames;
        }

        [ExcludeFromCodeCoverage]
        protected SqlDropTrigger(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}

        [ExcludeFromCodeCoverage]
        protected internal SqlDropTrigger(Sequence<PlainAtom> text)
            : base(text)
        {}

        /// <summary>
        /// Error node with only a location, returned by NodeFactory.CreateErrorNode; its members
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlDropTrigger(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}

        [ExcludeFromCodeCoverage]
        protected SqlDropTrigger(PlainAtom node)
            : base(node)
        {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.DropTrigger;

        /// <summary>
        /// Index map for traversal: 0 Drop, 1 Trigger, 2 TriggerNames. Any other index throws, and
        /// SlotCount must stay equal to the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Trigger);
                case 2: return TriggerNames.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Created on first access and kept in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlDropTrigger, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only the name list can be replaced; null keeps the current list, and both keywords are
        /// always reused. The new node is registered with the tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDropTrigger Copy(Sequence<SqlName, SqlComma> triggerNames = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateDropTrigger(Drop, Trigger, triggerNames ?? TriggerNames);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with each child passed through the replacer context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDropTrigger(ctx.Apply(Drop), ctx.Apply(Trigger), ctx.Apply(TriggerNames));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDropTrigger, Builder>
        {
            protected override SqlDropTrigger CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDropTrigger(ref location);
            }

            protected override SqlDropTrigger CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDropTrigger(text);
            }

            public override Builder CreateBuilder(SqlDropTrigger node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlDropTrigger>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes members in slot order; CreateObject must read them back in the same order.
            /// </summary>
            protected override void WriteChildren(SqlDropTrigger node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Trigger);
                node.TriggerNames.Serialize(ctx);
            }

            protected override SqlDropTrigger CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Left-to-right argument evaluation makes the reads follow the written order. The
                // filler constructor bypasses null validation.
                return new SqlDropTrigger((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<SqlName, SqlComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDropTrigger>
        {
            private Sequence<SqlName, SqlComma> triggerNames;
            private SequenceBuilder<SqlName, SqlComma> triggerNamesBuilder;

            /// <summary>
            /// With an origin, the builder starts from its trigger names; otherwise the list starts
            /// null.
            /// </summary>
            public Builder(SqlDropTrigger origin = null) : base(origin)
            {
                if ((object)origin != null)
                {
                    this.triggerNames = origin.TriggerNames;
                }
            }

            public override int TypeId => SqlConstants.DropTrigger;

            /// <summary>
            /// Created on first use from the current list. Setting TriggerNames discards it, so a
            /// stale builder cannot override the new value.
            /// </summary>
            public SequenceBuilder<SqlName, SqlComma> TriggerNamesBuilder => triggerNamesBuilder ?? (triggerNamesBuilder = CreateSequenceBuilder(triggerNames));

            public Sequence<SqlName, SqlComma> TriggerNames
            {
                get => triggerNames;
                set
                { this.triggerNames = value; SetModified(); triggerNamesBuilder = null; }
            }

            /// <summary>
            /// A pending names builder wins over the stored list. Without an origin, only the names
            /// and comments go to SqlEmit, and an ArgumentNullException from it is rethrown as this
            /// builder's missing-member exception.
            /// </summary>
            protected override SqlDropTrigger BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(triggerNamesBuilder?.Build() ?? triggerNames, CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.DropTrigger(triggerNamesBuilder?.Build() ?? triggerNames, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
