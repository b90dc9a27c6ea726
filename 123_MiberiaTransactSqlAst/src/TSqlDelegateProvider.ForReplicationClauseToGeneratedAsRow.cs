/*
 * Routes visitor callbacks for seventeen T-SQL syntax-tree node types to more general handlers on
 * the same provider. Each handler carries a DelegateRequest attribute with the constant 1, a
 * per-node-type number from 178 to 194, and a request kind: Visit, BeforeChildren, AfterChildren,
 * EnterNode or ExitNode. Most node types fall through to the Compound handlers. Procedure
 * parameters go to the ParameterDeclaration handlers, FileStreamOn goes to the IndexOption
 * handlers, and check constraints and generated-as-row nodes go to the ANSI SQL overloads through
 * an explicit cast. Every handler is protected virtual, so a subclass can replace one node type's
 * behavior for one request kind and leave the rest on the default path.
 */
using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public abstract partial class TSqlDelegateProvider<TContext>:SqlDelegateProvider<TContext>
    {
        #region ForReplicationClause
        
        /// <summary>
        /// Handles entry into a TSqlForReplicationClause node by deferring to the general compound
        /// entry handler. In this file this node type gets an EnterNode handler and an ExitNode
        /// handler. Both are tagged 1 and 178 and differ only in the request kind.
        /// </summary>
        [DelegateRequest(1, 178, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForReplicationClause(
            TSqlForReplicationClause node,
            TContext ctx)
        {
            // The node is passed as is, so TSqlForReplicationClause must convert implicitly to the
            // parameter type of EnterNodeCompound for this to compile. The context object goes
            // through unchanged, so any state kept in ctx is shared with the general handler.
            this.EnterNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// Mirrors the entry handler. Whatever EnterNodeCompound does with this node on the way in,
        /// ExitNodeCompound handles on the way out. An override of one of the pair should be
        /// checked against the other so the two stay consistent.
        /// </summary>
        [DelegateRequest(1, 178, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForReplicationClause(
            TSqlForReplicationClause node,
            TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        #endregion
        
        #region NativeCompilationOption
        
        /// <summary>
        /// The five handlers for TSqlNativeCompilationOption all use the attribute arguments 1 and
        /// 179 and differ only in VisitorRequest. Changing the number on one handler without the
        /// others would split this node type's handlers across two numbers.
        /// </summary>
        [DelegateRequest(1, 179, VisitorRequest.Visit)]
        protected virtual void VisitNativeCompilationOption(
            TSqlNativeCompilationOption node,
            TContext ctx)
        {
            // Falling back to VisitCompound keeps native compilation options on the same default
            // path as the other compound nodes in this file. An override that calls neither this
            // method nor VisitCompound drops that default for this node type.
            this.VisitCompound(node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren and AfterChildren map one to one onto the Compound handlers of the same
        /// kind. Whatever order the traversal issues these requests in is therefore kept unchanged
        /// for this node type.
        /// </summary>
        [DelegateRequest(1, 179, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNativeCompilationOption(
            TSqlNativeCompilationOption node,
            TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 179, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNativeCompilationOption(
            TSqlNativeCompilationOption node,
            TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 179, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNativeCompilationOption(
            TSqlNativeCompilationOption node,
            TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 179, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNativeCompilationOption(
            TSqlNativeCompilationOption node,
            TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        #endregion
        
        #region ProcedureParameter
        
        /// <summary>
        /// Procedure parameters reuse the ParameterDeclaration handlers rather than the Compound
        /// ones, so their default handling matches other parameter declarations. All five request
        /// kinds under number 180 follow this mapping.
        /// </summary>
        [DelegateRequest(1, 180, VisitorRequest.Visit)]
        protected virtual void VisitProcedureParameter(
            TSqlProcedureParameter node,
            TContext ctx)
        {
            // No cast is needed because the target method has a different name, so overload
            // resolution cannot choose this method again. TSqlProcedureParameter only has to
            // convert implicitly to the parameter type of VisitParameterDeclaration.
            this.VisitParameterDeclaration(node, ctx);
        }
        
        [DelegateRequest(1, 180, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenProcedureParameter(
            TSqlProcedureParameter node,
            TContext ctx)
        {
            this.BeforeChildrenParameterDeclaration(node, ctx);
        }
        
        [DelegateRequest(1, 180, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenProcedureParameter(
            TSqlProcedureParameter node,
            TContext ctx)
        {
            this.AfterChildrenParameterDeclaration(node, ctx);
        }
        
        [DelegateRequest(1, 180, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeProcedureParameter(
            TSqlProcedureParameter node,
            TContext ctx)
        {
            this.EnterNodeParameterDeclaration(node, ctx);
        }
        
        /// <summary>
        /// The exit handler mirrors EnterNodeProcedureParameter. By default, entry and exit for a
        /// procedure parameter both land in the ParameterDeclaration pair, and an override of one
        /// should keep the other in step.
        /// </summary>
        [DelegateRequest(1, 180, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeProcedureParameter(
            TSqlProcedureParameter node,
            TContext ctx)
        {
            this.ExitNodeParameterDeclaration(node, ctx);
        }
        
        #endregion
        
        #region RecompileOption
        
        /// <summary>
        /// Number 181 belongs to TSqlRecompileOption. As an example, a Visit request handled here
        /// for a recompile option node runs VisitCompound(node, ctx) with the same node and context
        /// objects, and does nothing else.
        /// </summary>
        [DelegateRequest(1, 181, VisitorRequest.Visit)]
        protected virtual void VisitRecompileOption(
            TSqlRecompileOption node,
            TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(1, 181, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRecompileOption(
            TSqlRecompileOption node,
            TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 181, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRecompileOption(
            TSqlRecompileOption node,
            TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 181, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRecompileOption(
            TSqlRecompileOption node,
            TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        /// <summary>
        /// This is the last of the five RecompileOption handlers. Each one forwards to the Compound
        /// handler of the matching kind, so this node type has no recompile-specific logic unless a
        /// subclass overrides it.
        /// </summary>
        [DelegateRequest(1, 181, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRecompileOption(
            TSqlRecompileOption node,
            TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        #endregion
        
        #region SchemaBindingOption
        
        /// <summary>
        /// Number 182 belongs to TSqlSchemaBindingOption, with the same Compound forwarding
        /// pattern. Overriding only one of its five handlers leaves the other four on the default
        /// path.
        /// </summary>
        [DelegateRequest(1, 182, VisitorRequest.Visit)]
        protected virtual void VisitSchemaBindingOption(
            TSqlSchemaBindingOption node,
            TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(1, 182, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSchemaBindingOption(
            TSqlSchemaBindingOption node,
            TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 182, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSchemaBindingOption(
            TSqlSchemaBindingOption node,
            TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 182, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSchemaBindingOption(
            TSqlSchemaBindingOption node,
            TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 182, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSchemaBindingOption(
            TSqlSchemaBindingOption node,
            TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        #endregion
        
        #region WithProcedureOption
        
        /// <summary>
        /// Number 183 belongs to TSqlWithProcedureOption. These handlers pass the node to the
        /// Compound handlers unchanged, so any treatment specific to this node type has to come
        /// from an override here.
        /// </summary>
        [DelegateRequest(1, 183, VisitorRequest.Visit)]
        protected virtual void VisitWithProcedureOption(
            TSqlWithProcedureOption node,
            TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(1, 183, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWithProcedureOption(
            TSqlWithProcedureOption node,
            TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 183, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWithProcedureOption(
            TSqlWithProcedureOption node,
            TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 183, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWithProcedureOption(
            TSqlWithProcedureOption node,
            TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 183, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWithProcedureOption(
            TSqlWithProcedureOption node,
            TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        #endregion
        
        #region AsExpressionColumnOption
        
        /// <summary>
        /// Number 184 belongs to TSqlAsExpressionColumnOption. All five request kinds forward to
        /// the Compound handlers of the same kind with the node and context untouched.
        /// </summary>
        [DelegateRequest(1, 184, VisitorRequest.Visit)]
        protected virtual void VisitAsExpressionColumnOption(
            TSqlAsExpressionColumnOption node,
            TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(1, 184, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAsExpressionColumnOption(
            TSqlAsExpressionColumnOption node,
            TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 184, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAsExpressionColumnOption(
            TSqlAsExpressionColumnOption node,
            TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 184, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAsExpressionColumnOption(
            TSqlAsExpressionColumnOption node,
            TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 184, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAsExpressionColumnOption(
            TSqlAsExpressionColumnOption node,
            TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        #endregion
        
        #region CheckColumnConstraint
        
        /// <summary>
        /// Check column constraints are handed to the ANSI SQL handler of the same name. This
        /// handler casts to SqlCheckColumnConstraint instead of forwarding to the Compound
        /// handlers.
        /// </summary>
        [DelegateRequest(1, 185, VisitorRequest.Visit)]
        protected virtual void VisitCheckColumnConstraint(
            TSqlCheckColumnConstraint node,
            TContext ctx)
        {
            // The cast decides which overload is called. Without it, overload resolution would
            // pick this same method for a TSqlCheckColumnConstraint argument, and the call would
            // recurse until the stack overflows.
            this.VisitCheckColumnConstraint((SqlCheckColumnConstraint)node, ctx);
        }
        
        [DelegateRequest(1, 185, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCheckColumnConstraint(
            TSqlCheckColumnConstraint node,
            TContext ctx)
        {
            // The same cast appears in each of the five handlers under number 185. Removing it
            // from any one of them turns that handler into a call to itself.
            this.BeforeChildrenCheckColumnConstraint((SqlCheckColumnConstraint)node, ctx);
        }
        
        [DelegateRequest(1, 185, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCheckColumnConstraint(
            TSqlCheckColumnConstraint node,
            TContext ctx)
        {
            this.AfterChildrenCheckColumnConstraint((SqlCheckColumnConstraint)node, ctx);
        }
        
        [DelegateRequest(1, 185, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCheckColumnConstraint(
            TSqlCheckColumnConstraint node,
            TContext ctx)
        {
            this.EnterNodeCheckColumnConstraint((SqlCheckColumnConstraint)node, ctx);
        }
        
        [DelegateRequest(1, 185, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCheckColumnConstraint(
            TSqlCheckColumnConstraint node,
            TContext ctx)
        {
            // ExitNode follows the same cast pattern. Entry and exit for a check column constraint
            // therefore both go through the SqlCheckColumnConstraint overloads by default.
            this.ExitNodeCheckColumnConstraint((SqlCheckColumnConstraint)node, ctx);
        }
        
        #endregion
        
        #region ColumnEncryptedOption
        
        /// <summary>
        /// Number 186 belongs to TSqlColumnEncryptedOption. All five of its handlers forward to the
        /// Compound handlers of the matching request kind.
        /// </summary>
        [DelegateRequest(1, 186, VisitorRequest.Visit)]
        protected virtual void VisitColumnEncryptedOption(
            TSqlColumnEncryptedOption node,
            TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(1, 186, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnEncryptedOption(
            TSqlColumnEncryptedOption node,
            TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 186, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnEncryptedOption(
            TSqlColumnEncryptedOption node,
            TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 186, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnEncryptedOption(
            TSqlColumnEncryptedOption node,
            TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 186, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnEncryptedOption(
            TSqlColumnEncryptedOption node,
            TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        #endregion
        
        #region ColumnIndex
        
        /// <summary>
        /// Number 187 belongs to TSqlColumnIndex. The node is handled as a plain compound, not
        /// through the IndexOption handlers that FileStreamOn uses further down.
        /// </summary>
        [DelegateRequest(1, 187, VisitorRequest.Visit)]
        protected virtual void VisitColumnIndex(
            TSqlColumnIndex node,
            TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(1, 187, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnIndex(
            TSqlColumnIndex node,
            TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 187, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnIndex(
            TSqlColumnIndex node,
            TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 187, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnIndex(
            TSqlColumnIndex node,
            TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 187, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnIndex(
            TSqlColumnIndex node,
            TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        #endregion
        
        #region ColumnMaskedOption
        
        /// <summary>
        /// Number 188 belongs to TSqlColumnMaskedOption, with the usual Compound forwarding for all
        /// five request kinds.
        /// </summary>
        [DelegateRequest(1, 188, VisitorRequest.Visit)]
        protected virtual void VisitColumnMaskedOption(
            TSqlColumnMaskedOption node,
            TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(1, 188, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnMaskedOption(
            TSqlColumnMaskedOption node,
            TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 188, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnMaskedOption(
            TSqlColumnMaskedOption node,
            TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 188, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnMaskedOption(
            TSqlColumnMaskedOption node,
            TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 188, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnMaskedOption(
            TSqlColumnMaskedOption node,
            TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        #endregion
        
        #region ColumnOptionKeyword
        
        /// <summary>
        /// Number 189 belongs to TSqlColumnOptionKeyword. Its handlers forward unchanged to the
        /// Compound handlers.
        /// </summary>
        [DelegateRequest(1, 189, VisitorRequest.Visit)]
        protected virtual void VisitColumnOptionKeyword(
            TSqlColumnOptionKeyword node,
            TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(1, 189, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnOptionKeyword(
            TSqlColumnOptionKeyword node,
            TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 189, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnOptionKeyword(
            TSqlColumnOptionKeyword node,
            TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 189, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnOptionKeyword(
            TSqlColumnOptionKeyword node,
            TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 189, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnOptionKeyword(
            TSqlColumnOptionKeyword node,
            TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        #endregion
        
        #region DataCompression
        
        /// <summary>
        /// Number 190 belongs to TSqlDataCompression. All five of its handlers forward to the
        /// Compound handlers of the same kind.
        /// </summary>
        [DelegateRequest(1, 190, VisitorRequest.Visit)]
        protected virtual void VisitDataCompression(
            TSqlDataCompression node,
            TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(1, 190, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDataCompression(
            TSqlDataCompression node,
            TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 190, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDataCompression(
            TSqlDataCompression node,
            TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 190, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDataCompression(
            TSqlDataCompression node,
            TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 190, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDataCompression(
            TSqlDataCompression node,
            TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        #endregion
        
        #region EncryptionTypeEquals
        
        /// <summary>
        /// Number 191 belongs to TSqlEncryptionTypeEquals, forwarded to the Compound handlers like
        /// most node types in this file.
        /// </summary>
        [DelegateRequest(1, 191, VisitorRequest.Visit)]
        protected virtual void VisitEncryptionTypeEquals(
            TSqlEncryptionTypeEquals node,
            TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(1, 191, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEncryptionTypeEquals(
            TSqlEncryptionTypeEquals node,
            TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 191, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEncryptionTypeEquals(
            TSqlEncryptionTypeEquals node,
            TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 191, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEncryptionTypeEquals(
            TSqlEncryptionTypeEquals node,
            TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 191, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEncryptionTypeEquals(
            TSqlEncryptionTypeEquals node,
            TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        #endregion
        
        #region FileStreamOn
        
        /// <summary>
        /// FileStreamOn is routed to the IndexOption handlers, so by default it is treated like an
        /// index option rather than a generic compound. All five request kinds under number 192
        /// follow this mapping.
        /// </summary>
        [DelegateRequest(1, 192, VisitorRequest.Visit)]
        protected virtual void VisitFileStreamOn(
            TSqlFileStreamOn node,
            TContext ctx)
        {
            // No cast is used here because VisitIndexOption has a different name and cannot
            // resolve back to this method. TSqlFileStreamOn only needs an implicit conversion to
            // the parameter type of VisitIndexOption.
            this.VisitIndexOption(node, ctx);
        }
        
        [DelegateRequest(1, 192, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFileStreamOn(
            TSqlFileStreamOn node,
            TContext ctx)
        {
            this.BeforeChildrenIndexOption(node, ctx);
        }
        
        [DelegateRequest(1, 192, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFileStreamOn(
            TSqlFileStreamOn node,
            TContext ctx)
        {
            this.AfterChildrenIndexOption(node, ctx);
        }
        
        [DelegateRequest(1, 192, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFileStreamOn(
            TSqlFileStreamOn node,
            TContext ctx)
        {
            this.EnterNodeIndexOption(node, ctx);
        }
        
        [DelegateRequest(1, 192, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFileStreamOn(
            TSqlFileStreamOn node,
            TContext ctx)
        {
            this.ExitNodeIndexOption(node, ctx);
        }
        
        #endregion
        
        #region FillFactor
        
        /// <summary>
        /// Number 193 belongs to TSqlFillFactor, which goes to the Compound handlers even though
        /// FileStreamOn above uses the IndexOption ones.
        /// </summary>
        [DelegateRequest(1, 193, VisitorRequest.Visit)]
        protected virtual void VisitFillFactor(
            TSqlFillFactor node,
            TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
        
        [DelegateRequest(1, 193, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFillFactor(
            TSqlFillFactor node,
            TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 193, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFillFactor(
            TSqlFillFactor node,
            TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }
        
        [DelegateRequest(1, 193, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFillFactor(
            TSqlFillFactor node,
            TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }
        
        [DelegateRequest(1, 193, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFillFactor(
            TSqlFillFactor node,
            TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }
        
        #endregion
        
        #region GeneratedAsRow
        
        /// <summary>
        /// Generated-as-row nodes go to the ANSI SQL handler through a cast to SqlGeneratedAsRow,
        /// the same technique the CheckColumnConstraint handlers use.
        /// </summary>
        [DelegateRequest(1, 194, VisitorRequest.Visit)]
        protected virtual void VisitGeneratedAsRow(
            TSqlGeneratedAsRow node,
            TContext ctx)
        {
            // Without the cast, a TSqlGeneratedAsRow argument would bind to this same method and
            // recurse until the stack overflows. The cast makes the call reach the
            // SqlGeneratedAsRow overload.
            this.VisitGeneratedAsRow((SqlGeneratedAsRow)node, ctx);
        }
        
        /// <summary>
        /// BeforeChildren uses the same cast to reach the SqlGeneratedAsRow overload. In this file
        /// these two handlers are the ones declared under number 194.
        /// </summary>
        [DelegateRequest(1, 194, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGeneratedAsRow(
            TSqlGeneratedAsRow node,
            TContext ctx)
        {
            this.BeforeChildrenGeneratedAsRow((SqlGeneratedAsRow)node, ctx);
        }
        
        #endregion
    }
}
