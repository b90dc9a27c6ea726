/*
 * Builds and maintains a view-start syntax node with one keyword child, Cv. The internal
 * constructors reject a null Cv and then chain to protected constructors that store it. The error
 * constructors build a node from a location, raw text or an atom and leave Cv null. Children are
 * reached through GetSlot and SlotCount, Copy and Replace rebuild the node through
 * TdEmit.Instance, the nested Serializer writes and reads Cv, and the Builder either copies an
 * origin node or emits a fresh one.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Sql.Ast
{
    using AnsiSql.AST;

    /// <summary>
    /// Node: CVStart
    ///
    /// Termius directives (not contained in the tables):
    /// %Factory::Disabled%
    /// %BuildMethods::Disabled%
    /// %AstEmitter::NodesContructor::Disabled%
    /// </summary>
    public class TdCVStart: SqlViewStart, IT12DataAst
    {
        /// <summary>
        /// This is the only child: slot 0 in GetSlot and the one value the serializer writes. Nodes
        /// made by the error constructors leave it null.
        /// </summary>
        public readonly TdKeyword Cv;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCVStart(TdKeyword cv): this( MemberValidation(cv) ? cv : null, 0) { }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword cv)
        { string p = cv is null ? "Cv" : null;
 if ( p != null) { throw new System.ArgumentNullException(p, "TdCVStart must not contain null members."); } return true; }    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCVStart(TdKeyword cv, int __filler): base(0)
        {
            // Reading the static InitToken makes sure that field, taken from
            // TdLanguageServices.InitToken, is initialized before any instance is built, and every
            // constructor here does the same.
            _ = InitToken;
            Cv = cv;
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCVStart(TdKeyword cv, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(cv) ? cv : null) { }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCVStart(ref LocationInfo locationInfo, TdKeyword cv): base(ref locationInfo, false)
        {
            _ = InitToken;
            Cv = cv;
        }
    
        /// <summary>
        /// These are the error-node constructors: they pass an error flag, raw text or an atom to
        /// the base and never set Cv.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCVStart(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        { _ = InitToken; }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdCVStart(Sequence<PlainAtom> text): base(text)
        { _ = InitToken; }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdCVStart(ref LocationInfo locationInfo): base(ref locationInfo, true)
        { _ = InitToken; }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCVStart(PlainAtom node): base(node)
        { _ = InitToken; }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.CVStart; }
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Only index 0 exists, which matches SlotCount of 1, and any other index throws
                // ArgumentException.
                case 0: return slot.Fill(Cv);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TdCVStart, TdCVStart.Builder>
        {
            protected override TdCVStart CreateErrorNode(ref LocationInfo location)
            { return new TdCVStart(ref location); }
        
            protected override TdCVStart CreateErrorNode(Sequence<PlainAtom> text)
            { return new TdCVStart(text); }
        
            public override TdCVStart.Builder CreateBuilder(TdCVStart node)
            { return new TdCVStart.Builder(node); }
        }
    
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdCVStart, TdCVStart.Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCVStart Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy is rebuilt through TdEmit instead of a constructor, and TrackCopy then
            // links the copy to this node using the optional token source.
            TdCVStart c = TdEmit.Instance.CreateCVStart(this.Cv);
            TrackCopy(c, trackerTokenSource);
            return c;
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        { return TdEmit.Instance.CreateCVStart(ctx.Apply<TdKeyword>(this.Cv)); }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        { get { return TdLanguageServices.Instance; } }

        const long uniqueKey = 639276723623509264L;
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<TdCVStart>
        {
            public override long Key { get { return uniqueKey; } }
        
            protected override void WriteChildren(TdCVStart node, SerializerContext ctx)
            { ctx.Write(node.Cv); }
        
            protected override TdCVStart CreateObject(SerializerContext ctx)
            { return new TdCVStart((TdKeyword)ctx.Read(), 0); }
        }
    
        public const string NodeName = "CVStart";

        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdCVStart>
        {
            public Builder(TdCVStart origin = null): base(origin) { }
        
            public override int TypeId
            {
                get { return TdConstants.CVStart; }
            }
        
            protected override TdCVStart BuildImpl()
            {
                if (Origin != null)
                { return Origin.Copy(CopyTrackerToken); }
            
                try
                { return TdEmit.Instance.CVStart(Comments); }
                catch (System.ArgumentNullException e)
                { throw GetMissingMemberException(e); }
            }
        }
    }
}
