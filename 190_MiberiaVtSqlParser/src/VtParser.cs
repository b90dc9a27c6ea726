#region Using Directives
using System.Collections.Generic;

using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Miberia.Vt.Sql.Ast;
using AnsiPunctuator = Miberia.AnsiSql.AST.Punctuator;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using Keyword = Miberia.Vt.Sql.Ast.Keyword;
using Operator = Miberia.Vt.Sql.Ast.Operator;
using Punctuator = Miberia.Vt.Sql.Ast.Punctuator;
using SqlAnsiKeywords = Miberia.AnsiSql.AST.Keyword;
using Buffer = Zenletia.Parsers.Coco.Buffer;
#endregion
namespace Miberia.Vt.Sql.Parser
{
	/// <summary>
	/// A vsql parser implementation to support another vsql parsing grammar.
	/// </summary>
	public partial class VtParser : SqlParser
	{
		
		#region State (State)
		
		/// <summary>
		/// A  value that indicates all reserved functions in vt grammar.
		/// </summary>
		protected virtual HashSet<int> VtReservedFunctionNames { get; set; } = [];
		

		/// <summary>
		/// A set of token identifiers identifiers (TY_IDENT) to be included in the lexical token categorization.
		/// </summary>
		private HashSet<int> idents = new HashSet<int>() {
			Tokens._ACCESSRANK,
			Tokens._ACTIVEPARTITIONCOUNT,
			AnsiTokens._ANALYZE,
			AnsiTokens._ATOMIC,
			AnsiTokens._ATTRIBUTE,
			Tokens._AUTO,
			Tokens._AUTO_INCREMENT,
			Tokens._BLOCKDICT_COMP,
			Tokens._BLOCK_DICT,
			AnsiTokens._BREAK,
			Tokens._BYTEA,
			Tokens._BZIP_COMP,
			AnsiTokens._CALL,
			AnsiTokens._CASE,
			AnsiTokens._CLUSTER,
			Tokens._COMMONDELTA_COMP,
			AnsiTokens._CONDITION,
			AnsiTokens._CUBE,
			AnsiTokens._CURRENT,
			AnsiTokens._DEC,
			AnsiTokens._DELETE,
			Tokens._DELTARANGE_COMP,
			Tokens._DELTAVAL,
			AnsiTokens._DISABLE,
			AnsiTokens._DISABLED,
			AnsiTokens._EMPTY,
			AnsiTokens._ENABLE,
			AnsiTokens._ENABLED,
			Tokens._ENCODED,
			Tokens._ENCODING,
			Tokens._EPOCH,
			Tokens._EVENT,
			Tokens._EVENTS,
			AnsiTokens._FILE,
			AnsiTokens._FILTER,
			AnsiTokens._FUNCTION,
			Tokens._GCDDELTA,
			Tokens._GROUPED,
			AnsiTokens._GROUPS,
			Tokens._GZIP_COMP,
			AnsiTokens._INCLUDE,
			AnsiTokens._INDICATOR,
			Tokens._KSAFE,
			AnsiTokens._LAG,
			AnsiTokens._LANGUAGE,
			AnsiTokens._LATEST,
			AnsiTokens._LEAD,
			AnsiTokens._LEFT,
			AnsiTokens._LISTAGG,
			AnsiTokens._LONG,
			AnsiTokens._LOWER,
			AnsiTokens._MANIFEST,
			Tokens._MATERIALIZE,
			Tokens._MERGEOUT,
			AnsiTokens._METHOD,
			AnsiTokens._MODIFY,
			AnsiTokens._MODULE,
			Tokens._MONEY,
			AnsiTokens._MOVE,
			AnsiTokens._NO,
			Tokens._NODES,
			AnsiTokens._NOT,
			AnsiTokens._OF,
			AnsiTokens._OPEN,
			AnsiTokens._OWNER,
			AnsiTokens._PARAMETER,
			Tokens._PATTERN,
			AnsiTokens._PERIOD,
			AnsiTokens._PIVOT,
			Tokens._PLPGSQL,
			Tokens._PLVSQL,
			Tokens._PROJECTIONS,
			AnsiTokens._QUERY,
			AnsiTokens._RANGE,
			Tokens._RAW,
			AnsiTokens._REF,
			Tokens._REFCURSOR,
			AnsiTokens._REFERENCE,
			Tokens._REMOVE,
			Tokens._REORGANIZE,
			AnsiTokens._REPEAT,
			AnsiTokens._REPLACE,
			AnsiTokens._RETURNS,
			AnsiTokens._REVERSE,
			AnsiTokens._REVOKE,
			Tokens._RLE,
			AnsiTokens._ROWS,
			AnsiTokens._SCOPE,
			Tokens._SEGMENTED,
			AnsiTokens._SET,
			AnsiTokens._SKIP,
			Tokens._SMALLDATETIME,
			AnsiTokens._SPECIFICATION,
			AnsiTokens._SQL,
			AnsiTokens._START,
			AnsiTokens._SYSTEM,
			AnsiTokens._SYNONYM,
			AnsiTokens._TEMPLATE,
			Tokens._TIMEZONE,
			AnsiTokens._TRANSLATION,
			AnsiTokens._UNKNOWN,
			Tokens._UNSEGMENTED,
			AnsiTokens._UPDATE,
			Tokens._UUID,
			AnsiTokens._VALUES,
			Tokens._ZSTD_COMP,
			Tokens._ZSTD_FAST_COMP,
			Tokens._ZSTD_HIGH_COMP
		};

		/// <summary>
		/// A  value that indicates a list of VT reserved function names text values.
		/// </summary>
		protected virtual HashSet<string> VtReservedFunctionNamesValues { get; set; } = []; 

		/// <summary>
		/// A  value that indicates an available list of resource keywords updated to be used on names validation context.
		/// </summary>
		private readonly HashSet<int> NamesValidationUpdate = [];

		/// <summary>
		/// These are lower-case token texts that can start a SQL statement or block in this
		/// dialect. "DB_STRUCT" is the only upper-case entry, so it matches only that exact
		/// spelling.
		/// </summary>
		protected static readonly HashSet<string> SqlDataStartTokens = new HashSet<string>() { "DB_STRUCT", "delete", "insert", "upsert", "select", "update", "create", "drop", "explain", "analyze", "start", "begin", "commit", "rollback", "truncate", "grant", "if", "case", "lock", "execute", "while", "replace", };

		VtKeywordMapper mapper = SqlKeywordMapperBase<VtKeywordMapper>.Instance;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new instace of <see cref="VtParser"/> class.
		/// </summary>
		/// <param name="parsingErrorCustomizer">A value that indicated an available implementation of a parsing error customizer.</param>
		/// <param name="isDynamicSqlContext">A value that indicates if current parser context is about a dynamic SQL expression (<see cref="DynamicSqlExpr"/>)</param>
		public VtParser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = default, bool isDynamicSqlContext = false) : base(parsingErrorCustomizer, VtEnumValuesUtils.Instance, isDynamicSqlContext)
		{
			// Reserved function names are fixed before the name-validation set is built. Both
			// steps change state that the base constructor has already set up, so they must run
			// after it.
			SetReservedFunctionNames();
			SetNameValidationUpdate();
		}

		#endregion

		#region Methods
		
		/// <summary>
		/// Evaluates if an available token attempt to indicate the start a SQL statement
		/// </summary>
		/// <param name="token">A lexical value that indicates a multiple-wide data type</param>
		/// <returns>True to indicate if Token time is able to start an expression. Othrwice Falce.</returns>
		public override bool IsSqlStart(Token token)
		{
			// The token text is matched exactly and with case, so "select" starts a statement here
			// but "SELECT" is left to the base check. If this set finds no match, the base rule
			// still decides, so this override only adds start words and never removes them.
			return SqlDataStartTokens.Contains(token.val) || base.IsSqlStart(token);
		}

		private void SetNameValidationUpdate()
		{
			// NamesValidation is static and starts empty, so this copy holds only what was put in
			// before this instance was built. Later changes to the static set do not reach this
			// instance.
			NamesValidationUpdate.UnionWith(NamesValidation);
			// SET is added here for name validation on this instance only, and
			// SetReservedFunctionNames also drops it from the reserved function names.
			NamesValidationUpdate.Add(AnsiTokens._SET);
		}

		private void SetReservedFunctionNames()
		{
			// Token kinds and their text forms are kept in two parallel sets. Each add or remove
			// must touch both sets, or lookups by kind and by text will disagree.
			base.ReservedFunctionNames.UnionWith(VtReservedFunctionNames);
			base.ReservedFunctionNamesValues.UnionWith(VtReservedFunctionNamesValues);

			// CUBE, LAG, LEAD, LOWER, PERIOD, SET and LISTAGG are removed after the union, so they
			// stay out of the reserved set even when the base parser or the dialect set lists
			// them. Swapping the union and the removals would let them return as reserved, and
			// they could then no longer be used as plain names.
			base.ReservedFunctionNames.Remove(AnsiTokens._CUBE);
			base.ReservedFunctionNamesValues.Remove("CUBE");

			base.ReservedFunctionNames.Remove(AnsiTokens._LAG);
			base.ReservedFunctionNamesValues.Remove("LAG");

			base.ReservedFunctionNames.Remove(AnsiTokens._LEAD);
			base.ReservedFunctionNamesValues.Remove("LEAD");

			base.ReservedFunctionNames.Remove(AnsiTokens._LOWER);
			base.ReservedFunctionNamesValues.Remove("LOWER");

			base.ReservedFunctionNames.Remove(AnsiTokens._PERIOD);
			base.ReservedFunctionNamesValues.Remove("PERIOD");

			base.ReservedFunctionNames.Remove(AnsiTokens._SET);
			base.ReservedFunctionNamesValues.Remove("SET");

			base.ReservedFunctionNames.Remove(AnsiTokens._LISTAGG);
			base.ReservedFunctionNamesValues.Remove("LISTAGG");
		}

		/// <summary>
		/// Sees a certain token is a registered identifier
		/// </summary>
		/// <param name="token">A lexical token wich is evaluated to be typed as TY_IDENT.</param>
		protected override bool IsIdent(Token token)
		{
			// The order of these checks is the rule. A kind in NotIdents is never an identifier,
			// even when it is also in idents. A kind in idents is always an identifier, whatever
			// the base parser decides. Only kinds in neither set fall through to the base check.
			if (NotIdents.Contains(token.kind)) return false;
			if (idents.Contains(token.kind)) return true;
			return base.IsIdent(token);
		}

		/// <summary>
		/// Creates a new Scanner flavor.
		/// </summary>
		/// <returns></returns>
		protected override Miberia.AnsiSql.Parser.Scanner GetScanner(Buffer buffer)
		{
			// Both scanner factories return the dialect scanner, so the base parser and the shared
			// tools read the same token kinds.
			return new Scanner(buffer);
		}
		
		/// <summary>
		/// Creates a al-vtsql scanner implementation
		/// </summary>
		/// <param name="buffer">A buffer to be scanned</param>
		/// <returns>An implementation of scanner for all-vtsql overlaod</returns>
		protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Buffer buffer)
		{
			return new Scanner(buffer);
		}

		/// <summary>
		/// Creates a new <see cref="VtStat"/> node with the specific statement and semicolon.
		/// </summary>
		/// <param name="stat">The statement being created</param>
		/// <param name="semicolon">A value that indicates a statement terminator</param>
		/// <returns>A new language statement represented as a <see cref="VtStat"/> class.</returns>
		protected virtual VtStat CreateLanguageStatement(ISqlStatement stat, Token semicolon)
		{
			// The semicolon may be missing, and then the statement keeps a null terminator atom.
			return new VtStat(stat, ToAtom(semicolon, AnsiPunctuator.Semicolon));
		}

		/// <summary>
		/// Creates a <see cref="VtKeyword"/> node from a lexical token and option keyword definition.
		/// </summary>
		/// <param name="alias">A value that indictes the keyword token</param>
		/// <param name="kind">A value that indicates the specific keyword kind to initialize the object instance.</param>
		/// <param name="isError">A value that indicates if it needs to generate an atom who fits error reporting</param>
		/// <returns>A <see cref="VtKeyword"/> class representing the generated keyword atom. Null when lexical token is not available</returns>
		protected VtKeyword ToAtom(Token alias, Keyword kind, bool isError = false)
		{
			// This metadata is used only by the error branch. The normal branch builds its own
			// further down.
			AtomMetadata alm = default;
			if (isError)
			{
				// An error atom is built even when alias is null. It always carries the "⚠" text
				// instead of the token text, so a missing keyword can still be reported at a
				// position.
				return new VtKeyword("⚠", kind, ref CreateAtomMetadata(alias, ref alm, false));
			}

			// Outside error mode, a missing token gives null, so optional keywords simply leave
			// their slot empty in the node.
			if (alias is null) return null;

			AtomMetadata metadata = default;
			return new VtKeyword(alias.val, kind, ref CreateAtomMetadata(alias, ref metadata, false));
		}

		/// <summary>
		/// Creates a <see cref="VtOperator"/> node from a lexical token and a known operator
		/// </summary>
		/// <param name="tk">Lexical token identifying an punctuator in Lexical context.</param>
		/// <param name="kind">A <see cref="Operator"/> value that indicates the type of operator that is handled by the produced atom.</param>
		/// <returns>A <see cref="VtOperator"/> class who represents the generated punctuation atom</returns>
		protected virtual VtOperator ToAtom(Token tk, Operator kind)
		{
			if (tk is null) return null;

			AtomMetadata metadata = default;
			return new VtOperator(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
		}

		/// <summary>
		/// Creates a unary operation based on a token and an expression.
		/// </summary>
		/// <param name="op">Token representing unary operator</param>
		/// <param name="expr">Expression founded</param>
		/// <returns>A <see cref="SqlExpr"/> with the literals or parameters defined</returns>
		protected override SqlExpr ToUnaryOperation(Token op, SqlExpr expr)
		{
			// Each dialect prefix operator gets its own node and operator kind, and any other
			// token goes to the ANSI handling. For example, @ becomes an absolute-value node and
			// !! becomes a prefix factorial. Unlike the ToAtom helpers, this method reads op.kind
			// directly, so op must not be null.
			if (op.kind == AnsiTokens._ARROBA)
			{
				return new VtAbsoluteOperator(ToAtom(op, Operator.ARROBA), expr);
			}
			else if (op.kind == Tokens._SQUAREROOT)
			{
				return new VtSquareRootOperator(ToAtom(op, Operator.SQUAREROOT), expr);
			}
			else if (op.kind == Tokens._CUBEROOT)
			{
				return new VtCubeRootOperator(ToAtom(op, Operator.CUBEROOT), expr);
			}
			else if (op.kind == Tokens._DOUBLEEXCLAMATION)
			{
				return new VtFactorialPrefixOperator(ToAtom(op, Operator.DOUBLEEXCLAMATION), expr);
			}
			else
			{
				return base.ToUnaryOperation(op, expr);
			}
		}

		/// <summary>
		/// Creates a complete connector expression who encompasses left and right expressions.
		/// </summary>
		/// <param name="left">Left SQL basic expression of general multiplicative expression</param>
		/// <param name="oper">Operator that complements general multiplicative expression syntax</param>
		/// <param name="right">Right SQL basic expression of general multiplicative expression</param>
		/// <returns>A <see cref="SqlExpr"/> with the variables specified.</returns>
		protected SqlExpr CreateModuloOperator(SqlExpr left, Token oper, SqlExpr right)
		{
			// Modulo gets no dialect node of its own. It reuses the general multiplicative
			// expression from the base parser.
			return CreateGeneralMultiplicativeExpression(left, oper, right);
		}

		/// <summary>
		/// Creates a complete connector expression who encompasses left and right expressions.
		/// </summary>
		/// <param name="left">Left SQL basic expression of general multiplicative expression</param>
		/// <param name="oper">Operator that complements general multiplicative expression syntax</param>
		/// <param name="right">Right SQL basic expression of general multiplicative expression</param>
		/// <returns>A <see cref="SqlExpr"/> with the variables specified.</returns>
		protected SqlExpr CreateExclusiveOrOperator(SqlExpr left, Token oper, SqlExpr right)
		{
			// In this dialect # is exclusive or, so the token is stored with the HASH operator
			// kind.
			return new VtExclusiveOrOperator(left, ToAtom(oper, Operator.EXCLUSIVEOR), right);
		}

		/// <summary>
		/// Creates a complete connector expression who encompasses left and right expressions.
		/// </summary>
		/// <param name="left">Left SQL basic expression of general multiplicative expression</param>
		/// <param name="oper">Operator that complements general multiplicative expression syntax</param>
		/// <param name="right">Right SQL basic expression of general multiplicative expression</param>
		/// <returns>A <see cref="SqlExpr"/> with the variables specified.</returns>
		protected SqlExpr CreateExponentiationOperator(SqlExpr left, Token oper, SqlExpr right)
		{
			return new VtExponentiationOperator(left, ToAtom(oper, Operator.CIRCUMFLEX), right);
		}

		/// <summary>
		/// Creates a complete connector expression who encompasses left and right expressions.
		/// </summary>
		/// <param name="left">Left SQL basic expression of general multiplicative expression</param>
		/// <param name="oper">Operator that complements general multiplicative expression syntax</param>
		/// <param name="right">Right SQL basic expression of general multiplicative expression</param>
		/// <returns>A <see cref="SqlExpr"/> with the variables specified.</returns>
		protected SqlExpr CreateEqualVariantOperator(SqlExpr left, Token oper, SqlExpr right)
		{
			return new VtEqualVariantOperator(left, ToAtom(oper, Operator.EQUALVARIANT), right);
		}

		/// <summary>
		/// Creates a complete connector expression who encompasses left and right expressions.
		/// </summary>
		/// <param name="left">Left SQL basic expression of general multiplicative expression</param>
		/// <param name="oper">Operator that complements general multiplicative expression syntax</param>
		/// <param name="right">Right SQL basic expression of general multiplicative expression</param>
		/// <returns>A <see cref="SqlExpr"/> with the variables specified.</returns>
		protected SqlExpr CreateDivisionOperator(SqlExpr left, Token oper, SqlExpr right)
		{
			// // is integer division here. It gets its own node, separate from the ordinary
			// division built by the base parser.
			return new VtDivisionOperator(left, ToAtom(oper, Operator.DOUBLESLASH), right);
		}

		/// <summary>
		/// Creates a complete factorial operator expression who encompasses a left all numeric expressions.
		/// </summary>
		/// <param name="left">Left all numeric expression</param>
		/// <param name="exclamationMark">Operator that complements general multiplicative expression syntax</param>
		/// <returns></returns>
		protected virtual VtFactorialOperator CreateFactorialOperator(SqlExpr left, Token exclamationMark)
		{
			// A postfix ! becomes a single-exclamation factorial. This is separate from the !!
			// prefix form handled in ToUnaryOperation.
			return new VtFactorialOperator(left, ToAtom(exclamationMark, Operator.EXCLAMATIONMARK));
		}

		/// <summary>
		/// Creates a <see cref="VtPunctuator"/> node from a lexical token and a known keyword
		/// </summary>
		/// <param name="tk">Lexical token identifying an punctuator in Lexical context.</param>
		/// <param name="kind">A <see cref="Punctuator"/> value that indicates the type of punctuator that is handled by the produced atom.</param>
		/// <returns>A <see cref="VtPunctuator"/> class who represents the generated punctuation atom</returns>
		protected virtual VtPunctuator ToAtom(Token tk, Punctuator kind)
		{
			if (tk is null) return null;

			AtomMetadata metadata = default;
			return new VtPunctuator(tk.val, kind, ref CreateAtomMetadata(tk, ref metadata, false));
		}

		/// <summary>
		/// Creates a schema description for inheriting privileges on a schema or tables and views in a schema based on the given privileges.
		/// </summary>
		/// <param name="token">A value that indictes an inherit privilege token, such as including or excluding</param>
		/// <returns>A <see cref="VtInheritedViewPrivilegesKeyword"/> class representing the generated keyword atom. Null when lexical token is not available</returns>
		protected virtual VtInheritedViewPrivilegesKeyword ToInheritedViewPrivileges(Token token)
		{
			// A null token gives a null keyword, so the whole inherited-privileges keyword is
			// optional.
			if (token != null)
			{
				var enumValueType = nameof(InheritedViewPrivilegesKeyword);
				AtomMetadata metadata = default;
				return new VtInheritedViewPrivilegesKeyword(
					token.val,
					mapper.GetKeyword<InheritedViewPrivilegesKeyword>(token, enumValueType),
					ref CreateAtomMetadata(token, ref metadata, false));
			}
			return default;
		}

		/// <summary>
		/// Creates a atom that represents a known keyword for encodings types.
		/// </summary>
		/// <param name="tk">Token who identifiers a possible vt encoding data type avilable in ALL-VtSql language</param>
		/// <returns>A <see cref="VtEncodingKeyword"/> class representing the generated keyword atom. Null when lexical token is not available</returns>
		private VtEncodingKeyword ToEncodingKeyword(Token tk)
		{
			if (tk is null) return null;

			var enumValueType = nameof(VtEncodingKeywords);
			AtomMetadata metadata = default;
			// The encoding kind comes from the keyword mapper, not from token.kind. So any
			// encoding token the grammar accepts must also be known to the mapper.
			return new VtEncodingKeyword(tk.val, mapper.GetKeyword<VtEncodingKeywords>(tk, enumValueType), ref CreateAtomMetadata(tk, ref metadata, false));
		}

		/// <summary>
		/// Creates a atom that represents a known flexible keyword.
		/// </summary>
		/// <param name="tk">Token who identifiers a possible vt flexible keyword available in ALL-Vt Sql language</param>
		/// <returns>A <see cref="VtFlexibleKeyword"/> class representing the generated keyword atom. Null when lexical token is not available</returns>
		private VtFlexibleKeyword ToFlexibleKeyword(Token tk)
		{
			if (tk is null) return null;

			var enumValueType = nameof(VtFlexibleKeywords);
			AtomMetadata metadata = default;
			// This follows the same mapper lookup as ToEncodingKeyword, but against the
			// flexible-keyword enum.
			return new VtFlexibleKeyword(tk.val, mapper.GetKeyword<VtFlexibleKeywords>(tk, enumValueType), ref CreateAtomMetadata(tk, ref metadata, false));
		}

		/// <summary>
		/// Creates an enabled or disabled contraint option by specifying its enabled disabled state.
		/// </summary>
		/// <param name="enabledDisabled">A value that indicates if given constraint is enabled (ENABLE) or disabled (DISABLE) in a syntax context.</param>
		protected virtual VtEnabledDisabledConstraintOption CreateEnabledDisabledConstraintOption(Token enabledDisabled)
		{
			// ENABLE and DISABLE are turned into a keyword by the shared ANSI helper, and the
			// option only wraps that keyword.
			return new VtEnabledDisabledConstraintOption(ToEnabledDisabledKeyword(enabledDisabled));
		}

		/// <summary>
		/// Creates a <see cref="VtDefaultUsingClause"/> to be specified in a data type definition given an available USING keyword token and SQL expression.
		/// </summary>
		/// <param name="tkusing">A value that indicates the using keyword token.</param>
		/// <param name="expr">A value that indicates an full SQL expression to tale part of the using clause object instance definition to be created.</param>
		protected virtual VtDefaultUsingClause CreateDefaultUsingClause(Token tkusing, SqlExpr expr)
		{
			return new VtDefaultUsingClause(ToAtom(tkusing, SqlAnsiKeywords.Using), expr);
		}

		/// <summary>
		/// Creates a <see cref="VtSetUsingClause"/> to be specified in a data type definition given an available full SET USING expression.
		/// </summary>
		/// <param name="tkset">A value that indicates an actual SET token.</param>
		/// <param name="tkusing">A value that indicates an actual USING token.</param>
		/// <param name="expr">A value that indicates an full SQL expression to tale part of the using clause object instance definition to be created.</param>
		protected virtual VtSetUsingClause CreateUsingClause(Token tkset, Token tkusing, SqlExpr expr)
		{
			// SET and USING are kept as two separate atoms, so either one can be null when the
			// grammar leaves it out.
			return new VtSetUsingClause(ToAtom(tkset, SqlAnsiKeywords.Set), ToAtom(tkusing, SqlAnsiKeywords.Using), expr);
		}

		/// <summary>
		/// Creates a <see cref="VtSetUsingColumnConstraint"/> to be specified in a data type definition given an available full SET USING expression.
		/// </summary>
		/// <param name="cndef">A value that indicates an actual constraint name definition.</param>
		/// <param name="usingClause">A value that indicates an actual USING clause to determined the set expression</param>
		protected virtual VtSetUsingColumnConstraint CreateSetUsingColumnConstraint(SqlConstraintNameDefinition cndef, VtSetUsingClause usingClause)
		{
			return new VtSetUsingColumnConstraint(cndef, usingClause);
		}

		/// <summary>
		/// Creates a description for inheriting privileges on a schema or tables and views in a schema based on the given privileges.
		/// </summary>
		/// <param name="include">A value that indicates the INCLUDE or EXCLUDE keyword</param>
		/// <param name="schema">An actual value that indingates if it is a SCHEMA keyword</param>
		/// <param name="privileges">An actual valur that indicates if it is a INHERIT PRIVILEGES keyword</param>
		protected virtual VtInheritedPrivileges CreateInheritedPrivileges(SqlIncludeExcludeKeyword include, Token schema, Token privileges)
		{
			return new VtInheritedPrivileges(include, ToAtom(schema, SqlAnsiKeywords.Schema), ToAtom(privileges, SqlAnsiKeywords.Privileges));
		}

		/// <summary>
		/// Creates a <see cref="VtKsafeOption"/> class instance to be specified in projection create-based statements.
		/// </summary>
		/// <param name="ksafe">A value that indicates the KSAFE keyword token.</param>
		/// <param name="intValue">A value that indicates an constant integer value type that initializes K-safe constraint option description.</param>
		/// <returns>A <see cref="VtKsafeOption"/> value instantiated.</returns>
		protected virtual VtKsafeOption CreateKsafeOption(Token ksafe, SqlSignedNumericLiteral intValue)
		{
			// The K-safety level is kept as the parsed signed literal. Its range is not checked
			// here.
			return new VtKsafeOption(ToAtom(ksafe, Keyword.Ksafe), intValue);
		}

		/// <summary>
		/// Creates a <see cref="VtAccessrankClause"/> based on an (ACCESSRANK &lt;CONSTANT&gt;) expression. 
		/// </summary>
		/// <param name="accessrank">A value that indicates an accessrank otoken.</param>
		/// <param name="intValue">A value that indicates an actual integer literal.</param>
		/// <returns>A <see cref="VtAccessrankClause"/> when specified accessrank token value.</returns>
		protected virtual VtAccessrankClause CreateAccessrankClause(Zenletia.Parsers.Coco.Token accessrank, Miberia.AnsiSql.AST.SqlSignedNumericLiteral intValue)
		{
			// The access rank value is stored as parsed. Sign and range are not checked here.
			return new VtAccessrankClause(ToAtom(accessrank, Keyword.Accessrank), intValue);
		}

		/// <summary>
		/// Creates a <see cref="VtEncodingClause"/> based on an (ENCODING &lt;VtEncodingKeywords&gt;) clause. 
		/// </summary>
		/// <param name="encoding">A value that indicates an encoding token.</param>
		/// <param name="encodingType">A value that indicates an actual encoding type value.</param>
		/// <returns>A <see cref="VtEncodingClause"/> when specified encoding token value.</returns>
		protected virtual VtEncodingClause CreateEncodingClause(Token encoding, Token encodingType)
		{
			// The ENCODING keyword and the encoding type are turned into atoms on their own. If
			// encodingType is null, the clause keeps a null type.
			return new VtEncodingClause(ToAtom(encoding, Keyword.Encoding), ToEncodingKeyword(encodingType));
		}

		protected virtual VtInheritedPrivilegesOption CreateInheritedPrivilegesOption(VtInheritedPrivileges inheritedPrivileges)
		{
			return new VtInheritedPrivilegesOption(inheritedPrivileges);
		}

		/// <summary>
		/// Creates a <see cref="VtAutoIncrementSequence"/> based on defined auto-increment clause expression. 
		/// </summary>
		/// <param name="autoIncrement">A value that indicates an AUTO_INCREMENT token.</param>
		/// <param name="expressions">A value that indicates a expressions to support auto-increment option.</param>
		/// <returns>A <see cref="VtAutoIncrementSequence"/> value instantiated when specified auto-increment clause</returns>
		protected virtual VtAutoIncrementSequence CreateAutoIncrementSequence(Token autoIncrement, SqlParenthesizedExpr expressions)
		{
			return new VtAutoIncrementSequence(ToAtom(autoIncrement, Keyword.Auto_Increment), expressions);
		}

		/// <summary>
		/// Creates a <see cref="VtGroupByClause"/> based on an GROUP BY expression.
		/// </summary>
		/// <param name="tkgroup">A value that indicates an group token.</param>
		/// <param name="tkby">A value that indicates a by token.</param>
		/// <param name="expr">A value that indicates SQL expression value type</param>
		protected virtual VtGroupByClause CreateGroupByClause(Token tkgroup, Token tkby, SqlExpr expr)
		{
			return new VtGroupByClause(ToAtom(tkgroup, SqlAnsiKeywords.Group), ToAtom(tkby, SqlAnsiKeywords.By), expr);
		}

		/// <summary>
		/// Creates a partitioning clause option value instance.
		/// </summary>
		/// <param name="tkpartition">A value that ndicates an PARTITION token</param>
		/// <param name="tkby">A value that indicates a By clause token</param>
		/// <param name="partitionExpr">A value that indicates a SQL expression</param>
		/// <param name="groupByClause">A value that indicates an option group by clause</param>
		/// <param name="activePartitionCountExpr">A value that indicates an option active partition count expression</param>
		protected virtual VtPartitionClauseOption CreatePartitionClauseOption(Token tkpartition, Token tkby, SqlExpr partitionExpr, VtGroupByClause groupByClause, SqlExpr activePartitionCountExpr)
		{
			// The GROUP BY clause and the active partition count may each be null when the
			// statement leaves them out. They are passed through unchanged.
			return new VtPartitionClauseOption(ToAtom(tkpartition, SqlAnsiKeywords.Partition), ToAtom(tkby, SqlAnsiKeywords.By), partitionExpr,
				groupByClause, activePartitionCountExpr);
		}

		/// <summary>
		/// Creates an active partition count expression 
		/// </summary>
		/// <param name="tkactivePartitionCount">A value  that indicates an ACTIVE_PARTITION token</param>
		/// <param name="intValue">A value that indicates a signed numberic literal</param>
		protected virtual VtActivePartitionCountExpr CreateActivePartitionCountExpression(Token tkactivePartitionCount, SqlSignedNumericLiteral intValue)
		{
			// The count literal is stored as written, and no bound is checked here.
			return new VtActivePartitionCountExpr(ToAtom(tkactivePartitionCount, Keyword.ActivePartitionCount), intValue);
		}

		/// <summary>
		/// Creates a <see cref="VtHashSegmentationClause"/> based on a SEGMENTED BY clause.
		/// </summary>
		/// <param name="tksegmented">A value that indicates an segmented keyword token</param>
		/// <param name="tkby">A value thatindicates a keyword token BY.</param>
		/// <param name="expression">A value that indicates an SQL expression who must be repeated after hash segmentation.</param>
		/// <param name="tkall">A value that indicates an ALL token</param>
		/// <param name="tknodes">A value that indicates a NODES token</param>
		/// <param name="offset">A value tht indicates a offset to be suppressed.</param>
		protected virtual VtHashSegmentationClause CreateHashSegmentationClause(Token tksegmented, Token tkby, SqlExpr expression, Token tkall, Token tknodes, SqlResultOffsetClause offset)
		{
			// ALL, NODES and the offset are optional. Each missing token becomes a null atom, so
			// SEGMENTED BY expr can stand alone.
			return new VtHashSegmentationClause(ToAtom(tksegmented, Keyword.Segmented), ToAtom(tkby, SqlAnsiKeywords.By),
				expression, ToAtom(tkall, SqlAnsiKeywords.All), ToAtom(tknodes, Keyword.Nodes), offset);
		}

		/// <summary>
		/// Creates an unsegmented clause expressiion by segmentation and all nodes token value specificities.
		/// </summary>
		/// <param name="tkunsegmented">A value that indicates an UNSEGMENTED token</param>
		/// <param name="tkall">A value that indicates an ALL token value</param>
		/// <param name="tknodes">A value that indicates an NODES token value</param>
		protected virtual VtUnsegmentedClause CreateUnsegmentedClause(Token tkunsegmented, Token tkall, Token tknodes)
		{
			// A null ALL or NODES token gives a null atom, so UNSEGMENTED may appear without the
			// ALL NODES suffix.
			return new VtUnsegmentedClause(ToAtom(tkunsegmented, Keyword.Unsegmented), ToAtom(tkall, SqlAnsiKeywords.All), ToAtom(tknodes, Keyword.Nodes));
		}

		/// <summary>
		/// Creates a segmentation spec instance who implements a projection sgmentation specification.
		/// </summary>
		/// <param name="segmentationSpec">A value that indicates a projeciton segmentation memeber.</param>
		protected virtual VtSegmentationSpecOption CreateSegmentationSpecOption(VtSegmentationSpec segmentationSpec)
		{
			return new VtSegmentationSpecOption(segmentationSpec);
		}

		/// <summary>
		/// Creates a Vt Long Varbinary type object based on an size range option.
		/// </summary>
		/// <param name="tklong">A value that indicates a LONG keyword token.</param>
		/// <param name="varbinary">A value that indicates a VARBINARY keyword token.</param>
		/// <param name="size"> A clausure of data type size</param>
		protected virtual VtLongVarbinaryType CreateLongVarbinaryType(Token tklong, Token varbinary, SqlDataTypeSize size)
		{
			// LONG and VARBINARY are kept as two atoms so their source positions stay apart. The
			// size can be null when none is written.
			return new VtLongVarbinaryType(ToAtom(tklong, SqlAnsiKeywords.Long), ToAtom(varbinary, SqlAnsiKeywords.Varbinary), size);
		}

		/// <summary>
		/// Creates a Vt Long Varchar type object based on an size range option.
		/// </summary>
		/// <param name="tklong">A value that indicates a LONG keyword token.</param>
		/// <param name="varchar">A value that indicates a VARCHAR keyword token.</param>
		/// <param name="size"> A clausure of data type size</param>
		protected virtual VtLongVarcharType CreateLongVarcharType(Token tklong, Token varchar, SqlDataTypeSize size)
		{
			// This has the same layout as the long varbinary type: two keyword atoms and an
			// optional size.
			return new VtLongVarcharType(ToAtom(tklong, SqlAnsiKeywords.Long), ToAtom(varchar, SqlAnsiKeywords.Varchar), size);
		}

		/// <summary>
		/// Creates a Vt REF CURSOR data type instance by a keyword value.
		/// </summary>
		/// <param name="kref">A o valu that indicates a REF CURSOR token value</param>
		/// <returns>A <see cref="VtRefCursorType"/> describing type with an specified kref.</returns>
		protected virtual VtRefCursorType CreateRefCursorType(Token kref)
		{
			return new VtRefCursorType(ToAtom(kref, Keyword.Refcursor));
		}

		/// <summary>
		/// Creates a Vt SMALLDATETIME data type instance by a keyword value.
		/// </summary>
		/// <param name="smallDate">A value that indicates a  SMALLDATETIME token value.</param>
		/// <param name="precision">A value that indicates an optional precision.</param>
		/// <returns>A <see cref="VtSmallDateTime"/> describing type wiith a given keyword</returns>
		protected virtual VtSmallDateTime CreateSmallDateTimeType(Token smallDate, SqlDataTypeSize precision)
		{
			// The precision is optional and is passed on as given.
			return new VtSmallDateTime(ToAtom(smallDate, Keyword.Smalldatetime), precision);
		}

		/// <summary>
		/// Creates complexType as a number of elements of basic datatypes or complex types 
		/// </summary>
		/// <param name="lbracket">A value that indicates a [ </param>
		/// <param name="dataType">A value that indicates a data type</param>
		/// <param name="comma">A value that may be either , or null  </param>
		/// <param name="maxElements">A value that indicates a numer of maximun elements</param>
		/// <param name="rbracket">A value that indicates a ] </param>
		/// <returns> A <see cref="VtComplexTypeDefinition"/> with a collection of elements of basic datatypes or complex types</returns>
		protected virtual VtComplexTypeDefinition CreateComplexTypeDefinition(Token lbracket, SqlDataType dataType, Token comma,
			SqlSignedNumericLiteral maxElements, Token rbracket)
		{
			// The comma is optional. When it is null, the comma atom is null, and the maximum
			// element count is expected to be absent too. The brackets use the ANSI punctuator
			// kinds, not the dialect ones.
			return new VtComplexTypeDefinition(
				ToAtom(lbracket, AnsiPunctuator.Lbracket),
				dataType,
				ToAtom(comma, AnsiPunctuator.Comma),
				maxElements,
				ToAtom(rbracket, AnsiPunctuator.Rbracket)
				);
		}

		#endregion
	}
}
