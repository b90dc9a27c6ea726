/*
 * Represents a list of trigger events separated by OR punctuators, held as one sequence child.
 * Internal constructors check that the sequence is not null and then chain to protected
 * constructors that store it. The serializer uses the unchecked constructor, and the error factory
 * uses the error constructors. Copy, Replace and Builder.BuildImpl never change this node; each
 * builds a new one through SqlEmit.Instance. The single slot exposes the sequence for tree
 * traversal.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlTriggerEventsList : SqlCompound, ISqlTriggerClause, IAst, IVisitable<IAst>, ILocatable
    {
        public readonly Sequence<SqlTriggerEvent, SqlOrPunctuator> TriggerEvents;
        public const string NodeName = "TriggerEventsList";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723486517282L;

        /// <summary>
        /// Validation runs inside the constructor initializer because no statement can run before
        /// this(...). MemberValidation either throws or returns true, so the null branch is never
        /// taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTriggerEventsList(Sequence<SqlTriggerEvent, SqlOrPunctuator> triggerEvents)
            : this(MemberValidation(triggerEvents) ? triggerEvents : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SqlTriggerEvent, SqlOrPunctuator> triggerEvents)
        {
            // A null sequence is reported by member name; for example, passing null throws
            // ArgumentNullException with ParamName "TriggerEvents".
            string missingMember = triggerEvents is null ? "TriggerEvents" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlTriggerEventsList must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only selects this overload. It stores the sequence without validation,
        /// and it is the constructor the serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTriggerEventsList(Sequence<SqlTriggerEvent, SqlOrPunctuator> triggerEvents, int __filler)
            : base(0)
        {
            TriggerEvents = triggerEvents;
        }

        [ExcludeFromCodeCoverage]
        internal SqlTriggerEventsList(Sequence<SqlTriggerEvent, SqlOrPunctuator> triggerEvents, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(triggerEvents) ? triggerEvents : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTriggerEventsList(ref LocationInfo locationInfo, Sequence<SqlTriggerEvent, SqlOrPunctuator> triggerEvents)
            : base(ref locationInfo, false)
        {
            TriggerEvents = triggerEvents;
        }

        [ExcludeFromCodeCoverage]
        protected SqlTriggerEventsList(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlTriggerEventsList(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location: isError is fixed to true and TriggerEvents stays
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlTriggerEventsList(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTriggerEventsList(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.TriggerEventsList; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the whole sequence, which fills the slot itself. Any other index throws,
            // which matches SlotCount of 1.
            if (index == 0)
            {
                return TriggerEvents.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlTriggerEventsList, Builder> Factory
        {
            // Created on first access and cached in the static field for later calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Passing null for triggerEvents keeps the current sequence. The new node is built by
        /// SqlEmit.Instance and then registered through TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTriggerEventsList Copy(Sequence<SqlTriggerEvent, SqlOrPunctuator> triggerEvents = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlTriggerEventsList copy = SqlEmit.Instance.CreateTriggerEventsList(triggerEvents ?? TriggerEvents);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The sequence goes through the replacer context, and a new list is created from what
            // it returns; this node is left unchanged.
            return SqlEmit.Instance.CreateTriggerEventsList(ctx.Apply<SqlTriggerEvent, SqlOrPunctuator>(TriggerEvents));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlTriggerEventsList, Builder>
        {
            protected override SqlTriggerEventsList CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTriggerEventsList(ref location);
            }

            protected override SqlTriggerEventsList CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTriggerEventsList(text);
            }

            public override Builder CreateBuilder(SqlTriggerEventsList node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlTriggerEventsList>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlTriggerEventsList node, SerializerContext ctx)
            {
                // Writes the only child; CreateObject must read children back in the same order,
                // which here is one sequence.
                node.TriggerEvents.Serialize(ctx);
            }

            protected override SqlTriggerEventsList CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so the sequence is stored exactly as read.
                return new SqlTriggerEventsList(Sequence<SqlTriggerEvent, SqlOrPunctuator>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTriggerEventsList>
        {
            /// <summary>
            /// The plain value of the sequence. Once triggerEventsBuilder has been created,
            /// BuildImpl uses it in preference to this value.
            /// </summary>
            private Sequence<SqlTriggerEvent, SqlOrPunctuator> triggerEvents;
            private SequenceBuilder<SqlTriggerEvent, SqlOrPunctuator> triggerEventsBuilder;

            public Builder(SqlTriggerEventsList origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    triggerEvents = origin.TriggerEvents;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.TriggerEventsList; }
            }

            public SequenceBuilder<SqlTriggerEvent, SqlOrPunctuator> TriggerEventsBuilder
            {
                // Created from the current triggerEvents value when first requested, and reused
                // until TriggerEvents is set again.
                get { return triggerEventsBuilder ?? (triggerEventsBuilder = CreateSequenceBuilder<SqlTriggerEvent, SqlOrPunctuator>(triggerEvents)); }
            }

            public Sequence<SqlTriggerEvent, SqlOrPunctuator> TriggerEvents
            {
                get { return triggerEvents; }
                set
                {
                    triggerEvents = value;
                    SetModified();
                    // Dropping the sequence builder lets the assigned value win in BuildImpl;
                    // otherwise edits made through the old builder would override it.
                    triggerEventsBuilder = null;
                }
            }

            protected override SqlTriggerEventsList BuildImpl()
            {
                // When editing an existing node, the result is a copy of Origin that carries this
                // builder's tracker token. For a new node, SqlEmit.Instance creates the list, and
                // an ArgumentNullException is turned into a missing-member exception.
                if (Origin != null)
                {
                    // The cast reaches Build on the sequence builder. If no builder was ever
                    // requested, the stored triggerEvents is used instead.
                    return Origin.Copy(((BaseBuilder<Sequence<SqlTriggerEvent, SqlOrPunctuator>>)triggerEventsBuilder)?.Build() ?? triggerEvents, CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.TriggerEventsList(((BaseBuilder<Sequence<SqlTriggerEvent, SqlOrPunctuator>>)triggerEventsBuilder)?.Build() ?? triggerEvents);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
