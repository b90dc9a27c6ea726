namespace Miberia.Transact.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    public partial class TSqlEmit : Zenletia.Common.AST.Emit
    {
        [ExcludeFromCodeCoverage]
        internal TSqlTopClause CreateTopClause(TSqlKeyword top, Miberia.AnsiSql.AST.SqlExpr expression, Option<Miberia.AnsiSql.AST.SqlKeyword> percent, Option<Miberia.AnsiSql.AST.SqlWithTies> withTies)
        {
            // Every part is passed through unchanged, and no defaults are filled in here; the
            // optional parts arrive already wrapped as options.
            return new TSqlTopClause(top, expression, percent, withTies);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlTransactionIsolationLevel"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlTransactionIsolationLevel TransactionIsolationLevel(Miberia.AnsiSql.AST.SqlWorkTransactionKeyword transaction, Comments comments = default(Comments))
        {
            // The ISOLATION and LEVEL keywords are created in that order after the supplied
            // transaction keyword, and both receive the same comments.
            return this.CreateTransactionIsolationLevel(transaction, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Isolation, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Level, comments));
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlTransactionIsolationLevel"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="TransactionIsolationLevel"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlTransactionIsolationLevel CreateTransactionIsolationLevel(Miberia.AnsiSql.AST.SqlWorkTransactionKeyword transaction, Miberia.AnsiSql.AST.SqlKeyword isolation, Miberia.AnsiSql.AST.SqlKeyword level)
        {
            return new TSqlTransactionIsolationLevel(transaction, isolation, level);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlTransactionIsolationLevelSnapshot"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlTransactionIsolationLevelSnapshot TransactionIsolationLevelSnapshot(Comments comments = default(Comments))
        {
            // Only the SNAPSHOT keyword comes from the dialect's own keyword set, through Instance
            // rather than the ANSI emitter.
            return this.CreateTransactionIsolationLevelSnapshot(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Snapshot, comments));
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlTransactionIsolationLevelSnapshot"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="TransactionIsolationLevelSnapshot"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlTransactionIsolationLevelSnapshot CreateTransactionIsolationLevelSnapshot(TSqlKeyword snapshot)
        {
            return new TSqlTransactionIsolationLevelSnapshot(snapshot);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlTryCatchStatement"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlTryCatchStatement TryCatchStatement(Sequence<Miberia.AnsiSql.AST.ISqlStatement> tryStatement = null, Sequence<Miberia.AnsiSql.AST.ISqlStatement> catchStatement = null, Comments comments = default(Comments))
        {
            // Omitted try or catch bodies become empty sequences, so the node never holds a null
            // list; the BEGIN TRY ... END TRY BEGIN CATCH ... END CATCH keywords are always
            // created here, in that order, and all ten take the same comments value.
            return this.CreateTryCatchStatement(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Begin, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Try, comments), tryStatement == null ? Sequence<Miberia.AnsiSql.AST.ISqlStatement>.Empty : tryStatement, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.End_, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Try, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Begin, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Catch, comments), catchStatement == null ? Sequence<Miberia.AnsiSql.AST.ISqlStatement>.Empty : catchStatement, Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.End_, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Catch, comments));
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlTryCatchStatement"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="TryCatchStatement"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlTryCatchStatement CreateTryCatchStatement(Miberia.AnsiSql.AST.SqlKeyword begin, TSqlKeyword @try, Sequence<Miberia.AnsiSql.AST.ISqlStatement> tryStatement, Miberia.AnsiSql.AST.SqlKeyword end, TSqlKeyword try2, Miberia.AnsiSql.AST.SqlKeyword begin2, TSqlKeyword @catch, Sequence<Miberia.AnsiSql.AST.ISqlStatement> catchStatement, Miberia.AnsiSql.AST.SqlKeyword end2, TSqlKeyword catch2)
        {
            // The ten arguments follow source token order: BEGIN, TRY, try body, END, TRY, BEGIN,
            // CATCH, catch body, END, CATCH. Swapping the two keyword pairs would build a node
            // whose tokens no longer match the text they were read from.
            return new TSqlTryCatchStatement(begin, @try, tryStatement, end, try2, begin2, @catch, catchStatement, end2, catch2);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlUpdateTableValuedFunctionCall"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlUpdateTableValuedFunctionCall UpdateTableValuedFunctionCall(Miberia.AnsiSql.AST.SqlTableValuedFunctionCall tableValued, Miberia.AnsiSql.AST.SqlAsCorrelationName asCorrelationName = null)
        {
            // The correlation name is optional and becomes an empty option when null.
            return this.CreateUpdateTableValuedFunctionCall(tableValued, Option.New(asCorrelationName));
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlUpdateTableValuedFunctionCall"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="UpdateTableValuedFunctionCall"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateTableValuedFunctionCall CreateUpdateTableValuedFunctionCall(Miberia.AnsiSql.AST.SqlTableValuedFunctionCall tableValued, Option<Miberia.AnsiSql.AST.SqlAsCorrelationName> asCorrelationName)
        {
            return new TSqlUpdateTableValuedFunctionCall(tableValued, asCorrelationName);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlUpdatetext"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlUpdatetext Updatetext(TSqlColumnPointer columnPointer, Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlExpr> insertOffset, Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlExpr> deleteLength, bool? bulk = default(bool?), TSqlWithLog withLog = null, TSqlExprOrColumnPointer data = null, Comments comments = default(Comments))
        {
            // The BULK keyword is present only when the resolved flag is true. A null bulk falls
            // back to updatetextBulkDefaultValue, so callers that omit it get whatever that field
            // holds. The log and data parts become empty options when null.
            return this.CreateUpdatetext(Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Updatetext, comments), (bulk == null ? this.updatetextBulkDefaultValue : bulk.Value) ? (Option<TSqlKeyword>)Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Bulk, comments) : Option<TSqlKeyword>.Empty, columnPointer, insertOffset, deleteLength, Option.New(withLog), Option.New(data));
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlUpdatetext"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="Updatetext"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdatetext CreateUpdatetext(TSqlKeyword updatetext, Option<TSqlKeyword> bulk, TSqlColumnPointer columnPointer, Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlExpr> insertOffset, Choice<Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlExpr> deleteLength, Option<TSqlWithLog> withLog, Option<TSqlExprOrColumnPointer> data)
        {
            return new TSqlUpdatetext(updatetext, bulk, columnPointer, insertOffset, deleteLength, withLog, data);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlUseStatement"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlUseStatement UseStatement(Miberia.AnsiSql.AST.SqlName name, Comments comments = default(Comments))
        {
            // The USE keyword is always created; the name is required.
            return this.CreateUseStatement(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Use, comments), name);
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlUseStatement"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="UseStatement"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlUseStatement CreateUseStatement(Miberia.AnsiSql.AST.SqlKeyword use, Miberia.AnsiSql.AST.SqlName name)
        {
            return new TSqlUseStatement(use, name);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlVariableFactor"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlVariableFactor VariableFactor(Miberia.AnsiSql.AST.SqlName variable, Miberia.AnsiSql.AST.SqlArgumentList argumentList = null, Sequence<Miberia.AnsiSql.AST.ISqlTableFactorOption> options = null)
        {
            // A null argument list becomes an empty option and null options become an empty
            // sequence; the variable name is required.
            return this.CreateVariableFactor(variable, Option.New(argumentList), options == null ? Sequence<Miberia.AnsiSql.AST.ISqlTableFactorOption>.Empty : options);
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlVariableFactor"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="VariableFactor"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlVariableFactor CreateVariableFactor(Miberia.AnsiSql.AST.SqlName variable, Option<Miberia.AnsiSql.AST.SqlArgumentList> argumentList, Sequence<Miberia.AnsiSql.AST.ISqlTableFactorOption> options)
        {
            return new TSqlVariableFactor(variable, argumentList, options);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlWithExprSequence"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlWithExprSequence WithExprSequence(Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> exprSequence = null, Comments comments = default(Comments))
        {
            // The WITH keyword is always created, and a null expression list becomes an empty
            // comma-separated sequence.
            return this.CreateWithExprSequence(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), exprSequence == null ? Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Empty : exprSequence);
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlWithExprSequence"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="WithExprSequence"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlWithExprSequence CreateWithExprSequence(Miberia.AnsiSql.AST.SqlKeyword with, Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> exprSequence)
        {
            return new TSqlWithExprSequence(with, exprSequence);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlWithLog"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlWithLog WithLog(Comments comments = default(Comments))
        {
            // WITH LOG is built from two ANSI keywords that share the comments value.
            return this.CreateWithLog(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Log, comments));
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlWithLog"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="WithLog"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlWithLog CreateWithLog(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlKeyword log)
        {
            return new TSqlWithLog(with, log);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlWithMergeHint"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlWithMergeHint WithMergeHint(TSqlMergeHint mergeHint = null, Comments comments = default(Comments))
        {
            // When no merge hint is given, a default one is built through MergeHint with every
            // optional part left null. This means the node always holds a hint between its
            // parentheses and never holds a null.
            return this.CreateWithMergeHint(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), mergeHint == null ? Instance.MergeHint(null, default(bool?), default(bool?), default(bool?), null, default(bool?)) : mergeHint, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlWithMergeHint"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="WithMergeHint"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlWithMergeHint CreateWithMergeHint(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlPunctuator lpar, TSqlMergeHint mergeHint, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            return new TSqlWithMergeHint(with, lpar, mergeHint, rpar);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlWithNoDependents"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlWithNoDependents WithNoDependents(Comments comments = default(Comments))
        {
            // WITH and NO come from the ANSI keyword set, while DEPENDENTS comes from the
            // dialect's own set.
            return this.CreateWithNoDependents(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments), Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Dependents, comments));
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlWithNoDependents"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="WithNoDependents"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlWithNoDependents CreateWithNoDependents(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlKeyword no, TSqlKeyword dependents)
        {
            return new TSqlWithNoDependents(with, no, dependents);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlWithPartitionsClause"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlWithPartitionsClause WithPartitionsClause(Sequence<TSqlPartitionsItem, Miberia.AnsiSql.AST.SqlComma> expressionSequence = null, Comments comments = default(Comments))
        {
            // Two opening and two closing parentheses are created because the clause nests, as in
            // WITH ( PARTITIONS ( items ) ). The closing pair is passed as rpar then rpar2, with
            // the inner one first, and a null item list becomes an empty sequence.
            return this.CreateWithPartitionsClause(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partitions, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), expressionSequence == null ? Sequence<TSqlPartitionsItem, Miberia.AnsiSql.AST.SqlComma>.Empty : expressionSequence, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlWithPartitionsClause"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="WithPartitionsClause"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlWithPartitionsClause CreateWithPartitionsClause(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlKeyword partitions, Miberia.AnsiSql.AST.SqlPunctuator lpar2, Sequence<TSqlPartitionsItem, Miberia.AnsiSql.AST.SqlComma> expressionSequence, Miberia.AnsiSql.AST.SqlPunctuator rpar, Miberia.AnsiSql.AST.SqlPunctuator rpar2)
        {
            // The parameter order mirrors the token order WITH ( PARTITIONS ( list ) ), so lpar2
            // and rpar belong to the inner parentheses.
            return new TSqlWithPartitionsClause(with, lpar, partitions, lpar2, expressionSequence, rpar, rpar2);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlXmlNameSpaceCTE"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlXmlNameSpaceCTE XmlNameSpaceCTE(Miberia.AnsiSql.AST.SqlXmlNamespacesDeclaration xmlNamespacesDeclaration = null)
        {
            // A missing namespaces declaration is replaced by XmlNamespacesDeclaration(null), so
            // the node always holds a declaration.
            return this.CreateXmlNameSpaceCTE(xmlNamespacesDeclaration != null ? xmlNamespacesDeclaration : Miberia.AnsiSql.AST.SqlEmit.Instance.XmlNamespacesDeclaration(null));
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlXmlNameSpaceCTE"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="XmlNameSpaceCTE"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlXmlNameSpaceCTE CreateXmlNameSpaceCTE(Miberia.AnsiSql.AST.SqlXmlNamespacesDeclaration xmlNamespacesDeclaration)
        {
            return new TSqlXmlNameSpaceCTE(xmlNamespacesDeclaration);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlDateTimes"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlDateTimes DateTimes(TSqlDateTimeKeyword @alias, bool? lbracket = default(bool?), bool? rbracket = default(bool?), Miberia.AnsiSql.AST.SqlDataTypeSize offset = null, Comments comments = default(Comments))
        {
            // Each bracket flag is resolved the same way: an explicit value wins, otherwise the
            // matching dateTimes default field decides. The left and right brackets are resolved
            // independently, so a caller can produce an unbalanced pair if only one flag is passed
            // as true.
            return this.CreateDateTimes((lbracket == null ? this.dateTimesLbracketDefaultValue : lbracket.Value) ? (Option<Miberia.AnsiSql.AST.SqlPunctuator>)Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lbracket, comments) : Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty, alias, (rbracket == null ? this.dateTimesRbracketDefaultValue : rbracket.Value) ? (Option<Miberia.AnsiSql.AST.SqlPunctuator>)Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rbracket, comments) : Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty, Option.New(offset));
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlDateTimes"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="DateTimes"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlDateTimes CreateDateTimes(Option<Miberia.AnsiSql.AST.SqlPunctuator> lbracket, TSqlDateTimeKeyword @alias, Option<Miberia.AnsiSql.AST.SqlPunctuator> rbracket, Option<Miberia.AnsiSql.AST.SqlDataTypeSize> offset)
        {
            return new TSqlDateTimes(lbracket, alias, rbracket, offset);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlDateTimeType"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlDateTimeType DateTimeType(Miberia.AnsiSql.AST.SqlDateTime dateTime)
        {
            return this.CreateDateTimeType(dateTime);
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlDateTimeType"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="DateTimeType"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlDateTimeType CreateDateTimeType(Miberia.AnsiSql.AST.SqlDateTime dateTime)
        {
            return new TSqlDateTimeType(dateTime);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlSimpleDataType"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlSimpleDataType SimpleDataType(Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase typeAlias, Miberia.AnsiSql.AST.SqlName schemaName = null, bool? dot = default(bool?), bool? lbracket = default(bool?), bool? rbracket = default(bool?), Miberia.AnsiSql.AST.SqlDataTypeSize dataTypeSize = null, Comments comments = default(Comments))
        {
            // The schema dot and both brackets are separate optional tokens resolved from their
            // flags or the simpleDataType default fields. Nothing here ties the dot to the
            // presence of schemaName, so the caller must keep them consistent.
            return this.CreateSimpleDataType(Option.New(schemaName), (dot == null ? this.simpleDataTypeDotDefaultValue : dot.Value) ? (Option<Miberia.AnsiSql.AST.SqlOperator>)Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Dot, comments) : Option<Miberia.AnsiSql.AST.SqlOperator>.Empty, (lbracket == null ? this.simpleDataTypeLbracketDefaultValue : lbracket.Value) ? (Option<Miberia.AnsiSql.AST.SqlPunctuator>)Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lbracket, comments) : Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty, typeAlias, (rbracket == null ? this.simpleDataTypeRbracketDefaultValue : rbracket.Value) ? (Option<Miberia.AnsiSql.AST.SqlPunctuator>)Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rbracket, comments) : Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty, Option.New(dataTypeSize));
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlSimpleDataType"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="SimpleDataType"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlSimpleDataType CreateSimpleDataType(Option<Miberia.AnsiSql.AST.SqlName> schemaName, Option<Miberia.AnsiSql.AST.SqlOperator> dot, Option<Miberia.AnsiSql.AST.SqlPunctuator> lbracket, Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase typeAlias, Option<Miberia.AnsiSql.AST.SqlPunctuator> rbracket, Option<Miberia.AnsiSql.AST.SqlDataTypeSize> dataTypeSize)
        {
            // Arguments follow source order: schema, dot, [, type alias, ], size.
            return new TSqlSimpleDataType(schemaName, dot, lbracket, typeAlias, rbracket, dataTypeSize);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlUserDefinedType"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlUserDefinedType UserDefinedType(Miberia.AnsiSql.AST.SqlName typeName)
        {
            return this.CreateUserDefinedType(typeName);
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlUserDefinedType"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="UserDefinedType"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlUserDefinedType CreateUserDefinedType(Miberia.AnsiSql.AST.SqlName typeName)
        {
            return new TSqlUserDefinedType(typeName);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlXmlType"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlXmlType XmlType(Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase typeAlias, Miberia.AnsiSql.AST.SqlName xmlSchemaCollection, bool? lbracket = default(bool?), bool? rbracket = default(bool?), TSqlXmlFacetArgumentKeyword schema = null, Comments comments = default(Comments))
        {
            // The brackets around the type alias are optional and follow their flags or the
            // xmlType defaults. The parentheses around the schema collection are always created,
            // so every XML type node carries them. The schema facet keyword is optional.
            return this.CreateXmlType((lbracket == null ? this.xmlTypeLbracketDefaultValue : lbracket.Value) ? (Option<Miberia.AnsiSql.AST.SqlPunctuator>)Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lbracket, comments) : Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty, typeAlias, (rbracket == null ? this.xmlTypeRbracketDefaultValue : rbracket.Value) ? (Option<Miberia.AnsiSql.AST.SqlPunctuator>)Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rbracket, comments) : Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), Option.New(schema), xmlSchemaCollection, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlXmlType"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="XmlType"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlXmlType CreateXmlType(Option<Miberia.AnsiSql.AST.SqlPunctuator> lbracket, Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase typeAlias, Option<Miberia.AnsiSql.AST.SqlPunctuator> rbracket, Miberia.AnsiSql.AST.SqlPunctuator lpar, Option<TSqlXmlFacetArgumentKeyword> schema, Miberia.AnsiSql.AST.SqlName xmlSchemaCollection, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            // The order is [ alias ] ( facet collection ), which matches how the type is written.
            return new TSqlXmlType(lbracket, typeAlias, rbracket, lpar, schema, xmlSchemaCollection, rpar);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlUpdateSetArgumentElement"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlUpdateSetArgumentElement UpdateSetArgumentElement(Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlArgumentList argument = null)
        {
            // A missing argument list is replaced by ArgumentList(null) rather than left null, so
            // the element always has a list, which may be empty.
            return this.CreateUpdateSetArgumentElement(name, argument != null ? argument : Miberia.AnsiSql.AST.SqlEmit.Instance.ArgumentList(null));
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlUpdateSetArgumentElement"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="UpdateSetArgumentElement"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateSetArgumentElement CreateUpdateSetArgumentElement(Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlArgumentList argument)
        {
            return new TSqlUpdateSetArgumentElement(name, argument);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlUpdateSetExprElement"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlUpdateSetExprElement UpdateSetExprElement(Miberia.AnsiSql.AST.SqlName name, CompoundAssignmentOperator assignmentOperator, Miberia.AnsiSql.AST.SqlExpr expr, Comments comments = default(Comments))
        {
            // The enum value is wrapped into an operator token here, and the comments attach to
            // that token.
            return this.CreateUpdateSetExprElement(name, Instance.CompoundAssignmentOperator(assignmentOperator, comments), expr);
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlUpdateSetExprElement"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="UpdateSetExprElement"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateSetExprElement CreateUpdateSetExprElement(Miberia.AnsiSql.AST.SqlName name, TSqlCompoundAssignmentOperator assignmentOperator, Miberia.AnsiSql.AST.SqlExpr expr)
        {
            return new TSqlUpdateSetExprElement(name, assignmentOperator, expr);
        }
        
        /// <summary>
        /// Factory method for <see cref="Miberia.Transact.Sql.Ast.TSqlUpdateStatement"/> nodes.
        /// </summary>
        /// <remarks>
        /// Ast Nodes are immutable. The factory method ensure that they are created in a valid state.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public TSqlUpdateStatement UpdateStatement(Miberia.AnsiSql.AST.SqlUpdateStart updateStart, TSqlTopClause topClause = null, Sequence<Miberia.AnsiSql.AST.ISqlUpdateTarget> targetTable = null, Miberia.AnsiSql.AST.SqlUpdateSetClause setClause = null, Sequence<Miberia.AnsiSql.AST.SqlUpdateOption> updateOptions = null)
        {
            return this.CreateUpdateStatement(updateStart, Option.New(topClause), targetTable == null ? Sequence<Miberia.AnsiSql.AST.ISqlUpdateTarget>.Empty : targetTable, setClause != null ? setClause : Miberia.AnsiSql.AST.SqlEmit.Instance.UpdateSetClause(null), updateOptions == null ? Sequence<Miberia.AnsiSql.AST.SqlUpdateOption>.Empty : updateOptions);
        }
        
        /// <summary>
        /// Method for creating <see cref="TSqlUpdateStatement"/> nodes.
        /// </summary>
        /// <remarks>
        /// Use <see cref="UpdateStatement"/> to get a deterministic list of the expected fields.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateStatement CreateUpdateStatement(Miberia.AnsiSql.AST.SqlUpdateStart updateStart, Option<TSqlTopClause> topClause, Sequence<Miberia.AnsiSql.AST.ISqlUpdateTarget> targetTable, Miberia.AnsiSql.AST.SqlUpdateSetClause setClause, Sequence<Miberia.AnsiSql.AST.SqlUpdateOption> updateOptions)
        {
            return new TSqlUpdateStatement(updateStart, topClause, targetTable, setClause, updateOptions);
        }
    }
}
