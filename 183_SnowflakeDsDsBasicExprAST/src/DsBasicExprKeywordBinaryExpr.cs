/*
 * Represents a binary expression whose operator is a keyword, holding Left, Operator and Right in
 * that fixed order. The validating internal constructors throw on any null child. The protected
 * overloads, one of which deserialization uses, store the children as given. Slot access,
 * serialization and Replace visit the three children in the same order, so they must change
 * together. The nested Builder edits only Left and Right: building from an origin copies that node
 * and keeps its operator, and otherwise DsBasicExprEmit creates the node.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.Ds.DsBasicExpr.AST
{
    public class DsBasicExprKeywordBinaryExpr : DsBasicExprExpression
    {
        public const string NodeName = "KeywordBinaryExpr";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value to tag this node kind; it differs from the value the
        /// if-expression node uses.
        /// </summary>
        private const long uniqueKey = 639276723401991422L;
        /// <summary>
        /// These fields are readonly and assigned only by constructors. Changed versions of a node
        /// come from Copy, Replace or Builder.
        /// </summary>
        public readonly DsBasicExprExpression Left;
        public readonly DsBasicExprKeyword Operator;
        public readonly DsBasicExprExpression Right;
        /// <summary>
        /// The validation call sits in the this(...) argument list, so it throws before the base
        /// constructor runs. Because it returns true or throws, left always passes through the
        /// ternary.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DsBasicExprKeywordBinaryExpr(DsBasicExprExpression left, DsBasicExprKeyword @operator, DsBasicExprExpression right) : this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
        {
        }
        
        /// <summary>
        /// Checks Left, then Operator, then Right, and throws for the first null one only. For
        /// example, a set Left with a null Operator and a null Right reports "Operator".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(DsBasicExprExpression left, DsBasicExprKeyword @operator, DsBasicExprExpression right)
        {
            string paramName =
                left == null ? "Left" :
                @operator == null ? "Operator" :
                right == null ? "Right" :
                null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "DsBasicExprKeywordBinaryExpr must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores the three children without checking them. The unused int parameter only separates
        /// this signature from the validating three-argument constructor. CreateObject calls it
        /// with 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsBasicExprKeywordBinaryExpr(DsBasicExprExpression left, DsBasicExprKeyword @operator, DsBasicExprExpression right, int __filler) : base(0)
        {
            this.Left = left;
            this.Operator = @operator;
            this.Right = right;
        }
        
        /// <summary>
        /// Validates the children first, then passes the location info by ref to the protected
        /// overload, which marks the node as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal DsBasicExprKeywordBinaryExpr(DsBasicExprExpression left, DsBasicExprKeyword @operator, DsBasicExprExpression right, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsBasicExprKeywordBinaryExpr(ref LocationInfo locationInfo, DsBasicExprExpression left, DsBasicExprKeyword @operator, DsBasicExprExpression right) : base(ref locationInfo, false)
        {
            this.Left = left;
            this.Operator = @operator;
            this.Right = right;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsBasicExprKeywordBinaryExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node built from text through NodeFactory. Left, Operator and Right all remain
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DsBasicExprKeywordBinaryExpr(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Error node at a location, with isError true passed to the base. No child is assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal DsBasicExprKeywordBinaryExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected DsBasicExprKeywordBinaryExpr(PlainAtom node) : base(node)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return DsBasicExprConstants.KeywordBinaryExpr;
            }
        }
        
        /// <summary>
        /// Index 0 is Left, 1 is Operator and 2 is Right, matching SlotCount and the serializer's
        /// order. An index of 3 or more, or a negative one, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Left);
                case 1:
                    return slot.Fill(this.Operator);
                case 2:
                    return slot.Fill(this.Right);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        /// <summary>
        /// The factory is created on first use and then served from the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<DsBasicExprKeywordBinaryExpr, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Always reuses this node's Operator. A null left or right keeps the existing operand, so
        /// Copy(right: r) changes only Right. The new node is passed to TrackCopy with the optional
        /// token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public DsBasicExprKeywordBinaryExpr Copy(DsBasicExprExpression left = null, DsBasicExprExpression right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = DsBasicExprEmit.Instance.CreateKeywordBinaryExpr(left ?? this.Left, this.Operator, right ?? this.Right);
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        
        /// <summary>
        /// Applies ctx to all three children, the operator included, which Copy never replaces.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return DsBasicExprEmit.Instance.CreateKeywordBinaryExpr(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Right));
        }
        
        /// <summary>
        /// The error nodes produced here carry no children. CreateBuilder wraps an existing node as
        /// the builder's origin.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DsBasicExprKeywordBinaryExpr, Builder>
        {
            protected override DsBasicExprKeywordBinaryExpr CreateErrorNode(ref LocationInfo location)
            {
                return new DsBasicExprKeywordBinaryExpr(ref location);
            }
            
            protected override DsBasicExprKeywordBinaryExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DsBasicExprKeywordBinaryExpr(text);
            }
            
            public override Builder CreateBuilder(DsBasicExprKeywordBinaryExpr node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Discoverable through the MEF ISerializerDelegate export. The write order Left, Operator,
        /// Right must match the read order in CreateObject.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DsBasicExprKeywordBinaryExpr>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(DsBasicExprKeywordBinaryExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }
            
            /// <summary>
            /// The three casts read in written order because C# evaluates arguments left to right.
            /// A stream whose children don't match these types throws InvalidCastException.
            /// </summary>
            protected override DsBasicExprKeywordBinaryExpr CreateObject(SerializerContext ctx)
            {
                return new DsBasicExprKeywordBinaryExpr(((DsBasicExprExpression)(ctx.Read())), ((DsBasicExprKeyword)(ctx.Read())), ((DsBasicExprExpression)(ctx.Read())), 0);
            }
        }
        
        /// <summary>
        /// Holds only Left and Right, so the operator of a node built from an origin comes from
        /// that origin.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DsBasicExprKeywordBinaryExpr>
        {
            private Member<DsBasicExprExpression> left;
            private Member<DsBasicExprExpression> right;
            /// <summary>
            /// An origin's operands are written directly into each member's Value. With no origin,
            /// both members stay at their default state.
            /// </summary>
            public Builder(DsBasicExprKeywordBinaryExpr origin = default(DsBasicExprKeywordBinaryExpr)) : base(origin)
            {
                if ((origin != null))
                {
                    this.left.Value = origin.Left;
                    this.right.Value = origin.Right;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return DsBasicExprConstants.KeywordBinaryExpr;
                }
            }
            
            public DsBasicExprExpression Left
            {
                get
                {
                    return left.Value;
                }
                set
                {
                    // Rejects null with ArgumentNullException and otherwise hands the value to
                    // SetValue along with this builder.
                    left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this);
                }
            }
            
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DsBasicExprExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DsBasicExprExpression, TNode, TBuilder>(factory, ref this.left);
            }
            
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DsBasicExprExpression
            {
                left.SetBuilder(builder, this);
            }
            
            public MemberProxy<DsBasicExprExpression> GetLeftSlot()
            {
                // The static lambda returns a ref to the builder's left field, so the proxy edits
                // that member in place without capturing this builder.
                return CreateMemberProxy(this, new MemberAccessor<DsBasicExprExpression, Builder>(static builder => ref builder.left));
            }
            
            /// <summary>
            /// The right operand uses the same null rule, builder helpers and slot proxy as Left,
            /// applied to the right member.
            /// </summary>
            public DsBasicExprExpression Right
            {
                get
                {
                    return right.Value;
                }
                set
                {
                    right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this);
                }
            }
            
            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DsBasicExprExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<DsBasicExprExpression, TNode, TBuilder>(factory, ref this.right);
            }
            
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DsBasicExprExpression
            {
                right.SetBuilder(builder, this);
            }
            
            public MemberProxy<DsBasicExprExpression> GetRightSlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<DsBasicExprExpression, Builder>(static builder => ref builder.right));
            }
            
            /// <summary>
            /// From an origin, Copy keeps any operand whose GetValue is null. Without an origin,
            /// DsBasicExprEmit.KeywordBinaryExpr receives both operands and the builder's comments,
            /// and an ArgumentNullException from it becomes the exception GetMissingMemberException
            /// returns.
            /// </summary>
            protected override DsBasicExprKeywordBinaryExpr BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(left.GetValue(), right.GetValue(), base.CopyTrackerToken);
                }
                try
                {
                    return DsBasicExprEmit.Instance.KeywordBinaryExpr(left.GetValue(), right.GetValue(), base.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
