using System.Runtime.CompilerServices;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// Base class defining the delegate provider (Knowledge)
    /// for the SnowFlake.Script language model.
    /// </summary>
    /// <typeparam name="TContext">
    /// The custom state object that will be passed to all the nodes 
    /// when visiting</typeparam>
    public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region ArrayType

        /// 72
        /// <summary>Allows specialization of the postaction ExitNodeArrayType</summary>
        [DelegateRequest(72, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArrayType(SfArrayType node, TContext ctx) => ExitNodeDataType(node, ctx);
        #endregion // ArrayType

        #region ObjectType

        /// 73
        /// <summary>Allows specialization of the checkaction VisitObjectType</summary>
        [DelegateRequest(73, VisitorRequest.Visit)]
        protected virtual void VisitObjectType(SfObjectType node, TContext ctx) =>  VisitDataType(node, ctx);

        /// 73
        /// <summary>Allows specialization of the preaction BeforeChildrenObjectType</summary>
        [DelegateRequest(73, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenObjectType(SfObjectType node, TContext ctx) => BeforeChildrenDataType(node, ctx);

        /// 73
        /// <summary>Allows specialization of the postaction AfterChildrenObjectType</summary>
        [DelegateRequest(73, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenObjectType(SfObjectType node, TContext ctx) => AfterChildrenDataType(node, ctx);

        /// 73
        /// <summary>Allows specialization of the preaction EnterNodeObjectType</summary>
        [DelegateRequest(73, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeObjectType(SfObjectType node, TContext ctx) => EnterNodeDataType(node, ctx);

        /// 73
        /// <summary>Allows specialization of the postaction ExitNodeObjectType</summary>
        [DelegateRequest(73, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeObjectType(SfObjectType node, TContext ctx) => ExitNodeDataType(node, ctx);
        #endregion // ObjectType

        #region TableDataType

        /// 74
        /// <summary>Allows specialization of the checkaction VisitTableDataType</summary>
        [DelegateRequest(74, VisitorRequest.Visit)]
        protected virtual void VisitTableDataType(SfTableDataType node, TContext ctx) => VisitDataType(node, ctx);

        /// 74
        /// <summary>Allows specialization of the preaction BeforeChildrenTableDataType</summary>
        [DelegateRequest(74, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableDataType(SfTableDataType node, TContext ctx) => BeforeChildrenDataType(node, ctx);

        /// 74
        /// <summary>Allows specialization of the postaction AfterChildrenTableDataType</summary>
        [DelegateRequest(74, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableDataType(SfTableDataType node, TContext ctx) => AfterChildrenDataType(node, ctx);

        /// 74
        /// <summary>Allows specialization of the preaction EnterNodeTableDataType</summary>
        [DelegateRequest(74, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableDataType(SfTableDataType node, TContext ctx) => EnterNodeDataType(node, ctx);

        /// 74
        /// <summary>Allows specialization of the postaction ExitNodeTableDataType</summary>
        [DelegateRequest(74, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableDataType(SfTableDataType node, TContext ctx) => ExitNodeDataType(node, ctx);
        #endregion // TableDataType

        #region BinaryType

        /// 75
        /// <summary>Allows specialization of the checkaction VisitBinaryType</summary>
        [DelegateRequest(75, VisitorRequest.Visit)]
        protected virtual void VisitBinaryType(SfBinaryType node, TContext ctx) => VisitDataType(node, ctx);

        /// 75
        /// <summary>Allows specialization of the preaction BeforeChildrenBinaryType</summary>
        [DelegateRequest(75, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBinaryType(SfBinaryType node, TContext ctx) => BeforeChildrenDataType(node, ctx);

        /// 75
        /// <summary>Allows specialization of the postaction AfterChildrenBinaryType</summary>
        [DelegateRequest(75, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBinaryType(SfBinaryType node, TContext ctx) => AfterChildrenDataType(node, ctx);

        /// 75
        /// <summary>Allows specialization of the preaction EnterNodeBinaryType</summary>
        [DelegateRequest(75, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBinaryType(SfBinaryType node, TContext ctx) => EnterNodeDataType(node, ctx);

        /// 75
        /// <summary>Allows specialization of the postaction ExitNodeBinaryType</summary>
        [DelegateRequest(75, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBinaryType(SfBinaryType node, TContext ctx) => ExitNodeDataType(node, ctx);
        #endregion // BinaryType

        #region StringType

        /// 76
        /// <summary>Allows specialization of the checkaction VisitStringType</summary>
        [DelegateRequest(76, VisitorRequest.Visit)]
        protected virtual void VisitStringType(SfStringType node, TContext ctx) => VisitDataType(node, ctx);

        /// 76
        /// <summary>Allows specialization of the preaction BeforeChildrenStringType</summary>
        [DelegateRequest(76, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenStringType(SfStringType node, TContext ctx) => BeforeChildrenDataType(node, ctx);

        /// 76
        /// <summary>Allows specialization of the postaction AfterChildrenStringType</summary>
        [DelegateRequest(76, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenStringType(SfStringType node, TContext ctx) => AfterChildrenDataType(node, ctx);

        /// 76
        /// <summary>Allows specialization of the preaction EnterNodeStringType</summary>
        [DelegateRequest(76, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeStringType(SfStringType node, TContext ctx) => EnterNodeDataType(node, ctx);

        /// 76
        /// <summary>Allows specialization of the postaction ExitNodeStringType</summary>
        [DelegateRequest(76, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeStringType(SfStringType node, TContext ctx) => ExitNodeDataType(node, ctx);
        #endregion // StringType

        #region TextType

        /// 77
        /// <summary>Allows specialization of the checkaction VisitTextType</summary>
        [DelegateRequest(77, VisitorRequest.Visit)]
        protected virtual void VisitTextType(SfTextType node, TContext ctx) => VisitDataType(node, ctx);

        /// 77
        /// <summary>Allows specialization of the preaction BeforeChildrenTextType</summary>
        [DelegateRequest(77, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTextType(SfTextType node, TContext ctx) => BeforeChildrenDataType(node, ctx);

        /// 77
        /// <summary>Allows specialization of the postaction AfterChildrenTextType</summary>
        [DelegateRequest(77, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTextType(SfTextType node, TContext ctx) => AfterChildrenDataType(node, ctx);

        /// 77
        /// <summary>Allows specialization of the preaction EnterNodeTextType</summary>
        [DelegateRequest(77, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTextType(SfTextType node, TContext ctx) => EnterNodeDataType(node, ctx);

        /// 77
        /// <summary>Allows specialization of the postaction ExitNodeTextType</summary>
        [DelegateRequest(77, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTextType(SfTextType node, TContext ctx) => ExitNodeDataType(node, ctx);
        #endregion // TextType

        #region DefineDatabase

        /// 78
        /// <summary>Allows specialization of the checkaction VisitDefineDatabase</summary>
        [DelegateRequest(78, VisitorRequest.Visit)]
        protected virtual void VisitDefineDatabase(SfDefineDatabase node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);

        /// 78
        /// <summary>Allows specialization of the preaction BeforeChildrenDefineDatabase</summary>
        [DelegateRequest(78, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefineDatabase(SfDefineDatabase node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);

        /// 78
        /// <summary>Allows specialization of the postaction AfterChildrenDefineDatabase</summary>
        [DelegateRequest(78, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefineDatabase(SfDefineDatabase node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);

        /// 78
        /// <summary>Allows specialization of the preaction EnterNodeDefineDatabase</summary>
        [DelegateRequest(78, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefineDatabase(SfDefineDatabase node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);

        /// 78
        /// <summary>Allows specialization of the postaction ExitNodeDefineDatabase</summary>
        [DelegateRequest(78, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefineDatabase(SfDefineDatabase node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);
        #endregion // DefineDatabase

        #region DefineDynamicTable

        /// 79
        /// <summary>Allows specialization of the checkaction VisitDefineDynamicTable</summary>
        [DelegateRequest(79, VisitorRequest.Visit)]
        protected virtual void VisitDefineDynamicTable(SfDefineDynamicTable node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);

        /// 79
        /// <summary>Allows specialization of the preaction BeforeChildrenDefineDynamicTable</summary>
        [DelegateRequest(79, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefineDynamicTable(SfDefineDynamicTable node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);

        /// 79
        /// <summary>Allows specialization of the postaction AfterChildrenDefineDynamicTable</summary>
        [DelegateRequest(79, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefineDynamicTable(SfDefineDynamicTable node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);

        /// 79
        /// <summary>Allows specialization of the preaction EnterNodeDefineDynamicTable</summary>
        [DelegateRequest(79, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefineDynamicTable(SfDefineDynamicTable node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);

        /// 79
        /// <summary>Allows specialization of the postaction ExitNodeDefineDynamicTable</summary>
        [DelegateRequest(79, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefineDynamicTable(SfDefineDynamicTable node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);
        #endregion // DefineDynamicTable

        #region DefineFunctionStart

        /// 80
        /// <summary>Allows specialization of the checkaction VisitDefineFunctionStart</summary>
        [DelegateRequest(80, VisitorRequest.Visit)]
        protected virtual void VisitDefineFunctionStart(SfDefineFunctionStart node, TContext ctx) => VisitFunctionDefinitionStart(node, ctx);

        /// 80
        /// <summary>Allows specialization of the preaction BeforeChildrenDefineFunctionStart</summary>
        [DelegateRequest(80, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefineFunctionStart(SfDefineFunctionStart node, TContext ctx) => BeforeChildrenFunctionDefinitionStart(node, ctx);

        /// 80
        /// <summary>Allows specialization of the postaction AfterChildrenDefineFunctionStart</summary>
        [DelegateRequest(80, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefineFunctionStart(SfDefineFunctionStart node, TContext ctx) => AfterChildrenFunctionDefinitionStart(node, ctx);

        /// 80
        /// <summary>Allows specialization of the preaction EnterNodeDefineFunctionStart</summary>
        [DelegateRequest(80, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefineFunctionStart(SfDefineFunctionStart node, TContext ctx) => EnterNodeFunctionDefinitionStart(node, ctx);

        /// 80
        /// <summary>Allows specialization of the postaction ExitNodeDefineFunctionStart</summary>
        [DelegateRequest(80, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefineFunctionStart(SfDefineFunctionStart node, TContext ctx) => ExitNodeFunctionDefinitionStart(node, ctx);
        #endregion // DefineFunctionStart

        #region DefineProcedureStart

        /// 81
        /// <summary>Allows specialization of the checkaction VisitDefineProcedureStart</summary>
        [DelegateRequest(81, VisitorRequest.Visit)]
        protected virtual void VisitDefineProcedureStart(SfDefineProcedureStart node, TContext ctx) => VisitProcedureStart(node, ctx);

        /// 81
        /// <summary>Allows specialization of the preaction BeforeChildrenDefineProcedureStart</summary>
        [DelegateRequest(81, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefineProcedureStart(SfDefineProcedureStart node, TContext ctx) => BeforeChildrenProcedureStart(node, ctx);

        /// 81
        /// <summary>Allows specialization of the postaction AfterChildrenDefineProcedureStart</summary>
        [DelegateRequest(81, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefineProcedureStart(SfDefineProcedureStart node, TContext ctx) => AfterChildrenProcedureStart(node, ctx);

        /// 81
        /// <summary>Allows specialization of the preaction EnterNodeDefineProcedureStart</summary>
        [DelegateRequest(81, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefineProcedureStart(SfDefineProcedureStart node, TContext ctx) => EnterNodeProcedureStart(node, ctx);

        /// 81
        /// <summary>Allows specialization of the postaction ExitNodeDefineProcedureStart</summary>
        [DelegateRequest(81, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefineProcedureStart(SfDefineProcedureStart node, TContext ctx) => ExitNodeProcedureStart(node, ctx);
        #endregion // DefineProcedureStart

        #region DefineSchema

        /// 82
        /// <summary>Allows specialization of the checkaction VisitDefineSchema</summary>
        [DelegateRequest(82, VisitorRequest.Visit)]
        protected virtual void VisitDefineSchema(SfDefineSchema node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);

        /// 82
        /// <summary>Allows specialization of the preaction BeforeChildrenDefineSchema</summary>
        [DelegateRequest(82, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefineSchema(SfDefineSchema node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);

        /// 82
        /// <summary>Allows specialization of the postaction AfterChildrenDefineSchema</summary>
        [DelegateRequest(82, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefineSchema(SfDefineSchema node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);

        /// 82
        /// <summary>Allows specialization of the preaction EnterNodeDefineSchema</summary>
        [DelegateRequest(82, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefineSchema(SfDefineSchema node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);

        /// 82
        /// <summary>Allows specialization of the postaction ExitNodeDefineSchema</summary>
        [DelegateRequest(82, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefineSchema(SfDefineSchema node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);
        #endregion // DefineSchema

        #region DefineSequence

        /// 83
        /// <summary>Allows specialization of the checkaction VisitDefineSequence</summary>
        [DelegateRequest(83, VisitorRequest.Visit)]
        protected virtual void VisitDefineSequence(SfDefineSequence node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);

        /// 83
        /// <summary>Allows specialization of the preaction BeforeChildrenDefineSequence</summary>
        [DelegateRequest(83, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefineSequence(SfDefineSequence node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);

        /// 83
        /// <summary>Allows specialization of the postaction AfterChildrenDefineSequence</summary>
        [DelegateRequest(83, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefineSequence(SfDefineSequence node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);

        /// 83
        /// <summary>Allows specialization of the preaction EnterNodeDefineSequence</summary>
        [DelegateRequest(83, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefineSequence(SfDefineSequence node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);

        /// 83
        /// <summary>Allows specialization of the postaction ExitNodeDefineSequence</summary>
        [DelegateRequest(83, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefineSequence(SfDefineSequence node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);
        #endregion // DefineSequence

        #region DefineStage

        /// 84
        /// <summary>Allows specialization of the checkaction VisitDefineStage</summary>
        [DelegateRequest(84, VisitorRequest.Visit)]
        protected virtual void VisitDefineStage(SfDefineStage node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);

        /// 84
        /// <summary>Allows specialization of the preaction BeforeChildrenDefineStage</summary>
        [DelegateRequest(84, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefineStage(SfDefineStage node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);

        /// 84
        /// <summary>Allows specialization of the postaction AfterChildrenDefineStage</summary>
        [DelegateRequest(84, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefineStage(SfDefineStage node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);

        /// 84
        /// <summary>Allows specialization of the preaction EnterNodeDefineStage</summary>
        [DelegateRequest(84, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefineStage(SfDefineStage node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);

        /// 84
        /// <summary>Allows specialization of the postaction ExitNodeDefineStage</summary>
        [DelegateRequest(84, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefineStage(SfDefineStage node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);
        #endregion // DefineStage

        #region DefineStream

        /// 85
        /// <summary>Allows specialization of the checkaction VisitDefineStream</summary>
        [DelegateRequest(85, VisitorRequest.Visit)]
        protected virtual void VisitDefineStream(SfDefineStream node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);

        /// 85
        /// <summary>Allows specialization of the preaction BeforeChildrenDefineStream</summary>
        [DelegateRequest(85, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefineStream(SfDefineStream node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);

        /// 85
        /// <summary>Allows specialization of the postaction AfterChildrenDefineStream</summary>
        [DelegateRequest(85, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefineStream(SfDefineStream node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);

        /// 85
        /// <summary>Allows specialization of the preaction EnterNodeDefineStream</summary>
        [DelegateRequest(85, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefineStream(SfDefineStream node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);

        /// 85
        /// <summary>Allows specialization of the postaction ExitNodeDefineStream</summary>
        [DelegateRequest(85, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefineStream(SfDefineStream node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);
        #endregion // DefineStream

        #region DefineTableStart

        /// 86
        /// <summary>Allows specialization of the checkaction VisitDefineTableStart</summary>
        [DelegateRequest(86, VisitorRequest.Visit)]
        protected virtual void VisitDefineTableStart(SfDefineTableStart node, TContext ctx) => VisitCompound(node, ctx);

        /// 86
        /// <summary>Allows specialization of the preaction BeforeChildrenDefineTableStart</summary>
        [DelegateRequest(86, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefineTableStart(SfDefineTableStart node, TContext ctx) => BeforeChildrenCompound(node, ctx);

        /// 86
        /// <summary>Allows specialization of the postaction AfterChildrenDefineTableStart</summary>
        [DelegateRequest(86, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefineTableStart(SfDefineTableStart node, TContext ctx) => AfterChildrenCompound(node, ctx);

        /// 86
        /// <summary>Allows specialization of the preaction EnterNodeDefineTableStart</summary>
        [DelegateRequest(86, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefineTableStart(SfDefineTableStart node, TContext ctx) => EnterNodeCompound(node, ctx);

        /// 86
        /// <summary>Allows specialization of the postaction ExitNodeDefineTableStart</summary>
        [DelegateRequest(86, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefineTableStart(SfDefineTableStart node, TContext ctx) => ExitNodeCompound(node, ctx);
        #endregion // DefineTableStart

        #region DefineViewStart

        /// 87
        /// <summary>Allows specialization of the checkaction VisitDefineViewStart</summary>
        [DelegateRequest(87, VisitorRequest.Visit)]
        protected virtual void VisitDefineViewStart(SfDefineViewStart node, TContext ctx) => VisitViewStart(node, ctx);

        /// 87
        /// <summary>Allows specialization of the preaction BeforeChildrenDefineViewStart</summary>
        [DelegateRequest(87, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDefineViewStart(SfDefineViewStart node, TContext ctx) => BeforeChildrenViewStart(node, ctx);

        /// 87
        /// <summary>Allows specialization of the postaction AfterChildrenDefineViewStart</summary>
        [DelegateRequest(87, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDefineViewStart(SfDefineViewStart node, TContext ctx) => AfterChildrenViewStart(node, ctx);

        /// 87
        /// <summary>Allows specialization of the preaction EnterNodeDefineViewStart</summary>
        [DelegateRequest(87, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDefineViewStart(SfDefineViewStart node, TContext ctx) => EnterNodeViewStart(node, ctx);

        /// 87
        /// <summary>Allows specialization of the postaction ExitNodeDefineViewStart</summary>
        [DelegateRequest(87, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDefineViewStart(SfDefineViewStart node, TContext ctx) => ExitNodeViewStart(node, ctx);
        #endregion // DefineViewStart

        #region CreateDynamicTable

        /// 88
        /// <summary>Allows specialization of the checkaction VisitCreateDynamicTable</summary>
        [DelegateRequest(88, VisitorRequest.Visit)]
        protected virtual void VisitCreateDynamicTable(SfCreateDynamicTable node, TContext ctx) => VisitDataDefinitionLanguage(node, ctx);

        /// 88
        /// <summary>Allows specialization of the preaction BeforeChildrenCreateDynamicTable</summary>
        [DelegateRequest(88, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateDynamicTable(SfCreateDynamicTable node, TContext ctx) => BeforeChildrenDataDefinitionLanguage(node, ctx);

        /// 88
        /// <summary>Allows specialization of the postaction AfterChildrenCreateDynamicTable</summary>
        [DelegateRequest(88, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateDynamicTable(SfCreateDynamicTable node, TContext ctx) => AfterChildrenDataDefinitionLanguage(node, ctx);

        /// 88
        /// <summary>Allows specialization of the preaction EnterNodeCreateDynamicTable</summary>
        [DelegateRequest(88, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateDynamicTable(SfCreateDynamicTable node, TContext ctx) => EnterNodeDataDefinitionLanguage(node, ctx);

        /// 88
        /// <summary>Allows specialization of the postaction ExitNodeCreateDynamicTable</summary>
        [DelegateRequest(88, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateDynamicTable(SfCreateDynamicTable node, TContext ctx) => ExitNodeDataDefinitionLanguage(node, ctx);
        #endregion // CreateDynamicTable
    }
}
