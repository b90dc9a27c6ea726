/*
 * Immutable tree node for a comment target made of an Event keyword, a Trigger keyword and an
 * object name. Internal constructors check the three members for null, then chain to protected
 * constructors that only assign fields; other constructors build error nodes from a location or
 * from raw text. GetSlot exposes the members as three ordered child slots, Copy and Replace
 * rebuild the node through PgEmit, and the nested Serializer writes and reads the members in one
 * fixed order. The nested Builder tracks only the object name, because the two keywords are fixed.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    public class PgCommentOnEvent : PgCompound, ISqlCommentType
    {
        public readonly PgKeyword Event;
        public readonly SqlKeyword Trigger;
        public readonly SqlName ObjectName;
        public const string NodeName = "CommentOnEvent";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key as the fixed key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723731569222L;

        /// <summary>
        /// Joins the Event and Trigger keyword texts with one space; the object name is left out.
        /// </summary>
        public string GetCommentType()
        {
            return Event.Text + " " + Trigger.Text;
        }

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal PgCommentOnEvent(
            PgKeyword @event,
            SqlKeyword trigger,
            SqlName objectName) :
            this(MemberValidation(@event, trigger, objectName) ? @event : default /*fake argument */, trigger, objectName, 0)
        { }


        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            PgKeyword @event,
            SqlKeyword trigger,
            SqlName objectName)
        {
            // Reports only the first null in the order Event, Trigger, ObjectName. For example, a
            // null trigger and a null objectName give "Trigger".
            var argumentName =
                @event == null ? "Event" :
                trigger == null ? "Trigger" :
                objectName == null ? "ObjectName" :
                default /* null */ ;
            if (argumentName != null)
            {
                throw new ArgumentNullException(argumentName, "PgCommentOnEvent must not contain null members.");
            }
            return true;
        }


        /// <summary>
        /// The __filler parameter only separates this overload. It assigns without validation and
        /// is used by the Serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCommentOnEvent(
            PgKeyword @event,
            SqlKeyword trigger,
            SqlName objectName, int __filler) : base(0)
        {
            this.Event = @event;
            this.Trigger = trigger;
            this.ObjectName = objectName;
        }


        /// <summary>
        /// Validates the members like the location-free constructor, then keeps the source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCommentOnEvent(
            PgKeyword @event,
            SqlKeyword trigger,
            SqlName objectName, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(@event, trigger, objectName) ? @event : default /*fake argument */, trigger, objectName)
        { }


        [ExcludeFromCodeCoverage]
        protected PgCommentOnEvent(
            ref LocationInfo locationInfo,
            PgKeyword @event,
            SqlKeyword trigger,
            SqlName objectName) : base(ref locationInfo, false)
        {
            this.Event = @event;
            this.Trigger = trigger;
            this.ObjectName = objectName;
        }


        /// <summary>
        /// Leaves all members unassigned; isError goes on to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCommentOnEvent(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }


        [ExcludeFromCodeCoverage]
        protected internal PgCommentOnEvent(Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }


        /// <summary>
        /// Always an error node, with every member null; NodeFactory creates it from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCommentOnEvent(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }


        [ExcludeFromCodeCoverage]
        protected PgCommentOnEvent(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }


        #endregion
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.CommentOnEvent; } }

        /// <summary>
        /// Slot 0 is Event, 1 is Trigger and 2 is ObjectName, matching SlotCount of 3; other
        /// indexes throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill((Zenletia.Common.AST.Atom)this.Event);
                case 1: return slot.Fill((Zenletia.Common.AST.Atom)this.Trigger);
                case 2: return slot.Fill((ICompound)this.ObjectName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// The NodeFactory is created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<PgCommentOnEvent, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Only ObjectName can change. A null argument keeps the current name, and Event and
        /// Trigger are always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnEvent Copy(
            SqlName objectName = default /* default(SqlName) */,
            ICopyTrackerTokenSource trackerTokenSource = default /* ICopyTrackerTokenSource */)
        {
            var outNode = PgEmit.Instance.CreateCommentOnEvent(
                this.Event,
                this.Trigger,
                objectName == null ? this.ObjectName : objectName);
            TrackCopy(outNode, trackerTokenSource);
            return outNode;
        }

        /// <summary>
        /// Maps all three members through ctx.Apply and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateCommentOnEvent(
                ctx.Apply<PgKeyword>(this.Event),
                ctx.Apply<SqlKeyword>(this.Trigger),
                ctx.Apply<SqlName>(this.ObjectName)
            );
        }


        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<PgCommentOnEvent, Builder>
        {
            protected override PgCommentOnEvent CreateErrorNode(ref LocationInfo location)
            {
                return new PgCommentOnEvent(ref location);
            }


            protected override PgCommentOnEvent CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new PgCommentOnEvent(text);
            }


            public override Builder CreateBuilder(PgCommentOnEvent node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// The Export attribute lets MEF composition find this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgCommentOnEvent>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Must write in the same order that CreateObject reads back.
            /// </summary>
            protected override void WriteChildren(PgCommentOnEvent node, SerializerContext ctx)
            {
                ctx.Write<PgKeyword>(node.Event);
                ctx.Write<SqlKeyword>(node.Trigger);
                ctx.Write<SqlName>(node.ObjectName);
            }
            /// <summary>
            /// Uses the filler constructor, so deserialized members skip the null check.
            /// </summary>
            protected override PgCommentOnEvent CreateObject(SerializerContext ctx)
            {
                return new PgCommentOnEvent(
                    (PgKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    0);
            }
        }


        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgCommentOnEvent>
        {
            /// <summary>
            /// The only builder member, because Event and Trigger are fixed keywords.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> objectName;
            private static MemberAccessor<SqlName, Builder> objectNameAccessor;



            public Builder(PgCommentOnEvent origin = default /* default(PgCommentOnEvent) */)
                : base(origin)
            {
                if (origin != default /*null*/)
                {
                    this.objectName.Value = origin.ObjectName;
                }
            }

            public override int TypeId { get { return PgConstants.CommentOnEvent; } }

            public SqlName ObjectName
            {
                get { return this.objectName.Value; }
                // Null is rejected, so the name can only be missing at build time if it was never
                // set.
                set { this.objectName.SetValue(value ?? throw new ArgumentNullException("value", "ObjectName value can't be null."), this); }
            }


            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.objectName);
            }


            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.objectName.SetBuilder(builder, this);
            }


            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetObjectNameSlot()
            {
                // The accessor is built once and shared by every builder. Its ref lambda lets the
                // proxy work on this builder's objectName field directly.
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, objectNameAccessor ?? (objectNameAccessor = new MemberAccessor<SqlName, Builder>(b => ref b.objectName)));
            }


            /// <summary>
            /// With an origin, copies it and keeps its keywords. Otherwise creates a new node from
            /// the object name and Comments.
            /// </summary>
            protected override PgCommentOnEvent BuildImpl()
            {
                if (Origin != default /* null */)
                {
                    return Origin.Copy(
                        objectName.GetValue(),
                        CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PgEmit.Instance.CommentOnEvent(
                            objectName.GetValue(),
                            this.Comments);
                    }
                    catch (ArgumentNullException error)
                    {
                        // Rethrows a null-member failure from construction as the builder's
                        // missing-member exception.
                        throw GetMissingMemberException(error);
                    }
                }
            }
        }
    }
}
