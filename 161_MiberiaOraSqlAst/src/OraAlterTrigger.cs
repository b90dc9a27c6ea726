/*
 * Models an Oracle ALTER TRIGGER statement as an immutable tree node with four children: the ALTER
 * and TRIGGER keywords, the trigger name and the alter action. Nodes come from the validating
 * internal constructors, the Builder, or the serializer, which writes and reads the children in
 * one fixed order. GetSlot exposes that same order to tree walkers, while Copy and Replace build a
 * new node instead of changing this one. Error nodes carry only location or raw text and leave all
 * four children null.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents an ALTER TRIGGER statement.
    /// </summary>
    [Category("DDL", true, false)]
    [GrammarElement("ALTER TRIGGER", true, false)]
    public class OraAlterTrigger : SqlAlterStatement, ISqlOutOfScopeTopLevelCodeUnit
    {
        /// <summary>
        /// The four children, in the order GetSlot, the serializer and Replace all use: Alter,
        /// Trigger, TriggerName, Action. They are readonly, so changes go through Copy, Replace or
        /// Builder.
        /// </summary>
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Trigger;
        public readonly SqlName TriggerName;
        public readonly ISqlAlterStatementAction Action;

        public const string NodeName = "AlterTrigger";

        public string CodeUnitCategory { get { return "OUT OF SCOPE"; } }

        public ElementKind GetElementKind()
        {
            return ElementKind.AlterTrigger;
        }

        #region Constructors

        /// <summary>
        /// A constructor initializer can't run statements, so MemberValidation is called inside the
        /// conditional that produces the first argument. It either throws or returns true, so alter
        /// passes through unchanged and the trailing 0 picks the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterTrigger(SqlKeyword alter, SqlKeyword trigger, SqlName triggerName, ISqlAlterStatementAction action)
            : this(MemberValidation(alter, trigger, triggerName, action) ? alter : null, trigger, triggerName, action, 0)
        {
        }

        /// <summary>
        /// Checks members in declaration order and throws only for the first null one; for example,
        /// with alter set but trigger and action null, the exception names Trigger. Returns true
        /// when all four are present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword trigger, SqlName triggerName, ISqlAlterStatementAction action)
        {
            string missingMember = alter is null ? "Alter"
                : trigger is null ? "Trigger"
                : triggerName is null ? "TriggerName"
                : action is null ? "Action"
                : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "OraAlterTrigger must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children with no null check; the unused int parameter only sets this overload
        /// apart from the validating one with the same first four parameters. The serializer calls
        /// it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterTrigger(SqlKeyword alter, SqlKeyword trigger, SqlName triggerName, ISqlAlterStatementAction action, int __filler)
            : base(0)
        {
            _ = InitToken;
            Alter = alter;
            Trigger = trigger;
            TriggerName = triggerName;
            Action = action;
        }

        /// <summary>
        /// Same validation as the other internal constructor, plus source location; the
        /// location-first parameter order selects the storing overload below, which passes isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterTrigger(SqlKeyword alter, SqlKeyword trigger, SqlName triggerName, ISqlAlterStatementAction action, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, trigger, triggerName, action) ? alter : null, trigger, triggerName, action)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterTrigger(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword trigger, SqlName triggerName, ISqlAlterStatementAction action)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Alter = alter;
            Trigger = trigger;
            TriggerName = triggerName;
            Action = action;
        }

        /// <summary>
        /// Error-node constructors: this one and the three below set no children, so every child
        /// field stays null. The LocationInfo-only overload fixes isError to true, and NodeFactory
        /// uses it and the text overload for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterTrigger(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraAlterTrigger(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraAlterTrigger(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterTrigger(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Reading OraLanguageServices.InitToken makes the runtime initialize that class before any
        /// OraAlterTrigger is built.
        /// </summary>
        static OraAlterTrigger()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        #endregion

        #region Members

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AlterTrigger; } }

        /// <summary>
        /// Maps child index to value for generic traversal: 0 Alter and 1 Trigger as atoms, 2
        /// TriggerName and 3 Action as compounds. Indexes above 3 throw, and SlotCount must stay at
        /// 4 to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Alter);
                case 1:
                    return slot.Fill((Atom)Trigger);
                case 2:
                    return slot.Fill((ICompound)TriggerName);
                case 3:
                    return slot.Fill((ICompound)Action);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// Created on first access and kept in the static factory field; later reads return the
        /// same instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraAlterTrigger, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Keeps Alter and Trigger and replaces only the arguments given; null means keep the
        /// current child, so a child can't be cleared this way. For example, Copy(action: a) yields
        /// the same name with action a. TrackCopy then links the copy to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterTrigger Copy(SqlName triggerName = null, ISqlAlterStatementAction action = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraAlterTrigger copy = OraEmit.Instance.CreateAlterTrigger(Alter, Trigger, triggerName ?? TriggerName, action ?? Action);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and builds a new node from the
        /// results through the emitter, leaving this node untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateAlterTrigger(
                ctx.Apply<SqlKeyword>(Alter),
                ctx.Apply<SqlKeyword>(Trigger),
                ctx.Apply<SqlName>(TriggerName),
                ctx.Apply<ISqlAlterStatementAction>(Action));
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services { get { return OraLanguageServices.Instance; } }

        #endregion

        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraAlterTrigger, Builder>
        {
            protected override OraAlterTrigger CreateErrorNode(ref LocationInfo location)
            {
                return new OraAlterTrigger(ref location);
            }

            protected override OraAlterTrigger CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAlterTrigger(text);
            }

            public override Builder CreateBuilder(OraAlterTrigger node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serialization

        /// <summary>
        /// WriteChildren and CreateObject must keep the same child order, since reads are
        /// positional; CreateObject uses the non-validating constructor, so nothing read back is
        /// checked for null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterTrigger>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraAlterTrigger node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Alter);
                ctx.Write<SqlKeyword>(node.Trigger);
                ctx.Write<SqlName>(node.TriggerName);
                ctx.Write<ISqlAlterStatementAction>(node.Action);
            }

            protected override OraAlterTrigger CreateObject(SerializerContext ctx)
            {
                return new OraAlterTrigger(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlName)ctx.Read(),
                    (ISqlAlterStatementAction)ctx.Read(),
                    0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Collects only TriggerName and Action; the two keywords can't be set here. When built
        /// from an origin node, its keywords are kept through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterTrigger>
        {
            private BaseBuilder.Member<SqlName> triggerName;
            private BaseBuilder.Member<ISqlAlterStatementAction> action;

            /// <summary>
            /// With an origin, both members start from its children; without one they are not
            /// filled here.
            /// </summary>
            public Builder(OraAlterTrigger origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    triggerName.Value = origin.TriggerName;
                    action.Value = origin.Action;
                }
            }

            public override int TypeId { get { return OraConstants.AlterTrigger; } }

            public SqlName TriggerName
            {
                get { return triggerName.Value; }
                // Null is rejected at once, so an empty name can only reach the build step if the
                // member was never set.
                set { triggerName.SetValue(value ?? throw new ArgumentNullException("value", "TriggerName value can't be null."), this); }
            }

            public TBuilder GetTriggerNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the triggerName member by reference to the base builder, which returns a
                // typed child builder for it.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref triggerName);
            }

            public void SetTriggerNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                triggerName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetTriggerNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, b => ref b.triggerName);
            }

            public ISqlAlterStatementAction Action
            {
                get { return action.Value; }
                set { action.SetValue(value ?? throw new ArgumentNullException("value", "Action value can't be null."), this); }
            }

            public TBuilder GetActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlAlterStatementAction
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlAlterStatementAction, TNode, TBuilder>(factory, ref action);
            }

            public void SetActionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlAlterStatementAction
            {
                action.SetBuilder((IAstBuilder<ISqlAlterStatementAction>)builder, this);
            }

            public MemberProxy<ISqlAlterStatementAction> GetActionSlot()
            {
                return CreateMemberProxy<Builder, ISqlAlterStatementAction>(this, b => ref b.action);
            }

            /// <summary>
            /// With an origin, the result is a copy of it that keeps its keywords and passes
            /// CopyTrackerToken for tracking. Without one, the emitter builds a new node from the
            /// two members and the builder's comments, and an ArgumentNullException on that path
            /// becomes a missing-member exception.
            /// </summary>
            protected override OraAlterTrigger BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(triggerName.GetValue(), action.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.AlterTrigger(triggerName.GetValue(), action.GetValue(), base.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion

        #region Non-public members

        /// <summary>
        /// Identifies this type's serialized form; the Serializer reports it as its Key.
        /// </summary>
        private const long uniqueKey = 639276723778325424L;

        private static readonly Zenletia.Common.Nil InitToken;
        private static NodeFactory factory;

        #endregion
    }
}
