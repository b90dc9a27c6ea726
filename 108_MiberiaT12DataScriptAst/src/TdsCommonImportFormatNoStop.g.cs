using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    [ExcludeFromCodeCoverage]
    public class TdsCommonImportFormatNoStop : TdsCommonImportFormatValues
    {
        public readonly TdsKeyword Nostop;
        public const string NodeName = "CommonImportFormatNoStop";

        internal TdsCommonImportFormatNoStop(TdsKeyword nostop)
            : this(MemberValidation(nostop) ? nostop : null, 0) { }
        private static bool MemberValidation(TdsKeyword nostop)
        {
            var msg = nostop == null ? "Nostop" : null;
            if (msg != null) throw new System.ArgumentNullException(msg, "TdsCommonImportFormatNoStop must not contain null members.");
            return true;
        }
        protected TdsCommonImportFormatNoStop(TdsKeyword nostop, int __filler)
            : base(0)
        {
            Nostop = nostop;
        }
        internal TdsCommonImportFormatNoStop(TdsKeyword nostop, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(nostop) ? nostop : null) {}

        protected TdsCommonImportFormatNoStop(ref LocationInfo locationInfo, TdsKeyword nostop)
            : base(ref locationInfo, false)
        {
            Nostop = nostop;
        }
        protected TdsCommonImportFormatNoStop(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        protected internal TdsCommonImportFormatNoStop(Sequence<PlainAtom> text)
            : base(text)
        { }
        protected internal TdsCommonImportFormatNoStop(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        protected TdsCommonImportFormatNoStop(PlainAtom node)
            : base(node)
        { }
        protected override int AstType
        {
            get
            {
                return TdsConstants.CommonImportFormatNoStop;
            }
        }
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Nostop);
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
        private const long uniqueKey = 639276723738840216;
        public static Factory<TdsCommonImportFormatNoStop, TdsCommonImportFormatNoStop.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        private class NodeFactory
            : Factory<TdsCommonImportFormatNoStop, TdsCommonImportFormatNoStop.Builder>
        {
            protected override TdsCommonImportFormatNoStop CreateErrorNode(ref LocationInfo location)
            {
                return new TdsCommonImportFormatNoStop(ref location);
            }
            protected override TdsCommonImportFormatNoStop CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsCommonImportFormatNoStop(text);
            }
            public override TdsCommonImportFormatNoStop.Builder CreateBuilder(TdsCommonImportFormatNoStop node)
            {
                return new TdsCommonImportFormatNoStop.Builder(node);
            }
        }
        
        #region Copyer
        public TdsCommonImportFormatNoStop Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateCommonImportFormatNoStop(Nostop);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Replacer

        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateCommonImportFormatNoStop(ctx.Apply(Nostop) );
        }

        #endregion

        #region Serializer

        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Miberia.T12Data.Script.Ast.TdsCompound.CompoundSerializer<TdsCommonImportFormatNoStop>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(TdsCommonImportFormatNoStop node, SerializerContext ctx)
            {
                ctx.Write(node.Nostop);
                
            }

            protected override TdsCommonImportFormatNoStop CreateObject(SerializerContext ctx)
            {
                return new TdsCommonImportFormatNoStop((TdsKeyword)ctx.Read(),0);
            }
        }
        #endregion

        #region Builder
        public class Builder : CompoundBuilder<TdsCommonImportFormatNoStop>
        {
            public Builder(TdsCommonImportFormatNoStop origin = null)
                : base(origin)
            { }
            public override int TypeId
            {
                get
                {
                    return TdsConstants.CommonImportFormatNoStop;
                }
            }
            protected override TdsCommonImportFormatNoStop BuildImpl()
            {
                if (Origin != null) return Origin.Copy( CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.CommonImportFormatNoStop(Comments);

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
