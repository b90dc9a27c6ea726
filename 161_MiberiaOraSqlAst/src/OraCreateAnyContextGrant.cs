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
    
    public class OraCreateAnyContextGrant : OraCompound, Miberia.AnsiSql.AST.ISqlGrant
    {
        public readonly SqlKeyword Create;
        public readonly SqlKeyword Any;
        public readonly OraKeyword Context;
        
        public const string NodeName = "CreateAnyContextGrant";
        
        private static OraCreateAnyContextGrant.NodeFactory factory;
        
        private const long uniqueKey = 639276723779200925L;
        
        [ExcludeFromCodeCoverage]
        internal OraCreateAnyContextGrant(SqlKeyword create, SqlKeyword any, OraKeyword context) : 
                this(MemberValidation(create, any, context) ? create : default, any, context, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword any, OraKeyword context)
        {
            string whichArg =
                create == null ? "Create" :
                any == null ? "Any" :
                context == null ? "Context" :
                null;
            if(whichArg != null)
            {
                throw new ArgumentNullException(whichArg, "OraCreateAnyContextGrant must not contain null members.");
            }
            return true;
        }
        
        #region Edit in OraCreateAnyContextGrant.cs!
        [ExcludeFromCodeCoverage]
        protected OraCreateAnyContextGrant(SqlKeyword create, SqlKeyword any, OraKeyword context, int __filler): 
                base(0)
        {
            this.Create   = create;
            this.Any      = any;
            this.Context  = context;
        }
        
        [ExcludeFromCodeCoverage]
        internal OraCreateAnyContextGrant(SqlKeyword create, SqlKeyword any, OraKeyword context, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(create, any, context) ? create : default, any, context)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraCreateAnyContextGrant(ref LocationInfo locationInfo, SqlKeyword create, SqlKeyword any, OraKeyword context) : 
                base(ref locationInfo, false)
        {
            this.Create   = create;
            this.Any      = any;
            this.Context  = context;
        }
        
        [ExcludeFromCodeCoverage]
        protected OraCreateAnyContextGrant(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraCreateAnyContextGrant(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraCreateAnyContextGrant(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraCreateAnyContextGrant(PlainAtom node) : 
                base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.CreateAnyContextGrant;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Create);
                case 1: return slot.Fill(this.Any);
                case 2: return slot.Fill(this.Context);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        #region Auto-Factory code! Do not edit!
        [ExcludeFromCodeCoverage]
        public static Factory<OraCreateAnyContextGrant, OraCreateAnyContextGrant.Builder> Factory
        {
            get
            {
                if (OraCreateAnyContextGrant.factory == null)
                {
                    OraCreateAnyContextGrant.factory = new OraCreateAnyContextGrant.NodeFactory();
                }
                return OraCreateAnyContextGrant.factory;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public OraCreateAnyContextGrant Copy(ICopyTrackerTokenSource trackerTokenSource = default)
        {
            OraCreateAnyContextGrant copy = OraEmit.Instance.CreateCreateAnyContextGrant(this.Create, this.Any, this.Context);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateCreateAnyContextGrant(ctx.Apply(this.Create), ctx.Apply(this.Any), ctx.Apply(this.Context));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateAnyContextGrant, OraCreateAnyContextGrant.Builder>
        {
            protected override OraCreateAnyContextGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraCreateAnyContextGrant(ref location);
            }
            
            protected override OraCreateAnyContextGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCreateAnyContextGrant(text);
            }
            
            public override OraCreateAnyContextGrant.Builder CreateBuilder(OraCreateAnyContextGrant node)
            {
                return new OraCreateAnyContextGrant.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateAnyContextGrant>
        {
            public override long Key => OraCreateAnyContextGrant.uniqueKey;
            
            protected override void WriteChildren(OraCreateAnyContextGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.Any);
                ctx.Write(node.Context);
            }
            
            protected override OraCreateAnyContextGrant CreateObject(SerializerContext ctx)
            {
                return new OraCreateAnyContextGrant(
                    (SqlKeyword)ctx.Read(), 
                    (SqlKeyword)ctx.Read(), 
                    (OraKeyword)ctx.Read(), 
                    0);
            }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCreateAnyContextGrant>
        {
            public Builder(OraCreateAnyContextGrant origin = default): 
                    base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.CreateAnyContextGrant;
                }
            }
            
            protected override OraCreateAnyContextGrant BuildImpl()
            {
                if(this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.CreateAnyContextGrant(base.Comments);
                }
                catch(ArgumentNullException argumentException)
                {
                    throw this.GetMissingMemberException(argumentException);
                }
            }
        }
    }
}
