using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    [ExcludeFromCodeCoverage]
    public class TdsCommonImportFormatQuote : TdsCommonImportFormatValues
    {
        public readonly TdsKeyword Quote;
        public readonly TdsCommonQuoteOption QuoteOption;
        public const string NodeName = "CommonImportFormatQuote";

        internal TdsCommonImportFormatQuote(TdsKeyword quote, TdsCommonQuoteOption quoteOption)
            : this(MemberValidation(quote, quoteOption) ? quote : null, quoteOption, 0) { }
        private static bool MemberValidation(TdsKeyword quote, TdsCommonQuoteOption quoteOption)
        {
            var msg = quote == null ? "Quote" : quoteOption == null ? "QuoteOption" : null;
            if (msg != null) throw new System.ArgumentNullException(msg, "TdsCommonImportFormatQuote must not contain null members.");
            return true;
        }
        protected TdsCommonImportFormatQuote(TdsKeyword quote, TdsCommonQuoteOption quoteOption, int __filler)
            : base(0)
        {
            Quote = quote;
            QuoteOption = quoteOption;
        }
        internal TdsCommonImportFormatQuote(TdsKeyword quote, TdsCommonQuoteOption quoteOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(quote, quoteOption) ? quote : null, quoteOption) {}

        protected TdsCommonImportFormatQuote(ref LocationInfo locationInfo, TdsKeyword quote, TdsCommonQuoteOption quoteOption)
            : base(ref locationInfo, false)
        {
            Quote = quote;
            QuoteOption = quoteOption;
        }
        protected TdsCommonImportFormatQuote(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        protected internal TdsCommonImportFormatQuote(Sequence<PlainAtom> text)
            : base(text)
        { }
        protected internal TdsCommonImportFormatQuote(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        protected TdsCommonImportFormatQuote(PlainAtom node)
            : base(node)
        { }
        protected override int AstType
        {
            get
            {
                return TdsConstants.CommonImportFormatQuote;
            }
        }
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Quote);
            if (index == 1) return slot.Fill(QuoteOption);
            throw new System.ArgumentException("Index out of bounds");
        }

        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        private static NodeFactory factory;
        private const long uniqueKey = 639276723738841565;
        public static Factory<TdsCommonImportFormatQuote, TdsCommonImportFormatQuote.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        private class NodeFactory
            : Factory<TdsCommonImportFormatQuote, TdsCommonImportFormatQuote.Builder>
        {
            protected override TdsCommonImportFormatQuote CreateErrorNode(ref LocationInfo location)
            {
                return new TdsCommonImportFormatQuote(ref location);
            }
            protected override TdsCommonImportFormatQuote CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsCommonImportFormatQuote(text);
            }
            public override TdsCommonImportFormatQuote.Builder CreateBuilder(TdsCommonImportFormatQuote node)
            {
                return new TdsCommonImportFormatQuote.Builder(node);
            }
        }
        
        #region Copyer
        public TdsCommonImportFormatQuote Copy(TdsCommonQuoteOption quoteOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateCommonImportFormatQuote(Quote, quoteOption ?? QuoteOption);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Replacer

        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateCommonImportFormatQuote(ctx.Apply(Quote), ctx.Apply(QuoteOption) );
        }

        #endregion

        #region Serializer

        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Miberia.T12Data.Script.Ast.TdsCompound.CompoundSerializer<TdsCommonImportFormatQuote>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(TdsCommonImportFormatQuote node, SerializerContext ctx)
            {
                ctx.Write(node.Quote);
                
                ctx.Write(node.QuoteOption);
                
            }

            protected override TdsCommonImportFormatQuote CreateObject(SerializerContext ctx)
            {
                return new TdsCommonImportFormatQuote((TdsKeyword)ctx.Read(),(TdsCommonQuoteOption)ctx.Read(),0);
            }
        }
        #endregion

        #region Builder
        public class Builder : CompoundBuilder<TdsCommonImportFormatQuote>
        {
            Member<TdsCommonQuoteOption> quoteOption;

            public Builder(TdsCommonImportFormatQuote origin = null)
                : base(origin)
            {
                if (origin != null)
                { 
                    quoteOption.Value = origin.QuoteOption;
                     }
            }
            public override int TypeId
            {
                get
                {
                    return TdsConstants.CommonImportFormatQuote;
                }
            }
            public TdsCommonQuoteOption QuoteOption
            {
                get
                {
                    return quoteOption.Value;
                }
                set
                {
                    quoteOption.SetValue(value ?? throw new System.ArgumentNullException("value", "QuoteOption value can't be null."), this);
                }
            }
            public TBuilder GetQuoteOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.T12Data.Script.Ast.TdsCommonQuoteOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref quoteOption);
            }

            public void SetQuoteOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.T12Data.Script.Ast.TdsCommonQuoteOption
            {
                quoteOption.SetBuilder(builder, this);
            }
            public MemberProxy<TdsCommonQuoteOption> GetQuoteOptionSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.quoteOption);
            }
            protected override TdsCommonImportFormatQuote BuildImpl()
            {
                if (Origin != null) return Origin.Copy( quoteOption.GetValue(),  CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.CommonImportFormatQuote( quoteOption.GetValue(),Comments);

                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
