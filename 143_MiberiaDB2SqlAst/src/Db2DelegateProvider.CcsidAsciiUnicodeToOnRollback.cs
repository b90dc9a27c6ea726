using System.Collections.Immutable;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// User defined Block Before Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(102, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCcsidAsciiUnicode(Db2CcsidAsciiUnicode node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// User defined Block After Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(102, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCcsidAsciiUnicode(Db2CcsidAsciiUnicode node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// User defined Block Enter Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(102, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCcsidAsciiUnicode(Db2CcsidAsciiUnicode node, TContext ctx) { this.EnterNodeCompound(node, ctx); }

        /// <summary>
        /// User defined Block Exit Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(102, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCcsidAsciiUnicode(Db2CcsidAsciiUnicode node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// User defined Block Visit.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(103, VisitorRequest.Visit)]
        protected virtual void VisitCompressClause(Db2CompressClause node, TContext ctx) { this.VisitCompound(node, ctx); }

        /// <summary>
        /// User defined Block Before Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(103, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCompressClause(Db2CompressClause node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// User defined Block After Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(103, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCompressClause(Db2CompressClause node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// User defined Block Enter Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(103, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCompressClause(Db2CompressClause node, TContext ctx) { this.EnterNodeCompound(node, ctx); }

        /// <summary>
        /// User defined Block Exit Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(103, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCompressClause(Db2CompressClause node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// User defined Block Visit.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(104, VisitorRequest.Visit)]
        protected virtual void VisitCreateTableOptionsClause(Db2CreateTableOptionsClause node, TContext ctx) { this.VisitCompound(node, ctx); }

        /// <summary>
        /// User defined Block Before Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(104, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTableOptionsClause(Db2CreateTableOptionsClause node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// User defined Block After Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(104, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTableOptionsClause(Db2CreateTableOptionsClause node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// User defined Block Enter Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(104, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTableOptionsClause(Db2CreateTableOptionsClause node, TContext ctx) { this.EnterNodeCompound(node, ctx); }

        /// <summary>
        /// User defined Block Exit Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(104, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTableOptionsClause(Db2CreateTableOptionsClause node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// User defined Block Visit.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(105, VisitorRequest.Visit)]
        protected virtual void VisitCreateTableOptionsElement(Db2CreateTableOptionsElement node, TContext ctx) { this.VisitCompound(node, ctx); }

        /// <summary>
        /// User defined Block Before Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(105, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCreateTableOptionsElement(Db2CreateTableOptionsElement node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// User defined Block After Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(105, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCreateTableOptionsElement(Db2CreateTableOptionsElement node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// User defined Block Enter Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(105, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCreateTableOptionsElement(Db2CreateTableOptionsElement node, TContext ctx) { this.EnterNodeCompound(node, ctx); }

        /// <summary>
        /// User defined Block Exit Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(105, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCreateTableOptionsElement(Db2CreateTableOptionsElement node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// User defined Block Visit.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(106, VisitorRequest.Visit)]
        protected virtual void VisitCurrentSpecialRegister(Db2CurrentSpecialRegister node, TContext ctx) { this.VisitExpr(node, ctx); }

        /// <summary>
        /// User defined Block Before Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(106, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCurrentSpecialRegister(Db2CurrentSpecialRegister node, TContext ctx) { this.BeforeChildrenExpr(node, ctx); }

        /// <summary>
        /// User defined Block After Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(106, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCurrentSpecialRegister(Db2CurrentSpecialRegister node, TContext ctx) { this.AfterChildrenExpr(node, ctx); }

        /// <summary>
        /// User defined Block Enter Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(106, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCurrentSpecialRegister(Db2CurrentSpecialRegister node, TContext ctx) { this.EnterNodeExpr(node, ctx); }

        /// <summary>
        /// User defined Block Exit Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(106, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCurrentSpecialRegister(Db2CurrentSpecialRegister node, TContext ctx) { this.ExitNodeExpr(node, ctx); }

        /// <summary>
        /// User defined Block Visit.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(107, VisitorRequest.Visit)]
        protected virtual void VisitDataCapture(Db2DataCapture node, TContext ctx) { this.VisitCompound(node, ctx); }

        /// <summary>
        /// User defined Block Before Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(107, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataCapture(Db2DataCapture node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// User defined Block After Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(107, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataCapture(Db2DataCapture node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// User defined Block Enter Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(107, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDataCapture(Db2DataCapture node, TContext ctx) { this.EnterNodeCompound(node, ctx); }

        /// <summary>
        /// User defined Block Exit Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(107, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDataCapture(Db2DataCapture node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// User defined Block Visit.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(108, VisitorRequest.Visit)]
        protected virtual void VisitDateTimeSpecialRegister(Db2DateTimeSpecialRegister node, TContext ctx) { this.VisitDateTimeDefaultOption(node, ctx); }

        /// <summary>
        /// User defined Block Before Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(108, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDateTimeSpecialRegister(Db2DateTimeSpecialRegister node, TContext ctx) { this.BeforeChildrenDateTimeDefaultOption(node, ctx); }

        /// <summary>
        /// User defined Block After Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(108, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDateTimeSpecialRegister(Db2DateTimeSpecialRegister node, TContext ctx) { this.AfterChildrenDateTimeDefaultOption(node, ctx); }

        /// <summary>
        /// User defined Block Enter Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(108, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDateTimeSpecialRegister(Db2DateTimeSpecialRegister node, TContext ctx) { this.EnterNodeDateTimeDefaultOption(node, ctx); }

        /// <summary>
        /// User defined Block Exit Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(108, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDateTimeSpecialRegister(Db2DateTimeSpecialRegister node, TContext ctx) { this.ExitNodeDateTimeDefaultOption(node, ctx); }

        /// <summary>
        /// User defined Block Visit.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(109, VisitorRequest.Visit)]
        protected virtual void VisitDimensionsClause(Db2DimensionsClause node, TContext ctx) { this.VisitCompound(node, ctx); }

        /// <summary>
        /// User defined Block Before Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(109, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDimensionsClause(Db2DimensionsClause node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// User defined Block After Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(109, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDimensionsClause(Db2DimensionsClause node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// User defined Block Enter Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(109, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDimensionsClause(Db2DimensionsClause node, TContext ctx) { this.EnterNodeCompound(node, ctx); }

        /// <summary>
        /// User defined Block Exit Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(109, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDimensionsClause(Db2DimensionsClause node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// User defined Block Visit.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(110, VisitorRequest.Visit)]
        protected virtual void VisitDimensionsClauseElement(Db2DimensionsClauseElement node, TContext ctx) { this.VisitCompound(node, ctx); }

        /// <summary>
        /// User defined Block Before Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(110, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDimensionsClauseElement(Db2DimensionsClauseElement node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// User defined Block After Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(110, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDimensionsClauseElement(Db2DimensionsClauseElement node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// User defined Block Enter Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(110, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDimensionsClauseElement(Db2DimensionsClauseElement node, TContext ctx) { this.EnterNodeCompound(node, ctx); }

        /// <summary>
        /// User defined Block Exit Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(110, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDimensionsClauseElement(Db2DimensionsClauseElement node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// User defined Block Visit.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(111, VisitorRequest.Visit)]
        protected virtual void VisitDistributeByOn(Db2DistributeByOn node, TContext ctx) { this.VisitDistribution(node, ctx); }

        /// <summary>
        /// User defined Block Before Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(111, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDistributeByOn(Db2DistributeByOn node, TContext ctx) { this.BeforeChildrenDistribution(node, ctx); }

        /// <summary>
        /// User defined Block After Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(111, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDistributeByOn(Db2DistributeByOn node, TContext ctx) { this.AfterChildrenDistribution(node, ctx); }

        /// <summary>
        /// User defined Block Enter Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(111, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDistributeByOn(Db2DistributeByOn node, TContext ctx) { this.EnterNodeDistribution(node, ctx); }

        /// <summary>
        /// User defined Block Exit Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(111, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDistributeByOn(Db2DistributeByOn node, TContext ctx) { this.ExitNodeDistribution(node, ctx); }

        /// <summary>
        /// User defined Block Visit.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(112, VisitorRequest.Visit)]
        protected virtual void VisitDistributionClause(Db2DistributionClause node, TContext ctx) { this.VisitDistributionClauseOption(node, ctx); }

        /// <summary>
        /// User defined Block Before Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(112, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDistributionClause(Db2DistributionClause node, TContext ctx) { this.BeforeChildrenDistributionClauseOption(node, ctx); }

        /// <summary>
        /// User defined Block After Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(112, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDistributionClause(Db2DistributionClause node, TContext ctx) { this.AfterChildrenDistributionClauseOption(node, ctx); }

        /// <summary>
        /// User defined Block Enter Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(112, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDistributionClause(Db2DistributionClause node, TContext ctx) { this.EnterNodeDistributionClauseOption(node, ctx); }

        /// <summary>
        /// User defined Block Exit Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(112, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDistributionClause(Db2DistributionClause node, TContext ctx) { this.ExitNodeDistributionClauseOption(node, ctx); }

        /// <summary>
        /// User defined Block Visit.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(113, VisitorRequest.Visit)]
        protected virtual void VisitDistributionClauseColumnName(Db2DistributionClauseColumnName node, TContext ctx) { this.VisitDistributionClauseValue(node, ctx); }

        /// <summary>
        /// User defined Block Before Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(113, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDistributionClauseColumnName(Db2DistributionClauseColumnName node, TContext ctx) { this.BeforeChildrenDistributionClauseValue(node, ctx); }

        /// <summary>
        /// User defined Block After Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(113, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDistributionClauseColumnName(Db2DistributionClauseColumnName node, TContext ctx) { this.AfterChildrenDistributionClauseValue(node, ctx); }

        /// <summary>
        /// User defined Block Enter Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(113, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDistributionClauseColumnName(Db2DistributionClauseColumnName node, TContext ctx) { this.EnterNodeDistributionClauseValue(node, ctx); }

        /// <summary>
        /// User defined Block Exit Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(113, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDistributionClauseColumnName(Db2DistributionClauseColumnName node, TContext ctx) { this.ExitNodeDistributionClauseValue(node, ctx); }

        /// <summary>
        /// User defined Block Visit.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(114, VisitorRequest.Visit)]
        protected virtual void VisitDistributionClauseKeyword(Db2DistributionClauseKeyword node, TContext ctx) { this.VisitDistributionClauseValue(node, ctx); }

        /// <summary>
        /// User defined Block Before Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(114, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDistributionClauseKeyword(Db2DistributionClauseKeyword node, TContext ctx) { this.BeforeChildrenDistributionClauseValue(node, ctx); }

        /// <summary>
        /// User defined Block After Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(114, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDistributionClauseKeyword(Db2DistributionClauseKeyword node, TContext ctx) { this.AfterChildrenDistributionClauseValue(node, ctx); }

        /// <summary>
        /// User defined Block Enter Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(114, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDistributionClauseKeyword(Db2DistributionClauseKeyword node, TContext ctx) { this.EnterNodeDistributionClauseValue(node, ctx); }

        /// <summary>
        /// User defined Block Exit Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(114, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDistributionClauseKeyword(Db2DistributionClauseKeyword node, TContext ctx) { this.ExitNodeDistributionClauseValue(node, ctx); }

        /// <summary>
        /// User defined Block Visit.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(115, VisitorRequest.Visit)]
        protected virtual void VisitEndingAt(Db2EndingAt node, TContext ctx) { this.VisitEndingClause(node, ctx); }

        /// <summary>
        /// User defined Block Before Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(115, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEndingAt(Db2EndingAt node, TContext ctx) { this.BeforeChildrenEndingClause(node, ctx); }

        /// <summary>
        /// User defined Block After Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(115, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEndingAt(Db2EndingAt node, TContext ctx) { this.AfterChildrenEndingClause(node, ctx); }

        /// <summary>
        /// User defined Block Enter Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(115, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEndingAt(Db2EndingAt node, TContext ctx) { this.EnterNodeEndingClause(node, ctx); }

        /// <summary>
        /// User defined Block Exit Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(115, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEndingAt(Db2EndingAt node, TContext ctx) { this.ExitNodeEndingClause(node, ctx); }

        /// <summary>
        /// User defined Block Visit.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(116, VisitorRequest.Visit)]
        protected virtual void VisitNotLoggedInitially(Db2NotLoggedInitially node, TContext ctx) { this.VisitCompound(node, ctx); }

        /// <summary>
        /// User defined Block Before Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(116, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNotLoggedInitially(Db2NotLoggedInitially node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// User defined Block After Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(116, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNotLoggedInitially(Db2NotLoggedInitially node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// User defined Block Enter Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(116, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNotLoggedInitially(Db2NotLoggedInitially node, TContext ctx) { this.EnterNodeCompound(node, ctx); }

        /// <summary>
        /// User defined Block Exit Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(116, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNotLoggedInitially(Db2NotLoggedInitially node, TContext ctx) { this.ExitNodeCompound(node, ctx); }

        /// <summary>
        /// User defined Block Visit.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(117, VisitorRequest.Visit)]
        protected virtual void VisitOnRollback(Db2OnRollback node, TContext ctx) { this.VisitCompound(node, ctx); }

        /// <summary>
        /// User defined Block Before Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(117, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOnRollback(Db2OnRollback node, TContext ctx) { this.BeforeChildrenCompound(node, ctx); }

        /// <summary>
        /// User defined Block After Children.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(117, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOnRollback(Db2OnRollback node, TContext ctx) { this.AfterChildrenCompound(node, ctx); }

        /// <summary>
        /// User defined Block Enter Node.
        /// </summary>
        /// <param name="node">Node to be visited</param>
        [DelegateRequest(117, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOnRollback(Db2OnRollback node, TContext ctx) { this.EnterNodeCompound(node, ctx); }

    }
}
