using System;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    using static VisitorRequest;

    // AUTO-GENERATION: This class was auto-generated based the specification
    abstract public partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext> 
    {
        //
        // Delegate (510): ExitNode as: 
        //	Rule: WITH PARTITIONS clause - Depth: 0
        //	self.ExitNodeCompound(((Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
        //
        [DelegateRequest(1, 510, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithPartitionsClause(TSqlWithPartitionsClause node, TContext ctx)
        {
            // This clause is treated as a plain compound node. The WITH table hint clause also
            // forwards to ExitNodeCompound, so an override there affects both.
            ExitNodeCompound(node, ctx);
            
        }
        
        //
        // Delegate (511): Visits as: 
        //	Rule: XML namespaces CTE - Depth: 0
        //	self.VisitWithElement(((Miberia.AnsiSql.AST.SqlWithElement)(node)), ctx);
        //
        [DelegateRequest(1, 511, VisitorRequest.Visit)]
        protected virtual void VisitXmlNameSpaceCTE(TSqlXmlNameSpaceCTE node, TContext ctx)
        {
            // No cast is needed here because the general handler has a different name,
            // VisitWithElement, and the node converts implicitly to SqlWithElement. If the general
            // method is ever renamed to match this one, a cast becomes required to avoid
            // recursion.
            VisitWithElement(node, ctx);
            
        }

        //
        // Delegate (511): BeforeChildren as: 
        //	Rule: XML namespaces CTE - Depth: 0
        //	self.BeforeChildrenWithElement(((Miberia.AnsiSql.AST.SqlWithElement)(node)), ctx);
        //
        [DelegateRequest(1, 511, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlNameSpaceCTE(TSqlXmlNameSpaceCTE node, TContext ctx)
        {
            // The handler name differs, so the implicit conversion to SqlWithElement suffices.
            // Overriding BeforeChildrenWithElement also changes how XML namespace CTEs are handled
            // unless this method is overridden too.
            BeforeChildrenWithElement(node, ctx);
            
        }

        //
        // Delegate (511): AfterChildren as: 
        //	Rule: XML namespaces CTE - Depth: 0
        //	self.AfterChildrenWithElement(((Miberia.AnsiSql.AST.SqlWithElement)(node)), ctx);
        //
        [DelegateRequest(1, 511, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlNameSpaceCTE(TSqlXmlNameSpaceCTE node, TContext ctx)
        {
            // The call forwards to the general WITH element handler, so any override of
            // AfterChildrenWithElement applies to this node kind as well.
            AfterChildrenWithElement(node, ctx);
            
        }

        //
        // Delegate (511): EnterNode as: 
        //	Rule: XML namespaces CTE - Depth: 0
        //	self.EnterNodeWithElement(((Miberia.AnsiSql.AST.SqlWithElement)(node)), ctx);
        //
        [DelegateRequest(1, 511, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlNameSpaceCTE(TSqlXmlNameSpaceCTE node, TContext ctx)
        {
            // The call forwards to the general WITH element handler, so any override of
            // EnterNodeWithElement applies to this node kind as well.
            EnterNodeWithElement(node, ctx);
            
        }

        //
        // Delegate (511): ExitNode as: 
        //	Rule: XML namespaces CTE - Depth: 0
        //	self.ExitNodeWithElement(((Miberia.AnsiSql.AST.SqlWithElement)(node)), ctx);
        //
        [DelegateRequest(1, 511, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlNameSpaceCTE(TSqlXmlNameSpaceCTE node, TContext ctx)
        {
            // The call forwards to the general WITH element handler, so any override of
            // ExitNodeWithElement applies to this node kind as well.
            ExitNodeWithElement(node, ctx);
            
        }
        
        //
        // Delegate (512): Visits as: 
        //	Rule: Date times - Depth: 0
        //	self.VisitDateTime(((Miberia.AnsiSql.AST.SqlDateTime)(node)), ctx);
        //
        [DelegateRequest(1, 512, VisitorRequest.Visit)]
        protected virtual void VisitDateTimes(TSqlDateTimes node, TContext ctx)
        {
            // The T-SQL date times node is handled as the general SqlDateTime. The name differs,
            // so no cast is needed.
            VisitDateTime(node, ctx);
            
        }

        //
        // Delegate (512): BeforeChildren as: 
        //	Rule: Date times - Depth: 0
        //	self.BeforeChildrenDateTime(((Miberia.AnsiSql.AST.SqlDateTime)(node)), ctx);
        //
        [DelegateRequest(1, 512, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDateTimes(TSqlDateTimes node, TContext ctx)
        {
            // The call forwards to the general date time handler. Override this method to change
            // only the T-SQL node.
            BeforeChildrenDateTime(node, ctx);
            
        }

        //
        // Delegate (512): AfterChildren as: 
        //	Rule: Date times - Depth: 0
        //	self.AfterChildrenDateTime(((Miberia.AnsiSql.AST.SqlDateTime)(node)), ctx);
        //
        [DelegateRequest(1, 512, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDateTimes(TSqlDateTimes node, TContext ctx)
        {
            // The call forwards to the general date time handler. Override this method to change
            // only the T-SQL node.
            AfterChildrenDateTime(node, ctx);
            
        }

        //
        // Delegate (512): EnterNode as: 
        //	Rule: Date times - Depth: 0
        //	self.EnterNodeDateTime(((Miberia.AnsiSql.AST.SqlDateTime)(node)), ctx);
        //
        [DelegateRequest(1, 512, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDateTimes(TSqlDateTimes node, TContext ctx)
        {
            // The call forwards to the general date time handler. Override this method to change
            // only the T-SQL node.
            EnterNodeDateTime(node, ctx);
            
        }

        //
        // Delegate (512): ExitNode as: 
        //	Rule: Date times - Depth: 0
        //	self.ExitNodeDateTime(((Miberia.AnsiSql.AST.SqlDateTime)(node)), ctx);
        //
        [DelegateRequest(1, 512, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDateTimes(TSqlDateTimes node, TContext ctx)
        {
            // The call forwards to the general date time handler. Override this method to change
            // only the T-SQL node.
            ExitNodeDateTime(node, ctx);
            
        }
        
        //
        // Delegate (513): Visits as: 
        //	Rule: Date time - Depth: 0
        //	self.VisitDateTimeType(((Miberia.AnsiSql.AST.SqlDateTimeType)(node)), ctx);
        //
        [DelegateRequest(1, 513, VisitorRequest.Visit)]
        protected virtual void VisitDateTimeType(TSqlDateTimeType node, TContext ctx)
        {
            // The cast to SqlDateTimeType is what keeps this from calling itself. Both overloads
            // share a name, and without the cast C# overload resolution picks the more specific
            // TSqlDateTimeType overload, which recurses until the stack overflows. The same holds
            // for every same-named forwarder below that casts.
            VisitDateTimeType((SqlDateTimeType)node, ctx);
            
        }

        //
        // Delegate (513): BeforeChildren as: 
        //	Rule: Date time - Depth: 0
        //	self.BeforeChildrenDateTimeType(((Miberia.AnsiSql.AST.SqlDateTimeType)(node)), ctx);
        //
        [DelegateRequest(1, 513, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDateTimeType(TSqlDateTimeType node, TContext ctx)
        {
            // The cast sends the call to the general SqlDateTimeType overload. Without it, the
            // call binds back to this method and recurses without end.
            BeforeChildrenDateTimeType((SqlDateTimeType)node, ctx);
            
        }

        //
        // Delegate (513): AfterChildren as: 
        //	Rule: Date time - Depth: 0
        //	self.AfterChildrenDateTimeType(((Miberia.AnsiSql.AST.SqlDateTimeType)(node)), ctx);
        //
        [DelegateRequest(1, 513, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDateTimeType(TSqlDateTimeType node, TContext ctx)
        {
            // The cast is needed because the general handler has the same name. Removing it turns
            // the call into unbounded recursion on this method.
            AfterChildrenDateTimeType((SqlDateTimeType)node, ctx);
            
        }

        //
        // Delegate (513): EnterNode as: 
        //	Rule: Date time - Depth: 0
        //	self.EnterNodeDateTimeType(((Miberia.AnsiSql.AST.SqlDateTimeType)(node)), ctx);
        //
        [DelegateRequest(1, 513, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDateTimeType(TSqlDateTimeType node, TContext ctx)
        {
            // The cast picks the SqlDateTimeType overload. Without it, the call binds to this
            // same-named method and recurses without end.
            EnterNodeDateTimeType((SqlDateTimeType)node, ctx);
            
        }

        //
        // Delegate (513): ExitNode as: 
        //	Rule: Date time - Depth: 0
        //	self.ExitNodeDateTimeType(((Miberia.AnsiSql.AST.SqlDateTimeType)(node)), ctx);
        //
        [DelegateRequest(1, 513, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDateTimeType(TSqlDateTimeType node, TContext ctx)
        {
            // The cast is needed because this method and the general handler share a name. An
            // uncast call binds to this overload and recurses.
            ExitNodeDateTimeType((SqlDateTimeType)node, ctx);
            
        }
        
        //
        // Delegate (514): Visits as: 
        //	Rule: Simple data type - Depth: 0
        //	self.VisitSimpleDataType(((Miberia.AnsiSql.AST.SqlSimpleDataType)(node)), ctx);
        //
        [DelegateRequest(1, 514, VisitorRequest.Visit)]
        protected virtual void VisitSimpleDataType(TSqlSimpleDataType node, TContext ctx)
        {
            // The cast to SqlSimpleDataType keeps overload resolution from choosing this more
            // specific overload and recursing forever.
            VisitSimpleDataType((SqlSimpleDataType)node, ctx);
            
        }

        //
        // Delegate (514): BeforeChildren as: 
        //	Rule: Simple data type - Depth: 0
        //	self.BeforeChildrenSimpleDataType(((Miberia.AnsiSql.AST.SqlSimpleDataType)(node)), ctx);
        //
        [DelegateRequest(1, 514, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSimpleDataType(TSqlSimpleDataType node, TContext ctx)
        {
            // The cast is needed because the names match. Without it, this method calls itself
            // until the stack overflows.
            BeforeChildrenSimpleDataType((SqlSimpleDataType)node, ctx);
            
        }

        //
        // Delegate (514): AfterChildren as: 
        //	Rule: Simple data type - Depth: 0
        //	self.AfterChildrenSimpleDataType(((Miberia.AnsiSql.AST.SqlSimpleDataType)(node)), ctx);
        //
        [DelegateRequest(1, 514, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSimpleDataType(TSqlSimpleDataType node, TContext ctx)
        {
            // The cast selects the general SqlSimpleDataType handler and not this same-named
            // overload.
            AfterChildrenSimpleDataType((SqlSimpleDataType)node, ctx);
            
        }

        //
        // Delegate (514): EnterNode as: 
        //	Rule: Simple data type - Depth: 0
        //	self.EnterNodeSimpleDataType(((Miberia.AnsiSql.AST.SqlSimpleDataType)(node)), ctx);
        //
        [DelegateRequest(1, 514, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSimpleDataType(TSqlSimpleDataType node, TContext ctx)
        {
            // The cast avoids self-recursion through the same-named overload.
            EnterNodeSimpleDataType((SqlSimpleDataType)node, ctx);
            
        }

        //
        // Delegate (514): ExitNode as: 
        //	Rule: Simple data type - Depth: 0
        //	self.ExitNodeSimpleDataType(((Miberia.AnsiSql.AST.SqlSimpleDataType)(node)), ctx);
        //
        [DelegateRequest(1, 514, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSimpleDataType(TSqlSimpleDataType node, TContext ctx)
        {
            // The cast avoids self-recursion through the same-named overload.
            ExitNodeSimpleDataType((SqlSimpleDataType)node, ctx);
            
        }
        
        //
        // Delegate (608): Visits as: 
        //	Rule: [Type Alias] data type - Depth: 0
        //	self.VisitTypeAliasKeywordBase(((Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase)(node)), ctx);
        //
        [DelegateRequest(1, 608, VisitorRequest.Visit)]
        protected virtual void VisitTypeAliasKeyword(TSqlTypeAliasKeyword node, TContext ctx)
        {
            // The type alias keyword is handled by the general base-keyword handler. Its name ends
            // in Base, so no cast is needed.
            VisitTypeAliasKeywordBase(node, ctx);
            
        }

        //
        // Delegate (608): BeforeChildren as: 
        //	Rule: [Type Alias] data type - Depth: 0
        //	self.BeforeChildrenTypeAliasKeywordBase(((Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase)(node)), ctx);
        //
        [DelegateRequest(1, 608, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTypeAliasKeyword(TSqlTypeAliasKeyword node, TContext ctx)
        {
            // The call forwards to the general type alias keyword handler.
            BeforeChildrenTypeAliasKeywordBase(node, ctx);
            
        }

        //
        // Delegate (608): AfterChildren as: 
        //	Rule: [Type Alias] data type - Depth: 0
        //	self.AfterChildrenTypeAliasKeywordBase(((Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase)(node)), ctx);
        //
        [DelegateRequest(1, 608, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTypeAliasKeyword(TSqlTypeAliasKeyword node, TContext ctx)
        {
            // The call forwards to the general type alias keyword handler.
            AfterChildrenTypeAliasKeywordBase(node, ctx);
            
        }

        //
        // Delegate (608): EnterNode as: 
        //	Rule: [Type Alias] data type - Depth: 0
        //	self.EnterNodeTypeAliasKeywordBase(((Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase)(node)), ctx);
        //
        [DelegateRequest(1, 608, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTypeAliasKeyword(TSqlTypeAliasKeyword node, TContext ctx)
        {
            // The call forwards to the general type alias keyword handler.
            EnterNodeTypeAliasKeywordBase(node, ctx);
            
        }

        //
        // Delegate (608): ExitNode as: 
        //	Rule: [Type Alias] data type - Depth: 0
        //	self.ExitNodeTypeAliasKeywordBase(((Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase)(node)), ctx);
        //
        [DelegateRequest(1, 608, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTypeAliasKeyword(TSqlTypeAliasKeyword node, TContext ctx)
        {
            // The call forwards to the general type alias keyword handler.
            ExitNodeTypeAliasKeywordBase(node, ctx);
            
        }
        
        //
        // Delegate (515): Visits as: 
        //	Rule: User defined type - Depth: 0
        //	self.VisitUserDefinedType(((Miberia.AnsiSql.AST.SqlUserDefinedType)(node)), ctx);
        //
        [DelegateRequest(1, 515, VisitorRequest.Visit)]
        protected virtual void VisitUserDefinedType(TSqlUserDefinedType node, TContext ctx)
        {
            // The cast to SqlUserDefinedType is needed because the general and T-SQL overloads
            // share a name. An uncast call recurses into this method.
            VisitUserDefinedType((SqlUserDefinedType)node, ctx);
            
        }

        //
        // Delegate (515): BeforeChildren as: 
        //	Rule: User defined type - Depth: 0
        //	self.BeforeChildrenUserDefinedType(((Miberia.AnsiSql.AST.SqlUserDefinedType)(node)), ctx);
        //
        [DelegateRequest(1, 515, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUserDefinedType(TSqlUserDefinedType node, TContext ctx)
        {
            // The cast avoids binding back to this same-named overload.
            BeforeChildrenUserDefinedType((SqlUserDefinedType)node, ctx);
            
        }

        //
        // Delegate (515): AfterChildren as: 
        //	Rule: User defined type - Depth: 0
        //	self.AfterChildrenUserDefinedType(((Miberia.AnsiSql.AST.SqlUserDefinedType)(node)), ctx);
        //
        [DelegateRequest(1, 515, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUserDefinedType(TSqlUserDefinedType node, TContext ctx)
        {
            // The cast avoids binding back to this same-named overload.
            AfterChildrenUserDefinedType((SqlUserDefinedType)node, ctx);
            
        }

        //
        // Delegate (515): EnterNode as: 
        //	Rule: User defined type - Depth: 0
        //	self.EnterNodeUserDefinedType(((Miberia.AnsiSql.AST.SqlUserDefinedType)(node)), ctx);
        //
        [DelegateRequest(1, 515, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUserDefinedType(TSqlUserDefinedType node, TContext ctx)
        {
            // The cast avoids binding back to this same-named overload.
            EnterNodeUserDefinedType((SqlUserDefinedType)node, ctx);
            
        }

        //
        // Delegate (515): ExitNode as: 
        //	Rule: User defined type - Depth: 0
        //	self.ExitNodeUserDefinedType(((Miberia.AnsiSql.AST.SqlUserDefinedType)(node)), ctx);
        //
        [DelegateRequest(1, 515, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUserDefinedType(TSqlUserDefinedType node, TContext ctx)
        {
            // The cast avoids binding back to this same-named overload.
            ExitNodeUserDefinedType((SqlUserDefinedType)node, ctx);
            
        }
        
        //
        // Delegate (516): Visits as: 
        //	Rule: XML data type - Depth: 0
        //	self.VisitDataType(((Miberia.AnsiSql.AST.SqlDataType)(node)), ctx);
        //
        [DelegateRequest(1, 516, VisitorRequest.Visit)]
        protected virtual void VisitXmlType(TSqlXmlType node, TContext ctx)
        {
            // The XML data type has no dedicated general handler and falls through to
            // VisitDataType. An override of VisitDataType therefore also reaches XML types.
            VisitDataType(node, ctx);
            
        }

        //
        // Delegate (516): BeforeChildren as: 
        //	Rule: XML data type - Depth: 0
        //	self.BeforeChildrenDataType(((Miberia.AnsiSql.AST.SqlDataType)(node)), ctx);
        //
        [DelegateRequest(1, 516, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlType(TSqlXmlType node, TContext ctx)
        {
            // The call falls through to the general data type handler shared by other data types.
            BeforeChildrenDataType(node, ctx);
            
        }

        //
        // Delegate (516): AfterChildren as: 
        //	Rule: XML data type - Depth: 0
        //	self.AfterChildrenDataType(((Miberia.AnsiSql.AST.SqlDataType)(node)), ctx);
        //
        [DelegateRequest(1, 516, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlType(TSqlXmlType node, TContext ctx)
        {
            // The call falls through to the general data type handler shared by other data types.
            AfterChildrenDataType(node, ctx);
            
        }

        //
        // Delegate (516): EnterNode as: 
        //	Rule: XML data type - Depth: 0
        //	self.EnterNodeDataType(((Miberia.AnsiSql.AST.SqlDataType)(node)), ctx);
        //
        [DelegateRequest(1, 516, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlType(TSqlXmlType node, TContext ctx)
        {
            // The call falls through to the general data type handler shared by other data types.
            EnterNodeDataType(node, ctx);
            
        }

        //
        // Delegate (516): ExitNode as: 
        //	Rule: XML data type - Depth: 0
        //	self.ExitNodeDataType(((Miberia.AnsiSql.AST.SqlDataType)(node)), ctx);
        //
        [DelegateRequest(1, 516, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlType(TSqlXmlType node, TContext ctx)
        {
            // The call falls through to the general data type handler shared by other data types.
            ExitNodeDataType(node, ctx);
            
        }
        
        //
        // Delegate (517): Visits as: 
        //	Rule: Update set element with operator - Depth: 0
        //	self.VisitUpdateSetElement(((Miberia.AnsiSql.AST.SqlUpdateSetElement)(node)), ctx);
        //
        [DelegateRequest(1, 517, VisitorRequest.Visit)]
        protected virtual void VisitUpdateSetArgumentElement(TSqlUpdateSetArgumentElement node, TContext ctx)
        {
            // An update set element with an operator is handled as a plain SqlUpdateSetElement.
            // The operator gets no separate general handling here.
            VisitUpdateSetElement(node, ctx);
            
        }

        //
        // Delegate (517): BeforeChildren as: 
        //	Rule: Update set element with operator - Depth: 0
        //	self.BeforeChildrenUpdateSetElement(((Miberia.AnsiSql.AST.SqlUpdateSetElement)(node)), ctx);
        //
        [DelegateRequest(1, 517, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateSetArgumentElement(TSqlUpdateSetArgumentElement node, TContext ctx)
        {
            // The call forwards to the general update set element handler.
            BeforeChildrenUpdateSetElement(node, ctx);
            
        }

        //
        // Delegate (517): AfterChildren as: 
        //	Rule: Update set element with operator - Depth: 0
        //	self.AfterChildrenUpdateSetElement(((Miberia.AnsiSql.AST.SqlUpdateSetElement)(node)), ctx);
        //
        [DelegateRequest(1, 517, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateSetArgumentElement(TSqlUpdateSetArgumentElement node, TContext ctx)
        {
            // The call forwards to the general update set element handler.
            AfterChildrenUpdateSetElement(node, ctx);
            
        }

        //
        // Delegate (517): EnterNode as: 
        //	Rule: Update set element with operator - Depth: 0
        //	self.EnterNodeUpdateSetElement(((Miberia.AnsiSql.AST.SqlUpdateSetElement)(node)), ctx);
        //
        [DelegateRequest(1, 517, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateSetArgumentElement(TSqlUpdateSetArgumentElement node, TContext ctx)
        {
            // The call forwards to the general update set element handler.
            EnterNodeUpdateSetElement(node, ctx);
            
        }

        //
        // Delegate (517): ExitNode as: 
        //	Rule: Update set element with operator - Depth: 0
        //	self.ExitNodeUpdateSetElement(((Miberia.AnsiSql.AST.SqlUpdateSetElement)(node)), ctx);
        //
        [DelegateRequest(1, 517, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateSetArgumentElement(TSqlUpdateSetArgumentElement node, TContext ctx)
        {
            // The call forwards to the general update set element handler.
            ExitNodeUpdateSetElement(node, ctx);
            
        }
        
        //
        // Delegate (518): Visits as: 
        //	Rule: Update set expression element - Depth: 0
        //	self.VisitUpdateSetExprElement(((Miberia.AnsiSql.AST.SqlUpdateSetExprElement)(node)), ctx);
        //
        [DelegateRequest(1, 518, VisitorRequest.Visit)]
        protected virtual void VisitUpdateSetExprElement(TSqlUpdateSetExprElement node, TContext ctx)
        {
            // The cast to SqlUpdateSetExprElement is needed because both overloads are named
            // VisitUpdateSetExprElement. Without it, this method calls itself.
            VisitUpdateSetExprElement((SqlUpdateSetExprElement)node, ctx);
            
        }

        //
        // Delegate (518): BeforeChildren as: 
        //	Rule: Update set expression element - Depth: 0
        //	self.BeforeChildrenUpdateSetExprElement(((Miberia.AnsiSql.AST.SqlUpdateSetExprElement)(node)), ctx);
        //
        [DelegateRequest(1, 518, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateSetExprElement(TSqlUpdateSetExprElement node, TContext ctx)
        {
            // The cast avoids self-recursion through the same-named overload.
            BeforeChildrenUpdateSetExprElement((SqlUpdateSetExprElement)node, ctx);
            
        }

        //
        // Delegate (518): AfterChildren as: 
        //	Rule: Update set expression element - Depth: 0
        //	self.AfterChildrenUpdateSetExprElement(((Miberia.AnsiSql.AST.SqlUpdateSetExprElement)(node)), ctx);
        //
        [DelegateRequest(1, 518, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateSetExprElement(TSqlUpdateSetExprElement node, TContext ctx)
        {
            // The cast avoids self-recursion through the same-named overload.
            AfterChildrenUpdateSetExprElement((SqlUpdateSetExprElement)node, ctx);
            
        }

        //
        // Delegate (518): EnterNode as: 
        //	Rule: Update set expression element - Depth: 0
        //	self.EnterNodeUpdateSetExprElement(((Miberia.AnsiSql.AST.SqlUpdateSetExprElement)(node)), ctx);
        //
        [DelegateRequest(1, 518, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateSetExprElement(TSqlUpdateSetExprElement node, TContext ctx)
        {
            // The cast avoids self-recursion through the same-named overload.
            EnterNodeUpdateSetExprElement((SqlUpdateSetExprElement)node, ctx);
            
        }

        //
        // Delegate (518): ExitNode as: 
        //	Rule: Update set expression element - Depth: 0
        //	self.ExitNodeUpdateSetExprElement(((Miberia.AnsiSql.AST.SqlUpdateSetExprElement)(node)), ctx);
        //
        [DelegateRequest(1, 518, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateSetExprElement(TSqlUpdateSetExprElement node, TContext ctx)
        {
            // The cast avoids self-recursion through the same-named overload.
            ExitNodeUpdateSetExprElement((SqlUpdateSetExprElement)node, ctx);
            
        }
        
        //
        // Delegate (519): Visits as: 
        //	Rule: Update statement - Depth: 0
        //	self.VisitUpdateStatement(((Miberia.AnsiSql.AST.SqlUpdateStatement)(node)), ctx);
        //
        [DelegateRequest(1, 519, VisitorRequest.Visit)]
        protected virtual void VisitUpdateStatement(TSqlUpdateStatement node, TContext ctx)
        {
            // The cast to SqlUpdateStatement is needed because both overloads are named
            // VisitUpdateStatement. An uncast call binds here and recurses.
            VisitUpdateStatement((SqlUpdateStatement)node, ctx);
            
        }

        //
        // Delegate (519): BeforeChildren as: 
        //	Rule: Update statement - Depth: 0
        //	self.BeforeChildrenUpdateStatement(((Miberia.AnsiSql.AST.SqlUpdateStatement)(node)), ctx);
        //
        [DelegateRequest(1, 519, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateStatement(TSqlUpdateStatement node, TContext ctx)
        {
            // The cast avoids self-recursion through the same-named overload.
            BeforeChildrenUpdateStatement((SqlUpdateStatement)node, ctx);
            
        }

        //
        // Delegate (519): AfterChildren as: 
        //	Rule: Update statement - Depth: 0
        //	self.AfterChildrenUpdateStatement(((Miberia.AnsiSql.AST.SqlUpdateStatement)(node)), ctx);
        //
        [DelegateRequest(1, 519, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateStatement(TSqlUpdateStatement node, TContext ctx)
        {
            // The cast avoids self-recursion through the same-named overload.
            AfterChildrenUpdateStatement((SqlUpdateStatement)node, ctx);
            
        }

        //
        // Delegate (519): EnterNode as: 
        //	Rule: Update statement - Depth: 0
        //	self.EnterNodeUpdateStatement(((Miberia.AnsiSql.AST.SqlUpdateStatement)(node)), ctx);
        //
        [DelegateRequest(1, 519, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateStatement(TSqlUpdateStatement node, TContext ctx)
        {
            // The cast avoids self-recursion through the same-named overload.
            EnterNodeUpdateStatement((SqlUpdateStatement)node, ctx);
            
        }

        //
        // Delegate (519): ExitNode as: 
        //	Rule: Update statement - Depth: 0
        //	self.ExitNodeUpdateStatement(((Miberia.AnsiSql.AST.SqlUpdateStatement)(node)), ctx);
        //
        [DelegateRequest(1, 519, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateStatement(TSqlUpdateStatement node, TContext ctx)
        {
            // The cast avoids self-recursion through the same-named overload.
            ExitNodeUpdateStatement((SqlUpdateStatement)node, ctx);
            
        }
        
        //
        // Delegate (520): Visits as: 
        //	Rule: Update target name - Depth: 0
        //	self.VisitUpdateTargetName(((Miberia.AnsiSql.AST.SqlUpdateTargetName)(node)), ctx);
        //
        [DelegateRequest(1, 520, VisitorRequest.Visit)]
        protected virtual void VisitUpdateTargetName(TSqlUpdateTargetName node, TContext ctx)
        {
            // The cast to SqlUpdateTargetName is needed because both overloads are named
            // VisitUpdateTargetName. Without it, this method calls itself.
            VisitUpdateTargetName((SqlUpdateTargetName)node, ctx);
            
        }

        //
        // Delegate (520): BeforeChildren as: 
        //	Rule: Update target name - Depth: 0
        //	self.BeforeChildrenUpdateTargetName(((Miberia.AnsiSql.AST.SqlUpdateTargetName)(node)), ctx);
        //
        [DelegateRequest(1, 520, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateTargetName(TSqlUpdateTargetName node, TContext ctx)
        {
            // The cast avoids self-recursion through the same-named overload.
            BeforeChildrenUpdateTargetName((SqlUpdateTargetName)node, ctx);
            
        }

        //
        // Delegate (520): AfterChildren as: 
        //	Rule: Update target name - Depth: 0
        //	self.AfterChildrenUpdateTargetName(((Miberia.AnsiSql.AST.SqlUpdateTargetName)(node)), ctx);
        //
        [DelegateRequest(1, 520, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateTargetName(TSqlUpdateTargetName node, TContext ctx)
        {
            // The cast avoids self-recursion through the same-named overload.
            AfterChildrenUpdateTargetName((SqlUpdateTargetName)node, ctx);
            
        }

        //
        // Delegate (520): EnterNode as: 
        //	Rule: Update target name - Depth: 0
        //	self.EnterNodeUpdateTargetName(((Miberia.AnsiSql.AST.SqlUpdateTargetName)(node)), ctx);
        //
        [DelegateRequest(1, 520, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateTargetName(TSqlUpdateTargetName node, TContext ctx)
        {
            // The cast avoids self-recursion through the same-named overload.
            EnterNodeUpdateTargetName((SqlUpdateTargetName)node, ctx);
            
        }

        //
        // Delegate (520): ExitNode as: 
        //	Rule: Update target name - Depth: 0
        //	self.ExitNodeUpdateTargetName(((Miberia.AnsiSql.AST.SqlUpdateTargetName)(node)), ctx);
        //
        [DelegateRequest(1, 520, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateTargetName(TSqlUpdateTargetName node, TContext ctx)
        {
            // The cast avoids self-recursion through the same-named overload.
            ExitNodeUpdateTargetName((SqlUpdateTargetName)node, ctx);
            
        }
        
        //
        // Delegate (521): Visits as: 
        //	Rule: Update table hint limited clause - Depth: 0
        //	self.VisitCompound(((Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
        //
        [DelegateRequest(1, 521, VisitorRequest.Visit)]
        protected virtual void VisitWithTableHintLimitedClause(TSqlWithTableHintLimitedClause node, TContext ctx)
        {
            // The table hint clause is treated as a generic compound node. Override these methods
            // to handle the hints specifically without affecting other compound nodes.
            VisitCompound(node, ctx);
            
        }

        //
        // Delegate (521): BeforeChildren as: 
        //	Rule: Update table hint limited clause - Depth: 0
        //	self.BeforeChildrenCompound(((Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
        //
        [DelegateRequest(1, 521, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithTableHintLimitedClause(TSqlWithTableHintLimitedClause node, TContext ctx)
        {
            // The call forwards to the shared compound handler.
            BeforeChildrenCompound(node, ctx);
            
        }

        //
        // Delegate (521): AfterChildren as: 
        //	Rule: Update table hint limited clause - Depth: 0
        //	self.AfterChildrenCompound(((Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
        //
        [DelegateRequest(1, 521, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithTableHintLimitedClause(TSqlWithTableHintLimitedClause node, TContext ctx)
        {
            // The call forwards to the shared compound handler.
            AfterChildrenCompound(node, ctx);
            
        }

        //
        // Delegate (521): EnterNode as: 
        //	Rule: Update table hint limited clause - Depth: 0
        //	self.EnterNodeCompound(((Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
        //
        [DelegateRequest(1, 521, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithTableHintLimitedClause(TSqlWithTableHintLimitedClause node, TContext ctx)
        {
            // The call forwards to the shared compound handler.
            EnterNodeCompound(node, ctx);
            
        }

        //
        // Delegate (521): ExitNode as: 
        //	Rule: Update table hint limited clause - Depth: 0
        //	self.ExitNodeCompound(((Miberia.AnsiSql.AST.SqlCompound)(node)), ctx);
        //
        [DelegateRequest(1, 521, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithTableHintLimitedClause(TSqlWithTableHintLimitedClause node, TContext ctx)
        {
            // The call forwards to the shared compound handler, which also receives the WITH
            // PARTITIONS clause.
            ExitNodeCompound(node, ctx);
            
        }
        
        //
        // Delegate (522): Visits as: 
        //	Rule: Update option - Depth: 0
        //	self.VisitUpdateOption(((Miberia.AnsiSql.AST.SqlUpdateOption)(node)), ctx);
        //
        [DelegateRequest(1, 522, VisitorRequest.Visit)]
        protected virtual void VisitUpdateOptionsClauseOption(TSqlUpdateOptionsClauseOption node, TContext ctx)
        {
            // Both the options clause option (522) and the output clause option (523) forward to
            // VisitUpdateOption. Overriding the general handler changes both, so override these
            // methods to tell them apart.
            VisitUpdateOption(node, ctx);
            
        }

        //
        // Delegate (522): BeforeChildren as: 
        //	Rule: Update option - Depth: 0
        //	self.BeforeChildrenUpdateOption(((Miberia.AnsiSql.AST.SqlUpdateOption)(node)), ctx);
        //
        [DelegateRequest(1, 522, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateOptionsClauseOption(TSqlUpdateOptionsClauseOption node, TContext ctx)
        {
            // The call forwards to the general handler, which is shared with the output clause
            // option.
            BeforeChildrenUpdateOption(node, ctx);
            
        }

        //
        // Delegate (522): AfterChildren as: 
        //	Rule: Update option - Depth: 0
        //	self.AfterChildrenUpdateOption(((Miberia.AnsiSql.AST.SqlUpdateOption)(node)), ctx);
        //
        [DelegateRequest(1, 522, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateOptionsClauseOption(TSqlUpdateOptionsClauseOption node, TContext ctx)
        {
            // The call forwards to the general handler, which is shared with the output clause
            // option.
            AfterChildrenUpdateOption(node, ctx);
            
        }

        //
        // Delegate (522): EnterNode as: 
        //	Rule: Update option - Depth: 0
        //	self.EnterNodeUpdateOption(((Miberia.AnsiSql.AST.SqlUpdateOption)(node)), ctx);
        //
        [DelegateRequest(1, 522, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateOptionsClauseOption(TSqlUpdateOptionsClauseOption node, TContext ctx)
        {
            // The call forwards to the general handler, which is shared with the output clause
            // option.
            EnterNodeUpdateOption(node, ctx);
            
        }

        //
        // Delegate (522): ExitNode as: 
        //	Rule: Update option - Depth: 0
        //	self.ExitNodeUpdateOption(((Miberia.AnsiSql.AST.SqlUpdateOption)(node)), ctx);
        //
        [DelegateRequest(1, 522, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeUpdateOptionsClauseOption(TSqlUpdateOptionsClauseOption node, TContext ctx)
        {
            // The call forwards to the general handler, which is shared with the output clause
            // option.
            ExitNodeUpdateOption(node, ctx);
            
        }
        
        //
        // Delegate (523): Visits as: 
        //	Rule: Update output option - Depth: 0
        //	self.VisitUpdateOption(((Miberia.AnsiSql.AST.SqlUpdateOption)(node)), ctx);
        //
        [DelegateRequest(1, 523, VisitorRequest.Visit)]
        protected virtual void VisitUpdateOutputClauseOption(TSqlUpdateOutputClauseOption node, TContext ctx)
        {
            // The output clause option is handled as a generic update option, the same as the
            // options clause option.
            VisitUpdateOption(node, ctx);
            
        }

        //
        // Delegate (523): BeforeChildren as: 
        //	Rule: Update output option - Depth: 0
        //	self.BeforeChildrenUpdateOption(((Miberia.AnsiSql.AST.SqlUpdateOption)(node)), ctx);
        //
        [DelegateRequest(1, 523, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenUpdateOutputClauseOption(TSqlUpdateOutputClauseOption node, TContext ctx)
        {
            // The call forwards to the general update option handler.
            BeforeChildrenUpdateOption(node, ctx);
            
        }

        //
        // Delegate (523): AfterChildren as: 
        //	Rule: Update output option - Depth: 0
        //	self.AfterChildrenUpdateOption(((Miberia.AnsiSql.AST.SqlUpdateOption)(node)), ctx);
        //
        [DelegateRequest(1, 523, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenUpdateOutputClauseOption(TSqlUpdateOutputClauseOption node, TContext ctx)
        {
            // The call forwards to the general update option handler.
            AfterChildrenUpdateOption(node, ctx);
            
        }

        //
        // Delegate (523): EnterNode as: 
        //	Rule: Update output option - Depth: 0
        //	self.EnterNodeUpdateOption(((Miberia.AnsiSql.AST.SqlUpdateOption)(node)), ctx);
        //
        [DelegateRequest(1, 523, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeUpdateOutputClauseOption(TSqlUpdateOutputClauseOption node, TContext ctx)
        {
            // The call forwards to the general update option handler.
            EnterNodeUpdateOption(node, ctx);
            
        }
    }
}
