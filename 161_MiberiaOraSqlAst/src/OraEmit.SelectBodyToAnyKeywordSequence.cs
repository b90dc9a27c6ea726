/*
 * Builds Oracle-dialect SQL syntax tree nodes: select bodies, array steps, JSON table columns,
 * nested clauses and single-keyword wrappers. Each node kind has a public factory that takes
 * caller-friendly arguments (nullable objects, nullable bools, optional comments) and normalizes
 * them, and an internal Create method that takes the normalized pieces and calls the node
 * constructor. Null sequences become Empty sequences, optional children are wrapped with
 * Option.New, and bool flags become an optional keyword token. Some required clauses are filled
 * with a default clause from SqlEmit.Instance. Keyword, operator and punctuator tokens all come
 * from the shared SqlEmit.Instance with the caller's comments attached.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Linq;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{ 
		/// <summary>
		/// Every argument is optional, and each null sequence is swapped for the matching Empty
		/// sequence, so CreateSelectBody never receives null. For example, SelectBody(columns:
		/// cols) builds a body with no start options, the given columns and no select body clauses.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraSelectBody SelectBody(  Sequence<ISqlSelectBodyStartOption> startOptions = null,  Sequence<SqlExpr, SqlComma> columns = null,  Sequence<SqlSelectBodyClause> selectBodyClauses = null )
		{
			return CreateSelectBody(startOptions == null ? Sequence<ISqlSelectBodyStartOption>.Empty : startOptions, columns == null ? Sequence<SqlExpr, SqlComma>.Empty : columns, selectBodyClauses == null ? Sequence<SqlSelectBodyClause>.Empty : selectBodyClauses );
		}
		
		/// <summary>
		/// Expects non-null sequences; the public SelectBody does the null handling before calling
		/// here.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraSelectBody CreateSelectBody( Sequence<ISqlSelectBodyStartOption> startOptions, Sequence<SqlExpr, SqlComma> columns, Sequence<SqlSelectBodyClause> selectBodyClauses )
		{
			// When all sequences are empty, the constructor overload taking a LocationInfo by ref
			// is used with a newly constructed default LocationInfo. If any sequence has items,
			// the overload without a location argument is used instead.
			if( startOptions.IsEmpty && columns.IsEmpty && columns.IsEmpty && selectBodyClauses.IsEmpty )
			{
				LocationInfo locationInfo = new LocationInfo();
				return new OraSelectBody( startOptions, columns, selectBodyClauses, ref locationInfo );
			}
			
			return new OraSelectBody( startOptions, columns, selectBodyClauses );
		}

		/// <summary>
		/// The node wraps a single UNIQUE keyword token, and any comments passed here are attached
		/// to that token.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraSetQuantifierUnique SetQuantifierUnique( Comments comments = default )
		{
			return CreateSetQuantifierUnique(SqlEmit.Instance.Keyword( AnsiSql.AST.Keyword.Unique, comments ) );
		}
		
		/// <summary>
		/// Takes an already-built keyword token and applies no defaults of its own.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraSetQuantifierUnique CreateSetQuantifierUnique( SqlKeyword unique )
		{
			return new OraSetQuantifierUnique( unique );
		}

		/// <summary>
		/// The Choice holds either a window name or a window partition clause and is passed through
		/// unchanged; no null handling is applied to it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraWindowNameOrPartition WindowNameOrPartition(  Choice<SqlName, SqlWindowPartitionClause> windowPartitionOrName )
		{
			return CreateWindowNameOrPartition( windowPartitionOrName );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraWindowNameOrPartition CreateWindowNameOrPartition( Choice<SqlName, SqlWindowPartitionClause> windowPartitionOrName )
		{
			return new OraWindowNameOrPartition( windowPartitionOrName );
		}

		/// <summary>
		/// The integer argument is required, while the TO keyword and the second integer are
		/// optional.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraArrayInteger ArrayInteger(  SqlExpr integer,  bool? to = null,  SqlExpr integer2 = null, Comments comments = default )
		{
			// A null to falls back to the class-level arrayIntegerToDefaultValue. If the resulting
			// flag is true, a TO keyword carrying comments fills the slot; otherwise it is
			// Option<SqlKeyword>.Empty. For example, ArrayInteger(a, true, b) yields a, TO, b,
			// whereas ArrayInteger(a) includes TO only when the default field is true.
			return CreateArrayInteger( integer, (to ?? arrayIntegerToDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword( AnsiSql.AST.Keyword.To, comments ) : Option<SqlKeyword>.Empty, Option.New( integer2 ) );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraArrayInteger CreateArrayInteger( SqlExpr integer, Option<SqlKeyword> to, Option<SqlExpr> integer2 )
		{
			return new OraArrayInteger( integer, to, integer2 );
		}

		/// <summary>
		/// A null list is replaced by Sequence&lt;OraArrayInteger, SqlComma&gt;.Empty, so the
		/// internal method always gets a sequence whose elements are separated by comma tokens.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraArrayIntegerSequence ArrayIntegerSequence(  Sequence<OraArrayInteger, SqlComma> integerList = null )
		{
			return CreateArrayIntegerSequence( integerList == null ? Sequence<OraArrayInteger, SqlComma>.Empty : integerList );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraArrayIntegerSequence CreateArrayIntegerSequence( Sequence<OraArrayInteger, SqlComma> integerList )
		{
			// An empty list takes the constructor overload with a freshly constructed LocationInfo
			// passed by ref; a list with items uses the overload without one.
			if( integerList.IsEmpty && integerList.IsEmpty )
			{
				LocationInfo locationInfo = new LocationInfo();
				return new OraArrayIntegerSequence( integerList, ref locationInfo );
			}
			
			return new OraArrayIntegerSequence( integerList );
		}

		/// <summary>
		/// Places the step element between a left bracket and a right bracket punctuator. The same
		/// comments value is handed to both bracket tokens.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraArrayStep ArrayStep(  OraArrayStepElement stepElement, Comments comments = default )
		{
			return CreateArrayStep( SqlEmit.Instance.Punctuator( AnsiSql.AST.Punctuator.Lbracket, comments ),  stepElement, SqlEmit.Instance.Punctuator( AnsiSql.AST.Punctuator.Rbracket, comments ) );
		}
		
		/// <summary>
		/// Takes both bracket tokens explicitly, so a caller inside the assembly can supply tokens
		/// carrying different comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraArrayStep CreateArrayStep( SqlPunctuator lbracket,  OraArrayStepElement stepElement, SqlPunctuator rbracket )
		{
			return new OraArrayStep( lbracket, stepElement, rbracket );
		}

		/// <summary>
		/// The node consists of a single Pointer punctuator token carrying the given comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraArrayStepPointer ArrayStepPointer(  Comments comments = default )
		{
			return CreateArrayStepPointer( SqlEmit.Instance.Punctuator( AnsiSql.AST.Punctuator.Pointer, comments ) );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraArrayStepPointer CreateArrayStepPointer( SqlPunctuator pointer )
		{
			return new OraArrayStepPointer( pointer );
		}

		/// <summary>
		/// The node consists of a single FALSE keyword token; comments attach to that token.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraFalseBehavior FalseBehavior(  Comments comments = default )
		{
			return  CreateFalseBehavior( SqlEmit.Instance.Keyword( AnsiSql.AST.Keyword.False, comments ) );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraFalseBehavior CreateFalseBehavior( SqlKeyword @false )
		{
			return new OraFalseBehavior( @false );
		}

		/// <summary>
		/// The EXISTS keyword is always emitted, while PATH depends on the flag. The data type,
		/// path specification and on-empty/on-error behaviours are optional.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraJsonExistsColumn JsonExistsColumn(  SqlName columnName,  SqlDataType dataType = null,  bool? path = null,  SqlLiteralExpr columnPathSpecification = null,  Sequence<SqlJsonTableBehavior> onEmptyError = null, Comments comments = default )
		{
			// Argument order follows the constructor: column name, optional data type, EXISTS,
			// optional PATH, optional path specification, then behaviours. A null path uses
			// jsonExistsColumnPathDefaultValue. The same comments value goes to EXISTS and to PATH
			// when PATH is present.
			return CreateJsonExistsColumn( columnName, Option.New( dataType ), SqlEmit.Instance.Keyword( AnsiSql.AST.Keyword.Exists, comments ), (path ?? jsonExistsColumnPathDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword( AnsiSql.AST.Keyword.Path, comments ) : Option<SqlKeyword>.Empty, Option.New( columnPathSpecification ), onEmptyError == null ? Sequence<SqlJsonTableBehavior>.Empty : onEmptyError );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraJsonExistsColumn CreateJsonExistsColumn( SqlName columnName, Option<SqlDataType> dataType, SqlKeyword exists, Option<SqlKeyword> path, Option<SqlLiteralExpr> columnPathSpecification, Sequence<SqlJsonTableBehavior> onEmptyError )
		{
			return new OraJsonExistsColumn( columnName, dataType, exists, path, columnPathSpecification, onEmptyError );
		}

		/// <summary>
		/// Builds a dot operator, then the object key, then the array step; the comments attach to
		/// the dot operator token.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraJsonObjectArray JsonObjectArray(  SqlIdent objectKey,  OraArrayStep arrayStep, Comments comments = default )
		{
			return CreateJsonObjectArray( SqlEmit.Instance.Operator( AnsiSql.AST.Operator.Dot, comments ),  objectKey,  arrayStep );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraJsonObjectArray CreateJsonObjectArray( SqlOperator dot,  SqlIdent objectKey,  OraArrayStep arrayStep )
		{
			return new OraJsonObjectArray( dot, objectKey, arrayStep );
		}

		/// <summary>
		/// A null argument is replaced by Sequence&lt;OraJsonObjectArray&gt;.Empty before the
		/// internal method runs.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraJsonObjectKeySequence JsonObjectKeySequence(  Sequence<OraJsonObjectArray> objectArray = null )
		{
			return CreateJsonObjectKeySequence( objectArray == null ? Sequence<OraJsonObjectArray>.Empty : objectArray );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraJsonObjectKeySequence CreateJsonObjectKeySequence( Sequence<OraJsonObjectArray> objectArray )
		{
			// An empty sequence takes the constructor overload with a default LocationInfo passed
			// by ref; a non-empty one uses the overload without it.
			if( objectArray.IsEmpty )
			{
				LocationInfo locationInfo = new LocationInfo();
				return new OraJsonObjectKeySequence( objectArray, ref locationInfo );
			}
			
			return new OraJsonObjectKeySequence( objectArray );
		}

		/// <summary>
		/// Has two independent flags, truncate and path, and each has its own class-level default
		/// field that is used when the argument is null.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraJsonQueryColumn JsonQueryColumn(  SqlName columnName,  SqlDataType dataType = null,  bool? truncate = null,  SqlJsonInputClause formatJson = null,  SqlJsonColumnWrapperBehavior wrapperClause = null,  bool? path = null,  SqlLiteralExpr columnPathSpecification = null,  Sequence<SqlJsonTableBehavior> onEmptyError = null, Comments comments = default )
		{
			// A null formatJson is replaced by a default SqlEmit.Instance.JsonInputClause(), so
			// that slot is never empty. The wrapper clause, by contrast, is only wrapped in an
			// Option. TRUNCATE and PATH each receive the same comments value. For example,
			// truncate: true with path: false yields a TRUNCATE token and an empty path slot.
			return CreateJsonQueryColumn( columnName, Option.New( dataType ), (truncate ?? jsonQueryColumnTruncateDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword( AnsiSql.AST.Keyword.Truncate, comments ) : Option<SqlKeyword>.Empty, formatJson == null ? SqlEmit.Instance.JsonInputClause() : formatJson, Option.New( wrapperClause ), (path ?? jsonQueryColumnPathDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword( AnsiSql.AST.Keyword.Path, comments ) : Option<SqlKeyword>.Empty, Option.New( columnPathSpecification ), onEmptyError == null ? Sequence<SqlJsonTableBehavior>.Empty : onEmptyError );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraJsonQueryColumn CreateJsonQueryColumn( SqlName columnName, Option<SqlDataType> dataType, Option<SqlKeyword> truncate, SqlJsonInputClause formatJson, Option<SqlJsonColumnWrapperBehavior> wrapperClause, Option<SqlKeyword> path, Option<SqlLiteralExpr> columnPathSpecification, Sequence<SqlJsonTableBehavior> onEmptyError )
		{
			return new OraJsonQueryColumn( columnName, dataType, truncate, formatJson, wrapperClause, path, columnPathSpecification, onEmptyError );
		}

		/// <summary>
		/// A null error-behaviour sequence becomes Empty, and a null columns clause is replaced by
		/// a default SqlEmit.Instance.JsonTableColumnsClause(). The node therefore always carries a
		/// columns clause.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraJsonTableColumnsValue JsonTableColumnsValue(  Sequence<SqlJsonTableBehavior> errorBehaviour = null,  SqlJsonTableColumnsClause tableColumnsClause = null )
		{
			return CreateJsonTableColumnsValue( errorBehaviour == null ? Sequence<SqlJsonTableBehavior>.Empty : errorBehaviour, tableColumnsClause == null ? SqlEmit.Instance.JsonTableColumnsClause() : tableColumnsClause );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraJsonTableColumnsValue CreateJsonTableColumnsValue( Sequence<SqlJsonTableBehavior> errorBehaviour, SqlJsonTableColumnsClause tableColumnsClause )
		{
			return new OraJsonTableColumnsValue( errorBehaviour, tableColumnsClause );
		}

		/// <summary>
		/// The path specification is required. The NESTED keyword is always emitted, and PATH is
		/// emitted only when the flag or jsonTableNestedColumnsPathDefaultValue is true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraJsonTableNestedColumns JsonTableNestedColumns(  SqlExpr pathSpecification,  bool? path = null,  OraArrayStep arrayStep = null,  SqlAsClause nestedPathName = null,  SqlJsonTableColumnsClause columnsClause = null, Comments comments = default )
		{
			// NESTED is created before the optional PATH, and both carry the same comments. The
			// array step and nested path name become Options, and a null columns clause becomes a
			// default JsonTableColumnsClause.
			return CreateJsonTableNestedColumns( SqlEmit.Instance.Keyword( AnsiSql.AST.Keyword.Nested, comments ), (path ?? jsonTableNestedColumnsPathDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword( AnsiSql.AST.Keyword.Path, comments ) : Option<SqlKeyword>.Empty,  pathSpecification, Option.New( arrayStep ), Option.New( nestedPathName ), columnsClause == null ? SqlEmit.Instance.JsonTableColumnsClause() : columnsClause );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraJsonTableNestedColumns CreateJsonTableNestedColumns( SqlKeyword nested, Option<SqlKeyword> path,  SqlExpr pathSpecification, Option<OraArrayStep> arrayStep, Option<SqlAsClause> nestedPathName, SqlJsonTableColumnsClause columnsClause )
		{
			return new OraJsonTableNestedColumns( nested, path, pathSpecification, arrayStep, nestedPathName, columnsClause );
		}

		/// <summary>
		/// Follows the same scheme as JsonQueryColumn, with separate truncate and path flags and
		/// defaults, but has no format or wrapper slot.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraJsonValueColumn JsonValueColumn(  SqlName columnName,  SqlDataType dataType = null,  bool? truncate = null,  bool? path = null,  SqlLiteralExpr columnPathSpecification = null,  Sequence<SqlJsonTableBehavior> onEmptyError = null, Comments comments = default )
		{
			// A null truncate uses jsonValueColumnTruncateDefaultValue and a null path uses
			// jsonValueColumnPathDefaultValue. Each true flag yields its keyword token with the
			// shared comments, and a null onEmptyError becomes an Empty sequence.
			return CreateJsonValueColumn( columnName, Option.New( dataType ), (truncate ?? jsonValueColumnTruncateDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword( AnsiSql.AST.Keyword.Truncate, comments ) : Option<SqlKeyword>.Empty, (path ?? jsonValueColumnPathDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword( AnsiSql.AST.Keyword.Path, comments ) : Option<SqlKeyword>.Empty, Option.New( columnPathSpecification ), onEmptyError == null ? Sequence<SqlJsonTableBehavior>.Empty : onEmptyError );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraJsonValueColumn CreateJsonValueColumn( SqlName columnName, Option<SqlDataType> dataType, Option<SqlKeyword> truncate, Option<SqlKeyword> path, Option<SqlLiteralExpr> columnPathSpecification, Sequence<SqlJsonTableBehavior> onEmptyError )
		{
			return new OraJsonValueColumn( columnName, dataType, truncate, path, columnPathSpecification, onEmptyError );
		}

		/// <summary>
		/// The table reference and identifier are required; the other arguments are optional.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraNestedClause NestedClause(  SqlTableReference tableRefence,  SqlIdent identifier,  bool? path = null,  OraNestedIdentifierExt ext = null,  Sequence<SqlJsonTableBehavior> emptyErrorClause = null,  SqlJsonTableColumnsClause columnsClause = null,  SqlAsCorrelationName correlationName = null, Comments comments = default )
		{
			// The table reference comes first, followed by NESTED, then the optional PATH and the
			// identifier. After that come the optional extension, the behaviours (Empty if null),
			// a columns clause (a default one if null) and the optional correlation name.
			return CreateNestedClause( tableRefence, SqlEmit.Instance.Keyword( AnsiSql.AST.Keyword.Nested, comments ), (path ?? nestedClausePathDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword( AnsiSql.AST.Keyword.Path, comments ) : Option<SqlKeyword>.Empty, identifier, Option.New( ext ), emptyErrorClause == null ? Sequence<SqlJsonTableBehavior>.Empty : emptyErrorClause, columnsClause == null ? SqlEmit.Instance.JsonTableColumnsClause() : columnsClause, Option.New( correlationName ) );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraNestedClause CreateNestedClause( SqlTableReference tableRefence, SqlKeyword nested, Option<SqlKeyword> path, SqlIdent identifier, Option<OraNestedIdentifierExt> ext, Sequence<SqlJsonTableBehavior> emptyErrorClause, SqlJsonTableColumnsClause columnsClause, Option<SqlAsCorrelationName> correlationName )
		{
			return new OraNestedClause( tableRefence, nested, path, identifier, ext, emptyErrorClause, columnsClause, correlationName );
		}

		/// <summary>
		/// The node is a Comma punctuator carrying the comments, followed by the literal path
		/// expression.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraNestedIdentifierPath NestedIdentifierPath(  SqlLiteralExpr pathExpression, Comments comments = default )
		{
			return CreateNestedIdentifierPath( SqlEmit.Instance.Punctuator( AnsiSql.AST.Punctuator.Comma, comments ),  pathExpression );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraNestedIdentifierPath CreateNestedIdentifierPath( SqlPunctuator comma,  SqlLiteralExpr pathExpression )
		{
			return new OraNestedIdentifierPath( comma,  pathExpression );
		}

		/// <summary>
		/// The node consists of a single TRUE keyword token; comments attach to that token.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraTrueBehavior TrueBehavior(  Comments comments = default )
		{
			return  CreateTrueBehavior( SqlEmit.Instance.Keyword( AnsiSql.AST.Keyword.True, comments ) );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraTrueBehavior CreateTrueBehavior( SqlKeyword @true )
		{
			return new OraTrueBehavior( @true );
		}

		/// <summary>
		/// The Choice holds either a function expression or a general set function, and the alias
		/// is optional via Option.New.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraAggregateFunctionAs AggregateFunctionAs(  Choice<SqlFunctionExpr, SqlGeneralSetFunction> function,  OraAsAlias aas = null )
		{
			return CreateAggregateFunctionAs( function, Option.New( aas ) );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraAggregateFunctionAs CreateAggregateFunctionAs( Choice<SqlFunctionExpr, SqlGeneralSetFunction> function, Option<OraAsAlias> aas )
		{
			return new OraAggregateFunctionAs( function, aas );
		}

		/// <summary>
		/// The node consists of a single ANY keyword token with the given comments.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraAnyKeywordAst AnyKeywordAst( Comments comments = default )
		{
			return CreateAnyKeywordAst(SqlEmit.Instance.Keyword( AnsiSql.AST.Keyword.Any, comments ) );
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraAnyKeywordAst CreateAnyKeywordAst( SqlKeyword any )
		{
			return new OraAnyKeywordAst( any );
		}

		/// <summary>
		/// A null argument is replaced by Sequence&lt;OraAnyKeywordAst, SqlComma&gt;.Empty before
		/// the call to CreateAnyKeywordSequence, so that method always gets a non-null sequence.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraAnyKeywordSequence AnyKeywordSequence(  Sequence<OraAnyKeywordAst, SqlComma> anySequence = null )
		{
			return CreateAnyKeywordSequence( anySequence == null ? Sequence<OraAnyKeywordAst, SqlComma>.Empty : anySequence );
		}

	}
}
