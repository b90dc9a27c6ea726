/*
 * Turns SQL syntax-tree nodes into matcher objects, one virtual method per node type, each taking
 * an ICompound and an IPrepareContext. Every method casts the node to its concrete Sql type,
 * prepares a matcher for each of its fields, and hands those to the matching Create method on
 * this.Factory. Single values go through PrepareAtomValueMatcher or PrepareTypeMatcher,
 * collections through PrepareCompoundSequenceTypeMatcher, and optional fields are wrapped by
 * PrepareOptionTypeMatcher. The same ctxt is passed unchanged to every child call, so all
 * preparations for one tree share that context. Because the methods are virtual, a derived
 * processor can replace the handling of any single node type.
 */
namespace Miberia.AnsiSql.AST.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// The node has no fields to match, so the cast result is discarded. The cast still acts as
        /// a type check: a node of any other type throws InvalidCastException before the factory is
        /// called. The factory's parameterless matcher is the result.
        /// </summary>
        public virtual IMatcher PreparePublicRoleMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlPublicRole)(xP)
            ;
            return this.Factory.CreateSqlPublicRoleMatcher()
            ;
        }

        public virtual IMatcher PrepareRevokeOperationOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlRevokeOperationOption)(xP)
            ;
            // The single field is an atom value, so it goes through PrepareAtomValueMatcher rather
            // than PrepareTypeMatcher, and the factory receives exactly one matcher.
            return this.Factory.CreateSqlRevokeOperationOptionMatcher(PrepareAtomValueMatcher(x.RevokeOperation, ctxt))
            ;
        }

        public virtual IMatcher PrepareRevokeStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlRevokeStatement)(xP)
            ;
            // C# evaluates arguments left to right, so child matchers are prepared in
            // factory-parameter order: options, privileges, from/to keyword, roles, trailing
            // options. Each collection is cast to ISequence<ICompound>, and a collection with
            // another runtime type throws InvalidCastException here.
            return this.Factory.CreateSqlRevokeStatementMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(x.RevokeOption), ctxt), PrepareTypeMatcher(x.Privileges, ctxt), PrepareAtomValueMatcher(x.FromTo, ctxt), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(x.Role), ctxt), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(x.Options), ctxt))
            ;
        }

        public virtual IMatcher PrepareRoleNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlRoleName)(xP)
            ;
            // One required field, prepared with PrepareTypeMatcher and passed straight to the
            // factory.
            return this.Factory.CreateSqlRoleNameMatcher(PrepareTypeMatcher(x.RoleName, ctxt))
            ;
        }

        public virtual IMatcher PrepareRolePrivilegesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlRolePrivileges)(xP)
            ;
            // Same shape as the role-name case: one required field, one type matcher.
            return this.Factory.CreateSqlRolePrivilegesMatcher(PrepareTypeMatcher(x.Names, ctxt))
            ;
        }

        public virtual IMatcher PrepareRoutineDesignatorMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlRoutineDesignator)(xP)
            ;
            // Optional fields use HasValue to pick between a prepared matcher and null, and
            // PrepareOptionTypeMatcher wraps either one. In this file the flag is false when the
            // inner matcher comes from PrepareAtomValueMatcher and true when it comes from
            // PrepareTypeMatcher. Example: Specific absent and ParameterList present give
            // PrepareOptionTypeMatcher(false, null) first and PrepareOptionTypeMatcher(true, m)
            // fourth.
            return this.Factory.CreateSqlRoutineDesignatorMatcher(PrepareOptionTypeMatcher(false, x.Specific.HasValue ? PrepareAtomValueMatcher(x.Specific.Value, ctxt) : null), PrepareTypeMatcher(x.RoutineType, ctxt), PrepareTypeMatcher(x.Name, ctxt), PrepareOptionTypeMatcher(true, x.ParameterList.HasValue ? PrepareTypeMatcher(x.ParameterList.Value, ctxt) : null), PrepareOptionTypeMatcher(false, x.For.HasValue ? PrepareAtomValueMatcher(x.For.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.ForName.HasValue ? PrepareTypeMatcher(x.ForName.Value, ctxt) : null))
            ;
        }

        public virtual IMatcher PrepareRoutinePrivilegesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlRoutinePrivileges)(xP)
            ;
            // The routine field is required, so it is prepared directly, without an option
            // wrapper.
            return this.Factory.CreateSqlRoutinePrivilegesMatcher(PrepareTypeMatcher(x.Routine, ctxt))
            ;
        }

        public virtual IMatcher PrepareRoutineTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlRoutineType)(xP)
            ;
            // The optional keyword is an atom and takes the false flag. The routine type itself is
            // a required atom and is prepared directly.
            return this.Factory.CreateSqlRoutineTypeMatcher(PrepareOptionTypeMatcher(false, x.Keyword.HasValue ? PrepareAtomValueMatcher(x.Keyword.Value, ctxt) : null), PrepareAtomValueMatcher(x.RoutineType, ctxt))
            ;
        }

        public virtual IMatcher PrepareTablePrivilegesMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlTablePrivileges)(xP)
            ;
            // Same discard-cast check as the public-role case; no child matchers are built.
            return this.Factory.CreateSqlTablePrivilegesMatcher()
            ;
        }

        public virtual IMatcher PrepareWithGrantOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlWithGrantOption)(xP)
            ;
            // Field-less node: the cast only validates the node type before the parameterless
            // factory call.
            return this.Factory.CreateSqlWithGrantOptionMatcher()
            ;
        }

        public virtual IMatcher PrepareWithHierarchyOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlWithHierarchyOption)(xP)
            ;
            // Same pattern as the grant-option case; only the node type and factory method differ.
            return this.Factory.CreateSqlWithHierarchyOptionMatcher()
            ;
        }

        public virtual IMatcher PrepareDateTimeValueFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDateTimeValueFunction)(xP)
            ;
            // Alias is required. When Precision has no value, the second argument is
            // PrepareOptionTypeMatcher(true, null), so the factory still gets two matchers.
            return this.Factory.CreateSqlDateTimeValueFunctionMatcher(PrepareTypeMatcher(x.Alias, ctxt), PrepareOptionTypeMatcher(true, x.Precision.HasValue ? PrepareTypeMatcher(x.Precision.Value, ctxt) : null))
            ;
        }

        public virtual IMatcher PrepareDateTimeValueOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDateTimeValueOption)(xP)
            ;
            // Alias here is an atom, unlike the date-time value function, where the alias goes
            // through PrepareTypeMatcher.
            return this.Factory.CreateSqlDateTimeValueOptionMatcher(PrepareAtomValueMatcher(x.Alias, ctxt))
            ;
        }

        public virtual IMatcher PrepareAssignDefaultMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlAssignDefault)(xP)
            ;
            // No fields; the cast throws for any other node type.
            return this.Factory.CreateSqlAssignDefaultMatcher()
            ;
        }

        public virtual IMatcher PrepareAssignEqualMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlAssignEqual)(xP)
            ;
            // The assignment token is an atom value and is the only child matcher.
            return this.Factory.CreateSqlAssignEqualMatcher(PrepareAtomValueMatcher(x.Assign, ctxt))
            ;
        }

        public virtual IMatcher PrepareDeclarationItemCommaListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDeclarationItemCommaList)(xP)
            ;
            // The list is cast to ISequence<ICompound>, and element handling is left to
            // PrepareCompoundSequenceTypeMatcher.
            return this.Factory.CreateSqlDeclarationItemCommaListMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(x.List), ctxt))
            ;
        }

        public virtual IMatcher PrepareDeclarationItemListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDeclarationItemList)(xP)
            ;
            // Built the same way as the comma list; the only differences are the node type checked
            // by the cast and the factory method called.
            return this.Factory.CreateSqlDeclarationItemListMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(x.List), ctxt))
            ;
        }

        public virtual IMatcher PrepareDeclarationItemWithSemiColonMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDeclarationItemWithSemiColon)(xP)
            ;
            // The wrapped item is required and is prepared with PrepareTypeMatcher.
            return this.Factory.CreateSqlDeclarationItemWithSemiColonMatcher(PrepareTypeMatcher(x.Item, ctxt))
            ;
        }

        public virtual IMatcher PrepareDeclareStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDeclareStatement)(xP)
            ;
            // Both fields are optional: the DECLARE token is an atom and takes the false flag, and
            // the declared value is a compound and takes true. With both absent, the factory
            // receives two option matchers wrapping null.
            return this.Factory.CreateSqlDeclareStatementMatcher(PrepareOptionTypeMatcher(false, x.Declare.HasValue ? PrepareAtomValueMatcher(x.Declare.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.Value.HasValue ? PrepareTypeMatcher(x.Value.Value, ctxt) : null))
            ;
        }

        public virtual IMatcher PrepareLocalVariableAssignExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlLocalVariableAssignExpression)(xP)
            ;
            // Both fields are required, and they are prepared in order: assignment first, then
            // value.
            return this.Factory.CreateSqlLocalVariableAssignExpressionMatcher(PrepareTypeMatcher(x.Assignment, ctxt), PrepareTypeMatcher(x.Value, ctxt))
            ;
        }

        public virtual IMatcher PrepareLocalVariableDeclareMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlLocalVariableDeclare)(xP)
            ;
            // VariablesNames is required. The data type and the assign expression are each wrapped
            // as optional type matchers, so a declaration with neither still yields three
            // arguments.
            return this.Factory.CreateSqlLocalVariableDeclareMatcher(PrepareTypeMatcher(x.VariablesNames, ctxt), PrepareOptionTypeMatcher(true, x.DataType.HasValue ? PrepareTypeMatcher(x.DataType.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.AssignExpression.HasValue ? PrepareTypeMatcher(x.AssignExpression.Value, ctxt) : null))
            ;
        }

        public virtual IMatcher PrepareAdvancedFunctionValueOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlAdvancedFunctionValueOption)(xP)
            ;
            // The single alias is an atom value.
            return this.Factory.CreateSqlAdvancedFunctionValueOptionMatcher(PrepareAtomValueMatcher(x.Alias, ctxt))
            ;
        }

        public virtual IMatcher PrepareDefaultAdvancedFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDefaultAdvancedFunction)(xP)
            ;
            // The alias here is prepared as a type matcher, not as an atom.
            return this.Factory.CreateSqlDefaultAdvancedFunctionMatcher(PrepareTypeMatcher(x.Alias, ctxt))
            ;
        }

        public virtual IMatcher PrepareDefaultClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDefaultClause)(xP)
            ;
            // The only field is optional, so the factory may receive an option matcher that wraps
            // null.
            return this.Factory.CreateSqlDefaultClauseMatcher(PrepareOptionTypeMatcher(true, x.DefaultOption.HasValue ? PrepareTypeMatcher(x.DefaultOption.Value, ctxt) : null))
            ;
        }

        public virtual IMatcher PrepareDefaultOptionDateTimeValueFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDefaultOptionDateTimeValueFunction)(xP)
            ;
            // One required child, prepared directly.
            return this.Factory.CreateSqlDefaultOptionDateTimeValueFunctionMatcher(PrepareTypeMatcher(x.DateTimeValueFunction, ctxt))
            ;
        }

        public virtual IMatcher PrepareDefaultOptionExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDefaultOptionExpression)(xP)
            ;
            // One required child; the value expression is prepared with PrepareTypeMatcher.
            return this.Factory.CreateSqlDefaultOptionExpressionMatcher(PrepareTypeMatcher(x.ValueExpression, ctxt))
            ;
        }

        public virtual IMatcher PrepareCreateFunctionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCreateFunction)(xP)
            ;
            // Seven matchers in fixed order: the start and the schema-qualified name are required;
            // the parameter list, returns clause, dispatch clause and body are optional type
            // matchers; and Specs is a sequence passed whatever its length. The argument order
            // must match the factory parameters, because the matchers are not named.
            return this.Factory.CreateSqlCreateFunctionMatcher(PrepareTypeMatcher(x.FunctionStart, ctxt), PrepareTypeMatcher(x.SchemaQualifiedRoutineName, ctxt), PrepareOptionTypeMatcher(true, x.ParameterList.HasValue ? PrepareTypeMatcher(x.ParameterList.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.ReturnsClause.HasValue ? PrepareTypeMatcher(x.ReturnsClause.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(x.Specs), ctxt), PrepareOptionTypeMatcher(true, x.DispathClause.HasValue ? PrepareTypeMatcher(x.DispathClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.Body.HasValue ? PrepareTypeMatcher(x.Body.Value, ctxt) : null))
            ;
        }

        public virtual IMatcher PrepareCreateFunctionStartMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCreateFunctionStart)(xP)
            ;
            // Options is a sequence and IfNotExists an optional compound; both are passed in that
            // order.
            return this.Factory.CreateSqlCreateFunctionStartMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(x.Options), ctxt), PrepareOptionTypeMatcher(true, x.IfNotExists.HasValue ? PrepareTypeMatcher(x.IfNotExists.Value, ctxt) : null))
            ;
        }

        public virtual IMatcher PrepareCreateMaterializedViewMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCreateMaterializedView)(xP)
            ;
            // Arguments follow the same layout as PrepareCreateViewMatcher: start, name,
            // specification sequence, optional AS atom with false flag, optional query expression
            // with true flag, and option sequence. Only the node type and factory method differ.
            return this.Factory.CreateSqlCreateMaterializedViewMatcher(PrepareTypeMatcher(x.ViewStart, ctxt), PrepareTypeMatcher(x.ViewName, ctxt), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(x.ViewSpecification), ctxt), PrepareOptionTypeMatcher(false, x.Aas.HasValue ? PrepareAtomValueMatcher(x.Aas.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.QueryExpression.HasValue ? PrepareTypeMatcher(x.QueryExpression.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(x.ViewOptions), ctxt))
            ;
        }

        public virtual IMatcher PrepareCreateMethodMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCreateMethod)(xP)
            ;
            // The instance/static/constructor keyword is an optional atom and is prepared first.
            // The method name, parameter sequence, optional returns clause, the user-defined type
            // name and the optional body follow in that order.
            return this.Factory.CreateSqlCreateMethodMatcher(PrepareOptionTypeMatcher(false, x.InstanceStaticConstructor.HasValue ? PrepareAtomValueMatcher(x.InstanceStaticConstructor.Value, ctxt) : null), PrepareTypeMatcher(x.MethodName, ctxt), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(x.ParametersDeclarionList), ctxt), PrepareOptionTypeMatcher(true, x.ReturnsClause.HasValue ? PrepareTypeMatcher(x.ReturnsClause.Value, ctxt) : null), PrepareTypeMatcher(x.SchemaResolvedUserDefinedTypeName, ctxt), PrepareOptionTypeMatcher(true, x.Body.HasValue ? PrepareTypeMatcher(x.Body.Value, ctxt) : null))
            ;
        }

        public virtual IMatcher PrepareCreateProcedureMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCreateProcedure)(xP)
            ;
            // Unlike the function case, RoutineBody is required here and is not wrapped in an
            // option matcher, so it is always prepared.
            return this.Factory.CreateSqlCreateProcedureMatcher(PrepareTypeMatcher(x.ProcedureStart, ctxt), PrepareTypeMatcher(x.SchemaQualifiedRoutineName, ctxt), PrepareOptionTypeMatcher(true, x.ParameterList.HasValue ? PrepareTypeMatcher(x.ParameterList.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(x.RoutineCharacteristics), ctxt), PrepareTypeMatcher(x.RoutineBody, ctxt))

            ;
        }

        public virtual IMatcher PrepareCreateProcedureStartMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCreateProcedureStart)(xP)
            ;
            // The start options are the node's only field and are passed as a sequence matcher.
            return this.Factory.CreateSqlCreateProcedureStartMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(x.StartOptions), ctxt))
            ;
        }

        public virtual IMatcher PrepareCreateViewMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCreateView)(xP)
            ;
            // Same argument layout as the materialized view. The AS token is an optional atom, so
            // it takes the false flag.
            return this.Factory.CreateSqlCreateViewMatcher(PrepareTypeMatcher(x.ViewStart, ctxt), PrepareTypeMatcher(x.ViewName, ctxt), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(x.ViewSpecification), ctxt), PrepareOptionTypeMatcher(false, x.Aas.HasValue ? PrepareAtomValueMatcher(x.Aas.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.QueryExpression.HasValue ? PrepareTypeMatcher(x.QueryExpression.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(x.ViewOptions), ctxt))
            ;
        }

        public virtual IMatcher PrepareCreateViewStartMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlCreateViewStart)(xP)
            ;
            // The optional start tokens form a sequence, and IfNotExists is an optional compound
            // with the true flag.
            return this.Factory.CreateSqlCreateViewStartMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(x.OptionalStart), ctxt), PrepareOptionTypeMatcher(true, x.IfNotExists.HasValue ? PrepareTypeMatcher(x.IfNotExists.Value, ctxt) : null))
            ;
        }

        public virtual IMatcher PrepareDispatchClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlDispatchClause)(xP)
            ;
            // Field-less node: the cast validates the type, then the parameterless factory method
            // runs.
            return this.Factory.CreateSqlDispatchClauseMatcher()
            ;
        }

        public virtual IMatcher PrepareMaterializedOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlMaterializedOption)(xP)
            ;
            // Same field-less pattern as the dispatch clause.
            return this.Factory.CreateSqlMaterializedOptionMatcher()
            ;
        }

        public virtual IMatcher PrepareParameterListMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlParameterList)(xP)
            ;
            // Both parentheses are optional atoms, so a parameter list with no brackets yields two
            // option matchers wrapping null around the declaration sequence.
            return this.Factory.CreateSqlParameterListMatcher(PrepareOptionTypeMatcher(false, x.Lpar.HasValue ? PrepareAtomValueMatcher(x.Lpar.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(x.ParametersDeclarionList), ctxt), PrepareOptionTypeMatcher(false, x.Rpar.HasValue ? PrepareAtomValueMatcher(x.Rpar.Value, ctxt) : null))
            ;
        }

        public virtual IMatcher PrepareRightClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlRightClause)(xP)
            ;
            // One required child, the security clause.
            return this.Factory.CreateSqlRightClauseMatcher(PrepareTypeMatcher(x.SecurityClause, ctxt))
            ;
        }

        public virtual IMatcher PrepareSecurityClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlSecurityClause)(xP)
            ;
            // One required child, the security privilege.
            return this.Factory.CreateSqlSecurityClauseMatcher(PrepareTypeMatcher(x.SecurityPrivilege, ctxt))
            ;
        }

        public virtual IMatcher PrepareSecurityInvokerMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlSecurityInvoker)(xP)
            ;
            // No fields; only the type check and the parameterless factory call.
            return this.Factory.CreateSqlSecurityInvokerMatcher()
            ;
        }

        public virtual IMatcher PrepareSecurityDefinerMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlSecurityDefiner)(xP)
            ;
            // Same pattern as the invoker case.
            return this.Factory.CreateSqlSecurityDefinerMatcher()
            ;
        }

        public virtual IMatcher PrepareSequenceGeneratorDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlSequenceGeneratorDefinition)(xP)
            ;
            // The start option and IfNotExists are both optional compounds with the true flag, and
            // they come before the required generator name and the option sequence.
            return this.Factory.CreateSqlSequenceGeneratorDefinitionMatcher(PrepareOptionTypeMatcher(true, x.StartOption.HasValue ? PrepareTypeMatcher(x.StartOption.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.IfNotExists.HasValue ? PrepareTypeMatcher(x.IfNotExists.Value, ctxt) : null), PrepareTypeMatcher(x.SequenceGeneratorName, ctxt), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)(x.Options), ctxt))
            ;
        }

        public virtual IMatcher PrepareDummyDdlStartMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (SqlDummyDdlStart)(xP)
            ;
            // Field-less node handled like the other parameterless cases.
            return this.Factory.CreateSqlDummyDdlStartMatcher()
            ;
        }

        public virtual IMatcher PrepareDeleteStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlDeleteStatement)(xP)
            ;
            // All three clauses are optional compounds. A statement with none of them still
            // produces three option matchers, each wrapping null.
            return this.Factory.CreateSqlDeleteStatementMatcher(PrepareOptionTypeMatcher(true, x.FromClause.HasValue ? PrepareTypeMatcher(x.FromClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.Where.HasValue ? PrepareTypeMatcher(x.Where.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.Using.HasValue ? PrepareTypeMatcher(x.Using.Value, ctxt) : null))
            ;
        }

        public virtual IMatcher PrepareConditionInformationMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlConditionInformation)(xP)
            ;
            // Two required children, prepared in order: condition number, then item.
            return this.Factory.CreateSqlConditionInformationMatcher(PrepareTypeMatcher(x.ConditionNumber, ctxt), PrepareTypeMatcher(x.Item, ctxt))
            ;
        }

        public virtual IMatcher PrepareConditionNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlConditionName)(xP)
            ;
            // The condition name is the only child matcher.
            return this.Factory.CreateSqlConditionNameMatcher(PrepareTypeMatcher(x.ConditionName, ctxt))
            ;
        }

        public virtual IMatcher PrepareConditionSqlStateMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlConditionSqlState)(xP)
            ;
            // The state code is prepared as a type matcher, not as an atom.
            return this.Factory.CreateSqlConditionSqlStateMatcher(PrepareTypeMatcher(x.StateCode, ctxt))
            ;
        }

        public virtual IMatcher PrepareGetDiagnosticsExceptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SqlGetDiagnosticsException)(xP)
            ;
            // Same shape as the condition-information case, with the condition number first and
            // then the information item.
            return this.Factory.CreateSqlGetDiagnosticsExceptionMatcher(PrepareTypeMatcher(x.ConditionNumber, ctxt), PrepareTypeMatcher(x.InformationItem, ctxt))
            ;
        }
    }
}
