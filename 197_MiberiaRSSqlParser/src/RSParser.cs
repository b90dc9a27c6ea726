/*
 * Extends the PostgreSQL parser with the RS SQL dialect: it widens which tokens count as
 * identifiers and statement starts, adds reserved function names, and swaps in a scanner set for
 * standard-conforming strings. Most members are virtual factories that wrap tokens as typed
 * keyword, operator or punctuator atoms and assemble them with child nodes into RS AST nodes such
 * as COPY, PIVOT/UNPIVOT, datashare and ML function definitions. The two ToAtom overloads return
 * null for a null token, so optional clauses can be passed straight through.
 * SetReservedFunctionNames merges the RS reserved-name sets into the inherited collections after
 * the base has filled them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using static Miberia.AnsiSql.Parser.Tokens;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Parser;
using Miberia.RS.Sql.KeywordMapping;
using Miberia.RS.Sql.Ast;
using Zenletia.Common.AST;
using static Miberia.RS.Sql.Parser.Tokens;
using Keyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.RS.Sql.Parser
{
    public partial class RSParser : PgParser
    {
        /// <summary>
        /// Text that IsMlFuncLanguageName matches against a token, ignoring case, so "MLFUNC",
        /// "mlfunc" and "MlFunc" all match.
        /// </summary>
        private const string MlFuncLanguageName = "mlfunc";


        /// <summary>
        /// Token kinds that SetReservedFunctionNames merges into ReservedFunctionNames; it starts
        /// with only the COLLATE kind, and being virtual with a setter lets a subclass replace the
        /// set.
        /// </summary>
        protected virtual HashSet<int> RSReservedFunctionNames {
            get; set;
        } = new HashSet<int> { Miberia.AnsiSql.Parser.Tokens._COLLATE };

        // In addition to the PostgreSql keywords, those tokens identify allowed tokens for Redshift
        private HashSet<int> idents = new HashSet<int> {
            _ACCOUNT,
            _ADX,
            _APPROXIMATE,
            _ARN,
            _ASSUMEROLE,
            _AUTO,
            _AVRO,
            _BACKUP,
            _BETWEEN,
            _BINDING,       
            _BOTH,
            _BREAK,
            _BZIP2,
            _CANCEL,
            _CASE_INSENSITIVE,
            _CASE_SENSITIVE,
            _CLEANPATH,
            _COMPOUND,
            _CONJUNCTION,
            _CONNECT,
            _CONTINUE_HANDLER,
            _DATASHARE,
            _DATASHARES,
            _DEFLATE,
            _DELIMITED,
            _DESC,
            _DISTKEY,
            _DISTSTYLE,
            _ENABLE,
            _ENCODE,
            _END_,
            _EVEN,
            _EXIT,
            _EXIT_HANDLER,
            _EXPLAIN,
            _EXPLICIT,
            _EXTERNALID,
            _GB,
            _HLLSKETCH,
            _IAM_ROLE,
            _IGNORE_,
            _INPUTFORMAT,
            _INTERLEAVED,
            _INTERVAL,
            _KB,
            _LAMBDA,
            _LANGUAGE,
            _LEADING,
            _LINES,
            _LZOP,
            _MANAGEDBY,
            _MANIFEST,
            _MASKING,
            _MAX_BATCH_ROWS,
            _MAX_BATCH_SIZE,
            _MAXFILESIZE,
            _MB,
            _MODEL,
            _NAMESPACE,
            _NEW,
            _NONATOMIC,
            _NOT,
            _NULLS,
            _NVARCHAR,
            _OFF,
            _OFFLINE,
            Miberia.Pg.Sql.Parser.Tokens._OID,
            _OLD,
            _ORC,
            _ORDER,
            _OUTPUTFORMAT,
            _PARAMETERS,
            _PARQUET,
            _PARTITION,
            _PARTITIONED,
            _PARTITIONS,
            _PIVOT,
            _PROPERTIES,
            _PROVIDER,
            _PUBLICACCESSIBLE,
            _QUOTA,
            _RAW,
            _RCFILE,
            Miberia.Pg.Sql.Parser.Tokens._READ_ONLY,
            _REGION,
            _REPEAT,
            _RESPECT,
            _RETRY_TIMEOUT,
            _RLS,
            _ROWGROUPSIZE,
            _SAGEMAKER,
            _SCHEMA,
            _SEQUENCEFILE,
            _SERDE,
            _SERDEPROPERTIES,
            _SORTKEY,
            _START,
            Miberia.Pg.Sql.Parser.Tokens._STORED,
            _SUPER,
            _SYSDATE,
            _SYSLOG,
            _TABLE,
            _TB,
            _TERMINATED,
            _TEXTFILE,
            _TIMEOUT,
            _TIMESTAMP,
            _TRAILING,
            _TRAN,
            Miberia.Pg.Sql.Parser.Tokens._UNLIMITED,
            _UNLOAD,
            _UNNEST,
            _UNPIVOT,
            _UNRESTRICTED,
            _USER,
            _VARBYTE,
            _VIA,
            _WALLET,
            _WINDOW,
            _WITHOUT,
            _YES,
            _ZSTD,
        };

        /// <summary>
        /// String counterpart of RSReservedFunctionNames, merged into ReservedFunctionNamesValues;
        /// keep both sets in step when adding a name, so the kind-based and text-based checks
        /// agree.
        /// </summary>
        protected virtual HashSet<string> RSReservedFunctionNamesValues {
            get; set;
            
        } = new HashSet<string> { "COLLATE" };

        /// <summary>
        /// Passes the error-message customizer and the dynamic SQL flag to PgParser unchanged; both
        /// are optional and default to null and false.
        /// </summary>
        public RSParser(ISqlParsingErrorMessageCustomizer parsingErrorCustomizer = null, bool isDynamicSqlContext = false)
        : base(parsingErrorCustomizer, isDynamicSqlContext) { }

        /// <summary>
        /// A token can start SQL if it is a plain identifier, if its text is listed in
        /// SqlDataStartTokens, or if the PostgreSQL rules accept it; the checks short-circuit in
        /// that order.
        /// </summary>
        public override bool IsSqlStart(Token token) =>
            token.kind == _IDENT ||
            SqlDataStartTokens.Contains(token.val) ||
            base.IsSqlStart(token);

        /// <summary>
        /// Runs after the base has set up its collections, so UnionWith adds to the inherited names
        /// instead of replacing them; names already present are ignored as duplicates.
        /// </summary>
        protected override void SetReservedFunctionNames()
        {
            base.SetReservedFunctionNames();
            ReservedFunctionNames.UnionWith(RSReservedFunctionNames);
            ReservedFunctionNamesValues.UnionWith(RSReservedFunctionNamesValues);
        }

       

        /// <summary>
        /// Checks the RS token kinds in idents first, so any keyword listed there is accepted as an
        /// identifier even when the base parser would reject it.
        /// </summary>
        protected override bool IsIdent(Token token) =>
            idents.Contains(token.kind) || base.IsIdent(token);

        /// <summary>
        /// A null token gives false rather than an exception, and a token whose text is null also
        /// fails the ordinal case-insensitive comparison.
        /// </summary>
        protected virtual bool IsMlFuncLanguageName(Token token) =>
            token != null && string.Equals(MlFuncLanguageName, token.val, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Unlike CreateScanner, this sets no Flags on the new scanner.
        /// </summary>
        protected override Miberia.AnsiSql.Parser.Scanner GetScanner(Zenletia.Parsers.Coco.Buffer buffer) =>
            new Scanner(buffer);

        /// <summary>
        /// Assigning Flags here replaces whatever flags the scanner holds after construction with
        /// StandardConformingStrings alone.
        /// </summary>
        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Zenletia.Parsers.Coco.Buffer buffer) =>
            new Scanner(buffer) { Flags = Miberia.AnsiSql.Parser.Scanner.Flag.StandardConformingStrings };

        /// <summary>
        /// The COPY and FROM tokens become keyword atoms, and the option list is converted to a
        /// sequence for the node.
        /// </summary>
        protected virtual RSCopyFromLocation CreateCopyFromLocation(Token copy, SqlName target, RSCopyColumnList columns, Token from, Choice<SqlLiteral, SqlName> location, IList<IRSCopyOption> options) =>
            new RSCopyFromLocation(ToAtom(copy, Keyword.Copy_), target, columns, ToAtom(from, Keyword.From), location, options.ToSeq());

        /// <summary>
        /// ToCommaSeq pairs each column name with the comma that separates it from the next, so the
        /// parentheses and commas are kept in the tree.
        /// </summary>
        protected virtual RSCopyColumnList CreateCopyColumnList(Token lpar, IList<SqlName> columns,
            IList<Token> commas, Token rpar) =>
            new RSCopyColumnList(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                                ToCommaSeq(columns, commas),
                                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));

        /// <summary>
        /// The argument token is turned into a literal node through CreateLiteral, while FORMAT and
        /// AS become keyword atoms.
        /// </summary>
        protected virtual RSCopyFormat CreateCopyFormat(Token format, Token aas, RSDataFileTypeFormat typeFormat, Token argument) =>
            new RSCopyFormat(ToAtom(format, Keyword.Format), ToAtom(aas, Keyword.Aas), typeFormat, CreateLiteral(argument));

        /// <summary>
        /// Options are named by simple SQL names built from their keyword token rather than by
        /// keyword atoms.
        /// </summary>
        protected virtual SqlName CreateCopyOptionName(Token keyword) =>
            CreateSimpleName(keyword);

        protected virtual RSCopyOption CreateCopyOption(SqlName name, Token aas, SqlLiteral value) =>
            new RSCopyOption(name, ToAtom(aas, Keyword.Aas), value);

        /// <summary>
        /// A null token yields null, which lets callers pass optional tokens directly; otherwise
        /// the token text, the keyword kind and the metadata from CreateAtomMetadata form the atom.
        /// </summary>
        protected virtual RSKeyword ToAtom(Token? tk, RS.Sql.Ast.Keyword kind) => tk == null ? null : new RSKeyword(tk.val, kind, ref CreateAtomMetadata(tk));

        /// <summary>
        /// Same null handling as the keyword overload, but builds an operator atom.
        /// </summary>
        protected virtual RSOperator ToAtom(Token? tk, RS.Sql.Ast.Operator kind) => tk == null ? null : new RSOperator(tk.val, kind, ref CreateAtomMetadata(tk));

        /// <summary>
        /// Pairs a parsed statement with its terminating semicolon as a punctuator atom.
        /// </summary>
        protected virtual RSStat CreateLanguageStatement(ISqlStatement stat, Token semicolon) =>
        new RSStat(stat, ToAtom(semicolon, Miberia.AnsiSql.AST.Punctuator.Semicolon));

        /// <summary>
        /// The SERIALIZABLE or SNAPSHOT token is optional and is converted by
        /// ToSerializableOrSnapshotKeyword.
        /// </summary>
        protected virtual RSIsolationLevelAttribute CreateDatabaseIsolationLevelOption(Token isolationToken, Token levelToken, Token? serOrSnap) =>
        new RSIsolationLevelAttribute(ToAtom(isolationToken, Keyword.Isolation), ToAtom(levelToken, Keyword.Level), ToSerializableOrSnapshotKeyword(serOrSnap));

        /// <summary>
        /// The default-or-expression choice is passed through as built; only the IAM_ROLE token is
        /// wrapped here.
        /// </summary>
        protected virtual RSIamRoleClause CreateDatabaseIamRole(Token iamRoleToken, Choice<SqlKeyword, SqlLiteral, SqlName> defaultOrExpr) =>
        new RSIamRoleClause(ToAtom(iamRoleToken, Ast.Keyword.IamRole), defaultOrExpr);

        /// <summary>
        /// The constructor takes its arguments in a different order than this method: WITH and the
        /// permissions token come right after the name, before OF, and the account pair comes
        /// before NAMESPACE. Keep that order when adding parameters.
        /// </summary>
        protected virtual RSFromDatashareAttribute CreateFromDataShareOption(Token fromTk, Token ds, SqlName name,
            Token? ofTk, Token namesp, SqlLiteral? namespId, Token? withTk = null, Token? perm = null, Token? tkAccount = null, SqlLiteral accId = null) =>
        new RSFromDatashareAttribute(ToAtom(fromTk, Keyword.From), ToAtom(ds, Ast.Keyword.DataShare), name,
            withTk == null ? null : ToAtom(withTk, Keyword.With), perm == null ? null : ToAtom(perm, Ast.Keyword.Permissions),
            ToAtom(ofTk, Keyword.Of), tkAccount == null ? null : ToAtom(tkAccount, Ast.Keyword.Account), accId == null ? null : accId, ToAtom(namesp, Ast.Keyword.Namespace), namespId);
        
        /// <summary>
        /// Wraps FROM and ARN as keyword atoms; the ARN literal, schema attribute and optional IAM
        /// role clause are passed through unchanged.
        /// </summary>
        protected virtual RSFromARNAttribute CreateFromARNOption(Token fromTk, Token arn,
            SqlLiteral? arnName, RSCatalogSchemaAttribute sch, RSIamRoleClause? iamRole) =>
        new RSFromARNAttribute(ToAtom(fromTk, Keyword.From), ToAtom(arn, Ast.Keyword.Arn), arnName, sch, iamRole);

        /// <summary>
        /// The optional NO token goes second, after WITH and before DATA, matching its place in the
        /// source text.
        /// </summary>
        protected virtual RSCatalogSchemaAttribute CreateDatabaseCatalogSchema(Token withTk, Token data,
             Token cat, Token sch, SqlName? literal = null, Token? no = null) =>
        new RSCatalogSchemaAttribute(ToAtom(withTk, Keyword.With), no == null ? null : ToAtom(no, Keyword.No), ToAtom(data, Keyword.Data), ToAtom(cat, Keyword.Catalog), ToAtom(sch, Keyword.Schema), literal);

        /// <summary>
        /// Builds the WITH NO SCHEMA BINDING attribute from its four tokens in source order.
        /// </summary>
        protected virtual RSViewWith CreateViewWith(Token with, Token no, Token schema, Token binding)
        {
            return new RSViewWith(ToAtom(with, Keyword.With), ToAtom(no, Keyword.No), ToAtom(schema, Keyword.Schema), ToAtom(binding, Ast.Keyword.Binding));
        }

        /// <summary>
        /// The mapper translates the token into an RSContinueExitHandlerKeywords value; a null
        /// token gives null.
        /// </summary>
        protected virtual RSContinueExitHandlerKeyword ToContinueHandler(Token? tk) =>
            tk == null ? null
                       : new RSContinueExitHandlerKeyword(tk.val, mapper.GetKeyword<RSContinueExitHandlerKeywords>(tk, nameof(RSContinueExitHandlerKeywords)), ref CreateAtomMetadata(tk));


        /// <summary>
        /// Tries the RS type aliases first and falls back to the PostgreSQL aliases. For example, a
        /// token that is not an RS alias maps to the default value, and base.ToSqlTypeAlias handles
        /// it.
        /// </summary>
        protected override SqlTypeAliasKeywordBase ToSqlTypeAlias(Token tk)
        {
            var ret = mapper.GetKeyword<RSTypeAlias>(tk, nameof(RSTypeAlias));

            if (ret == default(RSTypeAlias))
                return base.ToSqlTypeAlias(tk);
            return new RSTypeAliasKeyword(tk.val, ret, ref CreateAtomMetadata(tk));
        }

        /// <summary>
        /// Converts the start options to a sequence and hands off to the shared CreateSelectBody.
        /// </summary>
        protected virtual SqlSelectBody CreateRSSelectBody(IList<ISqlSelectBodyStartOption> selectBodyStart, IList<SqlExpr> columns,
            IList<Token> commas, IList<SqlSelectBodyClause> selectBodyClauses)
            => CreateSelectBody(selectBodyStart.ToSeq(), columns, commas, selectBodyClauses);

        /// <summary>
        /// The row count is an already built literal expression; only TOP is wrapped here.
        /// </summary>
        protected virtual RSTopClause CreateRSTopClause(Token topKeyword, SqlLiteralExpr number)
            => new RSTopClause(ToAtom(topKeyword, Keyword.Top), number);

        /// <summary>
        /// Builds a node only when options holds at least one RSPivotUnpivotBody and returns null
        /// otherwise, including when options is null. For example, options [alias, body] produce a
        /// query node carrying both, while [alias] alone gives null.
        /// </summary>
        protected virtual RSPivotUnPivotQuery CreatePivotUnpivotQuery(SqlTableReference tableOrQuery,
            Token key, SqlIncludeExcludeNulls nullc, IList<ISqlTableFactorOption> options)
                => options?.FirstOrDefault(x => x is RSPivotUnpivotBody) is RSPivotUnpivotBody tbody 
                    ? new RSPivotUnPivotQuery(tableOrQuery, ToPivotUnpivotKeyword(key), nullc, options.ToSeq()) 
                    : null;

        /// <summary>
        /// Keeps the parentheses as punctuator atoms around the aggregate expression and the FOR
        /// and IN clauses.
        /// </summary>
        protected virtual RSPivotUnpivotBody CreatePivotUnpivotBody(Token lpar, SqlExpr expr, RSPivotingForClause forClause,
            RSPivotingInClause inClause, Token rpar) =>
            new RSPivotUnpivotBody(ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                                expr,
                                forClause,
                                inClause,
                                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));

        /// <summary>
        /// Wraps FOR as a keyword atom ahead of the pivoted column name.
        /// </summary>
        protected virtual RSPivotingForClause CreatePivotForClause(Token forKey, SqlName naming)
            => new RSPivotingForClause(ToAtom(forKey, Keyword.For), naming);

        /// <summary>
        /// Same comma-pairing as the COPY column list, with IN as a keyword atom in front.
        /// </summary>
        protected virtual RSPivotingInClause CreatePivotInClause(Token inKey, Token lpar, IList<SqlExpr> columns,
            IList<Token> commas, Token rpar) =>
            new RSPivotingInClause(ToAtom(inKey, Keyword.In),
                                ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
                                ToCommaSeq(columns, commas),
                                ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));


        /// <summary>
        /// Holds only the comma-separated expressions; no parentheses are stored in this node.
        /// </summary>
        protected virtual RSGeneratedAsIdentityBody CreateGeneratedAsIdentityBody(IList<SqlExpr> expr, IList<Token> commas) =>
            new RSGeneratedAsIdentityBody(ToCommaSeq(expr, commas));

        /// <summary>
        /// Passes null for the sixth argument and supplies the language clause as a one-element
        /// characteristic array in the last position, separate from the other characteristics.
        /// </summary>
        protected virtual SqlCreateFunction CreateMlFuncFunctionDefinition(
            SqlFunctionDefinitionStart function,
            SqlName name,
            SqlParameterList parameterList,
            SqlReturnsClause returnsClause,
            IList<ISqlRoutineCharacteristic> characteristics,
            SqlRoutineBody routineBody,
            SqlLanguageClause languageClause) =>
            CreateFunctionDefinition(function, name, parameterList, returnsClause, characteristics, null, routineBody, new ISqlRoutineCharacteristic[] { languageClause });

        /// <summary>
        /// Wraps the mlfunc token as an MlFunc keyword inside a language name node, then builds the
        /// clause through the base factory.
        /// </summary>
        protected virtual SqlLanguageClause CreateMlFuncLanguageClause(Token language, Token mlfunc) =>
            CreateLanguageClause(language,
                new RSMlFuncLanguageName(ToAtom(mlfunc, Ast.Keyword.MlFunc)));

        /// <summary>
        /// Both dollar-quote delimiters map to DoubleDollarSign, and the braces map to the Lbracket
        /// and Rbracket punctuator kinds; the properties keep their separating commas.
        /// </summary>
        protected virtual RSModelBindingRoutineBody CreateModelBindingDocument(Token dollarQuoteStart, Token lbrace, 
            IList<RSModelBindingProperty> properties, IList<Token> commas, Token rbrace, Token dollarQuoteEnd) =>
            new RSModelBindingRoutineBody(ToAtom(dollarQuoteStart, Miberia.AnsiSql.AST.Punctuator.DoubleDollarSign),
                                        ToAtom(lbrace, Miberia.AnsiSql.AST.Punctuator.Lbracket),
                                        ToCommaSeq(properties, commas),
                                        ToAtom(rbrace, Miberia.AnsiSql.AST.Punctuator.Rbracket),
                                        ToAtom(dollarQuoteEnd, Miberia.AnsiSql.AST.Punctuator.DoubleDollarSign));
    }
}
