/*
 * Builds syntax-tree nodes for dialect SQL constructs such as table functions, TRYCAST, UNNEST,
 * window UDFs and the XML functions (XMLAGG, XMLELEMENT, XMLFOREST, XMLPARSE, XMLQUERY,
 * XMLSERIALIZE) as part of the partial TdEmit factory. Most constructs come in pairs: a public
 * method takes only the semantic parts plus an optional Comments value, creates the fixed keyword,
 * operator and parenthesis tokens itself, and hands everything to an internal Create method. That
 * Create method passes the finished pieces unchanged to the node constructor, in the order they
 * appear in the SQL text. Dialect keywords come from Instance, while ANSI keywords, punctuators
 * and the dot operator come from SqlEmit.Instance. The only shared state read here is the set of
 * DefaultValue fields that decide whether optional NAME and comma tokens are emitted.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdEmit : Emit
    {
        /// <summary>
        /// Unlike the other builders here, this one has no public companion in this part of the
        /// class, so the caller must supply every token already built, including the RETURNS
        /// keyword, both parentheses and the comma-separated returns elements; sysfnlib is an
        /// Option because the library prefix before the split function is optional.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdSplitToTable CreateSplitToTable(Option<TdSysfnlib> sysfnlib, TdKeyword strtok_split_to_table, SqlExpr values, SqlKeyword returns, SqlPunctuator lpar, Sequence<TdReturnsElements, SqlComma> returnsElements, SqlPunctuator rpar)
        {
            // Arguments reach the constructor in the same order they are received, which follows
            // the token order in the SQL text: optional prefix, function keyword, values
            // expression, RETURNS, then the parenthesised element list.
            return new TdSplitToTable(sysfnlib, strtok_split_to_table, values, returns, lpar, returnsElements, rpar);
        }


        /// <summary>Creates a new <c>SYSFNLIB</c> keyword</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdSysfnlib Sysfnlib(Comments comments = default)
        {
            // Produces the two-token prefix made of the dialect SYSFNLIB keyword and an ANSI dot
            // operator; both tokens receive the same comments value, so a caller passing comments
            // gets them attached to each token rather than to the node as a whole.
            return CreateSysfnlib(Instance
                .Keyword(Miberia.T12Data.Sql.Ast.Keyword.Td_sysfnlib
                    , comments),
                SqlEmit.Instance
                .Operator(global::Miberia.AnsiSql.AST.Operator.Dot
                    , comments));
        }
        /// <summary>Creates a new <see cref="TdSysfnlib"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdSysfnlib CreateSysfnlib(
            TdKeyword td_sysfnlib
            , SqlOperator dot)
        {
            // Pure pass-through; no validation is done here, so callers of this internal overload
            // decide which keyword and operator actually appear in the node.
            return new TdSysfnlib(td_sysfnlib
                , dot);
        }


        /// <summary>Creates a new <see cref="TdSysFnLibDot"/> node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdSysFnLibDot SysFnLibDot(Comments comments = default)
        {
            // Builds exactly the same keyword and dot pair as Sysfnlib above but wraps it in a
            // TdSysFnLibDot node; the two node types are not interchangeable, and UnnestFunction
            // below accepts only this one.
            return CreateSysFnLibDot(Instance.Keyword(
                    Miberia.T12Data.Sql.Ast.Keyword.Td_sysfnlib
                    , comments),
                SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Dot
                    , comments));
        }
        /// <summary>Creates a new <see cref="TdSysFnLibDot"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdSysFnLibDot CreateSysFnLibDot(
            TdKeyword td_sysfnlib
            , SqlOperator dot)
        {
            // Keeps the keyword and operator in source order so the node reproduces the prefix
            // followed by the dot.
            return new TdSysFnLibDot(td_sysfnlib
                , dot);
        }


        /// <summary>Creates a new <see cref="TdSysLibDot"/> node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdSysLibDot SysLibDot(Comments comments = default)
        {
            // Same shape as SysFnLibDot, but the keyword is the dialect TdSyslib keyword, so this
            // produces the shorter system-library prefix followed by a dot.
            return CreateSysLibDot(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.TdSyslib, comments),
                SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Dot, comments));
        }
        /// <summary>Creates a new <see cref="TdSysLibDot"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdSysLibDot CreateSysLibDot(TdKeyword tdSyslib, SqlOperator dot)
        {
            // Constructor argument order mirrors the text: library keyword first, then the dot
            // operator.
            return new TdSysLibDot(tdSyslib, dot);
        }


        /// <summary>Creates a new <see cref="TdTableFunction"/> node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdTableFunction TableFunction(SqlExpr function, Sequence<ITdTableFunctionOption> options = null, SqlAsClause asClause = null, TdColumnNamesSequence columnNamesSequence = null,Comments comments = default)
        {
            // Emits TABLE and the parentheses around the function expression; a null options
            // argument becomes Sequence.Empty, so the node always holds a sequence, while the
            // alias and column-name list are wrapped with Option.New like every other optional
            // clause in this file.
            return CreateTableFunction(SqlEmit.Instance.Keyword(
                Miberia.AnsiSql.AST.Keyword.Table
                , comments),
            SqlEmit.Instance.Punctuator(
                Punctuator.Lpar
                , comments),
            function,
            options ?? Sequence<ITdTableFunctionOption>.Empty,
            SqlEmit.Instance.Punctuator(
                Punctuator.Rpar
                , comments),
            Option.New(asClause),
            Option.New(columnNamesSequence));
        }
        /// <summary>Creates a new <see cref="TdTableFunction"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdTableFunction CreateTableFunction(
            SqlKeyword table
            , SqlPunctuator lpar
            , SqlExpr function
            , Sequence<ITdTableFunctionOption> options
            , SqlPunctuator rpar
            , Option<SqlAsClause> asClause
            , Option<TdColumnNamesSequence> columnNamesSequence)
        {
            // Argument order is table keyword, left parenthesis, function, options, right
            // parenthesis, then the optional AS clause and column names, matching the order the
            // clauses follow the closing parenthesis in the text.
            return new TdTableFunction(table
                , lpar
                , function
                , options
                , rpar
            , asClause
            , columnNamesSequence);
        }


        /// <summary>Creates a new <see cref="TdTryCast"/> node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdTryCast TryCast(SqlExpr instring, SqlDataType type, Comments comments = default)
        {
            // Lays out TRYCAST ( instring AS type ) by making the dialect TRYCAST keyword, the
            // ANSI AS keyword and both parentheses, so the caller only supplies the value being
            // cast and the target type.
            return CreateTryCast(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.TryCast, comments),
                SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments),
                instring,
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments),
                type,
                SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
        }
        /// <summary>Creates a new <see cref="TdTryCast"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdTryCast CreateTryCast(TdKeyword tryCast, SqlPunctuator lpar, SqlExpr instring, SqlKeyword aas,
            SqlDataType type, SqlPunctuator rpar)
        {
            // The AS keyword is stored as its own child between the expression and the data type,
            // so changing the order of these parameters would change the emitted text.
            return new TdTryCast(tryCast, lpar, instring, aas, type, rpar);
        }


        /// <summary>Creates a new <see cref="TdUDF"/> node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdUDF UDF(SqlFunctionExpr function, Choice<TdReturnsStyleClause, SqlReturnsClause> returns)
        {
            // No tokens are created here; the returns part is a Choice, so the caller picks either
            // the dialect returns-style clause or the standard RETURNS clause and the node stores
            // whichever was given.
            return CreateUDF(function, returns);
        }
        /// <summary>Creates a new <see cref="TdUDF"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdUDF CreateUDF(SqlFunctionExpr function, Choice<TdReturnsStyleClause, SqlReturnsClause> returns)
        {
            // Straight forwarding to the constructor with the function expression first and the
            // returns clause second.
            return new TdUDF(function, returns);
        }


        /// <summary>Creates a new <see cref="TdUnnestFunction"/> node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdUnnestFunction UnnestFunction(TdSysFnLibDot sysfnlibDot = null,
            SqlArgumentList argList = null, SqlWithOrdinality withOrdinality = null, Comments comments = default)
        {
            // Always emits the ANSI UNNEST keyword; the optional library prefix and WITH
            // ORDINALITY are wrapped with Option.New, and a null argument list is replaced by an
            // empty one from SqlEmit.Instance.ArgumentList(), so UNNEST is always followed by an
            // argument list node.
            return CreateUnnestFunction(
                Option.New(sysfnlibDot),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Unnest, comments),
                argList ?? SqlEmit.Instance.ArgumentList(),
                Option.New(withOrdinality));
        }
        /// <summary>Creates a new <see cref="TdUnnestFunction"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdUnnestFunction CreateUnnestFunction(Option<TdSysFnLibDot> sysfnlibDot,
            SqlKeyword unnest, SqlArgumentList argList, Option<SqlWithOrdinality> withOrdinality)
        {
            // The argument list is required at this level, unlike the prefix and ordinality
            // clause, which is why the public method fills in a default when none is passed.
            return new TdUnnestFunction(sysfnlibDot, unnest, argList, withOrdinality);
        }


        /// <summary>Creates a new <see cref="TdUsingPhase"/> node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdUsingPhase UsingPhase(SqlLiteral quotedString, Comments comments = default)
        {
            // Builds USING PHASE ( quotedString ): USING and the parentheses are ANSI tokens,
            // PHASE is a dialect keyword; the literal is stored as given, with no check that it is
            // quoted.
            return CreateUsingPhase(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments),
                Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Phase, comments),
                SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments),
                quotedString,
                SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
        }
        /// <summary>Creates a new <see cref="TdUsingPhase"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdUsingPhase CreateUsingPhase(SqlKeyword @using, TdKeyword phase, SqlPunctuator lpar,
            SqlLiteral quotedString,
            SqlPunctuator rpar)
        {
            // Five children in text order; the @ prefix only lets the C# keyword using serve as a
            // parameter name.
            return new TdUsingPhase(@using, phase, lpar, quotedString, rpar);
        }


        /// <summary>Creates a new <see cref="TdNameOnOption"/> node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdNameOnOption NameOnOption(
            SqlName name)
        {
            // Adds no tokens; the node wraps just the name.
            return CreateNameOnOption(name);
        }


        /// <summary>Creates a new <see cref="TdNameOnOption"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdNameOnOption CreateNameOnOption(
            SqlName name)
        {
            // Direct constructor call with the single name child.
            return new TdNameOnOption(name);
        }


        /// <summary>Creates a new <see cref="TdQueryOnOption"/> node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdQueryOnOption QueryOnOption(
            SqlNestedQuery query)
        {
            // Adds no tokens, parentheses included, so whatever delimiters the nested query needs
            // must already be part of the SqlNestedQuery passed in.
            return CreateQueryOnOption(query);
        }


        /// <summary>Creates a new <see cref="TdQueryOnOption"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdQueryOnOption CreateQueryOnOption(
            SqlNestedQuery query)
        {
            // Direct constructor call with the single nested-query child.
            return new TdQueryOnOption(query);
        }


        /// <summary>Creates a new <see cref="TdWindowUDF"/> node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdWindowUDF WindowUDF(SqlFunctionExpr function, SqlWindowNameOrSpecification nameOrSpecification,
            Comments comments = default)
        {
            // Inserts the ANSI OVER keyword between the function call and the window, giving
            // function OVER window-name-or-specification; the comments value is attached only to
            // that OVER token, since it is the only token created here.
            return CreateWindowUDF(function, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Over,
                comments),
                nameOrSpecification);
        }
        /// <summary>Creates a new <see cref="TdWindowUDF"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdWindowUDF CreateWindowUDF(SqlFunctionExpr function, SqlKeyword over,
            SqlWindowNameOrSpecification nameOrSpecification)
        {
            // Three children in text order: function call, OVER, then the window reference or
            // inline specification.
            return new TdWindowUDF(function, over, nameOrSpecification);
        }


        /// <summary>Creates a new <see cref="TdStripKeyword"/> node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdStripKeyword StripKeyword(Comments comments = default)
        {
            // STRIP is taken from the dialect keyword set through Instance, so the node holds a
            // TdKeyword.
            return CreateStripKeyword(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Strip, comments));
        }
        /// <summary>Creates a new <see cref="TdStripKeyword"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdStripKeyword CreateStripKeyword(
            TdKeyword strip)
        {
            // Wraps the single STRIP keyword; used as one of the choices for the whitespace option
            // of XMLPARSE.
            return new TdStripKeyword(strip);
        }


        /// <summary>Creates a new <see cref="TdPreserveKeyword"/> node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdPreserveKeyword PreserveKeyword(Comments comments = default)
        {
            // Unlike StripKeyword, PRESERVE comes from the ANSI keyword set through
            // SqlEmit.Instance, so this node holds a SqlKeyword rather than a TdKeyword.
            return CreatePreserveKeyword(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Preserve, comments));
        }
        /// <summary>Creates a new <see cref="TdPreserveKeyword"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdPreserveKeyword CreatePreserveKeyword(
            SqlKeyword preserve)
        {
            // Wraps the single PRESERVE keyword.
            return new TdPreserveKeyword(preserve);
        }


        /// <summary>Creates a new <see cref="TdXmlAgg"/> node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdXmlAgg XmlAgg(SqlExpr xmlValueExpr, SqlOrderBy orderBy = null, SqlReturning returning = null,
            Comments comments = default)
        {
            // Lays out XMLAGG ( value [ORDER BY] [RETURNING] ); the ordering and RETURNING clauses
            // are optional and wrapped with Option.New, and every created token gets the same
            // comments value.
            return CreateXmlAgg(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.XmlAgg, comments),
                SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments),
                xmlValueExpr,
                Option.New(orderBy),
                Option.New(returning),
                SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
        }
        /// <summary>Creates a new <see cref="TdXmlAgg"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdXmlAgg CreateXmlAgg(TdKeyword xmlAgg, SqlPunctuator lpar, SqlExpr xmlValueExpr,
            Option<SqlOrderBy> orderBy, Option<SqlReturning> returning, SqlPunctuator rpar)
        {
            // Order inside the parentheses is fixed: value expression, then ordering, then
            // RETURNING, which is the order the node reproduces.
            return new TdXmlAgg(xmlAgg, lpar, xmlValueExpr, orderBy, returning, rpar);
        }


        /// <summary>Creates a new <see cref="TdXmlCommonFunctions"/> node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdXmlCommonFunctions XmlCommonFunctions(XmlCommonFunctionsKeywords functionName, bool? name = null,
            Sequence<SqlExpr, SqlComma> expr = null, SqlReturning returning = null, Comments comments = default)
        {
            // Because == binds tighter than ?? and ?? binds tighter than ?:, the condition reads
            // (name ?? (default == true)): passing false omits NAME even if the default is true,
            // passing true emits NAME, and passing null lets xmlCommonFunctionsNameDefaultValue
            // decide. A null expression list becomes an empty sequence.
            return CreateXmlCommonFunctions(Instance.XmlCommonFunctionsKeywords(functionName, comments),
                SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments),
                name ?? xmlCommonFunctionsNameDefaultValue == true ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Name, comments) : Option<SqlKeyword>.Empty
                , expr ?? Sequence<SqlExpr, SqlComma>.Empty,
                Option.New(returning),
                SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
        }
        /// <summary>Creates a new <see cref="TdXmlCommonFunctions"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdXmlCommonFunctions CreateXmlCommonFunctions(TdXmlCommonFunctionsKeywords functionName,
            SqlPunctuator lpar, Option<SqlKeyword> name, Sequence<SqlExpr, SqlComma> expr, Option<SqlReturning> returning,
            SqlPunctuator rpar)
        {
            // The function keyword node is built from the enum by
            // Instance.XmlCommonFunctionsKeywords, so one node type covers every function in that
            // enum; NAME stays an Option because it may be omitted.
            return new TdXmlCommonFunctions(functionName, lpar, name, expr, returning, rpar);
        }


        /// <summary>Creates a new <see cref="TdXmlElement"/> node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdXmlElement XmlElement(SqlName elementName, bool? comma = null,
            SqlXmlNamespacesDeclaration namespaceDeclaration = null, bool? comma1 = null,
            TdXmlAttributes attributes = null, bool? comma2 = null, SqlExpr xmlValueExpr = null,
            TdOptionOnNull optionOnNull = null, SqlReturning returning = null, Comments comments = default)
        {
            // Always emits XMLELEMENT ( NAME elementName ...; each of the three optional commas
            // uses the same precedence as XmlCommonFunctions, so an explicit true or false wins
            // and null defers to its own xmlElementComma, Comma1 or Comma2 default field. For
            // example comma2 = null with its default true still emits that comma even if no value
            // expression follows.
            return CreateXmlElement(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.XmlElement, comments),
                SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments),
                SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Name, comments),
                elementName,
                comma ?? xmlElementCommaDefaultValue == true ? SqlEmit.Instance.Punctuator(Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty,
                Option.New(namespaceDeclaration),
                comma1 ?? xmlElementComma1DefaultValue == true ? SqlEmit.Instance.Punctuator(Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty,
                Option.New(attributes),
                comma2 ?? xmlElementComma2DefaultValue == true ? SqlEmit.Instance.Punctuator(Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty,
                Option.New(xmlValueExpr),
                Option.New(optionOnNull),
                Option.New(returning),
                SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
        }
        /// <summary>Creates a new <see cref="TdXmlElement"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdXmlElement CreateXmlElement(TdKeyword xmlElement,
            SqlPunctuator lpar,
            SqlKeyword name,
            SqlName elementName,
            Option<SqlPunctuator> comma,
            Option<SqlXmlNamespacesDeclaration> namespaceDeclaration,
            Option<SqlPunctuator> comma1,
            Option<TdXmlAttributes> attributes,
            Option<SqlPunctuator> comma2,
            Option<SqlExpr> xmlValueExpr,
            Option<TdOptionOnNull> optionOnNull,
            Option<SqlReturning> returning,
            SqlPunctuator rpar)
        {
            // The commas are stored independently of the clauses they separate, so a node may
            // contain a comma with no clause after it, or a clause with no comma before it,
            // exactly as the caller chose.
            return new TdXmlElement(xmlElement, lpar, name, elementName, comma, namespaceDeclaration, comma1,
                                    attributes, comma2, xmlValueExpr, optionOnNull, returning, rpar);
        }


        /// <summary>Creates a new <see cref="TdXmlForest"/> node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdXmlForest XmlForest(SqlXmlNamespacesDeclaration namespaces = null, bool? comma = null,
            Sequence<SqlExpr, SqlComma> forestElementValue = null, TdOptionOnNull optionOnNull = null,
            SqlReturning returning = null, Comments comments = default)
        {
            // Same comma rule as XmlElement, read from xmlForestCommaDefaultValue; a null list of
            // forest elements becomes an empty sequence, while the namespaces, null handling and
            // RETURNING clauses are optional.
            return CreateXmlForest(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.XmlForest, comments),
                SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments),
                Option.New(namespaces),
                comma ?? xmlForestCommaDefaultValue == true ? SqlEmit.Instance.Punctuator(Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty,
                forestElementValue ?? Sequence<SqlExpr, SqlComma>.Empty,
                Option.New(optionOnNull),
                Option.New(returning),
                SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
        }
        /// <summary>Creates a new <see cref="TdXmlForest"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdXmlForest CreateXmlForest(TdKeyword xmlForest,
            SqlPunctuator lpar,
            Option<SqlXmlNamespacesDeclaration> namespaces,
            Option<SqlPunctuator> comma,
            Sequence<SqlExpr, SqlComma> forestElementValue,
            Option<TdOptionOnNull> optionOnNull,
            Option<SqlReturning> returning,
            SqlPunctuator rpar)
        {
            // Eight children in text order: keyword, left parenthesis, namespaces, comma, element
            // list, on-null option, RETURNING, right parenthesis.
            return new TdXmlForest(xmlForest, lpar, namespaces, comma, forestElementValue, optionOnNull, returning,
                                   rpar);
        }


        /// <summary>Creates a new <see cref="TdXmlParse"/> node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdXmlParse XmlParse(DocumentContentSequenceKeyword documentContent, SqlExpr expr, TdPreserveOrStrip preserveOrStrip, Comments comments = default)
        {
            // Lays out XMLPARSE ( document-or-content expr PRESERVE|STRIP WHITESPACE ); the
            // dialect WHITESPACE keyword is always added after the caller's preserve-or-strip
            // choice, and that choice is required, not optional.
            return CreateXmlParse(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.XmlParse, comments),
                SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments),
                Instance.DocumentContentSequenceKeyword(documentContent, comments),
                expr,
                preserveOrStrip,
                Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Whitespace, comments),
                SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
        }
        /// <summary>Creates a new <see cref="TdXmlParse"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdXmlParse CreateXmlParse(TdKeyword xmlParse, SqlPunctuator lpar, TdDocumentContentSequenceKeyword documentContent,
            SqlExpr expr, TdPreserveOrStrip preserveOrStrip, TdKeyword whitespace, SqlPunctuator rpar)
        {
            // The document-or-content keyword arrives as a node already built from the enum, and
            // the whitespace keyword is a separate child placed after preserveOrStrip.
            return new TdXmlParse(xmlParse, lpar, documentContent, expr, preserveOrStrip, whitespace, rpar);
        }


        /// <summary>Creates a new <see cref="TdXmlQuery"/> node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdXmlQuery XmlQuery(SqlExpr xQueryExpression, SqlXmlPassingClause passingClause = null, SqlReturning returning = null,
            TdOnEmpty onEmpty = null, Comments comments = default)
        {
            // XMLQUERY is taken from the ANSI keyword set, unlike the other XML function keywords
            // here; the PASSING, RETURNING and on-empty clauses are optional and appear in that
            // order after the XQuery expression.
            return CreateXmlQuery(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.XmlQuery, comments),
                SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments),
                xQueryExpression,
                Option.New(passingClause),
                Option.New(returning),
                Option.New(onEmpty),
                SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
        }
        /// <summary>Creates a new <see cref="TdXmlQuery"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdXmlQuery CreateXmlQuery(SqlKeyword xmlQuery,
            SqlPunctuator lpar,
            SqlExpr xQueryExpression,
            Option<SqlXmlPassingClause> passingClause,
            Option<SqlReturning> returning,
            Option<TdOnEmpty> onEmpty,
            SqlPunctuator rpar)
        {
            // Seven children in text order, with the three optional clauses kept as Options
            // between the expression and the closing parenthesis.
            return new TdXmlQuery(xmlQuery, lpar, xQueryExpression, passingClause, returning, onEmpty, rpar);
        }


        /// <summary>Creates a new <see cref="TdXmlSerialize"/> node</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdXmlSerialize XmlSerialize(DocumentContentSequenceKeyword documentContent, SqlExpr expr, TdAsDataType asDataType = null,
            TdEncodingXml encodingXml = null, TdWithNoBom withNoBom = null, TdVersionChar versionChar = null, TdXmlDeclaration xmlDeclaration = null,
            TdIndent indent = null, Comments comments = default)
        {
            // Builds XMLSERIALIZE ( document-or-content expr ... ) with six optional trailing
            // clauses, namely the data type, encoding, no-BOM flag, version, declaration and
            // indent, each wrapped with Option.New and placed in that fixed order.
            return CreateXmlSerialize(Instance
                .Keyword(Miberia.T12Data.Sql.Ast.Keyword.XmlSerialize, comments),
            SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments),
            Instance.DocumentContentSequenceKeyword(documentContent, comments),
            expr,
            Option.New(asDataType),
            Option.New(encodingXml),
            Option.New(withNoBom),
            Option.New(versionChar),
            Option.New(xmlDeclaration),
            Option.New(indent),
            SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
        }
        /// <summary>Creates a new <see cref="TdXmlSerialize"/> node from the given symbols</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdXmlSerialize CreateXmlSerialize(TdKeyword xmlSerialize,
            SqlPunctuator lpar,
            TdDocumentContentSequenceKeyword documentContent,
            SqlExpr expr,
            Option<TdAsDataType> asDataType,
            Option<TdEncodingXml> encodingXml,
            Option<TdWithNoBom> withNoBom,
            Option<TdVersionChar> versionChar,
            Option<TdXmlDeclaration> xmlDeclaration,
            Option<TdIndent> indent,
            SqlPunctuator rpar)
        {
            // Eleven children passed in text order; the optional clauses can only come out in this
            // order, whatever order the caller might prefer.
            return new TdXmlSerialize(xmlSerialize, lpar, documentContent, expr, asDataType, encodingXml, withNoBom, versionChar,
                xmlDeclaration,
                indent,
                rpar);
        }
    }
}
