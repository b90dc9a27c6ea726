/*
 * Represents one link in a chain of string operands: an operator followed by a further string
 * expression, which may end in another such link. Public constructors check both members through
 * MemberValidation before chaining to an assigning constructor, while the error constructors leave
 * both members null. GetSlot and SlotCount expose the two children in a fixed order, Copy and
 * Replace rebuild through TdsEmit.Instance, and the Serializer writes and reads the children in
 * matching order. Builder assembles or edits a node, but it holds no operator, which comes only
 * from an origin node or from TdsEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using SCore = Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsTptStringConcatenation
        : TdsCompound
        , ITptAst
    {
        public const string NodeName = "TptStringConcatenation";

        /// <summary>
        /// Created by the Factory getter on first access and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723739286373L;
        /// <summary>
        /// The operator placed before StringExpression; null only in error nodes.
        /// </summary>
        public readonly TdsOperator Concatenation;
        /// <summary>
        /// The operand after the operator, which may carry its own optional StringConcatenation, so
        /// a chain a op b op c nests as Expression(a, Concatenation(op, Expression(b,
        /// Concatenation(op, Expression(c, none))))); null only in error nodes.
        /// </summary>
        public readonly TdsTptStringExpression StringExpression;



        /// <summary>
        /// MemberValidation runs inside the constructor initializer and throws
        /// ArgumentNullException for either null argument before any field is set; it returns true
        /// whenever it returns, so the ternary just passes concatenation through, and the trailing
        /// 0 picks the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptStringConcatenation(TdsOperator concatenation, TdsTptStringExpression stringExpression)
            : this( MemberValidation( concatenation,  stringExpression) ? concatenation : null,  stringExpression, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsOperator concatenation, TdsTptStringExpression stringExpression)
        {
            if (concatenation == null) throw new ArgumentNullException("Concatenation", "TdsTptStringConcatenation must not contain null members.");
            if (stringExpression == null) throw new ArgumentNullException("StringExpression", "TdsTptStringConcatenation must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler parameter only separates this unchecked overload from the validating
        /// one with the same member types; Serializer.CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptStringConcatenation(TdsOperator concatenation, TdsTptStringExpression stringExpression, int __filler)
            : base(0)
        {
                Concatenation = concatenation;
                StringExpression = stringExpression;
        }

        /// <summary>
        /// Same validation as the first constructor, but the source position comes from
        /// locationInfo instead of base(0).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptStringConcatenation(TdsOperator concatenation, TdsTptStringExpression stringExpression, ref LocationInfo locationInfo)
            : this( ref locationInfo, MemberValidation( concatenation,  stringExpression) ? concatenation : null,  stringExpression)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptStringConcatenation(ref LocationInfo locationInfo, TdsOperator concatenation, TdsTptStringExpression stringExpression)
            : base( ref locationInfo, false)
        {
                Concatenation = concatenation;
                StringExpression = stringExpression;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptStringConcatenation(ref LocationInfo locationInfo, bool isError)
            : base( ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms for NodeFactory; both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptStringConcatenation(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always passes isError as true; NodeFactory uses it for located error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptStringConcatenation(ref LocationInfo locationInfo)
            : base( ref  locationInfo, true)
        {

        }

        [ExcludeFromCodeCoverage]
        protected TdsTptStringConcatenation(PlainAtom node)
            : base(node)
        {

        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TptStringConcatenation;

        /// <summary>
        /// Slot 0 is the operator cast to Atom and slot 1 the operand cast to ICompound; any other
        /// index throws, and SlotCount must change together with this method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
                if (index == 0) return slot.Fill((Atom)Concatenation);
                if (index == 1) return slot.Fill((ICompound)StringExpression);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptStringConcatenation, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Only the operand can be replaced, and a null argument keeps the current one; the
        /// operator always comes from this node, and TrackCopy is then given the new node and
        /// trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptStringConcatenation Copy(TdsTptStringExpression stringExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateTptStringConcatenation(Concatenation, stringExpression  ?? StringExpression);
            TrackCopy( copy, trackerTokenSource );
            return copy;
        }

        /// <summary>
        /// Passes each child through ctx.Apply and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTptStringConcatenation(ctx.Apply(Concatenation), ctx.Apply(StringExpression));
        }

        /// <summary>
        /// Backs the public Factory property; its error nodes come from the error constructors, so
        /// their members are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptStringConcatenation, Builder>
        {
            protected override TdsTptStringConcatenation CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptStringConcatenation(ref location);
            }

            protected override TdsTptStringConcatenation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptStringConcatenation(text);
            }

            public override Builder CreateBuilder(TdsTptStringConcatenation node)
            {
                    return new Builder( node);
            }
        }

#region Editor Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTptStringConcatenation>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Concatenation, then StringExpression; CreateObject reads them back in that
            /// same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(TdsTptStringConcatenation node, SerializerContext ctx)
            {
                    ctx.Write(node.Concatenation);
                    ctx.Write(node.StringExpression);
            }

            protected override TdsTptStringConcatenation CreateObject(SerializerContext ctx)
            {
                    // Uses the filler constructor, so values read here skip the MemberValidation
                    // check.
                    return new TdsTptStringConcatenation((TdsOperator)ctx.Read(), (TdsTptStringExpression)ctx.Read(), 0);
            }
        }

#endregion

        /// <summary>
        /// Hides the base Builder and tracks only the operand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public  new class Builder : CompoundBuilder<TdsTptStringConcatenation>
        {
            public Builder(TdsTptStringConcatenation origin = null)
                : base( origin)
            {
                // Seeds the builder with the origin's operand so that an unchanged build
                // reproduces it.
                if (origin != null)
                {
                        this.stringExpression.Value = origin.StringExpression;
                }
            }

            public override int TypeId => TdsConstants.TptStringConcatenation;


            private Zenletia.Common.AST.BaseBuilder.Member<TdsTptStringExpression> stringExpression;
            public TdsTptStringExpression StringExpression { 
                        get => this.stringExpression.Value;
                        // Null is rejected at assignment with ArgumentNullException.
                        set => this.stringExpression.SetValue(value ?? throw new ArgumentNullException("value", "StringExpression value can't be null."), this);
             }
            public TBuilder GetStringExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsTptStringExpression
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<TdsTptStringExpression, TNode, TBuilder>( factory, ref this.stringExpression);
            }
            public void SetStringExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsTptStringExpression
            {
                this.stringExpression.SetBuilder( builder , this);
            }
            public MemberProxy<TdsTptStringExpression> GetStringExpressionSlot()
            {
                // The ref-returning lambda gives the proxy the builder's own stringExpression
                // field rather than a copy.
                return CreateMemberProxy( this, (Builder @this) => ref @this.stringExpression);
            }


            /// <summary>
            /// With an Origin, Copy keeps the origin's operator and swaps in the current operand.
            /// </summary>
            protected override TdsTptStringConcatenation BuildImpl()
            {
                if (Origin != null)
                {
                    return this.Origin.Copy(
                        this.stringExpression.GetValue(), this.CopyTrackerToken);
                }

                // Without an Origin, TdsEmit.Instance.TptStringConcatenation receives the operand
                // and Comments but no operator, and an ArgumentNullException for a missing member
                // is rethrown as the exception from GetMissingMemberException.
                try
                {
                    return TdsEmit.Instance.TptStringConcatenation(this.stringExpression.GetValue(), Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
