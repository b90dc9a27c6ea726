/*
 * Represents a syntax-tree node that pairs a value expression with a following keyword held in As,
 * and supplies what the shared AST framework expects of such a node. The internal constructors
 * validate both members and forward to protected constructors that store them. Slot access exposes
 * the members as index 0 and index 1, and the serializer writes and reads them in that same order.
 * Nodes are never changed after creation, so Copy, Replace and the nested Builder all produce new
 * nodes through TdsEmit. The lazily created factory makes error nodes from a location or from raw
 * text, and hands out builders seeded from an existing node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsTptValueExpressionAs : TdsCompound, ITptAst
    {
        /// <summary>
        /// Child at slot 0 and the first value serialized; it stays null only in nodes made by the
        /// location, text or atom constructors.
        /// </summary>
        public readonly TdsTptValueExpression Expression = null; 
        /// <summary>
        /// Keyword at slot 1; Copy keeps it as it is, while Replace passes it through the replacer
        /// context.
        /// </summary>
        public readonly TdsKeyword As = null; 
        public const string NodeName = "TptValueExpressionAs";

        /// <summary>
        /// Validation runs inside the constructor-chaining expression, so a null member throws
        /// before any field is set. The ternary always yields expression because MemberValidation
        /// either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptValueExpressionAs(TdsTptValueExpression expression, TdsKeyword @as) : this(MemberValidation(expression, @as) ? expression : null, @as, 0)
        {
        }
        /// <summary>
        /// Checks Expression first, so when both arguments are null the exception names Expression
        /// only.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsTptValueExpression expression, TdsKeyword @as)
        {
            string exceptionMemberName = null;
            if(expression is null)
            {
                exceptionMemberName = "Expression";
            }
            else if(@as is null)
            {
                exceptionMemberName = "As";
            }
            if(exceptionMemberName != null)
            {
                throw new System.ArgumentNullException(exceptionMemberName, "TdsTptValueExpressionAs must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores both members without validation; the int argument is not read and only selects
        /// this overload. The serializer calls it directly with the values it reads back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptValueExpressionAs(TdsTptValueExpression expression, TdsKeyword @as, int __filler) : base(0)
        {
            Expression = expression;
            As = @as;
        }

        /// <summary>
        /// Applies the same validation as the two-argument constructor, and also records the node's
        /// source location, which is passed by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptValueExpressionAs(TdsTptValueExpression expression, TdsKeyword @as, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expression, @as) ? expression : null, @as)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptValueExpressionAs(ref LocationInfo locationInfo, TdsTptValueExpression expression, TdsKeyword @as) : base(ref locationInfo, false)
        {
            Expression = expression;
            As = @as;
        }

        /// <summary>
        /// Builds a node with no members and passes isError on to the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptValueExpressionAs(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// The factory uses this error-node path when only the raw text of the region is available.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptValueExpressionAs(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// The factory uses this error-node path for a location; it passes true as the base
        /// constructor's flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptValueExpressionAs(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }



        [ExcludeFromCodeCoverage]
        protected TdsTptValueExpressionAs(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdsConstants.TptValueExpressionAs;
            }
        }

        /// <summary>
        /// Index 0 yields Expression and index 1 yields As, matching a SlotCount of 2. Any other
        /// index, including a negative one, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Expression);
                case 1:
                    return slot.Fill(As);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdsTptValueExpressionAs, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        private class NodeFactory : Zenletia.Common.AST.Factory<TdsTptValueExpressionAs, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override TdsTptValueExpressionAs CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdsTptValueExpressionAs(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override TdsTptValueExpressionAs CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdsTptValueExpressionAs(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(TdsTptValueExpressionAs node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723739309146L;

        /// <summary>
        /// Exported as an ISerializerDelegate. WriteChildren and CreateObject must keep the same
        /// order, Expression then As; otherwise reading back would cast each value to the other
        /// member's type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTptValueExpressionAs>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(TdsTptValueExpressionAs node, SerializerContext ctx)
            {
                ctx.Write(node.Expression);
                ctx.Write(node.As);
            }

            [ExcludeFromCodeCoverage]
            protected override TdsTptValueExpressionAs CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read returns Expression and
                // the second returns As.
                return new TdsTptValueExpressionAs((TdsTptValueExpression)ctx.Read(), (TdsKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Returns a new node, replacing Expression only when a non-null one is given; passing null
        /// keeps the current child, so Copy cannot clear it. The copy is registered through
        /// TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptValueExpressionAs Copy(TdsTptValueExpression expression = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = TdsEmit.Instance.CreateTptValueExpressionAs(expression ?? Expression, As);

            TrackCopy(res, trackerTokenSource);

            return res;
        }

        /// <summary>
        /// Rebuilds the node with both children run through the replacer context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTptValueExpressionAs(ctx.Apply(Expression), ctx.Apply(As));
        }

        /// <summary>
        /// Mutable counterpart used to edit a node. It tracks Expression only. With an origin it
        /// builds a copy of that origin; without one it asks TdsEmit for a new node carrying the
        /// collected comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptValueExpressionAs>
        {
            public Builder(TdsTptValueExpressionAs origin = null) : base(origin)
            {
                if(origin != null)
                {
                    expression.Value = origin.Expression;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId
            {
                get
                {
                    return TdsConstants.TptValueExpressionAs;
                }
            }

            /// <summary>
            /// Holds either a finished value or a nested builder, and is seeded from the origin's
            /// Expression.
            /// </summary>
            Member<TdsTptValueExpression> expression = default(Member<TdsTptValueExpression>);

            [ExcludeFromCodeCoverage]
            public TdsTptValueExpression Expression
            {
                get
                {
                    return expression.Value;
                }
                set
                {
                    // Rejects null with an ArgumentNullException named value.
                    expression.SetValue(value ?? throw new System.ArgumentNullException("value", "Expression value can't be null."), this);
                }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptValueExpression where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref expression);
            }

            [ExcludeFromCodeCoverage]
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptValueExpression
            {
                expression.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<TdsTptValueExpression> GetExpressionSlot()
            {
                // The lambda returns a reference to the field, so the proxy works on this
                // builder's own member.
                return CreateMemberProxy(this, (Builder builder) => ref builder.expression);
            }

            [ExcludeFromCodeCoverage]
            protected override TdsTptValueExpressionAs BuildImpl()
            {
                // With an origin, the result is a copy of that origin carrying the current
                // Expression and the builder's copy-tracker token.
                if(Origin != null)
                {
                    return Origin.Copy(expression.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TdsEmit.Instance.TptValueExpressionAs(expression.GetValue(), Comments);
                }
                catch(System.ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }

    }
}
