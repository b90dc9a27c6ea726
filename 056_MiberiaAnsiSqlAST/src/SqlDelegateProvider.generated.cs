namespace Miberia.AnsiSql.AST;

using Zenletia.Common.Visitor;

public abstract partial class SqlDelegateProvider<TContext> : Zenletia.Common.Tools.DelegateProviderBase<TContext>
{
    #region Miberia.AnsiSql.AST.SqlPrivilegedObject

    /// <summary>This method got called before visiting the children of the node type <see cref = "SqlPrivilegedObject" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 148, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPrivilegedObject(SqlPrivilegedObject node, TContext ctx)
    {
        // Falls back to the compound hook; an override that does not call it also cuts off any
        // compound-level handling for this node.
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the children of the node type <see cref = "SqlPrivilegedObject" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 148, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPrivilegedObject(SqlPrivilegedObject node, TContext ctx)
    {
        // Pairs with the before-children forward above; keep them consistent when overriding.
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the node type <see cref = "SqlPrivilegedObject" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 148, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePrivilegedObject(SqlPrivilegedObject node, TContext ctx)
    {
        // Every enter forwarded here has a matching exit forward below, so compound-level state
        // opened on enter can be closed on exit.
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the node type <see cref = "SqlPrivilegedObject" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 148, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePrivilegedObject(SqlPrivilegedObject node, TContext ctx)
    {
        // Counterpart of the enter forward; skipping it while keeping the enter leaves
        // compound-level handling unbalanced.
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Miberia.AnsiSql.AST.SqlPrivilegedObjectNames

    /// <summary>This method got called when visiting the node type <see cref = "SqlPrivilegedObjectNames" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 149, VisitorRequest.Visit)]
    protected virtual void VisitPrivilegedObjectNames(SqlPrivilegedObjectNames node, TContext ctx)
    {
        // Default visit handling is the compound one; override to treat this node on its own.
        this.VisitCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the children of the node type <see cref = "SqlPrivilegedObjectNames" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 149, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPrivilegedObjectNames(SqlPrivilegedObjectNames node, TContext ctx)
    {
        // Falls back to the compound before-children hook.
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the children of the node type <see cref = "SqlPrivilegedObjectNames" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 149, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPrivilegedObjectNames(SqlPrivilegedObjectNames node, TContext ctx)
    {
        // Pairs with the before-children forward above.
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the node type <see cref = "SqlPrivilegedObjectNames" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 149, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePrivilegedObjectNames(SqlPrivilegedObjectNames node, TContext ctx)
    {
        // Enter and exit both forward to the compound hooks, keeping them balanced.
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the node type <see cref = "SqlPrivilegedObjectNames" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 149, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePrivilegedObjectNames(SqlPrivilegedObjectNames node, TContext ctx)
    {
        // Counterpart of the enter forward above.
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Miberia.AnsiSql.AST.SqlPrivileges

    /// <summary>This method got called when visiting the node type <see cref = "SqlPrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 150, VisitorRequest.Visit)]
    protected virtual void VisitPrivileges(SqlPrivileges node, TContext ctx)
    {
        // Default visit handling is the compound one.
        this.VisitCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the children of the node type <see cref = "SqlPrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 150, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPrivileges(SqlPrivileges node, TContext ctx)
    {
        // Falls back to the compound before-children hook.
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the children of the node type <see cref = "SqlPrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 150, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPrivileges(SqlPrivileges node, TContext ctx)
    {
        // Pairs with the before-children forward above.
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the node type <see cref = "SqlPrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 150, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePrivileges(SqlPrivileges node, TContext ctx)
    {
        // Enter and exit both forward to the compound hooks, keeping them balanced.
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the node type <see cref = "SqlPrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 150, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePrivileges(SqlPrivileges node, TContext ctx)
    {
        // Counterpart of the enter forward above.
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Miberia.AnsiSql.AST.SqlPublicRole

    /// <summary>This method got called when visiting the node type <see cref = "SqlPublicRole" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 151, VisitorRequest.Visit)]
    protected virtual void VisitPublicRole(SqlPublicRole node, TContext ctx)
    {
        // Default visit handling is the compound one.
        this.VisitCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the children of the node type <see cref = "SqlPublicRole" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 151, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPublicRole(SqlPublicRole node, TContext ctx)
    {
        // Falls back to the compound before-children hook.
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the children of the node type <see cref = "SqlPublicRole" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 151, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPublicRole(SqlPublicRole node, TContext ctx)
    {
        // Pairs with the before-children forward above.
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the node type <see cref = "SqlPublicRole" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 151, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePublicRole(SqlPublicRole node, TContext ctx)
    {
        // Enter and exit both forward to the compound hooks.
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the node type <see cref = "SqlPublicRole" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 151, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePublicRole(SqlPublicRole node, TContext ctx)
    {
        // Counterpart of the enter forward above.
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Miberia.AnsiSql.AST.SqlRevokeOperationOption

    /// <summary>This method got called when visiting the node type <see cref = "SqlRevokeOperationOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 152, VisitorRequest.Visit)]
    protected virtual void VisitRevokeOperationOption(SqlRevokeOperationOption node, TContext ctx)
    {
        // Default visit handling is the compound one.
        this.VisitCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the children of the node type <see cref = "SqlRevokeOperationOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 152, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRevokeOperationOption(SqlRevokeOperationOption node, TContext ctx)
    {
        // Falls back to the compound before-children hook.
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the children of the node type <see cref = "SqlRevokeOperationOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 152, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRevokeOperationOption(SqlRevokeOperationOption node, TContext ctx)
    {
        // Pairs with the before-children forward above.
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the node type <see cref = "SqlRevokeOperationOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 152, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRevokeOperationOption(SqlRevokeOperationOption node, TContext ctx)
    {
        // Enter and exit both forward to the compound hooks.
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the node type <see cref = "SqlRevokeOperationOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 152, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRevokeOperationOption(SqlRevokeOperationOption node, TContext ctx)
    {
        // Counterpart of the enter forward above.
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Miberia.AnsiSql.AST.SqlRevokeStatement

    /// <summary>This method got called when visiting the node type <see cref = "SqlRevokeStatement" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 153, VisitorRequest.Visit)]
    protected virtual void VisitRevokeStatement(SqlRevokeStatement node, TContext ctx)
    {
        // Revoke statements fall back to the data-control-privileges hook rather than the compound
        // one, so logic shared by the data-control statements also runs for REVOKE unless this
        // override skips the call.
        this.VisitDataControlPrivileges(node, ctx);
    }

    /// <summary>This method got called before visiting the children of the node type <see cref = "SqlRevokeStatement" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 153, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRevokeStatement(SqlRevokeStatement node, TContext ctx)
    {
        // Forwarding to the data-control-privileges hook keeps the before-children step of REVOKE
        // paired with the same general hook used by its other phases.
        this.BeforeChildrenDataControlPrivileges(node, ctx);
    }

    /// <summary>This method got called after visiting the children of the node type <see cref = "SqlRevokeStatement" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 153, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRevokeStatement(SqlRevokeStatement node, TContext ctx)
    {
        // Paired with the before-children forward above; an override that drops one of the two
        // should drop the other too, or the general hook sees an unbalanced sequence.
        this.AfterChildrenDataControlPrivileges(node, ctx);
    }

    /// <summary>This method got called before visiting the node type <see cref = "SqlRevokeStatement" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 153, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRevokeStatement(SqlRevokeStatement node, TContext ctx)
    {
        // Entering a REVOKE node runs the data-control-privileges enter logic by default.
        this.EnterNodeDataControlPrivileges(node, ctx);
    }

    /// <summary>This method got called after visiting the node type <see cref = "SqlRevokeStatement" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 153, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRevokeStatement(SqlRevokeStatement node, TContext ctx)
    {
        // Matches the enter forward above, so the general hook sees one enter and one exit per
        // REVOKE node.
        this.ExitNodeDataControlPrivileges(node, ctx);
    }
    #endregion

    #region Miberia.AnsiSql.AST.SqlRoleName

    /// <summary>This method got called when visiting the node type <see cref = "SqlRoleName" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 154, VisitorRequest.Visit)]
    protected virtual void VisitRoleName(SqlRoleName node, TContext ctx)
    {
        // Default visit handling is the compound one.
        this.VisitCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the children of the node type <see cref = "SqlRoleName" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 154, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRoleName(SqlRoleName node, TContext ctx)
    {
        // Falls back to the compound before-children hook.
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the children of the node type <see cref = "SqlRoleName" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 154, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRoleName(SqlRoleName node, TContext ctx)
    {
        // Pairs with the before-children forward above.
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the node type <see cref = "SqlRoleName" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 154, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRoleName(SqlRoleName node, TContext ctx)
    {
        // Enter and exit both forward to the compound hooks.
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the node type <see cref = "SqlRoleName" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 154, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRoleName(SqlRoleName node, TContext ctx)
    {
        // Counterpart of the enter forward above.
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Miberia.AnsiSql.AST.SqlRolePrivileges

    /// <summary>This method got called when visiting the node type <see cref = "SqlRolePrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 155, VisitorRequest.Visit)]
    protected virtual void VisitRolePrivileges(SqlRolePrivileges node, TContext ctx)
    {
        // Default visit handling is the compound one.
        this.VisitCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the children of the node type <see cref = "SqlRolePrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 155, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRolePrivileges(SqlRolePrivileges node, TContext ctx)
    {
        // Falls back to the compound before-children hook.
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the children of the node type <see cref = "SqlRolePrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 155, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRolePrivileges(SqlRolePrivileges node, TContext ctx)
    {
        // Pairs with the before-children forward above.
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the node type <see cref = "SqlRolePrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 155, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRolePrivileges(SqlRolePrivileges node, TContext ctx)
    {
        // Enter and exit both forward to the compound hooks.
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the node type <see cref = "SqlRolePrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 155, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRolePrivileges(SqlRolePrivileges node, TContext ctx)
    {
        // Counterpart of the enter forward above.
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Miberia.AnsiSql.AST.SqlRoutineDesignator

    /// <summary>This method got called when visiting the node type <see cref = "SqlRoutineDesignator" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 156, VisitorRequest.Visit)]
    protected virtual void VisitRoutineDesignator(SqlRoutineDesignator node, TContext ctx)
    {
        // Default visit handling is the compound one.
        this.VisitCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the children of the node type <see cref = "SqlRoutineDesignator" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 156, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRoutineDesignator(SqlRoutineDesignator node, TContext ctx)
    {
        // Falls back to the compound before-children hook.
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the children of the node type <see cref = "SqlRoutineDesignator" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 156, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRoutineDesignator(SqlRoutineDesignator node, TContext ctx)
    {
        // Pairs with the before-children forward above.
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the node type <see cref = "SqlRoutineDesignator" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 156, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRoutineDesignator(SqlRoutineDesignator node, TContext ctx)
    {
        // Enter and exit both forward to the compound hooks.
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the node type <see cref = "SqlRoutineDesignator" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 156, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRoutineDesignator(SqlRoutineDesignator node, TContext ctx)
    {
        // Counterpart of the enter forward above.
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Miberia.AnsiSql.AST.SqlRoutinePrivileges

    /// <summary>This method got called when visiting the node type <see cref = "SqlRoutinePrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 157, VisitorRequest.Visit)]
    protected virtual void VisitRoutinePrivileges(SqlRoutinePrivileges node, TContext ctx)
    {
        // Default visit handling is the compound one.
        this.VisitCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the children of the node type <see cref = "SqlRoutinePrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 157, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRoutinePrivileges(SqlRoutinePrivileges node, TContext ctx)
    {
        // Falls back to the compound before-children hook.
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the children of the node type <see cref = "SqlRoutinePrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 157, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRoutinePrivileges(SqlRoutinePrivileges node, TContext ctx)
    {
        // Pairs with the before-children forward above.
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the node type <see cref = "SqlRoutinePrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 157, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRoutinePrivileges(SqlRoutinePrivileges node, TContext ctx)
    {
        // Enter and exit both forward to the compound hooks.
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the node type <see cref = "SqlRoutinePrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 157, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRoutinePrivileges(SqlRoutinePrivileges node, TContext ctx)
    {
        // Counterpart of the enter forward above.
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Miberia.AnsiSql.AST.SqlRoutineType

    /// <summary>This method got called when visiting the node type <see cref = "SqlRoutineType" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 158, VisitorRequest.Visit)]
    protected virtual void VisitRoutineType(SqlRoutineType node, TContext ctx)
    {
        // Default visit handling is the compound one.
        this.VisitCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the children of the node type <see cref = "SqlRoutineType" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 158, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenRoutineType(SqlRoutineType node, TContext ctx)
    {
        // Falls back to the compound before-children hook.
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the children of the node type <see cref = "SqlRoutineType" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 158, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRoutineType(SqlRoutineType node, TContext ctx)
    {
        // Pairs with the before-children forward above.
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the node type <see cref = "SqlRoutineType" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 158, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRoutineType(SqlRoutineType node, TContext ctx)
    {
        // Enter and exit both forward to the compound hooks.
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the node type <see cref = "SqlRoutineType" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 158, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRoutineType(SqlRoutineType node, TContext ctx)
    {
        // Counterpart of the enter forward above.
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Miberia.AnsiSql.AST.SqlTablePrivileges

    /// <summary>This method got called when visiting the node type <see cref = "SqlTablePrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 159, VisitorRequest.Visit)]
    protected virtual void VisitTablePrivileges(SqlTablePrivileges node, TContext ctx)
    {
        // Table privileges go up to the all-schema-privileges-object hook, not straight to the
        // compound one, so behaviour written for that general kind also applies to tables.
        this.VisitAllSchemaPrivilegesObject(node, ctx);
    }

    /// <summary>This method got called before visiting the children of the node type <see cref = "SqlTablePrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 159, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTablePrivileges(SqlTablePrivileges node, TContext ctx)
    {
        // Same fallback target as the visit hook, so all phases of a table-privileges node reach
        // the same general kind.
        this.BeforeChildrenAllSchemaPrivilegesObject(node, ctx);
    }

    /// <summary>This method got called after visiting the children of the node type <see cref = "SqlTablePrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 159, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTablePrivileges(SqlTablePrivileges node, TContext ctx)
    {
        // Pairs with the before-children forward; keep the two consistent when overriding.
        this.AfterChildrenAllSchemaPrivilegesObject(node, ctx);
    }

    /// <summary>This method got called before visiting the node type <see cref = "SqlTablePrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 159, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTablePrivileges(SqlTablePrivileges node, TContext ctx)
    {
        // Entering a table-privileges node runs the all-schema-privileges-object enter logic
        // unless overridden.
        this.EnterNodeAllSchemaPrivilegesObject(node, ctx);
    }

    /// <summary>This method got called after visiting the node type <see cref = "SqlTablePrivileges" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 159, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTablePrivileges(SqlTablePrivileges node, TContext ctx)
    {
        // Matches the enter forward so the general hook gets a balanced enter and exit.
        this.ExitNodeAllSchemaPrivilegesObject(node, ctx);
    }
    #endregion

    #region Miberia.AnsiSql.AST.SqlWithGrantOption

    /// <summary>This method got called when visiting the node type <see cref = "SqlWithGrantOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 160, VisitorRequest.Visit)]
    protected virtual void VisitWithGrantOption(SqlWithGrantOption node, TContext ctx)
    {
        // Default visit handling is the compound one.
        this.VisitCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the children of the node type <see cref = "SqlWithGrantOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 160, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithGrantOption(SqlWithGrantOption node, TContext ctx)
    {
        // Falls back to the compound before-children hook.
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the children of the node type <see cref = "SqlWithGrantOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 160, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithGrantOption(SqlWithGrantOption node, TContext ctx)
    {
        // Pairs with the before-children forward above.
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the node type <see cref = "SqlWithGrantOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 160, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithGrantOption(SqlWithGrantOption node, TContext ctx)
    {
        // Enter and exit both forward to the compound hooks.
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the node type <see cref = "SqlWithGrantOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 160, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithGrantOption(SqlWithGrantOption node, TContext ctx)
    {
        // Counterpart of the enter forward above.
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Miberia.AnsiSql.AST.SqlWithHierarchyOption

    /// <summary>This method got called when visiting the node type <see cref = "SqlWithHierarchyOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 161, VisitorRequest.Visit)]
    protected virtual void VisitWithHierarchyOption(SqlWithHierarchyOption node, TContext ctx)
    {
        // Default visit handling is the compound one.
        this.VisitCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the children of the node type <see cref = "SqlWithHierarchyOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 161, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithHierarchyOption(SqlWithHierarchyOption node, TContext ctx)
    {
        // Falls back to the compound before-children hook.
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the children of the node type <see cref = "SqlWithHierarchyOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 161, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithHierarchyOption(SqlWithHierarchyOption node, TContext ctx)
    {
        // Pairs with the before-children forward above.
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the node type <see cref = "SqlWithHierarchyOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 161, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithHierarchyOption(SqlWithHierarchyOption node, TContext ctx)
    {
        // Enter and exit both forward to the compound hooks.
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the node type <see cref = "SqlWithHierarchyOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 161, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithHierarchyOption(SqlWithHierarchyOption node, TContext ctx)
    {
        // Counterpart of the enter forward above.
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Miberia.AnsiSql.AST.SqlDateTimeValueFunction

    /// <summary>This method got called when visiting the node type <see cref = "SqlDateTimeValueFunction" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 162, VisitorRequest.Visit)]
    protected virtual void VisitDateTimeValueFunction(SqlDateTimeValueFunction node, TContext ctx)
    {
        // The function node itself falls back to the compound hooks, unlike its keyword, which
        // goes to the keyword hooks.
        this.VisitCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the children of the node type <see cref = "SqlDateTimeValueFunction" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 162, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDateTimeValueFunction(SqlDateTimeValueFunction node, TContext ctx)
    {
        // Falls back to the compound before-children hook.
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the children of the node type <see cref = "SqlDateTimeValueFunction" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 162, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDateTimeValueFunction(SqlDateTimeValueFunction node, TContext ctx)
    {
        // Pairs with the before-children forward above.
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the node type <see cref = "SqlDateTimeValueFunction" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 162, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDateTimeValueFunction(SqlDateTimeValueFunction node, TContext ctx)
    {
        // Enter and exit both forward to the compound hooks.
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the node type <see cref = "SqlDateTimeValueFunction" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 162, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDateTimeValueFunction(SqlDateTimeValueFunction node, TContext ctx)
    {
        // Counterpart of the enter forward above.
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Miberia.AnsiSql.AST.SqlDateTimeValueFunctionKeyword

    /// <summary>This method got called when visiting the node type <see cref = "SqlDateTimeValueFunctionKeyword" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 960, VisitorRequest.Visit)]
    protected virtual void VisitDateTimeValueFunctionKeyword(SqlDateTimeValueFunctionKeyword node, TContext ctx)
    {
        // This keyword node falls back to the keyword hooks, not the compound ones, so generic
        // keyword handling applies to it.
        this.VisitKeyword(node, ctx);
    }

    /// <summary>This method got called before visiting the children of the node type <see cref = "SqlDateTimeValueFunctionKeyword" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 960, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDateTimeValueFunctionKeyword(SqlDateTimeValueFunctionKeyword node, TContext ctx)
    {
        // Same keyword fallback as the visit hook, for the before-children phase.
        this.BeforeChildrenKeyword(node, ctx);
    }

    /// <summary>This method got called after visiting the children of the node type <see cref = "SqlDateTimeValueFunctionKeyword" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 960, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDateTimeValueFunctionKeyword(SqlDateTimeValueFunctionKeyword node, TContext ctx)
    {
        // Pairs with the before-children keyword forward above.
        this.AfterChildrenKeyword(node, ctx);
    }

    /// <summary>This method got called before visiting the node type <see cref = "SqlDateTimeValueFunctionKeyword" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 960, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDateTimeValueFunctionKeyword(SqlDateTimeValueFunctionKeyword node, TContext ctx)
    {
        // Entering this keyword node runs the general keyword enter logic by default.
        this.EnterNodeKeyword(node, ctx);
    }

    /// <summary>This method got called after visiting the node type <see cref = "SqlDateTimeValueFunctionKeyword" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 960, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDateTimeValueFunctionKeyword(SqlDateTimeValueFunctionKeyword node, TContext ctx)
    {
        // Matches the keyword enter forward so enter and exit stay balanced.
        this.ExitNodeKeyword(node, ctx);
    }
    #endregion

    #region Miberia.AnsiSql.AST.SqlDateTimeValueOption

    /// <summary>This method got called when visiting the node type <see cref = "SqlDateTimeValueOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 163, VisitorRequest.Visit)]
    protected virtual void VisitDateTimeValueOption(SqlDateTimeValueOption node, TContext ctx)
    {
        // The value option falls back to the date-time default option hook, so handling written
        // for default options also sees value options.
        this.VisitDateTimeDefaultOption(node, ctx);
    }

    /// <summary>This method got called before visiting the children of the node type <see cref = "SqlDateTimeValueOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 163, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDateTimeValueOption(SqlDateTimeValueOption node, TContext ctx)
    {
        // Same default-option fallback as the visit hook, for the before-children phase.
        this.BeforeChildrenDateTimeDefaultOption(node, ctx);
    }

    /// <summary>This method got called after visiting the children of the node type <see cref = "SqlDateTimeValueOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 163, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDateTimeValueOption(SqlDateTimeValueOption node, TContext ctx)
    {
        // Pairs with the before-children forward; override both or neither to keep the general
        // hook balanced.
        this.AfterChildrenDateTimeDefaultOption(node, ctx);
    }

    /// <summary>This method got called before visiting the node type <see cref = "SqlDateTimeValueOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 163, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDateTimeValueOption(SqlDateTimeValueOption node, TContext ctx)
    {
        // Entering a value option runs the default-option enter logic unless overridden.
        this.EnterNodeDateTimeDefaultOption(node, ctx);
    }

    /// <summary>This method got called after visiting the node type <see cref = "SqlDateTimeValueOption" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 163, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDateTimeValueOption(SqlDateTimeValueOption node, TContext ctx)
    {
        // Matches the enter forward above.
        this.ExitNodeDateTimeDefaultOption(node, ctx);
    }
    #endregion

    #region Miberia.AnsiSql.AST.SqlAssignDefault

    /// <summary>This method got called when visiting the node type <see cref = "SqlAssignDefault" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 164, VisitorRequest.Visit)]
    protected virtual void VisitAssignDefault(SqlAssignDefault node, TContext ctx)
    {
        // Default visit handling is the compound one.
        this.VisitCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the children of the node type <see cref = "SqlAssignDefault" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 164, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAssignDefault(SqlAssignDefault node, TContext ctx)
    {
        // Falls back to the compound before-children hook.
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the children of the node type <see cref = "SqlAssignDefault" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 164, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAssignDefault(SqlAssignDefault node, TContext ctx)
    {
        // Pairs with the before-children forward above.
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the node type <see cref = "SqlAssignDefault" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 164, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAssignDefault(SqlAssignDefault node, TContext ctx)
    {
        // Enter and exit both forward to the compound hooks.
        this.EnterNodeCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the node type <see cref = "SqlAssignDefault" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 164, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAssignDefault(SqlAssignDefault node, TContext ctx)
    {
        // Counterpart of the enter forward above.
        this.ExitNodeCompound(node, ctx);
    }
    #endregion

    #region Miberia.AnsiSql.AST.SqlAssignEqual

    /// <summary>This method got called when visiting the node type <see cref = "SqlAssignEqual" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 165, VisitorRequest.Visit)]
    protected virtual void VisitAssignEqual(SqlAssignEqual node, TContext ctx)
    {
        // Default visit handling is the compound one.
        this.VisitCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the children of the node type <see cref = "SqlAssignEqual" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 165, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAssignEqual(SqlAssignEqual node, TContext ctx)
    {
        // Falls back to the compound before-children hook.
        this.BeforeChildrenCompound(node, ctx);
    }

    /// <summary>This method got called after visiting the children of the node type <see cref = "SqlAssignEqual" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 165, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAssignEqual(SqlAssignEqual node, TContext ctx)
    {
        // Pairs with the before-children forward above.
        this.AfterChildrenCompound(node, ctx);
    }

    /// <summary>This method got called before visiting the node type <see cref = "SqlAssignEqual" />.</summary>
    /// <param name="node">The node to which the visitor is applied.</param>
    /// <param name="ctx">The visitor context type.</param>
    [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequest(0, 165, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAssignEqual(SqlAssignEqual node, TContext ctx)
    {
        // Entering this node runs the compound enter logic by default.
        this.EnterNodeCompound(node, ctx);
    }
    #endregion
}
