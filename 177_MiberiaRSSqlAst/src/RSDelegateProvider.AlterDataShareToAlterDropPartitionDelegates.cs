/*
 * Builds the visitor delegate for each node type code of language extent 2 and routes that
 * delegate's callbacks back into this provider. CreateDelegate picks a nested delegate class from
 * the type code and passes it this provider and the visitor request. Any code it does not match
 * goes to the Pg base provider. Each delegate keeps a read-only reference to this provider and
 * forwards the callbacks it overrides to the owner method of the same node name, so subclasses
 * customise behaviour by overriding those owner methods. The sort-key option hooks, tagged for
 * extent 2 and code 176, reuse the base compound handling.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast
{
	public abstract partial class RSDelegateProvider<TContext>
		: PgDelegateProvider<TContext>
	{
		#region Switch Code Section

		/// <summary>
		/// Uses a nested switch, extent first and node type code second, and returns a new delegate
		/// on every call, so no delegate instance is shared between requests. For example, (2, 9)
		/// yields an AlterDropPartitionDelegate and (2, 160) a KeywordDelegate. Both (2, 176) and
		/// (1, 0) match no case here and are answered by base.CreateDelegate.
		/// </summary>
		protected override IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
		{
			// Only extent 2 is handled in this override. Every other extent skips the inner switch
			// entirely and reaches the base call at the end.
			switch (languageExtent)
			{
				case 2:

					// The case labels are not in numeric order: 0–19 come first, then 146–173,
					// then 20–145. Together they cover every code from 0 to 173 exactly once. C#
					// rejects duplicate case labels and matches by value rather than by position,
					// so reordering them changes nothing. A new code must not reuse any value in
					// that range.
					switch (astType)
					{
						// Codes 0–4 cover the data share ALTER statement and its function, schema,
						// table and include-new clauses, matching the ALTERDATASHARE region below.
						case 0:
							return new AlterDataShareDelegate(this, request);
						case 1:
							return new AlterDataShareFunctionClauseDelegate(this, request);
						case 2:
							return new AlterDataShareSchemaClauseDelegate(this, request);
						case 3:
							return new AlterDataShareTableClauseDelegate(this, request);
						case 4:
							return new SetIncludenewClauseDelegate(this, request);
						// Codes 5–19 are the ALTER TABLE variants and related nodes. Only the
						// first few of these have their delegate classes shown in the ALTERTABLE
						// region.
						case 5:
							return new AlterAddPartitionDelegate(this, request);
						case 6:
							return new AlterColumnEncodeDelegate(this, request);
						case 7:
							return new AlterDistKeyDelegate(this, request);
						case 8:
							return new AlterDiststyleDelegate(this, request);
						case 9:
							return new AlterDropPartitionDelegate(this, request);
						case 10:
							return new AlterEncodeAutoDelegate(this, request);
						case 11:
							return new AlterMaskingForDatasharesDelegate(this, request);
						case 12:
							return new AlterPartitionSetLocationDelegate(this, request);
						case 13:
							return new AlterRowLevelSecurityDelegate(this, request);
						case 14:
							return new AlterSetFileFormatDelegate(this, request);
						case 15:
							return new AlterSetLocationDelegate(this, request);
						case 16:
							return new AlterSetTablePropertiesDelegate(this, request);
						case 17:
							return new AlterSortkeyDelegate(this, request);
						case 18:
							return new ConjunctionTypeDelegate(this, request);
						case 19:
							return new ForDataSharesDelegate(this, request);
						// Codes 146–173 map to the keyword, operator and punctuator delegates.
						// They are placed before code 20 in the source, but that placement has no
						// effect on which case is chosen.
						case 146:
							return new ActionKeywordDelegate(this, request);
						case 147:
							return new AddOrRemoveKeywordDelegate(this, request);
						case 148:
							return new AllOrDefaultKeywordDelegate(this, request);
						case 149:
							return new AllOrPredicateKeywordDelegate(this, request);
						case 150:
							return new AutoNoneKeywordDelegate(this, request);
						case 151:
							return new CompoundInterleavedKeywordDelegate(this, request);
						case 152:
							return new ContinueExitHandlerKeywordDelegate(this, request);
						case 153:
							return new DataFileFormatKeywordDelegate(this, request);
						case 154:
							return new DataUnitKeywordDelegate(this, request);
						case 155:
							return new DistStyleOptionKeywordDelegate(this, request);
						case 156:
							return new EncodingKeywordDelegate(this, request);
						case 157:
							return new ExplainOrIgnoreKeywordDelegate(this, request);
						case 158:
							return new ForPrivilegeKeywordDelegate(this, request);
						case 159:
							return new FunctionOrFunctionsKeywordDelegate(this, request);
						case 160:
							return new KeywordDelegate(this, request);
						case 161:
							return new LinesOrFieldsKeywordDelegate(this, request);
						case 162:
							return new ObjectPrivilegeKeywordDelegate(this, request);
						case 163:
							return new OnOffOrTrueFalseKeywordDelegate(this, request);
						case 164:
							return new OperatorDelegate(this, request);
						case 165:
							return new PunctuatorDelegate(this, request);
						case 166:
							return new RestrictedOrUnrestrictedKeywordDelegate(this, request);
						case 167:
							return new SensitiveOrInsensitiveKeywordDelegate(this, request);
						case 168:
							return new SerializableOrSnapshotKeywordDelegate(this, request);
						case 169:
							return new TableOrSchemaKeywordDelegate(this, request);
						case 170:
							return new TableOrTablesKeywordDelegate(this, request);
						case 171:
							return new TypeAliasKeywordDelegate(this, request);
						case 172:
							return new UnloadOptionKeywordDelegate(this, request);
						case 173:
							return new YesOrNoKeywordDelegate(this, request);
						// Numbering resumes at 20 and runs without gaps up to 145, which ends at
						// the unload option delegates.
						case 20:
							return new CopyColumnListDelegate(this, request);
						case 21:
							return new CopyFormatDelegate(this, request);
						case 22:
							return new CopyFromLocationDelegate(this, request);
						case 23:
							return new CopyOptionDelegate(this, request);
						case 24:
							return new CatalogSchemaAttributeDelegate(this, request);
						case 25:
							return new FromARNAttributeDelegate(this, request);
						case 26:
							return new FromDatashareAttributeDelegate(this, request);
						case 27:
							return new IsolationLevelAttributeDelegate(this, request);
						case 28:
							return new CreateDataShareDelegate(this, request);
						case 29:
							return new ManagedByClauseDelegate(this, request);
						case 30:
							return new SetPublicAccessibleClauseDelegate(this, request);
						case 31:
							return new CreateExternalFunctionDelegate(this, request);
						case 32:
							return new CreateExternalFunctionStartDelegate(this, request);
						case 33:
							return new LambdaClauseDelegate(this, request);
						case 34:
							return new MaxBatchRowsClauseDelegate(this, request);
						case 35:
							return new MaxBatchSizeClauseDelegate(this, request);
						case 36:
							return new RetryTimeoutClauseDelegate(this, request);
						case 37:
							return new SageMakerClauseDelegate(this, request);
						case 38:
							return new MlFuncLanguageNameDelegate(this, request);
						case 39:
							return new ModelBindingPropertyDelegate(this, request);
						case 40:
							return new ModelBindingRoutineBodyDelegate(this, request);
						case 41:
							return new DistkeyColumnAttributeDelegate(this, request);
						case 42:
							return new EncodeColumnAttributeDelegate(this, request);
						case 43:
							return new GeneratedAsIdentityBodyDelegate(this, request);
						case 44:
							return new SortkeyColumnAttributeDelegate(this, request);
						// Codes 45–48 cover the ROW FORMAT family: the general form, the DELIMITED
						// form, the SERDE form and the serde properties list.
						case 45:
							return new RowFormatDelegate(this, request);
						case 46:
							return new RowFormatDelimitedDelegate(this, request);
						case 47:
							return new RowFormatSerdeDelegate(this, request);
						case 48:
							return new WithSerdePropertiesDelegate(this, request);
						case 49:
							return new LocationDelegate(this, request);
						case 50:
							return new PartitionedByDelegate(this, request);
						case 51:
							return new StoredAsDelegate(this, request);
						case 52:
							return new TablePropertiesDelegate(this, request);
						case 53:
							return new AsSelectTableContentDelegate(this, request);
						case 54:
							return new TableElementListWithTrailingConstraintsDelegate(this, request);
						case 55:
							return new TrailingTableConstraintDelegate(this, request);
						case 56:
							return new EncodeTableOptionDelegate(this, request);
						case 57:
							return new UserPasswordOptionDelegate(this, request);
						case 58:
							return new ViewWithDelegate(this, request);
						// Codes 59–94 are the privilege-related delegates, from account and
						// namespace privileges through the per-command privileges to role lists
						// and object privileges.
						case 59:
							return new AccountPrivilegeDelegate(this, request);
						case 60:
							return new NamespacePrivilegeDelegate(this, request);
						case 61:
							return new RLSPolicyClauseDelegate(this, request);
						case 62:
							return new ViaCatalogOptionDelegate(this, request);
						case 63:
							return new ExternalFunctionForPrivilegeDelegate(this, request);
						case 64:
							return new KeywordForPrivilegeDelegate(this, request);
						case 65:
							return new ForPrivilegeClauseDelegate(this, request);
						case 66:
							return new AllOrDefaultPrivilegeDelegate(this, request);
						case 67:
							return new ExternalObjectPrivilegeDelegate(this, request);
						case 68:
							return new LiteralExprPrivilegeDelegate(this, request);
						case 69:
							return new AlterDataSharePrivilegeDelegate(this, request);
						case 70:
							return new AlterDefaultPrivilegeDelegate(this, request);
						case 71:
							return new AlterTablePrivilegeDelegate(this, request);
						case 72:
							return new AlterUserPrivilegeDelegate(this, request);
						case 73:
							return new AnalyzePrivilegeDelegate(this, request);
						case 74:
							return new CancelPrivilegeDelegate(this, request);
						case 75:
							return new ColumnPrivilegesDelegate(this, request);
						case 76:
							return new CreateDataSharePrivilegeDelegate(this, request);
						case 77:
							return new CreateExternalFunctionPrivilegeDelegate(this, request);
						case 78:
							return new CreateFunctionPrivilegeDelegate(this, request);
						case 79:
							return new CreateLibraryPrivilegeDelegate(this, request);
						case 80:
							return new CreateModelPrivilegeDelegate(this, request);
						case 81:
							return new CreateProcedurePrivilegeDelegate(this, request);
						case 82:
							return new CreateSchemaPrivilegeDelegate(this, request);
						case 83:
							return new CreateViewPrivilegeDelegate(this, request);
						case 84:
							return new DropDataSharePrivilegeDelegate(this, request);
						case 85:
							return new DropLibraryPrivilegeDelegate(this, request);
						case 86:
							return new DropModelPrivilegeDelegate(this, request);
						case 87:
							return new DropSchemaPrivilegeDelegate(this, request);
						case 88:
							return new TruncateTablePrivilegeDelegate(this, request);
						case 89:
							return new VacuumPrivilegeDelegate(this, request);
						case 90:
							return new PrivilegesDelegate(this, request);
						case 91:
							return new RLSPrivilegeDelegate(this, request);
						// Code 92 ends the privilege delegates; the codes from 93 onward move on
						// to keyword values, attributes and individual statements.
						case 92:
							return new RoleListPrivilegeDelegate(this, request);
						case 93:
							return new ActionKeywordValueDelegate(this, request);
						case 94:
							return new ObjectPrivilegeDelegate(this, request);
						case 95:
							return new CollateAttributeDelegate(this, request);
						case 96:
							return new IamRoleClauseDelegate(this, request);
						case 97:
							return new AutoRefreshMaterializedOptionDelegate(this, request);
						case 98:
							return new PivotingForClauseDelegate(this, request);
						case 99:
							return new PivotingInClauseDelegate(this, request);
						case 100:
							return new PivotUnpivotBodyDelegate(this, request);
						case 101:
							return new PivotUnPivotQueryDelegate(this, request);
						case 102:
							return new UnpivotObjectClauseDelegate(this, request);
						case 103:
							return new ExternalIdRoleOptionDelegate(this, request);
						case 104:
							return new SessionTimeoutRoleOptionDelegate(this, request);
						case 105:
							return new SyslogRoleOptionDelegate(this, request);
						case 106:
							return new WithRoleOptionDelegate(this, request);
						case 107:
							return new AllKeywordExprDelegate(this, request);
						case 108:
							return new AnalyzeStatementDelegate(this, request);
						case 109:
							return new ApproximateCountFunctionDelegate(this, request);
						case 110:
							return new ApproximatePercentileDiscFunctionDelegate(this, request);
						case 111:
							return new AtAttributeAliasDelegate(this, request);
						case 112:
							return new BackUpOptionDelegate(this, request);
						case 113:
							return new CancelCommandDelegate(this, request);
						case 114:
							return new ContinueOrExitHandlerDelegate(this, request);
						case 115:
							return new CreateIdentityProviderDelegate(this, request);
						case 116:
							return new DataFileInputFormatDelegate(this, request);
						case 117:
							return new DataFileTypeFormatDelegate(this, request);
						case 118:
							return new DistkeyOptionDelegate(this, request);
						case 119:
							return new DistStyleOptionDelegate(this, request);
						case 120:
							return new DropSchemaDelegate(this, request);
						case 121:
							return new MergeRemoveDuplicatesDelegate(this, request);
						case 122:
							return new MergeStatementDelegate(this, request);
						case 123:
							return new NameAndParametersDelegate(this, request);
						case 124:
							return new NonAtomicDelegate(this, request);
						case 125:
							return new ObjectTransformFunctionDelegate(this, request);
						case 126:
							return new PartitionLocationDelegate(this, request);
						case 127:
							return new PriorColumnExprDelegate(this, request);
						case 128:
							return new QuotaClauseDelegate(this, request);
						case 129:
							return new QuotaSizeDelegate(this, request);
						case 130:
							return new QuotaUnlimitedDelegate(this, request);
						// Code 131 maps to the select body delegate, and codes 132–137 continue
						// with single statements and clauses such as show procedure, the sort-key
						// forms and TOP.
						case 131:
							return new SelectBodyDelegate(this, request);
						case 132:
							return new ShowProcedureDelegate(this, request);
						case 133:
							return new SortkeyAutoDelegate(this, request);
						case 134:
							return new SortkeyColumnsDelegate(this, request);
						case 135:
							return new StatDelegate(this, request);
						case 136:
							return new SysdateFunctionDelegate(this, request);
						case 137:
							return new TopClauseDelegate(this, request);
						case 138:
							return new EncryptedOptionDelegate(this, request);
						case 139:
							return new ManifestOptionDelegate(this, request);
						case 140:
							return new ParallelOptionDelegate(this, request);
						case 141:
							return new PartitionByDelegate(this, request);
						case 142:
							return new UnloadDelegate(this, request);
						case 143:
							return new UnloadFormatDelegate(this, request);
						case 144:
							return new UnloadOptionAsLiteralValueDelegate(this, request);
						// Code 145 is the highest code reached in this final run; codes above 173,
						// including 176, are not matched anywhere in this switch.
						case 145:
							return new UnloadOptionWithKeywordDelegate(this, request);
					}
					// Reached when the extent is 2 but the type code matched no case. C# does not
					// allow an implicit fall-through out of a switch section, so the break is
					// required, and it leads to the base call below rather than to an exception.
					break;
			}
			// The fallback for every unmatched pair. Because the base class is PgDelegateProvider,
			// extents and codes that this provider does not define are resolved by the Pg
			// provider's own CreateDelegate.
			return base.CreateDelegate(languageExtent, astType, request);
		}
		#endregion

		#region SortkeyOption
		/// <summary>
		/// Tags this hook with extent 2, code 176 and the AfterChildren request. That code has no
		/// case in CreateDelegate above, so this hook is tied to the sort-key option only through
		/// the attribute.
		/// </summary>
		[DelegateRequest(2, 176, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenSortkeyOption(RSSortkeyOption node, TContext ctx)
		{
			// Calls with base., which invokes the inherited compound implementation non-virtually.
			// An override of AfterChildrenCompound in a class derived from this provider will
			// therefore not run for sort-key options unless this method is overridden too.
			base.AfterChildrenCompound(node, ctx);
		}

		/// <summary>
		/// Uses the same extent and code as the hook above but a different request, so each of the
		/// three hooks handles a different callback for RSSortkeyOption.
		/// </summary>
		[DelegateRequest(2, 176, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeSortkeyOption(RSSortkeyOption node, TContext ctx)
		{
			// Treats the sort-key option as a compound node on entry. This compiles only because
			// RSSortkeyOption is accepted as the parameter type of the compound hooks.
			base.EnterNodeCompound(node, ctx);
		}

		/// <summary>
		/// The exit hook for code 176 completes the set of three callbacks declared for sort-key
		/// options.
		/// </summary>
		[DelegateRequest(2, 176, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeSortkeyOption(RSSortkeyOption node, TContext ctx)
		{
			// Like the other two sort-key hooks, this one binds to the base implementation and
			// bypasses any derived override of ExitNodeCompound.
			base.ExitNodeCompound(node, ctx);
		}
		#endregion SortkeyOption
		#region ALTERDATASHARE

		#region AlterDataShare
		/// <summary>
		/// Typed adapter that ties RSAlterDataShare nodes to the provider. It holds no state of its
		/// own, and each of its five callbacks is a single forwarding call.
		/// </summary>
		private class AlterDataShareDelegate : AstDelegate<RSAlterDataShare, TContext>
		{
			/// <summary>
			/// The provider that created this delegate, assigned once in the constructor. Because
			/// the class is nested, it can call the owner's protected hook methods through this
			/// reference.
			/// </summary>
			private readonly RSDelegateProvider<TContext> owner;

			/// <summary>
			/// The request is handed to the AstDelegate base unchanged; the owner reference is the
			/// only thing this class stores.
			/// </summary>
			public AlterDataShareDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Forwards to the owner so that an override of VisitAlterDataShare in a subclass takes
			/// effect without touching this class.
			/// </summary>
			protected override void Visit(RSAlterDataShare node, TContext ctx)
			{
				owner.VisitAlterDataShare(node, ctx);
			}

			/// <summary>
			/// Forwards the BeforeChildren callback to the owner's hook for this node type.
			/// </summary>
			protected override void BeforeChildren(RSAlterDataShare node, TContext ctx)
			{
				owner.BeforeChildrenAlterDataShare(node, ctx);
			}

			/// <summary>
			/// Forwards the AfterChildren callback to the owner's hook for this node type.
			/// </summary>
			protected override void AfterChildren(RSAlterDataShare node, TContext ctx)
			{
				owner.AfterChildrenAlterDataShare(node, ctx);
			}

			/// <summary>
			/// Forwards the EnterNode callback to the owner's hook for this node type.
			/// </summary>
			protected override void EnterNode(RSAlterDataShare node, TContext ctx)
			{
				owner.EnterNodeAlterDataShare(node, ctx);
			}

			/// <summary>
			/// Forwards the ExitNode callback, the last of the five overrides, to the owner's hook
			/// for this node type.
			/// </summary>
			protected override void ExitNode(RSAlterDataShare node, TContext ctx)
			{
				owner.ExitNodeAlterDataShare(node, ctx);
			}
		}
		#endregion

		#region AlterDataShareFunctionClause
		/// <summary>
		/// Created for code 1. It has the same five forwarding callbacks as the data share
		/// delegate, typed to RSAlterDataShareFunctionClause.
		/// </summary>
		private class AlterDataShareFunctionClauseDelegate : AstDelegate<RSAlterDataShareFunctionClause, TContext>
		{
			private readonly RSDelegateProvider<TContext> owner;

			/// <summary>
			/// Stores the creating provider for the forwarding calls and passes the request on to
			/// AstDelegate.
			/// </summary>
			public AlterDataShareFunctionClauseDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Each override calls only the owner method with the matching callback name, so the
			/// owner decides all behaviour for this node.
			/// </summary>
			protected override void Visit(RSAlterDataShareFunctionClause node, TContext ctx)
			{
				owner.VisitAlterDataShareFunctionClause(node, ctx);
			}

			protected override void BeforeChildren(RSAlterDataShareFunctionClause node, TContext ctx)
			{
				owner.BeforeChildrenAlterDataShareFunctionClause(node, ctx);
			}

			protected override void AfterChildren(RSAlterDataShareFunctionClause node, TContext ctx)
			{
				owner.AfterChildrenAlterDataShareFunctionClause(node, ctx);
			}

			protected override void EnterNode(RSAlterDataShareFunctionClause node, TContext ctx)
			{
				owner.EnterNodeAlterDataShareFunctionClause(node, ctx);
			}

			protected override void ExitNode(RSAlterDataShareFunctionClause node, TContext ctx)
			{
				owner.ExitNodeAlterDataShareFunctionClause(node, ctx);
			}
		}
		#endregion

		#region AlterDataShareSchemaClause
		/// <summary>
		/// Created for code 2. It forwards all five callbacks for RSAlterDataShareSchemaClause to
		/// the owner's hooks of the same suffix.
		/// </summary>
		private class AlterDataShareSchemaClauseDelegate : AstDelegate<RSAlterDataShareSchemaClause, TContext>
		{
			private readonly RSDelegateProvider<TContext> owner;

			/// <summary>
			/// Both constructor arguments come from CreateDelegate, which passes the provider
			/// itself and the request it received.
			/// </summary>
			public AlterDataShareSchemaClauseDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(RSAlterDataShareSchemaClause node, TContext ctx)
			{
				owner.VisitAlterDataShareSchemaClause(node, ctx);
			}

			protected override void BeforeChildren(RSAlterDataShareSchemaClause node, TContext ctx)
			{
				owner.BeforeChildrenAlterDataShareSchemaClause(node, ctx);
			}

			protected override void AfterChildren(RSAlterDataShareSchemaClause node, TContext ctx)
			{
				owner.AfterChildrenAlterDataShareSchemaClause(node, ctx);
			}

			protected override void EnterNode(RSAlterDataShareSchemaClause node, TContext ctx)
			{
				owner.EnterNodeAlterDataShareSchemaClause(node, ctx);
			}

			protected override void ExitNode(RSAlterDataShareSchemaClause node, TContext ctx)
			{
				owner.ExitNodeAlterDataShareSchemaClause(node, ctx);
			}
		}
		#endregion

		#region AlterDataShareTableClause
		/// <summary>
		/// Created for code 3. It forwards RSAlterDataShareTableClause callbacks to the owner in
		/// the same way.
		/// </summary>
		private class AlterDataShareTableClauseDelegate : AstDelegate<RSAlterDataShareTableClause, TContext>
		{
			private readonly RSDelegateProvider<TContext> owner;

			public AlterDataShareTableClauseDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// The Visit callback goes to the owner; the other four callbacks below follow the same
			/// pattern.
			/// </summary>
			protected override void Visit(RSAlterDataShareTableClause node, TContext ctx)
			{
				owner.VisitAlterDataShareTableClause(node, ctx);
			}

			protected override void BeforeChildren(RSAlterDataShareTableClause node, TContext ctx)
			{
				owner.BeforeChildrenAlterDataShareTableClause(node, ctx);
			}

			protected override void AfterChildren(RSAlterDataShareTableClause node, TContext ctx)
			{
				owner.AfterChildrenAlterDataShareTableClause(node, ctx);
			}

			protected override void EnterNode(RSAlterDataShareTableClause node, TContext ctx)
			{
				owner.EnterNodeAlterDataShareTableClause(node, ctx);
			}

			protected override void ExitNode(RSAlterDataShareTableClause node, TContext ctx)
			{
				owner.ExitNodeAlterDataShareTableClause(node, ctx);
			}
		}
		#endregion

		#region SetIncludenewClause
		/// <summary>
		/// Created for code 4. It forwards RSSetIncludenewClause callbacks to the owner's
		/// SetIncludenewClause hooks.
		/// </summary>
		private class SetIncludenewClauseDelegate : AstDelegate<RSSetIncludenewClause, TContext>
		{
			private readonly RSDelegateProvider<TContext> owner;

			public SetIncludenewClauseDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Each of the five overrides is a single call with no checks, so exceptions from the
			/// owner hooks propagate to the caller unchanged.
			/// </summary>
			protected override void Visit(RSSetIncludenewClause node, TContext ctx)
			{
				owner.VisitSetIncludenewClause(node, ctx);
			}

			protected override void BeforeChildren(RSSetIncludenewClause node, TContext ctx)
			{
				owner.BeforeChildrenSetIncludenewClause(node, ctx);
			}

			protected override void AfterChildren(RSSetIncludenewClause node, TContext ctx)
			{
				owner.AfterChildrenSetIncludenewClause(node, ctx);
			}

			protected override void EnterNode(RSSetIncludenewClause node, TContext ctx)
			{
				owner.EnterNodeSetIncludenewClause(node, ctx);
			}

			protected override void ExitNode(RSSetIncludenewClause node, TContext ctx)
			{
				owner.ExitNodeSetIncludenewClause(node, ctx);
			}
		}
		#endregion

		#endregion

		#region ALTERTABLE

		#region AlterAddPartition
		/// <summary>
		/// Created for code 5, the first ALTER TABLE delegate. It forwards RSAlterAddPartition
		/// callbacks to the owner.
		/// </summary>
		private class AlterAddPartitionDelegate : AstDelegate<RSAlterAddPartition, TContext>
		{
			private readonly RSDelegateProvider<TContext> owner;

			public AlterAddPartitionDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Renaming the owner's AlterAddPartition hooks requires updating these five calls,
			/// since they are bound by name at compile time.
			/// </summary>
			protected override void Visit(RSAlterAddPartition node, TContext ctx)
			{
				owner.VisitAlterAddPartition(node, ctx);
			}

			protected override void BeforeChildren(RSAlterAddPartition node, TContext ctx)
			{
				owner.BeforeChildrenAlterAddPartition(node, ctx);
			}

			protected override void AfterChildren(RSAlterAddPartition node, TContext ctx)
			{
				owner.AfterChildrenAlterAddPartition(node, ctx);
			}

			protected override void EnterNode(RSAlterAddPartition node, TContext ctx)
			{
				owner.EnterNodeAlterAddPartition(node, ctx);
			}

			protected override void ExitNode(RSAlterAddPartition node, TContext ctx)
			{
				owner.ExitNodeAlterAddPartition(node, ctx);
			}
		}
		#endregion

		#region AlterColumnEncode
		/// <summary>
		/// Created for code 6. It forwards RSAlterColumnEncode callbacks to the owner's
		/// AlterColumnEncode hooks.
		/// </summary>
		private class AlterColumnEncodeDelegate : AstDelegate<RSAlterColumnEncode, TContext>
		{
			private readonly RSDelegateProvider<TContext> owner;

			public AlterColumnEncodeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(RSAlterColumnEncode node, TContext ctx)
			{
				owner.VisitAlterColumnEncode(node, ctx);
			}

			protected override void BeforeChildren(RSAlterColumnEncode node, TContext ctx)
			{
				owner.BeforeChildrenAlterColumnEncode(node, ctx);
			}

			protected override void AfterChildren(RSAlterColumnEncode node, TContext ctx)
			{
				owner.AfterChildrenAlterColumnEncode(node, ctx);
			}

			protected override void EnterNode(RSAlterColumnEncode node, TContext ctx)
			{
				owner.EnterNodeAlterColumnEncode(node, ctx);
			}

			protected override void ExitNode(RSAlterColumnEncode node, TContext ctx)
			{
				owner.ExitNodeAlterColumnEncode(node, ctx);
			}
		}
		#endregion

		#region AlterDistKey
		/// <summary>
		/// Created for code 7. It forwards RSAlterDistKey callbacks to the owner's AlterDistKey
		/// hooks.
		/// </summary>
		private class AlterDistKeyDelegate : AstDelegate<RSAlterDistKey, TContext>
		{
			private readonly RSDelegateProvider<TContext> owner;

			public AlterDistKeyDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(RSAlterDistKey node, TContext ctx)
			{
				owner.VisitAlterDistKey(node, ctx);
			}

			protected override void BeforeChildren(RSAlterDistKey node, TContext ctx)
			{
				owner.BeforeChildrenAlterDistKey(node, ctx);
			}

			protected override void AfterChildren(RSAlterDistKey node, TContext ctx)
			{
				owner.AfterChildrenAlterDistKey(node, ctx);
			}

			protected override void EnterNode(RSAlterDistKey node, TContext ctx)
			{
				owner.EnterNodeAlterDistKey(node, ctx);
			}

			protected override void ExitNode(RSAlterDistKey node, TContext ctx)
			{
				owner.ExitNodeAlterDistKey(node, ctx);
			}
		}
		#endregion

		#region AlterDiststyle
		/// <summary>
		/// Created for code 8. It forwards RSAlterDiststyle callbacks to the owner's AlterDiststyle
		/// hooks.
		/// </summary>
		private class AlterDiststyleDelegate : AstDelegate<RSAlterDiststyle, TContext>
		{
			private readonly RSDelegateProvider<TContext> owner;

			public AlterDiststyleDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			protected override void Visit(RSAlterDiststyle node, TContext ctx)
			{
				owner.VisitAlterDiststyle(node, ctx);
			}

			protected override void BeforeChildren(RSAlterDiststyle node, TContext ctx)
			{
				owner.BeforeChildrenAlterDiststyle(node, ctx);
			}

			protected override void AfterChildren(RSAlterDiststyle node, TContext ctx)
			{
				owner.AfterChildrenAlterDiststyle(node, ctx);
			}

			protected override void EnterNode(RSAlterDiststyle node, TContext ctx)
			{
				owner.EnterNodeAlterDiststyle(node, ctx);
			}

			protected override void ExitNode(RSAlterDiststyle node, TContext ctx)
			{
				owner.ExitNodeAlterDiststyle(node, ctx);
			}
		}
		#endregion

		#region AlterDropPartition
		private partial class AlterDropPartitionDelegate : AstDelegate<RSAlterDropPartition, TContext>
		{
			/// <summary>
			/// Reference to the creating provider, set in the constructor and used by Visit below.
			/// </summary>
			private readonly RSDelegateProvider<TContext> owner;

			/// <summary>
			/// Created for code 9. As with the other delegates, the request goes to AstDelegate and
			/// the provider is kept in owner.
			/// </summary>
			public AlterDropPartitionDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
				: base(request)
			{
				this.owner = owner;
			}

			/// <summary>
			/// Only Visit is overridden in this class body, so it is the only callback that this
			/// body routes to the owner for RSAlterDropPartition nodes.
			/// </summary>
			protected override void Visit(RSAlterDropPartition node, TContext ctx)
			{
				owner.VisitAlterDropPartition(node, ctx);
			}
		}
		#endregion

		#endregion
	}
}
