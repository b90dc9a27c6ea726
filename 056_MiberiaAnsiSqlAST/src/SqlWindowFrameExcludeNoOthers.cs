/*
 * Represents the EXCLUDE NO OTHERS window frame exclusion as a syntax node with three keyword
 * children: Exclude, which the base exclusion class holds, then No and Others in readonly fields.
 * The internal constructors reject null keywords before any base constructor runs. The serializer
 * rebuilds the node through the filler constructor, which does no null check. GetSlot exposes the
 * children by position. Copy, Replace and the Builder create new nodes through SqlEmit rather than
 * changing this one. The exported Serializer writes and reads the three keywords in one fixed
 * order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.AnsiSql.AST{
    public class SqlWindowFrameExcludeNoOthers : SqlWindowFrameExclusion {
        public readonly SqlKeyword No;
        public readonly SqlKeyword Others;
    
        public const string NodeName = "WindowFrameExcludeNoOthers";
    
        private static SqlWindowFrameExcludeNoOthers.NodeFactory factory;
    
        private const long uniqueKey = 639276723486593248L;
    
        [ExcludeFromCodeCoverage]
        internal SqlWindowFrameExcludeNoOthers(SqlKeyword exclude, SqlKeyword no, SqlKeyword others) : 
            this(MemberValidation(exclude, no, others) ? exclude : null, no, others, 0) {
        }
    
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword exclude, SqlKeyword no, SqlKeyword others) {
            var missingMemberName = exclude == null ? "Exclude" : no == null ? "No" : others == null ? "Others" : null;
            if (missingMemberName != null) throw new ArgumentNullException(missingMemberName, "SqlWindowFrameExcludeNoOthers must not contain null members.");
            return true;
        }
    
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExcludeNoOthers(SqlKeyword exclude, SqlKeyword no, SqlKeyword others, int __filler) : base(exclude, 0) {
            
            this.No = no;
            this.Others = others;
        }
    
        [ExcludeFromCodeCoverage]
        internal SqlWindowFrameExcludeNoOthers(SqlKeyword exclude, SqlKeyword no, SqlKeyword others, ref LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(exclude, no, others) ? exclude : null, no, others) {
        }
    
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExcludeNoOthers(ref LocationInfo locationInfo, SqlKeyword exclude, SqlKeyword no, SqlKeyword others) : base(ref locationInfo, exclude) {
            

            this.No = no;
            this.Others = others;
        
        }
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExcludeNoOthers(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlWindowFrameExcludeNoOthers(Sequence<PlainAtom> text) : base(text) {
        }
        [ExcludeFromCodeCoverage]
        protected internal SqlWindowFrameExcludeNoOthers(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected SqlWindowFrameExcludeNoOthers(PlainAtom node) : base(node) {
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.WindowFrameExcludeNoOthers;
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(this.Exclude);
                case 1: return slot.Fill(this.No);
                case 2: return slot.Fill(this.Others);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
    
        [ExcludeFromCodeCoverage]
        public static Factory<SqlWindowFrameExcludeNoOthers, Builder> Factory { get => factory ?? (factory = new NodeFactory()); }
        
        [ExcludeFromCodeCoverage]
        protected override SqlWindowFrameExclusion CopyWindowFrameExclusion(ICopyTrackerTokenSource trackerTokenSource) => Copy(trackerTokenSource);
    
        [ExcludeFromCodeCoverage]
        public SqlWindowFrameExcludeNoOthers Copy(ICopyTrackerTokenSource trackerTokenSource = default) {
            var result = SqlEmit.Instance.CreateWindowFrameExcludeNoOthers(this.Exclude, this.No, this.Others);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
    
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Each child goes through ctx.Apply so the replacer can substitute it, and a new node
            // is created from the three results.
            return SqlEmit.Instance.CreateWindowFrameExcludeNoOthers(ctx.Apply(this.Exclude), ctx.Apply(this.No), ctx.Apply(this.Others));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWindowFrameExcludeNoOthers, Builder> {
            protected override SqlWindowFrameExcludeNoOthers CreateErrorNode(ref LocationInfo location)
                => new SqlWindowFrameExcludeNoOthers(ref location);
            
            protected override SqlWindowFrameExcludeNoOthers CreateErrorNode(Sequence<PlainAtom> text)
                => new SqlWindowFrameExcludeNoOthers(text);
            
            public override SqlWindowFrameExcludeNoOthers.Builder CreateBuilder(SqlWindowFrameExcludeNoOthers node) {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlWindowFrameExcludeNoOthers> {
            public override long Key => uniqueKey;
    
            protected override void WriteChildren(SqlWindowFrameExcludeNoOthers node, SerializerContext ctx) {
                // The write order must match the read order in CreateObject: Exclude, No, Others.
                ctx.Write(node.Exclude);
                ctx.Write(node.No);
                ctx.Write(node.Others);
            }
    
            protected override SqlWindowFrameExcludeNoOthers CreateObject(SerializerContext ctx) {
                // C# evaluates arguments left to right, so the three Read calls bind to exclude,
                // no and others in write order. The filler overload skips null validation.
                return new SqlWindowFrameExcludeNoOthers((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }
    
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWindowFrameExcludeNoOthers> {
            public Builder(SqlWindowFrameExcludeNoOthers origin = default) : base(origin) {
                
            }
            
            public override int TypeId => SqlConstants.WindowFrameExcludeNoOthers;
    
            protected override SqlWindowFrameExcludeNoOthers BuildImpl() {
                // The builder keeps no member state of its own, so with an Origin it just copies
                // the origin and carries the copy tracker token.
                if (this.Origin != null) return Origin.Copy(this.CopyTrackerToken);
                try {
                    // Without an Origin only the builder's comments are passed. Any
                    // ArgumentNullException from SqlEmit is turned into the builder's
                    // missing-member exception.
                    return SqlEmit.Instance.WindowFrameExcludeNoOthers(this.Comments);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        
    
    }
}
