/*
 * Models a REPLACE VIEW view-start node with three keyword children: a required REPLACE, an
 * optional Recursive and a required View. The validating constructors reject a null REPLACE or
 * View and chain to protected constructors that store the values, while the error constructors
 * leave all three unset. GetSlot exposes the children in field order, and the Serializer writes
 * and reads them in that same order. Copy, Replace and the Builder rebuild nodes through
 * TdEmit.Instance, and the Builder keeps RECURSIVE as a nullable flag that Copy turns into the
 * optional keyword.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.T12Data.Sql.Ast
{
    using AnsiSql.AST;

    /// <summary>
    /// Node: ReplaceViewStart
    ///
    /// Termius directives (not contained in the tables):
    /// %Factory::Disabled%
    /// %BuildMethods::Disabled%
    /// %AstEmitter::NodesContructor::Disabled%
    /// </summary>
    public class TdReplaceViewStart: SqlViewStart
    {
        public readonly TdKeyword REPLACE;
        /// <summary>
        /// An empty Option means there is no RECURSIVE keyword, and MemberValidation never checks
        /// this field.
        /// </summary>
        public readonly Option<SqlKeyword> Recursive;
        public readonly SqlKeyword View;

        public override string GetPartialGrammarElement(IElementsContext context)
        {
            return "REPLACE VIEW";
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdReplaceViewStart(TdKeyword rEPLACE, Option<SqlKeyword> recursive, SqlKeyword view): this( MemberValidation(rEPLACE, view) ? rEPLACE : null, recursive, view, 0) { }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword rEPLACE, SqlKeyword view)
        { string p = rEPLACE is null ? "REPLACE" : view is null ? "View" : null;
 if ( p != null) { throw new System.ArgumentNullException(p, "TdReplaceViewStart must not contain null members."); } return true; }    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReplaceViewStart(TdKeyword rEPLACE, Option<SqlKeyword> recursive, SqlKeyword view, int __filler): base(0)
        {
            _ = InitToken;
            REPLACE = rEPLACE;
            Recursive = recursive;
            View = view;
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdReplaceViewStart(TdKeyword rEPLACE, Option<SqlKeyword> recursive, SqlKeyword view, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(rEPLACE, view) ? rEPLACE : null, recursive, view) { }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReplaceViewStart(ref LocationInfo locationInfo, TdKeyword rEPLACE, Option<SqlKeyword> recursive, SqlKeyword view): base(ref locationInfo, false)
        {
            // As in every constructor, reading InitToken makes sure that static field is
            // initialized before the children are stored.
            _ = InitToken;
            REPLACE = rEPLACE;
            Recursive = recursive;
            View = view;
        }
    
        /// <summary>
        /// These are the error-node constructors: they pass an error flag, raw text or an atom to
        /// the base and leave REPLACE, Recursive and View unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReplaceViewStart(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        { _ = InitToken; }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdReplaceViewStart(Sequence<PlainAtom> text): base(text)
        { _ = InitToken; }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdReplaceViewStart(ref LocationInfo locationInfo): base(ref locationInfo, true)
        { _ = InitToken; }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdReplaceViewStart(PlainAtom node): base(node)
        { _ = InitToken; }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.ReplaceViewStart; }
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(REPLACE);
                // Slot 1 is filled by the Option itself, so the empty case is handled there. Any
                // index outside 0 to 2 throws, which matches SlotCount of 3.
                case 1: return Recursive.Fill(ref slot);
                case 2: return slot.Fill(View);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<TdReplaceViewStart, TdReplaceViewStart.Builder>
        {
            protected override TdReplaceViewStart CreateErrorNode(ref LocationInfo location)
            { return new TdReplaceViewStart(ref location); }
        
            protected override TdReplaceViewStart CreateErrorNode(Sequence<PlainAtom> text)
            { return new TdReplaceViewStart(text); }
        
            public override TdReplaceViewStart.Builder CreateBuilder(TdReplaceViewStart node)
            { return new TdReplaceViewStart.Builder(node); }
        }
    
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdReplaceViewStart, TdReplaceViewStart.Builder> Factory
        { get { return factory ?? (factory = new NodeFactory()); } }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdReplaceViewStart Copy(bool? recursive = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null recursive keeps this node's Recursive as it is, true sets it to
            // Keyword.Recursive, and false clears it to Option.Empty. For example, Copy(false) on
            // a node that has RECURSIVE returns a copy without it, and TrackCopy then links the
            // two nodes.
            TdReplaceViewStart c = TdEmit.Instance.CreateReplaceViewStart(this.REPLACE, recursive.HasValue ? (recursive.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Recursive : Option.Empty) : this.Recursive, this.View);
            TrackCopy(c, trackerTokenSource);
            return c;
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        { return TdEmit.Instance.CreateReplaceViewStart(ctx.Apply<TdKeyword>(this.REPLACE), ctx.Apply<SqlKeyword>(this.Recursive), ctx.Apply<SqlKeyword>(this.View)); }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        { get { return TdLanguageServices.Instance; } }

        const long uniqueKey = 639276723623511213L;
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<TdReplaceViewStart>
        {
            public override long Key { get { return uniqueKey; } }
        
            protected override void WriteChildren(TdReplaceViewStart node, SerializerContext ctx)
            { ctx.Write(node.REPLACE); node.Recursive.Serialize(ctx); ctx.Write(node.View); }
        
            protected override TdReplaceViewStart CreateObject(SerializerContext ctx)
            { return new TdReplaceViewStart((TdKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0); }
        }
    
        public const string NodeName = "ReplaceViewStart";

        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<TdReplaceViewStart>
        {
            public Builder(TdReplaceViewStart origin = null): base(origin)
            {
                if (origin != null)
                {
                    if (origin.Recursive.HasValue)
                    { recursive = origin.Recursive.HasValue; }
                }
            }
        
            public override int TypeId
            {
                get { return TdConstants.ReplaceViewStart; }
            }

            /// <summary>
            /// A null value means unset. BuildImpl passes it on as is, so Copy keeps the origin's
            /// Recursive, and without an origin it goes to TdEmit unchanged.
            /// </summary>
            private bool? recursive;
            public bool? Recursive
            {
                get { return recursive; }
                set
                {
                    recursive = value;
                    // Every assignment marks the builder as modified, even one that stores the
                    // same value.
                    SetModified();
                }
            }
        
            protected override TdReplaceViewStart BuildImpl()
            {
                if (Origin != null)
                { return Origin.Copy(this.recursive, CopyTrackerToken); }
            
                try
                { return TdEmit.Instance.ReplaceViewStart(this.recursive, Comments); }
                catch (System.ArgumentNullException e)
                { throw GetMissingMemberException(e); }
            }
        }
    }
}
