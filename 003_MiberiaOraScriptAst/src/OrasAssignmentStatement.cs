/*
 * Represents an assignment statement as an immutable syntax-tree node: a required target, an
 * optional assign punctuator, and a required sequence of literal expressions. Nodes come from the
 * validating constructors, from the Serializer, from the NodeFactory (error nodes), or from the
 * nested Builder. The Builder holds editable members and either copies its origin through Copy or
 * emits a fresh node through OrasEmit. Builders and Copy see the optional punctuator only as a
 * nullable bool: null keeps the current state, true adds Punctuator.Assign, false removes it.
 * Slots, serialization and Replace all use the same order: target, assign, expression.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Script.Ast
{
    using Zenletia.Common.Text;

    public class OrasAssignmentStatement : OrasCompound
    {

            /// <summary>
            /// Required: the validating constructors reject null for this member.
            /// </summary>
            public readonly OrasLiteralExpr AssigmentTarget;

            /// <summary>
            /// Optional: an empty Option means no punctuator is present. MemberValidation never
            /// checks it.
            /// </summary>
            public readonly Option<OrasPunctuator> Assign;

            /// <summary>
            /// Required: only the reference is checked for null, so an empty sequence passes
            /// validation.
            /// </summary>
            public readonly Sequence<OrasLiteralExpr> Expression;
    

        public const string NodeName = "AssignmentStatement";
        /// <summary>
        /// MemberValidation either throws or returns true, so assigmentTarget itself always reaches
        /// the filler constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal OrasAssignmentStatement(OrasLiteralExpr assigmentTarget, Option<OrasPunctuator> assign, Sequence<OrasLiteralExpr> expression)
            : this(MemberValidation(assigmentTarget, expression) ? assigmentTarget : null, assign, expression, 0)
        {
        }

        /// <summary>
        /// Checks the target first, then the expression. If both are null, the message names
        /// AssigmentTarget. Assign is an Option and is not checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private static bool MemberValidation(OrasLiteralExpr assigmentTarget, Sequence<OrasLiteralExpr> expression)
        {
            string memberName = assigmentTarget == null ? "AssigmentTarget" : expression == null ? "Expression" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OrasAssignmentStatement must not contain null members.");
            }
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OrasAssignmentStatement(OrasLiteralExpr assigmentTarget, Option<OrasPunctuator> assign, Sequence<OrasLiteralExpr> expression, int __filler)
            : base(0)
        { // this bogus parameter is added to enable this constructor to have
          // different signature than OrasAssignmentStatement(OrasLiteralExpr assigmentTarget, Option<OrasPunctuator> assign, Sequence<OrasLiteralExpr> expression).
            this.AssigmentTarget = assigmentTarget;
            this.Assign = assign;
            this.Expression = expression;
        }
        /// <summary>
        /// Located variant with the same validation; the location is passed on to the base
        /// constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal OrasAssignmentStatement(OrasLiteralExpr assigmentTarget, Option<OrasPunctuator> assign, Sequence<OrasLiteralExpr> expression, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(assigmentTarget, expression) ? assigmentTarget : null, assign, expression)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OrasAssignmentStatement(ref LocationInfo locationInfo, OrasLiteralExpr assigmentTarget, Option<OrasPunctuator> assign, Sequence<OrasLiteralExpr> expression)
            : base(ref locationInfo)
        {
            this.AssigmentTarget = assigmentTarget;
            this.Assign = assign;
            this.Expression = expression;
        }

        /// <summary>
        /// This and the following constructors build error nodes and assign none of the three
        /// members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OrasAssignmentStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal OrasAssignmentStatement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal OrasAssignmentStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected OrasAssignmentStatement(PlainAtom node)
            : base(node)
        {
        }

        
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int AstType { get { return OrasConstants.AssignmentStatement; } }

        /// <summary>
        /// Slot 0 is filled directly from the node. Slots 1 and 2 delegate to the Option and the
        /// Sequence, which fill the slot from their own contents. Indexes outside 0 to 2 throw.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int GetSlot(int index, ref Slot slot)
        { 
            switch (index) {
            
                case 0: return slot.Fill(this.AssigmentTarget);
                case 1: return this.Assign.Fill(ref slot);
                case 2: return this.Expression.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int SlotCount { get { return 3; } }
        private sealed class NodeFactory : Factory<OrasAssignmentStatement, Builder>
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            protected override OrasAssignmentStatement CreateErrorNode(ref LocationInfo location)
            {
                return new OrasAssignmentStatement(ref location);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            protected override OrasAssignmentStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasAssignmentStatement(text);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            public override Builder CreateBuilder(OrasAssignmentStatement node)
            {
                return new Builder(node);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public static Factory<OrasAssignmentStatement, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        private static NodeFactory factory;
        private const long uniqueKey = 639276724018000484L;
        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OrasAssignmentStatement>
        {
            public override long Key
            {
                [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
                get { return OrasAssignmentStatement.uniqueKey; }
            }
            
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            protected override void WriteChildren(OrasAssignmentStatement node, SerializerContext ctx)
            {
                // The target is written as a node, while the option and the sequence serialize
                // themselves. CreateObject reads them back in this same order.
                ctx.Write(node.AssigmentTarget);
                node.Assign.Serialize(ctx);
                node.Expression.Serialize(ctx);

            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            protected override OrasAssignmentStatement CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation keeps the reads in write order. The filler
                // constructor assigns the members without validating them.
                return new OrasAssignmentStatement((OrasLiteralExpr)ctx.Read(), Option<OrasPunctuator>.Read(ctx), Sequence<OrasLiteralExpr>.Read(ctx), 0);
            }
        }
        #endregion Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public class Builder : CompoundBuilder<OrasAssignmentStatement>
        {
            /// <summary>
            /// Builder state: the target is kept as a Member that can hold a value or a nested
            /// builder. The punctuator is a tri-state flag. The expression is kept as a sequence,
            /// plus a lazily created sequence builder whose result wins once it exists.
            /// </summary>
            private Member<OrasLiteralExpr> assigmentTarget;
            private bool? assign;
            private Sequence<OrasLiteralExpr> expression;
            private SequenceBuilder<OrasLiteralExpr> expressionBuilder;
            public Builder(OrasAssignmentStatement origin = null)
                : base(origin)
            {
                 // Seeding from an origin copies the target and the expression. assign becomes
                 // true only when the origin has the punctuator; otherwise it stays null, which
                 // keeps whatever the origin has.
                 if (origin != null) {
                     this.assigmentTarget.Value = origin.AssigmentTarget;
                     if (origin.Assign.HasValue) {
                         this.assign = origin.Assign.HasValue;
                     }
                     this.expression = origin.Expression;
                 }
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            public override int TypeId
            {
                get
                {
                    return OrasConstants.AssignmentStatement;
                }
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            public OrasLiteralExpr AssigmentTarget
            {
                get
                {
                    return assigmentTarget.Value;
                }
                set
                {
                    // Null is rejected at once with ArgumentNullException rather than at build
                    // time.
                    assigmentTarget.SetValue(value ?? throw new ArgumentNullException("value", "AssigmentTarget value can't be null."), this);
                }
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            public TBuilder GetAssigmentTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OrasLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref assigmentTarget);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            public void SetAssigmentTargetBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OrasLiteralExpr
            {
                assigmentTarget.SetBuilder(builder, this);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            public MemberProxy<OrasLiteralExpr> GetAssigmentTargetSlot()
            {
                // The static lambda returns a reference to the field of whichever builder it is
                // given, so the proxy reads and writes this builder's target without capturing any
                // state.
                return CreateMemberProxy(this, static builder => ref builder.assigmentTarget);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            public bool? Assign
            {
                get
                {
                    return assign;
                }
                set
                {
                    // When the node is built through Copy, null keeps the punctuator as it was,
                    // true adds it and false removes it. SetModified marks the builder as changed.
                    assign = value;
                    SetModified();
                }
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            public SequenceBuilder<OrasLiteralExpr> ExpressionBuilder
            {
                get
                {
                    // Created on first access from the current expression. Once it exists,
                    // BuildImpl uses its result instead of the expression field.
                    return expressionBuilder ?? (expressionBuilder = CreateSequenceBuilder(expression));
                }
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            public Sequence<OrasLiteralExpr> Expression
            {
                get
                {
                    return expression;
                }
                set
                {
                    expression = value;
                    SetModified();
                    // Discarding the sequence builder lets the newly assigned sequence win.
                    // Otherwise BuildImpl would still build from the old builder's contents.
                    expressionBuilder = null;
                }
            }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
            protected override OrasAssignmentStatement BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Copy treats null arguments as "keep the origin's member". For example, if
                    // the origin has the punctuator and Assign is then set to false, the copy has
                    // an empty Option. If Assign stays true, the copy gets a fresh
                    // Punctuator.Assign.
                    return this.Origin.Copy(assigmentTarget.GetValue(), assign, (expressionBuilder?.Build()) ?? expression, CopyTrackerToken);
                }

                try
                {
                    // Without an origin, OrasEmit receives the raw members and the comments. Its
                    // ArgumentNullException for a missing member becomes the builder's
                    // missing-member exception.
                    return OrasEmit.Instance.AssignmentStatement(assigmentTarget.GetValue(), assign, (expressionBuilder?.Build()) ?? expression, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

        }
        /// <summary>
        /// Any parameter left at its default keeps this node's member. For assign, true gives a
        /// fresh Punctuator.Assign, false gives an empty Option, and no value keeps the current
        /// Option. For example, Copy(assign: false) on a node with the punctuator returns one
        /// without it. The result is registered through TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public OrasAssignmentStatement Copy(
            OrasLiteralExpr assigmentTarget = null,
            Nullable<bool> assign = default(Nullable<bool>),
            Sequence<OrasLiteralExpr> expression = null,
            ICopyTrackerTokenSource trackerTokenSource = null){

            OrasAssignmentStatement result = OrasEmit.Instance.CreateAssignmentStatement(assigmentTarget ?? this.AssigmentTarget, assign.HasValue ? (assign.Value ? (Option<OrasPunctuator>)(OrasPunctuator)Punctuator.Assign : Option.Empty) : this.Assign, expression ?? this.Expression);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to every member, including the Option and the Sequence, and
            // emits a new node from the results.
            return OrasEmit.Instance.CreateAssignmentStatement(ctx.Apply(this.AssigmentTarget), ctx.Apply(this.Assign), ctx.Apply(this.Expression));
        }
    }
}
