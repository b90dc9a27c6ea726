/*
 * Turns tokens and sub-nodes recognized by the Snowflake grammar into AST nodes for routines,
 * sequences, databases, schemas, streams, stages, drops, deletes, truncates and inserts. Most
 * factories turn raw keyword and punctuation tokens into atoms through ToAtom overloads, pass
 * optional clauses through Option.Lift and lists through ToSeq or ToCommaSeq, then hand everything
 * to an Sf node constructor in source order. None of the methods keep state of their own; atom
 * metadata comes from the base parser's CreateAtomMetadata. For drop-schema, the kind of the
 * cascade/restrict token is worked out first, then a dedicated ToAtom overload builds the keyword.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using SnowKeyword = Miberia.SnowFlake.Sql.Ast.Keyword;

namespace Miberia.SnowFlake.Parser
{
    public partial class SnowParser : SqlParser
    {
        /// <summary>
        /// Builds the EXECUTE AS target from one token: a token of kind _CALLER becomes SfCaller,
        /// and every other kind falls through to SfOwner. Both branches build the keyword directly
        /// with base metadata rather than through ToAtom.
        /// </summary>
        SfCallerOrOwner CreateCallerOrOwner(Token tk)
        {
            if (tk.kind == Tokens._CALLER)
            {
                return new SfCaller(new SfKeyword(tk.val, SnowKeyword.Caller, ref base.CreateAtomMetadata(tk, ref var metadata, false)));
            }
            else
            {
                return new SfOwner(new SfKeyword(tk.val, SnowKeyword.Owner, ref base.CreateAtomMetadata(tk, ref var metadata, false)));
            }
        }

        /// <summary>
        /// Pairs the NOT and NULL tokens into a single SfNotNull node, with each token turned into
        /// its own keyword atom.
        /// </summary>
        SfNotNull CreateNotNull(Token not, Token nullToken)
        {
            var _not = ToAtom(not, Keyword.Not);
            var _null = ToAtom(nullToken, Keyword.Null);
            return new SfNotNull(_not, _null);
        }

        /// <summary>
        /// Unlike the function factory, the returns clause and body go to the node unwrapped, while
        /// the parameter list, comment and EXECUTE AS clause are lifted into options. The
        /// characteristics list is converted to a sequence first.
        /// </summary>
        SfCreateProcedure CreateCreateProcedure(SqlProcedureStart procedureStart, SqlName name, SqlParameterList parameterList, SqlReturnsClause returnsClause, IList<ISqlRoutineCharacteristic> characteristics, SfCommentClause CommentClause, SfExecuteAsClause executeAs, SqlRoutineBody body)
        {
            var execASList = Zenletia.Common.AST.SequenceExt.ToSeq(characteristics);
            var _body = body;
            return new SfCreateProcedure(
                procedureStart,
                name,
                Option.Lift(parameterList),
                returnsClause,
                execASList,
                Option.Lift(CommentClause),    //CommentClause
                Option.Lift(executeAs),
                _body
                );
        }

        /// <summary>
        /// Returns the Snowflake node through the ANSI base type, so callers of this overridable
        /// factory see an SqlCreateFunction. Every clause except the start, name and
        /// characteristics is lifted into an option, and two constructor slots between the comment
        /// and the body are always passed as Option.Empty.
        /// </summary>
        protected virtual SqlCreateFunction CreateCreateFunction(SqlFunctionDefinitionStart functionStart, SqlName name, SqlParameterList parameterList, SqlReturnsClause returnsClause, IList<ISqlRoutineCharacteristic> characteristics, SfCommentClause CommentClause, SqlRoutineBody body)
        {
            return new SfCreateFunction(
                functionStart, name, Option.Lift(parameterList)
                , Option.Lift(returnsClause)
                , Zenletia.Common.AST.SequenceExt.ToSeq(characteristics)
                , Option.Lift(CommentClause)   //CommentClause
                , Option.Empty
                , Option.Empty
                , Option.Lift(body)
                );
        }

        /// <summary>
        /// The CREATE, SEQUENCE and WITH tokens are turned into atoms, but only CREATE and SEQUENCE
        /// are passed as required parts; WITH, the start option, IF NOT EXISTS and the comment are
        /// lifted into options. The option list goes in as a sequence in the order parsed.
        /// </summary>
        SqlSequenceGeneratorDefinition CreateSequenceGeneratorDefinition(Token createToken, SqlStartOption startOption, Token sequenceToken, SqlIfNotExists ifNotExists, SqlName name, Token withToken, IList<ISqlCommonSequenceGeneratorOption> sequenceGeneratorOptions, SfCommentClause CommentClause)
        {
            var _createToken = ToAtom(createToken, Keyword.Create);
            var _sequenceToken = ToAtom(sequenceToken, Keyword.Sequence_);
            var _withToken = ToAtom(withToken, Keyword.With);
            return new SfCreateSequence(_createToken, Option.Lift(startOption), _sequenceToken, Option.Lift(ifNotExists), name, Option.Lift(_withToken), sequenceGeneratorOptions.ToSeq(), Option.Lift(CommentClause));
        }
        /// <summary>
        /// For a clause such as START WITH = 10, the START token is required, while WITH and the
        /// assignment operator are both lifted into options, so START 10 fits the same node.
        /// </summary>
        SqlSequenceGeneratorStartWithOption CreateSequenceGeneratorStartWithOption(Token startToken, Token withToken, Token assignToken, SqlSequenceGeneratorStartValue sequenceGeneratorStartValue)
        {
            var _startToken = ToAtom(startToken, Keyword.Startt);
            var _withToken = ToAtom(withToken, Keyword.With);
            var _assignToken = ToAtom(assignToken, global::Miberia.AnsiSql.AST.Operator.Assign);
            return new SfSequenceGeneratorStartWithOption(_startToken, Option.Lift(_withToken), Option.Lift(_assignToken), sequenceGeneratorStartValue);
        }
        /// <summary>
        /// Mirrors the start-with factory: INCREMENT is required, while BY and the assignment
        /// operator are optional, so INCREMENT 5 and INCREMENT BY = 5 both produce this node.
        /// </summary>
        SqlSequenceGeneratorIncrementByOption CreateSequenceGeneratorIncrementByOption(Token incrementToken, Token byToken, Token assignToken, SqlSequenceGeneratorIncrement sequenceGeneratorIncrement)
        {
            var _incrementToken = ToAtom(incrementToken, Keyword.Increment);
            var _byToken = ToAtom(byToken, Keyword.By);
            var _assignToken = ToAtom(assignToken, global::Miberia.AnsiSql.AST.Operator.Assign);
            return new SfSequenceGeneratorIncrementByOption(_incrementToken, Option.Lift(_byToken), Option.Lift(_assignToken), sequenceGeneratorIncrement);
        }

        /// <summary>
        /// GEOGRAPHY maps onto a plain simple data type built from the token's type alias, with
        /// null as the second argument.
        /// </summary>
        SqlDataType CreateGeospatialType(Token geographyToken)
        {
            return CreateSimpleDataType(ToSqlTypeAlias(geographyToken), null);
        }

        /// <summary>
        /// Handled the same way as the geography type: the token's alias becomes a simple data type
        /// with null as the second argument.
        /// </summary>
        SqlDataType CreateGeometryType(Token geometryToken)
        {
            return CreateSimpleDataType(ToSqlTypeAlias(geometryToken), null);
        }
               

        /// <summary>
        /// The time-travel clause arrives already wrapped in an Option from the grammar, so it is
        /// passed on without lifting.
        /// </summary>
        SfCloneStatement CreateCloneStatement(Token cloneToken, SqlName sourceName, Option<SfAtBeforeTimeTravel> atBeforeTimeTravel)
        {
            SqlKeyword _cloneToken = ToAtom(cloneToken, Keyword.Clone);
            return new SfCloneStatement(_cloneToken, sourceName, atBeforeTimeTravel);
        }
        /// <summary>
        /// TRANSIENT is optional and so is lifted after its atom is built, while CREATE and
        /// DATABASE are required; the configuration options become a sequence in the order parsed.
        /// </summary>
        SfCreateStandardDatabase CreateStandardDatabase(Token createToken, SqlOrReplace orReplace, Token transientToken, Token databaseToken, SqlIfNotExists ifNotExists, SqlName databaseName, IList<ISqlDdlOption> configurationElements)
        {
            var _createToken = ToAtom(createToken, Keyword.Create);
            var _transientToken = ToAtom(transientToken, SnowKeyword.Transient);
            var _databaseToken = ToAtom(databaseToken, Keyword.Database);
            return new SfCreateStandardDatabase(_createToken, Option.Lift(orReplace), Option.Lift(_transientToken), _databaseToken, Option.Lift(ifNotExists), databaseName, Zenletia.Common.AST.SequenceExt.ToSeq(configurationElements));
        }

        /// <summary>
        /// Same layout as the database factory, but the name comes as a schema name clause instead
        /// of a plain SqlName.
        /// </summary>
        SfCreateSchema CreateCreateSchema(Token createToken, SqlOrReplace orReplace, Token transientToken, Token schemaToken, SqlIfNotExists ifNotExists, SqlSchemaNameClause schemaName, IList<ISqlDdlOption> configurationElements)
        {            
            var _createToken = ToAtom(createToken, Keyword.Create);
            var _transientToken = ToAtom(transientToken, SnowKeyword.Transient);
            var _schemaToken = ToAtom(schemaToken, Keyword.Schema);
            return new SfCreateSchema(_createToken, Option.Lift(orReplace), Option.Lift(_transientToken), _schemaToken, Option.Lift(ifNotExists), schemaName, Zenletia.Common.AST.SequenceExt.ToSeq(configurationElements));
        }
    

        /// <summary>
        /// All three words of WITH MANAGED ACCESS are required here, so none is lifted; MANAGED
        /// uses the Snowflake keyword set, the other two the ANSI set.
        /// </summary>
        SfWithManagedAccess CreateWithManagedAccess(Token withToken, Token managedToken, Token accessToken)
        {
            var _withToken = ToAtom(withToken, Keyword.With);
            var _managedToken = ToAtom(managedToken, SnowKeyword.Managed);
            var _accessToken = ToAtom(accessToken, Keyword.Access);
            return new SfWithManagedAccess(_withToken, _managedToken, _accessToken);
        }

        /// <summary>
        /// The argument order follows the statement text: CREATE, OR REPLACE, STREAM, IF NOT
        /// EXISTS, name, COPY GRANTS, ON, source kind, source name, time travel, options. The
        /// source kind comes from one of the two stream-source factories below.
        /// </summary>
        SfCreateStream CreateCreateStream(Token createToken, SqlOrReplace orReplace,
            Token streamToken, SqlIfNotExists ifNotExists, SqlName name, SfCopyGrants copyGrants, Token onToken,
            SfCreateStreamSource streamSource, SqlName sourceName, SfAtBeforeTimeTravel atBeforeTimeTravel,
            IList<ISqlCreateTableOption> configurationElements)
        {
            SqlKeyword _createToken = ToAtom(createToken, Keyword.Create);
            SfKeyword _streamToken = ToAtom(streamToken, SnowKeyword.Stream);
            SqlKeyword _onToken = ToAtom(onToken, Keyword.On);
            return new SfCreateStream(_createToken, Option.Lift(orReplace),
            _streamToken, Option.Lift(ifNotExists), name, Option.Lift(copyGrants),
            _onToken, streamSource, sourceName, Option.Lift(atBeforeTimeTravel), SequenceExt.ToSeq(configurationElements));
        }

        /// <summary>
        /// TEMPORARY is optional and lifted after conversion; the stage options become a sequence
        /// in the order parsed.
        /// </summary>
        SfCreateStage CreateCreateStage(Token createToken, SqlOrReplace orReplace,
            Token temporary,  Token stageToken, SqlIfNotExists ifNotExists, SqlName name, IList<ISfStageOption> configurationElements)
        {
            SqlKeyword _createToken = ToAtom(createToken, Keyword.Create);
            SfKeyword _stageToken = ToAtom(stageToken, SnowKeyword.Stage);
            SqlKeyword _temporary = ToAtom(temporary, Keyword.Temporary);
            return new SfCreateStage(_createToken, Option.Lift(orReplace), Option.Lift(_temporary), _stageToken, Option.Lift(ifNotExists), name, SequenceExt.ToSeq(configurationElements));
        }

        /// <summary>
        /// Stream source for ON TABLE or ON EXTERNAL TABLE: EXTERNAL is lifted as optional and
        /// TABLE is required.
        /// </summary>
        SfCreateStreamSource CreateCreateStreamSourceTable(Token externalToken, Token tableToken)
        {
            SqlKeyword _externalToken = ToAtom(externalToken, Keyword.External);
            SqlKeyword _tableToken = ToAtom(tableToken, Keyword.Table);
            return new SfCreateStreamSourceTable(Option.Lift(_externalToken), _tableToken);
        }

        SfCreateStreamSource CreateCreateStreamSourceStage(Token stageToken)
        {
            return new SfCreateStreamSourceStage(ToAtom(stageToken, SnowKeyword.Stage));
        }




        /// <summary>
        /// The null check must come before GetCascadeRestrictKind, which reads the token's kind and
        /// would fail on a missing token. With no CASCADE or RESTRICT word, null is lifted as the
        /// option.
        /// </summary>
        SfDropSchema CreateDropSchemaStatement(Token drop, Token schema, SqlIfNotExists ifExists, SqlName schemaName, Token cascadeRestrict)
        {
            var _drop = ToAtom(drop, Keyword.Drop);
            var _schema = ToAtom(schema, Keyword.Schema);
            var _cascadeRestrict = cascadeRestrict != null ? ToAtom(cascadeRestrict, GetCascadeRestrictKind(cascadeRestrict)) : null;
            return new SfDropSchema(_drop, _schema, Zenletia.Common.AST.Option.Lift(ifExists), schemaName, Zenletia.Common.AST.Option.Lift(_cascadeRestrict));
        }

        /// <summary>
        /// Maps the keyword token to the enum by its ANSI token kind, so CASCADE gives
        /// CascadeRestrict.Cascade and RESTRICT gives CascadeRestrict.Restrict. Any other kind
        /// throws NotImplementedException rather than picking a default.
        /// </summary>
        CascadeRestrict GetCascadeRestrictKind(Token cascadeRestrictKeyword)
        {
            CascadeRestrict returnValue;
            if (cascadeRestrictKeyword.kind == Miberia.AnsiSql.Parser.Tokens._CASCADE)
            {
                returnValue = CascadeRestrict.Cascade;
            }
            else if (cascadeRestrictKeyword.kind == Miberia.AnsiSql.Parser.Tokens._RESTRICT)
            {
                returnValue = CascadeRestrict.Restrict;
            }
            else
            {
                throw new NotImplementedException("ReturnFirstAll " + cascadeRestrictKeyword.kind.ToString() + " is not supported.");
            }
            return returnValue;
        }

        /// <summary>
        /// Overload for the cascade/restrict enum; unlike the Caller/Owner path, it returns null
        /// for a missing token before building the keyword and its metadata.
        /// </summary>
        SfCascadeRestrictKeyword ToAtom(Token tk, Miberia.SnowFlake.Sql.Ast.CascadeRestrict kind)
        {
            if (tk is null) return null;
            return new SfCascadeRestrictKeyword(tk.val, kind, ref base.CreateAtomMetadata(tk, ref var metadata, false));
        }

        /// <summary>
        /// Each function name is first mapped through ToReferencedName, then matched with its
        /// separating commas; the parameter data types are matched separately with the second comma
        /// list between the parentheses atoms.
        /// </summary>
        SqlDropFunction CreateDropFunction(Token drop, Token functionToken, SqlIfNotExists ifExists, IList<SqlName> procedureNames, IList<Token> commas, Token lpar, IList<SqlDataType> datatypes, IList<Token> commas2, Token rpar)
        {
            return new SfDropFunction(
                ToAtom(drop, Keyword.Drop),
                ToAtom(functionToken, Keyword.Function),
                Option.Lift(ifExists),
                ToCommaSeq(procedureNames.Select(ToReferencedName).ToList(), commas),
                ToAtom(lpar, global::Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToCommaSeq(datatypes, commas2),
                ToAtom(rpar, global::Miberia.AnsiSql.AST.Punctuator.Rpar)
                );
        }

        /// <summary>
        /// Same shape as the drop-function factory, except that DROP and PROCEDURE are combined by
        /// CreateDropProcedureStart into a single start node instead of being passed as two atoms.
        /// </summary>
        SqlDropProcedure CreateDropProcedure(Token drop, Token procedureToken, SqlIfNotExists ifExists, IList<SqlName> procedureNames, IList<Token> commas, Token lpar, IList<SqlDataType> datatypes, IList<Token> commas2, Token rpar)
        {
            return new SfDropProcedure(
                CreateDropProcedureStart(drop, procedureToken),
                Option.Lift(ifExists),
                ToCommaSeq(procedureNames.Select(ToReferencedName).ToList(), commas),
                ToAtom(lpar, global::Miberia.AnsiSql.AST.Punctuator.Lpar),
                ToCommaSeq(datatypes, commas2),
                ToAtom(rpar, global::Miberia.AnsiSql.AST.Punctuator.Rpar)
                );
        }


        /// <summary>
        /// The FROM clause is required, USING and WHERE are lifted into options, and the last
        /// constructor slot is always Option.Empty.
        /// </summary>
        public ISqlDml CreateDelete(Token deleteToken, SqlFromClause from, SqlUsing @using, SqlWhereClause where)
        {
            var _deleteToken = ToAtom(deleteToken, Keyword.Delete);
            return new SfDelete(_deleteToken, from, Option.Lift(@using), Option.Lift(where), Option.Empty);
        }
        /// <summary>
        /// When IF EXISTS is absent, the work goes to the overload without that argument, so only
        /// statements with IF EXISTS build the Snowflake node here. The table names are matched
        /// with their commas, and the options become a sequence.
        /// </summary>
        SqlTruncateTableStatement CreateTruncateTableStatement(Token truncateToken, Token tableToken, SqlIfNotExists ifExists, IList<SqlName> names, IList<Token> commas, IList<ISqlTruncateTableOption> options)
        {
            var _truncateToken = ToAtom(truncateToken, Keyword.Truncate);
            var _tableToken = Option.Lift(ToAtom(tableToken, Keyword.Table));

            if (ifExists == null)
            {
                return CreateTruncateTableStatement(truncateToken, tableToken, names, commas, options);
            }

            return new SfTruncateTableStatement(_truncateToken, _tableToken, Option.Lift(ifExists), ToCommaSeq(names, commas), Zenletia.Common.AST.SequenceExt.ToSeq(options));
        }

        /// <summary>
        /// Overridable so a derived parser can build a different start node; OVERWRITE is lifted as
        /// optional, so both INSERT and INSERT OVERWRITE use this path.
        /// </summary>
        protected virtual SqlInsertStatementStart CreateInsertStatementStart(Token insertToken, Token overwriteToken)
        {
            var _insertToken = ToAtom(insertToken, Keyword.Insert);
            var _overwriteToken = ToAtom(overwriteToken, Keyword.Overwrite);
            return new SfInsertStatementStart(_insertToken, Option.Lift(_overwriteToken));
        }
    }
}
