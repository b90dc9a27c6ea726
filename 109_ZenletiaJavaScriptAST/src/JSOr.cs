/*
 * Represents a JavaScript logical-or expression. The left operand, operator and right operand are
 * stored by the JSBinaryOperation base, not in fields of this class. The node reports
 * ConditionalOr precedence and exposes the operator a second time as Or. Validating constructors
 * reject any null member before the base stores it, and the filler constructor used by
 * deserialization skips that check. Copy and the base's copy hooks always keep the existing
 * operator and only swap operands. The Builder holds each operand as a Member<JSExpr>, set either
 * as a finished expression or through a nested builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
namespace Zenletia.JavaScript.AST
{
    public class JSOr:JSBinaryOperation
    {
        
            #region Node type constant
            public const string NodeName = "Or";
            #endregion
            
            private static NodeFactory factory;
            private const long uniqueKey = 635931956084436186L;

            /// <summary>
            /// Read-only alias for the base Operator.
            /// </summary>
            public JSOperator Or { get => Operator; }

            /// <summary>
            /// Fixed at ConditionalOr for every instance.
            /// </summary>
            public override Precedence Precedence { get { return Precedence.ConditionalOr; } }

            #region Constructors and Factories
            /// <summary>
            /// Null-checks all three parts before handing them to the filler overload. The
            /// conditional always yields left once validation returns.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal JSOr(JSExpr left,JSOperator @operator,JSExpr right)
                        : this(MemberValidation(left,@operator,right)?left:null,@operator,right,0)
            {}
            /// <summary>
            /// Reports the first null in the order Left, Operator, Right. For example, a null
            /// operator and a null right operand produce an exception naming Operator.
            /// </summary>
            [ExcludeFromCodeCoverage]
            private static bool MemberValidation( JSExpr left,JSOperator @operator,JSExpr right)
            {
                var nullMember = left==null ? nameof(Left) : (@operator==null ? nameof(Operator) : (right==null ? nameof(Right) : null));
                if (nullMember != null)
                    throw new ArgumentNullException(nullMember, $"{nameof(JSOr)} must not contain null members.");
                return true;
            }
                        #region with filler
            /// <summary>
            /// A factorize constructor will call it.
            /// We need to include a default value in the filler to avoid an ambiguous call.
            /// cf. : <see cref="NodeFactory.CreateErrorNode(Zenletia.Common.AST.Sequence{Zenletia.Common.AST.PlainAtom})"/>
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected JSOr(JSExpr left, JSOperator @operator, JSExpr right, Int32 __filler)
                : base(left, @operator, right,0){}
            #endregion
            
            /// <summary>
            /// Location-aware validating constructor. It delegates to the protected overload, which
            /// passes everything on to the base.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal JSOr(JSExpr left,JSOperator @operator,JSExpr right, ref LocationInfo locationInfo)
                        : this(ref locationInfo,MemberValidation(left,@operator,right)?left:null,@operator,right)
            {}
            [ExcludeFromCodeCoverage]
            protected   JSOr(ref LocationInfo locationInfo,JSExpr left,JSOperator @operator,JSExpr right)
                        : base(ref locationInfo,left, @operator, right)
            {}
            /// <summary>
            /// Builds an error node with the given isError flag; no operands or operator are
            /// supplied.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected JSOr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo,isError) { }
            [ExcludeFromCodeCoverage]
            protected internal JSOr(Sequence<PlainAtom> text) : base(text) { }
            /// <summary>
            /// Error node at a location with isError true; the base receives no operands.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected internal JSOr(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
            [ExcludeFromCodeCoverage]
            protected JSOr(PlainAtom node) : base(node)  {}
            #endregion

            #region ICompound implementation
            [ExcludeFromCodeCoverage]
            protected override int AstType { get { return JSConstants.Or;} }
            /// <summary>
            /// Slot 0 is the left operand, 1 the operator and 2 the right operand, read from the
            /// base members. Any other index throws ArgumentException.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override int GetSlot(int index, ref Slot slot)
            {
                switch (index)
                {
                    case 0: return slot.Fill(Left);
                    case 1: return slot.Fill(Operator);
                    case 2: return slot.Fill(Right);
                    default:
                        throw new ArgumentException("Index out of bounds");
                }
            }
            
                        [ExcludeFromCodeCoverage]
            protected override int SlotCount { get { return 3; } }
            #endregion
            [ExcludeFromCodeCoverage]
            public static new Factory<JSOr, JSOr.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

            /// <summary>
            /// Both base copy hooks route to Copy. A copy made through a JSBinaryOperation
            /// reference therefore stays a JSOr and keeps this operator.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override JSBinaryOperation CopyBinaryOperation(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource)=> Copy(left, right,trackerTokenSource);
            /// <summary>
            /// Second copy hook, defined by the generic JSBinaryOperation&lt;JSOperator&gt; base;
            /// it forwards to Copy just like the one above.
            /// </summary>
            protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource)=> Copy(left, right,trackerTokenSource);
            /// <summary>
            /// A null left or right keeps the current operand, and the operator is always reused.
            /// For example, Copy(right: x) on a || b produces a || x. The result and the token
            /// source are then passed to TrackCopy.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public JSOr Copy(JSExpr left = null, JSExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
            {
                var result = JSEmit.Instance.CreateOr(left ?? Left, Operator, right ?? Right);
                TrackCopy(result, trackerTokenSource);
                return result;
            }
            
            /// <summary>
            /// Applies ctx to left, operator and right in slot order and rebuilds through CreateOr.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override Compound Replace(ReplacerContext ctx) => 
                JSEmit.Instance.CreateOr(ctx.Apply(Left),ctx.Apply(Operator),ctx.Apply(Right));
            
            #region Node factory

            [ExcludeFromCodeCoverage]
            class NodeFactory : Factory<JSOr, JSOr.Builder>
            {
                #region Implementation of factory

                protected override JSOr CreateErrorNode(ref LocationInfo location)
                    => new JSOr(ref location);
                
                protected override JSOr CreateErrorNode(Sequence<PlainAtom> text)
                    => new JSOr(text);

                public override JSOr.Builder CreateBuilder(JSOr node)
                    => new JSOr.Builder(node);
                #endregion
            }
            #endregion

            #region Serializer Delegate
            [ExcludeFromCodeCoverage]
            [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
            internal class Serializer : Compound.CompoundSerializer<JSOr>
            {
                public override long Key => uniqueKey;

                /// <summary>
                /// Write order must match CreateObject: left, operator, right.
                /// </summary>
                protected override void WriteChildren(JSOr node, Zenletia.Common.Serialization.SerializerContext ctx)
                {
                    ctx.Write(node.Left);
                    ctx.Write(node.Operator);
                    ctx.Write(node.Right);
                }

                protected override JSOr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
                {
                    // Reads the three parts in write order and uses the filler constructor, so no
                    // null validation runs on deserialized values.
                    var result = new JSOr((JSExpr)ctx.Read(), (JSOperator)ctx.Read(), (JSExpr)ctx.Read(),0);
                    return result;
                }
            }
            #endregion
            #region Builder
            [ExcludeFromCodeCoverage]
            public class Builder : CompoundBuilder<JSOr>
            {   
            
                #region Constructor
                /// <summary>
                /// The builder holds no operator. Builds from an Origin reuse the origin's operator
                /// through Copy, and builds without one leave it to JSEmit.Instance.Or.
                /// </summary>
                public Builder(JSOr origin = null) : base(origin)
                {
                    if (origin != null)
                    {
                        @left.Value = origin.Left;
                        @right.Value = origin.Right;
                    }
                }
                #endregion

                #region Type identifier
                public override int TypeId => JSConstants.Or;
                #endregion

                #region Public properties

                /// <summary>
                /// Left operand slot, holding either an assigned expression or a nested builder.
                /// </summary>
                private Member<JSExpr> left;
                public JSExpr Left
                { 
                    get => @left.Value;
                    set {
                        // Rejects null with an ArgumentNullException before storing the value and
                        // passing this builder as the member's owner.
                        @left.SetValue(value??throw new System.ArgumentNullException(nameof(value),"Left value can't be null."), this);
                    }
                }

                /// <summary>
                /// Returns a builder of the requested type for the left operand, obtained from
                /// GetBuilder with the factory and a reference to the left field.
                /// </summary>
                public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                    where TNode : JSExpr
                    where TBuilder : BaseBuilder,IAstBuilder<TNode>
                        => GetBuilder(factory,ref left);
                
                /// <summary>
                /// Attaches an existing builder as the source of the left operand, with this
                /// builder passed as owner.
                /// </summary>
                public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) 
                    where TNode : JSExpr
                        => left.SetBuilder(builder, this);

                /// <summary>
                /// The accessor returns the field by reference, so the proxy reads and writes this
                /// builder's own left member rather than a copy of it.
                /// </summary>
                public MemberProxy<JSExpr> GetLeftSlot() 
                    => CreateMemberProxy(this,new MemberAccessor<JSExpr,Builder>(b=>ref b.left));
                private Member<JSExpr> right;
                public JSExpr Right
                { 
                    get => @right.Value;
                    set {
                        // Same null rejection as Left before storing the value.
                        @right.SetValue(value??throw new System.ArgumentNullException(nameof(value),"Right value can't be null."), this);
                    }
                }

                public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                    where TNode : JSExpr
                    where TBuilder : BaseBuilder,IAstBuilder<TNode>
                        => GetBuilder(factory,ref right);
                
                public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) 
                    where TNode : JSExpr
                        => right.SetBuilder(builder, this);

                /// <summary>
                /// Same by-reference access as GetLeftSlot, applied to the right member.
                /// </summary>
                public MemberProxy<JSExpr> GetRightSlot() 
                    => CreateMemberProxy(this,new MemberAccessor<JSExpr,Builder>(b=>ref b.right));
                #endregion
                
                #region Build implementation
                /// <summary>
                /// Operands come from GetValue on each member rather than from the properties. With
                /// an Origin, they go to Copy together with CopyTrackerToken. Otherwise
                /// JSEmit.Instance.Or receives them with Comments. An ArgumentNullException raised
                /// there is rethrown as the exception from GetMissingMemberException.
                /// </summary>
                protected override JSOr BuildImpl()
                {
                    if (Origin != null)
                        return Origin.Copy(
                            @left: left.GetValue(),
                            @right: right.GetValue(),
                            CopyTrackerToken);
                    
                    try
                    {
                        return JSEmit.Instance.Or(
                            @left: left.GetValue(),
                            @right: right.GetValue(),
                            Comments);
                    }
                    catch (ArgumentNullException ane)
                    {
                        throw GetMissingMemberException(ane);
                    }
                }

            #endregion
            }
            #endregion
        }
}
