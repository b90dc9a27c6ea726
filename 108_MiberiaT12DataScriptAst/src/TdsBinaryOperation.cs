/*
 * Represents a binary expression node holding a left operand, an operator token and a right
 * operand, and supplies everything needed to create, inspect, rebuild, serialize and edit it.
 * Validated constructors reject null members, while parser and location-only constructors produce
 * error nodes whose members remain null. GetSlot exposes the three children in a fixed order, and
 * Replace, the Serializer and the Builder all use that same order. The Builder collects member
 * values, and BuildImpl either copies its Origin through Copy or asks TdsEmit for a new node.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsBinaryOperation : TdsExpr
    {
        /// <summary>
        /// Set by the member constructors; the error-node constructors leave it null.
        /// </summary>
        public readonly TdsExpr Left;
        public readonly TdsOperator Operator;
        public readonly TdsExpr Right;

        public const string NodeName = "BinaryOperation";

        /// <summary>
        /// Cached NodeFactory, created on the first read of Factory and returned on later reads.
        /// </summary>
        private static NodeFactory factory;

        private const long uniqueKey = 639276723738888376L;

        /// <summary>
        /// Validating entry point. MemberValidation runs inside the constructor initializer, before
        /// the chained constructor, so a null member throws before any field is set. It returns
        /// true, so the ternary always passes left through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsBinaryOperation(TdsExpr left, TdsOperator @operator, TdsExpr right)
            : this(MemberValidation(left, @operator, right) ? left : default(TdsExpr), @operator, right, 0) { }

        /// <summary>
        /// Checks members in declaration order and names only the first null one. For example, with
        /// left present but operator and right both null, the exception names "Operator".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsExpr left, TdsOperator @operator, TdsExpr right)
        {
                                    string name = null;
                                if (left == null)
                    name = "Left";
                else
                                    if (@operator == null)
                    name = "Operator";
                else
                                    if (right == null)
                    name = "Right";
                                if (name != null)
                    throw new System.ArgumentNullException(name, "TdsBinaryOperation must not contain null members.");
                        return true;
                    }

        /// <summary>
        /// Assigns members without validation or location. The int parameter only selects this
        /// overload, and the Serializer calls it directly when reading a node back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsBinaryOperation(TdsExpr left, TdsOperator @operator, TdsExpr right, int __filler)
        : base(0)                {
                        this.Left = left;
                        this.Operator = @operator;
                        this.Right = right;
                    }

        #region API for Analyzer and Emitter
                    /// <summary>
                    /// Applies the same validation as the plain constructor, then keeps the given
                    /// location and marks the node as not an error.
                    /// </summary>
                    [ExcludeFromCodeCoverage]
        internal TdsBinaryOperation(TdsExpr left, TdsOperator @operator, TdsExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : default(TdsExpr), @operator, right) { }

        [ExcludeFromCodeCoverage]
        protected TdsBinaryOperation(ref LocationInfo locationInfo, TdsExpr left, TdsOperator @operator, TdsExpr right)
            : base(ref locationInfo, false)        {
                        this.Left = left;
                        this.Operator = @operator;
                        this.Right = right;
                    }

        /// <summary>
        /// Passes the error flag to the base without setting members, so Left, Operator and Right
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsBinaryOperation(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }
        #endregion API for Analyzer and Emitter

        #region API for Parser
                [ExcludeFromCodeCoverage]
        protected internal TdsBinaryOperation(Sequence<PlainAtom> text)
        : base(text)        {
                    }

        [ExcludeFromCodeCoverage]
        protected internal TdsBinaryOperation(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }
        #endregion API for Parser

        #region API for serialization
        [ExcludeFromCodeCoverage]
        protected TdsBinaryOperation(PlainAtom node)
        : base(node)
        {
        }
        #endregion API for serialization

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.BinaryOperation; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Left, 1 is Operator and 2 is Right, matching SlotCount of 3; any other
            // index, such as 3 or -1, throws ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(Left);
                case 1:
                    return slot.Fill(this.Operator);
                case 2:
                    return slot.Fill(Right);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsBinaryOperation, Builder> Factory
        {
            get    { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Returns a new node through TdsEmit in which each null argument keeps this node's member,
        /// so Copy cannot clear a member. When an operator kind is given, a fresh operator token
        /// with default comments is created instead of reusing this.Operator. TrackCopy then links
        /// the copy using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsBinaryOperation Copy(
            TdsExpr left = null,
            System.Nullable<Operator> @operator = null,
            TdsExpr right = null,
                    ICopyTrackerTokenSource trackerTokenSource = null)
        {
                    var tds = TdsEmit.Instance.CreateBinaryOperation(
                left ?? this.Left,
                @operator != null ? TdsEmit.Instance.Operator(@operator.Value, default(Comments)) : this.Operator,
                right ?? this.Right);
                        TrackCopy(tds, trackerTokenSource);
                        return tds;
                    }

        #region Copy and Replace
        /// <summary>
        /// Applies the replacer context to each child in slot order and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
                        return TdsEmit.Instance.CreateBinaryOperation(
                        left: ctx.Apply(Left),
                            @operator: ctx.Apply(this.Operator),
                            right: ctx.Apply(Right));
                    }
        #endregion Copy and Replace

            [ExcludeFromCodeCoverage]
            class NodeFactory : Factory<TdsBinaryOperation, Builder>
            {
                protected override TdsBinaryOperation CreateErrorNode(ref LocationInfo location)
                {
                    return new TdsBinaryOperation(ref location);
                }

                protected override TdsBinaryOperation CreateErrorNode(Sequence<PlainAtom> text)
                {
                    return new TdsBinaryOperation(text);
                }

                public override Builder CreateBuilder(TdsBinaryOperation node)
                {
                    return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate for composition. WriteChildren and CreateObject must
        /// agree on order: C# evaluates the ctx.Read arguments left to right, so the reads return
        /// Left, Operator and Right in the order they were written.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsBinaryOperation>
    {
        public override long Key { get { return uniqueKey; } }
        protected override void WriteChildren(TdsBinaryOperation node, SerializerContext ctx)
        {
            ctx.Write(node.Left);
            ctx.Write(node.Operator);
            ctx.Write(node.Right);
        }
        protected override TdsBinaryOperation CreateObject(SerializerContext ctx)
        {
            // Uses the unvalidated filler constructor, so the result has no location and null
            // children are not rejected here.
            return new TdsBinaryOperation((TdsExpr)ctx.Read(), (TdsOperator)ctx.Read(), (TdsExpr)ctx.Read(), 0);
        }
    }

        /// <summary>
        /// Holds editable member values. Given an origin, it starts from that node's members, and
        /// BuildImpl produces a copy of it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsBinaryOperation>
    {
        public Builder(TdsBinaryOperation origin = null) : base(origin)
        {
            if (origin != null)
            {
                        left.Value = origin.Left;
                        // Stores only the operator kind, not the token node, so BuildImpl works
                        // from the kind.
                        this.@operator = origin.Operator.Kind;
                        right.Value = origin.Right;
                    }
                }

        public override int TypeId { get { return TdsConstants.BinaryOperation; } }
                    Member<TdsExpr> left;
        public TdsExpr Left
        {
            get { return left.Value; }
            set
            {
                left.SetValue((value ?? throw new System.ArgumentNullException("value", "Left value can't be null.")), this);
            }
        }
        /// <summary>
        /// Returns a nested builder for the left slot, created through the given factory, so the
        /// operand can be edited in place.
        /// </summary>
        public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdsExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
                return GetBuilder(factory, ref this.left);
            }
        public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdsExpr
        {
                left.SetBuilder(builder, this);
            }
        /// <summary>
        /// Exposes the left member by reference through a proxy, so changes go straight into this
        /// builder's field.
        /// </summary>
        public MemberProxy<TdsExpr> GetLeftSlot()
        {
            return CreateMemberProxy(this, x => ref x.left);
        }
        Operator @operator;
        public Operator Operator
        {
            get { return @operator; }
            set
            {
                    _ = Origin;
                    @operator = value; SetModified();
                }
            }
                    Member<TdsExpr> right;
        public TdsExpr Right
        {
            get { return right.Value; }
            set
            {
                right.SetValue((value ?? throw new System.ArgumentNullException("value", "Right value can't be null.")), this);
            }
        }
        public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdsExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
                return GetBuilder(factory, ref this.right);
            }
        public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdsExpr
        {
                right.SetBuilder(builder, this);
            }
        public MemberProxy<TdsExpr> GetRightSlot()
        {
            return CreateMemberProxy(this, x => ref x.right);
        }

        /// <summary>
        /// With an Origin, the stored values go through Origin.Copy. A null left or right keeps the
        /// origin's operand, but the operator kind converts to a non-null nullable, so the operator
        /// token is always recreated. Without an Origin, TdsEmit builds a fresh node with the
        /// builder's comments, and an ArgumentNullException from an unset operand is turned into a
        /// missing-member exception.
        /// </summary>
        protected override TdsBinaryOperation BuildImpl()
        {
                    if (Origin != null)
                        return Origin.Copy(
                            left.GetValue(),
                            @operator,
                            right.GetValue(),
                            CopyTrackerToken);
                    else
                        try {
                        return TdsEmit.Instance.BinaryOperation(
                        left.GetValue(),
                            @operator,
                            right.GetValue(),
                            comments: Comments);
                        }
                        catch (System.ArgumentNullException ex)
                        {
                            throw GetMissingMemberException(ex);
                        }
                    }
                }
            }
}
