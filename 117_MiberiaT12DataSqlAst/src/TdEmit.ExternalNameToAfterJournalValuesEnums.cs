/*
 * Adds to the partial TdEmit class the factory methods that build syntax-tree nodes for
 * dialect-specific SQL fragments, such as external names, view and table starts, varying clauses
 * and external table options. Each public method turns its plain inputs into a node. It creates
 * the fixed keyword, operator and punctuator tokens through SqlEmit.Instance or TdEmit.Instance,
 * replaces a null sequence with an empty one, and turns a nullable bool flag into either a present
 * token or Option.Empty. It then hands the pieces to a matching internal Create method, which
 * calls the node constructor with the children in source order. The comments argument is attached
 * to every token created in that call.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
namespace Miberia.T12Data.Sql.Ast
{
    public partial class TdEmit : Emit
    {
        ///<summary>
        ///EXTERNAL NAME &lt;string literal&gt;
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdExternalName ExternalName(SqlLiteral path, Comments comments = default(Comments))
        {
            // The same comments value goes to both the EXTERNAL and the NAME keyword, and the
            // caller's literal is passed through unchanged as the path.
            return this.CreateExternalName(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.External, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Name, comments), path);
        }
        /// <summary>
        /// Internal counterpart that receives ready-made tokens. Code that already holds keyword
        /// nodes can build the node without new keywords being created.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdExternalName CreateExternalName(SqlKeyword external, SqlKeyword name, SqlLiteral path)
        {
            // Argument order matches token order in the text: EXTERNAL, NAME, then the literal.
            return new TdExternalName(external, name, path);
        }
        ///<summary>
        ///&lt;parameter style keyword&gt;
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdParameterStyleKeywords ParameterStyleKeywords(ParameterStyleKeyword keyword, Comments comments = default(Comments))
        {
            // The keyword token comes from the shared TdEmit.Instance rather than from this
            // instance, and the result is wrapped in a single-child node.
            return this.CreateParameterStyleKeywords(TdEmit.Instance.ParameterStyleKeyword(keyword, comments));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdParameterStyleKeywords CreateParameterStyleKeywords(TdParameterStyleKeyword keyword)
        {
            // The node holds exactly one child, the parameter style keyword token.
            return new TdParameterStyleKeywords(keyword);
        }
        ///<summary>
        ///REFERENCES &lt;name&gt;
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdReferencesClause ReferencesClause(SqlName referenceName, Comments comments = default(Comments))
        {
            // Only the REFERENCES keyword receives the comments; the referenced name is used as
            // given.
            return this.CreateReferencesClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.References, comments), referenceName);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdReferencesClause CreateReferencesClause(SqlKeyword references, SqlName referenceName)
        {
            // Children are the REFERENCES keyword followed by the referenced name.
            return new TdReferencesClause(references, referenceName);
        }
        ///<summary>
        ///REPLACE [&lt;start options&gt;] FUNCTION
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdReplaceFunctionStart ReplaceFunctionStart(Sequence<SqlStartOption> options = null, Comments comments = default(Comments))
        {
            // A null options argument becomes Sequence.Empty, so the node never holds a null
            // sequence. In that case the output is just REPLACE FUNCTION. This REPLACE comes from
            // the AnsiSql keyword set through SqlEmit, unlike ReplaceViewStart below.
            return this.CreateReplaceFunctionStart(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.REPLACE, comments), options ?? Sequence<SqlStartOption>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Function, comments));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdReplaceFunctionStart CreateReplaceFunctionStart(SqlKeyword rEPLACE, Sequence<SqlStartOption> options, SqlKeyword function)
        {
            // Start options sit between the REPLACE and FUNCTION keywords, matching the grammar in
            // the summary.
            return new TdReplaceFunctionStart(rEPLACE, options, function);
        }
        ///<summary>
        ///RETURN &lt;nested expression&gt;
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdReturnExpr ReturnExpr(SqlExpr expr, Comments comments = default(Comments))
        {
            // The expression is taken as is; only the RETURN keyword is created here.
            return this.CreateReturnExpr(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Return, comments), expr);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdReturnExpr CreateReturnExpr(SqlKeyword @return, SqlExpr expr)
        {
            // The @ prefix lets the C# reserved word serve as the parameter name for the RETURN
            // keyword token.
            return new TdReturnExpr(@return, expr);
        }
        ///<summary>
        ///&lt;language name keyword&gt;
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdSpecificLanguage SpecificLanguage(LanguageNameKeyword languague, Comments comments = default(Comments))
        {
            // The language keyword token is created on TdEmit.Instance from the enum value and
            // then wrapped. The parameter name is spelled languague in both methods.
            return this.CreateSpecificLanguage(TdEmit.Instance.LanguageNameKeyword(languague, comments));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdSpecificLanguage CreateSpecificLanguage(TdLanguageNameKeyword languague)
        {
            // Single-child node holding the language name keyword token.
            return new TdSpecificLanguage(languague);
        }
        ///<summary>
        ///VARYING &lt;varying clause option&gt;
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdVaryingClause VaryingClause(ITdVaryingClauseOption varyingOption, Comments comments = default(Comments))
        {
            // The option argument is typed by the ITdVaryingClauseOption interface. Any node
            // implementing it can follow VARYING, for example the results of VaryingColumnsOption
            // and VaryingUsingFunctionOption below.
            return this.CreateVaryingClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Varying, comments), varyingOption);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdVaryingClause CreateVaryingClause(SqlKeyword varying, ITdVaryingClauseOption varyingOption)
        {
            // Children are the VARYING keyword followed by the chosen option node.
            return new TdVaryingClause(varying, varyingOption);
        }
        ///<summary>
        ///COLUMNS &lt;numeric parameter&gt;
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdVaryingColumnsOption VaryingColumnsOption(SqlParenthesizedExpr numericParameter = default(SqlParenthesizedExpr), Comments comments = default(Comments))
        {
            // When numericParameter is omitted, a fresh parenthesized expression is built with a
            // null inner expression and default comments. COLUMNS therefore always has a
            // parenthesized child, and the caller's comments do not reach it.
            return this.CreateVaryingColumnsOption(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Columns, comments), numericParameter ?? SqlEmit.Instance.ParenthesizedExpr(null, default(Comments)));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdVaryingColumnsOption CreateVaryingColumnsOption(SqlKeyword columns, SqlParenthesizedExpr numericParameter)
        {
            // Children are the COLUMNS keyword and the parenthesized numeric parameter.
            return new TdVaryingColumnsOption(columns, numericParameter);
        }
        ///<summary>
        ///USING FUNCTION &lt;name&gt;
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdVaryingUsingFunctionOption VaryingUsingFunctionOption(SqlName functionName, Comments comments = default(Comments))
        {
            // USING and FUNCTION are two separate keyword tokens, and both get the same comments,
            // ahead of the function name.
            return this.CreateVaryingUsingFunctionOption(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Function, comments), functionName);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdVaryingUsingFunctionOption CreateVaryingUsingFunctionOption(SqlKeyword @using, SqlKeyword function, SqlName functionName)
        {
            // The @using parameter name escapes the C# keyword; the order is USING, FUNCTION, then
            // the name.
            return new TdVaryingUsingFunctionOption(@using, function, functionName);
        }
        ///<summary>
        ///CREATE [MULTISET] FOREIGN TABLE
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCreateForeignTableStart CreateForeignTableStart(bool? multiset = null, Comments comments = default(Comments))
        {
            // A null multiset falls back to the field createForeignTableStartMultisetDefaultValue.
            // For example, multiset true gives CREATE, then an Option holding MULTISET, then
            // FOREIGN and TABLE. Multiset false leaves the second slot as Option.Empty, which
            // yields CREATE FOREIGN TABLE.
            return this.CreateCreateForeignTableStart(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), (multiset ?? createForeignTableStartMultisetDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Multiset, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Foreign, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments));
        }
        /// <summary>
        /// The multiset slot is an Option, so the constructor receives either the keyword or an
        /// explicit empty value, never null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCreateForeignTableStart CreateCreateForeignTableStart(SqlKeyword create, Option<SqlKeyword> multiset, SqlKeyword foreign, SqlKeyword table)
        {
            return new TdCreateForeignTableStart(create, multiset, foreign, table);
        }
        ///<summary>
        ///USING (&lt;using external table option&gt;,...)
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdUsingExternalTable UsingExternalTable(Sequence<TdUsingExternalTableOption> options = null, Comments comments = default(Comments))
        {
            // The parentheses are always created, even when options is null and becomes an empty
            // sequence. An empty call therefore still produces USING ( ).
            return this.CreateUsingExternalTable(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), options ?? Sequence<TdUsingExternalTableOption>.Empty, SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdUsingExternalTable CreateUsingExternalTable(SqlKeyword @using, SqlPunctuator lpar, Sequence<TdUsingExternalTableOption> options, SqlPunctuator rpar)
        {
            // Children run USING, left parenthesis, the options, right parenthesis. How the
            // options are separated is not decided here.
            return new TdUsingExternalTable(@using, lpar, options, rpar);
        }
        ///<summary>
        ///&lt;using external table option key&gt; [=] &lt;using external table option value&gt;
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdUsingExternalTableOption UsingExternalTableOption(SqlSingleNameExpr key, SqlExpr value, bool? equal = null, Comments comments = default(Comments))
        {
            // A null equal falls back to usingExternalTableOptionEqualDefaultValue. When the
            // result is true, an Assign operator token is placed between key and value; otherwise
            // the slot is Option.Empty and key and value sit side by side.
            return this.CreateUsingExternalTableOption(key, (equal ?? usingExternalTableOptionEqualDefaultValue) ? (Option<SqlOperator>)SqlEmit.Instance.Operator(global::Miberia.AnsiSql.AST.Operator.Assign, comments) : Option<SqlOperator>.Empty, value);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdUsingExternalTableOption CreateUsingExternalTableOption(SqlSingleNameExpr key, Option<SqlOperator> equal, SqlExpr value)
        {
            // The order is key, optional operator, value, matching the summary's grammar with the
            // optional equals sign.
            return new TdUsingExternalTableOption(key, equal, value);
        }
        ///<summary>
        ///AND [NO] &lt;statistics stat&gt;
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAndStatistics AndStatistics(TdStatisticsStat stat, bool? no = null, Comments comments = default(Comments))
        {
            // A null no falls back to andStatisticsNoDefaultValue. For example, no true gives AND,
            // NO, then the stat node, while false gives AND followed directly by the stat.
            return this.CreateAndStatistics(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.And, comments), (no ?? andStatisticsNoDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments) : Option<SqlKeyword>.Empty, stat);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAndStatistics CreateAndStatistics(SqlKeyword @and, Option<SqlKeyword> no, TdStatisticsStat stat)
        {
            // The @and escape is needed because and is a C# contextual keyword used in patterns.
            return new TdAndStatistics(@and, no, stat);
        }
        ///<summary>
        ///Used to define the kind of option for the index column or partition expression. 
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdIndexDefinitionOrPartitionOption IndexDefinitionOrPartitionOption(TdIndexDefinitionOrPartition value)
        {
            // Creates no tokens and takes no comments, so the value node passes straight through
            // to the wrapper.
            return this.CreateIndexDefinitionOrPartitionOption(value);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdIndexDefinitionOrPartitionOption CreateIndexDefinitionOrPartitionOption(TdIndexDefinitionOrPartition value)
        {
            // Single-child wrapper around the index definition or partition node.
            return new TdIndexDefinitionOrPartitionOption(value);
        }
        ///<summary>
        ///Used to define the kind of source to obtain the content of a new table. 
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdTableContentsSourceOption TableContentsSourceOption(SqlTableContentsSource value)
        {
            // Like IndexDefinitionOrPartitionOption, it only wraps the given source node and adds
            // no tokens.
            return this.CreateTableContentsSourceOption(value);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdTableContentsSourceOption CreateTableContentsSourceOption(SqlTableContentsSource value)
        {
            // Single-child wrapper around the table contents source.
            return new TdTableContentsSourceOption(value);
        }
        ///<summary>
        ///AS &lt;name&gt; &lt;with | without data&gt; [&lt;and statistics&gt;]
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAsTableOrViewReference AsTableOrViewReference(SqlName reference, SqlDataFillingOption withOrWithoutData, TdAndStatistics andStatistics = default(TdAndStatistics), Comments comments = default(Comments))
        {
            // The AS keyword is requested as Keyword.Aas. The andStatistics argument is passed
            // through Option.New, so whether an omitted value gives an empty slot is decided by
            // Option.New.
            return this.CreateAsTableOrViewReference(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), reference, withOrWithoutData, Option.New(andStatistics));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAsTableOrViewReference CreateAsTableOrViewReference(SqlKeyword aas, SqlName reference, SqlDataFillingOption withOrWithoutData, Option<TdAndStatistics> andStatistics)
        {
            // The order is AS, the referenced name, the data filling option, then the optional
            // statistics clause.
            return new TdAsTableOrViewReference(aas, reference, withOrWithoutData, andStatistics);
        }
        ///<summary>
        ///Defines the table's multiset or set options and or the table's scope 
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCreateTableOptionScope CreateTableOptionScope(TdCreateSetOption multisetOrSet = default(TdCreateSetOption), SqlTableScope tableScope = default(SqlTableScope))
        {
            // Both arguments are optional and are wrapped with Option.New; no tokens are created
            // here.
            return this.CreateCreateTableOptionScope(Option.New(multisetOrSet), Option.New(tableScope));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCreateTableOptionScope CreateCreateTableOptionScope(Option<TdCreateSetOption> multisetOrSet, Option<SqlTableScope> tableScope)
        {
            // When neither the set option nor the scope holds a value, a different constructor
            // overload is used.
            if (!multisetOrSet.HasValue && !tableScope.HasValue)
            {
                // This overload takes a LocationInfo by reference, so a local variable holding the
                // default value is needed to pass one.
                LocationInfo location = default(LocationInfo);
                return new TdCreateTableOptionScope(multisetOrSet, tableScope, ref location);
            }
            // With at least one child present, the two-argument constructor is used.
            return new TdCreateTableOptionScope(multisetOrSet, tableScope);
        }
        ///<summary>
        ///Used to define the property of a create table. 
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCreateTableProperty CreateTableProperty(TdOption tableOption, bool? comma = null, Comments comments = default(Comments))
        {
            // A null comma falls back to createTablePropertyCommaDefaultValue. When the result is
            // true, a comma punctuator comes before the table option, as in a comma-separated
            // property list.
            return this.CreateCreateTableProperty((comma ?? createTablePropertyCommaDefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty, tableOption);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCreateTableProperty CreateCreateTableProperty(Option<SqlPunctuator> comma, TdOption tableOption)
        {
            // The comma precedes the option in the child order.
            return new TdCreateTableProperty(comma, tableOption);
        }
        ///<summary>
        ///Defines the kind of multiset or set and or the scope to an option. 
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCreateTableScopeOption CreateTableScopeOption(SqlTableScope tableScope = default(SqlTableScope), TdCreateSetOption multisetOrSet = default(TdCreateSetOption))
        {
            // Same parts as CreateTableOptionScope, but the scope comes first and the set option
            // second.
            return this.CreateCreateTableScopeOption(Option.New(tableScope), Option.New(multisetOrSet));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCreateTableScopeOption CreateCreateTableScopeOption(Option<SqlTableScope> tableScope, Option<TdCreateSetOption> multisetOrSet)
        {
            // Same rule as CreateCreateTableOptionScope: with both slots empty, the ref-location
            // constructor overload is chosen.
            if (!tableScope.HasValue && !multisetOrSet.HasValue)
            {
                // Default location value passed by reference to the overload below.
                LocationInfo location = default(LocationInfo);
                return new TdCreateTableScopeOption(tableScope, multisetOrSet, ref location);
            }
            // At least one slot is filled, so the plain constructor is used.
            return new TdCreateTableScopeOption(tableScope, multisetOrSet);
        }
        ///<summary>
        ///CREATE [&lt;create table attributes&gt;] [TRACE] [&lt;or replace&gt;] [&lt;table scope&gt;] TABLE [&lt;if not exists&gt;]
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCreateTableStart CreateTableStart(TdCreateTableAttributes attributes = default(TdCreateTableAttributes), bool? trace = null, SqlOrReplace orReplace = default(SqlOrReplace), SqlTableScope tableScope = default(SqlTableScope), SqlIfNotExists ifNotExists = default(SqlIfNotExists), Comments comments = default(Comments))
        {
            // CREATE and TABLE come from the AnsiSql keyword set, while TRACE is a dialect keyword
            // from TdEmit.Instance. A null trace falls back to createTableStartTraceDefaultValue.
            // The other optional parts are wrapped with Option.New.
            return this.CreateCreateTableStart(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments), Option.New(attributes), (trace ?? createTableStartTraceDefaultValue) ? (Option<TdKeyword>)TdEmit.Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Trace, comments) : Option<TdKeyword>.Empty, Option.New(orReplace), Option.New(tableScope), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments), Option.New(ifNotExists));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCreateTableStart CreateCreateTableStart(SqlKeyword create, Option<TdCreateTableAttributes> attributes, Option<TdKeyword> trace, Option<SqlOrReplace> orReplace, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists)
        {
            // Constructor order follows the summary grammar: CREATE, attributes, TRACE, or
            // replace, scope, TABLE, if not exists.
            return new TdCreateTableStart(create, attributes, trace, orReplace, tableScope, table, ifNotExists);
        }
        ///<summary>
        ///CT
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCT CT(Comments comments = default(Comments))
        {
            // Builds the single dialect keyword Ct and wraps it.
            return this.CreateCT(TdEmit.Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Ct, comments));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCT CreateCT(TdKeyword ct)
        {
            // Single-child node holding the CT keyword token.
            return new TdCT(ct);
        }
        ///<summary>
        ///[SYSTEM] TIME COLUMN
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdGeneratedAsTimeColumn GeneratedAsTimeColumn(bool? system = null, Comments comments = default(Comments))
        {
            // A null system falls back to generatedAsTimeColumnSystemDefaultValue. TIME COLUMN is
            // one dialect keyword token, TimeColumn, not two separate tokens.
            return this.CreateGeneratedAsTimeColumn((system ?? generatedAsTimeColumnSystemDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.System, comments) : Option<SqlKeyword>.Empty, TdEmit.Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.TimeColumn, comments));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdGeneratedAsTimeColumn CreateGeneratedAsTimeColumn(Option<SqlKeyword> system, TdKeyword timeColumn)
        {
            // The optional SYSTEM keyword comes before the time-column keyword.
            return new TdGeneratedAsTimeColumn(system, timeColumn);
        }
        ///<summary>
        ///MULTISET
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdMultiSet MultiSet(Comments comments = default(Comments))
        {
            // Only the MULTISET keyword from the AnsiSql set is created.
            return this.CreateMultiSet(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Multiset, comments));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdMultiSet CreateMultiSet(SqlKeyword multiset)
        {
            // Single-child node holding the MULTISET keyword.
            return new TdMultiSet(multiset);
        }
        ///<summary>
        ///SET
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdSet Set(Comments comments = default(Comments))
        {
            // Only the SET keyword is created; @set in the internal method escapes the C#
            // contextual keyword.
            return this.CreateSet(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdSet CreateSet(SqlKeyword @set)
        {
            return new TdSet(@set);
        }
        ///<summary>
        ///CV
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdCVStart CVStart(Comments comments = default(Comments))
        {
            // Builds the single dialect keyword Cv and wraps it.
            return this.CreateCVStart(TdEmit.Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Cv, comments));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCVStart CreateCVStart(TdKeyword cv)
        {
            // Single-child node holding the CV keyword token.
            return new TdCVStart(cv);
        }
        ///<summary>
        ///REPLACE [RECURSIVE] VIEW
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdReplaceViewStart ReplaceViewStart(bool? recursive = null, Comments comments = default(Comments))
        {
            // Unlike ReplaceFunctionStart, REPLACE here is taken from the dialect keyword set
            // through TdEmit.Instance. A null recursive falls back to
            // replaceViewStartRecursiveDefaultValue; when true, RECURSIVE sits between REPLACE and
            // VIEW.
            return this.CreateReplaceViewStart(TdEmit.Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.REPLACE, comments), (recursive ?? replaceViewStartRecursiveDefaultValue) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Recursive, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.View, comments));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdReplaceViewStart CreateReplaceViewStart(TdKeyword rEPLACE, Option<SqlKeyword> recursive, SqlKeyword view)
        {
            // Children are REPLACE, the optional RECURSIVE, then VIEW.
            return new TdReplaceViewStart(rEPLACE, recursive, view);
        }
        ///<summary>
        ///Defines the kind of locking, temporal qualifier, create view as of and view with and order by.
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdViewQuery ViewQuery(ISqlQuery queryExpression, bool? lpar = null, Sequence<TdLocking> locking = null, TdTimeOptionExpression temporalQualifier = default(TdTimeOptionExpression), TdCreateViewAsOf asOf = default(TdCreateViewAsOf), bool? lpar2 = null, SqlViewWith viewWith = default(SqlViewWith), SqlOrderBy orderBy = default(SqlOrderBy), bool? rpar = null, bool? rpar2 = null, Comments comments = default(Comments))
        {
            // Each of the four parenthesis flags is resolved on its own against its own default
            // field, and each yields either a punctuator or Option.Empty. The locking list becomes
            // empty when null. Although queryExpression is the first parameter here, it is placed
            // sixth in the node, after lpar2.
            return this.CreateViewQuery((lpar ?? viewQueryLparDefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, locking ?? Sequence<TdLocking>.Empty, Option.New(temporalQualifier), Option.New(asOf), (lpar2 ?? viewQueryLpar2DefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, queryExpression, Option.New(viewWith), Option.New(orderBy), (rpar ?? viewQueryRparDefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty, (rpar2 ?? viewQueryRpar2DefaultValue) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdViewQuery CreateViewQuery(Option<SqlPunctuator> lpar, Sequence<TdLocking> locking, Option<TdTimeOptionExpression> temporalQualifier, Option<TdCreateViewAsOf> asOf, Option<SqlPunctuator> lpar2, ISqlQuery queryExpression, Option<SqlViewWith> viewWith, Option<SqlOrderBy> orderBy, Option<SqlPunctuator> rpar, Option<SqlPunctuator> rpar2)
        {
            // The child order is lpar, locking, temporal qualifier, as of, lpar2, query, view
            // with, order by, rpar, rpar2. Any reordering changes how the view text is laid out.
            return new TdViewQuery(lpar, locking, temporalQualifier, asOf, lpar2, queryExpression, viewWith, orderBy, rpar, rpar2);
        }
        ///<summary>
        ///Used to define the kind of keyword for valid after journal values. 
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdAfterJournalValuesEnums AfterJournalValuesEnums(TdAfterJournalValuesKeyword afterJournalEnums)
        {
            // Creates no tokens; the given keyword node is wrapped as is.
            return this.CreateAfterJournalValuesEnums(afterJournalEnums);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdAfterJournalValuesEnums CreateAfterJournalValuesEnums(TdAfterJournalValuesKeyword afterJournalEnums)
        {
            // Single-child wrapper around the after journal values keyword.
            return new TdAfterJournalValuesEnums(afterJournalEnums);
        }
    }
}
