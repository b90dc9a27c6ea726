/*
 * Maps numeric node codes to visitor delegates for a SQL dialect syntax tree, and defines delegate
 * classes that pass each node callback back to the provider. CreateDelegate takes a language
 * extent and an AST type code. For extent 1 it builds a new delegate for the matching node type,
 * giving it the provider itself and the visitor request. Any other pair goes to the base
 * SqlDelegateProvider. Each nested delegate keeps the provider as its owner and hands every hook
 * it overrides to an owner method named after the hook and the node type.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
   [DelegateProviderBase.DelegateProviderRoot(1, 120)]
   public abstract partial class VtDelegateProvider<TContext>: SqlDelegateProvider<TContext>
   {
           /// <summary>
           /// Override of the base factory that produces the handler for one node kind. A matching
           /// pair of extent and type code builds a new delegate object on every call, since
           /// nothing is cached here. Two calls with the same codes therefore return two separate
           /// instances that share one owner. For example, extent 1 with astType 106 returns an
           /// EncodingKeywordDelegate bound to this provider. Extent 1 with astType 200 matches no
           /// label, breaks out of the inner switch and is answered by base.CreateDelegate.
           /// </summary>
           protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
             {
                    // The outer switch has a case only for extent 1. Every other extent goes
                    // straight to the base call at the end and keeps whatever mapping the parent
                    // provider defines.
                    switch (languageExtent)
                    {
                            // The literal 01 is the integer 1. In C# the leading zero has no
                            // meaning and does not make the value octal.
                            case 01:
                                // Case labels are matched by value, so the order in which they are
                                // listed has no effect on which delegate is picked. The list runs
                                // 0 to 12, then 104 to 119, then 13 to 103, which covers 0 through
                                // 119 with no gaps. That is 120 codes for extent 1, the same pair
                                // of numbers given to the class attribute. A new code needs one
                                // new label here, and reusing an existing label is a compile
                                // error.
                                switch(astType)
                            {
                                        // Every branch returns directly, so no case falls through
                                        // to the next one and none of them reaches the break
                                        // below.
                                        case 0 : //ADD_TABLE_ELEMENT
                                            // The provider passes itself as owner so the delegate
                                            // can send its callbacks to this instance's hook
                                            // methods. The request goes on unchanged to the
                                            // AstDelegate base constructor.
                                            return new AddTableElementDelegate(this, request);
                                        case 1 : 
                                            return new AlterTableConstraintDefinitionDelegate(this, request);
                                        case 2 : 
                                            return new AlterTableSetDelegate(this, request);
                                        case 3 : 
                                            return new EncodingProjectionsDelegate(this, request);
                                        case 4 : 
                                            return new ForceOuterDelegate(this, request);
                                        case 5 : 
                                            return new MergeoutDelegate(this, request);
                                        case 6 : 
                                            return new PartitionReorganizeDelegate(this, request);
                                        case 7 : 
                                            return new RemovePartitioningDelegate(this, request);
                                        case 8 : 
                                            return new ReorganizeDelegate(this, request);
                                        case 9 : 
                                            return new SchemaPrivilegesDelegate(this, request);
                                        case 10 : 
                                            return new SetActivePartitionCountDelegate(this, request);
                                        case 11 : 
                                            return new SetDropExpressionDelegate(this, request);
                                        case 12 : 
                                            return new SetSchemaDelegate(this, request);
                                        // Codes 104 to 119 are listed between 12 and 13 but are
                                        // matched by value like every other label. Their place in
                                        // the list does not change dispatch.
                                        case 104 : 
                                            return new AllFirstDelegate(this, request);
                                        case 105 : 
                                            return new DeletePreserveKeywordDelegate(this, request);
                                        case 106 : 
                                            // Code 106 maps to EncodingKeywordDelegate, the last
                                            // class in the region below.
                                            return new EncodingKeywordDelegate(this, request);
                                        case 107 : 
                                            return new EventEventsDelegate(this, request);
                                        case 108 : 
                                            return new FlexibleKeywordDelegate(this, request);
                                        case 109 : 
                                            return new IncludeExcludeMaterializeKeywordDelegate(this, request);
                                        case 110 : 
                                            return new InheritedViewPrivilegesKeywordDelegate(this, request);
                                        case 111 : 
                                            return new KeywordDelegate(this, request);
                                        case 112 : 
                                            return new LanguageNameKeywordDelegate(this, request);
                                        case 113 : 
                                            return new LikeOperatorDelegate(this, request);
                                        case 114 : 
                                            return new LocalGlobalKeywordDelegate(this, request);
                                        case 115 : 
                                            return new OperatorDelegate(this, request);
                                        case 116 : 
                                            return new PunctuatorDelegate(this, request);
                                        case 117 : 
                                            return new RegexOperatorDelegate(this, request);
                                        case 118 : 
                                            return new SetDropKeywordDelegate(this, request);
                                        case 119 : 
                                            return new TypeAliasKeywordDelegate(this, request);
                                        // Numbering starts again at 13 here and runs without a gap
                                        // to 103.
                                        case 13 : 
                                            return new UsingParametersDelegate(this, request);
                                        case 14 : 
                                            return new CreateProcedureStartDelegate(this, request);
                                        case 15 : 
                                            return new ExternalRoutineBodyDelegate(this, request);
                                        case 16 : 
                                            return new AutoIncrementSequenceDelegate(this, request);
                                        case 17 : 
                                            return new DefaultUsingClauseDelegate(this, request);
                                        case 18 : 
                                            return new SetUsingClauseDelegate(this, request);
                                        case 19 : 
                                            return new SetUsingColumnConstraintDelegate(this, request);
                                        case 20 : 
                                            return new InheritedPrivilegesOptionDelegate(this, request);
                                        case 21 : 
                                            return new KsafeOptionDelegate(this, request);
                                        case 22 : 
                                            return new PartitionClauseOptionDelegate(this, request);
                                        case 23 : 
                                            return new SegmentationSpecOptionDelegate(this, request);
                                        case 24 : 
                                            return new AsCopyColumnsDelegate(this, request);
                                        case 25 : 
                                            return new AsCopyFromDelegate(this, request);
                                        case 26 : 
                                            return new AsCopyFromSourceDelegate(this, request);
                                        case 27 : 
                                            return new CreateExternalTableStartDelegate(this, request);
                                        case 28 : 
                                            return new FromSourceOnDelegate(this, request);
                                        case 29 : 
                                            return new AsSubqueryClauseDelegate(this, request);
                                        case 30 : 
                                            return new LikeTableSourceDelegate(this, request);
                                        case 31 : 
                                            return new NoProjectionDelegate(this, request);
                                        case 32 : 
                                            return new ColumnNameDefinitionDelegate(this, request);
                                        case 33 : 
                                            return new CreateTableStartDelegate(this, request);
                                        case 34 : 
                                            return new CursorBoundDeclareDelegate(this, request);
                                        case 35 : 
                                            return new CursorBoundOpenStatementDelegate(this, request);
                                        case 36 : 
                                            return new CursorFetchStatementDelegate(this, request);
                                        case 37 : 
                                            return new CursorUnboundDeclareDelegate(this, request);
                                        case 38 : 
                                            return new CursorUnboundOpenStatementDelegate(this, request);
                                        case 39 : 
                                            return new ArrayTypeDelegate(this, request);
                                        case 40 : 
                                            return new CanonicalFloatVarcharTypeDelegate(this, request);
                                        case 41 : 
                                            return new ComplexTypeDefinitionDelegate(this, request);
                                        case 42 : 
                                            return new DateDelegate(this, request);
                                        case 43 : 
                                            return new LongVarbinaryTypeDelegate(this, request);
                                        case 44 : 
                                            return new LongVarcharTypeDelegate(this, request);
                                        case 45 : 
                                            return new MapTypeDelegate(this, request);
                                        case 46 : 
                                            return new RefCursorTypeDelegate(this, request);
                                        case 47 : 
                                            return new RowTypeDelegate(this, request);
                                        case 48 : 
                                            return new SetTypeDelegate(this, request);
                                        case 49 : 
                                            return new SmallDateTimeDelegate(this, request);
                                        case 50 : 
                                            return new TimezoneDelegate(this, request);
                                        case 51 : 
                                            return new ActivePartitionCountExprDelegate(this, request);
                                        case 52 : 
                                            return new ExplicitSafeCastDelegate(this, request);
                                        case 53 : 
                                            return new NullsEqualExprDelegate(this, request);
                                        case 54 : 
                                            return new ParenthesizedRegexDelegate(this, request);
                                        case 55 : 
                                            return new RegexDelegate(this, request);
                                        case 56 : 
                                            return new RowExpressionDelegate(this, request);
                                        case 57 : 
                                            return new SetExpressionDelegate(this, request);
                                        case 58 : 
                                            return new CursorArgDelegate(this, request);
                                        case 59 : 
                                            return new CursorArgListDelegate(this, request);
                                        case 60 : 
                                            return new ForCursorBodyDelegate(this, request);
                                        case 61 : 
                                            return new ForRangeBodyDelegate(this, request);
                                        case 62 : 
                                            return new DivisionOperatorDelegate(this, request);
                                        case 63 : 
                                            return new EqualVariantOperatorDelegate(this, request);
                                        case 64 : 
                                            return new ExclusiveOrOperatorDelegate(this, request);
                                        case 65 : 
                                            return new ExponentiationOperatorDelegate(this, request);
                                        case 66 : 
                                            return new AbsoluteOperatorDelegate(this, request);
                                        case 67 : 
                                            return new CubeRootOperatorDelegate(this, request);
                                        case 68 : 
                                            return new FactorialOperatorDelegate(this, request);
                                        case 69 : 
                                            return new FactorialPrefixOperatorDelegate(this, request);
                                        case 70 : 
                                            return new SquareRootOperatorDelegate(this, request);
                                        case 71 : 
                                            return new LikePredicateDelegate(this, request);
                                        case 72 : 
                                            return new DefineBodyClausesDelegate(this, request);
                                        case 73 : 
                                            return new DefineEventDelegate(this, request);
                                        case 74 : 
                                            return new LimitClauseDelegate(this, request);
                                        case 75 : 
                                            return new MatchClauseDelegate(this, request);
                                        case 76 : 
                                            return new MatchClauseBodyDelegate(this, request);
                                        case 77 : 
                                            return new MatchRuleDelegate(this, request);
                                        case 78 : 
                                            return new PatternClauseDelegate(this, request);
                                        case 79 : 
                                            return new TimeSeriesClauseDelegate(this, request);
                                        case 80 : 
                                            return new ViewInheritedPrivilegesDelegate(this, request);
                                        case 81 : 
                                            return new AccessrankClauseDelegate(this, request);
                                        case 82 : 
                                            return new AllProjectionsDelegate(this, request);
                                        case 83 : 
                                            return new EnabledDisabledConstraintOptionDelegate(this, request);
                                        case 84 : 
                                            return new EncodedByClauseDelegate(this, request);
                                        case 85 : 
                                            return new EncodingClauseDelegate(this, request);
                                        case 86 : 
                                            return new EpochDelegate(this, request);
                                        case 87 : 
                                            return new EpochQueryDelegate(this, request);
                                        case 88 : 
                                            return new EpochTimeDelegate(this, request);
                                        case 89 : 
                                            return new GroupByClauseDelegate(this, request);
                                        case 90 : 
                                            return new GroupedClauseDelegate(this, request);
                                        case 91 : 
                                            return new HashSegmentationClauseDelegate(this, request);
                                        case 92 : 
                                            return new InheritedPrivilegesDelegate(this, request);
                                        case 93 : 
                                            return new IntoClauseDelegate(this, request);
                                        case 94 : 
                                            return new LimitAllDelegate(this, request);
                                        case 95 : 
                                            return new OnCommitScopeDelegate(this, request);
                                        case 96 : 
                                            return new ProjectionClauseDelegate(this, request);
                                        case 97 : 
                                            return new ProjectionsListDelegate(this, request);
                                        case 98 : 
                                            return new RoutineBodyCompoundStatDelegate(this, request);
                                        case 99 : 
                                            return new SegmentationSpecDelegate(this, request);
                                        case 100 : 
                                            return new SpecificLanguageDelegate(this, request);
                                        case 101 : 
                                            return new StatDelegate(this, request);
                                        case 102 : 
                                            return new UnsegmentedClauseDelegate(this, request);
                                        // Code 103 is the last label in the list. Any code below 0
                                        // or above 119 matches nothing in this switch.
                                        case 103 : 
                                            return new ValueArgumentDelegate(this, request);
                                   }
                                // Reached only when astType matches no label for extent 1. Leaving
                                // the switch here sends the request to the base factory rather
                                // than returning null or throwing.
                                break;
                    }
                        // Fallback for every unmatched pair, including every extent other than 1.
                        // Codes this provider does not define still get whatever delegate
                        // SqlDelegateProvider builds for them.
                        return base.CreateDelegate(languageExtent, astType, request);
             }
        
            #region Node Delegates
            
            /// <summary>
            /// Adapter for VtAddTableElement nodes, created for extent 1, code 0. Its overrides
            /// receive the node already typed as VtAddTableElement and pass it to the owner method
            /// with the matching hook prefix. As a private nested class of the generic provider, it
            /// shares the provider's TContext and may call any owner member, including private and
            /// protected ones.
            /// </summary>
            private class AddTableElementDelegate : AstDelegate<VtAddTableElement, TContext>
            {
                /// <summary>
                /// The provider that created this delegate. It is set once in the constructor and
                /// never reassigned, so every callback on this instance reaches the same provider.
                /// </summary>
                private readonly VtDelegateProvider<TContext> owner;
                /// <summary>
                /// The request goes to the AstDelegate base constructor first, and owner is stored
                /// only after that. While the base constructor runs, owner is still null.
                /// </summary>
                public AddTableElementDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                {
                    // There is no null check here. A null owner is accepted and fails with a
                    // NullReferenceException only when the first callback dereferences it.
                    this.owner = owner;
                }
                /// <summary>
                /// Forwards the visit with the same node and context objects. The class adds no
                /// logic of its own, so any behaviour comes from the owner's VisitAddTableElement.
                /// </summary>
                protected override void Visit (VtAddTableElement node, TContext ctx)
                {                                    
                    owner.VisitAddTableElement (node, ctx);               
                }
                /// <summary>
                /// Passed unchanged to the owner. When this hook runs relative to the child
                /// traversal is decided by the AstDelegate base.
                /// </summary>
                protected override void BeforeChildren (VtAddTableElement node, TContext ctx)
                {
                    owner.BeforeChildrenAddTableElement (node, ctx);
                }
                /// <summary>
                /// Counterpart of the hook above for the point after the children. It is also
                /// delegated to the owner and adds no state.
                /// </summary>
                protected override void AfterChildren (VtAddTableElement node, TContext ctx)
                {
                    owner.AfterChildrenAddTableElement (node, ctx);
                }
                /// <summary>
                /// Enter and exit are forwarded too, so a subclass of the provider can react to all
                /// five hooks for this node type without changing this class.
                /// </summary>
                protected override void EnterNode (VtAddTableElement node, TContext ctx)
                {
                    owner.EnterNodeAddTableElement (node, ctx);
                }
                /// <summary>
                /// Nothing is caught here, so an exception thrown by the owner method passes
                /// straight to whatever called ExitNode.
                /// </summary>
                protected override void ExitNode (VtAddTableElement node, TContext ctx)
                {
                    owner.ExitNodeAddTableElement (node, ctx);
                }
            }     
            /// <summary>
            /// Same forwarding pattern for VtAlterTableConstraintDefinition nodes, created for
            /// extent 1, code 1.
            /// </summary>
            private class AlterTableConstraintDefinitionDelegate : AstDelegate<VtAlterTableConstraintDefinition, TContext>
            {
                /// <summary>
                /// A readonly reference back to the provider. Delegates for different node types
                /// built by one provider all point at that same owner.
                /// </summary>
                private readonly VtDelegateProvider<TContext> owner;
                /// <summary>
                /// The constructor has the same shape as every delegate here, matching the new
                /// delegate call with this and request in CreateDelegate.
                /// </summary>
                public AlterTableConstraintDefinitionDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                {
                    this.owner = owner;
                }
                /// <summary>
                /// Each hook maps one to one onto an owner method named with the hook name followed
                /// by AlterTableConstraintDefinition.
                /// </summary>
                protected override void Visit (VtAlterTableConstraintDefinition node, TContext ctx)
                {                                    
                    owner.VisitAlterTableConstraintDefinition (node, ctx);               
                }
                protected override void BeforeChildren (VtAlterTableConstraintDefinition node, TContext ctx)
                {
                    owner.BeforeChildrenAlterTableConstraintDefinition (node, ctx);
                }
                protected override void AfterChildren (VtAlterTableConstraintDefinition node, TContext ctx)
                {
                    owner.AfterChildrenAlterTableConstraintDefinition (node, ctx);
                }
                /// <summary>
                /// The context argument is passed by reference for class types and as a copy for
                /// struct types. This follows from TContext being an unconstrained generic
                /// parameter.
                /// </summary>
                protected override void EnterNode (VtAlterTableConstraintDefinition node, TContext ctx)
                {
                    owner.EnterNodeAlterTableConstraintDefinition (node, ctx);
                }
                protected override void ExitNode (VtAlterTableConstraintDefinition node, TContext ctx)
                {
                    owner.ExitNodeAlterTableConstraintDefinition (node, ctx);
                }
            }     
            /// <summary>
            /// Forwards hooks for VtAlterTableSet nodes, built for code 2.
            /// </summary>
            private class AlterTableSetDelegate : AstDelegate<VtAlterTableSet, TContext>
            {
                /// <summary>
                /// A strong reference that keeps the provider reachable for as long as this
                /// delegate is referenced.
                /// </summary>
                private readonly VtDelegateProvider<TContext> owner;
                public AlterTableSetDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                {
                    this.owner = owner;
                }
                /// <summary>
                /// Node and context pass through untouched. The link to the owner is by method name
                /// at compile time, so renaming an owner hook means changing this call as well.
                /// </summary>
                protected override void Visit (VtAlterTableSet node, TContext ctx)
                {                                    
                    owner.VisitAlterTableSet (node, ctx);               
                }
                protected override void BeforeChildren (VtAlterTableSet node, TContext ctx)
                {
                    owner.BeforeChildrenAlterTableSet (node, ctx);
                }
                protected override void AfterChildren (VtAlterTableSet node, TContext ctx)
                {
                    owner.AfterChildrenAlterTableSet (node, ctx);
                }
                /// <summary>
                /// Like the other hooks, this one returns nothing and sets no field here, so any
                /// effect of entering the node happens in the owner or in ctx.
                /// </summary>
                protected override void EnterNode (VtAlterTableSet node, TContext ctx)
                {
                    owner.EnterNodeAlterTableSet (node, ctx);
                }
                protected override void ExitNode (VtAlterTableSet node, TContext ctx)
                {
                    owner.ExitNodeAlterTableSet (node, ctx);
                }
            }     
            /// <summary>
            /// Forwarding delegate for VtEncodingProjections, built for code 3.
            /// </summary>
            private class EncodingProjectionsDelegate : AstDelegate<VtEncodingProjections, TContext>
            {
                /// <summary>
                /// The only field in this class. Apart from owner, all state lives in the
                /// AstDelegate base, the provider or the context.
                /// </summary>
                private readonly VtDelegateProvider<TContext> owner;
                public EncodingProjectionsDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                {
                    this.owner = owner;
                }
                /// <summary>
                /// Visit is forwarded in the same way as the four other hooks and does not inspect
                /// the node before handing it on.
                /// </summary>
                protected override void Visit (VtEncodingProjections node, TContext ctx)
                {                                    
                    owner.VisitEncodingProjections (node, ctx);               
                }
                protected override void BeforeChildren (VtEncodingProjections node, TContext ctx)
                {
                    owner.BeforeChildrenEncodingProjections (node, ctx);
                }
                protected override void AfterChildren (VtEncodingProjections node, TContext ctx)
                {
                    owner.AfterChildrenEncodingProjections (node, ctx);
                }
                protected override void EnterNode (VtEncodingProjections node, TContext ctx)
                {
                    owner.EnterNodeEncodingProjections (node, ctx);
                }
                protected override void ExitNode (VtEncodingProjections node, TContext ctx)
                {
                    owner.ExitNodeEncodingProjections (node, ctx);
                }
            }     
            /// <summary>
            /// Forwarding delegate for VtForceOuter, built for code 4.
            /// </summary>
            private class ForceOuterDelegate : AstDelegate<VtForceOuter, TContext>
            {
                private readonly VtDelegateProvider<TContext> owner;
                public ForceOuterDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                {
                    this.owner = owner;
                }
                /// <summary>
                /// The parameter type decides which nodes reach this method. It must match the
                /// VtForceOuter argument of the base type, or the override will not compile.
                /// </summary>
                protected override void Visit (VtForceOuter node, TContext ctx)
                {                                    
                    owner.VisitForceOuter (node, ctx);               
                }
                protected override void BeforeChildren (VtForceOuter node, TContext ctx)
                {
                    owner.BeforeChildrenForceOuter (node, ctx);
                }
                protected override void AfterChildren (VtForceOuter node, TContext ctx)
                {
                    owner.AfterChildrenForceOuter (node, ctx);
                }
                /// <summary>
                /// Enter is forwarded in the same way as the other hooks, with no condition on the
                /// node or the context.
                /// </summary>
                protected override void EnterNode (VtForceOuter node, TContext ctx)
                {
                    owner.EnterNodeForceOuter (node, ctx);
                }
                protected override void ExitNode (VtForceOuter node, TContext ctx)
                {
                    owner.ExitNodeForceOuter (node, ctx);
                }
            }     
            /// <summary>
            /// Forwarding delegate for VtMergeout, built for code 5.
            /// </summary>
            private class MergeoutDelegate : AstDelegate<VtMergeout, TContext>
            {
                private readonly VtDelegateProvider<TContext> owner;
                public MergeoutDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                {
                    this.owner = owner;
                }
                /// <summary>
                /// The call goes through the owner reference. If VisitMergeout is virtual and a
                /// subclass of the provider overrides it, the override is the one that runs.
                /// </summary>
                protected override void Visit (VtMergeout node, TContext ctx)
                {                                    
                    owner.VisitMergeout (node, ctx);               
                }
                protected override void BeforeChildren (VtMergeout node, TContext ctx)
                {
                    owner.BeforeChildrenMergeout (node, ctx);
                }
                protected override void AfterChildren (VtMergeout node, TContext ctx)
                {
                    owner.AfterChildrenMergeout (node, ctx);
                }
                protected override void EnterNode (VtMergeout node, TContext ctx)
                {
                    owner.EnterNodeMergeout (node, ctx);
                }
                /// <summary>
                /// Exit is passed on like the other hooks. An exception from the owner method is
                /// not caught here.
                /// </summary>
                protected override void ExitNode (VtMergeout node, TContext ctx)
                {
                    owner.ExitNodeMergeout (node, ctx);
                }
            }     
            /// <summary>
            /// Forwarding delegate for VtPartitionReorganize, built for code 6.
            /// </summary>
            private class PartitionReorganizeDelegate : AstDelegate<VtPartitionReorganize, TContext>
            {
                private readonly VtDelegateProvider<TContext> owner;
                public PartitionReorganizeDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                {
                    this.owner = owner;
                }
                /// <summary>
                /// The node object the visitor supplies is passed on as is. No copy or conversion
                /// happens in this class.
                /// </summary>
                protected override void Visit (VtPartitionReorganize node, TContext ctx)
                {                                    
                    owner.VisitPartitionReorganize (node, ctx);               
                }
                protected override void BeforeChildren (VtPartitionReorganize node, TContext ctx)
                {
                    owner.BeforeChildrenPartitionReorganize (node, ctx);
                }
                protected override void AfterChildren (VtPartitionReorganize node, TContext ctx)
                {
                    owner.AfterChildrenPartitionReorganize (node, ctx);
                }
                protected override void EnterNode (VtPartitionReorganize node, TContext ctx)
                {
                    owner.EnterNodePartitionReorganize (node, ctx);
                }
                protected override void ExitNode (VtPartitionReorganize node, TContext ctx)
                {
                    owner.ExitNodePartitionReorganize (node, ctx);
                }
            }     
            /// <summary>
            /// Forwarding delegate for VtRemovePartitioning, built for code 7.
            /// </summary>
            private class RemovePartitioningDelegate : AstDelegate<VtRemovePartitioning, TContext>
            {
                private readonly VtDelegateProvider<TContext> owner;
                public RemovePartitioningDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                {
                    this.owner = owner;
                }
                /// <summary>
                /// Visit goes to VisitRemovePartitioning. The hooks for the points before and after
                /// the children follow the same routing.
                /// </summary>
                protected override void Visit (VtRemovePartitioning node, TContext ctx)
                {                                    
                    owner.VisitRemovePartitioning (node, ctx);               
                }
                protected override void BeforeChildren (VtRemovePartitioning node, TContext ctx)
                {
                    owner.BeforeChildrenRemovePartitioning (node, ctx);
                }
                protected override void AfterChildren (VtRemovePartitioning node, TContext ctx)
                {
                    owner.AfterChildrenRemovePartitioning (node, ctx);
                }
                protected override void EnterNode (VtRemovePartitioning node, TContext ctx)
                {
                    owner.EnterNodeRemovePartitioning (node, ctx);
                }
                protected override void ExitNode (VtRemovePartitioning node, TContext ctx)
                {
                    owner.ExitNodeRemovePartitioning (node, ctx);
                }
            }     
            /// <summary>
            /// Forwarding delegate for VtReorganize, built for code 8.
            /// </summary>
            private class ReorganizeDelegate : AstDelegate<VtReorganize, TContext>
            {
                /// <summary>
                /// Assigned only in the constructor, because the readonly modifier allows
                /// assignment nowhere else.
                /// </summary>
                private readonly VtDelegateProvider<TContext> owner;
                public ReorganizeDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                {
                    this.owner = owner;
                }
                protected override void Visit (VtReorganize node, TContext ctx)
                {                                    
                    owner.VisitReorganize (node, ctx);               
                }
                protected override void BeforeChildren (VtReorganize node, TContext ctx)
                {
                    owner.BeforeChildrenReorganize (node, ctx);
                }
                /// <summary>
                /// After-children goes to the owner's AfterChildrenReorganize, keeping the naming
                /// scheme shared by every delegate in this region.
                /// </summary>
                protected override void AfterChildren (VtReorganize node, TContext ctx)
                {
                    owner.AfterChildrenReorganize (node, ctx);
                }
                protected override void EnterNode (VtReorganize node, TContext ctx)
                {
                    owner.EnterNodeReorganize (node, ctx);
                }
                protected override void ExitNode (VtReorganize node, TContext ctx)
                {
                    owner.ExitNodeReorganize (node, ctx);
                }
            }     
            /// <summary>
            /// Forwarding delegate for VtSchemaPrivileges, built for code 9.
            /// </summary>
            private class SchemaPrivilegesDelegate : AstDelegate<VtSchemaPrivileges, TContext>
            {
                private readonly VtDelegateProvider<TContext> owner;
                public SchemaPrivilegesDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                {
                    this.owner = owner;
                }
                /// <summary>
                /// The delegate has no logic of its own. Changes to how schema privilege nodes are
                /// handled belong in the owner's hook methods, not here.
                /// </summary>
                protected override void Visit (VtSchemaPrivileges node, TContext ctx)
                {                                    
                    owner.VisitSchemaPrivileges (node, ctx);               
                }
                protected override void BeforeChildren (VtSchemaPrivileges node, TContext ctx)
                {
                    owner.BeforeChildrenSchemaPrivileges (node, ctx);
                }
                protected override void AfterChildren (VtSchemaPrivileges node, TContext ctx)
                {
                    owner.AfterChildrenSchemaPrivileges (node, ctx);
                }
                protected override void EnterNode (VtSchemaPrivileges node, TContext ctx)
                {
                    owner.EnterNodeSchemaPrivileges (node, ctx);
                }
                protected override void ExitNode (VtSchemaPrivileges node, TContext ctx)
                {
                    owner.ExitNodeSchemaPrivileges (node, ctx);
                }
            }     
            /// <summary>
            /// Forwarding delegate for VtSetActivePartitionCount, built for code 10.
            /// </summary>
            private class SetActivePartitionCountDelegate : AstDelegate<VtSetActivePartitionCount, TContext>
            {
                private readonly VtDelegateProvider<TContext> owner;
                public SetActivePartitionCountDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                {
                    this.owner = owner;
                }
                /// <summary>
                /// Forwards to VisitSetActivePartitionCount with the typed node and context.
                /// </summary>
                protected override void Visit (VtSetActivePartitionCount node, TContext ctx)
                {                                    
                    owner.VisitSetActivePartitionCount (node, ctx);               
                }
                protected override void BeforeChildren (VtSetActivePartitionCount node, TContext ctx)
                {
                    owner.BeforeChildrenSetActivePartitionCount (node, ctx);
                }
                protected override void AfterChildren (VtSetActivePartitionCount node, TContext ctx)
                {
                    owner.AfterChildrenSetActivePartitionCount (node, ctx);
                }
                protected override void EnterNode (VtSetActivePartitionCount node, TContext ctx)
                {
                    owner.EnterNodeSetActivePartitionCount (node, ctx);
                }
                protected override void ExitNode (VtSetActivePartitionCount node, TContext ctx)
                {
                    owner.ExitNodeSetActivePartitionCount (node, ctx);
                }
            }     
            /// <summary>
            /// Forwarding delegate for VtSetDropExpression, built for code 11.
            /// </summary>
            private class SetDropExpressionDelegate : AstDelegate<VtSetDropExpression, TContext>
            {
                private readonly VtDelegateProvider<TContext> owner;
                public SetDropExpressionDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                {
                    this.owner = owner;
                }
                /// <summary>
                /// The same node instance is handed to each of the five owner hooks. This class
                /// creates no wrapper around it.
                /// </summary>
                protected override void Visit (VtSetDropExpression node, TContext ctx)
                {                                    
                    owner.VisitSetDropExpression (node, ctx);               
                }
                protected override void BeforeChildren (VtSetDropExpression node, TContext ctx)
                {
                    owner.BeforeChildrenSetDropExpression (node, ctx);
                }
                protected override void AfterChildren (VtSetDropExpression node, TContext ctx)
                {
                    owner.AfterChildrenSetDropExpression (node, ctx);
                }
                protected override void EnterNode (VtSetDropExpression node, TContext ctx)
                {
                    owner.EnterNodeSetDropExpression (node, ctx);
                }
                protected override void ExitNode (VtSetDropExpression node, TContext ctx)
                {
                    owner.ExitNodeSetDropExpression (node, ctx);
                }
            }     
            /// <summary>
            /// Forwarding delegate for VtSetSchema, built for code 12, the last code before the 104
            /// to 119 block in the switch.
            /// </summary>
            private class SetSchemaDelegate : AstDelegate<VtSetSchema, TContext>
            {
                private readonly VtDelegateProvider<TContext> owner;
                public SetSchemaDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                {
                    this.owner = owner;
                }
                /// <summary>
                /// Passes the node to VisitSetSchema unchanged.
                /// </summary>
                protected override void Visit (VtSetSchema node, TContext ctx)
                {                                    
                    owner.VisitSetSchema (node, ctx);               
                }
                protected override void BeforeChildren (VtSetSchema node, TContext ctx)
                {
                    owner.BeforeChildrenSetSchema (node, ctx);
                }
                protected override void AfterChildren (VtSetSchema node, TContext ctx)
                {
                    owner.AfterChildrenSetSchema (node, ctx);
                }
                protected override void EnterNode (VtSetSchema node, TContext ctx)
                {
                    owner.EnterNodeSetSchema (node, ctx);
                }
                protected override void ExitNode (VtSetSchema node, TContext ctx)
                {
                    owner.ExitNodeSetSchema (node, ctx);
                }
            }     
            /// <summary>
            /// Forwarding delegate for VtAllFirst, built for code 104, the first code of the 104 to
            /// 119 block.
            /// </summary>
            private class AllFirstDelegate : AstDelegate<VtAllFirst, TContext>
            {
                private readonly VtDelegateProvider<TContext> owner;
                public AllFirstDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                {
                    this.owner = owner;
                }
                /// <summary>
                /// Visit goes to the owner's VisitAllFirst. The remaining hooks below follow the
                /// same routing.
                /// </summary>
                protected override void Visit (VtAllFirst node, TContext ctx)
                {                                    
                    owner.VisitAllFirst (node, ctx);               
                }
                protected override void BeforeChildren (VtAllFirst node, TContext ctx)
                {
                    owner.BeforeChildrenAllFirst (node, ctx);
                }
                protected override void AfterChildren (VtAllFirst node, TContext ctx)
                {
                    owner.AfterChildrenAllFirst (node, ctx);
                }
                protected override void EnterNode (VtAllFirst node, TContext ctx)
                {
                    owner.EnterNodeAllFirst (node, ctx);
                }
                protected override void ExitNode (VtAllFirst node, TContext ctx)
                {
                    owner.ExitNodeAllFirst (node, ctx);
                }
            }     
            /// <summary>
            /// Forwarding delegate for VtDeletePreserveKeyword, built for code 105.
            /// </summary>
            private class DeletePreserveKeywordDelegate : AstDelegate<VtDeletePreserveKeyword, TContext>
            {
                private readonly VtDelegateProvider<TContext> owner;
                public DeletePreserveKeywordDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                {
                    this.owner = owner;
                }
                /// <summary>
                /// The node and context are passed through as they were received.
                /// </summary>
                protected override void Visit (VtDeletePreserveKeyword node, TContext ctx)
                {                                    
                    owner.VisitDeletePreserveKeyword (node, ctx);               
                }
                protected override void BeforeChildren (VtDeletePreserveKeyword node, TContext ctx)
                {
                    owner.BeforeChildrenDeletePreserveKeyword (node, ctx);
                }
                protected override void AfterChildren (VtDeletePreserveKeyword node, TContext ctx)
                {
                    owner.AfterChildrenDeletePreserveKeyword (node, ctx);
                }
                protected override void EnterNode (VtDeletePreserveKeyword node, TContext ctx)
                {
                    owner.EnterNodeDeletePreserveKeyword (node, ctx);
                }
                protected override void ExitNode (VtDeletePreserveKeyword node, TContext ctx)
                {
                    owner.ExitNodeDeletePreserveKeyword (node, ctx);
                }
            }     
            private partial class EncodingKeywordDelegate : AstDelegate<VtEncodingKeyword, TContext>
            {
                /// <summary>
                /// Delegate for VtEncodingKeyword, built for code 106. The owner field and
                /// constructor follow the same pattern as the classes above.
                /// </summary>
                private readonly VtDelegateProvider<TContext> owner;
                /// <summary>
                /// The request goes to the AstDelegate base before owner is assigned, as in every
                /// other delegate here.
                /// </summary>
                public EncodingKeywordDelegate(VtDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
                {
                    this.owner = owner;
                }
                /// <summary>
                /// Visit goes to the owner's VisitEncodingKeyword with the typed node and the
                /// context.
                /// </summary>
                protected override void Visit (VtEncodingKeyword node, TContext ctx)
                {                                    
                    owner.VisitEncodingKeyword (node, ctx);               
                }
                /// <summary>
                /// Before-children goes to the owner in the same way, with no added logic.
                /// </summary>
                protected override void BeforeChildren (VtEncodingKeyword node, TContext ctx)
                {
                    owner.BeforeChildrenEncodingKeyword (node, ctx);
                }
                /// <summary>
                /// After-children goes to AfterChildrenEncodingKeyword on the same owner, keeping
                /// the hook-name-plus-node-name scheme used throughout this region.
                /// </summary>
                protected override void AfterChildren (VtEncodingKeyword node, TContext ctx)
                {
                    owner.AfterChildrenEncodingKeyword (node, ctx);
                }
            }     
            #endregion
   }
}
