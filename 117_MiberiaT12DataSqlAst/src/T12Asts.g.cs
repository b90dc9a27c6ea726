using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System;
namespace Miberia.T12Data.Sql.Ast
{
    public class TdViewQuery : SqlViewQueryExpression
    {
        public const string NodeName = "ViewQuery";
        
        private const long uniqueKey = 639276723623514527L;
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.TdLocking> locking, Miberia.AnsiSql.AST.ISqlQuery queryExpression)
        {
            string missing = (object)locking == null ? "Locking" : ((object)queryExpression == null ? "QueryExpression" : null);
            if (missing != null)
            {
                throw new System.ArgumentNullException(missing, "TdViewQuery must not contain null members.");
            }
            return true;
        }
        
        [FirstAttribute]
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> Lpar;
        
        [AfterAttribute("Lpar")]
        public readonly Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.TdLocking> Locking;
        
        [AfterAttribute("Locking")]
        public readonly Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdTimeOptionExpression> TemporalQualifier;
        
        [AfterAttribute("TemporalQualifier")]
        public readonly Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdCreateViewAsOf> AsOf;
        
        [AfterAttribute("AsOf")]
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> Lpar2;
        
        [AfterAttribute("QueryExpression")]
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlViewWith> ViewWith;
        
        [AfterAttribute("ViewWith")]
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOrderBy> OrderBy;
        
        [AfterAttribute("OrderBy")]
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> Rpar;
        
        [AfterAttribute("Rpar")]
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> Rpar2;
        private static readonly Zenletia.Common.Nil InitToken;
        
        static TdViewQuery()
        {
            InitToken = TdLanguageServices.InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        internal TdViewQuery(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.TdLocking> locking, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdTimeOptionExpression> temporalQualifier, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdCreateViewAsOf> asOf, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar2, Miberia.AnsiSql.AST.ISqlQuery queryExpression, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlViewWith> viewWith, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOrderBy> orderBy, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar2) : this(MemberValidation(locking, queryExpression) ? lpar : default, locking, temporalQualifier, asOf, lpar2, queryExpression, viewWith, orderBy, rpar, rpar2, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdViewQuery(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.TdLocking> locking, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdTimeOptionExpression> temporalQualifier, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdCreateViewAsOf> asOf, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar2, Miberia.AnsiSql.AST.ISqlQuery queryExpression, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlViewWith> viewWith, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOrderBy> orderBy, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar2, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(locking, queryExpression) ? lpar : default, locking, temporalQualifier, asOf, lpar2, queryExpression, viewWith, orderBy, rpar, rpar2) { }

        [ExcludeFromCodeCoverage]
        protected TdViewQuery(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.TdLocking> locking, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdTimeOptionExpression> temporalQualifier, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdCreateViewAsOf> asOf, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar2, Miberia.AnsiSql.AST.ISqlQuery queryExpression, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlViewWith> viewWith, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOrderBy> orderBy, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar2, int __filler) : 
                base(queryExpression, 0)
        {
            Nil token = InitToken;
            {
                this.Lpar = lpar;
                this.Locking = locking;
                this.TemporalQualifier = temporalQualifier;
                this.AsOf = asOf;
                this.Lpar2 = lpar2;
                this.ViewWith = viewWith;
                this.OrderBy = orderBy;
                this.Rpar = rpar;
                this.Rpar2 = rpar2;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected TdViewQuery(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.TdLocking> locking, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdTimeOptionExpression> temporalQualifier, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdCreateViewAsOf> asOf, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar2, Miberia.AnsiSql.AST.ISqlQuery queryExpression, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlViewWith> viewWith, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOrderBy> orderBy, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar2) : 
                base(ref locationInfo, queryExpression)
        {
            Nil token = InitToken;
            {
                this.Lpar = lpar;
                this.Locking = locking;
                this.TemporalQualifier = temporalQualifier;
                this.AsOf = asOf;
                this.Lpar2 = lpar2;
                this.ViewWith = viewWith;
                this.OrderBy = orderBy;
                this.Rpar = rpar;
                this.Rpar2 = rpar2;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected TdViewQuery(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            Nil token = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdViewQuery(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
            Nil token = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdViewQuery(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            Nil token = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdViewQuery(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
            Nil token = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.ViewQuery;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Lpar.Fill(ref slot);
                case 1:
                    return Locking.Fill(ref slot);
                case 2:
                    return TemporalQualifier.Fill(ref slot);
                case 3:
                    return AsOf.Fill(ref slot);
                case 4:
                    return Lpar2.Fill(ref slot);
                case 5:
                    return slot.Fill((Zenletia.Common.AST.ICompound)this.QueryExpression);
                case 6:
                    return ViewWith.Fill(ref slot);
                case 7:
                    return OrderBy.Fill(ref slot);
                case 8:
                    return Rpar.Fill(ref slot);
                case 9:
                    return Rpar2.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 10;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdViewQuery, TdViewQuery.Builder>
        {
            protected override TdViewQuery CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdViewQuery(ref location);
            }
            
            protected override TdViewQuery CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdViewQuery(text);
            }
            
            public override TdViewQuery.Builder CreateBuilder(TdViewQuery node)
            {
                return new TdViewQuery.Builder(node);
            }
        }
        
        private static TdViewQuery.NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdViewQuery, TdViewQuery.Builder> Factory
        {
            get
            {
                return (TdViewQuery.factory) ?? (factory = new TdViewQuery.NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        public TdViewQuery Copy(bool? lpar = null, Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.TdLocking> locking = null, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdTimeOptionExpression>? temporalQualifier = null, Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdCreateViewAsOf>? asOf = null, bool? lpar2 = null, Miberia.AnsiSql.AST.ISqlQuery queryExpression = null, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlViewWith>? viewWith = null, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOrderBy>? orderBy = null, bool? rpar = null, bool? rpar2 = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdEmit.Instance.CreateViewQuery(lpar == null ? Lpar : (lpar.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)((Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar) : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)(Zenletia.Common.AST.Option.Empty)), locking ?? Locking, temporalQualifier == null ? TemporalQualifier : temporalQualifier.Value, asOf == null ? AsOf : asOf.Value, lpar2 == null ? Lpar2 : (lpar2.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)((Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Lpar) : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)(Zenletia.Common.AST.Option.Empty)), queryExpression == null ? this.QueryExpression : queryExpression, viewWith == null ? ViewWith : viewWith.Value, orderBy == null ? OrderBy : orderBy.Value, rpar == null ? Rpar : (rpar.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)((Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar) : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)(Zenletia.Common.AST.Option.Empty)), rpar2 == null ? Rpar2 : (rpar2.Value ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)((Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Rpar) : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)(Zenletia.Common.AST.Option.Empty)));
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdViewQuery>
        {
            public override long Key
            {
                get
                {
                    return TdViewQuery.uniqueKey;
                }
            }
            
            protected override void WriteChildren(TdViewQuery node, SerializerContext ctx)
            {
                node.Lpar.Serialize(ctx);
                node.Locking.Serialize(ctx);
                node.TemporalQualifier.Serialize(ctx);
                node.AsOf.Serialize(ctx);
                node.Lpar2.Serialize(ctx);
                ctx.Write(node.QueryExpression);
                node.ViewWith.Serialize(ctx);
                node.OrderBy.Serialize(ctx);
                node.Rpar.Serialize(ctx);
                node.Rpar2.Serialize(ctx);
            }
            
            protected override TdViewQuery CreateObject(SerializerContext ctx)
            {
                return new TdViewQuery(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.TdLocking>.Read(ctx), Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdTimeOptionExpression>.Read(ctx), Zenletia.Common.AST.Option<Miberia.T12Data.Sql.Ast.TdCreateViewAsOf>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), (Miberia.AnsiSql.AST.ISqlQuery)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlViewWith>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlOrderBy>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateViewQuery(ctx.Apply(Lpar), ctx.Apply(Locking), ctx.Apply(TemporalQualifier), ctx.Apply(AsOf), ctx.Apply(Lpar2), ctx.Apply(QueryExpression), ctx.Apply(ViewWith), ctx.Apply(OrderBy), ctx.Apply(Rpar), ctx.Apply(Rpar2));
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdViewQuery>
        {
            public Builder(TdViewQuery origin = null) : 
                    base(origin)
            {
                if (origin is object)
                {
                    if (origin.Lpar.HasValue)
                    {
                        this.lpar = origin.Lpar.HasValue;
                    }
                    this.locking = origin.Locking;
                    if (origin.TemporalQualifier.HasValue)
                    {
                        this.temporalQualifier.Value = origin.TemporalQualifier.Value;
                    }
                    if (origin.AsOf.HasValue)
                    {
                        this.asOf.Value = origin.AsOf.Value;
                    }
                    if (origin.Lpar2.HasValue)
                    {
                        this.lpar2 = origin.Lpar2.HasValue;
                    }
                    this.queryExpression.Value = origin.QueryExpression;
                    if (origin.ViewWith.HasValue)
                    {
                        this.viewWith.Value = origin.ViewWith.Value;
                    }
                    if (origin.OrderBy.HasValue)
                    {
                        this.orderBy.Value = origin.OrderBy.Value;
                    }
                    if (origin.Rpar.HasValue)
                    {
                        this.rpar = origin.Rpar.HasValue;
                    }
                    if (origin.Rpar2.HasValue)
                    {
                        this.rpar2 = origin.Rpar2.HasValue;
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdConstants.ViewQuery;
                }
            }
            private bool? lpar;
            
            public bool? Lpar
            {
                get
                {
                    return this.lpar;
                }
                set
                {
                    this.lpar = value;
                    SetModified();
                }
            }
            
            private Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.TdLocking> locking;
            private Zenletia.Common.AST.SequenceBuilder<Miberia.T12Data.Sql.Ast.TdLocking> lockingBuilder;
            
            public Zenletia.Common.AST.SequenceBuilder<Miberia.T12Data.Sql.Ast.TdLocking> LockingBuilder
            {
                get
                {
                    return (lockingBuilder) ?? (lockingBuilder = CreateSequenceBuilder(locking));
                }
            }
            
            public Zenletia.Common.AST.Sequence<Miberia.T12Data.Sql.Ast.TdLocking> Locking
            {
                get
                {
                    return this.locking;
                }
                set
                {
                    this.locking = value;
                    SetModified();
                    lockingBuilder = null;
                }
            }
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.T12Data.Sql.Ast.TdTimeOptionExpression> temporalQualifier;
            
            public Miberia.T12Data.Sql.Ast.TdTimeOptionExpression TemporalQualifier
            {
                get
                {
                    return this.temporalQualifier.Value;
                }
                set
                {
                    this.temporalQualifier.SetValue(value, this);
                }
            }
            
            public TBuilder GetTemporalQualifierBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.T12Data.Sql.Ast.TdTimeOptionExpression where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.T12Data.Sql.Ast.TdTimeOptionExpression, TNode, TBuilder>(factory, ref this.temporalQualifier);
            }
            
            public void SetTemporalQualifierBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.T12Data.Sql.Ast.TdTimeOptionExpression
            {
                this.temporalQualifier.SetBuilder((Zenletia.Common.AST.IAstBuilder<Miberia.T12Data.Sql.Ast.TdTimeOptionExpression>)builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<Miberia.T12Data.Sql.Ast.TdTimeOptionExpression> GetTemporalQualifierSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (TdViewQuery.Builder builder) => { 
                    ref var res = ref builder.temporalQualifier;
                    return ref res;
                 });
            }
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.T12Data.Sql.Ast.TdCreateViewAsOf> asOf;
            
            public Miberia.T12Data.Sql.Ast.TdCreateViewAsOf AsOf
            {
                get
                {
                    return this.asOf.Value;
                }
                set
                {
                    this.asOf.SetValue(value, this);
                }
            }
            
            public TBuilder GetAsOfBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.T12Data.Sql.Ast.TdCreateViewAsOf where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.T12Data.Sql.Ast.TdCreateViewAsOf, TNode, TBuilder>(factory, ref this.asOf);
            }
            
            public Miberia.T12Data.Sql.Ast.TdCreateViewAsOf.Builder GetAsOfBuilder()
            {
                return this.GetAsOfBuilder((Zenletia.Common.AST.IBuilderFactory<TdCreateViewAsOf, TdCreateViewAsOf.Builder>)TdCreateViewAsOf.Factory);
            }
            
            public void SetAsOfBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.T12Data.Sql.Ast.TdCreateViewAsOf
            {
                this.asOf.SetBuilder((Zenletia.Common.AST.IAstBuilder<Miberia.T12Data.Sql.Ast.TdCreateViewAsOf>)builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<Miberia.T12Data.Sql.Ast.TdCreateViewAsOf> GetAsOfSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (TdViewQuery.Builder builder) => { 
                    ref var res = ref builder.asOf;
                    return ref res;
                 });
            }
            private bool? lpar2;
            
            public bool? Lpar2
            {
                get
                {
                    return this.lpar2;
                }
                set
                {
                    this.lpar2 = value;
                    SetModified();
                }
            }
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.ISqlQuery> queryExpression;
            
            public Miberia.AnsiSql.AST.ISqlQuery QueryExpression
            {
                get
                {
                    return this.queryExpression.Value;
                }
                set
                {
                    this.queryExpression.SetValue(value ?? throw new System.ArgumentNullException("value", "QueryExpression value can't be null."), this);
                }
            }
            
            public TBuilder GetQueryExpressionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlQuery where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.ISqlQuery, TNode, TBuilder>(factory, ref this.queryExpression);
            }
            
            public void SetQueryExpressionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : class, ISqlQuery
            {
                this.queryExpression.SetBuilder((Zenletia.Common.AST.IAstBuilder<Miberia.AnsiSql.AST.ISqlQuery>)builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.ISqlQuery> GetQueryExpressionSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (TdViewQuery.Builder builder) => { 
                    ref var res = ref builder.queryExpression;
                    return ref res;
                 });
            }
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlViewWith> viewWith;
            
            public Miberia.AnsiSql.AST.SqlViewWith ViewWith
            {
                get
                {
                    return this.viewWith.Value;
                }
                set
                {
                    this.viewWith.SetValue(value, this);
                }
            }
            
            public TBuilder GetViewWithBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlViewWith where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlViewWith, TNode, TBuilder>(factory, ref this.viewWith);
            }
            
            public void SetViewWithBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlViewWith
            {
                this.viewWith.SetBuilder((Zenletia.Common.AST.IAstBuilder<Miberia.AnsiSql.AST.SqlViewWith>)builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlViewWith> GetViewWithSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (TdViewQuery.Builder builder) => { 
                    ref var res = ref builder.viewWith;
                    return ref res;
                 });
            }
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlOrderBy> orderBy;
            
            public Miberia.AnsiSql.AST.SqlOrderBy OrderBy
            {
                get
                {
                    return this.orderBy.Value;
                }
                set
                {
                    this.orderBy.SetValue(value, this);
                }
            }
            
            public TBuilder GetOrderByBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlOrderBy where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlOrderBy, TNode, TBuilder>(factory, ref this.orderBy);
            }
            
            public Miberia.AnsiSql.AST.SqlOrderBy.Builder GetOrderByBuilder()
            {
                return this.GetOrderByBuilder((Zenletia.Common.AST.IBuilderFactory<SqlOrderBy, SqlOrderBy.Builder>)SqlOrderBy.Factory);
            }
            
            public void SetOrderByBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlOrderBy
            {
                this.orderBy.SetBuilder((Zenletia.Common.AST.IAstBuilder<Miberia.AnsiSql.AST.SqlOrderBy>)builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlOrderBy> GetOrderBySlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (TdViewQuery.Builder builder) => { 
                    ref var res = ref builder.orderBy;
                    return ref res;
                 });
            }
            private bool? rpar;
            
            public bool? Rpar
            {
                get
                {
                    return this.rpar;
                }
                set
                {
                    this.rpar = value;
                    SetModified();
                }
            }
            private bool? rpar2;
            
            public bool? Rpar2
            {
                get
                {
                    return this.rpar2;
                }
                set
                {
                    this.rpar2 = value;
                    SetModified();
                }
            }
            
            protected override TdViewQuery BuildImpl()
            {
                if (Origin is object)
                {
                    return Origin.Copy(lpar, lockingBuilder?.Build() ?? locking, Zenletia.Common.AST.Option.New<Miberia.T12Data.Sql.Ast.TdTimeOptionExpression>(((Zenletia.Common.AST.IBuilder<Miberia.T12Data.Sql.Ast.TdTimeOptionExpression>)temporalQualifier.Builder)?.Build() ?? temporalQualifier.Value), Zenletia.Common.AST.Option.New<Miberia.T12Data.Sql.Ast.TdCreateViewAsOf>(((Zenletia.Common.AST.IBuilder<Miberia.T12Data.Sql.Ast.TdCreateViewAsOf>)asOf.Builder)?.Build() ?? asOf.Value), lpar2, queryExpression.GetValue(), Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlViewWith>(((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlViewWith>)viewWith.Builder)?.Build() ?? viewWith.Value), Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlOrderBy>(((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlOrderBy>)orderBy.Builder)?.Build() ?? orderBy.Value), rpar, rpar2, CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.ViewQuery(queryExpression.GetValue(), lpar, lockingBuilder?.Build() ?? locking, ((Zenletia.Common.AST.IBuilder<Miberia.T12Data.Sql.Ast.TdTimeOptionExpression>)temporalQualifier.Builder)?.Build() ?? temporalQualifier.Value, ((Zenletia.Common.AST.IBuilder<Miberia.T12Data.Sql.Ast.TdCreateViewAsOf>)asOf.Builder)?.Build() ?? asOf.Value, lpar2, ((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlViewWith>)viewWith.Builder)?.Build() ?? viewWith.Value, ((Zenletia.Common.AST.IBuilder<Miberia.AnsiSql.AST.SqlOrderBy>)orderBy.Builder)?.Build() ?? orderBy.Value, rpar, rpar2, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
