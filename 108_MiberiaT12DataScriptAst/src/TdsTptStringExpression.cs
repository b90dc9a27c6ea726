/*
 * Represents a string operand followed by an optional concatenation tail, which in turn holds an
 * operator and the next string expression, so the two node types form a right-nested chain of
 * operands. StringExpression is required and checked by MemberValidation in the public
 * constructors, while StringConcatenation is an Option that may hold no value. The node exposes
 * two slots, copies and replaces through TdsEmit.Instance, and serializes the operand followed by
 * the Option. Its Builder lets each member be set directly or through a nested builder, with a
 * nested builder taking precedence when the node is built.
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
    public class TdsTptStringExpression
        : TdsCompound
        , ITptAst
    {
        public const string NodeName = "TptStringExpression";

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723739288360L;
        /// <summary>
        /// The operand itself; null only in error nodes.
        /// </summary>
        public readonly TdsExpr StringExpression;
        /// <summary>
        /// The optional rest of the chain; the last operand of a chain holds an Option without a
        /// value here.
        /// </summary>
        public readonly Option<TdsTptStringConcatenation> StringConcatenation;



        /// <summary>
        /// Only stringExpression is validated; the Option is passed through as given, and the 0
        /// argument picks the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptStringExpression(TdsExpr stringExpression, Option<TdsTptStringConcatenation> stringConcatenation)
            : this( MemberValidation( stringExpression) ? stringExpression : null,  stringConcatenation, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsExpr stringExpression)
        {
            if (stringExpression == null) throw new ArgumentNullException("StringExpression", "TdsTptStringExpression must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler only separates this unchecked overload from the validating one;
        /// Serializer.CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptStringExpression(TdsExpr stringExpression, Option<TdsTptStringConcatenation> stringConcatenation, int __filler)
            : base(0)
        {
                StringExpression = stringExpression;
                StringConcatenation = stringConcatenation;
        }

        /// <summary>
        /// Validates like the first constructor and takes the source position from locationInfo.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptStringExpression(TdsExpr stringExpression, Option<TdsTptStringConcatenation> stringConcatenation, ref LocationInfo locationInfo)
            : this( ref locationInfo, MemberValidation( stringExpression) ? stringExpression : null,  stringConcatenation)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptStringExpression(ref LocationInfo locationInfo, TdsExpr stringExpression, Option<TdsTptStringConcatenation> stringConcatenation)
            : base( ref locationInfo, false)
        {
                StringExpression = stringExpression;
                StringConcatenation = stringConcatenation;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptStringExpression(ref LocationInfo locationInfo, bool isError)
            : base( ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node for NodeFactory; StringExpression stays null and StringConcatenation keeps
        /// its field default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptStringExpression(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptStringExpression(ref LocationInfo locationInfo)
            : base( ref  locationInfo, true)
        {

        }

        [ExcludeFromCodeCoverage]
        protected TdsTptStringExpression(PlainAtom node)
            : base(node)
        {

        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TptStringExpression;

        /// <summary>
        /// Slot 0 holds the operand, while slot 1 is filled by the Option itself through Fill(ref
        /// slot), so how an absent tail appears in the slot is decided there; other indices throw,
        /// and SlotCount must stay in step.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
                if (index == 0) return slot.Fill( StringExpression);
                if (index == 1) return StringConcatenation.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptStringExpression, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null stringExpression keeps the current operand; the nullable stringConcatenation is
        /// used only when its HasValue is true, so leaving it out keeps the current tail.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptStringExpression Copy(TdsExpr stringExpression = null, Option<TdsTptStringConcatenation>? stringConcatenation = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateTptStringExpression(stringExpression  ?? StringExpression , stringConcatenation.HasValue ? stringConcatenation.Value : StringConcatenation);
            TrackCopy( copy, trackerTokenSource );
            return copy;
        }

        /// <summary>
        /// Runs ctx.Apply on the operand and on the Option tail and builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTptStringExpression(ctx.Apply(StringExpression), ctx.Apply(StringConcatenation));
        }

        /// <summary>
        /// Error nodes created here have a null StringExpression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptStringExpression, Builder>
        {
            protected override TdsTptStringExpression CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptStringExpression(ref location);
            }

            protected override TdsTptStringExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptStringExpression(text);
            }

            public override Builder CreateBuilder(TdsTptStringExpression node)
            {
                    return new Builder( node);
            }
        }

#region Editor Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTptStringExpression>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The operand is written first and the Option serializes itself after it; CreateObject
            /// must read in the same order, using Option&lt;TdsTptStringConcatenation&gt;.Read for
            /// the tail.
            /// </summary>
            protected override void WriteChildren(TdsTptStringExpression node, SerializerContext ctx)
            {
                    ctx.Write(node.StringExpression);
                    node.StringConcatenation.Serialize(ctx);
            }

            protected override TdsTptStringExpression CreateObject(SerializerContext ctx)
            {
                    // Uses the filler constructor, so the read operand skips MemberValidation.
                    return new TdsTptStringExpression((TdsExpr)ctx.Read(), Option<TdsTptStringConcatenation>.Read(ctx), 0);
            }
        }

#endregion

        /// <summary>
        /// Hides the base Builder and keeps one member per node field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public  new class Builder : CompoundBuilder<TdsTptStringExpression>
        {
            public Builder(TdsTptStringExpression origin = null)
                : base( origin)
            {
                // Copies the origin's members into the builder; the tail is copied only when the
                // origin's Option has a value, and otherwise the member is left untouched.
                if (origin != null)
                {
                        this.stringExpression.Value = origin.StringExpression;
                        if (origin.StringConcatenation.HasValue)
                        {
                            this.stringConcatenation.Value = origin.StringConcatenation.Value;
                        }
                }
            }

            public override int TypeId => TdsConstants.TptStringExpression;


            private Zenletia.Common.AST.BaseBuilder.Member<TdsExpr> stringExpression;
            public TdsExpr StringExpression { 
                        get => this.stringExpression.Value;
                        // Null is rejected here because the node requires an operand.
                        set => this.stringExpression.SetValue(value ?? throw new ArgumentNullException("value", "StringExpression value can't be null."), this);
             }
            public TBuilder GetStringExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<TdsExpr, TNode, TBuilder>( factory, ref this.stringExpression);
            }
            public void SetStringExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsExpr
            {
                this.stringExpression.SetBuilder( builder , this);
            }
            public MemberProxy<TdsExpr> GetStringExpressionSlot()
            {
                // The ref-returning lambda gives the proxy the builder's own stringExpression
                // field rather than a copy.
                return CreateMemberProxy( this, (Builder @this) => ref @this.stringExpression);
            }

            private Zenletia.Common.AST.BaseBuilder.Member<TdsTptStringConcatenation> stringConcatenation;
            public TdsTptStringConcatenation StringConcatenation {
                        get => this.stringConcatenation.Value;
                        // Unlike StringExpression, null is accepted, because the tail is optional.
                        set => this.stringConcatenation.SetValue(value, this);
             }
            public TBuilder GetStringConcatenationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsTptStringConcatenation
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<TdsTptStringConcatenation, TNode, TBuilder>( factory, ref this.stringConcatenation);
            }
            public void SetStringConcatenationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsTptStringConcatenation
            {
                this.stringConcatenation.SetBuilder( builder , this);
            }
            public MemberProxy<TdsTptStringConcatenation> GetStringConcatenationSlot()
            {
                return CreateMemberProxy( this, (Builder @this) => ref @this.stringConcatenation);
            }


            /// <summary>
            /// In both paths a nested builder for the tail, when present, is built and wins over
            /// the stored Value. With an Origin, that result is wrapped by Option.New and passed as
            /// a non-null argument, so Copy always takes the tail from the builder rather than from
            /// the origin.
            /// </summary>
            protected override TdsTptStringExpression BuildImpl()
            {
                if (Origin != null)
                {
                    return this.Origin.Copy(
                        this.stringExpression.GetValue(), Option.New(this.stringConcatenation.Builder?.Build() ?? this.stringConcatenation.Value), this.CopyTrackerToken);
                }

                // Without an Origin, TdsEmit.Instance.TptStringExpression receives the operand and
                // the tail but, unlike the concatenation builder, no Comments; an
                // ArgumentNullException for a missing operand is rethrown through
                // GetMissingMemberException.
                try
                {
                    return TdsEmit.Instance.TptStringExpression(this.stringExpression.GetValue(), (this.stringConcatenation.Builder?.Build() ?? this.stringConcatenation.Value));
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
