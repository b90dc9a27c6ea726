using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using SqlKeywords = Miberia.AnsiSql.AST.Keyword;
using SqlPunctuators = Miberia.AnsiSql.AST.Punctuator;
using OraKeywords = Miberia.Ora.Sql.Ast.Keyword;

namespace Miberia.Ora.Sql.Ast
{
	partial class OraEmit
	{
		#region Factory methods

		/// <summary>
		/// The REPEAT keyword depends only on the flag; expr is always stored. For example,
		/// PlRepeatExpr(e) with plRepeatExprRepeatDefaultValue true yields REPEAT plus e, while
		/// PlRepeatExpr(e, false) leaves the keyword slot empty whatever the field holds.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlRepeatExpr PlRepeatExpr(SqlExpr expr, bool? repeat = default(bool?), Comments comments = default(Comments))
		{
			// The ternary yields either a keyword or Option<SqlKeyword>.Empty, so both branches
			// must convert to the Option parameter type of the internal creator.
			return CreatePlRepeatExpr(
				(repeat.HasValue ? repeat.Value : this.plRepeatExprRepeatDefaultValue) 
					? SqlEmit.Instance.Keyword(SqlKeywords.Repeat, comments)
					: Option<SqlKeyword>.Empty
				, expr);
		}
		/// <summary>
		/// Internal creators take tokens that are already built and apply no defaults, so any
		/// caller using them directly must supply every token and Option itself.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlRepeatExpr CreatePlRepeatExpr(Option<SqlKeyword> repeat, SqlExpr expr)
		{
			return new OraPlRepeatExpr(repeat, expr);
		}

		/// <summary>
		/// The double-dot punctuator between the bounds is always created. The BY keyword comes
		/// from the by flag or plSteppedControlByDefaultValue, while step is wrapped separately
		/// with Option.New, so neither choice depends on the other.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlSteppedControl PlSteppedControl(SqlExpr lowerBound, SqlExpr upperBound, bool? by = default(bool?), SqlExpr step = null, Comments comments = default(Comments))
		{
			return CreatePlSteppedControl(
				lowerBound,
				SqlEmit.Instance.Punctuator(SqlPunctuators.DoubleDot, comments),
				upperBound,
				(by.HasValue ? by.Value : this.plSteppedControlByDefaultValue) 
					? SqlEmit.Instance.Keyword(SqlKeywords.By, comments)
					: Option<SqlKeyword>.Empty
				, Option.New(step));
		}
		/// <summary>
		/// Stores the given tokens in constructor order: lower bound, double dot, upper bound,
		/// optional BY, optional step.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlSteppedControl CreatePlSteppedControl(SqlExpr lowerBound, SqlPunctuator doubleDot, SqlExpr upperBound, Option<SqlKeyword> by, Option<SqlExpr> step)
		{
			return new OraPlSteppedControl(lowerBound, doubleDot, upperBound, by, step);
		}

		/// <summary>
		/// Takes no content; the node holds only the DETERMINISTIC keyword carrying the given
		/// comments.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlDeterministicClause PlDeterministicClause(Comments comments = default(Comments))
		{
			return CreatePlDeterministicClause(
				SqlEmit.Instance.Keyword(SqlKeywords.Deterministic, comments));
		}
		[ExcludeFromCodeCoverage]
		internal OraPlDeterministicClause CreatePlDeterministicClause(SqlKeyword deterministic)
		{
			return new OraPlDeterministicClause(deterministic);
		}

		/// <summary>
		/// PARALLEL_ENABLE is an Oracle keyword, so it is built through Instance rather than
		/// SqlEmit.Instance. Each parenthesis falls back to its own default field, so the two are
		/// chosen independently; for example, lpar: true with rpar: false puts only the opening one
		/// in the node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlParallelEnableClause PlParallelEnableClause(bool? lpar = default(bool?), OraPlPartitionArgumentBy partitionArg = null, bool? rpar = default(bool?), Comments comments = default(Comments))
		{
			// partitionArg is wrapped between the two parenthesis Options, matching its position
			// between them in the constructor.
			return CreatePlParallelEnableClause(
				Instance.Keyword(OraKeywords.Parallel_enable, comments),
				(lpar.HasValue ? lpar.Value : this.plParallelEnableClauseLparDefaultValue) 
					? SqlEmit.Instance.Punctuator(SqlPunctuators.Lpar, comments)
					: Option<SqlPunctuator>.Empty
				, Option.New(partitionArg),
				(rpar.HasValue ? rpar.Value : this.plParallelEnableClauseRparDefaultValue) 
					? SqlEmit.Instance.Punctuator(SqlPunctuators.Rpar, comments)
					: Option<SqlPunctuator>.Empty
			);
		}
		/// <summary>
		/// Parameter order is keyword, opening parenthesis, partition argument, closing
		/// parenthesis.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlParallelEnableClause CreatePlParallelEnableClause(OraKeyword parallel_enable, Option<SqlPunctuator> lpar, Option<OraPlPartitionArgumentBy> partitionArg, Option<SqlPunctuator> rpar)
		{
			return new OraPlParallelEnableClause(parallel_enable, lpar, partitionArg, rpar);
		}

		/// <summary>
		/// PARTITION and BY are always created around argument, and the caller's value node goes
		/// into the slot after BY.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlPartitionArgumentBy PlPartitionArgumentBy(SqlExpr argument, OraPlPartitionArgumentByValue value, Comments comments = default(Comments))
		{
			return CreatePlPartitionArgumentBy(
				SqlEmit.Instance.Keyword(SqlKeywords.Partition, comments),
				argument, 
				SqlEmit.Instance.Keyword(SqlKeywords.By, comments),
				value
			);
		}
		/// <summary>
		/// Stores PARTITION, argument, BY and value unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlPartitionArgumentBy CreatePlPartitionArgumentBy(SqlKeyword partition, SqlExpr argument, SqlKeyword by, OraPlPartitionArgumentByValue value)
		{
			return new OraPlPartitionArgumentBy(partition, argument, by, value);
		}

		/// <summary>
		/// Produces a node holding only the ANY keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlPartitionArgumentByAny PlPartitionArgumentByAny(Comments comments = default(Comments))
		{
			return CreatePlPartitionArgumentByAny(
				SqlEmit.Instance.Keyword(SqlKeywords.Any, comments));
		}
		[ExcludeFromCodeCoverage]
		internal OraPlPartitionArgumentByAny CreatePlPartitionArgumentByAny(SqlKeyword any)
		{
			return new OraPlPartitionArgumentByAny(any);
		}

		/// <summary>
		/// Both parentheses are always created. A null column list is replaced with
		/// Sequence&lt;SqlExpr, SqlComma&gt;.Empty, so the node gets an empty list between them
		/// instead of a null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlPartitionArgumentByHashRange PlPartitionArgumentByHashRange(OraHashListRangeKeyword keyword, Sequence<SqlExpr, SqlComma> column = null, OraPlStreamingClause streamingClause = null, Comments comments = default(Comments))
		{
			// keyword comes from the caller, so whichever OraHashListRangeKeyword is passed leads
			// the node.
			return CreatePlPartitionArgumentByHashRange(
				keyword,
				SqlEmit.Instance.Punctuator(SqlPunctuators.Lpar, comments),
				column ?? Sequence<SqlExpr, SqlComma>.Empty,
				SqlEmit.Instance.Punctuator(SqlPunctuators.Rpar, comments),
				Option.New(streamingClause)
			);
		}
		/// <summary>
		/// Stores keyword, parentheses, column list and optional streaming clause unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlPartitionArgumentByHashRange CreatePlPartitionArgumentByHashRange(OraHashListRangeKeyword keyword, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> column, SqlPunctuator rpar, Option<OraPlStreamingClause> streamingClause)
		{
			return new OraPlPartitionArgumentByHashRange(keyword, lpar, column, rpar, streamingClause);
		}

		/// <summary>
		/// Builds VALUE ( column ) with all three tokens fixed; only column varies.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlPartitionArgumentByValueColumn PlPartitionArgumentByValueColumn(SqlExpr column, Comments comments = default(Comments))
		{
			return CreatePlPartitionArgumentByValueColumn(
				SqlEmit.Instance.Keyword(SqlKeywords.Value, comments),
				SqlEmit.Instance.Punctuator(SqlPunctuators.Lpar, comments),
				column,
				SqlEmit.Instance.Punctuator(SqlPunctuators.Rpar, comments)
			);
		}
		/// <summary>
		/// Takes the VALUE keyword and both parentheses around the single column expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlPartitionArgumentByValueColumn CreatePlPartitionArgumentByValueColumn(SqlKeyword value, SqlPunctuator lpar, SqlExpr column, SqlPunctuator rpar)
		{
			return new OraPlPartitionArgumentByValueColumn(value, lpar, column, rpar);
		}

		/// <summary>
		/// PIPELINED is an Oracle keyword. The two trailing parts are wrapped independently, so
		/// either can be given without the other.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlPipelinedClause PlPipelinedClause(OraPlRowTablePolymorphic rowTablePolymorphic = null, OraPlUsingSchemaImplementation usingSchemaImplementation = null, Comments comments = default(Comments))
		{
			return CreatePlPipelinedClause(
				Instance.Keyword(OraKeywords.Pipelined, comments), 
				Option.New(rowTablePolymorphic),
				Option.New(usingSchemaImplementation));
		}
		/// <summary>
		/// Both trailing parts arrive as Options, so the creator never sees a null reference for
		/// them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlPipelinedClause CreatePlPipelinedClause(OraKeyword pipelined, Option<OraPlRowTablePolymorphic> rowTablePolymorphic, Option<OraPlUsingSchemaImplementation> usingSchemaImplementation)
		{
			return new OraPlPipelinedClause(pipelined, rowTablePolymorphic, usingSchemaImplementation);
		}

		/// <summary>
		/// The caller picks the leading row-or-table keyword, and POLYMORPHIC is always appended
		/// after it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlRowTablePolymorphic PlRowTablePolymorphic(OraRowTableKeyword keyword, Comments comments = default(Comments))
		{
			return CreatePlRowTablePolymorphic(
				keyword,
				Instance.Keyword(OraKeywords.Polymorphic, comments)
			);
		}
		/// <summary>
		/// Keeps the caller's keyword first and POLYMORPHIC second.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlRowTablePolymorphic CreatePlRowTablePolymorphic(OraRowTableKeyword keyword, OraKeyword polymorphic)
		{
			return new OraPlRowTablePolymorphic(keyword, polymorphic);
		}

		/// <summary>
		/// keyword and expr come before a fixed BY ( ... ). A null column list becomes an empty
		/// sequence, as in PlPartitionArgumentByHashRange.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlStreamingClause PlStreamingClause(OraOrderClusterKeyword keyword, SqlExpr expr, Sequence<SqlExpr, SqlComma> column = null, Comments comments = default(Comments))
		{
			// The order of arguments here must match the creator's parameters: keyword, expr, BY,
			// opening parenthesis, columns, closing parenthesis.
			return CreatePlStreamingClause(
				keyword,
				expr,
				SqlEmit.Instance.Keyword(SqlKeywords.By, comments),
				SqlEmit.Instance.Punctuator(SqlPunctuators.Lpar, comments),
				column ?? Sequence<SqlExpr, SqlComma>.Empty,
				SqlEmit.Instance.Punctuator(SqlPunctuators.Rpar, comments)
			);
		}
		[ExcludeFromCodeCoverage]
		internal OraPlStreamingClause CreatePlStreamingClause(OraOrderClusterKeyword keyword, SqlExpr expr, SqlKeyword by, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> column, SqlPunctuator rpar)
		{
			return new OraPlStreamingClause(keyword, expr, by, lpar, column, rpar);
		}

		/// <summary>
		/// Puts the USING keyword before the schema implementation name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlUsingSchemaImplementation PlUsingSchemaImplementation(SqlName schemaImplementation, Comments comments = default(Comments))
		{
			return CreatePlUsingSchemaImplementation(
				SqlEmit.Instance.Keyword(SqlKeywords.Using, comments), 
				schemaImplementation
			);
		}
		[ExcludeFromCodeCoverage]
		internal OraPlUsingSchemaImplementation CreatePlUsingSchemaImplementation(SqlKeyword @using, SqlName schemaImplementation)
		{
			return new OraPlUsingSchemaImplementation(@using, schemaImplementation);
		}

		/// <summary>
		/// Unlike most factories here, it creates no tokens and takes no comments. plItemList is
		/// passed unchanged to the internal creator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlItemMemberError PlItemMemberError(ISqlDeclarationItem plItemList)
		{
			return CreatePlItemMemberError(plItemList);
		}
		[ExcludeFromCodeCoverage]
		internal OraPlItemMemberError CreatePlItemMemberError(ISqlDeclarationItem plItemList)
		{
			return new OraPlItemMemberError(plItemList);
		}

		/// <summary>
		/// Puts INDEX and BY, both ANSI keywords, before dataType.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlAssociateArrayIndexByClause PlAssociateArrayIndexByClause(SqlTypeAttribute dataType, Comments comments = default(Comments))
		{
			return CreatePlAssociateArrayIndexByClause(
				SqlEmit.Instance.Keyword(SqlKeywords.Index, comments),
				SqlEmit.Instance.Keyword(SqlKeywords.By, comments),
				dataType
			);
		}
		[ExcludeFromCodeCoverage]
		internal OraPlAssociateArrayIndexByClause CreatePlAssociateArrayIndexByClause(SqlKeyword index, SqlKeyword by, SqlTypeAttribute dataType)
		{
			return new OraPlAssociateArrayIndexByClause(index, by, dataType);
		}

		/// <summary>
		/// TYPE is an Oracle keyword while IS is ANSI. The optional index-by clause is wrapped with
		/// Option.New after definitionValue.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlCollectionTypeDefinition PlCollectionTypeDefinition(SqlName typeName, OraCreateTypeArrayOrTableDefinition definitionValue, OraPlAssociateArrayIndexByClause indexByClause = null, Comments comments = default(Comments))
		{
			return CreatePlCollectionTypeDefinition(
				Instance.Keyword(OraKeywords.Type, comments),
				typeName,
				SqlEmit.Instance.Keyword(SqlKeywords.Is, comments),
				definitionValue,
				Option.New(indexByClause)
			);
		}
		/// <summary>
		/// Stores TYPE, name, IS, the array-or-table definition and the optional index-by clause in
		/// that order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlCollectionTypeDefinition CreatePlCollectionTypeDefinition(OraKeyword type, SqlName typeName, SqlKeyword @is, OraCreateTypeArrayOrTableDefinition definitionValue, Option<OraPlAssociateArrayIndexByClause> indexByClause)
		{
			return new OraPlCollectionTypeDefinition(type, typeName, @is, definitionValue, indexByClause);
		}

		/// <summary>
		/// Takes no comments parameter because no tokens are created; it only wraps notNull and
		/// defaultExpression for the creator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlFieldDefinition PlFieldDefinition(SqlName field, SqlTypeAttribute dataType, SqlNotNullClause notNull = null, OraPlDefaultExprAssign defaultExpression = null)
		{
			return CreatePlFieldDefinition(
				field,
				dataType,
				Option.New(notNull),
				Option.New(defaultExpression)
			);
		}
		[ExcludeFromCodeCoverage]
		internal OraPlFieldDefinition CreatePlFieldDefinition(SqlName field, SqlTypeAttribute dataType, Option<SqlNotNullClause> notNull, Option<OraPlDefaultExprAssign> defaultExpression)
		{
			return new OraPlFieldDefinition(field, dataType, notNull, defaultExpression);
		}

		/// <summary>
		/// Builds TYPE name IS RECORD ( fields ). A null fieldDefinition becomes an empty sequence,
		/// so the parentheses are still present with nothing between them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlRecordTypeDefinition PlRecordTypeDefinition(SqlName typeName, Sequence<OraPlFieldDefinition, SqlComma> fieldDefinition = null, Comments comments = default(Comments))
		{
			// TYPE and RECORD come from the Oracle keyword set, while IS and the parentheses come
			// from SqlEmit.Instance.
			return CreatePlRecordTypeDefinition(
				Instance.Keyword(OraKeywords.Type, comments),
				typeName,
				SqlEmit.Instance.Keyword(SqlKeywords.Is, comments),
				Instance.Keyword(OraKeywords.Record, comments),
				SqlEmit.Instance.Punctuator(SqlPunctuators.Lpar, comments),
				fieldDefinition ?? Sequence<OraPlFieldDefinition, SqlComma>.Empty,
				SqlEmit.Instance.Punctuator(SqlPunctuators.Rpar, comments)
			);
		}
		[ExcludeFromCodeCoverage]
		internal OraPlRecordTypeDefinition CreatePlRecordTypeDefinition(OraKeyword type, SqlName typeName, SqlKeyword @is, OraKeyword @record, SqlPunctuator lpar, Sequence<OraPlFieldDefinition, SqlComma> fieldDefinition, SqlPunctuator rpar)
		{
			return new OraPlRecordTypeDefinition(type, typeName, @is, @record, lpar, fieldDefinition, rpar);
		}

		[ExcludeFromCodeCoverage]
		public OraPlRefCursorTypeDefinition PlRefCursorTypeDefinition(SqlName typeName, bool? @return = default(bool?), SqlTypeAttribute returnType = null, Comments comments = default(Comments))
		{
			// For example, passing returnType with @return: false gives a node that holds a type
			// attribute but an empty RETURN slot.
			return CreatePlRefCursorTypeDefinition(
				Instance.Keyword(OraKeywords.Type, comments),
				typeName,
				SqlEmit.Instance.Keyword(SqlKeywords.Is, comments),
				SqlEmit.Instance.Keyword(SqlKeywords.Ref, comments),
				SqlEmit.Instance.Keyword(SqlKeywords.Cursor, comments),
				(@return.HasValue ? @return.Value : this.plRefCursorTypeDefinitionReturnDefaultValue) 
					? SqlEmit.Instance.Keyword(SqlKeywords.Return, comments)
					: Option<SqlKeyword>.Empty
				, Option.New(returnType)
			);
		}
		/// <summary>
		/// Takes the three fixed keywords IS, REF and CURSOR as separate tokens, then the two
		/// optional return parts.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlRefCursorTypeDefinition CreatePlRefCursorTypeDefinition(OraKeyword type, SqlName typeName, SqlKeyword @is, SqlKeyword @ref, SqlKeyword cursor, Option<SqlKeyword> @return, Option<SqlTypeAttribute> returnType)
		{
			return new OraPlRefCursorTypeDefinition(type, typeName, @is, @ref, cursor, @return, returnType);
		}

		[ExcludeFromCodeCoverage]
		public OraPlSubtypeDefinition PlSubtypeDefinition(SqlName typeName, SqlTypeAttribute dataType, OraPlConstraintOrCharacterSet constraintOrCharacterSet = null, bool? not = default(bool?), bool? @null = default(bool?), Comments comments = default(Comments))
		{
			// SUBTYPE is an Oracle keyword; IS, NOT and NULL are ANSI keywords built through
			// SqlEmit.Instance.
			return CreatePlSubtypeDefinition(
				Instance.Keyword(OraKeywords.Subtype, comments),
				typeName,
				SqlEmit.Instance.Keyword(SqlKeywords.Is, comments),
				dataType,
				Option.New(constraintOrCharacterSet),
				(not.HasValue ? not.Value : this.plSubtypeDefinitionNotDefaultValue) 
					? SqlEmit.Instance.Keyword(SqlKeywords.Not, comments)
					: Option<SqlKeyword>.Empty,
				(@null.HasValue ? @null.Value : this.plSubtypeDefinitionNullDefaultValue) 
					? SqlEmit.Instance.Keyword(SqlKeywords.Null, comments)
					: Option<SqlKeyword>.Empty
			);
		}
		/// <summary>
		/// Stores the constraint-or-character-set Option before the NOT and NULL Options, matching
		/// the argument order above.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlSubtypeDefinition CreatePlSubtypeDefinition(OraKeyword subtype, SqlName typeName, SqlKeyword @is, SqlTypeAttribute dataType, Option<OraPlConstraintOrCharacterSet> constraintOrCharacterSet, Option<SqlKeyword> not, Option<SqlKeyword> @null)
		{
			return new OraPlSubtypeDefinition(subtype, typeName, @is, dataType, constraintOrCharacterSet, not, @null);
		}

		[ExcludeFromCodeCoverage]
		public OraPlPragmaAutonomousTransaction PlPragmaAutonomousTransaction(Comments comments = default(Comments))
		{
			return CreatePlPragmaAutonomousTransaction(
				Instance.Keyword(OraKeywords.Pragma, comments),
				Instance.Keyword(OraKeywords.Autonomous_Transaction, comments)
			);
		}
		[ExcludeFromCodeCoverage]
		internal OraPlPragmaAutonomousTransaction CreatePlPragmaAutonomousTransaction(OraKeyword pragma, OraKeyword autonomous_Transaction)
		{
			return new OraPlPragmaAutonomousTransaction(pragma, autonomous_Transaction);
		}

		[ExcludeFromCodeCoverage]
		public OraPlPragmaCoverage PlPragmaCoverage(SqlLiteralExpr pragmaArgument, Comments comments = default(Comments))
		{
			return CreatePlPragmaCoverage(
				Instance.Keyword(OraKeywords.Pragma, comments),
				Instance.Keyword(OraKeywords.Coverage, comments),
				SqlEmit.Instance.Punctuator(SqlPunctuators.Lpar, comments),
				pragmaArgument,
				SqlEmit.Instance.Punctuator(SqlPunctuators.Rpar, comments)
			);
		}
		/// <summary>
		/// Takes the two keywords, the parentheses and the literal argument between them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPlPragmaCoverage CreatePlPragmaCoverage(OraKeyword pragma, OraKeyword coverage, SqlPunctuator lpar, SqlLiteralExpr pragmaArgument, SqlPunctuator rpar)
		{
			return new OraPlPragmaCoverage(pragma, coverage, lpar, pragmaArgument, rpar);
		}

		/// <summary>
		/// The comma follows the flag or plPragmaDeprecateCommaDefaultValue, and characterLiteral
		/// is wrapped on its own. For example, comma: false with a literal given stores the literal
		/// with no comma token before it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraPlPragmaDeprecate PlPragmaDeprecate(SqlName plsIdentifier, bool? comma = default(bool?), SqlLiteralExpr characterLiteral = null, Comments comments = default(Comments))
		{
			return CreatePlPragmaDeprecate(
				Instance.Keyword(OraKeywords.Pragma, comments),
				Instance.Keyword(OraKeywords.Deprecate, comments),
				SqlEmit.Instance.Punctuator(SqlPunctuators.Lpar, comments),
				plsIdentifier,
				(comma.HasValue ? comma.Value : this.plPragmaDeprecateCommaDefaultValue) 
					? SqlEmit.Instance.Punctuator(SqlPunctuators.Comma, comments)
					: Option<SqlPunctuator>.Empty,
				Option.New(characterLiteral),
				SqlEmit.Instance.Punctuator(SqlPunctuators.Rpar, comments)
			);
		}
		[ExcludeFromCodeCoverage]
		internal OraPlPragmaDeprecate CreatePlPragmaDeprecate(OraKeyword pragma, OraKeyword deprecate, SqlPunctuator lpar, SqlName plsIdentifier, Option<SqlPunctuator> comma, Option<SqlLiteralExpr> characterLiteral, SqlPunctuator rpar)
		{
			return new OraPlPragmaDeprecate(pragma, deprecate, lpar, plsIdentifier, comma, characterLiteral, rpar);
		}
		#endregion
	}
}
