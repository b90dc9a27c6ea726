using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Ora.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    
    public class OraCommentMiningModelGrant : OraCompound, Miberia.AnsiSql.AST.ISqlGrant
    {
        public readonly SqlKeyword Comment;
        public readonly SqlKeyword Any;
        public readonly OraKeyword Mining;
        public readonly OraKeyword Model;
        
        public const string NodeName = "CommentMiningModelGrant";
        
        private static OraCommentMiningModelGrant.NodeFactory factory;
        
        private const long uniqueKey = 639276723779195731L;
        
        [ExcludeFromCodeCoverage]
        internal OraCommentMiningModelGrant(SqlKeyword comment, SqlKeyword any, OraKeyword mining, OraKeyword model) : 
                this(MemberValidation(comment, any, mining, model) ? comment : default, any, mining, model, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword comment, SqlKeyword any, OraKeyword mining, OraKeyword model)
        {
            string whichArg =
                comment == null ? "Comment" :
                any == null ? "Any" :
                mining == null ? "Mining" :
                model == null ? "Model" :
                null;
            if(whichArg != null)
            {
                throw new ArgumentNullException(whichArg, "OraCommentMiningModelGrant must not contain null members.");
            }
            return true;
        }
        
        #region Edit in OraCommentMiningModelGrant.cs!
        [ExcludeFromCodeCoverage]
        protected OraCommentMiningModelGrant(SqlKeyword comment, SqlKeyword any, OraKeyword mining, OraKeyword model, int __filler): 
                base(0)
        {
            this.Comment   = comment;
            this.Any       = any;
            this.Mining    = mining;
            this.Model     = model;
        }
        
        [ExcludeFromCodeCoverage]
        internal OraCommentMiningModelGrant(SqlKeyword comment, SqlKeyword any, OraKeyword mining, OraKeyword model, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(comment, any, mining, model) ? comment : default, any, mining, model)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraCommentMiningModelGrant(ref LocationInfo locationInfo, SqlKeyword comment, SqlKeyword any, OraKeyword mining, OraKeyword model) : 
                base(ref locationInfo, false)
        {
            this.Comment   = comment;
            this.Any       = any;
            this.Mining    = mining;
            this.Model     = model;
        }
        
        [ExcludeFromCodeCoverage]
        protected OraCommentMiningModelGrant(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraCommentMiningModelGrant(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraCommentMiningModelGrant(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraCommentMiningModelGrant(PlainAtom node) : 
                base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.CommentMiningModelGrant;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Comment);
                case 1: return slot.Fill(this.Any);
                case 2: return slot.Fill(this.Mining);
                case 3: return slot.Fill(this.Model);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }
        
        #region Auto-Factory code! Do not edit!
        [ExcludeFromCodeCoverage]
        public static Factory<OraCommentMiningModelGrant, OraCommentMiningModelGrant.Builder> Factory
        {
            get
            {
                if (OraCommentMiningModelGrant.factory == null)
                {
                    OraCommentMiningModelGrant.factory = new OraCommentMiningModelGrant.NodeFactory();
                }
                return OraCommentMiningModelGrant.factory;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public OraCommentMiningModelGrant Copy(ICopyTrackerTokenSource trackerTokenSource = default)
        {
            OraCommentMiningModelGrant copy = OraEmit.Instance.CreateCommentMiningModelGrant(this.Comment, this.Any, this.Mining, this.Model);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateCommentMiningModelGrant(ctx.Apply(this.Comment), ctx.Apply(this.Any), ctx.Apply(this.Mining), ctx.Apply(this.Model));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCommentMiningModelGrant, OraCommentMiningModelGrant.Builder>
        {
            protected override OraCommentMiningModelGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraCommentMiningModelGrant(ref location);
            }
            
            protected override OraCommentMiningModelGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCommentMiningModelGrant(text);
            }
            
            public override OraCommentMiningModelGrant.Builder CreateBuilder(OraCommentMiningModelGrant node)
            {
                return new OraCommentMiningModelGrant.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCommentMiningModelGrant>
        {
            public override long Key => OraCommentMiningModelGrant.uniqueKey;
            
            protected override void WriteChildren(OraCommentMiningModelGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Comment);
                ctx.Write(node.Any);
                ctx.Write(node.Mining);
                ctx.Write(node.Model);
            }
            
            protected override OraCommentMiningModelGrant CreateObject(SerializerContext ctx)
            {
                return new OraCommentMiningModelGrant(
                    (SqlKeyword)ctx.Read(), 
                    (SqlKeyword)ctx.Read(), 
                    (OraKeyword)ctx.Read(), 
                    (OraKeyword)ctx.Read(), 
                    0);
            }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCommentMiningModelGrant>
        {
            public Builder(OraCommentMiningModelGrant origin = default): 
                    base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.CommentMiningModelGrant;
                }
            }
            
            protected override OraCommentMiningModelGrant BuildImpl()
            {
                if(this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.CommentMiningModelGrant(base.Comments);
                }
                catch(ArgumentNullException argumentException)
                {
                    throw this.GetMissingMemberException(argumentException);
                }
            }
        }
    }
}
