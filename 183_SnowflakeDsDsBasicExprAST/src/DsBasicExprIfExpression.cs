/*
 * Represents an if-then-else expression node with six children in a fixed order: the if keyword,
 * condition, then keyword, then-branch, else keyword and else-branch. The internal constructors
 * reject null children through MemberValidation before storing them. The protected overloads store
 * whatever they are given, and the serializer rebuilds nodes through one of those. Slot access,
 * serialization and Replace all walk the children in that same order, so adding or reordering a
 * child means changing all of them together. The nested Builder edits only the three expressions,
 * and it rebuilds either by copying its origin node, which keeps the keywords, or by asking
 * DsBasicExprEmit for a new node.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.Ds.DsBasicExpr.AST
{
    public class DsBasicExprIfExpression : DsBasicExprExpression
    {
        public const string NodeName = "IfExpression";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag this node kind; the other node type in this document
        /// uses a different value.
        /// </summary>
        private const long uniqueKey = 639276723401989233L;
        /// <summary>
        /// These fields are readonly and set only in constructors. Edits go through Copy, Replace
        /// or Builder, and each of those produces a new node instead of changing this one.
        /// </summary>
        public readonly DsBasicExprKeyword If;
        public readonly DsBasicExprExpression Condition;
        public readonly DsBasicExprKeyword Then;
        public readonly DsBasicExprExpression ThenExpr;
        public readonly DsBasicExprKeyword Else;
        public readonly DsBasicExprExpression ElseExpr;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DsBasicExprIfExpression(DsBasicExprKeyword @if, DsBasicExprExpression condition, DsBasicExprKeyword then, DsBasicExprExpression thenExpr, DsBasicExprKeyword @else, DsBasicExprExpression elseExpr) : this(MemberValidation(@if, condition, then, thenExpr, @else, elseExpr) ? @if : null, condition, then, thenExpr, @else, elseExpr, 0)
        {
        }
        
        /// <summary>
        /// Reports only the first null child in declaration order. For example, a non-null If and
        /// Condition with a null Then throws ArgumentNullException for "Then", even if ThenExpr is
        /// also null. Returns true when all six children are set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(DsBasicExprKeyword @if, DsBasicExprExpression condition, DsBasicExprKeyword then, DsBasicExprExpression thenExpr, DsBasicExprKeyword @else, DsBasicExprExpression elseExpr)
        {
            string paramName =
                @if == null ? "If" :
                condition == null ? "Condition" :
                then == null ? "Then" :
                thenExpr == null ? "ThenExpr" :
                @else == null ? "Else" :
                elseExpr == null ? "ElseExpr" :
                null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "DsBasicExprIfExpression must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores the children without any null check. The extra int parameter only gives this
        /// overload a signature distinct from the validating internal one. Serializer.CreateObject
        /// calls it with 0, so deserialized nodes bypass MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsBasicExprIfExpression(DsBasicExprKeyword @if, DsBasicExprExpression condition, DsBasicExprKeyword then, DsBasicExprExpression thenExpr, DsBasicExprKeyword @else, DsBasicExprExpression elseExpr, int __filler) : base(0)
        {
            this.If = @if;
            this.Condition = condition;
            this.Then = then;
            this.ThenExpr = thenExpr;
            this.Else = @else;
            this.ElseExpr = elseExpr;
        }
        
        /// <summary>
        /// Validates the children the same way as the first constructor, then forwards the location
        /// info by ref to the protected overload, which passes isError as false to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DsBasicExprIfExpression(DsBasicExprKeyword @if, DsBasicExprExpression condition, DsBasicExprKeyword then, DsBasicExprExpression thenExpr, DsBasicExprKeyword @else, DsBasicExprExpression elseExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@if, condition, then, thenExpr, @else, elseExpr) ? @if : null, condition, then, thenExpr, @else, elseExpr)
        {
        }
        
        /// <summary>
        /// Builds a non-error node with location info: the base receives isError false, and the six
        /// children are stored as given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsBasicExprIfExpression(ref LocationInfo locationInfo, DsBasicExprKeyword @if, DsBasicExprExpression condition, DsBasicExprKeyword then, DsBasicExprExpression thenExpr, DsBasicExprKeyword @else, DsBasicExprExpression elseExpr) : base(ref locationInfo, false)
        {
            this.If = @if;
            this.Condition = condition;
            this.Then = then;
            this.ThenExpr = thenExpr;
            this.Else = @else;
            this.ElseExpr = elseExpr;
        }
        
        /// <summary>
        /// Leaves all six children null and lets the caller choose the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsBasicExprIfExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node made from raw text, created by NodeFactory. No child is assigned, so reading
        /// any child of such a node yields null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DsBasicExprIfExpression(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Error node at a location: the base receives isError true and all children stay null.
        /// NodeFactory.CreateErrorNode uses this constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DsBasicExprIfExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsBasicExprIfExpression(PlainAtom node) : base(node)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return DsBasicExprConstants.IfExpression;
            }
        }
        
        /// <summary>
        /// Maps slot index 0 to 5 onto the children in declaration order, which is the same order
        /// WriteChildren uses and the count SlotCount reports. Any other index, including 6 or a
        /// negative one, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.If);
                case 1:
                    return slot.Fill(this.Condition);
                case 2:
                    return slot.Fill(this.Then);
                case 3:
                    return slot.Fill(this.ThenExpr);
                case 4:
                    return slot.Fill(this.Else);
                case 5:
                    return slot.Fill(this.ElseExpr);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 6;
            }
        }
        
        /// <summary>
        /// Creates the NodeFactory on first access and returns the cached instance from the static
        /// field afterward.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<DsBasicExprIfExpression, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Builds a new node through DsBasicExprEmit and reuses this node's three keywords
        /// unchanged. A null argument keeps the current child, so Copy(condition: c) replaces only
        /// Condition and Copy() reproduces all six children. The result and the optional token
        /// source are then passed to TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DsBasicExprIfExpression Copy(DsBasicExprExpression condition = null, DsBasicExprExpression thenExpr = null, DsBasicExprExpression elseExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = DsBasicExprEmit.Instance.CreateIfExpression(this.If, condition ?? this.Condition, this.Then, thenExpr ?? this.ThenExpr, this.Else, elseExpr ?? this.ElseExpr);
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        
        /// <summary>
        /// Unlike Copy, this runs every child, keywords included, through ctx.Apply and builds a
        /// new node from the six results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return DsBasicExprEmit.Instance.CreateIfExpression(ctx.Apply(this.If), ctx.Apply(this.Condition), ctx.Apply(this.Then), ctx.Apply(this.ThenExpr), ctx.Apply(this.Else), ctx.Apply(this.ElseExpr));
        }
        
        /// <summary>
        /// Supplies the error nodes and builders handed out by the Factory property. Both error
        /// variants leave every child null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DsBasicExprIfExpression, Builder>
        {
            protected override DsBasicExprIfExpression CreateErrorNode(ref LocationInfo location)
            {
                return new DsBasicExprIfExpression(ref location);
            }
            
            protected override DsBasicExprIfExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DsBasicExprIfExpression(text);
            }
            
            public override Builder CreateBuilder(DsBasicExprIfExpression node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it. WriteChildren and CreateObject must handle the children in the same order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DsBasicExprIfExpression>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(DsBasicExprIfExpression node, SerializerContext ctx)
            {
                ctx.Write(node.If);
                ctx.Write(node.Condition);
                ctx.Write(node.Then);
                ctx.Write(node.ThenExpr);
                ctx.Write(node.Else);
                ctx.Write(node.ElseExpr);
            }
            
            /// <summary>
            /// C# evaluates arguments left to right, so the six ctx.Read calls consume children in
            /// the order WriteChildren wrote them. The int overload then stores them without a null
            /// check.
            /// </summary>
            protected override DsBasicExprIfExpression CreateObject(SerializerContext ctx)
            {
                return new DsBasicExprIfExpression(((DsBasicExprKeyword)(ctx.Read())), ((DsBasicExprExpression)(ctx.Read())), ((DsBasicExprKeyword)(ctx.Read())), ((DsBasicExprExpression)(ctx.Read())), ((DsBasicExprKeyword)(ctx.Read())), ((DsBasicExprExpression)(ctx.Read())), 0);
            }
        }
        
        /// <summary>
        /// Mutable editor for the three expression children only. The keywords are not held here,
        /// so a node built from an origin keeps the origin's If, Then and Else.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DsBasicExprIfExpression>
        {
            private Member<DsBasicExprExpression> condition;
            private Member<DsBasicExprExpression> thenExpr;
            private Member<DsBasicExprExpression> elseExpr;
            /// <summary>
            /// When an origin is given, this preloads its three expressions straight into each
            /// member's Value, not through SetValue(…, this) as the public setters do. Without an
            /// origin, the members keep their default state.
            /// </summary>
            public Builder(DsBasicExprIfExpression origin = default(DsBasicExprIfExpression)) : base(origin)
            {
                if ((origin != null))
                {
                    this.condition.Value = origin.Condition;
                    this.thenExpr.Value = origin.ThenExpr;
                    this.elseExpr.Value = origin.ElseExpr;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return DsBasicExprConstants.IfExpression;
                }
            }
            
            public DsBasicExprExpression Condition
            {
                get
                {
                    return condition.Value;
                }
                set
                {
                    // A null value throws ArgumentNullException before anything is stored. A
                    // non-null child is handed to SetValue together with this builder.
                    condition.SetValue(value ?? throw new ArgumentNullException("value", "Condition value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Asks the given factory for a typed builder for the condition, passing the condition
            /// member by ref so the call works on this builder's own field.
            /// </summary>
            public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DsBasicExprExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DsBasicExprExpression, TNode, TBuilder>(factory, ref this.condition);
            }
            
            public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DsBasicExprExpression
            {
                condition.SetBuilder(builder, this);
            }
            
            public MemberProxy<DsBasicExprExpression> GetConditionSlot()
            {
                // The static lambda cannot capture state; it returns a ref to the condition field
                // of whichever builder it receives, so the proxy reads and writes that member in
                // place.
                return CreateMemberProxy(this, new MemberAccessor<DsBasicExprExpression, Builder>(static builder => ref builder.condition));
            }
            
            /// <summary>
            /// The then-branch follows the same rules as Condition: null is rejected, and the
            /// builder, slot and getter helpers work on the thenExpr member.
            /// </summary>
            public DsBasicExprExpression ThenExpr
            {
                get
                {
                    return thenExpr.Value;
                }
                set
                {
                    thenExpr.SetValue(value ?? throw new ArgumentNullException("value", "ThenExpr value can't be null."), this);
                }
            }
            
            public TBuilder GetThenExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DsBasicExprExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DsBasicExprExpression, TNode, TBuilder>(factory, ref this.thenExpr);
            }
            
            public void SetThenExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DsBasicExprExpression
            {
                thenExpr.SetBuilder(builder, this);
            }
            
            public MemberProxy<DsBasicExprExpression> GetThenExprSlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<DsBasicExprExpression, Builder>(static builder => ref builder.thenExpr));
            }
            
            /// <summary>
            /// The else-branch follows the same pattern, working on the elseExpr member.
            /// </summary>
            public DsBasicExprExpression ElseExpr
            {
                get
                {
                    return elseExpr.Value;
                }
                set
                {
                    elseExpr.SetValue(value ?? throw new ArgumentNullException("value", "ElseExpr value can't be null."), this);
                }
            }
            
            public TBuilder GetElseExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DsBasicExprExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DsBasicExprExpression, TNode, TBuilder>(factory, ref this.elseExpr);
            }
            
            public void SetElseExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DsBasicExprExpression
            {
                elseExpr.SetBuilder(builder, this);
            }
            
            public MemberProxy<DsBasicExprExpression> GetElseExprSlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<DsBasicExprExpression, Builder>(static builder => ref builder.elseExpr));
            }
            
            /// <summary>
            /// With an origin, this goes through Copy, where a member whose GetValue is null falls
            /// back to the origin's child. Otherwise DsBasicExprEmit.IfExpression builds the node
            /// from the three expressions and the builder's comments. Any ArgumentNullException it
            /// throws is replaced by the exception GetMissingMemberException produces.
            /// </summary>
            protected override DsBasicExprIfExpression BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(condition.GetValue(), thenExpr.GetValue(), elseExpr.GetValue(), base.CopyTrackerToken);
                }
                try
                {
                    return DsBasicExprEmit.Instance.IfExpression(condition.GetValue(), thenExpr.GetValue(), elseExpr.GetValue(), base.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
