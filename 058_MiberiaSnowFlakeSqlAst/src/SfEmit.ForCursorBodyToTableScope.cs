/*
 * Builds Snowflake SQL syntax-tree nodes through paired factory methods on the shared SfEmit
 * emitter. Each public method takes the node's meaningful parts and turns optional ones into
 * non-null values: a null sequence becomes an empty sequence, a nullable flag becomes an optional
 * token, and a possibly null node is wrapped through Option.New. It also creates the fixed keyword
 * and punctuator tokens, giving each one the same Comments value. It then hands every child, in
 * the node's own order, to an internal Create method, which only calls the node constructor.
 * Callers that already hold exact tokens, with their own comments, can use the internal Create
 * methods directly.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.JavaScript.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfEmit
    : Zenletia.Common.AST.Emit
    {
        /// <summary>
        /// Unlike most factories here, this one takes no Comments argument and adds no tokens, so
        /// the node holds only the cursor name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfForCursorBody ForCursorBody(
        SqlName cursorName)
        {
            return CreateForCursorBody(cursorName);
        }

        /// <summary>
        /// Forwards the cursor name unchanged to the node constructor; it does not check for null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfForCursorBody CreateForCursorBody(
        SqlName cursorName)
        {
            return new SfForCursorBody(cursorName);
        }

        /// <summary>
        /// Builds the range part of a FOR loop as an optional REVERSE keyword, the lower bound, TO,
        /// the upper bound and an optional BY step; the same comments value goes on both created
        /// keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfForRangeBody ForRangeBody(
        SqlExpr leftExpr,
        SqlExpr rightExpr,
        bool? reverse = null,
        SqlByExpr byExpr = null,
        Comments comments = default(Comments))
        {
            // A null reverse flag falls back to forRangeBodyReverseDefaultValue, so the REVERSE
            // token appears only when the chosen flag is true; for example reverse false gives an
            // empty Option even if that default is true.
            return CreateForRangeBody(
            
            #region reverse

            (reverse ?? forRangeBodyReverseDefaultValue) ? 
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Reverse, comments) : 
            Option<SqlKeyword>.Empty

            #endregion
            ,
            leftExpr,
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments),
            rightExpr,
            
            #region byExpr

            Option.New(byExpr)

            #endregion
            );
        }

        /// <summary>
        /// Takes the REVERSE and TO tokens as ready-made ANSI SqlKeyword values, so a caller
        /// building by hand must create them through SqlEmit rather than the Snowflake keyword set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfForRangeBody CreateForRangeBody(
        Option<SqlKeyword> reverse,
        SqlExpr leftExpr,
        SqlKeyword to,
        SqlExpr rightExpr,
        Option<SqlByExpr> byExpr)
        {
            return new SfForRangeBody(
            
            #region reverse

            reverse,

            #endregion
            leftExpr,
            to,
            rightExpr,
            
            #region byExpr

            byExpr
            
            #endregion
            );
        }

        /// <summary>
        /// Pairs a declaration with a FOR statement, with an optional statement for opening a
        /// cursor between them; no keyword tokens are created, so nothing here carries comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfForWithDeclarationStat ForWithDeclarationStat(
        ISqlStatement declaration,
        SqlForStatement forStatement,
        SqlStat openCursor = null)
        {
            // The public order is declaration, FOR statement, open-cursor, but the node stores the
            // open-cursor statement second, so the arguments are reordered here before being
            // passed on.
            return CreateForWithDeclarationStat(
            declaration,
            Option.New(openCursor),
            forStatement);
        }

        /// <summary>
        /// Expects the open-cursor slot already wrapped as an Option and placed between declaration
        /// and FOR statement, matching the constructor's order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfForWithDeclarationStat CreateForWithDeclarationStat(
        ISqlStatement declaration,
        Option<SqlStat> openCursor,
        SqlForStatement forStatement)
        {
            return new SfForWithDeclarationStat(
            declaration,
            openCursor,
            forStatement);
        }

        /// <summary>
        /// Builds a GET command from a stage name and a file, with optional path segments after the
        /// stage and optional trailing options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfGet Get(
        SfAtName stage, 
        ISfFile file, 
        Sequence<SfGetPathSegment> stagePath = null, 
        Sequence<SfGetOption> options = null, 
        Comments comments = default(Comments))
        {
            // The GET keyword comes from the Snowflake keyword set, not the ANSI one, which is why
            // CreateGet takes an SfKeyword; null path segments and null options each become an
            // empty Sequence so the node never holds a null list.
            return CreateGet(
            Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.Keyword(Miberia.SnowFlake.Sql.Ast.Keyword.Get, comments), 
            stage,
            
            #region stagePath

            stagePath ?? Sequence<SfGetPathSegment>.Empty,

            #endregion
            file,
            
            #region options

            options ?? Sequence<SfGetOption>.Empty
            
            #endregion
            );
        }

        /// <summary>
        /// Parameter order follows the GET statement's written form: keyword, stage, path segments,
        /// file, options; this differs from the public method, where file comes before the optional
        /// path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfGet CreateGet(
        SfKeyword get, 
        SfAtName stage, 
        Sequence<SfGetPathSegment> stagePath, 
        ISfFile file, 
        Sequence<SfGetOption> options)
        {
            return new SfGet(
            get,
            stage,
            stagePath,
            file,
            options);
        }

        /// <summary>
        /// Produces a one-token node holding the GLOBAL keyword; TableScope accepts it as its
        /// optional scope through the SfGlobalOrLocal type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfGlobal Global(Comments comments = default(Comments))
        {
            // The keyword is an ANSI SqlKeyword created through SqlEmit, and the comments argument
            // is attached to it.
            return CreateGlobal(
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Global, comments));
        }

        [ExcludeFromCodeCoverage]
        internal SfGlobal CreateGlobal(
        SqlKeyword global)
        {
            return new SfGlobal(
            global);
        }

        /// <summary>
        /// Counterpart of Global, producing a one-token node for the LOCAL keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfLocal Local(Comments comments = default(Comments))
        {
            // Uses the ANSI keyword set, so CreateLocal takes a SqlKeyword.
            return CreateLocal(
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Local, comments));
        }

        [ExcludeFromCodeCoverage]
        internal SfLocal CreateLocal(
        SqlKeyword local)
        {
            return new SfLocal(
            local);
        }

        /// <summary>
        /// Wraps an expression as IDENTIFIER(argument); the keyword and both parentheses are
        /// created here and all three carry the same comments value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfIdentifierName IdentifierName(
        SqlExpr argument,
        Comments comments = default(Comments))
        {
            // IDENTIFIER is a Snowflake keyword while the parentheses come from the ANSI
            // punctuator set, so the node mixes SfKeyword and SqlPunctuator children.
            return CreateIdentifierName(
            Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.Keyword(Miberia.SnowFlake.Sql.Ast.Keyword.Identifier, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
            argument,
            Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments)
            );
        }

        /// <summary>
        /// Takes the four children in source order: keyword, left parenthesis, argument, right
        /// parenthesis.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfIdentifierName CreateIdentifierName(
        SfKeyword identifier,
        SqlPunctuator lpar,
        SqlExpr argument,
        SqlPunctuator rpar)
        {
            return new SfIdentifierName(
            identifier,
            lpar,
            argument,
            rpar);
        }

        /// <summary>
        /// Builds IF (condition) THEN statements, optional ELSEIF branches, an optional ELSE, and
        /// END IF; only the condition is required.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfIfStatement IfStatement(
        SqlExpr conditionalExpression,
        Sequence<ISqlStatement> statements = null,
        Sequence<SqlElseIf> elseIf = null,
        SqlElse @else = null,
        Comments comments = default(Comments))
        {
            // Creates seven tokens here, all carrying the same comments value. IF is emitted
            // twice, once to open the statement and once after END to close it. Null statement and
            // ELSEIF lists become empty sequences, so IfStatement(cond) yields a node with zero
            // statements and zero branches.
            return CreateIfStatement(
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.If, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
            conditionalExpression,
            Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Then, comments),
            
            #region statements

            statements ?? Sequence<ISqlStatement>.Empty,

            #endregion
            
            #region elseIf

            elseIf ?? Sequence<SqlElseIf>.Empty,

            #endregion
            
            #region @else

            Option.New(@else),

            #endregion
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.End_, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.If, comments));
        }

        /// <summary>
        /// The second IF keyword is a separate parameter, if2, so a hand-built node can give the
        /// closing IF its own comments apart from the opening one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfIfStatement CreateIfStatement(
        SqlKeyword @if,
        SqlPunctuator lpar,
        SqlExpr conditionalExpression,
        SqlPunctuator rpar,
        SqlKeyword then,
        Sequence<ISqlStatement> statements,
        Sequence<SqlElseIf> elseIf,
        Option<SqlElse> @else,
        SqlKeyword end_,
        SqlKeyword if2)
        {
            return new SfIfStatement(
            @if,
            lpar,
            conditionalExpression,
            rpar,
            then,
            statements,
            elseIf,
            @else,
            end_,
            if2);
        }

        /// <summary>
        /// Prefixes a declaration item with the Snowflake LET keyword to form an inline
        /// declaration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfInlineDeclaration InlineDeclaration(
        ISqlDeclarationItem declaration,
        Comments comments = default(Comments))
        {
            return CreateInlineDeclaration(
            Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.Keyword(Miberia.SnowFlake.Sql.Ast.Keyword.Let, comments),
            declaration);
        }

        [ExcludeFromCodeCoverage]
        internal SfInlineDeclaration CreateInlineDeclaration(
        SfKeyword let,
        ISqlDeclarationItem declaration)
        {
            return new SfInlineDeclaration(
            let,
            declaration);
        }

        /// <summary>
        /// Builds a LIST command over a stage path expression, with an optional pattern given as a
        /// name-and-value pair.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfList List(
        SqlExpr stagePath,
        SqlNameExprValue patternOption = null,
        Comments comments = default(Comments))
        {
            // LIST uses the Snowflake keyword set; the pattern is passed through Option.New so an
            // omitted pattern still fills the optional slot.
            return CreateList(
            Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.Keyword(Miberia.SnowFlake.Sql.Ast.Keyword.List, comments),
            stagePath,
            
            #region patternOption

            Option.New(patternOption)
            
            #endregion
            );
        }

        [ExcludeFromCodeCoverage]
        internal SfList CreateList(
        SfKeyword list,
        SqlExpr stagePath,
        Option<SqlNameExprValue> patternOption)
        {
            return new SfList(
            list,
            stagePath,
            patternOption);
        }

        /// <summary>
        /// Builds the MAX_DATA_EXTENSION_TIME_IN_DAYS = days setting; the literal is stored as
        /// given, and no check is made on its value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfMaxDataExtensionTime MaxDataExtensionTime(
        SqlLiteral days,
        Comments comments = default(Comments))
        {
            // The setting name is a Snowflake keyword while the equals sign is an ANSI Operator
            // token, and both receive the same comments value.
            return CreateMaxDataExtensionTime(
            Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.Keyword(Miberia.SnowFlake.Sql.Ast.Keyword.MaxDataExtensionTimeInDays, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments),
            days);
        }

        [ExcludeFromCodeCoverage]
        internal SfMaxDataExtensionTime CreateMaxDataExtensionTime(
        SfKeyword maxDataExtensionTimeInDays,
        SqlOperator equal,
        SqlLiteral days)
        {
            return new SfMaxDataExtensionTime(
            maxDataExtensionTimeInDays,
            equal,
            days);
        }

        /// <summary>
        /// Wraps a name-and-value pair as a GET option, so it can be placed in the options sequence
        /// that Get accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfNameExprGetOption NameExprGetOption(
        SqlNameExprValue value)
        {
            return CreateNameExprGetOption(
            value);
        }

        [ExcludeFromCodeCoverage]
        internal SfNameExprGetOption CreateNameExprGetOption(
        SqlNameExprValue value)
        {
            return new SfNameExprGetOption(
            value);
        }

        /// <summary>
        /// Same wrapping as NameExprGetOption but produces the PUT option type, so the same pair
        /// can be used in the options sequence that Put accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfNameExprPutOption NameExprPutOption(
        SqlNameExprValue value)
        {
            return CreateNameExprPutOption(
            value);
        }

        [ExcludeFromCodeCoverage]
        internal SfNameExprPutOption CreateNameExprPutOption(
        SqlNameExprValue value)
        {
            return new SfNameExprPutOption(
            value);
        }

        /// <summary>
        /// Builds name(content) for an object-construct call; the caller supplies the function-name
        /// keyword, and only the parentheses are created here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfObjectConstruct ObjectConstruct(
        SfObjectConstructKeyword name,
        ISqlJsonObjectContent jsonObjectContent,
        Comments comments = default(Comments))
        {
            // Both parentheses come from the ANSI punctuator set and carry the comments value; the
            // name keyword keeps whatever comments it was built with.
            return CreateObjectConstruct(
            name,
            Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
            jsonObjectContent,
            Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal SfObjectConstruct CreateObjectConstruct(
        SfObjectConstructKeyword name,
        SqlPunctuator lpar,
        ISqlJsonObjectContent jsonObjectContent,
        SqlPunctuator rpar)
        {
            return new SfObjectConstruct(
            name,
            lpar,
            jsonObjectContent,
            rpar);
        }

        /// <summary>
        /// Builds a key, value entry: the comma between the two expressions is created here and
        /// carries the comments value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfObjectConstructEntry ObjectConstructEntry(
        SqlExpr key,
        SqlExpr value,
        Comments comments = default(Comments))
        {
            // Neither expression is checked, so the entry holds exactly the key and value objects
            // that were passed in.
            return CreateObjectConstructEntry(
            key,
            Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments),
            value);
        }

        [ExcludeFromCodeCoverage]
        internal SfObjectConstructEntry CreateObjectConstructEntry(
        SqlExpr key,
        SqlPunctuator comma,
        SqlExpr value)
        {
            return new SfObjectConstructEntry(
            key,
            comma,
            value);
        }

        /// <summary>
        /// Builds a routine parameter where only the data type is required; name, mode and default
        /// clause are each optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfParameterDeclaration ParameterDeclaration(
        ISqlDataType dataType,
        SqlName name = null,
        ISqlParameterMode parameterMode = null,
        ISqlParameterDefaultValue defaultClause = null)
        {
            // The parameter list puts dataType first because it is the only required argument, but
            // the node orders name, mode, data type, default, so the arguments are rearranged
            // here.
            return CreateParameterDeclaration(
            
            #region name

            Option.New(name),

            #endregion
            
            #region parameterMode

            Option.New(parameterMode),

            #endregion
            dataType,
            
            #region defaultClause

            Option.New(defaultClause)
            
            #endregion
            );
        }

        /// <summary>
        /// Expects name and mode as Options ahead of the data type, which matches the constructor's
        /// field order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfParameterDeclaration CreateParameterDeclaration(
        Option<SqlName> name,
        Option<ISqlParameterMode> parameterMode,
        ISqlDataType dataType,
        Option<ISqlParameterDefaultValue> defaultClause)
        {
            return new SfParameterDeclaration(
            
            #region name

            name,

            #endregion
            
            #region parameterMode

            parameterMode,

            #endregion
            dataType,
            
            #region defaultClause

            defaultClause
            
            #endregion
            );
        }

        /// <summary>
        /// Joins two statements with the Snowflake pipe punctuator, with the source statement on
        /// the left and the consumer on the right.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfPipeStatement PipeStatement(
        SqlStat source, 
        SqlStat consumer,
        Comments comments = default(Comments))
        {
            // The pipe token is taken from the Snowflake punctuator set, which is why
            // CreatePipeStatement takes an SfPunctuator rather than a SqlPunctuator.
            return CreatePipeStatement(
            source,
            Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.Punctuator(Miberia.SnowFlake.Sql.Ast.Punctuator.Pipe, comments),
            consumer);
        }

        [ExcludeFromCodeCoverage]
        internal SfPipeStatement CreatePipeStatement(
        SqlStat source, 
        SfPunctuator pipe,
        SqlStat consumer)
        {
            return new SfPipeStatement(
            source,
            pipe,
            consumer);
        }

        /// <summary>
        /// Builds a procedure body written in JavaScript: AS, an opening double-dollar delimiter,
        /// the program and a closing double-dollar delimiter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfProcedureJsBody ProcedureJsBody(
        JSProgram procedureBody = null,
        Comments comments = default(Comments))
        {
            // AS is an ANSI keyword while both delimiters are Snowflake punctuators. A null
            // program is replaced by one built from JSEmit.Instance.Program(null), so the node
            // never holds a null body.
            return CreateProcedureJsBody(
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments),
            Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.Punctuator(Miberia.SnowFlake.Sql.Ast.Punctuator.OpeningDoubleDollarSign, comments),
            procedureBody ?? Zenletia.JavaScript.AST.JSEmit.Instance.Program(null),
            Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.Punctuator(Miberia.SnowFlake.Sql.Ast.Punctuator.ClosingDoubleDollarSign, comments)
            );
        }

        [ExcludeFromCodeCoverage]
        internal SfProcedureJsBody CreateProcedureJsBody(
        SqlKeyword aas,
        SfPunctuator openingDoubleDollarSign,
        JSProgram procedureBody,
        SfPunctuator closingDoubleDollarSign)
        {
            return new SfProcedureJsBody(
            aas,
            openingDoubleDollarSign,
            procedureBody,
            closingDoubleDollarSign
            );
        }

        /// <summary>
        /// Builds a PUT command from a file and a stage name, with optional trailing options; the
        /// file comes before the stage, the reverse of Get.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfPut Put(
        ISfFile file,
        SfAtName stage,
        Sequence<SfPutOption> options = null,
        Comments comments = default(Comments))
        {
            // PUT uses the Snowflake keyword set, and a null options argument becomes an empty
            // Sequence.
            return CreatePut(
            Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.Keyword(Miberia.SnowFlake.Sql.Ast.Keyword.Put, comments),
            file,
            stage,
            
            #region options

            options ?? Sequence<SfPutOption>.Empty

            #endregion
            );
        }

        [ExcludeFromCodeCoverage]
        internal SfPut CreatePut(
        SfKeyword put,
        ISfFile file,
        SfAtName stage,
        Sequence<SfPutOption> options)
        {
            return new SfPut(
            put,
            file,
            stage,
            options);
        }

        /// <summary>
        /// Wraps any top-level script element as a query node; no tokens are added and no comments
        /// are attached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfQuery Query(
        IScriptTopLevelElement statement)
        {
            return CreateQuery(
            statement);
        }

        [ExcludeFromCodeCoverage]
        internal SfQuery CreateQuery(
        IScriptTopLevelElement statement)
        {
            return new SfQuery(
            statement);
        }

        /// <summary>
        /// Builds RAISE with an optional exception name; with no name the node holds just the
        /// keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfRaise Raise(
        SqlName name = null,
        Comments comments = default(Comments))
        {
            // The RAISE keyword comes from the Snowflake set, and the name slot is filled through
            // Option.New.
            return CreateRaise(
            Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.Keyword(Miberia.SnowFlake.Sql.Ast.Keyword.Raise, comments),
            
            #region name

            Option.New(name)

            #endregion
            );
        }

        [ExcludeFromCodeCoverage]
        internal SfRaise CreateRaise(
        SfKeyword raise,
        Option<Miberia.AnsiSql.AST.SqlName> name)
        {
            return new SfRaise(
            raise,
            name);
        }

        /// <summary>
        /// Builds a result-set declaration: the name, the RESULTSET keyword, an optional
        /// declaration mode and an optional query.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfResultsetDeclaration ResultsetDeclaration(
        SqlName name,
        SfVariableDeclarationMode mode = null,
        SqlSetQuery query = null,
        Comments comments = default(Comments))
        {
            // The keyword is placed after the name, so the node follows the name-then-type order
            // of a declaration.
            return CreateResultsetDeclaration(
            name,
            Miberia.SnowFlake.Sql.Ast.SfEmit.Instance.Keyword(Miberia.SnowFlake.Sql.Ast.Keyword.Resultset, comments),
            
            #region mode

            Option.New(mode),

            #endregion
            
            #region query

            Option.New(query)
            
            #endregion
            );
        }

        [ExcludeFromCodeCoverage]
        internal SfResultsetDeclaration CreateResultsetDeclaration(
        SqlName name,
        SfKeyword resultset,
        Option<SfVariableDeclarationMode> mode,
        Option<SqlSetQuery> query)
        {
            return new SfResultsetDeclaration(
            
            #region name

            name,

            #endregion
            
            #region resultset

            resultset,

            #endregion
            
            #region mode

            mode,

            #endregion
            
            #region query

            query
            
            #endregion
            );
        }

        /// <summary>
        /// Builds [WITH] ROW ACCESS POLICY name ON (columns); the policy name is required, and the
        /// WITH prefix and column list are optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfRowAccessPolicy RowAccessPolicy(
        SqlName policyName,
        bool? with = null,
        SqlColumnNameList columnNames = null,
        Comments comments = default(Comments))
        {
            // A null with flag falls back to rowAccessPolicyWithDefaultValue to decide whether the
            // WITH token appears. A null column list is replaced by
            // SqlEmit.Instance.ColumnNameList(null), so the node always holds a list object. All
            // five keywords created here share the comments value.
            return CreateRowAccessPolicy(

            #region with

            (with ?? rowAccessPolicyWithDefaultValue) ? 
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments) : 
            Option<SqlKeyword>.Empty,

            #endregion
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Row, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Access, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Policy, comments),
            policyName,
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
            
            #region columnNames

            columnNames ?? SqlEmit.Instance.ColumnNameList(null)
            
            #endregion
            );
        }

        /// <summary>
        /// WITH is the only optional child; ROW, ACCESS, POLICY and ON are required tokens supplied
        /// separately.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfRowAccessPolicy CreateRowAccessPolicy(
        Option<SqlKeyword> with,
        SqlKeyword row,
        SqlKeyword access,
        SqlKeyword policy,
        SqlName policyName,
        SqlKeyword on,
        SqlColumnNameList columnNames)
        {
            return new SfRowAccessPolicy(
            with,
            row,
            access,
            policy,
            policyName,
            on,
            columnNames);
        }

        /// <summary>
        /// Builds a SHOW PRIMARY KEYS IN DATABASE statement; it takes no operands, so the only
        /// input is the comments copied to all five keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfShowPrimaryKeysStatement ShowPrimaryKeysStatement(
        Comments comments = default(Comments))
        {
            return CreateShowPrimaryKeysStatement(
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Show, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Primary, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Keys, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Database, comments)
            );
        }

        /// <summary>
        /// Each of the five keywords is a separate parameter, so a hand-built node can give each
        /// one its own comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfShowPrimaryKeysStatement CreateShowPrimaryKeysStatement(
        SqlKeyword show,
        SqlKeyword primary,
        SqlKeyword keys,
        SqlKeyword @in,
        SqlKeyword database)
        {
            return new SfShowPrimaryKeysStatement(
            show,
            primary,
            keys,
            @in,
            database
            );
        }

        /// <summary>
        /// Builds SHOW followed by a caller-supplied object-kind keyword; only SHOW is created
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfShowStatement ShowStatement(
        SfShowObjectKindKeyword objectKind,
        Comments comments = default(Comments))
        {
            return CreateShowStatement(
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Show, comments),
            objectKind);
        }

        [ExcludeFromCodeCoverage]
        internal SfShowStatement CreateShowStatement(
        SqlKeyword show,
        SfShowObjectKindKeyword objectKind)
        {
            return new SfShowStatement(
            show,
            objectKind);
        }

        /// <summary>
        /// Wraps a language-name keyword as a node; the keyword is passed in, so no comments are
        /// attached here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfSpecificLanguague SpecificLanguague(
        SfLanguagueNameKeyword keyword)
        {
            return CreateSpecificLanguague(
            keyword);
        }

        [ExcludeFromCodeCoverage]
        internal SfSpecificLanguague CreateSpecificLanguague(
        SfLanguagueNameKeyword keyword)
        {
            return new SfSpecificLanguague(
            keyword);
        }

        /// <summary>
        /// Wraps any statement with an optional terminating semicolon.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfStat Stat(
        ISqlStatement stat,
        bool? semicolon = null,
        Comments comments = default(Comments))
        {
            // A null semicolon flag falls back to statSemicolonDefaultValue. For example, Stat(s,
            // false) yields an empty Option even when that default is true, and Stat(s, true)
            // always adds the semicolon token with the comments attached.
            return CreateStat(
            stat,
            
            #region semicolon

            (semicolon ?? statSemicolonDefaultValue) ? 
            SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon, comments) : 
            Option<SqlPunctuator>.Empty);
            
            #endregion
        }

        [ExcludeFromCodeCoverage]
        internal SfStat CreateStat(
        ISqlStatement stat,
        Option<SqlPunctuator> semicolon)
        {
            return new SfStat(
            stat,
            
            #region semicolon

            semicolon
            
            #endregion
            );
        }

        /// <summary>
        /// Builds a call to a system function named by a keyword, with an argument list that can be
        /// left out.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfSystemFunctionCall SystemFunctionCall(
        SfSystemFunctionNameKeyword function,
        SqlArgumentList argumentList = null)
        {
            // A null argument list is replaced by SqlEmit.Instance.ArgumentList(null), so the call
            // node always holds a list object.
            return CreateSystemFunctionCall(
            function,
            
            #region argumentList

            argumentList ?? Miberia.AnsiSql.AST.SqlEmit.Instance.ArgumentList(null)
            
            #endregion
            );
        }

        [ExcludeFromCodeCoverage]
        internal SfSystemFunctionCall CreateSystemFunctionCall(
        SfSystemFunctionNameKeyword function,
        SqlArgumentList argumentList)
        {
            return new SfSystemFunctionCall(
            function,
            argumentList);
        }

        /// <summary>
        /// Builds the TEMPORARY keyword with an optional GLOBAL or LOCAL node in front of it, such
        /// as one from Global or Local.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfTableScope TableScope(
        SfGlobalOrLocal scope = null, 
        Comments comments = default(Comments))
        {
            // Only TEMPORARY is created here and given the comments value; a supplied scope node
            // keeps the tokens it was built with.
            return CreateTableScope(
            Option.New(scope),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Temporary, comments));
        }

        /// <summary>
        /// Scope comes before TEMPORARY, matching the written order, for example GLOBAL TEMPORARY.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfTableScope CreateTableScope(
        Option<SfGlobalOrLocal> scope,
        SqlKeyword temporary)
        {
            return new SfTableScope(
            scope,
            temporary);
        }
    }
}
