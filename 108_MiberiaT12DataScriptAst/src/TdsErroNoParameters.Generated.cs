/*
 * Represents a parenthesized list of error numbers: an opening punctuator, a sequence of literals
 * and punctuators, and a closing punctuator. The validating constructors check all three children
 * for null. Tree walkers see them as slots 0 to 2 in source order, and the serializer writes and
 * reads them in that same order. Copy and the nested Builder only let callers change ErrNos, while
 * the parentheses are reused from the existing node. The Builder either copies its origin with a
 * new ErrNos or, when there is no origin, passes ErrNos and its comments to TdsEmit to make a new
 * node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsErroNoParameters : TdsCompound, IBteqAst, IVisitable<IAst>
    {
        /// <summary>
        /// The slots, the serializer and Replace all read these children in the order Lpar, ErrNos,
        /// Rpar.
        /// </summary>
        public TdsPunctuator Lpar;
        public TdsLiteralPunctuatorSequence ErrNos;
        public TdsPunctuator Rpar;

        public const string NodeName = "ErroNoParameters";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to tell this node type apart from others in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723738524291L;

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal TdsErroNoParameters(TdsPunctuator lpar, TdsLiteralPunctuatorSequence errNos, TdsPunctuator rpar) : this(MemberValidation(lpar, errNos, rpar) ? lpar : default, errNos, rpar, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsPunctuator lpar, TdsLiteralPunctuatorSequence errNos, TdsPunctuator rpar)
        {
            string failedArg = null;
            if (lpar == default(TdsPunctuator))
                failedArg = "Lpar";
            else if (errNos == default(TdsLiteralPunctuatorSequence))
                failedArg = "ErrNos";
            else if (rpar == default(TdsPunctuator))
                failedArg = "Rpar";
            if (failedArg != null)
                throw new ArgumentNullException(failedArg, "TdsErroNoParameters must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdsErroNoParameters(TdsPunctuator lpar, TdsLiteralPunctuatorSequence errNos, TdsPunctuator rpar, int __filler) : base(0)
        {
            this.Lpar = lpar;
            this.ErrNos = errNos;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal TdsErroNoParameters(TdsPunctuator lpar, TdsLiteralPunctuatorSequence errNos, TdsPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, errNos, rpar) ? lpar : default, errNos, rpar) { }

        [ExcludeFromCodeCoverage]
        protected TdsErroNoParameters(ref LocationInfo locationInfo, TdsPunctuator lpar, TdsLiteralPunctuatorSequence errNos, TdsPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.ErrNos = errNos;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected TdsErroNoParameters(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TdsErroNoParameters(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Error-node constructor used by NodeFactory. It passes true as the error flag and leaves
        /// all three children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsErroNoParameters(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsErroNoParameters(PlainAtom node) : base(node) { }

        #endregion

        #region AST

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.ErroNoParameters; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Lpar);
                case 1:
                    return slot.Fill(this.ErrNos);
                case 2:
                    return slot.Fill(this.Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        #endregion

        #region Node Factory

        [ExcludeFromCodeCoverage]
        public static Factory<TdsErroNoParameters, Builder> Factory
        {
            // The factory is created on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsErroNoParameters, Builder>
        {
            protected override TdsErroNoParameters CreateErrorNode(ref LocationInfo location)
            {
                return new TdsErroNoParameters(ref location);
            }
            protected override TdsErroNoParameters CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsErroNoParameters(text);
            }
            public override Builder CreateBuilder(TdsErroNoParameters node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsErroNoParameters>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TdsErroNoParameters node, SerializerContext ctx)
            {
                ctx.Write<TdsPunctuator>(node.Lpar);
                ctx.Write<TdsLiteralPunctuatorSequence>(node.ErrNos);
                ctx.Write<TdsPunctuator>(node.Rpar);
            }

            protected override TdsErroNoParameters CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads take values in the
                // order they were written. Using the filler constructor skips the null check.
                return new TdsErroNoParameters((TdsPunctuator)ctx.Read(), (TdsLiteralPunctuatorSequence)ctx.Read(), (TdsPunctuator)ctx.Read(), 0);
            }
        }

        #endregion

        #region Node Copy

        [ExcludeFromCodeCoverage]
        public TdsErroNoParameters Copy(TdsLiteralPunctuatorSequence errNos = default(TdsLiteralPunctuatorSequence), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copied = TdsEmit.Instance.CreateErroNoParameters(this.Lpar, errNos ?? this.ErrNos, this.Rpar);
            TrackCopy(copied, trackerTokenSource);
            return copied;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, every child goes through the replacer, including the parentheses.
            return TdsEmit.Instance.CreateErroNoParameters(ctx.Apply(this.Lpar), ctx.Apply(this.ErrNos), ctx.Apply(this.Rpar));
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsErroNoParameters>
        {
            /// <summary>
            /// Only ErrNos is seeded from the origin. The parentheses come back from the origin
            /// when BuildImpl calls its Copy.
            /// </summary>
            public Builder(TdsErroNoParameters origin = default(TdsErroNoParameters)) : base(origin)
            {
                if (origin != default(TdsErroNoParameters))
                {
                    errNos.Value = origin.ErrNos;
                }
            }

            public override int TypeId { get { return TdsConstants.ErroNoParameters; } }

            #region Members

            private Member<TdsLiteralPunctuatorSequence> errNos;
            public TdsLiteralPunctuatorSequence ErrNos
            {
                get { return this.errNos.Value; }
                // Null is rejected, so a missing ErrNos means it was never set and no sub-builder
                // supplied one.
                set { this.errNos.SetValue(value ?? throw new ArgumentNullException("value", "ErrNos value can't be null."), this); }
            }

            public TBuilder GetErrNosBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsLiteralPunctuatorSequence
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            { return ((IBaseBuilder)this).GetBuilder<TdsLiteralPunctuatorSequence, TNode, TBuilder>(factory, ref this.errNos); }
            /// <summary>
            /// Uses the sequence type's own factory, so callers get a
            /// TdsLiteralPunctuatorSequence.Builder for editing ErrNos in place.
            /// </summary>
            public TdsLiteralPunctuatorSequence.Builder GetErrNosBuilder()
            { return GetErrNosBuilder<TdsLiteralPunctuatorSequence, TdsLiteralPunctuatorSequence.Builder>(TdsLiteralPunctuatorSequence.Factory); }

            public void SetErrNosBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsLiteralPunctuatorSequence
            { this.errNos.SetBuilder((IAstBuilder<TdsLiteralPunctuatorSequence>)builder, this); }

            public MemberProxy<TdsLiteralPunctuatorSequence> GetErrNosSlot()
            {
                return CreateMemberProxy(this, (b) => ref b.errNos);
            }

            #endregion

            #region Build

            protected override TdsErroNoParameters BuildImpl()
            {
                if (base.Origin != null)
                    return base.Origin.Copy(((IBuilder<TdsLiteralPunctuatorSequence>)this.errNos.Builder)?.Build() ?? this.errNos.Value, base.CopyTrackerToken);
                else
                {
                    try
                    {
                        return TdsEmit.Instance.ErroNoParameters(((IBuilder<TdsLiteralPunctuatorSequence>)this.errNos.Builder)?.Build() ?? this.errNos.Value, Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }

            }

            #endregion
        }

        #endregion
    }

}
