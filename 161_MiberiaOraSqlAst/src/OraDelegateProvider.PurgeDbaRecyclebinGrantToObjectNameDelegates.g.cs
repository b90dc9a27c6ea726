namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    /// <summary>Specific providers must extend this base class.</summary>
    public abstract partial class OraDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        
        private partial class PurgeDbaRecyclebinGrantDelegate : AstDelegate<OraPurgeDbaRecyclebinGrant, TContext>
        {
            protected override void BeforeChildren(OraPurgeDbaRecyclebinGrant node, TContext ctx)
            {
                _owner.BeforeChildrenPurgeDbaRecyclebinGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraPurgeDbaRecyclebinGrant node, TContext ctx)
            {
                _owner.AfterChildrenPurgeDbaRecyclebinGrant(node, ctx);
            }
            
            protected override void EnterNode(OraPurgeDbaRecyclebinGrant node, TContext ctx)
            {
                _owner.EnterNodePurgeDbaRecyclebinGrant(node, ctx);
            }
            
            protected override void ExitNode(OraPurgeDbaRecyclebinGrant node, TContext ctx)
            {
                _owner.ExitNodePurgeDbaRecyclebinGrant(node, ctx);
            }
        }
        
        private class QueryRewriteGrantDelegate : AstDelegate<OraQueryRewriteGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public QueryRewriteGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraQueryRewriteGrant node, TContext ctx)
            {
                owner.VisitQueryRewriteGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraQueryRewriteGrant node, TContext ctx)
            {
                owner.BeforeChildrenQueryRewriteGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraQueryRewriteGrant node, TContext ctx)
            {
                owner.AfterChildrenQueryRewriteGrant(node, ctx);
            }
            
            protected override void EnterNode(OraQueryRewriteGrant node, TContext ctx)
            {
                owner.EnterNodeQueryRewriteGrant(node, ctx);
            }
            
            protected override void ExitNode(OraQueryRewriteGrant node, TContext ctx)
            {
                owner.ExitNodeQueryRewriteGrant(node, ctx);
            }
        }
        
        private class ReadAnyTableGrantDelegate : AstDelegate<OraReadAnyTableGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public ReadAnyTableGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraReadAnyTableGrant node, TContext ctx)
            {
                owner.VisitReadAnyTableGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraReadAnyTableGrant node, TContext ctx)
            {
                owner.BeforeChildrenReadAnyTableGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraReadAnyTableGrant node, TContext ctx)
            {
                owner.AfterChildrenReadAnyTableGrant(node, ctx);
            }
            
            protected override void EnterNode(OraReadAnyTableGrant node, TContext ctx)
            {
                owner.EnterNodeReadAnyTableGrant(node, ctx);
            }
            
            protected override void ExitNode(OraReadAnyTableGrant node, TContext ctx)
            {
                owner.ExitNodeReadAnyTableGrant(node, ctx);
            }
        }
        
        private class RedefineAnyTableGrantDelegate : AstDelegate<OraRedefineAnyTableGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public RedefineAnyTableGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraRedefineAnyTableGrant node, TContext ctx)
            {
                owner.VisitRedefineAnyTableGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraRedefineAnyTableGrant node, TContext ctx)
            {
                owner.BeforeChildrenRedefineAnyTableGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraRedefineAnyTableGrant node, TContext ctx)
            {
                owner.AfterChildrenRedefineAnyTableGrant(node, ctx);
            }
            
            protected override void EnterNode(OraRedefineAnyTableGrant node, TContext ctx)
            {
                owner.EnterNodeRedefineAnyTableGrant(node, ctx);
            }
            
            protected override void ExitNode(OraRedefineAnyTableGrant node, TContext ctx)
            {
                owner.ExitNodeRedefineAnyTableGrant(node, ctx);
            }
        }
        
        private class RestrictedSessionGrantDelegate : AstDelegate<OraRestrictedSessionGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public RestrictedSessionGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraRestrictedSessionGrant node, TContext ctx)
            {
                owner.VisitRestrictedSessionGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraRestrictedSessionGrant node, TContext ctx)
            {
                owner.BeforeChildrenRestrictedSessionGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraRestrictedSessionGrant node, TContext ctx)
            {
                owner.AfterChildrenRestrictedSessionGrant(node, ctx);
            }
            
            protected override void EnterNode(OraRestrictedSessionGrant node, TContext ctx)
            {
                owner.EnterNodeRestrictedSessionGrant(node, ctx);
            }
            
            protected override void ExitNode(OraRestrictedSessionGrant node, TContext ctx)
            {
                owner.ExitNodeRestrictedSessionGrant(node, ctx);
            }
        }
        
        private class SelectAnyDictionaryGrantDelegate : AstDelegate<OraSelectAnyDictionaryGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public SelectAnyDictionaryGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraSelectAnyDictionaryGrant node, TContext ctx)
            {
                owner.VisitSelectAnyDictionaryGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraSelectAnyDictionaryGrant node, TContext ctx)
            {
                owner.BeforeChildrenSelectAnyDictionaryGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraSelectAnyDictionaryGrant node, TContext ctx)
            {
                owner.AfterChildrenSelectAnyDictionaryGrant(node, ctx);
            }
            
            protected override void EnterNode(OraSelectAnyDictionaryGrant node, TContext ctx)
            {
                owner.EnterNodeSelectAnyDictionaryGrant(node, ctx);
            }
            
            protected override void ExitNode(OraSelectAnyDictionaryGrant node, TContext ctx)
            {
                owner.ExitNodeSelectAnyDictionaryGrant(node, ctx);
            }
        }
        
        private class SelectAnyTableGrantDelegate : AstDelegate<OraSelectAnyTableGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public SelectAnyTableGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraSelectAnyTableGrant node, TContext ctx)
            {
                owner.VisitSelectAnyTableGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraSelectAnyTableGrant node, TContext ctx)
            {
                owner.BeforeChildrenSelectAnyTableGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraSelectAnyTableGrant node, TContext ctx)
            {
                owner.AfterChildrenSelectAnyTableGrant(node, ctx);
            }
            
            protected override void EnterNode(OraSelectAnyTableGrant node, TContext ctx)
            {
                owner.EnterNodeSelectAnyTableGrant(node, ctx);
            }
            
            protected override void ExitNode(OraSelectAnyTableGrant node, TContext ctx)
            {
                owner.ExitNodeSelectAnyTableGrant(node, ctx);
            }
        }
        
        private class SelectAnyTransactionGrantDelegate : AstDelegate<OraSelectAnyTransactionGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public SelectAnyTransactionGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraSelectAnyTransactionGrant node, TContext ctx)
            {
                owner.VisitSelectAnyTransactionGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraSelectAnyTransactionGrant node, TContext ctx)
            {
                owner.BeforeChildrenSelectAnyTransactionGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraSelectAnyTransactionGrant node, TContext ctx)
            {
                owner.AfterChildrenSelectAnyTransactionGrant(node, ctx);
            }
            
            protected override void EnterNode(OraSelectAnyTransactionGrant node, TContext ctx)
            {
                owner.EnterNodeSelectAnyTransactionGrant(node, ctx);
            }
            
            protected override void ExitNode(OraSelectAnyTransactionGrant node, TContext ctx)
            {
                owner.ExitNodeSelectAnyTransactionGrant(node, ctx);
            }
        }
        
        private class SelectCubeGrantDelegate : AstDelegate<OraSelectCubeGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public SelectCubeGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraSelectCubeGrant node, TContext ctx)
            {
                owner.VisitSelectCubeGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraSelectCubeGrant node, TContext ctx)
            {
                owner.BeforeChildrenSelectCubeGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraSelectCubeGrant node, TContext ctx)
            {
                owner.AfterChildrenSelectCubeGrant(node, ctx);
            }
            
            protected override void EnterNode(OraSelectCubeGrant node, TContext ctx)
            {
                owner.EnterNodeSelectCubeGrant(node, ctx);
            }
            
            protected override void ExitNode(OraSelectCubeGrant node, TContext ctx)
            {
                owner.ExitNodeSelectCubeGrant(node, ctx);
            }
        }
        
        private class SelectMiningModelGrantDelegate : AstDelegate<OraSelectMiningModelGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public SelectMiningModelGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraSelectMiningModelGrant node, TContext ctx)
            {
                owner.VisitSelectMiningModelGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraSelectMiningModelGrant node, TContext ctx)
            {
                owner.BeforeChildrenSelectMiningModelGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraSelectMiningModelGrant node, TContext ctx)
            {
                owner.AfterChildrenSelectMiningModelGrant(node, ctx);
            }
            
            protected override void EnterNode(OraSelectMiningModelGrant node, TContext ctx)
            {
                owner.EnterNodeSelectMiningModelGrant(node, ctx);
            }
            
            protected override void ExitNode(OraSelectMiningModelGrant node, TContext ctx)
            {
                owner.ExitNodeSelectMiningModelGrant(node, ctx);
            }
        }
        
        private class SelectSequenceGrantDelegate : AstDelegate<OraSelectSequenceGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public SelectSequenceGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraSelectSequenceGrant node, TContext ctx)
            {
                owner.VisitSelectSequenceGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraSelectSequenceGrant node, TContext ctx)
            {
                owner.BeforeChildrenSelectSequenceGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraSelectSequenceGrant node, TContext ctx)
            {
                owner.AfterChildrenSelectSequenceGrant(node, ctx);
            }
            
            protected override void EnterNode(OraSelectSequenceGrant node, TContext ctx)
            {
                owner.EnterNodeSelectSequenceGrant(node, ctx);
            }
            
            protected override void ExitNode(OraSelectSequenceGrant node, TContext ctx)
            {
                owner.ExitNodeSelectSequenceGrant(node, ctx);
            }
        }
        
        private class SetContainerGrantDelegate : AstDelegate<OraSetContainerGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public SetContainerGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraSetContainerGrant node, TContext ctx)
            {
                owner.VisitSetContainerGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraSetContainerGrant node, TContext ctx)
            {
                owner.BeforeChildrenSetContainerGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraSetContainerGrant node, TContext ctx)
            {
                owner.AfterChildrenSetContainerGrant(node, ctx);
            }
            
            protected override void EnterNode(OraSetContainerGrant node, TContext ctx)
            {
                owner.EnterNodeSetContainerGrant(node, ctx);
            }
            
            protected override void ExitNode(OraSetContainerGrant node, TContext ctx)
            {
                owner.ExitNodeSetContainerGrant(node, ctx);
            }
        }
        
        private class TranslateSqlGrantDelegate : AstDelegate<OraTranslateSqlGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public TranslateSqlGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraTranslateSqlGrant node, TContext ctx)
            {
                owner.VisitTranslateSqlGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraTranslateSqlGrant node, TContext ctx)
            {
                owner.BeforeChildrenTranslateSqlGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraTranslateSqlGrant node, TContext ctx)
            {
                owner.AfterChildrenTranslateSqlGrant(node, ctx);
            }
            
            protected override void EnterNode(OraTranslateSqlGrant node, TContext ctx)
            {
                owner.EnterNodeTranslateSqlGrant(node, ctx);
            }
            
            protected override void ExitNode(OraTranslateSqlGrant node, TContext ctx)
            {
                owner.ExitNodeTranslateSqlGrant(node, ctx);
            }
        }
        
        private class UnderAnyTypeGrantDelegate : AstDelegate<OraUnderAnyTypeGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public UnderAnyTypeGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraUnderAnyTypeGrant node, TContext ctx)
            {
                owner.VisitUnderAnyTypeGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraUnderAnyTypeGrant node, TContext ctx)
            {
                owner.BeforeChildrenUnderAnyTypeGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraUnderAnyTypeGrant node, TContext ctx)
            {
                owner.AfterChildrenUnderAnyTypeGrant(node, ctx);
            }
            
            protected override void EnterNode(OraUnderAnyTypeGrant node, TContext ctx)
            {
                owner.EnterNodeUnderAnyTypeGrant(node, ctx);
            }
            
            protected override void ExitNode(OraUnderAnyTypeGrant node, TContext ctx)
            {
                owner.ExitNodeUnderAnyTypeGrant(node, ctx);
            }
        }
        
        private class UnderAnyViewGrantDelegate : AstDelegate<OraUnderAnyViewGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public UnderAnyViewGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraUnderAnyViewGrant node, TContext ctx)
            {
                owner.VisitUnderAnyViewGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraUnderAnyViewGrant node, TContext ctx)
            {
                owner.BeforeChildrenUnderAnyViewGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraUnderAnyViewGrant node, TContext ctx)
            {
                owner.AfterChildrenUnderAnyViewGrant(node, ctx);
            }
            
            protected override void EnterNode(OraUnderAnyViewGrant node, TContext ctx)
            {
                owner.EnterNodeUnderAnyViewGrant(node, ctx);
            }
            
            protected override void ExitNode(OraUnderAnyViewGrant node, TContext ctx)
            {
                owner.ExitNodeUnderAnyViewGrant(node, ctx);
            }
        }
        
        private class UnlimitedTablespaceGrantDelegate : AstDelegate<OraUnlimitedTablespaceGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public UnlimitedTablespaceGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraUnlimitedTablespaceGrant node, TContext ctx)
            {
                owner.VisitUnlimitedTablespaceGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraUnlimitedTablespaceGrant node, TContext ctx)
            {
                owner.BeforeChildrenUnlimitedTablespaceGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraUnlimitedTablespaceGrant node, TContext ctx)
            {
                owner.AfterChildrenUnlimitedTablespaceGrant(node, ctx);
            }
            
            protected override void EnterNode(OraUnlimitedTablespaceGrant node, TContext ctx)
            {
                owner.EnterNodeUnlimitedTablespaceGrant(node, ctx);
            }
            
            protected override void ExitNode(OraUnlimitedTablespaceGrant node, TContext ctx)
            {
                owner.ExitNodeUnlimitedTablespaceGrant(node, ctx);
            }
        }
        
        private class UpdateAnyTableGrantDelegate : AstDelegate<OraUpdateAnyTableGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public UpdateAnyTableGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraUpdateAnyTableGrant node, TContext ctx)
            {
                owner.VisitUpdateAnyTableGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraUpdateAnyTableGrant node, TContext ctx)
            {
                owner.BeforeChildrenUpdateAnyTableGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraUpdateAnyTableGrant node, TContext ctx)
            {
                owner.AfterChildrenUpdateAnyTableGrant(node, ctx);
            }
            
            protected override void EnterNode(OraUpdateAnyTableGrant node, TContext ctx)
            {
                owner.EnterNodeUpdateAnyTableGrant(node, ctx);
            }
            
            protected override void ExitNode(OraUpdateAnyTableGrant node, TContext ctx)
            {
                owner.ExitNodeUpdateAnyTableGrant(node, ctx);
            }
        }
        
        private class UpdateCubeBuildProcessGrantDelegate : AstDelegate<OraUpdateCubeBuildProcessGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public UpdateCubeBuildProcessGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraUpdateCubeBuildProcessGrant node, TContext ctx)
            {
                owner.VisitUpdateCubeBuildProcessGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraUpdateCubeBuildProcessGrant node, TContext ctx)
            {
                owner.BeforeChildrenUpdateCubeBuildProcessGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraUpdateCubeBuildProcessGrant node, TContext ctx)
            {
                owner.AfterChildrenUpdateCubeBuildProcessGrant(node, ctx);
            }
            
            protected override void EnterNode(OraUpdateCubeBuildProcessGrant node, TContext ctx)
            {
                owner.EnterNodeUpdateCubeBuildProcessGrant(node, ctx);
            }
            
            protected override void ExitNode(OraUpdateCubeBuildProcessGrant node, TContext ctx)
            {
                owner.ExitNodeUpdateCubeBuildProcessGrant(node, ctx);
            }
        }
        
        private class UpdateCubeGrantDelegate : AstDelegate<OraUpdateCubeGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public UpdateCubeGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraUpdateCubeGrant node, TContext ctx)
            {
                owner.VisitUpdateCubeGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraUpdateCubeGrant node, TContext ctx)
            {
                owner.BeforeChildrenUpdateCubeGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraUpdateCubeGrant node, TContext ctx)
            {
                owner.AfterChildrenUpdateCubeGrant(node, ctx);
            }
            
            protected override void EnterNode(OraUpdateCubeGrant node, TContext ctx)
            {
                owner.EnterNodeUpdateCubeGrant(node, ctx);
            }
            
            protected override void ExitNode(OraUpdateCubeGrant node, TContext ctx)
            {
                owner.ExitNodeUpdateCubeGrant(node, ctx);
            }
        }
        
        private class UseAnyJobResourceGrantDelegate : AstDelegate<OraUseAnyJobResourceGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public UseAnyJobResourceGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraUseAnyJobResourceGrant node, TContext ctx)
            {
                owner.VisitUseAnyJobResourceGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraUseAnyJobResourceGrant node, TContext ctx)
            {
                owner.BeforeChildrenUseAnyJobResourceGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraUseAnyJobResourceGrant node, TContext ctx)
            {
                owner.AfterChildrenUseAnyJobResourceGrant(node, ctx);
            }
            
            protected override void EnterNode(OraUseAnyJobResourceGrant node, TContext ctx)
            {
                owner.EnterNodeUseAnyJobResourceGrant(node, ctx);
            }
            
            protected override void ExitNode(OraUseAnyJobResourceGrant node, TContext ctx)
            {
                owner.ExitNodeUseAnyJobResourceGrant(node, ctx);
            }
        }
        
        private class UseSqlTranslationProfileGrantDelegate : AstDelegate<OraUseSqlTranslationProfileGrant, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public UseSqlTranslationProfileGrantDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraUseSqlTranslationProfileGrant node, TContext ctx)
            {
                owner.VisitUseSqlTranslationProfileGrant(node, ctx);
            }
            
            protected override void BeforeChildren(OraUseSqlTranslationProfileGrant node, TContext ctx)
            {
                owner.BeforeChildrenUseSqlTranslationProfileGrant(node, ctx);
            }
            
            protected override void AfterChildren(OraUseSqlTranslationProfileGrant node, TContext ctx)
            {
                owner.AfterChildrenUseSqlTranslationProfileGrant(node, ctx);
            }
            
            protected override void EnterNode(OraUseSqlTranslationProfileGrant node, TContext ctx)
            {
                owner.EnterNodeUseSqlTranslationProfileGrant(node, ctx);
            }
            
            protected override void ExitNode(OraUseSqlTranslationProfileGrant node, TContext ctx)
            {
                owner.ExitNodeUseSqlTranslationProfileGrant(node, ctx);
            }
        }
        
        private class CascadeConstraintsOptionDelegate : AstDelegate<OraCascadeConstraintsOption, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public CascadeConstraintsOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraCascadeConstraintsOption node, TContext ctx)
            {
                owner.VisitCascadeConstraintsOption(node, ctx);
            }
            
            protected override void BeforeChildren(OraCascadeConstraintsOption node, TContext ctx)
            {
                owner.BeforeChildrenCascadeConstraintsOption(node, ctx);
            }
            
            protected override void AfterChildren(OraCascadeConstraintsOption node, TContext ctx)
            {
                owner.AfterChildrenCascadeConstraintsOption(node, ctx);
            }
            
            protected override void EnterNode(OraCascadeConstraintsOption node, TContext ctx)
            {
                owner.EnterNodeCascadeConstraintsOption(node, ctx);
            }
            
            protected override void ExitNode(OraCascadeConstraintsOption node, TContext ctx)
            {
                owner.ExitNodeCascadeConstraintsOption(node, ctx);
            }
        }
        
        private class ContainerOptionDelegate : AstDelegate<OraContainerOption, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public ContainerOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraContainerOption node, TContext ctx)
            {
                owner.VisitContainerOption(node, ctx);
            }
            
            protected override void BeforeChildren(OraContainerOption node, TContext ctx)
            {
                owner.BeforeChildrenContainerOption(node, ctx);
            }
            
            protected override void AfterChildren(OraContainerOption node, TContext ctx)
            {
                owner.AfterChildrenContainerOption(node, ctx);
            }
            
            protected override void EnterNode(OraContainerOption node, TContext ctx)
            {
                owner.EnterNodeContainerOption(node, ctx);
            }
            
            protected override void ExitNode(OraContainerOption node, TContext ctx)
            {
                owner.ExitNodeContainerOption(node, ctx);
            }
        }
        
        private class ForceOptionDelegate : AstDelegate<OraForceOption, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public ForceOptionDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraForceOption node, TContext ctx)
            {
                owner.VisitForceOption(node, ctx);
            }
            
            protected override void BeforeChildren(OraForceOption node, TContext ctx)
            {
                owner.BeforeChildrenForceOption(node, ctx);
            }
            
            protected override void AfterChildren(OraForceOption node, TContext ctx)
            {
                owner.AfterChildrenForceOption(node, ctx);
            }
            
            protected override void EnterNode(OraForceOption node, TContext ctx)
            {
                owner.EnterNodeForceOption(node, ctx);
            }
            
            protected override void ExitNode(OraForceOption node, TContext ctx)
            {
                owner.ExitNodeForceOption(node, ctx);
            }
        }
        
        private class JavaResourceObjectDelegate : AstDelegate<OraJavaResourceObject, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public JavaResourceObjectDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraJavaResourceObject node, TContext ctx)
            {
                owner.VisitJavaResourceObject(node, ctx);
            }
            
            protected override void BeforeChildren(OraJavaResourceObject node, TContext ctx)
            {
                owner.BeforeChildrenJavaResourceObject(node, ctx);
            }
            
            protected override void AfterChildren(OraJavaResourceObject node, TContext ctx)
            {
                owner.AfterChildrenJavaResourceObject(node, ctx);
            }
            
            protected override void EnterNode(OraJavaResourceObject node, TContext ctx)
            {
                owner.EnterNodeJavaResourceObject(node, ctx);
            }
            
            protected override void ExitNode(OraJavaResourceObject node, TContext ctx)
            {
                owner.ExitNodeJavaResourceObject(node, ctx);
            }
        }
        
        private class JavaSourceObjectDelegate : AstDelegate<OraJavaSourceObject, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public JavaSourceObjectDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraJavaSourceObject node, TContext ctx)
            {
                owner.VisitJavaSourceObject(node, ctx);
            }
            
            protected override void BeforeChildren(OraJavaSourceObject node, TContext ctx)
            {
                owner.BeforeChildrenJavaSourceObject(node, ctx);
            }
            
            protected override void AfterChildren(OraJavaSourceObject node, TContext ctx)
            {
                owner.AfterChildrenJavaSourceObject(node, ctx);
            }
            
            protected override void EnterNode(OraJavaSourceObject node, TContext ctx)
            {
                owner.EnterNodeJavaSourceObject(node, ctx);
            }
            
            protected override void ExitNode(OraJavaSourceObject node, TContext ctx)
            {
                owner.ExitNodeJavaSourceObject(node, ctx);
            }
        }
        
        private partial class ObjectNameDelegate : AstDelegate<OraObjectName, TContext>
        {
            readonly OraDelegateProvider<TContext> owner;
            
            public ObjectNameDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraObjectName node, TContext ctx)
            {
                owner.VisitObjectName(node, ctx);
            }
            
            protected override void BeforeChildren(OraObjectName node, TContext ctx)
            {
                owner.BeforeChildrenObjectName(node, ctx);
            }
        }
    }
}
