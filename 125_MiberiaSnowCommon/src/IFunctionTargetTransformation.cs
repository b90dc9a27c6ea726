namespace Miberia.Snow.Common
{
	/// <summary>
	/// Inline patterns recognised in a function body; None means no pattern applies.
	/// </summary>
	public enum FunctionInLinePattern
	{
		None,
		CursorForReturn,
		IsCursorForReturnWithVariables,
		IsCursorOpenedIntoIfStatement
	}

	/// <summary>
	/// Numbering starts at 1, and Undefined is -1, so default(FunctionTargetTransformation) is 0,
	/// which matches no named member.
	/// </summary>
	public enum FunctionTargetTransformation
	{
		Undefined = -1,
		ToSqlFunction = 1,
		ToSsProcedure = 2,
		ToJsFunction = 3,
		ToSqlInlineFunction = 4,
		ToJsProcedure = 5,
		ToSsFunction = 6,
		ToPyFunction = 7,
		ToSqlTableFunction = 8,
		ToSsFunctionWithoutSchema = 9,
		// The DB2 converter (089) names the targets by what they produce: a SQL function (a scalar one
		// returning one value too), a Snowflake Scripting UDF or procedure, a table function.
		Unknown = Undefined,
		SQLFunction = ToSqlFunction,
		SingleValueUdf = ToSqlFunction,
		SnowScriptUDF = ToSsFunction,
		StoredProcedure = ToSsProcedure,
		SingleAccessQueryUdtf = ToSqlTableFunction,
		// The T-SQL converter (099): a call whose registered inlining no longer holds becomes a raised SQL error.
		RaisesSqlError = 10,
		// The Oracle converter (186): a function kept as a SQL UDF, a script UDF, a pipelined table function.
		UDF = ToSqlFunction,
		SnowScript = ToSsFunction,
		Table = ToSqlTableFunction,
		// A scalar function returning a ref cursor, planned as a table UDF (OraRefCursorTableReturnPlanner).
		ScalarToTableUdf = 11,
		// The T-SQL converter (099): a function whose callers' whole assignments become CALL statements.
		TargetedByCallStatement = 12,
		// The Oracle converter (186 OraCreateFunctionReplacer): an inline tabular scalar function, a lifted scalar SQL
		// function, a UDF wrapped by a Snowflake Scripting procedure (no producer in the tree sets them yet).
		InlineTabularScalar = 13,
		LiftScalar = 14,
		SpWrapUdf = 15,
		// The Oracle converter (186 OraCreateSynonymReplacer): a package function kept under a new name (no producer sets it yet).
		RenameFunction = 16,
		// The T-SQL converter (099): a scalar function reading the top row by id (TSqlScalarUdfCorrelatedSubQueryAggregateReplacer),
		// a Snow Script UDF called as a procedure, its calls unqualified (TSqlUnqualifiedSnowScriptUdfCallReplacer); no producer sets them yet.
		TopById = 17,
		CalledAsProcedure = 18,
		// The T-SQL converter (099), none set by a producer in the tree yet: a call kept on its target (TSqlFunctionCallTransformer),
		// a function converted to a procedure, its calls going through a helper call (TSqlFunctionToCallHelperReplacer), a function whose
		// calls get the schema prefixed with CTEs, their arguments not reordered (TSqlUdfCallerReplacer), a body that is the main
		// command, left to other steps (TSqlFunctionBodyReplacer).
		KeepTarget = 19,
		ConvertedToProcedure = 20,
		PrefixSchemaWithCTEs = 21,
		MainCommand = 22,
		// The T-SQL converter (099 TSqlUdfCallerReplacer): a function whose calls drop DEFAULT arguments, rewritten by
		// another step, so their arguments are not reordered; no producer sets it yet.
		RemoveDefaultParameter = 23,
	}
}
