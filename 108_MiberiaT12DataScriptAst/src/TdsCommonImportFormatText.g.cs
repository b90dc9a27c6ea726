using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    [ExcludeFromCodeCoverage]
    public class TdsCommonImportFormatText : Miberia.T12Data.Script.Ast.TdsCompound, ITdsFormatSpecification
    {
        public readonly TdsKeyword Text;
        public const string NodeName = "CommonImportFormatText";

        internal TdsCommonImportFormatText(TdsKeyword text)
            : this(MemberValidation(text) ? text : null, 0) { }
        private static bool MemberValidation(TdsKeyword text)
        {
            var msg = text == null ? "Text" : null;
            if (msg != null) throw new System.ArgumentNullException(msg, "TdsCommonImportFormatText must not contain null members.");
            return true;
        }
        protected TdsCommonImportFormatText(TdsKeyword text, int __filler)
            : base(0)
        {
            Text = text;
        }
        internal TdsCommonImportFormatText(TdsKeyword text, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(text) ? text : null) {}

        protected TdsCommonImportFormatText(ref LocationInfo locationInfo, TdsKeyword text)
            : base(ref locationInfo, false)
        {
            Text = text;
        }
        protected TdsCommonImportFormatText(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        protected internal TdsCommonImportFormatText(Sequence<PlainAtom> text)
            : base(text)
        { }
        protected internal TdsCommonImportFormatText(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        protected TdsCommonImportFormatText(PlainAtom node)
            : base(node)
        { }
        protected override int AstType
        {
            get
            {
                return TdsConstants.CommonImportFormatText;
            }
        }
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Text);
            throw new System.ArgumentException("Index out of bounds");
        }

        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        private static NodeFactory factory;
        private const long uniqueKey = 639276723738842578;

        public Keyword FormatSpecKeyword
        {
            get { return Text.Kind; }
        }

        public static Factory<TdsCommonImportFormatText, TdsCommonImportFormatText.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        private class NodeFactory
            : Factory<TdsCommonImportFormatText, TdsCommonImportFormatText.Builder>
        {
            protected override TdsCommonImportFormatText CreateErrorNode(ref LocationInfo location)
            {
                return new TdsCommonImportFormatText(ref location);
            }
            protected override TdsCommonImportFormatText CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsCommonImportFormatText(text);
            }
            public override TdsCommonImportFormatText.Builder CreateBuilder(TdsCommonImportFormatText node)
            {
                return new TdsCommonImportFormatText.Builder(node);
            }
        }
        
        #region Copyer
        public TdsCommonImportFormatText Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateCommonImportFormatText(Text);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Replacer

        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateCommonImportFormatText(ctx.Apply(Text) );
        }

        #endregion

        #region Serializer

        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Miberia.T12Data.Script.Ast.TdsCompound.CompoundSerializer<TdsCommonImportFormatText>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(TdsCommonImportFormatText node, SerializerContext ctx)
            {
                ctx.Write(node.Text);
                
            }

            protected override TdsCommonImportFormatText CreateObject(SerializerContext ctx)
            {
                return new TdsCommonImportFormatText((TdsKeyword)ctx.Read(),0);
            }
        }
        #endregion

        #region Builder
        public class Builder : CompoundBuilder<TdsCommonImportFormatText>
        {
            public Builder(TdsCommonImportFormatText origin = null)
                : base(origin)
            { }
            public override int TypeId
            {
                get
                {
                    return TdsConstants.CommonImportFormatText;
                }
            }
            protected override TdsCommonImportFormatText BuildImpl()
            {
                if (Origin != null) return Origin.Copy( CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.CommonImportFormatText(Comments);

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
