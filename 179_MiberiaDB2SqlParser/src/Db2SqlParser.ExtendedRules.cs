/*
 * Builds DB2-specific syntax tree nodes from the tokens and child nodes the grammar hands over.
 * Each protected virtual Create method wraps its tokens as atoms tagged with a keyword, punctuator
 * or operator, then passes them with any child nodes to a node constructor in grammar order;
 * subclasses can override any of them. The private keyword helpers turn one token into a typed
 * keyword node by asking the shared static mapper for the enum value, and return null for a null
 * token so an optional word stays absent. Comma-separated lists go through ToCommaSeq, which
 * receives the items and their separating comma tokens together.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using Miberia.DB2.Sql.Parser;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Db2Keyword = Miberia.DB2.Sql.Ast.Keyword;
namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser
    {

        #region CreateCurrentLocaleLcKeyword
        /// <summary>
        /// Builds the CURRENT LOCALE node. The first two words are plain keyword atoms, while the
        /// third token can be one of several words, so it goes through ToLcKeyword to become a
        /// typed keyword node.
        /// </summary>
        protected virtual Db2CurrentLocaleLcKeyword CreateCurrentLocaleLcKeyword(Token tkcurrent, Token tklocale, Token tklckeyword)
        {
            return new Db2CurrentLocaleLcKeyword(this.ToAtom(tkcurrent, Keyword.Current)
                , ToAtom(tklocale, Ast.Keyword.LOCALE)
                , ToLcKeyword(tklckeyword)
            );
        }
        #endregion

        #region ToLcKeyword
        /// <summary>
        /// Resolves a token to its LcKeywords value through the shared mapper and returns null for
        /// a null token. The other private keyword helpers below follow the same steps with a
        /// different enum type.
        /// </summary>
        private Db2LcKeyword ToLcKeyword(Token token)
        {
            if (token == null)
            {
                return null;
            }

            // The enum type's name is passed to GetKeyword along with the token, so renaming the
            // LcKeywords type changes the string the mapper receives.
            string name = typeof(LcKeywords).Name;
            // CreateAtomMetadata takes this fresh local by reference, and its result is passed on
            // by reference, so the local must exist before the call.
            AtomMetadata extraData = new AtomMetadata();
            return new Db2LcKeyword(token.val, mapper.GetKeyword<LcKeywords>(token, name), ref this.CreateAtomMetadata(token, ref extraData, false));
        }
        #endregion

        #region CreateCurrentLockTimeout
        /// <summary>
        /// CURRENT takes its tag from the ANSI Keyword alias, while LOCK and TIMEOUT take theirs
        /// from Ast.Keyword. The same split appears in the CURRENT special-register builders below.
        /// </summary>
        protected virtual Db2CurrentLockTimeout CreateCurrentLockTimeout(Token tkcurrent, Token tklock, Token tktimeout)
        {
            return new Db2CurrentLockTimeout(this.ToAtom(tkcurrent, Keyword.Current)
                , ToAtom(tklock, Ast.Keyword.LOCK)
                , ToAtom(tktimeout, Ast.Keyword.TIMEOUT)
            );
        }
        #endregion

        #region CreateCurrentMaintainedTable
        /// <summary>
        /// Builds the six-word CURRENT MAINTAINED TABLE TYPES FOR OPTIMIZATION node. The
        /// constructor takes the atoms in the order the words are written, so the arguments must
        /// not be reordered.
        /// </summary>
        protected virtual Db2CurrentMaintainedTable CreateCurrentMaintainedTable(Token tkcurrent, Token tkmaintained, Token tktable, Token tktypes, Token tkfor, Token tkoptimization)
        {
            return new Db2CurrentMaintainedTable(this.ToAtom(tkcurrent, Keyword.Current)
                , ToAtom(tkmaintained, Ast.Keyword.MAINTAINED)
                , this.ToAtom(tktable, Keyword.Table)
                , ToAtom(tktypes, Ast.Keyword.TYPES)
                , this.ToAtom(tkfor, Keyword.For)
                , ToAtom(tkoptimization, Ast.Keyword.OPTIMIZATION)
            );
        }
        #endregion

        #region CreateCurrentMdcRolloutMode
        /// <summary>
        /// Builds the CURRENT MDC ROLLOUT MODE node from four separate keyword tokens.
        /// </summary>
        protected virtual Db2CurrentMdcRolloutMode CreateCurrentMdcRolloutMode(Token tkcurrent, Token tkmdc, Token tkrollout, Token tkmode)
        {
            return new Db2CurrentMdcRolloutMode(this.ToAtom(tkcurrent, Keyword.Current)
                , ToAtom(tkmdc, Ast.Keyword.MDC)
                , ToAtom(tkrollout, Ast.Keyword.ROLLOUT)
                , ToAtom(tkmode, Ast.Keyword.MODE)
            );
        }
        #endregion

        #region CreateCurrentOptimizationProfile
        /// <summary>
        /// PROFILE is tagged from the ANSI Keyword alias, while OPTIMIZATION comes from
        /// Ast.Keyword.
        /// </summary>
        protected virtual Db2CurrentOptimizationProfile CreateCurrentOptimizationProfile(Token tkcurrent, Token tkoptimization, Token tkprofile)
        {
            return new Db2CurrentOptimizationProfile(this.ToAtom(tkcurrent, Keyword.Current)
                , ToAtom(tkoptimization, Ast.Keyword.OPTIMIZATION)
                , this.ToAtom(tkprofile, Keyword.Profile)
            );
        }
        #endregion

        #region CreateCurrentPackagePath
        /// <summary>
        /// Builds the CURRENT PACKAGE PATH node; PATH uses the ANSI tag and PACKAGE the DB2 one.
        /// </summary>
        protected virtual Db2CurrentPackagePath CreateCurrentPackagePath(Token tkcurrent, Token tkpackage, Token tkpath)
        {
            return new Db2CurrentPackagePath(this.ToAtom(tkcurrent, Keyword.Current)
                , ToAtom(tkpackage, Ast.Keyword.PACKAGE)
                , this.ToAtom(tkpath, Keyword.Path)
            );
        }
        #endregion

        #region CreateCurrentPath
        /// <summary>
        /// Builds the two-word CURRENT PATH node. It differs from CreateCurrentPackagePath only by
        /// the missing PACKAGE atom.
        /// </summary>
        protected virtual Db2CurrentPath CreateCurrentPath(Token tkcurrent, Token tkpath)
        {
            return new Db2CurrentPath(this.ToAtom(tkcurrent, Keyword.Current)
                , this.ToAtom(tkpath, Keyword.Path)
            );
        }
        #endregion

        #region CreateCurrentQueryOptimization
        /// <summary>
        /// Builds CURRENT QUERY OPTIMIZATION; QUERY is tagged from the ANSI Keyword alias.
        /// </summary>
        protected virtual Db2CurrentQueryOptimization CreateCurrentQueryOptimization(Token tkcurrent, Token tkquery, Token tkoptimization)
        {
            return new Db2CurrentQueryOptimization(this.ToAtom(tkcurrent, Keyword.Current)
                , this.ToAtom(tkquery, Keyword.Query)
                , ToAtom(tkoptimization, Ast.Keyword.OPTIMIZATION)
            );
        }
        #endregion

        #region CreateCurrentRefreshAge
        /// <summary>
        /// Builds CURRENT REFRESH AGE; only AGE needs a tag from Ast.Keyword.
        /// </summary>
        protected virtual Db2CurrentRefreshAge CreateCurrentRefreshAge(Token tkcurrent, Token tkrefresh, Token tkage)
        {
            return new Db2CurrentRefreshAge(this.ToAtom(tkcurrent, Keyword.Current)
                , this.ToAtom(tkrefresh, Keyword.Refresh)
                , ToAtom(tkage, Ast.Keyword.AGE)
            );
        }
        #endregion

        #region CreateCurrentUnderscoreServer
        /// <summary>
        /// Takes one token for the whole underscored word and tags it CURRENT_SERVER, unlike the
        /// spaced forms above, which get one token per word.
        /// </summary>
        protected virtual Db2CurrentUnderscoreServer CreateCurrentUnderscoreServer(Token tkcurrentServer)
        {
            return new Db2CurrentUnderscoreServer(ToAtom(tkcurrentServer, Db2Keyword.CURRENT_SERVER));
        }
        #endregion

        #region CreateCurrentSqlCcflags
        /// <summary>
        /// Builds CURRENT followed by SQL_CCFLAGS, where the second word arrives as a single
        /// underscored token.
        /// </summary>
        protected virtual Db2CurrentSqlCcflags CreateCurrentSqlCcflags(Token tkcurrent, Token tksqlccflags)
        {
            return new Db2CurrentSqlCcflags(this.ToAtom(tkcurrent, Keyword.Current)
                , ToAtom(tksqlccflags, Db2Keyword.SQL_CCFLAGS)
            );
        }
        #endregion

        #region CreateCurrentTemporalBusinessTime
        /// <summary>
        /// Builds CURRENT TEMPORAL BUSINESS_TIME, with BUSINESS_TIME passed in as one token.
        /// </summary>
        protected virtual Db2CurrentTemporalBusinessTime CreateCurrentTemporalBusinessTime(Token tkcurrent, Token tktemporal, Token tkbusinessTime)
        {
            return new Db2CurrentTemporalBusinessTime(this.ToAtom(tkcurrent, Keyword.Current)
                , ToAtom(tktemporal, Ast.Keyword.TEMPORAL)
                , ToAtom(tkbusinessTime, Db2Keyword.BUSINESS_TIME)
            );
        }
        #endregion

        #region CreateCurrentTemporalSystemTime
        /// <summary>
        /// Builds CURRENT TEMPORAL SYSTEM_TIME. Unlike the business-time variant, the last word is
        /// tagged from the ANSI Keyword alias as SystemTime.
        /// </summary>
        protected virtual Db2CurrentTemporalSystemTime CreateCurrentTemporalSystemTime(Token tkcurrent, Token tktemporal, Token tksystemTime)
        {
            return new Db2CurrentTemporalSystemTime(this.ToAtom(tkcurrent, Keyword.Current)
                , ToAtom(tktemporal, Ast.Keyword.TEMPORAL)
                , this.ToAtom(tksystemTime, Keyword.SystemTime)
            );
        }
        #endregion

        #region CreateCurrentTimezone
        /// <summary>
        /// Builds the spaced CURRENT TIMEZONE form from two tokens. CreateCurrentUnderscoreTimezone
        /// handles the single-token form.
        /// </summary>
        protected virtual Db2CurrentTimezone CreateCurrentTimezone(Token tkcurrent, Token tktimezone)
        {
            return new Db2CurrentTimezone(this.ToAtom(tkcurrent, Keyword.Current)
                , ToAtom(tktimezone, Ast.Keyword.TIMEZONE)
            );
        }
        #endregion

        #region CreateCurrentUnderscoreTimezone
        /// <summary>
        /// Builds the single-token CURRENT_TIMEZONE form, which is a separate node type from the
        /// two-token CURRENT TIMEZONE.
        /// </summary>
        protected virtual Db2CurrentUnderscoreTimezone CreateCurrentUnderscoreTimezone(Token tkcurrentTimezone)
        {
            return new Db2CurrentUnderscoreTimezone(ToAtom(tkcurrentTimezone, Db2Keyword.CURRENT_TIMEZONE));
        }
        #endregion

        #region CreateCursorParameterDeclaration
        /// <summary>
        /// Pairs an already parsed name and data type into one cursor parameter; no tokens are
        /// involved.
        /// </summary>
        protected virtual Db2CursorParameterDeclaration CreateCursorParameterDeclaration(SqlName name, SqlDataType type)
        {
            return new Db2CursorParameterDeclaration(name, type);
        }
        #endregion

        #region CreateCursorParameterContainer
        /// <summary>
        /// Wraps the cursor parameter list in its parentheses. The items and the comma tokens are
        /// passed to ToCommaSeq together, which keeps the separators in the node.
        /// </summary>
        protected virtual Db2CursorParameterContainer CreateCursorParameterContainer(Token tklpar, IList<Db2CursorParameterDeclaration> items, IList<Token> commas, Token tkrpar)
        {
            return new Db2CursorParameterContainer(this.ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar), this.ToCommaSeq<Db2CursorParameterDeclaration>(items, commas), this.ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
        }
        #endregion

        #region CreateVariableDeclarationResultSet
        /// <summary>
        /// Builds the RESULT_SET_LOCATOR VARYING type used in a variable declaration, where the
        /// first token is tagged with the underscored DB2 keyword.
        /// </summary>
        protected virtual Db2VariableDeclarationResultSet CreateVariableDeclarationResultSet(Token tkresultSet, Token tkvarying)
        {
            return new Db2VariableDeclarationResultSet(ToAtom(tkresultSet, Db2Keyword.RESULT_SET_LOCATOR), this.ToAtom(tkvarying, Keyword.Varying));
        }
        #endregion

        #region CreateConditionDeclaration
        /// <summary>
        /// Builds DECLARE name CONDITION FOR state. The name and the error state condition are
        /// child nodes that were already parsed, and only the three keyword tokens become atoms
        /// here.
        /// </summary>
        protected virtual Db2ConditionDeclaration CreateConditionDeclaration(Token tkDeclare, SqlName name, Token tkCondition
            , Token tkFor, SqlErrorStateCondition state)
        {
            return new Db2ConditionDeclaration(this.ToAtom(tkDeclare, Keyword.Declare)
                , name
                , this.ToAtom(tkCondition, Keyword.Condition)
                , this.ToAtom(tkFor, Keyword.For)
                , state
            );
        }
        #endregion

        #region CreateReturnCodesDeclaration
        /// <summary>
        /// Builds the declaration of a return-code variable. The first token goes through the
        /// SqlstateSqlcode helper and the type token through the CharCharacterIntInteger helper.
        /// The size and default constant nodes pass through unchanged, and a null tkDefault leaves
        /// the default keyword atom to ToAtom.
        /// </summary>
        protected virtual Db2ReturnCodesDeclaration CreateReturnCodesDeclaration(Token tkStateCode, Token tkDataType, Miberia.AnsiSql.AST.SqlDataTypeSize size,
            Token tkDefault, SqlExpr defaultConstant)
        {
            return new Db2ReturnCodesDeclaration(CreateSqlstateSqlCodeAST(tkStateCode)
                , CreateCharCharacterIntIntegerKeywordAST(tkDataType)
                , size
                , this.ToAtom(tkDefault, Keyword.Default)
                , defaultConstant
            );
        }
        #endregion

        #region CreateDeclarationItemList
        /// <summary>
        /// Wraps a single declaration item in a one-element list and hands it to the base class
        /// overload that takes a list. The DB2 grammar can then build the declare body from one
        /// item.
        /// </summary>
        protected virtual SqlDeclareStatementBody CreateDeclarationItemList(SqlDeclarationItemWithSemiColon item)
        {
            return base.CreateDeclarationItemList(new List<SqlDeclarationItemWithSemiColon>() { item });
        }
        #endregion

        #region Hidden TraceBehavior Section for CreateSqlstateSqlCode
        /// <summary>
        /// Resolves the return-code keyword token to its SqlstateSqlcode value through the mapper.
        /// A null token yields null instead of a keyword node.
        /// </summary>
        private Db2SqlstateSqlcodeKeyword CreateSqlstateSqlCodeAST(Token token)
        {
            if (token == null)
            {
                return null;
            }

            string name = typeof(SqlstateSqlcode).Name;
            AtomMetadata extraData = new AtomMetadata();
            return new Db2SqlstateSqlcodeKeyword(token.val, mapper.GetKeyword<SqlstateSqlcode>(token, name), ref this.CreateAtomMetadata(token, ref extraData, false));
        }
        #endregion

        #region Hidden TraceBehavior Section for CreateCharCharacterInt
        /// <summary>
        /// Resolves the data-type token of a return-code declaration to a CharCharacterIntInteger
        /// value. It has the same null-token behavior as the other keyword helpers.
        /// </summary>
        private Db2CharCharacterIntIntegerKeyword CreateCharCharacterIntIntegerKeywordAST(Token token)
        {
            if (token == null)
            {
                return null;
            }

            string name = typeof(CharCharacterIntInteger).Name;
            AtomMetadata extraData = new AtomMetadata();
            return new Db2CharCharacterIntIntegerKeyword(token.val, mapper.GetKeyword<CharCharacterIntInteger>(token, name), ref this.CreateAtomMetadata(token, ref extraData, false));
        }
        #endregion

        #region CreateCursorValueConstructor
        /// <summary>
        /// Builds a parenthesized CURSOR value constructor. Sensitivity, parameter container,
        /// holdability and the query or name arrive as parsed nodes and are placed between the
        /// keyword and parenthesis atoms in source order.
        /// </summary>
        protected virtual Db2CursorValueConstructor CreateCursorValueConstructor(Token tklpar, SqlCursorSensitivity sensitivity,
            Token tkcursor, Db2CursorParameterContainer cursorParameter, SqlCursorHoldability holdability, Token tkfor, SqlCursorSetQueryOrName value, Token tkrpar)
        {
            return new Db2CursorValueConstructor(this.ToAtom(tklpar, Miberia.AnsiSql.AST.Punctuator.Lpar), sensitivity, this.ToAtom(tkcursor, Keyword.Cursor)
                , cursorParameter, holdability, this.ToAtom(tkfor, Keyword.For), value, this.ToAtom(tkrpar, Miberia.AnsiSql.AST.Punctuator.Rpar)
            );
        }
        #endregion

        #region Hidden TraceBehavior Section for CreateDefaultConstant
        /// <summary>
        /// Resolves the constant token used in an assignment to a DefaultConstant value. A null
        /// token gives null, so the caller receives a node wrapping null.
        /// </summary>
        private Db2DefaultConstantKeyword CreateDefaultConstantKeywordAST(Token token)
        {
            if (token == null)
            {
                return null;
            }

            string name = typeof(DefaultConstant).Name;
            AtomMetadata extraData = new AtomMetadata();
            return new Db2DefaultConstantKeyword(token.val, mapper.GetKeyword<DefaultConstant>(token, name), ref this.CreateAtomMetadata(token, ref extraData, false));
        }
        #endregion

        #region CreateAssignConstant
        /// <summary>
        /// Wraps the keyword node from CreateDefaultConstantKeywordAST in an assignment constant
        /// node.
        /// </summary>
        protected virtual Db2AssignConstant CreateAssignConstant(Token tk)
        {
            return new Db2AssignConstant(CreateDefaultConstantKeywordAST(tk));
        }
        #endregion

        #region Hidden TraceBehavior Section for CreateCallerClient
        /// <summary>
        /// Resolves the target token of WITH RETURN TO to a CallerClient value through the mapper.
        /// </summary>
        private Db2CallerClientKeyword CreateCallerClientKeywordAST(Token token)
        {
            if (token == null)
            {
                return null;
            }

            string name = typeof(CallerClient).Name;
            AtomMetadata extraData = new AtomMetadata();
            return new Db2CallerClientKeyword(token.val, mapper.GetKeyword<CallerClient>(token, name), ref this.CreateAtomMetadata(token, ref extraData, false));
        }
        #endregion

        #region CreateWithReturn
        /// <summary>
        /// The return type is the ANSI SqlCursorReturnability, so the DB2 node can stand wherever
        /// the base grammar expects a cursor returnability clause. The last token is mapped as a
        /// typed keyword, while WITH, RETURN and TO become plain atoms.
        /// </summary>
        protected virtual SqlCursorReturnability CreateWithReturn(Token wh, Token rt, Token tkto, Token tk)
        {
            return new Db2WithReturn(this.ToAtom(wh, Keyword.With), this.ToAtom(rt, Keyword.Return), this.ToAtom(tkto, Keyword.To), CreateCallerClientKeywordAST(tk));

        }
        #endregion

        #region CreateProcedureDeclaration
        /// <summary>
        /// Builds DECLARE PROCEDURE with its name, parameter list and body, which are passed
        /// through as parsed nodes.
        /// </summary>
        protected virtual Db2ProcedureDeclaration CreateProcedureDeclaration(Token tkdeclare, Token tkproc, SqlName procName,
            SqlParameterList paramList, SqlRoutineBody routineBody)
        {
            return new Db2ProcedureDeclaration(this.ToAtom(tkdeclare, Keyword.Declare), this.ToAtom(tkproc, Keyword.Procedure),
                procName, paramList, routineBody);
        }
        #endregion

        #region CreateSetVariableElement
        /// <summary>
        /// Builds one target = value assignment, with the equals token tagged as the Assign
        /// operator.
        /// </summary>
        protected virtual Db2SetVariableElement CreateSetVariableElement(ISqlSetTarget leftValue,
            Token tkeq,
            ISqlVariableValue rightValue)
        {
            return new Db2SetVariableElement(leftValue, this.ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Assign), rightValue);
        }
        #endregion

        #region CreateSetVariable
        /// <summary>
        /// Builds a SET statement whose assignments and separating commas are kept together in one
        /// comma sequence.
        /// </summary>
        protected virtual Db2SetVariable CreateSetVariable(Token tkset,
            IList<ISqlSetBody> items, IList<Token> commas)
        {
            return new Db2SetVariable(this.ToAtom(tkset, Keyword.Set), this.ToCommaSeq<ISqlSetBody>(items, commas));
        }
        #endregion

        #region CreateSpecificConditionSqlState
        /// <summary>
        /// Builds a condition made of one or more SQLSTATE values separated by commas.
        /// </summary>
        protected virtual Db2SpecificConditionSqlState CreateSpecificConditionSqlState(IList<SqlErrorStateCondition> values, IList<Token> commas)
        {
            return new Db2SpecificConditionSqlState(this.ToCommaSeq<SqlErrorStateCondition>(values, commas));
        }
        #endregion

        #region CreateSpecificConditionName
        /// <summary>
        /// Wraps a named condition in a condition node without adding any atoms.
        /// </summary>
        protected virtual Db2SpecificConditionName CreateSpecificConditionName(SqlName conditionName)
        {
            return new Db2SpecificConditionName(conditionName);
        }
        #endregion

        #region CreateVariableAttribute
        /// <summary>
        /// The identifier atom gets no keyword tag, and the attribute accesses become a plain
        /// sequence with no separators stored.
        /// </summary>
        protected virtual Db2VariableAttribute CreateVariableAttribute(Token tkIdent, IList<Db2AttributeAccess> attributes)
        {
            return new Db2VariableAttribute(this.ToAtom(tkIdent), attributes.ToSeq());
        }
        #endregion

        #region CreateAttributeAccess
        /// <summary>
        /// Pairs the separator atom with the attribute identifier atom; the separator token is
        /// tagged as Punctuator.Colon.
        /// </summary>
        protected virtual Db2AttributeAccess CreateAttributeAccess(Token tkdoubleDot, Token tkIdent)
        {
            return new Db2AttributeAccess(this.ToAtom(tkdoubleDot, Miberia.AnsiSql.AST.Punctuator.Colon)
                , this.ToAtom(tkIdent)
            );
        }
        #endregion

        #region Hidden TraceBehavior Section for CreateStatementInformationK
        /// <summary>
        /// Resolves a statement information item keyword to its StatementInformationKeyword value
        /// through the mapper.
        /// </summary>
        private Db2StatementInformationKeyword CreateStatementInformationKeywordAST(Token token)
        {
            if (token == null)
            {
                return null;
            }

            string name = typeof(StatementInformationKeyword).Name;
            AtomMetadata extraData = new AtomMetadata();
            return new Db2StatementInformationKeyword(token.val, mapper.GetKeyword<StatementInformationKeyword>(token, name), ref this.CreateAtomMetadata(token, ref extraData, false));
        }
        #endregion

        #region Hidden TraceBehavior Section for CreateConditionInformationK
        /// <summary>
        /// Resolves a condition information item keyword to its ConditionInformationKeyword value
        /// through the mapper.
        /// </summary>
        private Db2ConditionInformationKeyword CreateConditionInformationKeywordAST(Token token)
        {
            if (token == null)
            {
                return null;
            }

            string name = typeof(ConditionInformationKeyword).Name;
            AtomMetadata extraData = new AtomMetadata();
            return new Db2ConditionInformationKeyword(token.val, mapper.GetKeyword<ConditionInformationKeyword>(token, name), ref this.CreateAtomMetadata(token, ref extraData, false));
        }
        #endregion

        #region CreateStatementInformation
        /// <summary>
        /// Builds variable = item for statement information, mapping the item token through
        /// CreateStatementInformationKeywordAST.
        /// </summary>
        protected virtual Db2StatementInformation CreateStatementInformation(SqlName varName, Token tkeq, Token tk)
        {
            return new Db2StatementInformation(varName, this.ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Assign), CreateStatementInformationKeywordAST(tk));
        }
        #endregion

        #region CreateConditionInformationItem
        /// <summary>
        /// Builds variable = item for condition information, mapping the item token through
        /// CreateConditionInformationKeywordAST.
        /// </summary>
        protected virtual Db2ConditionInformationItem CreateConditionInformationItem(SqlName varName, Token tkeq, Token tk)
        {
            return new Db2ConditionInformationItem(varName, this.ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Assign), CreateConditionInformationKeywordAST(tk));
        }
        #endregion

        #region CreateConditionInformation
        /// <summary>
        /// The token after EXCEPTION goes through CreateLiteral rather than ToAtom, so it is stored
        /// as a literal node. The information items and their commas then form a comma sequence.
        /// </summary>
        protected virtual Db2ConditionInformation CreateConditionInformation(Token tkexception, Token tk1, IList<Db2ConditionInformationItem> items, IList<Token> commas)
        {
            return new Db2ConditionInformation(this.ToAtom(tkexception, Keyword.Exception), this.CreateLiteral(tk1), this.ToCommaSeq<Db2ConditionInformationItem>(items, commas));
        }
        #endregion

        #region CreateExecuteBodyForClause
        /// <summary>
        /// Builds FOR expr ROWS, wrapping a parsed row-count expression between two keyword atoms.
        /// </summary>
        protected virtual Db2ExecuteBodyForClause CreateExecuteBodyForClause(Token tkfor, SqlExpr expr, Token tkrows)
        {
            return new Db2ExecuteBodyForClause(this.ToAtom(tkfor, Keyword.For), expr, this.ToAtom(tkrows, Keyword.Rows));
        }
        #endregion

        #region CreateMergeSignalStatement
        /// <summary>
        /// Wraps a parsed SIGNAL statement in a node typed as a merge query specification, so it
        /// can be used where the base grammar expects a merge action.
        /// </summary>
        protected virtual SqlMergeQuerySpecification CreateMergeSignalStatement(Miberia.AnsiSql.AST.SqlSignal signalStat)
        {
            return new Db2MergeSignalStatement(signalStat);
        }
        #endregion

        #region CreateElseIgnore
        /// <summary>
        /// Builds the ELSE IGNORE clause from two keyword tokens.
        /// </summary>
        protected virtual Db2ElseIgnore CreateElseIgnore(Token tkelse, Token tkignore)
        {
            return new Db2ElseIgnore(this.ToAtom(tkelse, Keyword.Else), this.ToAtom(tkignore, Keyword.Ignore));
        }
        #endregion
    }
}
