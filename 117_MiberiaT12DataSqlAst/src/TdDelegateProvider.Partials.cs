using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Provides the set of strongly-typed nested delegates for each concrete
    /// <see cref="TdNode"/> in the Teradata AST.
    /// </summary>
    [DelegateProviderRoot(1, 871)]
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        //TdUsingPhaseDelegate BeforeChildren UsingPhase
        [DelegateRequest(1, 183, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUsingPhase(TdUsingPhase node, TContext ctx)
        {BeforeChildrenCompound(node, ctx);}
        //TdUsingPhaseDelegate AfterChildren UsingPhase
        [DelegateRequest(1, 183, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUsingPhase(TdUsingPhase node, TContext ctx)
        {AfterChildrenCompound(node, ctx);}
        //TdUsingPhaseDelegate enterNode UsingPhase
        [DelegateRequest(1, 183, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUsingPhase(TdUsingPhase node, TContext ctx)
        {EnterNodeCompound(node, ctx);}
        //TdUsingPhaseDelegate exitNode UsingPhase
        [DelegateRequest(1, 183, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUsingPhase(TdUsingPhase node, TContext ctx)
        {ExitNodeCompound(node, ctx);}
        //TdNameOnOptionDelegate Visit NameOnOption
        [DelegateRequest(1, 184, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitNameOnOption(TdNameOnOption node, TContext ctx)
        {VisitOnOption(node, ctx);}
        //TdNameOnOptionDelegate BeforeChildren NameOnOption
        [DelegateRequest(1, 184, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNameOnOption(TdNameOnOption node, TContext ctx)
        {BeforeChildrenOnOption(node, ctx);}
        //TdNameOnOptionDelegate AfterChildren NameOnOption
        [DelegateRequest(1, 184, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNameOnOption(TdNameOnOption node, TContext ctx)
        {AfterChildrenOnOption(node, ctx);}
        //TdNameOnOptionDelegate enterNode NameOnOption
        [DelegateRequest(1, 184, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNameOnOption(TdNameOnOption node, TContext ctx)
        {EnterNodeOnOption(node, ctx);}
        //TdNameOnOptionDelegate exitNode NameOnOption
        [DelegateRequest(1, 184, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNameOnOption(TdNameOnOption node, TContext ctx)
        {ExitNodeOnOption(node, ctx);}
        //TdQueryOnOptionDelegate Visit QueryOnOption
        [DelegateRequest(1, 185, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitQueryOnOption(TdQueryOnOption node, TContext ctx)
        {VisitOnOption(node, ctx);}
        //TdQueryOnOptionDelegate BeforeChildren QueryOnOption
        [DelegateRequest(1, 185, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenQueryOnOption(TdQueryOnOption node, TContext ctx)
        {BeforeChildrenOnOption(node, ctx);}
        //TdQueryOnOptionDelegate AfterChildren QueryOnOption
        [DelegateRequest(1, 185, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenQueryOnOption(TdQueryOnOption node, TContext ctx)
        {AfterChildrenOnOption(node, ctx);}
        //TdQueryOnOptionDelegate enterNode QueryOnOption
        [DelegateRequest(1, 185, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeQueryOnOption(TdQueryOnOption node, TContext ctx)
        {EnterNodeOnOption(node, ctx);}
        //TdQueryOnOptionDelegate exitNode QueryOnOption
        [DelegateRequest(1, 185, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeQueryOnOption(TdQueryOnOption node, TContext ctx)
        {ExitNodeOnOption(node, ctx);}
        //TdWindowUDFDelegate Visit WindowUDF
        [DelegateRequest(1, 186, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitWindowUDF(TdWindowUDF node, TContext ctx)
        {VisitExpr(node, ctx);}
        //TdWindowUDFDelegate BeforeChildren WindowUDF
        [DelegateRequest(1, 186, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWindowUDF(TdWindowUDF node, TContext ctx)
        {BeforeChildrenExpr(node, ctx);}
        //TdWindowUDFDelegate AfterChildren WindowUDF
        [DelegateRequest(1, 186, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWindowUDF(TdWindowUDF node, TContext ctx)
        {AfterChildrenExpr(node, ctx);}
        //TdWindowUDFDelegate enterNode WindowUDF
        [DelegateRequest(1, 186, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWindowUDF(TdWindowUDF node, TContext ctx)
        {EnterNodeExpr(node, ctx);}
        //TdWindowUDFDelegate exitNode WindowUDF
        [DelegateRequest(1, 186, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWindowUDF(TdWindowUDF node, TContext ctx)
        {ExitNodeExpr(node, ctx);}
        //TdStripKeywordDelegate Visit StripKeyword
        [DelegateRequest(1, 187, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitStripKeyword(TdStripKeyword node, TContext ctx)
        {VisitPreserveOrStrip(node, ctx);}
        //TdStripKeywordDelegate BeforeChildren StripKeyword
        [DelegateRequest(1, 187, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStripKeyword(TdStripKeyword node, TContext ctx)
        {BeforeChildrenPreserveOrStrip(node, ctx);}
        //TdStripKeywordDelegate AfterChildren StripKeyword
        [DelegateRequest(1, 187, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStripKeyword(TdStripKeyword node, TContext ctx)
        {AfterChildrenPreserveOrStrip(node, ctx);}
        //TdStripKeywordDelegate enterNode StripKeyword
        [DelegateRequest(1, 187, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStripKeyword(TdStripKeyword node, TContext ctx)
        {EnterNodePreserveOrStrip(node, ctx);}
        //TdStripKeywordDelegate exitNode StripKeyword
        [DelegateRequest(1, 187, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStripKeyword(TdStripKeyword node, TContext ctx)
        {ExitNodePreserveOrStrip(node, ctx);}
        //TdPreserveKeywordDelegate Visit PreserveKeyword
        [DelegateRequest(1, 188, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitPreserveKeyword(TdPreserveKeyword node, TContext ctx)
        {VisitPreserveOrStrip(node, ctx);}
        //TdPreserveKeywordDelegate BeforeChildren PreserveKeyword
        [DelegateRequest(1, 188, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPreserveKeyword(TdPreserveKeyword node, TContext ctx)
        {BeforeChildrenPreserveOrStrip(node, ctx);}
        //TdPreserveKeywordDelegate AfterChildren PreserveKeyword
        [DelegateRequest(1, 188, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPreserveKeyword(TdPreserveKeyword node, TContext ctx)
        {AfterChildrenPreserveOrStrip(node, ctx);}
        //TdPreserveKeywordDelegate enterNode PreserveKeyword
        [DelegateRequest(1, 188, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodePreserveKeyword(TdPreserveKeyword node, TContext ctx)
        {EnterNodePreserveOrStrip(node, ctx);}
        //TdPreserveKeywordDelegate exitNode PreserveKeyword
        [DelegateRequest(1, 188, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodePreserveKeyword(TdPreserveKeyword node, TContext ctx)
        {ExitNodePreserveOrStrip(node, ctx);}
        //TdXmlAggDelegate Visit XmlAgg
        [DelegateRequest(1, 189, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitXmlAgg(TdXmlAgg node, TContext ctx)
        {VisitXmlFunction(node, ctx);}
        //TdXmlAggDelegate BeforeChildren XmlAgg
        [DelegateRequest(1, 189, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlAgg(TdXmlAgg node, TContext ctx)
        {BeforeChildrenXmlFunction(node, ctx);}
        //TdXmlAggDelegate AfterChildren XmlAgg
        [DelegateRequest(1, 189, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlAgg(TdXmlAgg node, TContext ctx)
        {AfterChildrenXmlFunction(node, ctx);}
        //TdXmlAggDelegate enterNode XmlAgg
        [DelegateRequest(1, 189, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlAgg(TdXmlAgg node, TContext ctx)
        {EnterNodeXmlFunction(node, ctx);}
        //TdXmlAggDelegate exitNode XmlAgg
        [DelegateRequest(1, 189, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlAgg(TdXmlAgg node, TContext ctx)
        {ExitNodeXmlFunction(node, ctx);}
        //TdXmlCommonFunctionsDelegate Visit XmlCommonFunctions
        [DelegateRequest(1, 190, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitXmlCommonFunctions(TdXmlCommonFunctions node, TContext ctx)
        {VisitExpr(node, ctx);}
        //TdXmlCommonFunctionsDelegate BeforeChildren XmlCommonFunctions
        [DelegateRequest(1, 190, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlCommonFunctions(TdXmlCommonFunctions node, TContext ctx)
        {BeforeChildrenExpr(node, ctx);}
        //TdXmlCommonFunctionsDelegate AfterChildren XmlCommonFunctions
        [DelegateRequest(1, 190, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlCommonFunctions(TdXmlCommonFunctions node, TContext ctx)
        {AfterChildrenExpr(node, ctx);}
        //TdXmlCommonFunctionsDelegate enterNode XmlCommonFunctions
        [DelegateRequest(1, 190, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlCommonFunctions(TdXmlCommonFunctions node, TContext ctx)
        {EnterNodeExpr(node, ctx);}
        //TdXmlCommonFunctionsDelegate exitNode XmlCommonFunctions
        [DelegateRequest(1, 190, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlCommonFunctions(TdXmlCommonFunctions node, TContext ctx)
        {ExitNodeExpr(node, ctx);}
        //TdXmlElementDelegate Visit XmlElement
        [DelegateRequest(1, 191, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitXmlElement(TdXmlElement node, TContext ctx)
        {VisitExpr(node, ctx);}
        //TdXmlElementDelegate BeforeChildren XmlElement
        [DelegateRequest(1, 191, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlElement(TdXmlElement node, TContext ctx)
        {BeforeChildrenExpr(node, ctx);}
        //TdXmlElementDelegate AfterChildren XmlElement
        [DelegateRequest(1, 191, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlElement(TdXmlElement node, TContext ctx)
        {AfterChildrenExpr(node, ctx);}
        //TdXmlElementDelegate enterNode XmlElement
        [DelegateRequest(1, 191, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlElement(TdXmlElement node, TContext ctx)
        {EnterNodeExpr(node, ctx);}
        //TdXmlElementDelegate exitNode XmlElement
        [DelegateRequest(1, 191, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlElement(TdXmlElement node, TContext ctx)
        {ExitNodeExpr(node, ctx);}
        //TdXmlForestDelegate Visit XmlForest
        [DelegateRequest(1, 192, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitXmlForest(TdXmlForest node, TContext ctx)
        {VisitExpr(node, ctx);}
        //TdXmlForestDelegate BeforeChildren XmlForest
        [DelegateRequest(1, 192, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlForest(TdXmlForest node, TContext ctx)
        {BeforeChildrenExpr(node, ctx);}
        //TdXmlForestDelegate AfterChildren XmlForest
        [DelegateRequest(1, 192, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlForest(TdXmlForest node, TContext ctx)
        {AfterChildrenExpr(node, ctx);}
        //TdXmlForestDelegate enterNode XmlForest
        [DelegateRequest(1, 192, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlForest(TdXmlForest node, TContext ctx)
        {EnterNodeExpr(node, ctx);}
        //TdXmlForestDelegate exitNode XmlForest
        [DelegateRequest(1, 192, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlForest(TdXmlForest node, TContext ctx)
        {ExitNodeExpr(node, ctx);}
        //TdXmlParseDelegate Visit XmlParse
        [DelegateRequest(1, 193, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitXmlParse(TdXmlParse node, TContext ctx)
        {VisitExpr(node, ctx);}
        //TdXmlParseDelegate BeforeChildren XmlParse
        [DelegateRequest(1, 193, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlParse(TdXmlParse node, TContext ctx)
        {BeforeChildrenExpr(node, ctx);}
        //TdXmlParseDelegate AfterChildren XmlParse
        [DelegateRequest(1, 193, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlParse(TdXmlParse node, TContext ctx)
        {AfterChildrenExpr(node, ctx);}
        //TdXmlParseDelegate enterNode XmlParse
        [DelegateRequest(1, 193, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlParse(TdXmlParse node, TContext ctx)
        {EnterNodeExpr(node, ctx);}
        //TdXmlParseDelegate exitNode XmlParse
        [DelegateRequest(1, 193, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlParse(TdXmlParse node, TContext ctx)
        {ExitNodeExpr(node, ctx);}
        //TdXmlQueryDelegate Visit XmlQuery
        [DelegateRequest(1, 194, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitXmlQuery(TdXmlQuery node, TContext ctx)
        {VisitXmlQuery((SqlXmlQuery)node, ctx);}
        //TdXmlQueryDelegate BeforeChildren XmlQuery
        [DelegateRequest(1, 194, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlQuery(TdXmlQuery node, TContext ctx)
        {BeforeChildrenXmlQuery((SqlXmlQuery)node, ctx);}
        //TdXmlQueryDelegate AfterChildren XmlQuery
        [DelegateRequest(1, 194, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlQuery(TdXmlQuery node, TContext ctx)
        {AfterChildrenXmlQuery((SqlXmlQuery)node, ctx);}
        //TdXmlQueryDelegate enterNode XmlQuery
        [DelegateRequest(1, 194, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlQuery(TdXmlQuery node, TContext ctx)
        {EnterNodeXmlQuery((SqlXmlQuery)node, ctx);}
        //TdXmlQueryDelegate exitNode XmlQuery
        [DelegateRequest(1, 194, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlQuery(TdXmlQuery node, TContext ctx)
        {ExitNodeXmlQuery((SqlXmlQuery)node, ctx);}
        //TdXmlSerializeDelegate Visit XmlSerialize
        [DelegateRequest(1, 195, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitXmlSerialize(TdXmlSerialize node, TContext ctx)
        {VisitExpr(node, ctx);}
        //TdXmlSerializeDelegate BeforeChildren XmlSerialize
        [DelegateRequest(1, 195, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlSerialize(TdXmlSerialize node, TContext ctx)
        {BeforeChildrenExpr(node, ctx);}
        //TdXmlSerializeDelegate AfterChildren XmlSerialize
        [DelegateRequest(1, 195, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlSerialize(TdXmlSerialize node, TContext ctx)
        {AfterChildrenExpr(node, ctx);}
        //TdXmlSerializeDelegate enterNode XmlSerialize
        [DelegateRequest(1, 195, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlSerialize(TdXmlSerialize node, TContext ctx)
        {EnterNodeExpr(node, ctx);}
        //TdXmlSerializeDelegate exitNode XmlSerialize
        [DelegateRequest(1, 195, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlSerialize(TdXmlSerialize node, TContext ctx)
        {ExitNodeExpr(node, ctx);}
        //TdXmlValidateDelegate Visit XmlValidate
        [DelegateRequest(1, 196, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitXmlValidate(TdXmlValidate node, TContext ctx)
        {VisitExpr(node, ctx);}
        //TdXmlValidateDelegate BeforeChildren XmlValidate
        [DelegateRequest(1, 196, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlValidate(TdXmlValidate node, TContext ctx)
        {BeforeChildrenExpr(node, ctx);}
        //TdXmlValidateDelegate AfterChildren XmlValidate
        [DelegateRequest(1, 196, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlValidate(TdXmlValidate node, TContext ctx)
        {AfterChildrenExpr(node, ctx);}
        //TdXmlValidateDelegate enterNode XmlValidate
        [DelegateRequest(1, 196, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlValidate(TdXmlValidate node, TContext ctx)
        {EnterNodeExpr(node, ctx);}
        //TdXmlValidateDelegate exitNode XmlValidate
        [DelegateRequest(1, 196, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlValidate(TdXmlValidate node, TContext ctx)
        {ExitNodeExpr(node, ctx);}
        //TdAbortSessionDelegate Visit AbortSession
        [DelegateRequest(1, 197, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitAbortSession(TdAbortSession node, TContext ctx)
        {VisitCompound(node, ctx);}
        //TdAbortSessionDelegate BeforeChildren AbortSession
        [DelegateRequest(1, 197, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAbortSession(TdAbortSession node, TContext ctx)
        {BeforeChildrenCompound(node, ctx);}
        //TdAbortSessionDelegate AfterChildren AbortSession
        [DelegateRequest(1, 197, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAbortSession(TdAbortSession node, TContext ctx)
        {AfterChildrenCompound(node, ctx);}
        //TdAbortSessionDelegate enterNode AbortSession
        [DelegateRequest(1, 197, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAbortSession(TdAbortSession node, TContext ctx)
        {EnterNodeCompound(node, ctx);}
        //TdAbortSessionDelegate exitNode AbortSession
        [DelegateRequest(1, 197, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAbortSession(TdAbortSession node, TContext ctx)
        {ExitNodeCompound(node, ctx);}
        //TdCheckpointGrantDelegate Visit CheckpointGrant
        [DelegateRequest(1, 198, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitCheckpointGrant(TdCheckpointGrant node, TContext ctx)
        {VisitCompound(node, ctx);}
        //TdCheckpointGrantDelegate BeforeChildren CheckpointGrant
        [DelegateRequest(1, 198, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCheckpointGrant(TdCheckpointGrant node, TContext ctx)
        {BeforeChildrenCompound(node, ctx);}
        //TdCheckpointGrantDelegate AfterChildren CheckpointGrant
        [DelegateRequest(1, 198, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCheckpointGrant(TdCheckpointGrant node, TContext ctx)
        {AfterChildrenCompound(node, ctx);}
        //TdCheckpointGrantDelegate enterNode CheckpointGrant
        [DelegateRequest(1, 198, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCheckpointGrant(TdCheckpointGrant node, TContext ctx)
        {EnterNodeCompound(node, ctx);}
        //TdCheckpointGrantDelegate exitNode CheckpointGrant
        [DelegateRequest(1, 198, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCheckpointGrant(TdCheckpointGrant node, TContext ctx)
        {ExitNodeCompound(node, ctx);}
    }
}
