/*
 * Represents a JavaScript strict-inequality binary expression as an immutable AST node made of a
 * left operand, an operator and a right operand. Instances come from the validating constructors,
 * from the nested Builder, or from the Serializer when reading a stream. Edits never mutate a
 * node: Copy and Replace build replacements through JSEmit.Instance. The children are exposed as
 * three ordered slots, and serialization writes and reads them in that same order. A lazily
 * created NodeFactory provides error nodes and builders for this kind.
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
	public class JSNotExactEql : JSBinaryOperation
	{
	    

      /// <summary>
      /// Alias for the inherited Operator under a name specific to this node kind; both return the
      /// same object.
      /// </summary>
      public JSOperator NotExactEquals { get { return this.Operator; } }

      /// <summary>
      /// Returns the Precedence of this element
      /// </summary>
      public override Precedence Precedence { get { return Precedence.Equality; } }

      
                /// <summary>
                /// Validation has to happen inside the argument of the chained constructor call,
                /// since no statement may run before it. When validation passes, left is forwarded
                /// unchanged.
                /// </summary>
                [ExcludeFromCodeCoverage]
          internal JSNotExactEql(JSExpr left, JSOperator @operator, JSExpr right) : this((MemberValidation(left, @operator, right) ? left : default(JSExpr)), @operator, right, 0)
        {
		}
    
        /// <summary>
        /// Tests Left, then Operator, then Right, and throws ArgumentNullException for the first
        /// null one found. For example, left and right both null reports "Left". The true result
        /// lets the call sit inside a ternary.
        /// </summary>
        [ExcludeFromCodeCoverage]
          private static  bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
        {
            var message = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;
            if (message != null)
                throw new System.ArgumentNullException(message, "JSNotExactEql must not contain null members.");
            return true;
        }
    
                /// <summary>
                /// Overload that skips validation, distinguished by the ignored int argument.
                /// Deserialization goes through it, so read children are not null-checked here.
                /// </summary>
                [ExcludeFromCodeCoverage]
          protected JSNotExactEql(JSExpr left, JSOperator @operator, JSExpr right, int __filler) : base(left, @operator, right, 0)
        {
            
            
            
            
        }
    
                /// <summary>
                /// Validates like the three-argument constructor and also hands the source location
                /// to the base.
                /// </summary>
                [ExcludeFromCodeCoverage]
          internal JSNotExactEql(JSExpr left, JSOperator @operator, JSExpr right, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(left, @operator, right) ? left : default(JSExpr)), @operator, right)
        {
		}
    
                [ExcludeFromCodeCoverage]
          protected JSNotExactEql(ref LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right) : base(ref locationInfo, left, @operator, right)
        {
            
            
            
            
            
        }
    
                [ExcludeFromCodeCoverage]
          protected JSNotExactEql(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            
            
            
            
            
        }
    
                [ExcludeFromCodeCoverage]
          protected internal JSNotExactEql(Sequence<PlainAtom> text) : base(text)
        {
            
            
            
            
            
        }
    
                /// <summary>
                /// Always produces an error node, because it passes true as the error flag.
                /// NodeFactory relies on it for location-based error nodes.
                /// </summary>
                [ExcludeFromCodeCoverage]
          protected internal JSNotExactEql(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            
            
            
        }
    
                [ExcludeFromCodeCoverage]
          protected JSNotExactEql(PlainAtom node) : base(node)
        {
            
            
            
            
        }
    

        
                [ExcludeFromCodeCoverage]
          protected override int AstType => JSConstants.NotExactEql;
    
                /// <summary>
                /// Slot 0 is Left, slot 1 the operator and slot 2 Right; other indices throw
                /// ArgumentException. This must agree with SlotCount.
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
                /// Three slots, matching the cases handled by GetSlot.
                /// </summary>
                [ExcludeFromCodeCoverage]
          protected override int SlotCount => 3;

        /// <summary>
        /// Holds the factory once Factory has been read for the first time.
        /// </summary>
        static private NodeFactory factory;

        public const string NodeName = "NotExactEql";
        /// <summary>
        /// Creates the NodeFactory on first use and returns the cached instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<JSNotExactEql, JSNotExactEql.Builder> Factory => factory ?? (factory = new NodeFactory());

        
                /// <summary>
                /// Routes both base-class copy hooks to Copy so that copies keep this concrete
                /// type.
                /// </summary>
                [ExcludeFromCodeCoverage]
          protected override JSBinaryOperation CopyBinaryOperation(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);
          protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);
    
                /// <summary>
                /// Any operand left null keeps the existing child, and the operator is never
                /// replaced. For example, Copy(left: a) gives a node with a and the old Right. The
                /// new node is created through JSEmit.Instance and then registered with TrackCopy
                /// using the supplied token source.
                /// </summary>
                [ExcludeFromCodeCoverage]
          public JSNotExactEql Copy(JSExpr left = default(JSExpr), JSExpr right = default(JSExpr), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var copy = JSEmit.Instance.CreateNotExactEql((left ?? Left), this.Operator, (right ?? Right));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
    
        /// <summary>
        /// Passes every child, including the operator, through the replacer context and builds a
        /// new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
          protected override Compound Replace(ReplacerContext ctx) => JSEmit.Instance.CreateNotExactEql(ctx.Apply<JSExpr>(Left), ctx.Apply<JSOperator>(this.Operator), ctx.Apply<JSExpr>(Right));
    

        /// <summary>
        /// Creates error nodes from a location or from text, and builders that start from a given
        /// node.
        /// </summary>
        private class NodeFactory : Factory<JSNotExactEql, JSNotExactEql.Builder>
        {
                    [ExcludeFromCodeCoverage]
              protected override JSNotExactEql CreateErrorNode(ref LocationInfo location) => new JSNotExactEql(ref location);
        
                    [ExcludeFromCodeCoverage]
              protected override JSNotExactEql CreateErrorNode(Sequence<PlainAtom> text) => new JSNotExactEql(text);
        
                    [ExcludeFromCodeCoverage]
              public override JSNotExactEql.Builder CreateBuilder(JSNotExactEql node) => new Builder(node);
        }

        /// <summary>
        /// Mutable form used to assemble or edit a node. It holds only the two operands, and the
        /// operator is taken from the origin or supplied by JSEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<JSNotExactEql>
        {
            private BaseBuilder.Member<JSExpr> left;
            private BaseBuilder.Member<JSExpr> right;

            /// <summary>
            /// Creates a new instance of JSNotExactEql.Builder
            /// </summary>
            /// <remarks>
            /// If origin is provided, all the members of this builder are initialized with the node values.
            /// The origin node will be part of a copy only if the node is not edited.
            /// </remarks>
            /// <param name="origin">The node to use as origin</param>
            public Builder(JSNotExactEql origin = default(JSNotExactEql)) : base(origin)
            {
                // Without an origin, both members stay unset until they are assigned or given a
                // builder.
                if (origin != null)
                {
                    this.left.Value = origin.Left;
                    this.right.Value = origin.Right;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId { get { return JSConstants.NotExactEql; } }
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
                    
					// Null is refused, so Left can only hold an actual expression.
					if (value == null)
						throw new System.ArgumentNullException(nameof(value), "Left value can't be null.");
					
                    this.left.SetValue(value, this);
                }
            }
        

            
                /// <summary>
                /// Obtains a builder for the left operand from the factory. It works on the field
                /// by reference so GetBuilder can store its result there.
                /// </summary>
                [ExcludeFromCodeCoverage]
              public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<JSExpr, TNode, TBuilder>(factory, ref this.left);
            }
        

            
                /// <summary>
                /// Lets the left operand be produced later by another builder.
                /// </summary>
                [ExcludeFromCodeCoverage]
              public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr
            {
                this.left.SetBuilder(builder, this);
            }
        

            
                /// <summary>
                /// The ref-returning lambda gives the proxy direct access to this builder's left
                /// field.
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
                    
					// Right follows the same rule as Left and rejects null.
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
                        /// With an origin, the origin is copied using the current operands and this
                        /// builder's copy tracker token, so its operator is kept. Without one, a
                        /// new node is emitted with the collected comments. Any
                        /// ArgumentNullException raised during creation is converted into the
                        /// builder's missing-member exception.
                        /// </summary>
                        [ExcludeFromCodeCoverage]
              protected override JSNotExactEql BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);

                try
                {
                    return JSEmit.Instance.NotExactEql(left.GetValue(), right.GetValue(), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        
        }

        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, and identified by Key in serialized
        /// data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JSNotExactEql>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order Left, Operator, Right is the order CreateObject expects, so the two
            /// methods must change together.
            /// </summary>
            protected override void WriteChildren(JSNotExactEql node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            /// <summary>
            /// Arguments are evaluated left to right in C#, so the reads land in left, operator and
            /// right as written. The filler constructor skips null validation.
            /// </summary>
            protected override JSNotExactEql CreateObject(SerializerContext ctx)
            {
                var node0 = new JSNotExactEql((JSExpr)ctx.Read(), (JSOperator)ctx.Read(), (JSExpr)ctx.Read(), 0);
                return node0;
            }
        }

        /// <summary>
        /// Type key for serialized data. It must stay unique among node types and must not change
        /// if existing data is to remain readable.
        /// </summary>
        private const long uniqueKey = 635931956084366137L;
    }
}
