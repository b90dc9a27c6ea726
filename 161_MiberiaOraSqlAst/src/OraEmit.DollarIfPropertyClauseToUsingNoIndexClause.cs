/*
 * Builds Oracle SQL syntax-tree nodes for conditional-compilation ($IF) blocks and for
 * materialized-view clauses such as refresh, build, query rewrite, prebuilt-table and index
 * options. Each node kind has a public factory that creates the fixed keyword and punctuator
 * tokens itself, replaces null sequences with empty ones and wraps optional children with
 * Option.New, then passes the finished parts to an internal Create method. Most Create methods
 * only call the node constructor, but three check whether the node would hold no content and then
 * choose a constructor overload that takes a default LocationInfo by ref. Oracle-specific keywords
 * come from Instance.Keyword as OraKeyword tokens, and ANSI keywords come from
 * SqlEmit.Instance.Keyword as SqlKeyword tokens.
 */
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Zenletia.Common.AST;
using System.Collections.Generic;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Emit {
        /// <summary>
        /// Builds a $IF condition $THEN properties, optional else branch, $END node for property
        /// lists. The same comments value is passed to all three keyword calls ($IF, $THEN, $END)
        /// rather than to one of them. A null thenProperties is replaced with Sequence.Empty, so
        /// the node always receives a sequence. The else branch goes through Option.New, which lets
        /// callers leave it out.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraDollarIfPropertyClause DollarIfPropertyClause(
            SqlExpr conditionalExpression,
            Zenletia.Common.AST.Sequence<IOraPropertyClause> thenProperties = default,
            OraDollarIfPropertyElse @else = default,
            Zenletia.Common.AST.Comments comments = default)
        {
            // Arguments are named and listed in the order the parts appear in the written block:
            // $IF, condition, $THEN, properties, else, $END.
            return CreateDollarIfPropertyClause(
                dollarIf: Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.DollarIf, comments),
                conditionalExpression: conditionalExpression,
                dollarThen: Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.DollarThen, comments),
                thenProperties: thenProperties == null ? Zenletia.Common.AST.Sequence<IOraPropertyClause>.Empty : thenProperties,
                @else: Option.New(@else),
                dollarEnd: Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.DollarEnd, comments));
        }

        /// <summary>
        /// Passes the given parts straight to the constructor with no null substitution, so
        /// sequences and options reach the node exactly as the caller built them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraDollarIfPropertyClause CreateDollarIfPropertyClause(
            OraKeyword dollarIf,
            SqlExpr conditionalExpression,
            OraKeyword dollarThen,
            Zenletia.Common.AST.Sequence<IOraPropertyClause> thenProperties,
            Zenletia.Common.AST.Option<OraDollarIfPropertyElse> @else,
            OraKeyword dollarEnd)
        {
            return new OraDollarIfPropertyClause(
                dollarIf: dollarIf,
                conditionalExpression: conditionalExpression,
                dollarThen: dollarThen,
                thenProperties: thenProperties,
                @else: @else,
                dollarEnd: dollarEnd);
        }

        /// <summary>
        /// Builds the $ELSE branch of a property $IF block, where $ELSE is an Oracle keyword
        /// carrying the comments. Calling it with no arguments turns the null properties into
        /// Sequence.Empty and yields a bare $ELSE with no properties.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraDollarIfPropertyElse DollarIfPropertyElse(Zenletia.Common.AST.Sequence<IOraPropertyClause> properties = default, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateDollarIfPropertyElse(
                dollarElse: Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.DollarElse, comments),
                properties: properties == null ? Zenletia.Common.AST.Sequence<IOraPropertyClause>.Empty : properties);
        }

        /// <summary>
        /// Plain pass-through to the constructor; the caller must already hold the $ELSE keyword
        /// token and a sequence.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraDollarIfPropertyElse CreateDollarIfPropertyElse(
            OraKeyword dollarElse,
            Zenletia.Common.AST.Sequence<IOraPropertyClause> properties)
        {
            return new OraDollarIfPropertyElse(
                dollarElse: dollarElse,
                properties: properties);
        }

        /// <summary>
        /// Builds a statement-level $IF block: $IF condition $THEN statements, zero or more $ELSIF
        /// branches, an optional $ELSE branch and $END. The statements and elsIf sequences are
        /// null-checked separately, so DollarIfStatement(cond) gives empty statements and no $ELSIF
        /// branches. The comments value is passed to each of the three keyword calls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraDollarIfStatement DollarIfStatement(
            SqlExpr conditionalExpression,
            Zenletia.Common.AST.Sequence<ISqlStatement> statements = default,
            Zenletia.Common.AST.Sequence<OraDollarElsif> elsIf = default,
            OraDollarElse @else = default,
            Zenletia.Common.AST.Comments comments = default)
        {
            // The else branch is wrapped with Option.New, while the elsIf branches stay a plain
            // sequence, so the block can hold many $ELSIF parts but at most one $ELSE.
            return CreateDollarIfStatement(
                dollarIf: Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.DollarIf, comments),
                conditionalExpression: conditionalExpression,
                dollarThen: Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.DollarThen, comments),
                statements: statements == null ? Zenletia.Common.AST.Sequence<ISqlStatement>.Empty : statements,
                elsIf: elsIf == null ? Zenletia.Common.AST.Sequence<OraDollarElsif>.Empty : elsIf,
                @else: Option.New(@else),
                dollarEnd: Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.DollarEnd, comments));
        }

        /// <summary>
        /// Takes every token and child already built and forwards them unchanged, keeping the $IF,
        /// condition, $THEN, statements, $ELSIF, $ELSE, $END order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraDollarIfStatement CreateDollarIfStatement(
            OraKeyword dollarIf,
            SqlExpr conditionalExpression,
            OraKeyword dollarThen,
            Zenletia.Common.AST.Sequence<ISqlStatement> statements,
            Zenletia.Common.AST.Sequence<OraDollarElsif> elsIf,
            Zenletia.Common.AST.Option<OraDollarElse> @else,
            OraKeyword dollarEnd)
        {
            return new OraDollarIfStatement(
                dollarIf: dollarIf,
                conditionalExpression: conditionalExpression,
                dollarThen: dollarThen,
                statements: statements,
                elsIf: elsIf,
                @else: @else,
                dollarEnd: dollarEnd);
        }

        /// <summary>
        /// Builds a REFRESH keyword followed by refresh elements. A null refreshElements becomes
        /// Sequence.Empty, so MaterializedViewRefresh() yields a REFRESH node with no elements.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraMaterializedViewRefresh MaterializedViewRefresh(Zenletia.Common.AST.Sequence<OraRefreshElement> refreshElements = default, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateMaterializedViewRefresh(
                refresh: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Refresh, comments),
                refreshElements: refreshElements == null ? Zenletia.Common.AST.Sequence<OraRefreshElement>.Empty : refreshElements);
        }

        /// <summary>
        /// Forwards the REFRESH keyword and element sequence to the constructor without checks.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMaterializedViewRefresh CreateMaterializedViewRefresh(
            SqlKeyword refresh,
            Zenletia.Common.AST.Sequence<OraRefreshElement> refreshElements)
        {
            return new OraMaterializedViewRefresh(
                refresh: refresh,
                refreshElements: refreshElements);
        }

        /// <summary>
        /// Builds NEVER REFRESH from two ANSI keywords that both receive the same comments; the
        /// node takes no other input.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraNeverRefresh NeverRefresh(Zenletia.Common.AST.Comments comments = default)
        {
            return CreateNeverRefresh(
                never: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Never, comments),
                refresh: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Refresh, comments));
        }

        /// <summary>
        /// Forwards the two keyword tokens in NEVER, REFRESH order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraNeverRefresh CreateNeverRefresh(
            SqlKeyword never,
            SqlKeyword refresh)
        {
            return new OraNeverRefresh(
                never: never,
                refresh: refresh);
        }

        /// <summary>
        /// Takes no comments and builds no keyword here; the caller's refresh-method keyword is
        /// passed unchanged through CreateRefreshMethod to the constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraRefreshMethod RefreshMethod(OraRefreshMethodKeyword keyword)
        {
            return CreateRefreshMethod(keyword);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraRefreshMethod CreateRefreshMethod(OraRefreshMethodKeyword keyword)
        {
            return new OraRefreshMethod(keyword);
        }

        /// <summary>
        /// Builds a NEXT keyword followed by the caller's date expression, which is passed on as
        /// given; the comments attach only to the NEXT keyword call.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraRefreshNext RefreshNext(SqlExpr date, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateRefreshNext(
                next: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Next, comments),
                date: date);
        }

        /// <summary>
        /// Forwards NEXT and the date expression to the constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraRefreshNext CreateRefreshNext(
            SqlKeyword next,
            SqlExpr date)
        {
            return new OraRefreshNext(
                next: next,
                date: date);
        }

        /// <summary>
        /// Builds ON followed by the caller's option keyword. Only ON is created here, so the
        /// comments go to that call and not to the supplied option keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraRefreshOnOption RefreshOnOption(OraRefreshOnOptionKeyword optionKeyword, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateRefreshOnOption(
                on: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
                optionKeyword: optionKeyword);
        }

        /// <summary>
        /// Forwards the ON keyword and option keyword unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraRefreshOnOption CreateRefreshOnOption(
            SqlKeyword on,
            OraRefreshOnOptionKeyword optionKeyword)
        {
            return new OraRefreshOnOption(
                on: on,
                optionKeyword: optionKeyword);
        }

        /// <summary>
        /// Builds START WITH followed by a date expression; the START token is made from
        /// Keyword.Startt and WITH from Keyword.With, each getting the same comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraRefreshStartWith RefreshStartWith(SqlExpr date, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateRefreshStartWith(
                startt: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Startt, comments),
                with: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
                date: date);
        }

        /// <summary>
        /// Forwards the two keywords and the date in START, WITH, date order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraRefreshStartWith CreateRefreshStartWith(
            SqlKeyword startt,
            SqlKeyword with,
            SqlExpr date)
        {
            return new OraRefreshStartWith(
                startt: startt,
                with: with,
                date: date);
        }

        /// <summary>
        /// Wraps a sequence of start-with/next elements with no keyword of its own and no comments
        /// parameter. A null argument becomes Sequence.Empty, which then takes the empty branch in
        /// CreateRefreshStartWithNextClause.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraRefreshStartWithNextClause RefreshStartWithNextClause(Zenletia.Common.AST.Sequence<OraStartWithNextElement> startWithNextSequence = default)
        {
            return CreateRefreshStartWithNextClause(startWithNextSequence == null ? Zenletia.Common.AST.Sequence<OraStartWithNextElement>.Empty : startWithNextSequence);
        }

        /// <summary>
        /// Chooses between two constructor overloads by whether the sequence has any elements.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraRefreshStartWithNextClause CreateRefreshStartWithNextClause(
            Zenletia.Common.AST.Sequence<OraStartWithNextElement> startWithNextSequence)
        {
            // For an empty sequence, such as the one RefreshStartWithNextClause() produces from a
            // null argument, the overload taking an explicit location is used; one or more
            // elements go to the named-argument overload instead.
            if (startWithNextSequence.IsEmpty)
            {
                // The default location sits in a local because a ref argument has to be a
                // variable, not an expression.
                var location = default(Zenletia.Common.AST.LocationInfo);
                return new OraRefreshStartWithNextClause(
                    startWithNextSequence,
                    ref location);
            }
            return new OraRefreshStartWithNextClause(
                startWithNextSequence: startWithNextSequence);
        }

        /// <summary>
        /// Builds USING, the caller's ENFORCED or TRUSTED keyword, then CONSTRAINTS. The comments
        /// reach the USING and CONSTRAINTS calls but not the supplied middle keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraRefreshUsingConstraints RefreshUsingConstraints(OraEnforcedTrustedKeyword enforcedOrTrusted, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateRefreshUsingConstraints(
                @using: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments),
                enforcedOrTrusted: enforcedOrTrusted,
                constraints: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Constraints, comments));
        }

        /// <summary>
        /// Forwards the three tokens in USING, enforced-or-trusted, CONSTRAINTS order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraRefreshUsingConstraints CreateRefreshUsingConstraints(
            SqlKeyword @using,
            OraEnforcedTrustedKeyword enforcedOrTrusted,
            SqlKeyword constraints)
        {
            return new OraRefreshUsingConstraints(
                @using: @using,
                enforcedOrTrusted: enforcedOrTrusted,
                constraints: constraints);
        }

        /// <summary>
        /// Builds USING followed by rollback segment items, which RollbackSegmentItem can produce.
        /// A null list becomes Sequence.Empty, giving a USING node with no items.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraRefreshUsingRollbackSegments RefreshUsingRollbackSegments(Zenletia.Common.AST.Sequence<OraRollbackSegmentItem> rollbackSegments = default, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateRefreshUsingRollbackSegments(
                @using: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments),
                rollbackSegments: rollbackSegments == null ? Zenletia.Common.AST.Sequence<OraRollbackSegmentItem>.Empty : rollbackSegments);
        }

        /// <summary>
        /// Forwards the USING keyword and item sequence to the constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraRefreshUsingRollbackSegments CreateRefreshUsingRollbackSegments(
            SqlKeyword @using,
            Zenletia.Common.AST.Sequence<OraRollbackSegmentItem> rollbackSegments)
        {
            return new OraRefreshUsingRollbackSegments(
                @using: @using,
                rollbackSegments: rollbackSegments);
        }

        /// <summary>
        /// Builds WITH followed by a Choice between a primary-key node and an Oracle keyword. The
        /// Choice is forwarded untouched, so which alternative it holds is decided by the caller.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraRefreshWithClause RefreshWithClause(Zenletia.Common.AST.Choice<SqlPrimaryKey, OraKeyword> primaryKeyOrRowid, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateRefreshWithClause(
                @with: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
                primaryKeyOrRowid: primaryKeyOrRowid);
        }

        /// <summary>
        /// Forwards the WITH keyword and the Choice unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraRefreshWithClause CreateRefreshWithClause(
            SqlKeyword @with,
            Zenletia.Common.AST.Choice<SqlPrimaryKey, OraKeyword> primaryKeyOrRowid)
        {
            return new OraRefreshWithClause(
                @with: @with,
                primaryKeyOrRowid: primaryKeyOrRowid);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraRollbackSegmentItem RollbackSegmentItem(
            bool? @default = default,
            OraMasterLocalKeyword masterOrLocalKeyword = default,
            SqlName rollbackSegmentName = default,
            Zenletia.Common.AST.Comments comments = default)
        {
            // A null @default falls back to rollbackSegmentItemDefaultDefaultValue. When the
            // resolved flag is true a DEFAULT keyword is created; when it is false
            // Option<SqlKeyword>.Empty is used, so no DEFAULT token is built.
            return CreateRollbackSegmentItem(
                @default: (@default.GetValueOrDefault(rollbackSegmentItemDefaultDefaultValue) ?
                        SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments) : Option<SqlKeyword>.Empty),
                masterOrLocalKeyword: Option.New(masterOrLocalKeyword),
                rollback: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rollback, comments),
                segment: Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Segment, comments),
                rollbackSegmentName: Option.New(rollbackSegmentName));
        }

        /// <summary>
        /// Takes the already-resolved optional DEFAULT and other parts and forwards them in the
        /// item's written order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraRollbackSegmentItem CreateRollbackSegmentItem(
            Zenletia.Common.AST.Option<SqlKeyword> @default,
            Zenletia.Common.AST.Option<OraMasterLocalKeyword> masterOrLocalKeyword,
            SqlKeyword rollback,
            OraKeyword segment,
            Zenletia.Common.AST.Option<SqlName> rollbackSegmentName)
        {
            return new OraRollbackSegmentItem(
                @default: @default,
                masterOrLocalKeyword: masterOrLocalKeyword,
                rollback: rollback,
                segment: segment,
                rollbackSegmentName: rollbackSegmentName);
        }

        /// <summary>
        /// Builds BUILD followed by the caller's IMMEDIATE or DEFERRED keyword. This node is the
        /// optional buildClause child of PhysicalAndMaterializedViewProperties.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraBuildClause BuildClause(OraImmediateOrDeferredKeyword immediateOrDeferred, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateBuildClause(
                build: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Build, comments),
                immediateOrDeferred: immediateOrDeferred);
        }

        /// <summary>
        /// Forwards the BUILD keyword and the timing keyword to the constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraBuildClause CreateBuildClause(
            SqlKeyword build,
            OraImmediateOrDeferredKeyword immediateOrDeferred)
        {
            return new OraBuildClause(
                build: build,
                immediateOrDeferred: immediateOrDeferred);
        }

        /// <summary>
        /// Builds no tokens and has no comments parameter; it pairs the column alias name with an
        /// optional encrypt clause wrapped by Option.New.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraMaterializedViewColumnAlias MaterializedViewColumnAlias(SqlName columnAlias, OraColumnEncrypt encrypt = default)
        {
            return CreateMaterializedViewColumnAlias(
                columnAlias: columnAlias,
                encrypt: Option.New(encrypt));
        }

        /// <summary>
        /// Forwards the alias and optional encrypt clause without checks.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMaterializedViewColumnAlias CreateMaterializedViewColumnAlias(
            SqlName columnAlias,
            Zenletia.Common.AST.Option<OraColumnEncrypt> encrypt)
        {
            return new OraMaterializedViewColumnAlias(
                columnAlias: columnAlias,
                encrypt: encrypt);
        }

        /// <summary>
        /// Builds a parenthesised, comma-separated list of column elements. Sequence&lt;T,
        /// SqlComma&gt; carries the comma separators with the elements. Both parentheses get the
        /// same comments, and a null list becomes Sequence.Empty, so the call with no arguments
        /// gives just the two parentheses.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraMaterializedViewColumnElementList MaterializedViewColumnElementList(
            Zenletia.Common.AST.Sequence<OraMaterializedViewColumnElement, SqlComma> tableElements = default,
            Zenletia.Common.AST.Comments comments = default)
        {
            // The element sequence is placed between the Lpar and Rpar punctuators, matching the
            // written order of the list.
            return CreateMaterializedViewColumnElementList(
                lpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                tableElements: tableElements == null ? Zenletia.Common.AST.Sequence<OraMaterializedViewColumnElement, SqlComma>.Empty : tableElements,
                rpar: SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        /// <summary>
        /// Forwards the opening parenthesis, element sequence and closing parenthesis unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMaterializedViewColumnElementList CreateMaterializedViewColumnElementList(
            SqlPunctuator lpar,
            Zenletia.Common.AST.Sequence<OraMaterializedViewColumnElement, SqlComma> tableElements,
            SqlPunctuator rpar)
        {
            return new OraMaterializedViewColumnElementList(
                lpar: lpar,
                tableElements: tableElements,
                rpar: rpar);
        }

        /// <summary>
        /// Wraps a sequence of enable/disable clauses with no keyword of its own. A null argument
        /// becomes Sequence.Empty and takes the empty branch in
        /// CreateMaterializedViewEnableDisableClause.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraMaterializedViewEnableDisableClause MaterializedViewEnableDisableClause(Zenletia.Common.AST.Sequence<SqlClause> enableDisableClauses = default)
        {
            return CreateMaterializedViewEnableDisableClause(enableDisableClauses == null ? Zenletia.Common.AST.Sequence<SqlClause>.Empty : enableDisableClauses);
        }

        /// <summary>
        /// Picks a constructor overload by whether any clauses are present, the same way
        /// CreateRefreshStartWithNextClause does.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMaterializedViewEnableDisableClause CreateMaterializedViewEnableDisableClause(
            Zenletia.Common.AST.Sequence<SqlClause> enableDisableClauses)
        {
            // With no clauses the explicit-location overload gets a default LocationInfo; a
            // sequence with one or more clauses uses the named-argument overload.
            if (enableDisableClauses.IsEmpty)
            {
                // The default location is a local because the overload takes it by ref.
                var location = default(Zenletia.Common.AST.LocationInfo);
                return new OraMaterializedViewEnableDisableClause(
                    enableDisableClauses,
                    ref location);
            }
            return new OraMaterializedViewEnableDisableClause(
                enableDisableClauses: enableDisableClauses);
        }

        /// <summary>
        /// Builds FOR UPDATE from two ANSI keywords that share the comments; the node takes no
        /// other input.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraMaterializedViewForUpdateClause MaterializedViewForUpdateClause(Zenletia.Common.AST.Comments comments = default)
        {
            return CreateMaterializedViewForUpdateClause(
                @for: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
                update: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Update, comments));
        }

        /// <summary>
        /// Forwards FOR and UPDATE in that order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMaterializedViewForUpdateClause CreateMaterializedViewForUpdateClause(
            SqlKeyword @for,
            SqlKeyword update)
        {
            return new OraMaterializedViewForUpdateClause(
                @for: @for,
                update: update);
        }

        /// <summary>
        /// Wraps a Choice between a USING INDEX clause and a USING NO INDEX clause;
        /// UsingNoIndexClause below builds the second alternative. There is no comments parameter.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraMaterializedViewIndexClause MaterializedViewIndexClause(Zenletia.Common.AST.Choice<OraUsingIndexClause, OraUsingNoIndexClause> usingIndexOrUsingNoIndex)
        {
            return CreateMaterializedViewIndexClause(usingIndexOrUsingNoIndex);
        }

        /// <summary>
        /// Forwards the Choice to the constructor as given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMaterializedViewIndexClause CreateMaterializedViewIndexClause(
            Zenletia.Common.AST.Choice<OraUsingIndexClause, OraUsingNoIndexClause> usingIndexOrUsingNoIndex)
        {
            return new OraMaterializedViewIndexClause(
                usingIndexOrUsingNoIndex: usingIndexOrUsingNoIndex);
        }

        /// <summary>
        /// Wraps a single scope-for constraint node with no added tokens or comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraMaterializedViewScopedTableRefConstraint MaterializedViewScopedTableRefConstraint(OraScopeForConstraint scopeForConstraint)
        {
            return CreateMaterializedViewScopedTableRefConstraint(scopeForConstraint);
        }

        /// <summary>
        /// Forwards the scope node unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraMaterializedViewScopedTableRefConstraint CreateMaterializedViewScopedTableRefConstraint(
            OraScopeForConstraint scopeForConstraint)
        {
            return new OraMaterializedViewScopedTableRefConstraint(
                scopeForConstraint: scopeForConstraint);
        }

        /// <summary>
        /// Builds OF followed by the object type name; only OF is created here and gets the
        /// comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraOfObjectTypeClause OfObjectTypeClause(SqlName typeName, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateOfObjectTypeClause(
                of: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments),
                typeName: typeName);
        }

        /// <summary>
        /// Forwards OF and the type name to the constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraOfObjectTypeClause CreateOfObjectTypeClause(
            SqlKeyword of,
            SqlName typeName)
        {
            return new OraOfObjectTypeClause(
                of: of,
                typeName: typeName);
        }

        /// <summary>
        /// Builds ON PREBUILT TABLE with an optional reduced-precision clause. ON and TABLE are
        /// ANSI keywords and PREBUILT is an Oracle keyword, all given the same comments.
        /// ReducedPrecisionClause builds the optional child, which is wrapped here with Option.New.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraOnPrebuiltTableClause OnPrebuiltTableClause(OraReducedPrecisionClause reducedPrecision = default, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateOnPrebuiltTableClause(
                on: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
                prebuilt: Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Prebuilt, comments),
                table: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments),
                reducedPrecision: Option.New(reducedPrecision));
        }

        /// <summary>
        /// Forwards the three keywords and the optional clause in ON, PREBUILT, TABLE,
        /// reduced-precision order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraOnPrebuiltTableClause CreateOnPrebuiltTableClause(
            SqlKeyword on,
            OraKeyword prebuilt,
            SqlKeyword table,
            Zenletia.Common.AST.Option<OraReducedPrecisionClause> reducedPrecision)
        {
            return new OraOnPrebuiltTableClause(
                on: on,
                prebuilt: prebuilt,
                table: table,
                reducedPrecision: reducedPrecision);
        }

        /// <summary>
        /// Wraps a Choice between an ON PREBUILT TABLE clause and a physical-and-view properties
        /// node; both alternatives are built by factories in this class. The Choice is forwarded as
        /// given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraOnPrebuiltTableOrMaterializedViewProps OnPrebuiltTableOrMaterializedViewProps(
            Zenletia.Common.AST.Choice<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties> onPrebuiltTableOrViewProps)
        {
            return CreateOnPrebuiltTableOrMaterializedViewProps(onPrebuiltTableOrViewProps);
        }

        /// <summary>
        /// Forwards the Choice to the constructor unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraOnPrebuiltTableOrMaterializedViewProps CreateOnPrebuiltTableOrMaterializedViewProps(
            Zenletia.Common.AST.Choice<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties> onPrebuiltTableOrViewProps)
        {
            return new OraOnPrebuiltTableOrMaterializedViewProps(
                onPrebuiltTableOrViewProps: onPrebuiltTableOrViewProps);
        }

        /// <summary>
        /// Builds the caller's ENABLE or DISABLE keyword followed by ON QUERY COMPUTATION. The
        /// caller's keyword comes first and receives no comments; ON and QUERY are ANSI keywords
        /// and COMPUTATION is an Oracle keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraOnQueryComputationClause OnQueryComputationClause(SqlEnableDisableKeyword enableDisableKeyword, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateOnQueryComputationClause(
                enableDisableKeyword: enableDisableKeyword,
                on: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
                query: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Query, comments),
                computation: Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Computation, comments));
        }

        /// <summary>
        /// Forwards the four tokens in enable-or-disable, ON, QUERY, COMPUTATION order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraOnQueryComputationClause CreateOnQueryComputationClause(
            SqlEnableDisableKeyword enableDisableKeyword,
            SqlKeyword on,
            SqlKeyword query,
            OraKeyword computation)
        {
            return new OraOnQueryComputationClause(
                enableDisableKeyword: enableDisableKeyword,
                on: on,
                query: query,
                computation: computation);
        }

        /// <summary>
        /// Combines an optional starting physical property, a sequence of property clauses and an
        /// optional BUILD clause, with no keywords or comments. The sequence is null-checked into
        /// Sequence.Empty while the two single parts go through Option.New.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPhysicalAndMaterializedViewProperties PhysicalAndMaterializedViewProperties(
            OraStartingPhysicalProperty physicalPropertiesStart = default,
            Zenletia.Common.AST.Sequence<SqlClause> properties = default,
            OraBuildClause buildClause = default)
        {
            return CreatePhysicalAndMaterializedViewProperties(
                physicalPropertiesStart: Option.New(physicalPropertiesStart),
                properties: properties == null ? Zenletia.Common.AST.Sequence<SqlClause>.Empty : properties,
                buildClause: Option.New(buildClause));
        }

        /// <summary>
        /// Picks a constructor overload by whether the node carries any content.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPhysicalAndMaterializedViewProperties CreatePhysicalAndMaterializedViewProperties(
            Zenletia.Common.AST.Option<OraStartingPhysicalProperty> physicalPropertiesStart,
            Zenletia.Common.AST.Sequence<SqlClause> properties,
            Zenletia.Common.AST.Option<OraBuildClause> buildClause)
        {
            // The explicit-location overload runs only when all three parts are absent: no
            // starting property, an empty clause sequence and no BUILD clause. If properties holds
            // even one clause the condition is false and the named-argument overload runs.
            if (!physicalPropertiesStart.HasValue && properties.IsEmpty && !buildClause.HasValue)
            {
                // The default location is a local because it is passed by ref.
                var location = default(Zenletia.Common.AST.LocationInfo);
                return new OraPhysicalAndMaterializedViewProperties(
                    physicalPropertiesStart,
                    properties,
                    buildClause,
                    ref location);
            }
            return new OraPhysicalAndMaterializedViewProperties(
                physicalPropertiesStart: physicalPropertiesStart,
                properties: properties,
                buildClause: buildClause);
        }

        /// <summary>
        /// Builds the caller's ENABLE or DISABLE keyword followed by QUERY REWRITE; QUERY is an
        /// ANSI keyword and REWRITE an Oracle keyword, and only these two get the comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraQueryRewriteClause QueryRewriteClause(SqlEnableDisableKeyword enableDisable, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateQueryRewriteClause(
                enableDisable: enableDisable,
                query: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Query, comments),
                rewrite: Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Rewrite, comments));
        }

        /// <summary>
        /// Forwards the three tokens in enable-or-disable, QUERY, REWRITE order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraQueryRewriteClause CreateQueryRewriteClause(
            SqlEnableDisableKeyword enableDisable,
            SqlKeyword query,
            OraKeyword rewrite)
        {
            return new OraQueryRewriteClause(
                enableDisable: enableDisable,
                query: query,
                rewrite: rewrite);
        }

        /// <summary>
        /// Builds the caller's WITH or WITHOUT keyword followed by REDUCED PRECISION, where REDUCED
        /// is an Oracle keyword and PRECISION an ANSI one. OnPrebuiltTableClause takes this node as
        /// its optional child.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraReducedPrecisionClause ReducedPrecisionClause(SqlWithOrWithoutKeyword withWithout, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateReducedPrecisionClause(
                withWithout: withWithout,
                reduced: Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Reduced, comments),
                precision: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Precision, comments));
        }

        /// <summary>
        /// Forwards the three tokens in with-or-without, REDUCED, PRECISION order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraReducedPrecisionClause CreateReducedPrecisionClause(
            SqlWithOrWithoutKeyword withWithout,
            OraKeyword reduced,
            SqlKeyword precision)
        {
            return new OraReducedPrecisionClause(
                withWithout: withWithout,
                reduced: reduced,
                precision: precision);
        }

        /// <summary>
        /// Builds USING NO INDEX from three ANSI keywords, each getting the same comments. The
        /// result is the second alternative of the Choice that MaterializedViewIndexClause accepts.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Layout", "GCop702:DoNotFormatLineWithExpressionMoreThanCharacterLimit", Justification = "Auto-generated")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraUsingNoIndexClause UsingNoIndexClause(Zenletia.Common.AST.Comments comments = default)
        {
            return CreateUsingNoIndexClause(
                @using: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments),
                no: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments),
                index: SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments));
        }

        /// <summary>
        /// Forwards the USING, NO and INDEX tokens to the constructor in that order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraUsingNoIndexClause CreateUsingNoIndexClause(
            SqlKeyword @using,
            SqlKeyword no,
            SqlKeyword index)
        {
            return new OraUsingNoIndexClause(
                @using: @using,
                no: no,
                index: index);
        }
    }
}
