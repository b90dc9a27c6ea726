/*
 * Factory methods that build Snowflake SQL syntax-tree nodes for routines (CALL, CREATE FUNCTION,
 * CREATE PROCEDURE and routine options), temporary scoping, storage integrations, and masking,
 * projection and tokenization policies. Most nodes have a public builder paired with an internal
 * Create method. The public builder makes the fixed keywords and punctuation, turns null optional
 * arguments into Option values or empty sequences, and resolves bool? flags against the instance's
 * default fields. The Create method then only calls the node constructor. Standard SQL tokens come
 * from SqlEmit.Instance, Snowflake-only keywords come from this class's own Instance, and one call
 * hands the same Comments object to every token it makes.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;

    public partial class SfEmit : Emit
    {
        /// <summary>
        /// Takes every token already built: the CALL and INTO keywords and the target list are
        /// passed to the constructor unchanged, so the caller decides how each is filled.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCall CreateCall(SqlKeyword call, SqlRoutineInvocation routineInvocation, SqlKeyword into, Sequence<SqlExpr, SqlComma> intoTargets)
        {
            return new SfCall(call, routineInvocation, into, intoTargets);
        }
        
        /// <summary>
        /// Builds the four keywords CALLED, ON, NULL and INPUT with the same comments argument, so
        /// a Comments object given here is attached to all four tokens, not only the first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCalledOnNullInput CalledOnNullInput(Comments comments = null)
        {
            return CreateCalledOnNullInput(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Called, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Input, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfCalledOnNullInput CreateCalledOnNullInput(SqlKeyword called, SqlKeyword on, SqlKeyword @null, SqlKeyword input)
        {
            return new SfCalledOnNullInput(called, on, @null, input);
        }
        
        /// <summary>
        /// Only the start token and the schema-qualified name are required, and every other clause
        /// may be null. Each nullable clause goes through Option.New, and a null specs list becomes
        /// the empty sequence, so CreateCreateFunction never receives a null list. For example,
        /// CreateFunction(start, name) yields a node with an empty characteristic list and every
        /// other Option built from null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCreateFunction CreateFunction(SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, SqlParameterList parameterList = null, SqlReturnsClause returnsClause = null, Sequence<ISqlRoutineCharacteristic> specs = null, SfCommentClause commentClause = null, SfExecuteAsClause callerOrOwner = null, SqlDispatchClause dispathClause = null, SqlRoutineBody body = null)
        {
            return CreateCreateFunction(functionStart, schemaQualifiedRoutineName, Option.New<SqlParameterList>(parameterList), Option.New<SqlReturnsClause>(returnsClause), (specs ?? Sequence<ISqlRoutineCharacteristic>.Empty), Option.New<SfCommentClause>(commentClause), Option.New<SfExecuteAsClause>(callerOrOwner), Option.New<SqlDispatchClause>(dispathClause), Option.New<SqlRoutineBody>(body));
        }
        
        /// <summary>
        /// Parameters follow the statement's clause order: parameters, returns, characteristics,
        /// comment, execute-as, dispatch and body. The constructor receives them in that same
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCreateFunction CreateCreateFunction(SqlFunctionDefinitionStart functionStart, SqlName schemaQualifiedRoutineName, Option<SqlParameterList> parameterList, Option<SqlReturnsClause> returnsClause, Sequence<ISqlRoutineCharacteristic> specs, Option<SfCommentClause> commentClause, Option<SfExecuteAsClause> callerOrOwner, Option<SqlDispatchClause> dispathClause, Option<SqlRoutineBody> body)
        {
            return new SfCreateFunction(functionStart, schemaQualifiedRoutineName, parameterList, returnsClause, specs, commentClause, callerOrOwner, dispathClause, body);
        }
        
        /// <summary>
        /// Unlike CreateFunction, the RETURNS clause and body are required positional arguments and
        /// are passed without an Option. Only the parameter list, comment and execute-as clauses
        /// are optional, and a null characteristic list again becomes empty. The body is fourth in
        /// this signature but is moved to the last position in the Create call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCreateProcedure CreateProcedure(SqlProcedureStart procedureStart, SqlName schemaQualifiedRoutineName, SqlReturnsClause returnsClause, SqlRoutineBody routineBody, SqlParameterList parameterList = null, Sequence<ISqlRoutineCharacteristic> routineCharacteristics = null, SfCommentClause commentClause = null, SfExecuteAsClause callerOrOwner = null)
        {
            return CreateCreateProcedure(procedureStart, schemaQualifiedRoutineName, Option.New<SqlParameterList>(parameterList), returnsClause, (routineCharacteristics ?? Sequence<ISqlRoutineCharacteristic>.Empty), Option.New<SfCommentClause>(commentClause), Option.New<SfExecuteAsClause>(callerOrOwner), routineBody);
        }
        
        [ExcludeFromCodeCoverage]
        internal SfCreateProcedure CreateCreateProcedure(SqlProcedureStart procedureStart, SqlName schemaQualifiedRoutineName, Option<SqlParameterList> parameterList, SqlReturnsClause returnsClause, Sequence<ISqlRoutineCharacteristic> routineCharacteristics, Option<SfCommentClause> commentClause, Option<SfExecuteAsClause> callerOrOwner, SqlRoutineBody routineBody)
        {
            return new SfCreateProcedure(procedureStart, schemaQualifiedRoutineName, parameterList, returnsClause, routineCharacteristics, commentClause, callerOrOwner, routineBody);
        }
        
        /// <summary>
        /// DATA and METRIC are both taken from this class's own Instance keyword set rather than
        /// from SqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDataMetricOption DataMetricOption(Comments comments = null)
        {
            return CreateDataMetricOption(Instance.Keyword(Ast.Keyword.Data, comments), Instance.Keyword(Ast.Keyword.Metric, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfDataMetricOption CreateDataMetricOption(SfKeyword data, SfKeyword metric)
        {
            return new SfDataMetricOption(data, metric);
        }
        
        /// <summary>
        /// Supplies the EXECUTE and AS keywords from the standard set. The CALLER or OWNER choice
        /// is the caller's own node and is stored as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfExecuteAsClause ExecuteAsClause(SfCallerOrOwner callerOrOwner, Comments comments = null)
        {
            return CreateExecuteAsClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Execute, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), callerOrOwner);
        }
        
        [ExcludeFromCodeCoverage]
        internal SfExecuteAsClause CreateExecuteAsClause(SqlKeyword execute, SqlKeyword aas, SfCallerOrOwner callerOrOwner)
        {
            return new SfExecuteAsClause(execute, aas, callerOrOwner);
        }
        
        /// <summary>
        /// Wraps the single EXTERNAL keyword from the standard set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfExternalOption ExternalOption(Comments comments = null)
        {
            return CreateExternalOption(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.External, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfExternalOption CreateExternalOption(SqlKeyword external)
        {
            return new SfExternalOption(external);
        }
        
        /// <summary>
        /// Wraps the single INLINE keyword from the standard set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfInlineOption InlineOption(Comments comments = null)
        {
            return CreateInlineOption(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Inline, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfInlineOption CreateInlineOption(SqlKeyword inline)
        {
            return new SfInlineOption(inline);
        }
        
        /// <summary>
        /// Memoizable and MemoizableOption both wrap the one Snowflake MEMOIZABLE keyword. They
        /// differ only in the node type they return.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfMemoizable Memoizable(Comments comments = null)
        {
            return CreateMemoizable(Instance.Keyword(Ast.Keyword.Memoizable, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfMemoizable CreateMemoizable(SfKeyword memoizable)
        {
            return new SfMemoizable(memoizable);
        }
        
        /// <summary>
        /// Same keyword as Memoizable, returned as an SfMemoizableOption node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfMemoizableOption MemoizableOption(Comments comments = null)
        {
            return CreateMemoizableOption(Instance.Keyword(Ast.Keyword.Memoizable, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfMemoizableOption CreateMemoizableOption(SfKeyword memoizable)
        {
            return new SfMemoizableOption(memoizable);
        }
        
        /// <summary>
        /// Builds NOT followed by NULL, both from the standard keyword set, with the same comments
        /// on each.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfNotNull NotNull(Comments comments = null)
        {
            return CreateNotNull(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfNotNull CreateNotNull(SqlKeyword @not, SqlKeyword @null)
        {
            return new SfNotNull(@not, @null);
        }
        
        /// <summary>
        /// Builds the NULL INPUT pair. ReturnsNullOnNullInput also calls this to supply its default
        /// tail.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfNullInput NullInput(Comments comments = null)
        {
            return CreateNullInput(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Input, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfNullInput CreateNullInput(SqlKeyword @null, SqlKeyword input)
        {
            return new SfNullInput(@null, input);
        }
        
        /// <summary>
        /// CALLER is built before RESTRICTED, and the node constructor receives the two keywords in
        /// that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfRestrictedCaller RestrictedCaller(Comments comments = null)
        {
            return CreateRestrictedCaller(Instance.Keyword(Ast.Keyword.Caller, comments), Instance.Keyword(Ast.Keyword.Restricted, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfRestrictedCaller CreateRestrictedCaller(SfKeyword caller, SfKeyword restricted)
        {
            return new SfRestrictedCaller(caller, restricted);
        }
        
        /// <summary>
        /// Builds RETURNS, NULL and ON, then the trailing NULL INPUT part. When no nullInput is
        /// given, a fresh one is made through Instance.NullInput() without the comments argument,
        /// so in that case comments attach only to RETURNS, NULL and ON.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfReturnsNullOnNullInput ReturnsNullOnNullInput(SfNullInput nullInput = null, Comments comments = null)
        {
            var lReturns = SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Returns, comments);
            var lNull = SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null, comments);
            var lOn = SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments);
            var lNullInput = nullInput;
            // A supplied nullInput is used as is and keeps whatever comments it already carries.
            if ((nullInput == null))
            {
                lNullInput = Instance.NullInput();
            }
            
            return CreateReturnsNullOnNullInput(lReturns, lNull, lOn, lNullInput);
        }
        
        [ExcludeFromCodeCoverage]
        internal SfReturnsNullOnNullInput CreateReturnsNullOnNullInput(SqlKeyword returns, SqlKeyword @null, SqlKeyword on, SfNullInput nullInput)
        {
            return new SfReturnsNullOnNullInput(returns, @null, on, nullInput);
        }
        
        /// <summary>
        /// The body is either a literal expression or a double-dollar body. The Choice is passed
        /// through untouched behind the AS keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfRoutineBody RoutineBody(Choice<SqlLiteralExpr, SfDoubleDollarSignBody> routineBody, Comments comments = null)
        {
            return CreateRoutineBody(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), routineBody);
        }
        
        [ExcludeFromCodeCoverage]
        internal SfRoutineBody CreateRoutineBody(SqlKeyword aas, Choice<SqlLiteralExpr, SfDoubleDollarSignBody> routineBody)
        {
            return new SfRoutineBody(aas, routineBody);
        }
        
        /// <summary>
        /// The scope type is optional and is wrapped with Option.New. TEMPORARY is always built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfScopedTemporary ScopedTemporary(SfScopeType scope = null, Comments comments = null)
        {
            return CreateScopedTemporary(Option.New<SfScopeType>(scope), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Temporary, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfScopedTemporary CreateScopedTemporary(Option<SfScopeType> scope, SqlKeyword temporary)
        {
            return new SfScopedTemporary(scope, temporary);
        }
        
        /// <summary>
        /// Each bool? flag left null falls back to its matching default field on this instance, so
        /// the result depends on those fields as well as on the arguments. A true flag becomes the
        /// keyword wrapped as an Option, and false becomes the empty Option. For example,
        /// procedure: true and scoped: false gives PROCEDURE with no SCOPED.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfProcedureScopedType ProcedureScopedType(bool? procedure = null, bool? @scoped = null, Comments comments = null)
        {
            return CreateProcedureScopedType((procedure ?? this.procedureScopedTypeProcedureDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Procedure, comments) : Option<SqlKeyword>.Empty, (@scoped ?? this.procedureScopedTypeScopedDefaultValue) ? (Option<SfKeyword>)Instance.Keyword(Ast.Keyword.Scoped, comments) : Option<SfKeyword>.Empty);
        }
        
        [ExcludeFromCodeCoverage]
        internal SfProcedureScopedType CreateProcedureScopedType(Option<SqlKeyword> procedure, Option<SfKeyword> @scoped)
        {
            // When both Options are empty the node holds no token at all. Only this case calls the
            // constructor overload that takes an explicit LocationInfo, here a default value
            // passed by ref. Any other combination uses the plain constructor.
            if ((procedure.HasValue == false && @scoped.HasValue == false))
            {
                LocationInfo loc = default(LocationInfo);
                return new SfProcedureScopedType(procedure, @scoped, ref loc);
            }
            
            return new SfProcedureScopedType(procedure, @scoped);
        }
        
        /// <summary>
        /// SESSION is always present. SCOPED appears only when the flag, or
        /// sessionScopedTypeScopedDefaultValue when the flag is null, is true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfSessionScopedType SessionScopedType(bool? @scoped = null, Comments comments = null)
        {
            return CreateSessionScopedType(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Session, comments), (@scoped ?? this.sessionScopedTypeScopedDefaultValue) ? (Option<SfKeyword>)Instance.Keyword(Ast.Keyword.Scoped, comments) : Option<SfKeyword>.Empty);
        }
        
        [ExcludeFromCodeCoverage]
        internal SfSessionScopedType CreateSessionScopedType(SqlKeyword session, Option<SfKeyword> @scoped)
        {
            return new SfSessionScopedType(session, @scoped);
        }
        
        /// <summary>
        /// Wraps the single STRICT keyword from the standard set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfStrictOption StrictOption(Comments comments = null)
        {
            return CreateStrictOption(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Strict, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfStrictOption CreateStrictOption(SqlKeyword strict)
        {
            return new SfStrictOption(strict);
        }
        
        /// <summary>
        /// CREATE comes from the standard set, while STORAGE and INTEGRATION are Snowflake
        /// keywords. IF NOT EXISTS is optional and a null options list becomes empty. The name is
        /// the first argument here but sits after the IF NOT EXISTS Option in the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCreateStorageIntegration CreateStorageIntegration(SqlName name, SqlIfNotExists ifNotExist = null, Sequence<SqlNameExprValue> options = null, Comments comments = null)
        {
            return CreateCreateStorageIntegration(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), Instance.Keyword(Ast.Keyword.Storage, comments), Instance.Keyword(Ast.Keyword.Integration, comments), Option.New<SqlIfNotExists>(ifNotExist), name, (options ?? Sequence<SqlNameExprValue>.Empty));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfCreateStorageIntegration CreateCreateStorageIntegration(SqlKeyword create, SfKeyword storage, SfKeyword integration, Option<SqlIfNotExists> ifNotExist, SqlName name, Sequence<SqlNameExprValue> options)
        {
            return new SfCreateStorageIntegration(create, storage, integration, ifNotExist, name, options);
        }

        /// <summary>
        /// Name and body are required, while OR REPLACE and IF NOT EXISTS are optional. The Create
        /// call receives CREATE, OR REPLACE, MASKING, POLICY, IF NOT EXISTS, name, AS and body in
        /// that order, which differs from the public signature's order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCreateMaskingPolicy CreateMaskingPolicy(SqlName name, SfMaskingPolicyBody maskingPolicyBody, SqlOrReplace orReplace = null, SqlIfNotExists ifNotExists = null, Comments comments = null)
        {
            return CreateCreateMaskingPolicy(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), Option.New<SqlOrReplace>(orReplace), Instance.Keyword(Ast.Keyword.Masking, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Policy, comments), Option.New<SqlIfNotExists>(ifNotExists), name, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), maskingPolicyBody);
        }
        
        [ExcludeFromCodeCoverage]
        internal SfCreateMaskingPolicy CreateCreateMaskingPolicy(SqlKeyword create, Option<SqlOrReplace> orReplace, SfKeyword masking, SqlKeyword policy, Option<SqlIfNotExists> ifNotExists, SqlName name, SqlKeyword aas, SfMaskingPolicyBody maskingPolicyBody)
        {
            return new SfCreateMaskingPolicy(create, orReplace, masking, policy, ifNotExists, name, aas, maskingPolicyBody);
        }

        /// <summary>
        /// Wraps the argument list in left and right parentheses, followed by RETURNS, the masked
        /// type, the Deference operator and the expression. A null argument list becomes the empty
        /// sequence, so both parentheses are still built. The trailing comment clause is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfMaskingPolicyBody MaskingPolicyBody(SqlDataType argTypeToMask, SqlExpr exprOnArgName, Sequence<SfNameDataType, SqlComma> nameDataType = null, SfCommentClause comment = null, Comments comments = null)
        {
            return CreateMaskingPolicyBody(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), (nameDataType ?? Sequence<SfNameDataType, SqlComma>.Empty), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Returns, comments), argTypeToMask, SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Deference, comments), exprOnArgName, Option.New<SfCommentClause>(comment));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfMaskingPolicyBody CreateMaskingPolicyBody(SqlPunctuator lpar, Sequence<SfNameDataType, SqlComma> nameDataType, SqlPunctuator rpar, SqlKeyword returns, SqlDataType argTypeToMask, SqlOperator deference, SqlExpr exprOnArgName, Option<SfCommentClause> comment)
        {
            return new SfMaskingPolicyBody(lpar, nameDataType, rpar, returns, argTypeToMask, deference, exprOnArgName, comment);
        }
        
        /// <summary>
        /// Pairs an argument name with its type. No tokens are added, so this method only forwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfNameDataType NameDataType(SqlName argName, SqlDataType argType)
        {
            return CreateNameDataType(argName, argType);
        }
        
        [ExcludeFromCodeCoverage]
        internal SfNameDataType CreateNameDataType(SqlName argName, SqlDataType argType)
        {
            return new SfNameDataType(argName, argType);
        }

        /// <summary>
        /// WITH is included only when the flag, or columnWithMaskingPolicyWithDefaultValue when the
        /// flag is null, is true. MASKING, POLICY and the policy name follow, and the USING clause
        /// is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfColumnWithMaskingPolicy ColumnWithMaskingPolicy(SqlName policyName, bool? with = null, SqlUsing usingClause = null, Comments comments = null)
        {
            return CreateColumnWithMaskingPolicy((with ?? this.columnWithMaskingPolicyWithDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Ast.Keyword.Masking, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Policy, comments), policyName, Option.New<SqlUsing>(usingClause));
        }
        
        [ExcludeFromCodeCoverage]
        internal SfColumnWithMaskingPolicy CreateColumnWithMaskingPolicy(Option<SqlKeyword> with, SfKeyword masking, SqlKeyword policy, SqlName policyName, Option<SqlUsing> usingClause)
        {
            return new SfColumnWithMaskingPolicy(with, masking, policy, policyName, usingClause);
        }
        
        /// <summary>
        /// Same shape as the masking variant but uses PROJECTION and has no USING clause. Its WITH
        /// default comes from columnWithProjectionPolicyWithDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfColumnWithProjectionPolicy ColumnWithProjectionPolicy(SqlName policyName, bool? with = null, Comments comments = null)
        {
            return CreateColumnWithProjectionPolicy((with ?? this.columnWithProjectionPolicyWithDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Ast.Keyword.Projection, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Policy, comments), policyName);
        }
        
        [ExcludeFromCodeCoverage]
        internal SfColumnWithProjectionPolicy CreateColumnWithProjectionPolicy(Option<SqlKeyword> with, SfKeyword projection, SqlKeyword policy, SqlName policyName)
        {
            return new SfColumnWithProjectionPolicy(with, projection, policy, policyName);
        }
        
        /// <summary>
        /// Mirrors the masking variant with the TOKENIZATION keyword and its own default field,
        /// columnWithTokenizationPolicyWithDefaultValue, then hands the tokens to
        /// CreateColumnWithTokenizationPolicy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfColumnWithTokenizationPolicy ColumnWithTokenizationPolicy(SqlName policyName, bool? with = null, SqlUsing usingClause = null, Comments comments = null)
        {
            return CreateColumnWithTokenizationPolicy((with ?? this.columnWithTokenizationPolicyWithDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments) : Option<SqlKeyword>.Empty, Instance.Keyword(Ast.Keyword.Tokenization, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Policy, comments), policyName, Option.New<SqlUsing>(usingClause));
        }
    }
}
