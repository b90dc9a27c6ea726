using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	[DelegateProviderBase.DelegateProviderRoot(0, 992)]
	public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
	{
        private partial class LanguageNameKeywordDelegate : AstDelegate<SqlLanguageNameKeyword, TContext>
        {
            public LanguageNameKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlLanguageNameKeyword node, TContext ctx)
            {
                owner.VisitLanguageNameKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlLanguageNameKeyword node, TContext ctx)
            {
                owner.BeforeChildrenLanguageNameKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlLanguageNameKeyword node, TContext ctx)
            {
                owner.AfterChildrenLanguageNameKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlLanguageNameKeyword node, TContext ctx)
			{
				owner.EnterNodeLanguageNameKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlLanguageNameKeyword node, TContext ctx)
			{
				owner.ExitNodeLanguageNameKeyword(node, ctx);
			}
        }

        private class LocalGlobalKeywordDelegate : AstDelegate<SqlLocalGlobalKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public LocalGlobalKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlLocalGlobalKeyword node, TContext ctx)
            {
                owner.VisitLocalGlobalKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlLocalGlobalKeyword node, TContext ctx)
            {
                owner.BeforeChildrenLocalGlobalKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlLocalGlobalKeyword node, TContext ctx)
            {
                owner.AfterChildrenLocalGlobalKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlLocalGlobalKeyword node, TContext ctx)
			{
				owner.EnterNodeLocalGlobalKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlLocalGlobalKeyword node, TContext ctx)
			{
				owner.ExitNodeLocalGlobalKeyword(node, ctx);
			}
        }

        private class LongAliasKeywordDelegate : AstDelegate<SqlLongAliasKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public LongAliasKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlLongAliasKeyword node, TContext ctx)
            {
                owner.VisitLongAliasKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlLongAliasKeyword node, TContext ctx)
            {
                owner.BeforeChildrenLongAliasKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlLongAliasKeyword node, TContext ctx)
            {
                owner.AfterChildrenLongAliasKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlLongAliasKeyword node, TContext ctx)
			{
				owner.EnterNodeLongAliasKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlLongAliasKeyword node, TContext ctx)
			{
				owner.ExitNodeLongAliasKeyword(node, ctx);
			}
        }

        private class MinMaxValueKeywordDelegate : AstDelegate<SqlMinMaxValueKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public MinMaxValueKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlMinMaxValueKeyword node, TContext ctx)
            {
                owner.VisitMinMaxValueKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlMinMaxValueKeyword node, TContext ctx)
            {
                owner.BeforeChildrenMinMaxValueKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlMinMaxValueKeyword node, TContext ctx)
            {
                owner.AfterChildrenMinMaxValueKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlMinMaxValueKeyword node, TContext ctx)
			{
				owner.EnterNodeMinMaxValueKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlMinMaxValueKeyword node, TContext ctx)
			{
				owner.ExitNodeMinMaxValueKeyword(node, ctx);
			}
        }

        private class ModifiesOrReadsKeywordDelegate : AstDelegate<SqlModifiesOrReadsKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public ModifiesOrReadsKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlModifiesOrReadsKeyword node, TContext ctx)
            {
                owner.VisitModifiesOrReadsKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlModifiesOrReadsKeyword node, TContext ctx)
            {
                owner.BeforeChildrenModifiesOrReadsKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlModifiesOrReadsKeyword node, TContext ctx)
            {
                owner.AfterChildrenModifiesOrReadsKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlModifiesOrReadsKeyword node, TContext ctx)
			{
				owner.EnterNodeModifiesOrReadsKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlModifiesOrReadsKeyword node, TContext ctx)
			{
				owner.ExitNodeModifiesOrReadsKeyword(node, ctx);
			}
        }

        private class NewOldKeywordDelegate : AstDelegate<SqlNewOldKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public NewOldKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlNewOldKeyword node, TContext ctx)
            {
                owner.VisitNewOldKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlNewOldKeyword node, TContext ctx)
            {
                owner.BeforeChildrenNewOldKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlNewOldKeyword node, TContext ctx)
            {
                owner.AfterChildrenNewOldKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlNewOldKeyword node, TContext ctx)
			{
				owner.EnterNodeNewOldKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlNewOldKeyword node, TContext ctx)
			{
				owner.ExitNodeNewOldKeyword(node, ctx);
			}
        }

        private class NoOrContainsKeywordDelegate : AstDelegate<SqlNoOrContainsKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public NoOrContainsKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlNoOrContainsKeyword node, TContext ctx)
            {
                owner.VisitNoOrContainsKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlNoOrContainsKeyword node, TContext ctx)
            {
                owner.BeforeChildrenNoOrContainsKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlNoOrContainsKeyword node, TContext ctx)
            {
                owner.AfterChildrenNoOrContainsKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlNoOrContainsKeyword node, TContext ctx)
			{
				owner.EnterNodeNoOrContainsKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlNoOrContainsKeyword node, TContext ctx)
			{
				owner.ExitNodeNoOrContainsKeyword(node, ctx);
			}
        }

        private class ObjectNameKeywordDelegate : AstDelegate<SqlObjectNameKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public ObjectNameKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlObjectNameKeyword node, TContext ctx)
            {
                owner.VisitObjectNameKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlObjectNameKeyword node, TContext ctx)
            {
                owner.BeforeChildrenObjectNameKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlObjectNameKeyword node, TContext ctx)
            {
                owner.AfterChildrenObjectNameKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlObjectNameKeyword node, TContext ctx)
			{
				owner.EnterNodeObjectNameKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlObjectNameKeyword node, TContext ctx)
			{
				owner.ExitNodeObjectNameKeyword(node, ctx);
			}
        }

        private class OctetsCharactersKeywordDelegate : AstDelegate<SqlOctetsCharactersKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public OctetsCharactersKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlOctetsCharactersKeyword node, TContext ctx)
            {
                owner.VisitOctetsCharactersKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlOctetsCharactersKeyword node, TContext ctx)
            {
                owner.BeforeChildrenOctetsCharactersKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlOctetsCharactersKeyword node, TContext ctx)
            {
                owner.AfterChildrenOctetsCharactersKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlOctetsCharactersKeyword node, TContext ctx)
			{
				owner.EnterNodeOctetsCharactersKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlOctetsCharactersKeyword node, TContext ctx)
			{
				owner.ExitNodeOctetsCharactersKeyword(node, ctx);
			}
        }

        private class OnlyOuterKeywordDelegate : AstDelegate<SqlOnlyOuterKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public OnlyOuterKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlOnlyOuterKeyword node, TContext ctx)
            {
                owner.VisitOnlyOuterKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlOnlyOuterKeyword node, TContext ctx)
            {
                owner.BeforeChildrenOnlyOuterKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlOnlyOuterKeyword node, TContext ctx)
            {
                owner.AfterChildrenOnlyOuterKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlOnlyOuterKeyword node, TContext ctx)
			{
				owner.EnterNodeOnlyOuterKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlOnlyOuterKeyword node, TContext ctx)
			{
				owner.ExitNodeOnlyOuterKeyword(node, ctx);
			}
        }

        private class OnOffKeywordDelegate : AstDelegate<SqlOnOffKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public OnOffKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlOnOffKeyword node, TContext ctx)
            {
                owner.VisitOnOffKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlOnOffKeyword node, TContext ctx)
            {
                owner.BeforeChildrenOnOffKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlOnOffKeyword node, TContext ctx)
            {
                owner.AfterChildrenOnOffKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlOnOffKeyword node, TContext ctx)
			{
				owner.EnterNodeOnOffKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlOnOffKeyword node, TContext ctx)
			{
				owner.ExitNodeOnOffKeyword(node, ctx);
			}
        }

        private class OuterJoinTypeKeywordDelegate : AstDelegate<SqlOuterJoinTypeKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public OuterJoinTypeKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlOuterJoinTypeKeyword node, TContext ctx)
            {
                owner.VisitOuterJoinTypeKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlOuterJoinTypeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenOuterJoinTypeKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlOuterJoinTypeKeyword node, TContext ctx)
            {
                owner.AfterChildrenOuterJoinTypeKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlOuterJoinTypeKeyword node, TContext ctx)
			{
				owner.EnterNodeOuterJoinTypeKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlOuterJoinTypeKeyword node, TContext ctx)
			{
				owner.ExitNodeOuterJoinTypeKeyword(node, ctx);
			}
        }

        private class ParameterStyleDelegate : AstDelegate<SqlParameterStyle, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public ParameterStyleDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlParameterStyle node, TContext ctx)
            {
                owner.VisitParameterStyle(node, ctx);
            }

            protected override void BeforeChildren(SqlParameterStyle node, TContext ctx)
            {
                owner.BeforeChildrenParameterStyle(node, ctx);
            }

            protected override void AfterChildren(SqlParameterStyle node, TContext ctx)
            {
                owner.AfterChildrenParameterStyle(node, ctx);
            }
			
			protected override void EnterNode(SqlParameterStyle node, TContext ctx)
			{
				owner.EnterNodeParameterStyle(node, ctx);
			}
			
			protected override void ExitNode(SqlParameterStyle node, TContext ctx)
			{
				owner.ExitNodeParameterStyle(node, ctx);
			}
        }

        private class PivotUnpivotKeywordDelegate : AstDelegate<SqlPivotUnpivotKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public PivotUnpivotKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlPivotUnpivotKeyword node, TContext ctx)
            {
                owner.VisitPivotUnpivotKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlPivotUnpivotKeyword node, TContext ctx)
            {
                owner.BeforeChildrenPivotUnpivotKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlPivotUnpivotKeyword node, TContext ctx)
            {
                owner.AfterChildrenPivotUnpivotKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlPivotUnpivotKeyword node, TContext ctx)
			{
				owner.EnterNodePivotUnpivotKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlPivotUnpivotKeyword node, TContext ctx)
			{
				owner.ExitNodePivotUnpivotKeyword(node, ctx);
			}
        }

        private class RefValueKeywordDelegate : AstDelegate<SqlRefValueKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public RefValueKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlRefValueKeyword node, TContext ctx)
            {
                owner.VisitRefValueKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlRefValueKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRefValueKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlRefValueKeyword node, TContext ctx)
            {
                owner.AfterChildrenRefValueKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlRefValueKeyword node, TContext ctx)
			{
				owner.EnterNodeRefValueKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlRefValueKeyword node, TContext ctx)
			{
				owner.ExitNodeRefValueKeyword(node, ctx);
			}
        }

        private class RelyNorelyKeywordDelegate : AstDelegate<SqlRelyNorelyKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public RelyNorelyKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlRelyNorelyKeyword node, TContext ctx)
            {
                owner.VisitRelyNorelyKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlRelyNorelyKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRelyNorelyKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlRelyNorelyKeyword node, TContext ctx)
            {
                owner.AfterChildrenRelyNorelyKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlRelyNorelyKeyword node, TContext ctx)
			{
				owner.EnterNodeRelyNorelyKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlRelyNorelyKeyword node, TContext ctx)
			{
				owner.ExitNodeRelyNorelyKeyword(node, ctx);
			}
        }

        private class ReturnBehaviorKeywordDelegate : AstDelegate<SqlReturnBehaviorKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public ReturnBehaviorKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlReturnBehaviorKeyword node, TContext ctx)
            {
                owner.VisitReturnBehaviorKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlReturnBehaviorKeyword node, TContext ctx)
            {
                owner.BeforeChildrenReturnBehaviorKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlReturnBehaviorKeyword node, TContext ctx)
            {
                owner.AfterChildrenReturnBehaviorKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlReturnBehaviorKeyword node, TContext ctx)
			{
				owner.EnterNodeReturnBehaviorKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlReturnBehaviorKeyword node, TContext ctx)
			{
				owner.ExitNodeReturnBehaviorKeyword(node, ctx);
			}
        }

        private class RollUpCubeKeywordDelegate : AstDelegate<SqlRollUpCubeKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public RollUpCubeKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlRollUpCubeKeyword node, TContext ctx)
            {
                owner.VisitRollUpCubeKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlRollUpCubeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRollUpCubeKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlRollUpCubeKeyword node, TContext ctx)
            {
                owner.AfterChildrenRollUpCubeKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlRollUpCubeKeyword node, TContext ctx)
			{
				owner.EnterNodeRollUpCubeKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlRollUpCubeKeyword node, TContext ctx)
			{
				owner.ExitNodeRollUpCubeKeyword(node, ctx);
			}
        }

        private class RoutineKeywordDelegate : AstDelegate<SqlRoutineKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public RoutineKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlRoutineKeyword node, TContext ctx)
            {
                owner.VisitRoutineKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlRoutineKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRoutineKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlRoutineKeyword node, TContext ctx)
            {
                owner.AfterChildrenRoutineKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlRoutineKeyword node, TContext ctx)
			{
				owner.EnterNodeRoutineKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlRoutineKeyword node, TContext ctx)
			{
				owner.ExitNodeRoutineKeyword(node, ctx);
			}
        }

        private class RowRowsKeywordDelegate : AstDelegate<SqlRowRowsKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public RowRowsKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlRowRowsKeyword node, TContext ctx)
            {
                owner.VisitRowRowsKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlRowRowsKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRowRowsKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlRowRowsKeyword node, TContext ctx)
            {
                owner.AfterChildrenRowRowsKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlRowRowsKeyword node, TContext ctx)
			{
				owner.EnterNodeRowRowsKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlRowRowsKeyword node, TContext ctx)
			{
				owner.ExitNodeRowRowsKeyword(node, ctx);
			}
        }

        private class RowStatementKeywordDelegate : AstDelegate<SqlRowStatementKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public RowStatementKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlRowStatementKeyword node, TContext ctx)
            {
                owner.VisitRowStatementKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlRowStatementKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRowStatementKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlRowStatementKeyword node, TContext ctx)
            {
                owner.AfterChildrenRowStatementKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlRowStatementKeyword node, TContext ctx)
			{
				owner.EnterNodeRowStatementKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlRowStatementKeyword node, TContext ctx)
			{
				owner.ExitNodeRowStatementKeyword(node, ctx);
			}
        }

        private class StartEndKeywordDelegate : AstDelegate<SqlStartEndKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public StartEndKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlStartEndKeyword node, TContext ctx)
            {
                owner.VisitStartEndKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlStartEndKeyword node, TContext ctx)
            {
                owner.BeforeChildrenStartEndKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlStartEndKeyword node, TContext ctx)
            {
                owner.AfterChildrenStartEndKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlStartEndKeyword node, TContext ctx)
			{
				owner.EnterNodeStartEndKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlStartEndKeyword node, TContext ctx)
			{
				owner.ExitNodeStartEndKeyword(node, ctx);
			}
        }

        private class SystemBusinessTimeKeywordDelegate : AstDelegate<SqlSystemBusinessTimeKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public SystemBusinessTimeKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlSystemBusinessTimeKeyword node, TContext ctx)
            {
                owner.VisitSystemBusinessTimeKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlSystemBusinessTimeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenSystemBusinessTimeKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlSystemBusinessTimeKeyword node, TContext ctx)
            {
                owner.AfterChildrenSystemBusinessTimeKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlSystemBusinessTimeKeyword node, TContext ctx)
			{
				owner.EnterNodeSystemBusinessTimeKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlSystemBusinessTimeKeyword node, TContext ctx)
			{
				owner.ExitNodeSystemBusinessTimeKeyword(node, ctx);
			}
        }

        private class TargetSourceKeywordDelegate : AstDelegate<SqlTargetSourceKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public TargetSourceKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlTargetSourceKeyword node, TContext ctx)
            {
                owner.VisitTargetSourceKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlTargetSourceKeyword node, TContext ctx)
            {
                owner.BeforeChildrenTargetSourceKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlTargetSourceKeyword node, TContext ctx)
            {
                owner.AfterChildrenTargetSourceKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlTargetSourceKeyword node, TContext ctx)
			{
				owner.EnterNodeTargetSourceKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlTargetSourceKeyword node, TContext ctx)
			{
				owner.ExitNodeTargetSourceKeyword(node, ctx);
			}
        }

        private class TempOrTemporaryKeywordDelegate : AstDelegate<SqlTempOrTemporaryKeyword, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public TempOrTemporaryKeywordDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlTempOrTemporaryKeyword node, TContext ctx)
            {
                owner.VisitTempOrTemporaryKeyword(node, ctx);
            }

            protected override void BeforeChildren(SqlTempOrTemporaryKeyword node, TContext ctx)
            {
                owner.BeforeChildrenTempOrTemporaryKeyword(node, ctx);
            }

            protected override void AfterChildren(SqlTempOrTemporaryKeyword node, TContext ctx)
            {
                owner.AfterChildrenTempOrTemporaryKeyword(node, ctx);
            }
			
			protected override void EnterNode(SqlTempOrTemporaryKeyword node, TContext ctx)
			{
				owner.EnterNodeTempOrTemporaryKeyword(node, ctx);
			}
			
			protected override void ExitNode(SqlTempOrTemporaryKeyword node, TContext ctx)
			{
				owner.ExitNodeTempOrTemporaryKeyword(node, ctx);
			}
        }

        private class TimeZoneHourDelegate : AstDelegate<SqlTimeZoneHour, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public TimeZoneHourDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(SqlTimeZoneHour node, TContext ctx)
            {
                owner.VisitTimeZoneHour(node, ctx);
            }

            protected override void BeforeChildren(SqlTimeZoneHour node, TContext ctx)
            {
                owner.BeforeChildrenTimeZoneHour(node, ctx);
            }

            protected override void AfterChildren(SqlTimeZoneHour node, TContext ctx)
            {
                owner.AfterChildrenTimeZoneHour(node, ctx);
            }
			
			protected override void EnterNode(SqlTimeZoneHour node, TContext ctx)
			{
				owner.EnterNodeTimeZoneHour(node, ctx);
			}
			
			protected override void ExitNode(SqlTimeZoneHour node, TContext ctx)
			{
				owner.ExitNodeTimeZoneHour(node, ctx);
			}
        }

        private partial class TimeZoneMinuteDelegate : AstDelegate<SqlTimeZoneMinute, TContext>
        {
            private readonly SqlDelegateProvider<TContext> owner;
		
            public TimeZoneMinuteDelegate(SqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
		}
	}
}
