using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.Transact.Sql.Ast
{
    public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
    /// <summary>
    ///visit the node <see cref="TSqlUnionJoinKeyword"/> 
    /// </summary>
    /// <param name="node">the <see cref="TSqlUnionJoinKeyword"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 598, VisitorRequest.Visit)]
    protected virtual void VisitUnionJoinKeyword(TSqlUnionJoinKeyword node, TContext ctx)
    {
        // Keyword nodes default to the generic keyword handler. The same numeric pair in the
        // attribute is reused by all five stages of this node, and only the VisitorRequest value
        // tells them apart. Keep the pair unchanged when editing one stage.
        VisitKeyword(node, ctx);
    }
    
    /// <summary>
    ///visit the node <see cref="TSqlUnionJoinKeyword"/> before children
    /// </summary>
    /// <param name="node">the <see cref="TSqlUnionJoinKeyword"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 598, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUnionJoinKeyword(TSqlUnionJoinKeyword node, TContext ctx)
    {
        // Before-children stage of the keyword fallback. Each stage forwards only to the same
        // stage of the broader category, so overriding one stage never changes the others.
        BeforeChildrenKeyword(node, ctx);
    }
    
    /// <summary>
    ///visit the node <see cref="TSqlUnionJoinKeyword"/> after children
    /// </summary>
    /// <param name="node">the <see cref="TSqlUnionJoinKeyword"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 598, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUnionJoinKeyword(TSqlUnionJoinKeyword node, TContext ctx)
    {
        // After-children keyword fallback. It runs after the node's children have been visited, so
        // state pushed in the before-children stage can be popped here.
        AfterChildrenKeyword(node, ctx);
    }
    
    /// <summary>
    /// Automatically called when the visitor enters the node <see cref="TSqlUnionJoinKeyword"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlUnionJoinKeyword"/> the visitor is currently entering.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 598, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUnionJoinKeyword(TSqlUnionJoinKeyword node, TContext ctx)
    {
        // Enter and exit stages are separate from visit and children stages. An override here does
        // not replace VisitUnionJoinKeyword.
        EnterNodeKeyword(node, ctx);
    }
    
    /// <summary>
    /// Automatically called when the visitor exits the node <see cref="TSqlUnionJoinKeyword"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlUnionJoinKeyword"/> the visitor is currently exiting.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 598, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUnionJoinKeyword(TSqlUnionJoinKeyword node, TContext ctx)
    {
        // Mirrors the enter stage above. Enter and exit overrides should stay paired so context
        // state stays balanced across nodes.
        ExitNodeKeyword(node, ctx);
    }
    
    
    /// <summary>
    ///visit the node <see cref="TSqlViewAttributeKeyword"/> 
    /// </summary>
    /// <param name="node">the <see cref="TSqlViewAttributeKeyword"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 599, VisitorRequest.Visit)]
    protected virtual void VisitViewAttributeKeyword(TSqlViewAttributeKeyword node, TContext ctx)
    {
        // Same keyword fallback as the union join keyword, but under its own numeric pair. Two
        // node kinds must never share a pair.
        VisitKeyword(node, ctx);
    }
    
    /// <summary>
    ///visit the node <see cref="TSqlViewAttributeKeyword"/> before children
    /// </summary>
    /// <param name="node">the <see cref="TSqlViewAttributeKeyword"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 599, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenViewAttributeKeyword(TSqlViewAttributeKeyword node, TContext ctx)
    {
        // Forwards to the keyword before-children stage, like every keyword node here.
        BeforeChildrenKeyword(node, ctx);
    }
    
    /// <summary>
    ///visit the node <see cref="TSqlViewAttributeKeyword"/> after children
    /// </summary>
    /// <param name="node">the <see cref="TSqlViewAttributeKeyword"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 599, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenViewAttributeKeyword(TSqlViewAttributeKeyword node, TContext ctx)
    {
        // Forwards to the keyword after-children stage.
        AfterChildrenKeyword(node, ctx);
    }
    
    /// <summary>
    /// Automatically called when the visitor enters the node <see cref="TSqlViewAttributeKeyword"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlViewAttributeKeyword"/> the visitor is currently entering.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 599, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeViewAttributeKeyword(TSqlViewAttributeKeyword node, TContext ctx)
    {
        // Forwards to the keyword enter stage.
        EnterNodeKeyword(node, ctx);
    }
    
    /// <summary>
    /// Automatically called when the visitor exits the node <see cref="TSqlViewAttributeKeyword"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlViewAttributeKeyword"/> the visitor is currently exiting.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 599, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeViewAttributeKeyword(TSqlViewAttributeKeyword node, TContext ctx)
    {
        // Forwards to the keyword exit stage.
        ExitNodeKeyword(node, ctx);
    }
    
    
    /// <summary>
    ///visit the node <see cref="TSqlXmlFacetArgumentKeyword"/> 
    /// </summary>
    /// <param name="node">the <see cref="TSqlXmlFacetArgumentKeyword"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 600, VisitorRequest.Visit)]
    protected virtual void VisitXmlFacetArgumentKeyword(TSqlXmlFacetArgumentKeyword node, TContext ctx)
    {
        // Same keyword fallback. The pair here must differ from those of the other keyword nodes.
        VisitKeyword(node, ctx);
    }
    
    /// <summary>
    ///visit the node <see cref="TSqlXmlFacetArgumentKeyword"/> before children
    /// </summary>
    /// <param name="node">the <see cref="TSqlXmlFacetArgumentKeyword"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 600, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenXmlFacetArgumentKeyword(TSqlXmlFacetArgumentKeyword node, TContext ctx)
    {
        // Forwards to the keyword before-children stage.
        BeforeChildrenKeyword(node, ctx);
    }
    
    /// <summary>
    ///visit the node <see cref="TSqlXmlFacetArgumentKeyword"/> after children
    /// </summary>
    /// <param name="node">the <see cref="TSqlXmlFacetArgumentKeyword"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 600, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenXmlFacetArgumentKeyword(TSqlXmlFacetArgumentKeyword node, TContext ctx)
    {
        // Forwards to the keyword after-children stage.
        AfterChildrenKeyword(node, ctx);
    }
    
    /// <summary>
    /// Automatically called when the visitor enters the node <see cref="TSqlXmlFacetArgumentKeyword"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlXmlFacetArgumentKeyword"/> the visitor is currently entering.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 600, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeXmlFacetArgumentKeyword(TSqlXmlFacetArgumentKeyword node, TContext ctx)
    {
        // Forwards to the keyword enter stage.
        EnterNodeKeyword(node, ctx);
    }
    
    /// <summary>
    /// Automatically called when the visitor exits the node <see cref="TSqlXmlFacetArgumentKeyword"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlXmlFacetArgumentKeyword"/> the visitor is currently exiting.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 600, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeXmlFacetArgumentKeyword(TSqlXmlFacetArgumentKeyword node, TContext ctx)
    {
        // Forwards to the keyword exit stage.
        ExitNodeKeyword(node, ctx);
    }
    
    
    
    #region Backup section

    /// <summary>
    ///visit the node <see cref="TSqlBackupDatabase"/> 
    /// </summary>
    /// <param name="node">the <see cref="TSqlBackupDatabase"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 132, VisitorRequest.Visit)]
    protected virtual void VisitBackupDatabase(TSqlBackupDatabase node, TContext ctx)
    {
        // The backup statement defaults to the generic statement handler, so anything overriding
        // VisitStat also runs for backups. Its sub-clauses go to the compound handler instead.
        VisitStat(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlBackupDatabase"/> before children
    /// </summary>
    /// <param name="node">the <see cref="TSqlBackupDatabase"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 132, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBackupDatabase(TSqlBackupDatabase node, TContext ctx)
    {
        // Statement-level before-children fallback. It is shared with every other node routed to
        // the Stat handlers.
        BeforeChildrenStat(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlBackupDatabase"/> after children
    /// </summary>
    /// <param name="node">the <see cref="TSqlBackupDatabase"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 132, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBackupDatabase(TSqlBackupDatabase node, TContext ctx)
    {
        // Statement-level after-children fallback.
        AfterChildrenStat(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor enters the node <see cref="TSqlBackupDatabase"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlBackupDatabase"/> the visitor is currently entering.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 132, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBackupDatabase(TSqlBackupDatabase node, TContext ctx)
    {
        // Statement-level enter fallback.
        EnterNodeStat(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor exits the node <see cref="TSqlBackupDatabase"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlBackupDatabase"/> the visitor is currently exiting.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 132, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBackupDatabase(TSqlBackupDatabase node, TContext ctx)
    {
        // Statement-level exit fallback.
        ExitNodeStat(node, ctx);
    }


    /// <summary>
    ///visit the node <see cref="TSqlBackupWithClause"/> 
    /// </summary>
    /// <param name="node">the <see cref="TSqlBackupWithClause"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 133, VisitorRequest.Visit)]
    protected virtual void VisitBackupWithClause(TSqlBackupWithClause node, TContext ctx)
    {
        // The backup WITH clause is treated as a plain compound node. Overriding VisitCompound
        // affects it along with the mirror, device and differential clauses below.
        VisitCompound(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlBackupWithClause"/> before children
    /// </summary>
    /// <param name="node">the <see cref="TSqlBackupWithClause"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 133, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBackupWithClause(TSqlBackupWithClause node, TContext ctx)
    {
        // Compound before-children fallback.
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlBackupWithClause"/> after children
    /// </summary>
    /// <param name="node">the <see cref="TSqlBackupWithClause"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 133, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBackupWithClause(TSqlBackupWithClause node, TContext ctx)
    {
        // Compound after-children fallback.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor enters the node <see cref="TSqlBackupWithClause"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlBackupWithClause"/> the visitor is currently entering.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 133, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBackupWithClause(TSqlBackupWithClause node, TContext ctx)
    {
        // Compound enter fallback.
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor exits the node <see cref="TSqlBackupWithClause"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlBackupWithClause"/> the visitor is currently exiting.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 133, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBackupWithClause(TSqlBackupWithClause node, TContext ctx)
    {
        // Compound exit fallback.
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    ///visit the node <see cref="TSqlMirrorToClause"/> 
    /// </summary>
    /// <param name="node">the <see cref="TSqlMirrorToClause"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 134, VisitorRequest.Visit)]
    protected virtual void VisitMirrorToClause(TSqlMirrorToClause node, TContext ctx)
    {
        // The mirror clause shares the compound handler with the other backup clauses. It needs
        // its own override to be told apart from them.
        VisitCompound(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlMirrorToClause"/> before children
    /// </summary>
    /// <param name="node">the <see cref="TSqlMirrorToClause"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 134, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenMirrorToClause(TSqlMirrorToClause node, TContext ctx)
    {
        // Compound before-children fallback.
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlMirrorToClause"/> after children
    /// </summary>
    /// <param name="node">the <see cref="TSqlMirrorToClause"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 134, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenMirrorToClause(TSqlMirrorToClause node, TContext ctx)
    {
        // Compound after-children fallback.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor enters the node <see cref="TSqlMirrorToClause"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlMirrorToClause"/> the visitor is currently entering.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 134, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeMirrorToClause(TSqlMirrorToClause node, TContext ctx)
    {
        // Compound enter fallback.
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor exits the node <see cref="TSqlMirrorToClause"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlMirrorToClause"/> the visitor is currently exiting.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 134, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeMirrorToClause(TSqlMirrorToClause node, TContext ctx)
    {
        // Compound exit fallback.
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    ///visit the node <see cref="TSqlToBackupDevice"/> 
    /// </summary>
    /// <param name="node">the <see cref="TSqlToBackupDevice"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 135, VisitorRequest.Visit)]
    protected virtual void VisitToBackupDevice(TSqlToBackupDevice node, TContext ctx)
    {
        // The backup device target defaults to the compound handler.
        VisitCompound(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlToBackupDevice"/> before children
    /// </summary>
    /// <param name="node">the <see cref="TSqlToBackupDevice"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 135, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenToBackupDevice(TSqlToBackupDevice node, TContext ctx)
    {
        // Compound before-children fallback.
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlToBackupDevice"/> after children
    /// </summary>
    /// <param name="node">the <see cref="TSqlToBackupDevice"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 135, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenToBackupDevice(TSqlToBackupDevice node, TContext ctx)
    {
        // Compound after-children fallback.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor enters the node <see cref="TSqlToBackupDevice"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlToBackupDevice"/> the visitor is currently entering.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 135, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeToBackupDevice(TSqlToBackupDevice node, TContext ctx)
    {
        // Compound enter fallback.
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor exits the node <see cref="TSqlToBackupDevice"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlToBackupDevice"/> the visitor is currently exiting.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 135, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeToBackupDevice(TSqlToBackupDevice node, TContext ctx)
    {
        // Compound exit fallback.
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    ///visit the node <see cref="TSqlWithDifferential"/> 
    /// </summary>
    /// <param name="node">the <see cref="TSqlWithDifferential"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 136, VisitorRequest.Visit)]
    protected virtual void VisitWithDifferential(TSqlWithDifferential node, TContext ctx)
    {
        // The differential option defaults to the compound handler, like the other backup clauses.
        VisitCompound(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlWithDifferential"/> before children
    /// </summary>
    /// <param name="node">the <see cref="TSqlWithDifferential"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 136, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithDifferential(TSqlWithDifferential node, TContext ctx)
    {
        // Compound before-children fallback.
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlWithDifferential"/> after children
    /// </summary>
    /// <param name="node">the <see cref="TSqlWithDifferential"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 136, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithDifferential(TSqlWithDifferential node, TContext ctx)
    {
        // Compound after-children fallback.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor enters the node <see cref="TSqlWithDifferential"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlWithDifferential"/> the visitor is currently entering.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 136, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithDifferential(TSqlWithDifferential node, TContext ctx)
    {
        // Compound enter fallback.
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor exits the node <see cref="TSqlWithDifferential"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlWithDifferential"/> the visitor is currently exiting.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 136, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithDifferential(TSqlWithDifferential node, TContext ctx)
    {
        // Compound exit fallback.
        ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Operator Section
    
    /// <summary>
    ///visit the node <see cref="TSqlBitwiseExclusiveOr"/> 
    /// </summary>
    /// <param name="node">the <see cref="TSqlBitwiseExclusiveOr"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 137, VisitorRequest.Visit)]
    protected virtual void VisitBitwiseExclusiveOr(TSqlBitwiseExclusiveOr node, TContext ctx)
    {
        // Bitwise exclusive or goes to the calculation-operation handler, so arithmetic-style
        // overrides apply to it by default.
        VisitCalculationOperation(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlBitwiseExclusiveOr"/> before children
    /// </summary>
    /// <param name="node">the <see cref="TSqlBitwiseExclusiveOr"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 137, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBitwiseExclusiveOr(TSqlBitwiseExclusiveOr node, TContext ctx)
    {
        // Calculation-operation before-children fallback.
        BeforeChildrenCalculationOperation(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlBitwiseExclusiveOr"/> after children
    /// </summary>
    /// <param name="node">the <see cref="TSqlBitwiseExclusiveOr"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 137, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBitwiseExclusiveOr(TSqlBitwiseExclusiveOr node, TContext ctx)
    {
        // Calculation-operation after-children fallback.
        AfterChildrenCalculationOperation(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor enters the node <see cref="TSqlBitwiseExclusiveOr"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlBitwiseExclusiveOr"/> the visitor is currently entering.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 137, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBitwiseExclusiveOr(TSqlBitwiseExclusiveOr node, TContext ctx)
    {
        // Calculation-operation enter fallback.
        EnterNodeCalculationOperation(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor exits the node <see cref="TSqlBitwiseExclusiveOr"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlBitwiseExclusiveOr"/> the visitor is currently exiting.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 137, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBitwiseExclusiveOr(TSqlBitwiseExclusiveOr node, TContext ctx)
    {
        // Calculation-operation exit fallback.
        ExitNodeCalculationOperation(node, ctx);
    }

    
    /// <summary>
    ///visit the node <see cref="TSqlIs"/> 
    /// </summary>
    /// <param name="node">the <see cref="TSqlIs"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 138, VisitorRequest.Visit)]
    protected virtual void VisitIs(TSqlIs node, TContext ctx)
    {
        // IS is grouped with the evaluation operations, not with calculation operations like the
        // bitwise exclusive or above. Changing this target moves TSqlIs into the other set of
        // handlers.
        VisitEvaluationOperation(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlIs"/> before children
    /// </summary>
    /// <param name="node">the <see cref="TSqlIs"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 138, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenIs(TSqlIs node, TContext ctx)
    {
        // Evaluation-operation before-children fallback.
        BeforeChildrenEvaluationOperation(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlIs"/> after children
    /// </summary>
    /// <param name="node">the <see cref="TSqlIs"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 138, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenIs(TSqlIs node, TContext ctx)
    {
        // Evaluation-operation after-children fallback.
        AfterChildrenEvaluationOperation(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor enters the node <see cref="TSqlIs"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlIs"/> the visitor is currently entering.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 138, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeIs(TSqlIs node, TContext ctx)
    {
        // Evaluation-operation enter fallback.
        EnterNodeEvaluationOperation(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor exits the node <see cref="TSqlIs"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlIs"/> the visitor is currently exiting.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 138, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeIs(TSqlIs node, TContext ctx)
    {
        // Evaluation-operation exit fallback.
        ExitNodeEvaluationOperation(node, ctx);
    }
    #endregion

    #region BulkInsert section

    /// <summary>
    ///visit the node <see cref="TSqlBulkInsert"/> 
    /// </summary>
    /// <param name="node">the <see cref="TSqlBulkInsert"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 139, VisitorRequest.Visit)]
    protected virtual void VisitBulkInsert(TSqlBulkInsert node, TContext ctx)
    {
        // Bulk insert falls back to the data manipulation handler, not the compound one used by
        // its WITH clause. An override of VisitDataManipulationLanguage therefore also sees every
        // TSqlBulkInsert unless this method is overridden.
        VisitDataManipulationLanguage(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlBulkInsert"/> before children
    /// </summary>
    /// <param name="node">the <see cref="TSqlBulkInsert"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 139, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBulkInsert(TSqlBulkInsert node, TContext ctx)
    {
        // Data manipulation before-children fallback, shared with the other DML statements.
        BeforeChildrenDataManipulationLanguage(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlBulkInsert"/> after children
    /// </summary>
    /// <param name="node">the <see cref="TSqlBulkInsert"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 139, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBulkInsert(TSqlBulkInsert node, TContext ctx)
    {
        // Data manipulation after-children fallback.
        AfterChildrenDataManipulationLanguage(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor enters the node <see cref="TSqlBulkInsert"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlBulkInsert"/> the visitor is currently entering.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 139, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBulkInsert(TSqlBulkInsert node, TContext ctx)
    {
        // Data manipulation enter fallback.
        EnterNodeDataManipulationLanguage(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor exits the node <see cref="TSqlBulkInsert"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlBulkInsert"/> the visitor is currently exiting.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 139, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBulkInsert(TSqlBulkInsert node, TContext ctx)
    {
        // Data manipulation exit fallback.
        ExitNodeDataManipulationLanguage(node, ctx);
    }


    /// <summary>
    ///visit the node <see cref="TSqlBulkWith"/> 
    /// </summary>
    /// <param name="node">the <see cref="TSqlBulkWith"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 140, VisitorRequest.Visit)]
    protected virtual void VisitBulkWith(TSqlBulkWith node, TContext ctx)
    {
        // The bulk WITH clause goes straight to the compound handler, bypassing the bulk option
        // handler used by its options.
        VisitCompound(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlBulkWith"/> before children
    /// </summary>
    /// <param name="node">the <see cref="TSqlBulkWith"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 140, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBulkWith(TSqlBulkWith node, TContext ctx)
    {
        // Compound before-children fallback.
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlBulkWith"/> after children
    /// </summary>
    /// <param name="node">the <see cref="TSqlBulkWith"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 140, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBulkWith(TSqlBulkWith node, TContext ctx)
    {
        // Compound after-children fallback.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor enters the node <see cref="TSqlBulkWith"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlBulkWith"/> the visitor is currently entering.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 140, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBulkWith(TSqlBulkWith node, TContext ctx)
    {
        // Compound enter fallback.
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor exits the node <see cref="TSqlBulkWith"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlBulkWith"/> the visitor is currently exiting.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 140, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBulkWith(TSqlBulkWith node, TContext ctx)
    {
        // Compound exit fallback.
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    ///visit the node <see cref="TSqlNameExprBulkOption"/> 
    /// </summary>
    /// <param name="node">the <see cref="TSqlNameExprBulkOption"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 141, VisitorRequest.Visit)]
    protected virtual void VisitNameExprBulkOption(TSqlNameExprBulkOption node, TContext ctx)
    {
        // Bulk options go to the shared bulk option handler, not straight to the compound one.
        // This lets a subclass handle every bulk option kind in one place.
        VisitBulkOption(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlNameExprBulkOption"/> before children
    /// </summary>
    /// <param name="node">the <see cref="TSqlNameExprBulkOption"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 141, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenNameExprBulkOption(TSqlNameExprBulkOption node, TContext ctx)
    {
        // Bulk option before-children fallback.
        BeforeChildrenBulkOption(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlNameExprBulkOption"/> after children
    /// </summary>
    /// <param name="node">the <see cref="TSqlNameExprBulkOption"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 141, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenNameExprBulkOption(TSqlNameExprBulkOption node, TContext ctx)
    {
        // Bulk option after-children fallback.
        AfterChildrenBulkOption(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor enters the node <see cref="TSqlNameExprBulkOption"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlNameExprBulkOption"/> the visitor is currently entering.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 141, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeNameExprBulkOption(TSqlNameExprBulkOption node, TContext ctx)
    {
        // Bulk option enter fallback.
        EnterNodeBulkOption(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor exits the node <see cref="TSqlNameExprBulkOption"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlNameExprBulkOption"/> the visitor is currently exiting.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 141, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeNameExprBulkOption(TSqlNameExprBulkOption node, TContext ctx)
    {
        // Bulk option exit fallback.
        ExitNodeBulkOption(node, ctx);
    }


    /// <summary>
    ///visit the node <see cref="TSqlOrderBulkOption"/> 
    /// </summary>
    /// <param name="node">the <see cref="TSqlOrderBulkOption"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 142, VisitorRequest.Visit)]
    protected virtual void VisitOrderBulkOption(TSqlOrderBulkOption node, TContext ctx)
    {
        // Shares the bulk option handler with the name-expression option, so an override of
        // VisitBulkOption receives both kinds.
        VisitBulkOption(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlOrderBulkOption"/> before children
    /// </summary>
    /// <param name="node">the <see cref="TSqlOrderBulkOption"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 142, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenOrderBulkOption(TSqlOrderBulkOption node, TContext ctx)
    {
        // Bulk option before-children fallback.
        BeforeChildrenBulkOption(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlOrderBulkOption"/> after children
    /// </summary>
    /// <param name="node">the <see cref="TSqlOrderBulkOption"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 142, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenOrderBulkOption(TSqlOrderBulkOption node, TContext ctx)
    {
        // Bulk option after-children fallback.
        AfterChildrenBulkOption(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor enters the node <see cref="TSqlOrderBulkOption"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlOrderBulkOption"/> the visitor is currently entering.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 142, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeOrderBulkOption(TSqlOrderBulkOption node, TContext ctx)
    {
        // Bulk option enter fallback.
        EnterNodeBulkOption(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor exits the node <see cref="TSqlOrderBulkOption"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlOrderBulkOption"/> the visitor is currently exiting.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 142, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeOrderBulkOption(TSqlOrderBulkOption node, TContext ctx)
    {
        // Bulk option exit fallback.
        ExitNodeBulkOption(node, ctx);
    }
    #endregion

    #region AssemblyPermissionSet section

    /// <summary>
    ///visit the node <see cref="TSqlAssemblyPermissionSet"/> 
    /// </summary>
    /// <param name="node">the <see cref="TSqlAssemblyPermissionSet"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 143, VisitorRequest.Visit)]
    protected virtual void VisitAssemblyPermissionSet(TSqlAssemblyPermissionSet node, TContext ctx)
    {
        // The permission set clause is a compound node, unlike the CREATE ASSEMBLY statement that
        // holds it.
        VisitCompound(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlAssemblyPermissionSet"/> before children
    /// </summary>
    /// <param name="node">the <see cref="TSqlAssemblyPermissionSet"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 143, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAssemblyPermissionSet(TSqlAssemblyPermissionSet node, TContext ctx)
    {
        // Compound before-children fallback.
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlAssemblyPermissionSet"/> after children
    /// </summary>
    /// <param name="node">the <see cref="TSqlAssemblyPermissionSet"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 143, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAssemblyPermissionSet(TSqlAssemblyPermissionSet node, TContext ctx)
    {
        // Compound after-children fallback.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor enters the node <see cref="TSqlAssemblyPermissionSet"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlAssemblyPermissionSet"/> the visitor is currently entering.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 143, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAssemblyPermissionSet(TSqlAssemblyPermissionSet node, TContext ctx)
    {
        // Compound enter fallback.
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor exits the node <see cref="TSqlAssemblyPermissionSet"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlAssemblyPermissionSet"/> the visitor is currently exiting.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 143, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAssemblyPermissionSet(TSqlAssemblyPermissionSet node, TContext ctx)
    {
        // Compound exit fallback.
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    ///visit the node <see cref="TSqlCreateAssembly"/> 
    /// </summary>
    /// <param name="node">the <see cref="TSqlCreateAssembly"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 144, VisitorRequest.Visit)]
    protected virtual void VisitCreateAssembly(TSqlCreateAssembly node, TContext ctx)
    {
        // Creating an assembly is routed to the data definition handler, while its permission set
        // clause goes to the compound handler. Logic that must cover both needs an override in
        // each category.
        VisitDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlCreateAssembly"/> before children
    /// </summary>
    /// <param name="node">the <see cref="TSqlCreateAssembly"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 144, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenCreateAssembly(TSqlCreateAssembly node, TContext ctx)
    {
        // Data definition before-children fallback.
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlCreateAssembly"/> after children
    /// </summary>
    /// <param name="node">the <see cref="TSqlCreateAssembly"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 144, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenCreateAssembly(TSqlCreateAssembly node, TContext ctx)
    {
        // Data definition after-children fallback.
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor enters the node <see cref="TSqlCreateAssembly"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlCreateAssembly"/> the visitor is currently entering.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 144, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeCreateAssembly(TSqlCreateAssembly node, TContext ctx)
    {
        // Data definition enter fallback.
        EnterNodeDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor exits the node <see cref="TSqlCreateAssembly"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlCreateAssembly"/> the visitor is currently exiting.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 144, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeCreateAssembly(TSqlCreateAssembly node, TContext ctx)
    {
        // Data definition exit fallback.
        ExitNodeDataDefinitionLanguage(node, ctx);
    }
    #endregion

    #region Database snapshot

    /// <summary>
    ///visit the node <see cref="TSqlDatabaseFileSpec"/> 
    /// </summary>
    /// <param name="node">the <see cref="TSqlDatabaseFileSpec"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 145, VisitorRequest.Visit)]
    protected virtual void VisitDatabaseFileSpec(TSqlDatabaseFileSpec node, TContext ctx)
    {
        // The database file spec defaults to the compound handler.
        VisitCompound(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlDatabaseFileSpec"/> before children
    /// </summary>
    /// <param name="node">the <see cref="TSqlDatabaseFileSpec"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 145, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDatabaseFileSpec(TSqlDatabaseFileSpec node, TContext ctx)
    {
        // Compound before-children fallback.
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlDatabaseFileSpec"/> after children
    /// </summary>
    /// <param name="node">the <see cref="TSqlDatabaseFileSpec"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 145, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDatabaseFileSpec(TSqlDatabaseFileSpec node, TContext ctx)
    {
        // Compound after-children fallback.
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor enters the node <see cref="TSqlDatabaseFileSpec"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlDatabaseFileSpec"/> the visitor is currently entering.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 145, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDatabaseFileSpec(TSqlDatabaseFileSpec node, TContext ctx)
    {
        // Compound enter fallback.
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Automatically called when the visitor exits the node <see cref="TSqlDatabaseFileSpec"/>.
    /// </summary>
    /// <param name="node">the <see cref="TSqlDatabaseFileSpec"/> the visitor is currently exiting.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 145, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDatabaseFileSpec(TSqlDatabaseFileSpec node, TContext ctx)
    {
        // Compound exit fallback.
        ExitNodeCompound(node, ctx);
    }


    /// <summary>
    ///visit the node <see cref="TSqlDatabaseSnapshotClause"/> 
    /// </summary>
    /// <param name="node">the <see cref="TSqlDatabaseSnapshotClause"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 146, VisitorRequest.Visit)]
    protected virtual void VisitDatabaseSnapshotClause(TSqlDatabaseSnapshotClause node, TContext ctx)
    {
        // The snapshot clause defaults to the compound handler, the same as the file spec.
        VisitCompound(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlDatabaseSnapshotClause"/> before children
    /// </summary>
    /// <param name="node">the <see cref="TSqlDatabaseSnapshotClause"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 146, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDatabaseSnapshotClause(TSqlDatabaseSnapshotClause node, TContext ctx)
    {
        // Compound before-children fallback.
        BeforeChildrenCompound(node, ctx);
    }

    /// <summary>
    ///visit the node <see cref="TSqlDatabaseSnapshotClause"/> after children
    /// </summary>
    /// <param name="node">the <see cref="TSqlDatabaseSnapshotClause"/> to visit.</param>
    /// <param name="ctx">the current context of the visitor.</param>
    [DelegateRequest(1, 146, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDatabaseSnapshotClause(TSqlDatabaseSnapshotClause node, TContext ctx)
    {
        // Compound after-children fallback.
        AfterChildrenCompound(node, ctx);
    }
    
    
    #endregion
    }
}
