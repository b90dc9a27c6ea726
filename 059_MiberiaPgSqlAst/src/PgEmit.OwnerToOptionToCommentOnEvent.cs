/*
 * Builds PostgreSQL syntax-tree nodes for option, ALTER, ANALYZE, aggregate-signature and COMMENT
 * ON fragments as part of the PgEmit factory. Each node has a public method that takes the
 * meaningful parts plus optional Comments. That method creates the fixed keyword and punctuator
 * tokens and turns null arguments into Option or empty Sequence values. It then passes everything
 * to an internal Create method, which only calls the node constructor. ANSI keywords come from
 * SqlEmit.Instance and PostgreSQL-specific ones from this class's Instance, with the one comments
 * value passed to every token call. Two methods fall back to class-level default fields when a
 * bool? flag is null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Pg.Sql.Ast
{
    public partial class PgEmit
        : Emit
    {
        /// <summary>
        /// Adds no tokens of its own: the PgOwnerTo node, with whatever comments it already
        /// carries, goes straight through to CreateOwnerToOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgOwnerToOption OwnerToOption(PgOwnerTo value)
        {
            return CreateOwnerToOption(value);
        }

        /// <summary>
        /// Takes fully built parts and only calls the constructor. Defaults and token creation
        /// happen in the public method above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgOwnerToOption CreateOwnerToOption(PgOwnerTo value)
        {
            return new PgOwnerToOption(value);
        }

        /// <summary>
        /// Produces the RENAME TO newName shape. Both keywords receive the same comments, so a
        /// caller wanting comments on only one keyword has to build the tokens separately and go
        /// through the internal CreateRenameToOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgRenameToOption RenameToOption(SqlName newName, Comments comments = default)
        {
            return CreateRenameToOption(
                SqlEmit.Instance.Keyword(AnsiKeyword.Rename, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.To, comments),
                newName);
        }

        [ExcludeFromCodeCoverage]
        internal PgRenameToOption CreateRenameToOption(
            SqlKeyword rename,
            SqlKeyword to,
            SqlName newName)
        {
            return new PgRenameToOption(rename, to, newName);
        }

        /// <summary>
        /// RESET is taken from the PostgreSQL keyword set as a PgKeyword, unlike RENAME and SET,
        /// which come from the ANSI set. The reset target is either a keyword or an expression,
        /// held in a Choice.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgResetOption ResetOption(Choice<SqlKeyword, SqlExpr> value, Comments comments = default)
        {
            return CreateResetOption(
                Instance.Keyword(Ast.Keyword.Reset, comments),
                value);
        }

        [ExcludeFromCodeCoverage]
        internal PgResetOption CreateResetOption(
            PgKeyword reset,
            Choice<SqlKeyword, SqlExpr> value)
        {
            return new PgResetOption(reset, value);
        }

        /// <summary>
        /// Builds the SET SCHEMA newName node itself. SetSchemaOption and AlterViewSetSchema below
        /// only wrap an existing PgSetSchema, so this method supplies their input.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgSetSchema SetSchema(SqlName newName, Comments comments = default)
        {
            return CreateSetSchema(
                SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Schema, comments),
                newName);
        }

        [ExcludeFromCodeCoverage]
        internal PgSetSchema CreateSetSchema(
            SqlKeyword set,
            SqlKeyword schema,
            SqlName newName)
        {
            return new PgSetSchema(set, schema, newName);
        }

        /// <summary>
        /// Pure wrapper: it creates no keywords and takes no comments, relying on the PgSetSchema
        /// it receives.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgSetSchemaOption SetSchemaOption(PgSetSchema value)
        {
            return CreateSetSchemaOption(value);
        }

        [ExcludeFromCodeCoverage]
        internal PgSetSchemaOption CreateSetSchemaOption(PgSetSchema value)
        {
            return new PgSetSchemaOption(value);
        }

        /// <summary>
        /// Emits ADD VALUE [IF NOT EXISTS] expression [AFTER|BEFORE ...]. The parameters list
        /// expression first, but the node receives ifNotExists ahead of expression, in the order
        /// the clause is written. Both optional parts are wrapped by Option.New instead of being
        /// passed as raw nulls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAddValue AddValue(
            SqlExpr expression,
            SqlIfNotExists ifNotExists = null,
            PgAfterOrBeforeStatement afterOrBeforeStatement = null,
            Comments comments = default)
        {
            return CreateAddValue(
                SqlEmit.Instance.Keyword(AnsiKeyword.Add, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Value, comments),
                Option.New(ifNotExists),
                expression,
                Option.New(afterOrBeforeStatement));
        }

        [ExcludeFromCodeCoverage]        
        internal PgAddValue CreateAddValue(
            SqlKeyword add,
            SqlKeyword value,
            Option<SqlIfNotExists> ifNotExists,
            SqlExpr expression,
            Option<PgAfterOrBeforeStatement> afterOrBeforeStatement)
        {
            return new PgAddValue(add, value, ifNotExists, expression, afterOrBeforeStatement);
        }

        /// <summary>
        /// Pairs a caller-supplied AFTER or BEFORE keyword with the neighbouring value expression.
        /// Because the keyword arrives already built, no comments argument is taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAfterOrBeforeStatement AfterOrBeforeStatement(PgAfterOrBeforeKeyword afterOrBefore, SqlExpr expression)
        {
            return CreateAfterOrBeforeStatement(afterOrBefore, expression);
        }

        [ExcludeFromCodeCoverage]        
        internal PgAfterOrBeforeStatement CreateAfterOrBeforeStatement(PgAfterOrBeforeKeyword afterOrBefore, SqlExpr expression)
        {
            return new PgAfterOrBeforeStatement(afterOrBefore, expression);
        }

        /// <summary>
        /// Builds ALTER ATTRIBUTE name [set-data] TYPE type [COLLATE] [CASCADE|RESTRICT]. The TYPE
        /// keyword is created after the optional set-data part, so setData sits between the
        /// attribute name and TYPE in the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterAttributeElement AlterAttributeElement(
            SqlName name,
            SqlDataType typeSpecification,
            PgSetData setData = null,
            SqlCollate collate = null,
            CascadeRestrictKeyword? cascadeOrRestrict = null,
            Comments comments = default)
        {
            // A null cascadeOrRestrict becomes Option.Empty directly. Otherwise SqlEmit turns the
            // enum value into a keyword node carrying the comments, and that node becomes the
            // Option's value.
            return CreateAlterAttributeElement(
                SqlEmit.Instance.Keyword(AnsiKeyword.Alter, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Attribute, comments),
                name,
                Option.New(setData),
                SqlEmit.Instance.Keyword(AnsiKeyword.Type, comments),
                typeSpecification,
                Option.New(collate),
                cascadeOrRestrict == null
                    ? Option<SqlCascadeRestrictKeyword>.Empty
                    : SqlEmit.Instance.CascadeRestrictKeyword(cascadeOrRestrict.Value, comments));
        }

        [ExcludeFromCodeCoverage]        
        internal PgAlterAttributeElement CreateAlterAttributeElement(
            SqlKeyword alter,
            SqlKeyword attribute,
            SqlName name,
            Option<PgSetData> setData,
            SqlKeyword type,
            SqlDataType typeSpecification,
            Option<SqlCollate> collate,
            Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
        {
            return new PgAlterAttributeElement(alter, attribute, name, setData, type, typeSpecification, collate, cascadeOrRestrict);
        }

        /// <summary>
        /// RENAME ATTRIBUTE old TO new. The optional trailing CASCADE or RESTRICT is resolved
        /// exactly as in AlterAttributeElement: null gives an empty Option, and a value gives a
        /// keyword node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgRenameAttributeTo RenameAttributeTo(
            SqlName oldName, 
            SqlName newName,
            CascadeRestrictKeyword? cascadeOrRestrict = null,
            Comments comments = default)
        {
            return CreateRenameAttributeTo(
                SqlEmit.Instance.Keyword(AnsiKeyword.Rename, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Attribute, comments),
                oldName,
                SqlEmit.Instance.Keyword(AnsiKeyword.To, comments),
                newName,
                cascadeOrRestrict == null
                    ? Option<SqlCascadeRestrictKeyword>.Empty
                    : SqlEmit.Instance.CascadeRestrictKeyword(cascadeOrRestrict.Value, comments));
        }

        [ExcludeFromCodeCoverage]        
        internal PgRenameAttributeTo CreateRenameAttributeTo(
            SqlKeyword rename,
            SqlKeyword attribute,
            SqlName oldName,
            SqlKeyword to,
            SqlName newName,
            Option<SqlCascadeRestrictKeyword> cascadeOrRestrict)
        {
            return new PgRenameAttributeTo(rename, attribute, oldName, to, newName, cascadeOrRestrict);
        }

        /// <summary>
        /// RENAME VALUE old TO new. Both values are expressions rather than names, and all three
        /// keywords come from the ANSI set with the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgRenameValue RenameValue(
            SqlExpr oldExpression,
            SqlExpr newExpression,
            Comments comments = default)
        {
            return CreateRenameValue(
                SqlEmit.Instance.Keyword(AnsiKeyword.Rename, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Value, comments),
                oldExpression,
                SqlEmit.Instance.Keyword(AnsiKeyword.To, comments),
                newExpression);
        }

        [ExcludeFromCodeCoverage]        
        internal PgRenameValue CreateRenameValue(
            SqlKeyword rename,
            SqlKeyword value,
            SqlExpr oldExpression,
            SqlKeyword to,
            SqlExpr newExpression)
        {
            return new PgRenameValue(rename,value,oldExpression,to,newExpression);
        }

        /// <summary>
        /// Decides whether the optional COLUMN keyword appears. A non-null column argument wins;
        /// only when it is null does the field alterViewAlterColumnColumnDefaultValue decide. True
        /// yields a PostgreSQL COLUMN keyword and false an empty Option, so column: false omits
        /// COLUMN whatever the field holds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterViewAlterColumn AlterViewAlterColumn(
            SqlName columnName,
            PgAlterViewAlterColumnSetOrDrop setOrDrop,
            bool? column = null, // Default false
            Comments comments = default)
        {
            return CreateAlterViewAlterColumn(
                Instance.Keyword(Ast.Keyword.Alter, comments),
                (column ?? alterViewAlterColumnColumnDefaultValue)
                    ? Instance.Keyword(Ast.Keyword.Column, comments)
                    : Option<PgKeyword>.Empty,
                columnName,
                setOrDrop);
        }

        [ExcludeFromCodeCoverage]
        internal PgAlterViewAlterColumn CreateAlterViewAlterColumn(
            PgKeyword alter,
            Option<PgKeyword> column,
            SqlName columnName,
            PgAlterViewAlterColumnSetOrDrop setOrDrop)
        {
            return new PgAlterViewAlterColumn(alter, column, columnName, setOrDrop);
        }

        /// <summary>
        /// A null argument is replaced by SqlEmit.Instance.AlterDropColumnDefaultClause() built
        /// with its own defaults, so callers can omit the clause entirely.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterViewAlterColumnDrop AlterViewAlterColumnDrop(SqlAlterDropColumnDefaultClause dropDefault = null)
        {
            return CreateAlterViewAlterColumnDrop(dropDefault ?? SqlEmit.Instance.AlterDropColumnDefaultClause());
        }

        [ExcludeFromCodeCoverage]
        internal PgAlterViewAlterColumnDrop CreateAlterViewAlterColumnDrop(SqlAlterDropColumnDefaultClause dropDefault)
        {
            return new PgAlterViewAlterColumnDrop(dropDefault);
        }

        /// <summary>
        /// Same null replacement as the DROP variant, using SqlEmit's SetColumnDefaultClause with
        /// its defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterViewAlterColumnSet AlterViewAlterColumnSet(SqlSetColumnDefaultClause setDefault = null)
        {
            return CreateAlterViewAlterColumnSet(setDefault ?? SqlEmit.Instance.SetColumnDefaultClause());
        }

        [ExcludeFromCodeCoverage]
        internal PgAlterViewAlterColumnSet CreateAlterViewAlterColumnSet(SqlSetColumnDefaultClause setDefault)
        {
            return new PgAlterViewAlterColumnSet(setDefault);
        }

        /// <summary>
        /// Wraps an existing OWNER TO node for ALTER VIEW; no tokens or comments are added.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterViewOwnerTo AlterViewOwnerTo(PgOwnerTo ownerTo)
        {
            return CreateAlterViewOwnerTo(ownerTo);
        }

        [ExcludeFromCodeCoverage]
        internal PgAlterViewOwnerTo CreateAlterViewOwnerTo(PgOwnerTo ownerTo)
        {
            return new PgAlterViewOwnerTo(ownerTo);
        }

        /// <summary>
        /// A null alterRename is replaced by SqlEmit's AlterRename called with no arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterViewRename AlterViewRename(
            SqlAlterRename alterRename = null)
        {
            return CreateAlterViewRename(alterRename ?? SqlEmit.Instance.AlterRename());
        }

        [ExcludeFromCodeCoverage]
        internal PgAlterViewRename CreateAlterViewRename(
            SqlAlterRename alterRename)
        {
            return new PgAlterViewRename(alterRename);
        }

        /// <summary>
        /// Pass-through wrapper: the SET/RESET expression node is stored as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterViewSetResetExpression AlterViewSetResetExpression(PgSetResetExpression setResetExpr)
        {
            return CreateAlterViewSetResetExpression(setResetExpr);
        }

        [ExcludeFromCodeCoverage]
        internal PgAlterViewSetResetExpression CreateAlterViewSetResetExpression(PgSetResetExpression setResetExpr)
        {
            return new PgAlterViewSetResetExpression(setResetExpr);
        }


        /// <summary>
        /// Wraps a PgSetSchema, such as one produced by SetSchema above, for use in ALTER VIEW.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterViewSetSchema AlterViewSetSchema(PgSetSchema setSchema)
        {
            return CreateAlterViewSetSchema(setSchema);
        }

        [ExcludeFromCodeCoverage]
        internal PgAlterViewSetSchema CreateAlterViewSetSchema(PgSetSchema setSchema)
        {
            return new PgAlterViewSetSchema(setSchema);
        }

        /// <summary>
        /// SKIP_LOCKED is created as one keyword token from the PostgreSQL set, not as separate
        /// SKIP and LOCKED tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAnalyzeSkipLocked AnalyzeSkipLocked(Comments comments = default)
        {
            return CreateAnalyzeSkipLocked(
                Instance.Keyword(Ast.Keyword.Skip_locked, comments));
        }

        [ExcludeFromCodeCoverage]        
        internal PgAnalyzeSkipLocked CreateAnalyzeSkipLocked(PgKeyword skip_locked)
        {
            return new PgAnalyzeSkipLocked(skip_locked);
        }

        /// <summary>
        /// Parenthesised, comma-separated option list. A null list becomes an empty Sequence, so
        /// the result is still an open and close parenthesis pair, both carrying the comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAnalyzeSpecification AnalyzeSpecification(
            Sequence<IPgAnalyzeOption, SqlComma> options = null,
            Comments comments = default)
        {
            return CreateAnalyzeSpecification(
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                options ?? Sequence<IPgAnalyzeOption, SqlComma>.Empty,
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]        
        internal PgAnalyzeSpecification CreateAnalyzeSpecification(
            SqlPunctuator lpar,
            Sequence<IPgAnalyzeOption, SqlComma> options,
            SqlPunctuator rpar)
        {
            return new PgAnalyzeSpecification(lpar, options, rpar);
        }

        /// <summary>
        /// Unlike AnalyzeSpecification, these two sequences have no separator type and no
        /// parentheses, and both default to empty Sequences when null. The ANALYZE or ANALYSE
        /// keyword node comes from the caller, so no comments argument is taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAnalyzeStatement AnalyzeStatement(
            PgAnalyseOrAnalyzeKeyword analyze,
            Sequence<IPgAnalyzeOption> analyzeOptions = null,
            Sequence<IPgAnalyzeTableColumn> tableColumn = null)
        {
            return CreateAnalyzeStatement(
                analyze,
                analyzeOptions ?? Sequence<IPgAnalyzeOption>.Empty,
                tableColumn ?? Sequence<IPgAnalyzeTableColumn>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal PgAnalyzeStatement CreateAnalyzeStatement(
            PgAnalyseOrAnalyzeKeyword analyze,
            Sequence<IPgAnalyzeOption> analyzeOptions,
            Sequence<IPgAnalyzeTableColumn> tableColumn)
        {
            return new PgAnalyzeStatement(analyze, analyzeOptions, tableColumn);
        }

        /// <summary>
        /// Table name followed by an optional column list wrapped with Option.New; no keywords are
        /// created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAnalyzeTableColumn AnalyzeTableColumn(
            SqlName name,
            SqlColumnNameList columnNameList = null)
        {
            return CreateAnalyzeTableColumn(name, Option.New(columnNameList));
        }

        [ExcludeFromCodeCoverage]        
        internal PgAnalyzeTableColumn CreateAnalyzeTableColumn(
            SqlName name,
            Option<SqlColumnNameList> columnNameList)
        {
            return new PgAnalyzeTableColumn(name, columnNameList);
        }

        /// <summary>
        /// VERBOSE comes from the PostgreSQL keyword set and is the node's only token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAnalyzeVerbose AnalyzeVerbose(Comments comments = default)
        {
            return CreateAnalyzeVerbose(
                Instance.Keyword(Ast.Keyword.Verbose, comments));
        }

        [ExcludeFromCodeCoverage]        
        internal PgAnalyzeVerbose CreateAnalyzeVerbose(PgKeyword verbose)
        {
            return new PgAnalyzeVerbose(verbose);
        }

        /// <summary>
        /// Holds just a name, with no keyword or punctuation around it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateSignatureAll AggregateSignatureAll(
            SqlName value)
        {
            return CreateAggregateSignatureAll(value);
        }

        [ExcludeFromCodeCoverage]
        internal PgAggregateSignatureAll CreateAggregateSignatureAll(
            SqlName value)
        {
            return new PgAggregateSignatureAll(value);
        }

        /// <summary>
        /// A null argType becomes an empty Sequence before the internal method picks a constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateSignatureArgType AggregateSignatureArgType(
            Sequence<SqlParameterDeclarationValue, SqlComma> argType = null)
        {
            return CreateAggregateSignatureArgType(argType ?? Sequence<SqlParameterDeclarationValue, SqlComma>.Empty);
        }

        [ExcludeFromCodeCoverage]        
        internal PgAggregateSignatureArgType CreateAggregateSignatureArgType(
            Sequence<SqlParameterDeclarationValue, SqlComma> argType)
        {
            // An empty sequence goes to the constructor overload that takes a LocationInfo by
            // reference, here a default-initialised local. A non-empty sequence uses the
            // one-argument constructor. Example: AggregateSignatureArgType() with no arguments
            // takes this first branch.
            if (argType.IsEmpty && argType.IsEmpty)
            {
                LocationInfo __locationInfo = default(LocationInfo);
                return new PgAggregateSignatureArgType(argType, ref __locationInfo);
            }
            else
            {
                return new PgAggregateSignatureArgType(argType);
            }
        }
        
        /// <summary>
        /// Shape is argType ORDER BY orderByArgType. Both lists default to empty Sequences, and the
        /// ORDER and BY keywords are always created, so calling with no arguments still yields
        /// ORDER BY between two empty lists.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAggregateSignatureOrderBy AggregateSignatureOrderBy(
            Sequence<SqlParameterDeclarationValue, SqlComma> argType = null,
            Sequence<SqlParameterDeclarationValue, SqlComma> orderByArgType = null,
            Comments comments = default)
        {
            return CreateAggregateSignatureOrderBy(
                argType ?? Sequence<SqlParameterDeclarationValue, SqlComma>.Empty,
                SqlEmit.Instance.Keyword(AnsiKeyword.Order, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.By, comments),
                orderByArgType ?? Sequence<SqlParameterDeclarationValue, SqlComma>.Empty);
        }

        [ExcludeFromCodeCoverage]        
        internal PgAggregateSignatureOrderBy CreateAggregateSignatureOrderBy(
            Sequence<SqlParameterDeclarationValue, SqlComma> argType,
            SqlKeyword order,
            SqlKeyword by,
            Sequence<SqlParameterDeclarationValue, SqlComma> orderByArgType)
        {
            return new PgAggregateSignatureOrderBy(argType, order, by, orderByArgType);
        }

        /// <summary>
        /// Builds only the object part after COMMENT ON: the ACCESS and METHOD keywords followed by
        /// the name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnAccess CommentOnAccess(
            SqlName objectName,
            Comments comments = default)
        {
            return CreateCommentOnAccess(
                SqlEmit.Instance.Keyword(AnsiKeyword.Access, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Method, comments),
                objectName);
        }

        [ExcludeFromCodeCoverage]
        internal PgCommentOnAccess CreateCommentOnAccess(
            SqlKeyword access,
            SqlKeyword method,
            SqlName objectName)
        {
            return new PgCommentOnAccess(access, method, objectName);
        }

        /// <summary>
        /// AGGREGATE name ( signature ). AGGREGATE comes from the PostgreSQL set and the
        /// parentheses are ANSI punctuators, all receiving the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnAggregate CommentOnAggregate(
            SqlName aggregateName,
            PgAggregateSignature aggregateSignature,
            Comments comments = default)
        {
            return CreateCommentOnAggregate(
                Instance.Keyword(Ast.Keyword.Aggregate, comments),
                aggregateName,
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
                aggregateSignature,
                SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal PgCommentOnAggregate CreateCommentOnAggregate(
            PgKeyword aggregate,
            SqlName aggregateName,
            SqlPunctuator lpar,
            PgAggregateSignature aggregateSignature,
            SqlPunctuator rpar)
        {
            return new PgCommentOnAggregate(aggregate, aggregateName, lpar, aggregateSignature, rpar);
        }

        /// <summary>
        /// Wraps an existing cast specification as the COMMENT ON target, adding no tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnCast CommentOnCast(
            SqlCastSpecification castNode)
        {
            return CreateCommentOnCast(castNode);
        }

        [ExcludeFromCodeCoverage]
        internal PgCommentOnCast CreateCommentOnCast(
            SqlCastSpecification castNode)
        {
            return new PgCommentOnCast(castNode);
        }

        /// <summary>
        /// Shape is CONSTRAINT name ON [DOMAIN] target; the DOMAIN keyword is optional and placed
        /// just before target.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnConstraint CommentOnConstraint(
            SqlName constraintName,
            SqlName target,
            bool? domain = null, // Default false
            Comments comments = default)
        {
            // Precedence shapes the flag test: == binds tighter than ??, which binds tighter than
            // ?:, so it reads domain ?? (commentOnConstraintDomainDefaultValue == true). A
            // supplied domain is used as is; only a null domain consults the field. Example:
            // domain: true emits DOMAIN, and domain: null with the field false leaves the Option
            // empty.
            return CreateCommentOnConstraint(
                SqlEmit.Instance.Keyword(AnsiKeyword.Constraint, comments),
                constraintName,
                SqlEmit.Instance.Keyword(AnsiKeyword.On, comments),
                domain ?? commentOnConstraintDomainDefaultValue == true
                    ? SqlEmit.Instance.Keyword(AnsiKeyword.Domain, comments)
                    : Option<SqlKeyword>.Empty,
                target);
        }

        [ExcludeFromCodeCoverage]
        internal PgCommentOnConstraint CreateCommentOnConstraint(
            SqlKeyword constraint,
            SqlName constraintName,
            SqlKeyword on,
            Option<SqlKeyword> domain,
            SqlName target)
        {
            return new PgCommentOnConstraint(constraint, constraintName, on, domain, target);
        }

        /// <summary>
        /// EVENT comes from the PostgreSQL keyword set and TRIGGER from the ANSI set, giving EVENT
        /// TRIGGER name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnEvent CommentOnEvent(
            SqlName objectName,
            Comments comments = default)
        {
            return CreateCommentOnEvent(
                Instance.Keyword(Ast.Keyword.Event, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Trigger, comments),
                objectName);
        }
        
        [ExcludeFromCodeCoverage]
        internal PgCommentOnEvent CreateCommentOnEvent(
            PgKeyword @event,
            SqlKeyword trigger,
            SqlName objectName)
        {
            return new PgCommentOnEvent(@event, trigger, objectName);
        }

    }
}
