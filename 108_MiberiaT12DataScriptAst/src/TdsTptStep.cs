/*
 * Models a step statement node with six children in a fixed order: a keyword, a name access, an
 * opening punctuator, an apply statement, a closing punctuator and a semicolon. The public-facing
 * constructors reject any null child before assigning, while the int-tagged and error-node
 * constructors skip that check. GetSlot, WriteChildren, CreateObject and Replace all walk the
 * children in that same order, so the order is a contract between them. Copy and the Builder
 * expose only the name and the apply statement for change. The Builder keeps each of these two as
 * a Member holding a value and possibly a nested builder.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.T12Data.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsTptStep : TdsStat, ITptAst
    {
        public readonly TdsKeyword Step;
        public readonly TdsSingleAccess StepName;
        public readonly TdsPunctuator Lpar;
        public readonly TdsTptApplyStatement ApplyStatement;
        public readonly TdsPunctuator Rpar;
        public readonly TdsPunctuator Semicolon;
        public new const string NodeName = "TptStep";
        [ExcludeFromCodeCoverage]
        public static new Factory<TdsTptStep, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        internal TdsTptStep(TdsKeyword step, TdsSingleAccess stepName, TdsPunctuator lpar, 
            TdsTptApplyStatement applyStatement, TdsPunctuator rpar, TdsPunctuator semicolon)
        : this(MemberValidation(step, stepName, lpar, applyStatement, rpar, semicolon) ? step : null, 
            stepName, lpar, applyStatement, rpar, semicolon, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword step, TdsSingleAccess stepName, TdsPunctuator lpar, 
            TdsTptApplyStatement applyStatement, TdsPunctuator rpar, TdsPunctuator semicolon)
        {
            // The checks run in slot order, so when both Lpar and Rpar are null the exception
            // names Lpar.
            var name =
                step == null ? "Step" : 
                stepName == null ? "StepName" : 
                lpar == null ? "Lpar" : 
                applyStatement == null ? "ApplyStatement" : 
                rpar == null ? "Rpar" : 
                semicolon == null ? "Semicolon" : 
            null;

            if(name != null)
            {
                throw new System.ArgumentNullException(
                    name, "TdsTptStep must not contain null members.");
            }
            
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected TdsTptStep(TdsKeyword step, TdsSingleAccess stepName, TdsPunctuator lpar, 
            TdsTptApplyStatement applyStatement, TdsPunctuator rpar, TdsPunctuator semicolon,
            int __filler)
            : base(0)
        {
            this.Step = step;this.StepName = stepName;this.Lpar = lpar;
            this.ApplyStatement = applyStatement;this.Rpar = rpar;this.Semicolon = semicolon;
        }
        [ExcludeFromCodeCoverage]
        internal TdsTptStep(TdsKeyword step, TdsSingleAccess stepName, TdsPunctuator lpar, 
            TdsTptApplyStatement applyStatement, TdsPunctuator rpar, TdsPunctuator semicolon,
			ref LocationInfo locationInfo)
			: this(ref locationInfo, 
            MemberValidation(step, stepName, lpar, applyStatement, rpar, semicolon) ? step : null, 
            stepName, lpar, applyStatement, rpar, semicolon)
		{
        }
        [ExcludeFromCodeCoverage]
        protected TdsTptStep(
            ref LocationInfo locationInfo, 
            TdsKeyword step, TdsSingleAccess stepName, TdsPunctuator lpar, 
            TdsTptApplyStatement applyStatement, TdsPunctuator rpar, TdsPunctuator semicolon)
            : base(ref locationInfo, false)
        {
            this.Step = step;this.StepName = stepName;this.Lpar = lpar;
            this.ApplyStatement = applyStatement;this.Rpar = rpar;this.Semicolon = semicolon;
        }
        [ExcludeFromCodeCoverage]
        protected TdsTptStep(
			ref LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError)
		{
		}
        [ExcludeFromCodeCoverage]
        protected internal TdsTptStep(
			Sequence<PlainAtom> text)
			: base(text)
		{
		}

        [ExcludeFromCodeCoverage]
        protected internal TdsTptStep(
			ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

        [ExcludeFromCodeCoverage]
        protected TdsTptStep(PlainAtom node)
            : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType 
        { 
            get { return TdsConstants.TptStep; } 
        }

        /// <summary>
        /// Indexes 0 to 5 follow the field order used by WriteChildren and Replace; any other index
        /// throws, and SlotCount must equal the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                    case 0: return slot.Fill(Step);
                    case 1: return slot.Fill(StepName);
                    case 2: return slot.Fill(Lpar);
                    case 3: return slot.Fill(ApplyStatement);
                    case 4: return slot.Fill(Rpar);
                    case 5: return slot.Fill(Semicolon);
                    default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        [ExcludeFromCodeCoverage]
        public TdsTptStep Copy( TdsSingleAccess stepName = null, TdsTptApplyStatement applyStatement = null,
            ICopyTrackerTokenSource trackerTokenSource = null )
        {
            var node = TdsEmit.Instance.CreateTptStep( Step,
                stepName == null ? StepName : stepName, Lpar,
                applyStatement == null ? ApplyStatement : applyStatement, Rpar, Semicolon);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, this passes every child through the replacer context, including the
            // keyword and the punctuators.
            return TdsEmit.Instance.CreateTptStep(ctx.Apply( Step),
                ctx.Apply( StepName), ctx.Apply( Lpar),
                ctx.Apply( ApplyStatement), ctx.Apply( Rpar), ctx.Apply( Semicolon));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptStep, Builder>
        {
            protected override TdsTptStep CreateErrorNode(
                ref LocationInfo location)
			{
				return new TdsTptStep(ref location);
			}
            protected override TdsTptStep CreateErrorNode(
                Sequence<PlainAtom> text)
			{
				return new TdsTptStep(text);
			}
            public override Builder CreateBuilder(TdsTptStep node)
			{
				return new Builder(node);
			}
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsTptStep>
        {
            public override long Key { get { return uniqueKey; } }
            
            /// <summary>
            /// CreateObject reads and casts in exactly this order. Swapping, say, ApplyStatement
            /// with Rpar here would make a cast fail on read; swapping Lpar with Rpar would
            /// silently exchange them.
            /// </summary>
            protected override void WriteChildren(
                TdsTptStep node, SerializerContext ctx)
            {
                ctx.Write( node.Step);
                ctx.Write( node.StepName);
                ctx.Write( node.Lpar);
                ctx.Write( node.ApplyStatement);
                ctx.Write( node.Rpar);
                ctx.Write( node.Semicolon);
            }
            protected override TdsTptStep CreateObject(
				SerializerContext ctx)
            {
                // Six children are read and passed to the unvalidated constructor.
                return new TdsTptStep((TdsKeyword)ctx.Read(),
                    (TdsSingleAccess)ctx.Read(), (TdsPunctuator)ctx.Read(), 
                    (TdsTptApplyStatement)ctx.Read(), (TdsPunctuator)ctx.Read(), (TdsPunctuator)ctx.Read(),
                    0);   
            }
        }
        /// <summary>
        /// This is returned as the serializer Key and differs from the keys of the other node
        /// classes in these files.
        /// </summary>
        private const long uniqueKey = 639276723739282745L;
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdsTptStep>
        {
            /// <summary>
            /// Only these two children are held by the builder; the keyword and the punctuators
            /// have no builder state.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<TdsSingleAccess> stepName;
            private Zenletia.Common.AST.BaseBuilder.Member<TdsTptApplyStatement> applyStatement;
            public Builder(TdsTptStep origin = null)
				: base(origin)
			{
                // Both members are seeded from the origin, so an unchanged builder yields a copy
                // with the same children.
                if(origin != null)
                {
                    this.stepName.Value = origin.StepName;
                    this.applyStatement.Value = origin.ApplyStatement;
                }
            }
            public override int TypeId
            {
                get { return TdsConstants.TptStep; }
            }

            public TdsSingleAccess StepName 
            {
                get { return this.stepName.Value; }
                // Null throws here whether or not there is an origin, unlike the operator-types
                // builder; the throw expression sits inside the conditional, so SetValue is never
                // reached with null.
                set {this.stepName.SetValue(value == null ? throw new System.ArgumentNullException("value", "StepName value can't be null.") : value, this); }
            }

            /// <summary>
            /// The name can be edited through a nested builder made by factory; the member is
            /// passed by reference so GetBuilder can update it in place.
            /// </summary>
            public TBuilder GetStepNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode :  TdsSingleAccess
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.stepName);
            }
            public void SetStepNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsSingleAccess
            {
                this.stepName.SetBuilder(builder, this);
            }
            public MemberProxy<TdsSingleAccess> GetStepNameSlot()
            {
                // The static lambda returns a ref to the field, so the proxy works on this
                // builder's own member rather than on a copy.
                return CreateMemberProxy(this, static (builder) => ref builder.stepName);
            }

            public TdsTptApplyStatement ApplyStatement 
            {
                get { return this.applyStatement.Value; }
                set {this.applyStatement.SetValue(value == null ? throw new System.ArgumentNullException("value", "ApplyStatement value can't be null.") : value, this); }
            }

            public TBuilder GetApplyStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode :  TdsTptApplyStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.applyStatement);
            }
            /// <summary>
            /// This convenience overload uses the apply statement's own Factory.
            /// </summary>
            public TdsTptApplyStatement.Builder GetApplyStatementBuilder()
			{
				return GetApplyStatementBuilder(TdsTptApplyStatement.Factory);
			}
            public void SetApplyStatementBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsTptApplyStatement
            {
                this.applyStatement.SetBuilder(builder, this);
            }
            public MemberProxy<TdsTptApplyStatement> GetApplyStatementSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.applyStatement);
            }
            protected override TdsTptStep BuildImpl()
            {
                // A nested apply-statement builder, when present, is built and takes precedence
                // over the stored value. Copy then keeps the origin's child for any argument that
                // comes out null.
                if (base.Origin != null)
                {
                    return base.Origin.Copy(this.stepName.GetValue(), this.applyStatement.Builder?.Build() ?? this.applyStatement.Value,
                        base.CopyTrackerToken);
                }

                try
                {

                    // Without an origin, only the name, the apply statement and the builder's
                    // Comments are passed to TdsEmit.
                    return TdsEmit.Instance.TptStep(
                        this.stepName.GetValue(), this.applyStatement.Builder?.Build() ?? this.applyStatement.Value, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException raised while emitting is replaced by the exception
                    // that GetMissingMemberException returns.
                    throw base.GetMissingMemberException(e);
                }
            }
        }
    }
}
