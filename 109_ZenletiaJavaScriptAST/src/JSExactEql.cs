/*
 * Represents a JavaScript strict-equality binary expression as an immutable AST node that holds a
 * left operand, an operator and a right operand. Nodes come from the validating constructors, from
 * the nested Builder, or from the Serializer, which rebuilds them from a stream. Changed versions
 * are produced by Copy and Replace, which create new nodes through JSEmit.Instance instead of
 * mutating this one. Generic tree walkers see the children as slots 0 to 2, and serialization uses
 * the same Left, Operator, Right order. A lazily created NodeFactory supplies error nodes and
 * builders for this type.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
	public class JSExactEql : JSBinaryOperation
	{
	    

      /// <summary>
      /// Exposes the inherited operator under a name specific to this node kind; it returns the
      /// same object as Operator.
      /// </summary>
      public JSOperator ExactEquals { get { return this.Operator; } }

      /// <summary>
      /// Returns the Precedence of this element
      /// </summary>
      public override Precedence Precedence { get { return Precedence.Equality; } }

      
                /// <summary>
                /// The null check runs inside the argument to the chained constructor, because a
                /// chained constructor call cannot be preceded by statements. When validation
                /// passes, the ternary simply forwards left.
                /// </summary>
                [ExcludeFromCodeCoverage]
          internal JSExactEql(JSExpr left, JSOperator @operator, JSExpr right) : this((MemberValidation(left, @operator, right) ? left : default(JSExpr)), @operator, right, 0)
        {
		}
    
        /// <summary>
        /// Checks the members in the order Left, Operator, Right and throws ArgumentNullException
        /// naming only the first null one. For example, a null operator together with a null right
        /// reports "Operator". It returns true so that it can sit inside a conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
          private static  bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
        {
            var message = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;
            if (message != null)
                throw new System.ArgumentNullException(message, "JSExactEql must not contain null members.");
            return true;
        }
    
                /// <summary>
                /// Non-validating overload, told apart only by the unused int parameter. The
                /// Serializer calls it, so deserialized children reach the base without the null
                /// check.
                /// </summary>
                [ExcludeFromCodeCoverage]
          protected JSExactEql(JSExpr left, JSOperator @operator, JSExpr right, int __filler) : base(left, @operator, right, 0)
        {
            
            
            
            
        }
    
                /// <summary>
                /// Applies the same validation as the three-argument constructor and also passes
                /// the source location to the base.
                /// </summary>
                [ExcludeFromCodeCoverage]
          internal JSExactEql(JSExpr left, JSOperator @operator, JSExpr right, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(left, @operator, right) ? left : default(JSExpr)), @operator, right)
        {
		}
    
                [ExcludeFromCodeCoverage]
          protected JSExactEql(ref LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right) : base(ref locationInfo, left, @operator, right)
        {
            
            
            
            
            
        }
    
                [ExcludeFromCodeCoverage]
          protected JSExactEql(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            
            
            
            
            
        }
    
                [ExcludeFromCodeCoverage]
          protected internal JSExactEql(Sequence<PlainAtom> text) : base(text)
        {
            
            
            
            
            
        }
    
                /// <summary>
                /// A location-only node is always flagged as an error by passing true. NodeFactory
                /// uses this constructor for its error nodes.
                /// </summary>
                [ExcludeFromCodeCoverage]
          protected internal JSExactEql(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            
            
            
        }
    
                [ExcludeFromCodeCoverage]
          protected JSExactEql(PlainAtom node) : base(node)
        {
            
            
            
            
        }
    

        
                [ExcludeFromCodeCoverage]
          protected override int AstType => JSConstants.ExactEql;
    
                /// <summary>
                /// Maps slot indices to children: 0 is Left, 1 is the operator and 2 is Right. Any
                /// other index throws ArgumentException. This mapping must stay consistent with
                /// SlotCount.
                /// </summary>
                [ExcludeFromCodeCoverage]
          protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Left);
                case 1: return slot.Fill(this.Operator);
                case 2: return slot.Fill(Right);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
    
                /// <summary>
                /// Number of slots served by GetSlot, so the valid indices are 0 through 2.
                /// </summary>
                [ExcludeFromCodeCoverage]
          protected override int SlotCount => 3;

        /// <summary>
        /// Cache for Factory; it is filled on first access and reused afterwards.
        /// </summary>
        static private NodeFactory factory;

        public const string NodeName = "ExactEql";
        [ExcludeFromCodeCoverage]
        public static Factory<JSExactEql, JSExactEql.Builder> Factory => factory ?? (factory = new NodeFactory());

        
                /// <summary>
                /// Both binary-operation copy hooks forward to Copy, so a copy requested through
                /// the base type still yields this node kind.
                /// </summary>
                [ExcludeFromCodeCoverage]
          protected override JSBinaryOperation CopyBinaryOperation(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);
          protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);
    
                /// <summary>
                /// Creates a new node through JSEmit.Instance, substituting only the operands that
                /// are passed. A null argument keeps the current child, and the operator is always
                /// reused. For example, Copy(right: r) yields a node with the old Left and r. The
                /// copy is then recorded through TrackCopy with the given token source.
                /// </summary>
                [ExcludeFromCodeCoverage]
          public JSExactEql Copy(JSExpr left = default(JSExpr), JSExpr right = default(JSExpr), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var copy = JSEmit.Instance.CreateExactEql((left ?? Left), this.Operator, (right ?? Right));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
    
        /// <summary>
        /// Rebuilds the node with each of the three children passed through the replacer context,
        /// operator included, so the context can swap any of them.
        /// </summary>
        [ExcludeFromCodeCoverage]
          protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateExactEql(ctx.Apply<JSExpr>(Left), ctx.Apply<JSOperator>(this.Operator), ctx.Apply<JSExpr>(Right));
    

        /// <summary>
        /// Supplies error nodes built from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        private class NodeFactory : Factory<JSExactEql, JSExactEql.Builder>
        {
                    [ExcludeFromCodeCoverage]
              protected override JSExactEql CreateErrorNode(ref LocationInfo location) => new JSExactEql(ref location);
        
                    [ExcludeFromCodeCoverage]
              protected override JSExactEql CreateErrorNode(Sequence<PlainAtom> text) => new JSExactEql(text);
        
                    [ExcludeFromCodeCoverage]
              public override JSExactEql.Builder CreateBuilder(JSExactEql node) => new Builder(node);
        }

        /// <summary>
        /// Mutable counterpart used to assemble or edit a node. Only the two operands are builder
        /// members; the operator comes from the origin node or from JSEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSExactEql>
        {
            private BaseBuilder.Member<JSExpr> left;
            private BaseBuilder.Member<JSExpr> right;

            /// <summary>
            /// Creates a new instance of JSExactEql.Builder
            /// </summary>
            /// <remarks>
            /// If origin is provided, all the members of this builder are initialized with the node values.
            /// The origin node will be part of a copy only if the node is not edited.
            /// </remarks>
            /// <param name="origin">The node to use as origin</param>
            public Builder(JSExactEql origin = default(JSExactEql)) : base(origin)
            {
                // With no origin, both members start unset and must be supplied through the
                // setters or the builder methods before building.
                if (origin != null)
                {
                    this.left.Value = origin.Left;
                    this.right.Value = origin.Right;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return JSConstants.ExactEql; } }
            #pragma warning disable MA0115, RCS1046, MA0048
            #region Members

            #region Member Left

            
                [ExcludeFromCodeCoverage]
              public JSExpr Left
            {
                get
                {
                    return this.left.Value;
                }
                set
                {
                    
					// Null is rejected here, so the member can only be set to an actual
					// expression.
					if (value == null)
						throw new System.ArgumentNullException(nameof(value), "Left value can't be null.");
					
                    this.left.SetValue(value, this);
                }
            }
        

            
                /// <summary>
                /// Returns a builder for the left operand created through the given factory. The
                /// field is passed by reference so that GetBuilder can update it in place.
                /// </summary>
                [ExcludeFromCodeCoverage]
              public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<JSExpr, TNode, TBuilder>(factory, ref this.left);
            }
        

            
                /// <summary>
                /// Makes the left operand come from another builder instead of a fixed node.
                /// </summary>
                [ExcludeFromCodeCoverage]
              public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
            {
                this.left.SetBuilder(builder, this);
            }
        

            
                /// <summary>
                /// The proxy reaches the left member through a ref-returning lambda, so edits made
                /// via the proxy change this builder's own field.
                /// </summary>
                [ExcludeFromCodeCoverage]
              public MemberProxy<JSExpr> GetLeftSlot() => CreateMemberProxy<Builder, JSExpr>(this, (Builder builder) => ref builder.left);
            #endregion

            #region Member Right

            
                [ExcludeFromCodeCoverage]
              public JSExpr Right
            {
                get
                {
                    return this.right.Value;
                }
                set
                {
                    
					// Same rule as Left: a null right operand is refused.
					if (value == null)
						throw new System.ArgumentNullException(nameof(value), "Right value can't be null.");
					
                    this.right.SetValue(value, this);
                }
            }
        

            
                [ExcludeFromCodeCoverage]
              public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<JSExpr, TNode, TBuilder>(factory, ref this.right);
            }
        

            
                [ExcludeFromCodeCoverage]
              public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
            {
                this.right.SetBuilder(builder, this);
            }
        

            
                [ExcludeFromCodeCoverage]
              public MemberProxy<JSExpr> GetRightSlot() => CreateMemberProxy<Builder, JSExpr>(this, (Builder builder) => ref builder.right);
            #endregion

            #endregion members
            #pragma warning restore MA0115, RCS1046, MA0048

                        /// <summary>
                        /// When the builder started from an existing node, that node is copied with
                        /// the current operands, which keeps its operator and records the copy with
                        /// this builder's token. Otherwise a fresh node is emitted together with
                        /// the builder's comments. An ArgumentNullException raised while creating
                        /// it is rethrown as the builder's missing-member exception.
                        /// </summary>
                        [ExcludeFromCodeCoverage]
              protected override JSExactEql BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);

                try
                {
                    return JSEmit.Instance.ExactEql(left.GetValue(), right.GetValue(), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        
        }

        
        /// <summary>
        /// Registered for MEF composition as an ISerializerDelegate. Key identifies this node type
        /// in serialized data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JSExactEql>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes Left, Operator and Right in this order. CreateObject reads them back in the
            /// same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(JSExactEql node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the three Reads fill left, operator and
            /// right in write order. The filler overload skips the null check.
            /// </summary>
            protected override JSExactEql CreateObject(SerializerContext ctx)
            {
                var node0 = new JSExactEql((JSExpr)ctx.Read(), (JSOperator)ctx.Read(), (JSExpr)ctx.Read(), 0);
                return node0;
            }
        }

        /// <summary>
        /// Serialization key for this node type. It must stay distinct from the keys of other node
        /// types and unchanged for previously written data to be read back.
        /// </summary>
        private const long uniqueKey = 635931956084356127L;
    }
}
