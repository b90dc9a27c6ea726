/*
 * Models a flow-interruption statement as an immutable syntax-tree node: an action word such as
 * BREAK, CONTINUE, EXIT, ITERATE or LEAVE, an optional label, and an optional WHEN keyword with a
 * condition. Besides the usual node plumbing, it reports an assessment category, an upper-cased
 * grammar element and an element kind looked up from the action's kind. Only the action is
 * required: the validating constructors reject a null action, while label, WHEN and condition are
 * Option values that may be empty. Copy, Replace and the Builder all create new nodes through
 * SqlEmit, and the nested Serializer writes the action followed by the three options in slot
 * order.
 */
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace Miberia.AnsiSql.AST
{
    [CategoryAttribute("Statement - Control of Flow", true, false)]
    public class SqlFlowInterruptionStatement : SqlStat, IDynamicGrammarElement
    {
        /// <summary>
        /// Lookup from the action's kind to the assessment element kind; GetElementKind reports any
        /// action kind not listed here as UnknownObject.
        /// </summary>
        private static readonly Dictionary<FlowInterruptionAction, ElementKind> FlowInterruptionActions =
            new Dictionary<FlowInterruptionAction, ElementKind>()
            {
                {FlowInterruptionAction.Break, ElementKind.Break},
                {FlowInterruptionAction.Continue, ElementKind.Continue},
                {FlowInterruptionAction.Exit, ElementKind.Exit},
                {FlowInterruptionAction.Iterate, ElementKind.Iterate},
                {FlowInterruptionAction.Leave, ElementKind.Leave}
            };

        /// <summary>
        /// These fill slots 0 to 3 in this order; GetSlot and the serializer both depend on it.
        /// </summary>
        public readonly SqlFlowInterruptionAction Action;
        public readonly Zenletia.Common.AST.Option<SqlName> LabelName;
        public readonly Zenletia.Common.AST.Option<SqlKeyword> When;
        public readonly Zenletia.Common.AST.Option<SqlExpr> Condition;
        public const string NodeName = "FlowInterruptionStatement";

        public string CodeUnitCategory => "FLOW CONTROL";

        /// <summary>
        /// Uses the action token's own text, so "leave" yields "LEAVE"; the context argument is not
        /// consulted.
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            return Action.Text.ToUpperInvariant();
        }

        public ElementKind GetElementKind()
        {
            // Action.Kind is cast to the enum before the lookup, so the numeric kind values must
            // line up with FlowInterruptionAction for the mapping to apply.
            return FlowInterruptionActions.TryGetValue((FlowInterruptionAction)Action.Kind, out var elementKind) ? elementKind : ElementKind.UnknownObject;
        }

        /// <summary>
        /// Validating entry point: MemberValidation runs in the initializer before the base
        /// constructor and either throws or returns true, so action is passed on unchanged. The
        /// three options are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlFlowInterruptionStatement(SqlFlowInterruptionAction action, Zenletia.Common.AST.Option<SqlName> labelName, Zenletia.Common.AST.Option<SqlKeyword> when, Zenletia.Common.AST.Option<SqlExpr> condition) : this(MemberValidation(action) ? action : null, labelName, when, condition, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlFlowInterruptionAction action)
        {
            // Only Action is mandatory; a null action throws an ArgumentNullException naming
            // "Action".
            string name = null;
            if (action == null)
                name = "Action";
            if (name != null)
                throw new ArgumentNullException(name, "SqlFlowInterruptionStatement must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated overload, told apart by the trailing int; the serializer's CreateObject
        /// calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlFlowInterruptionStatement(SqlFlowInterruptionAction action, Zenletia.Common.AST.Option<SqlName> labelName, Zenletia.Common.AST.Option<SqlKeyword> when, Zenletia.Common.AST.Option<SqlExpr> condition, int __filler) : base(0)
        {
            this.Action = action;
            this.LabelName = labelName;
            this.When = when;
            this.Condition = condition;
        }

        [ExcludeFromCodeCoverage]
        internal SqlFlowInterruptionStatement(SqlFlowInterruptionAction action, Zenletia.Common.AST.Option<SqlName> labelName, Zenletia.Common.AST.Option<SqlKeyword> when, Zenletia.Common.AST.Option<SqlExpr> condition, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(action) ? action : null, labelName, when, condition)
        {
        }

        /// <summary>
        /// Location-aware unvalidated constructor; the base error flag is false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlFlowInterruptionStatement(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlFlowInterruptionAction action, Zenletia.Common.AST.Option<SqlName> labelName, Zenletia.Common.AST.Option<SqlKeyword> when, Zenletia.Common.AST.Option<SqlExpr> condition) : base(ref locationInfo, false)
        {
            this.Action = action;
            this.LabelName = labelName;
            this.When = when;
            this.Condition = condition;
        }

        [ExcludeFromCodeCoverage]
        protected SqlFlowInterruptionStatement(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlFlowInterruptionStatement(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: isError is true, and all members keep their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlFlowInterruptionStatement(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlFlowInterruptionStatement(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.FlowInterruptionStatement;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Slot 0 is always the action node; slots 1 to 3 are filled by each option itself.
            switch (index)
            {
                case 0: return slot.Fill(Action);
                case 1: return LabelName.Fill(ref slot);
                case 2: return When.Fill(ref slot);
                case 3: return Condition.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlFlowInterruptionStatement, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlFlowInterruptionStatement, Builder>
        {
            protected override SqlFlowInterruptionStatement CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlFlowInterruptionStatement(ref location);
            }

            protected override SqlFlowInterruptionStatement CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlFlowInterruptionStatement(text);
            }

            public override Builder CreateBuilder(SqlFlowInterruptionStatement node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Each argument left null keeps the current member. A given action builds a new action
        /// token via SqlEmit. The when argument decides the WHEN keyword: null keeps the existing
        /// one, true inserts Keyword.When and false leaves it empty. For example, Copy(when: false)
        /// returns the statement without WHEN but still with its condition, if it has one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlFlowInterruptionStatement Copy(FlowInterruptionAction? action = null, Zenletia.Common.AST.Option<SqlName>? labelName = null, bool? when = null, Zenletia.Common.AST.Option<SqlExpr>? condition = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SqlEmit.Instance.CreateFlowInterruptionStatement((!action.HasValue) ? Action : SqlEmit.Instance.FlowInterruptionAction(action.Value), labelName ?? LabelName, !when.HasValue ? When : when.Value ? (Zenletia.Common.AST.Option<SqlKeyword>)(SqlKeyword)Keyword.When : Zenletia.Common.AST.Option.Empty, condition ?? Condition);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Runs the replacer over all four members and rebuilds the node through SqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateFlowInterruptionStatement(ctx.Apply(Action), ctx.Apply(LabelName), ctx.Apply(When), ctx.Apply(Condition));
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlFlowInterruptionStatement>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The action is written as a node and each option serializes itself; CreateObject
            /// reads them back in exactly this order.
            /// </summary>
            protected override void WriteChildren(SqlFlowInterruptionStatement node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Action);
                node.LabelName.Serialize(ctx);
                node.When.Serialize(ctx);
                node.Condition.Serialize(ctx);
            }

            protected override SqlFlowInterruptionStatement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlFlowInterruptionStatement((SqlFlowInterruptionAction)ctx.Read(), Zenletia.Common.AST.Option<SqlName>.Read(ctx), Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), Zenletia.Common.AST.Option<SqlExpr>.Read(ctx), 0);
            }
        }
        private const long uniqueKey = 639276723486280062L;
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlFlowInterruptionStatement>
        {
            /// <summary>
            /// Builder state: action is a plain enum and when is tri-state, with null meaning not
            /// set. Label and condition are members that can hold either a value or a nested
            /// builder.
            /// </summary>
            private FlowInterruptionAction action;
            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> labelName;
            private bool? when;
            private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> condition;

            [ExcludeFromCodeCoverage]
            public Builder(SqlFlowInterruptionStatement origin = null) : base(origin)
            {
                // The action is always taken from the origin's kind. Label and condition are
                // copied only if present, and when becomes true if the origin has WHEN; otherwise
                // it stays null.
                if (origin != null)
                {
                    this.action = (FlowInterruptionAction)origin.Action.Kind;
                    if (origin.LabelName.HasValue)
                        this.labelName.Value = origin.LabelName.Value;
                    if (origin.When.HasValue)
                        this.when = origin.When.HasValue;
                    if (origin.Condition.HasValue)
                        this.condition.Value = origin.Condition.Value;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId => SqlConstants.FlowInterruptionStatement;

            [ExcludeFromCodeCoverage]
            public FlowInterruptionAction Action
            {
                get { return action; }
                set { var _ = Origin; action = value; SetModified(); }
            }
            [ExcludeFromCodeCoverage]
            public SqlName LabelName
            {
                get { return labelName.Value; }
                // The LabelName and Condition setters accept null without a check, as both members
                // are optional.
                set { labelName.SetValue(value, this); }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetLabelNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => GetBuilder(factory, ref labelName);

            [ExcludeFromCodeCoverage]
            public void SetLabelNameBuilder <TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlName => labelName.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public Zenletia.Common.AST.MemberProxy<SqlName> GetLabelNameSlot() => CreateMemberProxy<Builder, SqlName>(this, self => ref self.labelName);

            /// <summary>
            /// False is not the same as null here: with an origin, false removes the WHEN keyword,
            /// while null keeps whatever the origin had.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public bool? When
            {
                get { return when; }
                set { when = value; SetModified(); }
            }
            [ExcludeFromCodeCoverage]
            public SqlExpr Condition
            {
                get { return condition.Value; }
                set { condition.SetValue(value, this); }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetConditionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> => GetBuilder(factory, ref condition);

            [ExcludeFromCodeCoverage]
            public void SetConditionBuilder <TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlExpr => condition.SetBuilder(builder, this);

            [ExcludeFromCodeCoverage]
            public Zenletia.Common.AST.MemberProxy<SqlExpr> GetConditionSlot() => CreateMemberProxy<Builder, SqlExpr>(this, self => ref self.condition);

            /// <summary>
            /// For label and condition, a nested builder takes precedence: its Build result is
            /// used, otherwise the stored value. With an origin, the current action is always
            /// passed, so Copy emits a fresh action token even if Action was never changed. Without
            /// an origin, SqlEmit builds the statement from scratch with the comments, and a
            /// null-argument error becomes the builder's missing-member exception.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override SqlFlowInterruptionStatement BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(action, Zenletia.Common.AST.Option.New<SqlName>(((Zenletia.Common.AST.IBuilder<SqlName>)labelName.Builder)?.Build() ?? labelName.Value), when, Zenletia.Common.AST.Option.New<SqlExpr>(((Zenletia.Common.AST.IBuilder<SqlExpr>)condition.Builder)?.Build() ?? condition.Value), CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.FlowInterruptionStatement(action, ((Zenletia.Common.AST.IBuilder<SqlName>)labelName.Builder)?.Build() ?? labelName.Value, when, ((Zenletia.Common.AST.IBuilder<SqlExpr>)condition.Builder)?.Build() ?? condition.Value, Comments);
                }
                catch (ArgumentNullException nullEx)
                {
                    throw GetMissingMemberException(nullEx);
                }
            }
        }
    }
}
