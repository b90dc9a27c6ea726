/*
 * Represents the opening of a Snowflake create-view statement as an immutable syntax-tree node,
 * specialising the ANSI SqlViewStart. It holds a define keyword, a sequence of start options and a
 * view keyword. A static constructor reads SfLanguageServices' init token, and every instance
 * constructor reads that token again before storing any members. Slots 0 to 2, Replace and the
 * nested Serializer all use the order Define, OptionalStart, View. Copy and the nested Builder
 * create new nodes through SfEmit and can change only the option sequence.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    using Miberia.AnsiSql.AST;

    public class SfDefineViewStart : global::Miberia.AnsiSql.AST.SqlViewStart
    {
        /// <summary>
        /// Reading SfLanguageServices.InitToken in the static constructor forces SfLanguageServices
        /// to be initialized before any SfDefineViewStart is created.
        /// </summary>
        private static readonly Nil InitToken;
        
        static SfDefineViewStart()
        {
            InitToken = SfLanguageServices.InitToken;
        }
        
        /// <summary>
        /// Validation runs before the fields are set and either throws or returns true, so define
        /// passes through unchanged; the trailing 0 picks the unvalidated overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDefineViewStart( 
               global::Miberia.SnowFlake.Sql.Ast.SfKeyword define
              ,Sequence<global::Miberia.AnsiSql.AST.SqlStartOption> optionalStart
              , global::Miberia.AnsiSql.AST.SqlKeyword view) : 
            this(MemberValidation(define, optionalStart, view)? define:null, 
                 optionalStart, view, 0)
        {  
        }
        
        /// <summary>
        /// Unlike the table-start node, the option sequence is a reference and is null-checked as
        /// well. Checks run in slot order, so a null define and a null view report Define.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( 
               global::Miberia.SnowFlake.Sql.Ast.SfKeyword define
              ,Sequence<global::Miberia.AnsiSql.AST.SqlStartOption> optionalStart
               , global::Miberia.AnsiSql.AST.SqlKeyword view)
        {
            var argumentNullName = define == null ? "Define" : optionalStart == null ? "OptionalStart" : view == null ? "View" : null;
            if(argumentNullName != null)
            {
                throw new System.ArgumentNullException(argumentNullName, "SfDefineViewStart must not contain null members.");
            }
            return true;
        }       
        
        /// <summary>
        /// Serializer.CreateObject calls this overload, so deserialized nodes skip
        /// MemberValidation; __filler only separates the signature from the validating constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefineViewStart(
               global::Miberia.SnowFlake.Sql.Ast.SfKeyword define
              ,Sequence<global::Miberia.AnsiSql.AST.SqlStartOption> optionalStart
              , global::Miberia.AnsiSql.AST.SqlKeyword view
              , int __filler) : 
            base(0)
        {            
            // The token is read and discarded; the read has no other effect.
            _ = InitToken;
            
            //this.Define should only be set through here
            this.Define = define;                  
            this.OptionalStart = optionalStart;                  
            //this.View should only be set through here
            this.View = view;                  
        }
        [ExcludeFromCodeCoverage]
        internal SfDefineViewStart(
               global::Miberia.SnowFlake.Sql.Ast.SfKeyword define
              ,Sequence<global::Miberia.AnsiSql.AST.SqlStartOption> optionalStart
              , global::Miberia.AnsiSql.AST.SqlKeyword view
              , ref LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(define, optionalStart, view)? define:null, optionalStart, view)
        {  
        }
        /// <summary>
        /// Passing false as isError marks a normal, located node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefineViewStart(ref LocationInfo locationInfo
              ,global::Miberia.SnowFlake.Sql.Ast.SfKeyword define
              ,Sequence<global::Miberia.AnsiSql.AST.SqlStartOption> optionalStart
              , global::Miberia.AnsiSql.AST.SqlKeyword view) : 
            base(ref locationInfo, false)
        {            
            _ = InitToken;
            
            //this.Define should only be set through here
            this.Define = define;                  
            this.OptionalStart = optionalStart;                  
            //this.View should only be set through here
            this.View = view;                  
        }
        /// <summary>
        /// Sets no members, so Define, OptionalStart and View stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDefineViewStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {            
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SfDefineViewStart(Sequence<PlainAtom> text) : base(text)
        {            
            _ = InitToken;
        }
        /// <summary>
        /// Always an error node; NodeFactory uses it for a failed parse at a known location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDefineViewStart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {            
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected SfDefineViewStart(PlainAtom node) : base(node)
        {            
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SfConstants.DefineViewStart; }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {            
            // Index 1 lets the sequence fill one slot, so every option shares slot 1 and SlotCount
            // stays 3.
            switch (index)
            {                
                case 0:                    
                    return slot.Fill(this.Define);                                        
                case 1:                    
                    return this.OptionalStart.Fill(ref slot);                                                            
                case 2:                    
                    return slot.Fill(this.View);                                        
                default: 
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get {
                return 3;
            }
        }                       
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SfDefineViewStart, SfDefineViewStart.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// A null optionalStart keeps the current sequence, so Copy cannot set the member to null.
        /// TrackCopy links the copy to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDefineViewStart Copy(
              Sequence<global::Miberia.AnsiSql.AST.SqlStartOption> optionalStart = null
             , ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SfEmit.Instance.CreateDefineViewStart(Define, optionalStart ?? OptionalStart, View);
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over each member and emits a new node from the results.
            return SfEmit.Instance.CreateDefineViewStart(ctx.Apply( Define), ctx.Apply( OptionalStart), ctx.Apply( View));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfDefineViewStart, SfDefineViewStart.Builder>
        {
            
            
            protected override SfDefineViewStart CreateErrorNode(ref LocationInfo location)
            {
                return new SfDefineViewStart(ref location);
            }                        
                        
            protected override SfDefineViewStart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDefineViewStart(text);
            }
            public override SfDefineViewStart.Builder CreateBuilder(SfDefineViewStart node)
            {
                return new SfDefineViewStart.Builder(node);
            }
        }
        
        public const string NodeName = "DefineViewStart";
        const long uniqueKey = 639314067891491044L;
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfDefineViewStart>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            
            /// <summary>
            /// Must match CreateObject's read order: Define, OptionalStart, View.
            /// </summary>
            protected override void WriteChildren(SfDefineViewStart node, SerializerContext ctx)
            {
                ctx.Write(node.Define);                
                node.OptionalStart.Serialize(ctx);                
                ctx.Write(node.View);                
            }
            
            protected override SfDefineViewStart CreateObject(SerializerContext ctx)
            {
                return new SfDefineViewStart(
                      (global::Miberia.SnowFlake.Sql.Ast.SfKeyword)ctx.Read()
                      ,Sequence<global::Miberia.AnsiSql.AST.SqlStartOption>.Read(ctx)
                      , (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0
                );
            }
        }
        
        public readonly global::Miberia.SnowFlake.Sql.Ast.SfKeyword Define;
        public readonly Sequence<global::Miberia.AnsiSql.AST.SqlStartOption> OptionalStart;
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword View;
        /// <summary>
        /// Returns the Snowflake services instance, the same type whose init token the static
        /// constructor reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return SfLanguageServices.Instance;
            }
        }
        
        /// <summary>
        /// Exposes only OptionalStart, either as a whole sequence or through a lazily created
        /// SequenceBuilder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SfDefineViewStart>
        {                        
            Sequence<global::Miberia.AnsiSql.AST.SqlStartOption> optionalStart;
            SequenceBuilder<global::Miberia.AnsiSql.AST.SqlStartOption> optionalStartBuilder;
            public Builder(SfDefineViewStart origin = null)
                : base(origin)
            {
                // Starts from the origin's options, so unchanged options carry over into the copy.
                if (origin != null) { optionalStart = origin.OptionalStart; }
            }
            public override int TypeId { get { return SfConstants.DefineViewStart; } }
            public SequenceBuilder<global::Miberia.AnsiSql.AST.SqlStartOption> OptionalStartBuilder
            {                 
                             // Created on first read from the current sequence, so edits made
                             // through it start from that sequence.
                             get { return optionalStartBuilder ?? (optionalStartBuilder = CreateSequenceBuilder(optionalStart)); }
            }
          
            public new Sequence<global::Miberia.AnsiSql.AST.SqlStartOption> OptionalStart 
            { 
                get { return optionalStart; }
                // Assigning a whole sequence marks the builder modified and discards any sequence
                // builder, so earlier builder edits no longer win in BuildImpl.
                set 
                { 
                    optionalStart = value;   
                    SetModified();
                    optionalStartBuilder = null;
                }
            }
            /// <summary>
            /// The sequence builder's result takes priority over the plain sequence. With an origin
            /// the result goes to Copy; otherwise the emitter builds the node, and an
            /// ArgumentNullException becomes the base's missing-member exception.
            /// </summary>
            protected override SfDefineViewStart BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                               optionalStart: optionalStartBuilder?.Build()??optionalStart   
                              ,trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return SfEmit.Instance.DefineViewStart(optionalStartBuilder?.Build()??optionalStart, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }        
    }
}
