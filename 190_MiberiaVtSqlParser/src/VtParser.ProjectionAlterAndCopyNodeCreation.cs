/*
 * Builds syntax-tree nodes for the Vt SQL dialect from Coco tokens and from subtrees the grammar
 * has already built. The nodes cover match rules, regex and LIKE, timeseries, ALTER TABLE actions,
 * projections, partitions, FOR loops, CREATE TABLE heads, AS COPY, safe casts and LIMIT. Each
 * factory turns raw tokens into atoms through ToAtom, naming the keyword or punctuator it expects,
 * and passes child nodes through as given. Keyword-typed nodes are mapped through the shared
 * mapper, and comma lists pair elements with separator tokens through ToCommaSeq. Several
 * factories hand off to the SqlParser base version when the dialect-only token or clause is
 * absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Vt.Sql.Ast;
using Zenletia.Common.AST;
using Coco = Zenletia.Parsers.Coco;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Operator = Miberia.AnsiSql.AST.Operator;
using VtAst = Miberia.Vt.Sql.Ast;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.Vt.Sql.Parser
{
    public partial class VtParser : SqlParser
    {
        /// <summary>
        /// Builds a match rule from four optional tokens: the row and match tokens become atoms,
        /// and the all/first and event tokens go through the typed keyword helpers below, which
        /// yield null for a missing token.
        /// </summary>
        VtMatchRule CreateMacthRule( Coco.Token rows, Coco.Token matchKey, Coco.Token allfirst, Coco.Token events )
        {
            return new VtMatchRule
            ( 
                ToAtom( rows, Keyword.Row ),
                ToAtom( matchKey, Keyword.Match ),
                ToAllFirstKeyword( allfirst ),
                ToEventEventsKeyword( events ) ); 
        }

        /// <summary>
        /// Turns the event token into a typed keyword node and returns null when the grammar
        /// matched no such token, so callers can pass an absent token straight through.
        /// </summary>
        VtEventEvents ToEventEventsKeyword( Coco.Token type )
        {
            if ( type == null )
                return null;

            // The keyword enum's type name is passed to the mapper along with the token, alongside
            // the generic argument, for every typed keyword helper in this class.
            var ast = typeof( VtEventEventsKeywords ).Name;
            // The local metadata is handed by reference to CreateAtomMetadata, and the reference
            // it returns goes straight into the node constructor.
            AtomMetadata metadata = new AtomMetadata();
            return new VtEventEvents( type.val, mapper.GetKeyword<VtEventEventsKeywords>( type, ast ), ref CreateAtomMetadata( type, ref metadata ) );
        }

        /// <summary>
        /// Same pattern as ToEventEventsKeyword, for the all/first choice of a match rule: a null
        /// token gives a null node.
        /// </summary>
        VtAllFirst ToAllFirstKeyword( Coco.Token token )
        {
            if ( token == null )
                return null;

            var ast = typeof( AllFirstKeyword ).Name;
            AtomMetadata metadata = new AtomMetadata();
            return new VtAllFirst( token.val, mapper.GetKeyword<AllFirstKeyword>( token, ast ), ref CreateAtomMetadata( token, ref metadata ) );
        }

        /// <summary>
        /// Wraps a regex group: parentheses become atoms, the inner expressions become a sequence,
        /// and the optional operator that follows the group is attached as given.
        /// </summary>
        VtParenthesizedRegex CreateParenthesizedRegex( Coco.Token lpar, IList<SqlExpr> elements, Coco.Token rpar, VtRegexOperator oper )
        {
            return new VtParenthesizedRegex
            (
                ToAtom( lpar, Punctuator.Lpar ),
                elements.ToSeq(),
                ToAtom( rpar, Punctuator.Rpar ),
                oper
            );
        }

        /// <summary>
        /// A single regex term is the expression plus its optional operator; a null operator, as
        /// ToRegexOperator returns for a missing token, is stored as is.
        /// </summary>
        VtRegex CreateRegexExpr( SqlExpr expr, VtRegexOperator oper )
        {
            return new VtRegex
            (
                expr,
                oper
            );
        }

        /// <summary>
        /// Maps a regex operator token to a typed operator node through the mapper, returning null
        /// when no operator token was matched.
        /// </summary>
        VtRegexOperator ToRegexOperator( Coco.Token token )
        {
            if ( token == null )
                return null;

            var ast = typeof( RegexOperator ).Name;
            AtomMetadata metadata = new AtomMetadata();
            return new VtRegexOperator( token.val, mapper.GetKeyword<RegexOperator>( token, ast ), ref CreateAtomMetadata( token, ref metadata ) );
        }

        /// <summary>
        /// The keyword, the alias token and the subtrees keep grammar order: keyword, name, AS,
        /// time literal, OVER expression and ORDER BY, each passed through unchanged.
        /// </summary>
        VtTimeSeriesClause CreateTimeseriesClause( Coco.Token timeTk, SqlName name, Coco.Token aas, SqlLiteral time, SqlOverExpression over, SqlOrderBy orderBy )
        {
            return new VtTimeSeriesClause
            (
                    ToAtom( timeTk, VtAst.Keyword.Timeseries, false ),
                    name,
                    ToAtom( aas, Keyword.Aas ),
                    time,
                    over,
                    orderBy
             );
        }

        /// <summary>
        /// The NOT token is turned into an atom, while the LIKE operator arrives already typed from
        /// ToLikeOperator, so the dialect's LIKE variants are resolved before this call.
        /// </summary>
        protected virtual VtLikePredicate CreateLikePredicate( SqlExpr l, Coco.Token notTk, VtLikeOperator likeTk, SqlExpr rightExpr, SqlEscapeSpecifier es )
        {
            return new VtLikePredicate
            (
                l,
                ToAtom( notTk, Keyword.Not ),
                likeTk,
                rightExpr,
                es
            );
        }

        /// <summary>
        /// Resolves which LIKE variant the token names through the mapper; a null token yields a
        /// null operator.
        /// </summary>
        VtLikeOperator ToLikeOperator( Coco.Token token )
        {
            if ( token == null )
                return null;

            var ast = typeof(VtLikeOperators).Name;
            AtomMetadata metadata = new AtomMetadata();
            return new VtLikeOperator( token.val, mapper.GetKeyword<VtLikeOperators>( token, ast ), ref CreateAtomMetadata( token, ref metadata ) );
        }

        /// <summary>
        /// ADD COLUMN holds exactly one column element here, so it is wrapped in a one-item list.
        /// </summary>
        protected VtAddTableElement CreateAddTableElementDefinition( Coco.Token addToken, Coco.Token columnToken, SqlIfNotExists ifNotExists, SqlAddColumnElement tableElement )
        {
            var elements = new List<SqlAddColumnElement> {
                tableElement
            };
            // Both optional slots stay Option.Empty, and ToCommaSeq gets null separators because a
            // single element needs no commas.
            return new VtAddTableElement
               (
                   ToAtom( addToken, Keyword.Add ),
                   ToAtom( columnToken, Keyword.Column ),
                   ifNotExists,
                   Option.Empty,
                   ToCommaSeq( elements, null ),
                   Option.Empty
               );
        }

        /// <summary>
        /// ALL PROJECTIONS is two atoms with no children.
        /// </summary>
        protected virtual VtAllProjections CreateAllProjections( Coco.Token tkall, Coco.Token tkprojections )
        {
            return new VtAllProjections(
                                   ToAtom( tkall, Keyword.All ),
                                   ToAtom( tkprojections, VtAst.Keyword.Projections, false) );
        }

        /// <summary>
        /// A PROJECTIONS keyword followed by a column name list, which is stored unchanged.
        /// </summary>
        protected virtual VtProjectionsList CreateProjectionsList( Coco.Token tkprojections, SqlColumnNameList columnNameList)
        {
            return new VtProjectionsList(
                                   ToAtom( tkprojections, VtAst.Keyword.Projections, false ),
                                   columnNameList
                                );
        }

        /// <summary>
        /// Pairs an encoding clause with a projections list; both arrive built and are stored as
        /// given.
        /// </summary>
        protected virtual VtEncodingProjections CreateEncodingProjections(VtEncodingClause encodingClause, VtProjectionsList projectionsList )
        {
            return new VtEncodingProjections( encodingClause, projectionsList );
        }

        /// <summary>
        /// The SET/DROP token becomes a typed keyword through CreateSetDropKeywordAST, so a null
        /// token leaves the keyword slot null while the expression is still kept.
        /// </summary>
        protected virtual VtSetDropExpression CreateSetDropExpression( Coco.Token tk, SqlExpr expr )
        {
            return new VtSetDropExpression( CreateSetDropKeywordAST( tk ), expr );
        }

        /// <summary>
        /// Maps the SET/DROP token through the mapper into a typed keyword node; a null token
        /// yields null.
        /// </summary>
        protected virtual VtSetDropKeyword CreateSetDropKeywordAST( Coco.Token token )
        {
            if ( token == null )
                return null;

            var ast = typeof( SetDropKeyword ).Name;
            AtomMetadata metadata = new AtomMetadata();
            return new VtSetDropKeyword( token.val, mapper.GetKeyword<SetDropKeyword>( token, ast ), ref CreateAtomMetadata( token, ref metadata ) );
        }

        /// <summary>
        /// Declared to return the base SqlAlterTableConstraintDefinition type but always builds the
        /// Vt node, whose enabled/disabled keyword comes from ToEnabledDisabledKeyword and whose
        /// characteristics become a sequence.
        /// </summary>
        protected virtual SqlAlterTableConstraintDefinition CreateAlterTableConstraintDefinition( Coco.Token tka, SqlConstraintNameDefinition constraintName, Coco.Token tk, IList<ISqlConstraintCharacteristics> ce )
        {
            return new VtAlterTableConstraintDefinition( 
                ToAtom( tka, Keyword.Alter ), 
                constraintName, 
                ToEnabledDisabledKeyword( tk ),
                ce.ToSeq());
        }

        /// <summary>
        /// FORCE and OUTER become atoms, and the integer expression is stored as given.
        /// </summary>
        protected virtual VtForceOuter CreateForceOuter( Coco.Token tkforce, Coco.Token tkouter, SqlExpr integer )
        {
            return new VtForceOuter(
                            ToAtom( tkforce, Keyword.Force ),
                            ToAtom( tkouter, Keyword.Outer ),
                            integer );
        }

        /// <summary>
        /// Maps the include/exclude/materialize token to a typed keyword, with null for a missing
        /// token.
        /// </summary>
        protected virtual VtIncludeExcludeMaterializeKeyword CreateIncludeExcludeMaterializeKeyword( Coco.Token token )
        {
            if ( token == null )
                return null;

            var ast = typeof( IncludeExcludeMaterializeKeyword ).Name;
            AtomMetadata metadata = new AtomMetadata();
            return new VtIncludeExcludeMaterializeKeyword( token.val, mapper.GetKeyword<IncludeExcludeMaterializeKeyword>( token, ast ), ref CreateAtomMetadata( token, ref metadata ) );
        }

        /// <summary>
        /// The leading token goes through CreateIncludeExcludeMaterializeKeyword, so a missing
        /// token leaves that slot null while SCHEMA and PRIVILEGES still become atoms.
        /// </summary>
        protected virtual VtSchemaPrivileges CreateSchemaPrivileges( Coco.Token tk, Coco.Token tkschema, Coco.Token tkprivileges)
        {
            return new VtSchemaPrivileges( 
                CreateIncludeExcludeMaterializeKeyword( tk),
                ToAtom( tkschema, Keyword.Schema),
                ToAtom( tkprivileges, Keyword.Privileges)
                );
        }

        /// <summary>
        /// Combines an already-built partition clause with the REORGANIZE keyword atom.
        /// </summary>
        protected virtual VtPartitionReorganize CreatePartitionReorganize(VtPartitionClauseOption partitionClause, Coco.Token tkreorganize)
        {
            return new VtPartitionReorganize(
                                    partitionClause,
                                    ToAtom( tkreorganize, VtAst.Keyword.Reorganize, false)
               );
        }

        /// <summary>
        /// REMOVE PARTITIONING is two dialect keyword atoms with no children.
        /// </summary>
        protected virtual VtRemovePartitioning CreateRemovePartitioning( Coco.Token tkremove, Coco.Token tkpartitioning)
        {
            return new VtRemovePartitioning(
                                    ToAtom( tkremove, VtAst.Keyword.Remove, false),
                                    ToAtom( tkpartitioning, VtAst.Keyword.Partitioning, false)
               );
        }

        /// <summary>
        /// A bare REORGANIZE action holding only its keyword atom.
        /// </summary>
        protected virtual VtReorganize CreateReorganize( Coco.Token tkreorganize )
        {
            return new VtReorganize(
                ToAtom( tkreorganize, VtAst.Keyword.Reorganize, false )
            );
        }

        /// <summary>
        /// NO uses the ANSI keyword set, while PROJECTION uses the Vt keyword set, as the two
        /// ToAtom calls show.
        /// </summary>
        protected virtual VtNoProjection CreateNoProjection (Coco.Token noTk, Coco.Token projection)
        {
            return new VtNoProjection(
                                ToAtom( noTk, Keyword.No),
                                ToAtom( projection, VtAst.Keyword.Projection, false )
                );
        }

        /// <summary>
        /// The single token stands for the whole active-partition-count keyword, followed by the
        /// count expression.
        /// </summary>
        protected virtual VtSetActivePartitionCount CreateSetActivePartitionCount( Coco.Token tk, SqlExpr expr)
        {
            return new VtSetActivePartitionCount(
                                 ToAtom(tk, VtAst.Keyword.ActivePartitionCount, false),
                                 expr
                );
        }

        /// <summary>
        /// A MERGEOUT keyword atom with the expression that follows it.
        /// </summary>
        protected virtual VtMergeout CreateMergeout( Coco.Token tkmergeout, SqlExpr expr)
        {
            return new VtMergeout(
                            ToAtom(tkmergeout, VtAst.Keyword.Mergeout, false),
                             expr
                );
        }

        /// <summary>
        /// SET SCHEMA target: the SCHEMA atom plus the schema name as given.
        /// </summary>
        protected virtual VtSetSchema CreateSetSchema( Coco.Token tkschema, SqlName schemaName)
        {
            return new VtSetSchema(
                           ToAtom(tkschema, Keyword.Schema),
                            schemaName
                );
        }

        /// <summary>
        /// Wraps whatever ALTER TABLE SET action the grammar built under a SET atom.
        /// </summary>
        protected virtual VtAlterTableSet CreateAlterTableSet( Coco.Token tkset, VtAlterTableSetAction action)
        {
            return new VtAlterTableSet(
                                ToAtom(tkset, Keyword.Set),
                                action
               );
        }
        /// <summary>
        /// Range FOR loop body: the REVERSE token may be absent, the two bounds flank the
        /// double-dot atom, and the BY expression is passed through unchanged.
        /// </summary>
        protected virtual VtForRangeBody CreateForRangeBody( Coco.Token tkRange, Coco.Token tkReverse, SqlExpr leftExpr, Coco.Token tkDoubleDot, SqlExpr rightExpr, SqlByExpr byExpr)
        {
            return new VtForRangeBody(
                                ToAtom(tkRange, Keyword.Range),
                                ToAtom( tkReverse, Keyword.Reverse),
                                leftExpr,
                                ToAtom(tkDoubleDot, Punctuator.DoubleDot),
                                rightExpr,
                                byExpr
                );
        }

        /// <summary>
        /// Cursor FOR loop body: the CURSOR atom, the cursor name and its argument list from
        /// CreateCursorArgList.
        /// </summary>
        protected virtual VtForCursorBody CreateForCursorBody( Coco.Token tkCursor, SqlName cursorName, VtCursorArgList args )
        {
            return new VtForCursorBody(
                                ToAtom(tkCursor, Keyword.Cursor),
                                cursorName,
                                args
                );
        }

        /// <summary>
        /// Arguments and comma tokens are paired by ToCommaSeq inside atom-wrapped parentheses, so
        /// commas should hold the separators that lie between the args.
        /// </summary>
        protected virtual VtCursorArgList CreateCursorArgList( Coco.Token lpar, IList<VtCursorArg> args, IList<Coco.Token> commas, Coco.Token rpar )
        {
            return new VtCursorArgList(
                ToAtom( lpar, Punctuator.Lpar ),
                ToCommaSeq( args, commas ),
                ToAtom( rpar, Punctuator.Rpar ) );
        }

        /// <summary>
        /// A named cursor argument: the name, the colon-assign operator atom and the value
        /// expression.
        /// </summary>
        protected virtual VtCursorArg CreateCursorArg( SqlName name, Coco.Token tkColonAssign, SqlExpr value)
        {
            return new VtCursorArg(
                name,
                ToAtom(tkColonAssign, Operator.ColonAssign),
                value
                );
        }

        /// <summary>
        /// A DATE type with an optional precision, stored as given.
        /// </summary>
        protected virtual VtDate CreateDate(Coco.Token dt,  SqlDataTypeSize precision)
        {
            return new VtDate(
                ToAtom(dt, Keyword.Date),
                precision
                );
        }

        /// <summary>
        /// Uses the Vt node only when the flexible keyword token is present; otherwise the base
        /// ANSI overload builds the node without it, so ordinary CREATE TABLE statements keep the
        /// base node type.
        /// </summary>
        protected virtual ISqlCreateTableStart CreateCreateTableStart( Coco.Token create, SqlOrReplace orReplace, SqlTableScope tableScope, Coco.Token tkFlex, Coco.Token table, SqlIfNotExists ifNotExists )
        {
            if ( tkFlex == null )
                return
                base.CreateCreateTableStart( create, orReplace, tableScope, table, ifNotExists );

            return new VtCreateTableStart( ToAtom( create, Keyword.Create ), orReplace, tableScope, ToFlexibleKeyword( tkFlex), ToAtom( table, Keyword.Table ), ifNotExists );
        }

        /// <summary>
        /// Without a managed token the base version builds the node, receiving null for its two
        /// extra token positions.
        /// </summary>
        protected virtual SqlCreateExternalTableStart CreateExternalTableStart( Coco.Token create, Coco.Token managed, Coco.Token external, Coco.Token table, SqlIfNotExists ifNotExists )
        {
            if ( managed == null )
                return
                base.CreateExternalTableStart( create, null, external, null, table, ifNotExists );

            // With a managed token the Vt node gets Option.Empty in those same two slots and keeps
            // the managed keyword atom.
            return new VtCreateExternalTableStart( ToAtom( create, Keyword.Create ), ToAtom(managed, VtAst.Keyword.Managed, false), Option.Empty, ToAtom( external, Keyword.External ), Option.Empty, ToAtom( table, Keyword.Table ), ifNotExists );
        }

        /// <summary>
        /// The AS COPY ... FROM sources are joined with their comma tokens through ToCommaSeq; the
        /// column list may be whatever CreateAsCopyColumns produced.
        /// </summary>
        protected virtual VtAsCopyFrom CreateAsCopyFrom( Coco.Token tkAs, Coco.Token tkCopy, VtAsCopyColumns columns, Coco.Token tkFrom, IList<VtAsCopyFromSource> elements, IList<Coco.Token> commas )
        {
            return new VtAsCopyFrom( ToAtom( tkAs, Keyword.Aas ), ToAtom( tkCopy, Keyword.Copy_ ), columns, ToAtom( tkFrom, Keyword.From ), ToCommaSeq( elements, commas ) );
        }

        /// <summary>
        /// Column definitions between atom-wrapped parentheses are paired with their commas, after
        /// the COLUMNS and option keyword atoms.
        /// </summary>
        protected virtual VtAsCopyColumns CreateAsCopyColumns( Coco.Token tkColumns, Coco.Token tkOption, Coco.Token lpar, IList<SqlColumnDefinition> columnDefinitions, IList<Coco.Token> commas, Coco.Token rpar )
        {
            return new VtAsCopyColumns(
                ToAtom( tkColumns, Keyword.Columns ),
                ToAtom( tkOption, Keyword.Option_),
                ToAtom( lpar, Punctuator.Lpar ),
                ToCommaSeq( columnDefinitions, commas ),
                ToAtom( rpar, Punctuator.Rpar ) );
        }

        /// <summary>
        /// Delegates to the base column-definition factory, passing null as its second argument, so
        /// the definition is built from the name and options alone.
        /// </summary>
        protected virtual SqlColumnDefinition CreateAsCopyColumnDefinition( SqlName name, IList<ISqlColumnDefinitionOption> columnDefinitions )
        {
            return base.CreateColumnDefinition( name, null, columnDefinitions );
        }

        /// <summary>
        /// Couples a source expression with its optional ON part from CreateFromSourceOn.
        /// </summary>
        protected virtual VtAsCopyFromSource CreateAsCopyFromSource( SqlExpr source, VtFromSourceOn fromSourceOn )
        {
            return new VtAsCopyFromSource( source, fromSourceOn );
        }

        /// <summary>
        /// An ON keyword atom with the expression that follows it.
        /// </summary>
        protected virtual VtFromSourceOn CreateFromSourceOn( Coco.Token tkOn, SqlExpr expr )
        {
            return new VtFromSourceOn( ToAtom( tkOn, Keyword.On ), expr );
        }

        /// <summary>
        /// Postfix safe cast: the operand expression, the safe-cast operator atom and the target
        /// data type, in source order.
        /// </summary>
        protected virtual VtExplicitSafeCast CreateExplicitSafeCast( SqlExpr expression, Coco.Token safeCast, SqlDataType type )
        {
            return new VtExplicitSafeCast(
                expression,
                ToAtom( safeCast, VtAst.Operator.SAFECAST),
                type );
        }

        /// <summary>
        /// A type node made only of its single keyword atom.
        /// </summary>
        protected virtual VtCanonicalFloatVarcharType CreateCanonicalFloatVarcharType(Coco.Token canonicalfloatvarcharToken)
        {
            return new VtCanonicalFloatVarcharType(
                ToAtom(canonicalfloatvarcharToken, VtAst.Keyword.CanonicalFloatVarchar, false));
        }

        /// <summary>
        /// The nulls-equal keyword atom followed by the expression it governs.
        /// </summary>
        protected virtual VtNullsEqualExpr CreateNullsEqualExpr( Coco.Token nullsequalToken, SqlExpr expr )
        {
            return new VtNullsEqualExpr(
                ToAtom( nullsequalToken, VtAst.Keyword.NullsEqual, false) ,
                expr);
        }

        /// <summary>
        /// USING PARAMETERS: two keyword atoms, then the name/value pairs joined with their comma
        /// tokens.
        /// </summary>
        protected virtual VtUsingParameters CreateUsingParameters( Coco.Token tkUsing, Coco.Token tkParameter, IList<SqlNameExprValue> parameters, IList<Coco.Token> commas )
        {
            return new VtUsingParameters(
                ToAtom( tkUsing, Keyword.Using ),
                ToAtom( tkParameter, Keyword.Parameters ),
                ToCommaSeq( parameters, commas )
            );
        }

        /// <summary>
        /// A LIMIT with no OVER expression is left to the base factory, so only a LIMIT that
        /// carries an OVER expression becomes a Vt node, which keeps the offset and limit value
        /// alongside it.
        /// </summary>
        protected virtual SqlLimitClause CreateLimitClause(Coco.Token limit, SqlOffsetWithinLimitClause offset, SqlExpr limitVal, SqlOverExpression overExpression)
        {
            if (overExpression == null)
                return base.CreateLimitClause(limit, offset, limitVal);

            return new VtLimitClause(ToAtom(limit, Keyword.Limit), offset, limitVal, overExpression);
        }
    }
}
