using Zenletia.Common.AST;
using static Zenletia.Common.AST.BaseBuilder;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using SnowFlake.Common.Script.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    [GrammarElementAttribute("IF")]
    public class TdsIf : TdsStatWithPoint, IBteqAst, IDynamicCategory, ITdsScriptTopLevelStatement, ITdsScriptStatement, ITdsCompound, ITdsScriptIoVisitable
    {
        /// <summary>
        /// The keyword tokens are kept as children so the node can reproduce the source text around
        /// the condition and the instruction.
        /// </summary>
        public readonly TdsKeyword If;
        public readonly TdsExpr Conditions;
        public readonly TdsKeyword Then;
        public readonly ITdsScriptStatement Instruction;

        public const string NodeName = "If";

        /// <summary> Creates a new <see cref="TdsIf"/> AST node. </summary>
        /// <param name="point"> An optional <see langword="point"/> operator to go before the statement. Make sure this argument is provided if the <see langword="point"/> operator is present. </param>
        /// <param name="if"> The <see cref="If"/> keyword. </param>
        /// <param name="conditions"> The <see cref="Conditions"/> expression. </param>
        /// <param name="then"> The <see cref="Then"/> keyword. </param>
        /// <param name="instruction"> The <see cref="Instruction"/> statement. </param>
        [ExcludeFromCodeCoverage]
        internal TdsIf(Option<TdsOperator> point, TdsKeyword @if, TdsExpr conditions, TdsKeyword then, ITdsScriptStatement instruction) : this(MemberValidation(@if, conditions, then, instruction) ? point : default, @if, conditions, then, instruction, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsIf(Option<TdsOperator> point, TdsKeyword @if, TdsExpr conditions, TdsKeyword then, ITdsScriptStatement instruction, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@if, conditions, then, instruction) ? point : default, @if, conditions, then, instruction) { }

        [ExcludeFromCodeCoverage]
        protected TdsIf(Option<TdsOperator> point, TdsKeyword @if, TdsExpr conditions, TdsKeyword then, ITdsScriptStatement instruction, int __filler)
            : base(point, 0)
        {
            If = @if;
            Conditions = conditions;
            Then = then;
            Instruction = instruction;
        }

        /// <summary> Creates a new <see cref="TdsIf"/> AST node. </summary>
        /// <param name="locationInfo"> The location information for the new node. </param>
        /// <param name="point"> An optional <see langword="point"/> operator to go before the statement. Make sure this argument is provided if the <see langword="point"/> operator is present. </param>
        /// <param name="if"> The <see cref="If"/> keyword. </param>
        /// <param name="conditions"> The <see cref="Conditions"/> expression. </param>
        /// <param name="then"> The <see cref="Then"/> keyword. </param>
        /// <param name="instruction"> The <see cref="Instruction"/> statement. </param>
        [ExcludeFromCodeCoverage]
        protected TdsIf(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword @if, TdsExpr conditions, TdsKeyword then, ITdsScriptStatement instruction)
          : base(ref locationInfo, point)
        {
            If = @if;
            Conditions = conditions;
            Then = then;
            Instruction = instruction;
        }

        /// <summary> Creates an erroneous <see langword="TdsIf"/> node. </summary>
        /// <param name="locationInfo"> The <see cref="AST.LocationInfo"/> for the node. </param>
        /// <param name="isError"> Always pass <see langword="true"/>. If you need to create a proper node, use another constructor. </param>
        [ExcludeFromCodeCoverage]
        protected TdsIf(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TdsIf(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal TdsIf(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsIf(PlainAtom node) : base(node) { }

        /// <summary>
        /// The visitor gets only an enter and exit signal, with no node passed, so it cannot read
        /// the node's children from these calls.
        /// </summary>
        public void Accept(IScriptIoVisitor visitor) => visitor.EnterIf();

        public void Leave(IScriptIoVisitor visitor) => visitor.ExitIf();

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.If;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // Slot 0 is the optional point operator, which fills through the option rather
                    // than through the slot, so an absent operator still takes the first index.
                    return Point.Fill(ref slot);
                case 1:
                    return slot.Fill(If);
                case 2:
                    return slot.Fill(Conditions);
                case 3:
                    return slot.Fill(Then);
                case 4:
                    return slot.Fill(Instruction);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the cases in GetSlot: indexes 0 to 4 are valid and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// The factory is created lazily on first use. This is not synchronized, so concurrent
        /// first calls may each create one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdsIf, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource) => Copy(point, trackerTokenSource: trackerTokenSource);

        /// <summary> Creates a copy of the current node. </summary>
        /// <param name="point"> An optional argument that replaces the <see langword="point"/> operator of the node. Pass <see langword="true"/> to add, <see langword="false"/> to remove and <see langword="null"/> to keep it unchanged. </param>
        /// <param name="conditions"> An optional argument that replaces the <see cref="Conditions"/> element in the node. Pass <see langword="null"/> to keep it unchanged. </param>
        /// <param name="instruction"> An optional argument that replaces the <see cref="Instruction"/> element in the node. Pass <see langword="null"/> to keep it unchanged. </param>
        [ExcludeFromCodeCoverage]
        public TdsIf Copy( bool? point = default, TdsExpr conditions = default, ITdsScriptStatement instruction = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null point keeps the current operator, true adds one and false removes it. Null
            // conditions or instruction keep the current child, so a copy cannot clear a child to
            // null.
            var copy = TdsEmit.Instance.CreateIf(point is null ? Point : point.Value ? Operator.Point : Option.Empty, If, conditions ?? Conditions, Then, instruction ?? Instruction);
            // The copy is registered with the tracker source, so anything following this node can
            // also follow its copy.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }


        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Every child, the keywords included, goes through the replacer context, so a
            // replacement can swap any of the five slots.
            return TdsEmit.Instance.CreateIf(ctx.Apply(Point), ctx.Apply(If), ctx.Apply(Conditions), ctx.Apply(Then), ctx.Apply(Instruction));
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsKeyword @if, TdsExpr conditions, TdsKeyword then, ITdsScriptStatement instruction)
        {
            // Only the first null member is reported, checked in slot order. A null if keyword is
            // reported under the node name rather than a member name.
            var nullArg = @if == null
                ? NodeName
                : conditions == null
                ? "Conditions"
                : then == null
                ? "Then"
                : instruction == null
                ? "Instruction"
                : null;
            if (nullArg != null)
                throw new ArgumentNullException(nullArg, "TdsIf must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdsIf, TdsIf.Builder>
        {
            protected override TdsIf CreateErrorNode(ref LocationInfo location) => new TdsIf(ref location);
            protected override TdsIf CreateErrorNode(Sequence<PlainAtom> text) => new TdsIf(text);
            public override Builder CreateBuilder(TdsIf node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdsIf>
        {
            /// <summary>
            /// The key identifies this serializer to MEF lookups, so it must stay unique and stable
            /// or stored trees will stop loading.
            /// </summary>
            public override long Key => uniqueKey;
            /// <summary>
            /// Children are written in slot order, and CreateObject reads them back in that same
            /// order, so the two must change together.
            /// </summary>
            protected override void WriteChildren(TdsIf node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                ctx.Write(node.If);
                ctx.Write(node.Conditions);
                ctx.Write(node.Then);
                ctx.Write(node.Instruction);
            }

            /// <summary>
            /// The trailing zero only picks the constructor overload that takes no location
            /// information.
            /// </summary>
            protected override TdsIf CreateObject(SerializerContext ctx) => new TdsIf(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsExpr)ctx.Read(), (TdsKeyword)ctx.Read(), (ITdsScriptStatement)ctx.Read(), 0);
        }
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsIf>
        {
            /// <summary> Creates a new <see cref="TdsIf.Builder"/> with the default initial setup. </summary>
            public Builder(TdsIf origin = null) : base(origin)
            {
                if(origin is not null)
                {
                    // An origin without a point operator leaves point null, which means unchanged
                    // on build, rather than false.
                    if (origin.Point.HasValue)
                        point = origin.Point.HasValue;
                    // These fill the member values directly instead of going through the property
                    // setters, so loading an origin does not mark the builder modified.
                    conditions.Value = origin.Conditions;
                    instruction.Value = origin.Instruction;
                }
            }

            public override int TypeId => TdsConstants.If;

            public bool? Point
            {
                get => point;
                set
                {
                    point = value;
                    SetModified();
                }
            }
            
            public TdsExpr Conditions
            {
                get => conditions.Value;
                // Null is refused here, so a set value is never null. An unset member still has to
                // be caught when the node is built.
                set => conditions.SetValue(value
                        ?? throw new ArgumentNullException(nameof(value), "Conditions value can't be null."),
                    this);
            }

            public TBuilder GetConditionsBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> =>
                ((IBaseBuilder)this).GetBuilder(factory, ref conditions);

            /// <summary> Replaces the node at <see cref="Conditions"/> with the <see cref="IAstBuilder{TNode}.Build"/>'s product of <paramref name="builder"/>. </summary>
            public void SetConditionsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsExpr =>
                conditions.SetBuilder(builder, this);

            /// <summary>
            /// The proxy gives callers a reference to the builder's own member, so writes through
            /// it change this builder.
            /// </summary>
            public MemberProxy<TdsExpr> GetConditionsSlot() => CreateMemberProxy(this, static builder => ref builder.conditions);
            
            public ITdsScriptStatement Instruction
            {
                get => instruction.Value;
                set => instruction.SetValue(value
                        ?? throw new ArgumentNullException(nameof(value), "Instruction value can't be null."),
                    this);
            }

            public TBuilder GetInstructionBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ITdsScriptStatement
                where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> =>
                ((IBaseBuilder)this).GetBuilder(factory, ref instruction);

            /// <summary> Replaces the node at <see cref="Instruction"/> with the <see cref="IAstBuilder{TNode}.Build"/>'s product of <paramref name="builder"/>. </summary>
            public void SetInstructionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ITdsScriptStatement =>
                instruction.SetBuilder(builder, this);

            public MemberProxy<ITdsScriptStatement> GetInstructionSlot() => CreateMemberProxy(this, static builder => ref builder.instruction);

            protected override TdsIf BuildImpl()
            {
                // With an origin, the node is a copy that keeps the origin's keywords, and unset
                // members fall back to the origin's values.
                if (Origin is not null)
                    return Origin.Copy(point: point, conditions: conditions.GetValue(), instruction: instruction.GetValue(), trackerTokenSource: CopyTrackerToken);
                try
                {
                    // Without an origin, the node is created fresh, with point and any comments.
                    // An unset member surfaces as ArgumentNullException.
                    return TdsEmit.Instance.If(conditions.GetValue(), instruction.GetValue(), point, Comments);
                }
                catch(ArgumentNullException e)
                {
                    // Rethrown as a missing-member error so that callers see which member the
                    // builder lacked.
                    throw GetMissingMemberException(e);
                }
            }
            private Member<TdsExpr> conditions;
            private Member<ITdsScriptStatement> instruction;
            private bool? point;
        }
        public string GetCategory(IElementsContext elementsContext) => ScriptLanguageCategoryResolver.GetLanguageCategory(elementsContext);
        private const long uniqueKey = 639276723738603894L;
    }
}
