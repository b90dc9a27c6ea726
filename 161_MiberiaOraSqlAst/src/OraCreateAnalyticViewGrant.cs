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
    
    public class OraCreateAnalyticViewGrant : OraCompound, Miberia.AnsiSql.AST.ISqlGrant
    {
        public readonly SqlKeyword Create;
        public readonly Option<SqlKeyword> Any;
        public readonly OraKeyword Analytic;
        public readonly SqlKeyword View;
        
        public const string NodeName = "CreateAnalyticViewGrant";
        
        private static OraCreateAnalyticViewGrant.NodeFactory factory;
        
        private const long uniqueKey = 639276723779198727L;
        
        [ExcludeFromCodeCoverage]
        internal OraCreateAnalyticViewGrant(SqlKeyword create, Option<SqlKeyword> any, OraKeyword analytic, SqlKeyword view) : 
                this(MemberValidation(create, analytic, view) ? create : default, any, analytic, view, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, OraKeyword analytic, SqlKeyword view)
        {
            string whichArg =
                create == null ? "Create" :
                analytic == null ? "Analytic" :
                view == null ? "View" :
                null;
            if(whichArg != null)
            {
                throw new ArgumentNullException(whichArg, "OraCreateAnalyticViewGrant must not contain null members.");
            }
            return true;
        }
        
        #region Edit in OraCreateAnalyticViewGrant.cs!
        [ExcludeFromCodeCoverage]
        protected OraCreateAnalyticViewGrant(SqlKeyword create, Option<SqlKeyword> any, OraKeyword analytic, SqlKeyword view, int __filler): 
                base(0)
        {
            this.Create    = create;
            this.Any       = any;
            this.Analytic  = analytic;
            this.View      = view;
        }
        
        [ExcludeFromCodeCoverage]
        internal OraCreateAnalyticViewGrant(SqlKeyword create, Option<SqlKeyword> any, OraKeyword analytic, SqlKeyword view, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(create, analytic, view) ? create : default, any, analytic, view)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraCreateAnalyticViewGrant(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlKeyword> any, OraKeyword analytic, SqlKeyword view) : 
                base(ref locationInfo, false)
        {
            this.Create    = create;
            this.Any       = any;
            this.Analytic  = analytic;
            this.View      = view;
        }
        
        [ExcludeFromCodeCoverage]
        protected OraCreateAnalyticViewGrant(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraCreateAnalyticViewGrant(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraCreateAnalyticViewGrant(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraCreateAnalyticViewGrant(PlainAtom node) : 
                base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.CreateAnalyticViewGrant;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Create);
                case 1: return this.Any.Fill(ref slot);
                case 2: return slot.Fill(this.Analytic);
                case 3: return slot.Fill(this.View);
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
        public static Factory<OraCreateAnalyticViewGrant, OraCreateAnalyticViewGrant.Builder> Factory
        {
            get
            {
                if (OraCreateAnalyticViewGrant.factory == null)
                {
                    OraCreateAnalyticViewGrant.factory = new OraCreateAnalyticViewGrant.NodeFactory();
                }
                return OraCreateAnalyticViewGrant.factory;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public OraCreateAnalyticViewGrant Copy(bool? any = null, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            OraCreateAnalyticViewGrant copy = OraEmit.Instance.CreateCreateAnalyticViewGrant(this.Create, any.HasValue ? (any.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Any : (Option<SqlKeyword>)Option.Empty) : this.Any, this.Analytic, this.View);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateCreateAnalyticViewGrant(ctx.Apply(this.Create), ctx.Apply(this.Any), ctx.Apply(this.Analytic), ctx.Apply(this.View));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateAnalyticViewGrant, OraCreateAnalyticViewGrant.Builder>
        {
            protected override OraCreateAnalyticViewGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraCreateAnalyticViewGrant(ref location);
            }
            
            protected override OraCreateAnalyticViewGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCreateAnalyticViewGrant(text);
            }
            
            public override OraCreateAnalyticViewGrant.Builder CreateBuilder(OraCreateAnalyticViewGrant node)
            {
                return new OraCreateAnalyticViewGrant.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateAnalyticViewGrant>
        {
            public override long Key => OraCreateAnalyticViewGrant.uniqueKey;
            
            protected override void WriteChildren(OraCreateAnalyticViewGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                node.Any.Serialize(ctx);
                ctx.Write(node.Analytic);
                ctx.Write(node.View);
            }
            
            protected override OraCreateAnalyticViewGrant CreateObject(SerializerContext ctx)
            {
                return new OraCreateAnalyticViewGrant(
                    (SqlKeyword)ctx.Read(), 
                    Option<SqlKeyword>.Read(ctx), 
                    (OraKeyword)ctx.Read(), 
                    (SqlKeyword)ctx.Read(), 
                    0);
            }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCreateAnalyticViewGrant>
        {
            private bool? any;
            public Builder(OraCreateAnalyticViewGrant origin = default): 
                    base(origin)
            {
                if(origin != null)
                {
                    if(origin.Any.HasValue)
                    {
                        this.any = new bool?(origin.Any.HasValue);
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.CreateAnalyticViewGrant;
                }
            }
            
            public bool? Any
            {
                get
                {
                    return any;
                }
                set
                {
                    this.any = value;
                    SetModified();
                }
            }
            
            protected override OraCreateAnalyticViewGrant BuildImpl()
            {
                if(this.Origin != null)
                {
                    return this.Origin.Copy(this.any, this.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.CreateAnalyticViewGrant(this.any, base.Comments);
                }
                catch(ArgumentNullException argumentException)
                {
                    throw this.GetMissingMemberException(argumentException);
                }
            }
        }
    }
}
