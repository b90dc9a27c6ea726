#pragma warning disable 1591
#nullable enable
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    public partial class TdsEmit
    {
        #region Emit methods
        /// <summary>
        /// Emits a TdsFLErrLimit node from the provided components.
        /// </summary>
        /// <param name="maximum">the maximum (TdsLiteralExpr)</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLErrLimit.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLErrLimit FLErrLimit(TdsLiteralExpr maximum, Comments comments = default)
        {
            // The ERRLIMIT keyword is created here and carries the comments. maximum is required
            // and comes after the keyword.
            return this.CreateFLErrLimit(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.ErrLimit, comments), maximum );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLErrLimit CreateFLErrLimit(TdsKeyword errLimit, TdsLiteralExpr maximum)
        {
            return new TdsFLErrLimit(errLimit, maximum );
        }

        /// <summary>
        /// Emits a TdsFLExit node from the provided components.
        /// </summary>
        /// <param name="exitKeyword">the exit keyword (TdsFLExitKeyword)</param>
        /// <param name="name">the name (TdsIdent)</param>
        /// <param name="text">the text (TdsFLText)</param>
        /// <returns>New instance of TdsFLExit.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLExit FLExit(TdsFLExitKeyword exitKeyword, TdsIdent name, TdsFLText? text = default)
        {
            // text is optional and is wrapped with Option.New. exitKeyword and name are passed
            // through unchanged, and this method creates no tokens of its own.
            return this.CreateFLExit(exitKeyword, name, Option.New<TdsFLText>(text) );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLExit CreateFLExit(TdsFLExitKeyword exitKeyword, TdsIdent name, Option<TdsFLText> text)
        {
            return new TdsFLExit(exitKeyword, name, text );
        }

        /// <summary>
        /// Emits a TdsFLFieldName node from the provided components.
        /// </summary>
        /// <param name="fieldName">the fieldName (TdsIdent)</param>
        /// <param name="dataType">the dataType (SqlDataType)</param>
        /// <param name="commaNullIf">the commaNullIf (TdsFLCommaNullIf)</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLFieldName.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLFieldName FLFieldName(TdsIdent fieldName, SqlDataType dataType, TdsFLCommaNullIf? commaNullIf = default, Comments comments = default)
        {
            // One comments object is passed to both the left and the right parenthesis, so each
            // punctuator carries the same comments. A null commaNullIf is wrapped with Option.New,
            // making the clause optional in the node. dataType is required.
            return this.CreateFLFieldName(fieldName, Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Lpar, comments), dataType, Option.New<TdsFLCommaNullIf>(commaNullIf), Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Rpar, comments) );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLFieldName CreateFLFieldName(TdsIdent fieldName, TdsPunctuator lpar, SqlDataType dataType, Option<TdsFLCommaNullIf> commaNullIf, TdsPunctuator rpar)
        {
            return new TdsFLFieldName(fieldName, lpar, dataType, commaNullIf, rpar );
        }

        /// <summary>
        /// Emits a TdsFLFieldNameSequence node from the provided components.
        /// </summary>
        /// <param name="fieldNameSequence">the fieldNameSequence (TdsFLFieldName,TdsComma)</param>
        /// <returns>New instance of TdsFLFieldNameSequence.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLFieldNameSequence FLFieldNameSequence(Sequence<TdsFLFieldName, TdsComma>? fieldNameSequence = default)
        {
            // A null sequence is replaced with Sequence.Empty, so CreateFLFieldNameSequence never
            // receives null. It then takes its empty-sequence branch.
            return this.CreateFLFieldNameSequence(fieldNameSequence == null ? Sequence<TdsFLFieldName,TdsComma>.Empty :fieldNameSequence );
        }

        /// <summary>
        /// An empty sequence is built through the constructor overload that takes a LocationInfo by
        /// ref, passing a default location. A non-empty sequence uses the overload without one.
        /// Both conditions in the if test the same property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFLFieldNameSequence CreateFLFieldNameSequence(Sequence<TdsFLFieldName, TdsComma> fieldNameSequence)
        {if(fieldNameSequence.IsEmpty && fieldNameSequence.IsEmpty)
                            {
                // A local is needed because the constructor takes the location by ref.
                LocationInfo location = default;
                return new TdsFLFieldNameSequence(fieldNameSequence, ref location );}
        return new TdsFLFieldNameSequence(fieldNameSequence );
        }

        /// <summary>
        /// Emits a TdsFLFileDDnameAssign node from the provided components.
        /// </summary>
        /// <param name="fileDDnameKeyword">the fileDDnameKeyword (TdsFLFileDDnameKeywords)</param>
        /// <param name="filedID">the filedID (TdsPath)</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLFileDDnameAssign.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLFileDDnameAssign FLFileDDnameAssign(TdsFLFileDDnameKeywords fileDDnameKeyword, TdsPath? filedID = default, Comments comments = default)
        {
            // A null filedID becomes a new Instance.Path(), so the assignment always has a
            // right-hand path. The Equals operator is built here with the given comments. The
            // keyword node is passed in and gets none.
            return this.CreateFLFileDDnameAssign(fileDDnameKeyword, Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Equals, comments), filedID ?? Instance.Path() );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLFileDDnameAssign CreateFLFileDDnameAssign(TdsFLFileDDnameKeywords fileDDnameKeyword, TdsOperator equals, TdsPath filedID)
        {
            return new TdsFLFileDDnameAssign(fileDDnameKeyword, equals, filedID );
        }

        /// <summary>
        /// Emits a TdsFLHelp node from the provided components.
        /// </summary>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLHelp.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLHelp FLHelp(Comments comments = default)
        {
            // A node made of the HELP keyword alone. The comments go on that keyword.
            return this.CreateFLHelp(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Help, comments) );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLHelp CreateFLHelp(TdsKeyword help)
        {
            return new TdsFLHelp(help );
        }

        /// <summary>
        /// Emits a TdsFLHelpTable node from the provided components.
        /// </summary>
        /// <param name="tableName">the tableName (TdsTableName)</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLHelpTable.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLHelpTable FLHelpTable(TdsTableName tableName, Comments comments = default)
        {
            // HELP and TABLE are separate keyword nodes that each receive the same comments
            // object. The table name itself takes no comments here.
            return this.CreateFLHelpTable(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Help, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Table, comments), tableName );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLHelpTable CreateFLHelpTable(TdsKeyword help, TdsKeyword table, TdsTableName tableName)
        {
            return new TdsFLHelpTable(help, table, tableName );
        }

        /// <summary>
        /// Emits a TdsFLINMODAssign node from the provided components.
        /// </summary>
        /// <param name="name">the name (TdsIdent)</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLINMODAssign.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLINMODAssign FLINMODAssign(TdsIdent name, Comments comments = default)
        {
            // The INMOD keyword and the Equals operator both receive the comments. name is
            // required and is placed after the operator.
            return this.CreateFLINMODAssign(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Inmod, comments), Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Equals, comments), name );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLINMODAssign CreateFLINMODAssign(TdsKeyword inmod, TdsOperator equals, TdsIdent name)
        {
            return new TdsFLINMODAssign(inmod, equals, name );
        }

        /// <summary>
        /// Emits a TdsFLLogData node from the provided components.
        /// </summary>
        /// <param name="point">the  (TdsOperator Point)</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLLogData.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLLogData FLLogData(bool? point = default, Comments comments = default)
        {
            // A null point falls back to fLLogDataPointDefaultValue, the per-instance default,
            // rather than to false. Only a resolved value of true adds the Point operator in front
            // of LOGDATA; false leaves the Option empty. Passing point explicitly always overrides
            // the instance default.
            return this.CreateFLLogData(((point == null ? this.fLLogDataPointDefaultValue : point.Value) == false/*bool default value */) ? Option<TdsOperator>.Empty : Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Logdata, comments) );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLLogData CreateFLLogData(Option<TdsOperator> point, TdsKeyword logdata)
        {
            return new TdsFLLogData(point, logdata );
        }

        /// <summary>
        /// Emits a TdsFLLogMech node from the provided components.
        /// </summary>
        /// <param name="point">the  (TdsOperator Point)</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLLogMech.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLLogMech FLLogMech(bool? point = default, Comments comments = default)
        {
            // Resolves point the same way as FLLogData, but uses its own default field,
            // fLLogMechPointDefaultValue. The two statements can therefore default differently. A
            // resolved true puts a Point operator before LOGMECH; false omits it.
            return this.CreateFLLogMech(((point == null ? this.fLLogMechPointDefaultValue : point.Value) == false/*bool default value */) ? Option<TdsOperator>.Empty : Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Logmech, comments) );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLLogMech CreateFLLogMech(Option<TdsOperator> point, TdsKeyword logmech)
        {
            return new TdsFLLogMech(point, logmech );
        }

        /// <summary>
        /// Emits a TdsFLLogOffOrQuit node from the provided components.
        /// </summary>
        /// <param name="logOrQuitKeyword">the logOrQuitKeyword (TdsFLLogOffOrQuitKeyword)</param>
        /// <returns>New instance of TdsFLLogOffOrQuit.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLLogOffOrQuit FLLogOffOrQuit(TdsFLLogOffOrQuitKeyword logOrQuitKeyword)
        {
            // No tokens are created. The keyword node passed in is used as given, along with any
            // comments it already carries.
            return this.CreateFLLogOffOrQuit(logOrQuitKeyword );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLLogOffOrQuit CreateFLLogOffOrQuit(TdsFLLogOffOrQuitKeyword logOrQuitKeyword)
        {
            return new TdsFLLogOffOrQuit(logOrQuitKeyword );
        }

        /// <summary>
        /// Emits a TdsFLLogOn node from the provided components.
        /// </summary>
        /// <param name="logOn">the logOn (TdsCommonLogOn)</param>
        /// <returns>New instance of TdsFLLogOn.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLLogOn FLLogOn(TdsCommonLogOn? logOn = default)
        {
            // A null logOn is replaced with Instance.CommonLogOn(), the default built by Instance.
            // The node never holds a null logon.
            return this.CreateFLLogOn(logOn == null ? Instance.CommonLogOn() : logOn );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLLogOn CreateFLLogOn(TdsCommonLogOn logOn)
        {
            return new TdsFLLogOn(logOn );
        }

        /// <summary>
        /// Emits a TdsFLMsg node from the provided components.
        /// </summary>
        /// <param name="exitKeyword">the exitKeyword (TdsFLMsgKeyword)</param>
        /// <param name="value">the value (TdsLiteral)</param>
        /// <returns>New instance of TdsFLMsg.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLMsg FLMsg(TdsFLMsgKeyword exitKeyword, TdsLiteral value)
        {
            // The keyword and the literal are both supplied by the caller, and nothing is
            // defaulted.
            return this.CreateFLMsg(exitKeyword, value );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLMsg CreateFLMsg(TdsFLMsgKeyword exitKeyword, TdsLiteral value)
        {
            return new TdsFLMsg(exitKeyword, value );
        }

        /// <summary>
        /// Emits a TdsFLNotify node from the provided components.
        /// </summary>
        /// <param name="mode">the mode</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLNotify.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLNotify FLNotify(Choice<TdsKeyword,TdsFLNotifyMode> mode, Comments comments = default)
        {
            // Only the NOTIFY keyword receives comments. mode is a choice between a bare keyword
            // and a TdsFLNotifyMode node, and it is passed through as given.
            return this.CreateFLNotify(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Notify, comments), mode );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLNotify CreateFLNotify(TdsKeyword notify, Choice<TdsKeyword,TdsFLNotifyMode> mode)
        {
            return new TdsFLNotify(notify, mode );
        }

        /// <summary>
        /// Emits a TdsFLNotifyHighOrMedium node from the provided components.
        /// </summary>
        /// <param name="highOrMediumKeyword">the highOrMediumKeyword (TdsFLHighOrMediumKeyword)</param>
        /// <param name="exitOrMsg">the exitOrMsg</param>
        /// <returns>New instance of TdsFLNotifyHighOrMedium.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLNotifyHighOrMedium FLNotifyHighOrMedium(TdsFLHighOrMediumKeyword highOrMediumKeyword, Choice<TdsFLExit,TdsFLMsg> exitOrMsg)
        {
            // Both parts are passed in by the caller. No keyword is created here, unlike
            // FLNotifyLow.
            return this.CreateFLNotifyHighOrMedium(highOrMediumKeyword, exitOrMsg );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLNotifyHighOrMedium CreateFLNotifyHighOrMedium(TdsFLHighOrMediumKeyword highOrMediumKeyword, Choice<TdsFLExit,TdsFLMsg> exitOrMsg)
        {
            return new TdsFLNotifyHighOrMedium(highOrMediumKeyword, exitOrMsg );
        }

        /// <summary>
        /// Emits a TdsFLNotifyLow node from the provided components.
        /// </summary>
        /// <param name="exitOrMsgOrQueque">the exitOrMsgOrQueque</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLNotifyLow.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLNotifyLow FLNotifyLow(Choice<TdsFLExit,TdsFLMsg,TdsFLQueue> exitOrMsgOrQueque, Comments comments = default)
        {
            // The LOW keyword is created here with the comments. The choice among exit, message
            // and queue is passed through as given.
            return this.CreateFLNotifyLow(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Low, comments), exitOrMsgOrQueque );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLNotifyLow CreateFLNotifyLow(TdsKeyword low, Choice<TdsFLExit,TdsFLMsg,TdsFLQueue> exitOrMsgOrQueque)
        {
            return new TdsFLNotifyLow(low, exitOrMsgOrQueque );
        }

        /// <summary>
        /// Emits a TdsFloadUnit node from the provided components.
        /// </summary>
        /// <param name="stats">the stats (ScriptStatement)</param>
        /// <returns>New instance of TdsFloadUnit.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFloadUnit FloadUnit(Sequence<IScriptStat>? stats = default)
        {
            // A null stats becomes the empty statement sequence, so the unit can be emitted with
            // no statements.
            return this.CreateFloadUnit(stats == null ? Sequence<IScriptStat>.Empty :stats );
        }

        /// <summary>
        /// Same split as the other sequence nodes: the empty case goes through the ref LocationInfo
        /// overload with a default location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFloadUnit CreateFloadUnit(Sequence<IScriptStat> stats)
        {if(stats.IsEmpty)
                            {
                // A default location is passed by ref, since an empty stats is handled apart from
                // the non-empty case.
                LocationInfo location = default;
                return new TdsFloadUnit(stats, ref location );}
        return new TdsFloadUnit(stats );
        }

        /// <summary>
        /// Emits a TdsFLOs node from the provided components.
        /// </summary>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLOs.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLOs FLOs(Comments comments = default)
        {
            // A node made of the OS keyword alone, carrying the comments.
            return this.CreateFLOs(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Os, comments) );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLOs CreateFLOs(TdsKeyword os)
        {
            return new TdsFLOs(os );
        }

        /// <summary>
        /// Emits a TdsFLQueue node from the provided components.
        /// </summary>
        /// <param name="value">the value (TdsLiteralExpr)</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLQueue.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLQueue FLQueue(TdsLiteralExpr? value = default, Comments comments = default)
        {
            // The value after QUEUE is optional. A null value is wrapped with Option.New, so only
            // the keyword is required.
            return this.CreateFLQueue(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Queue, comments), Option.New<TdsLiteralExpr>(value) );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLQueue CreateFLQueue(TdsKeyword queue, Option<TdsLiteralExpr> value)
        {
            return new TdsFLQueue(queue, value );
        }

        /// <summary>
        /// Emits a TdsFLRecordStatement node from the provided components.
        /// </summary>
        /// <param name="starRecordNumber">the starRecordNumber (TdsLiteralExpr)</param>
        /// <param name="endRecord">the endRecord (TdsFLRecordThruEndNumber)</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLRecordStatement.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLRecordStatement FLRecordStatement(TdsLiteralExpr? starRecordNumber = default, TdsFLRecordThruEndNumber? endRecord = default, Comments comments = default)
        {
            // Both the start record number and the THRU part are optional, and each can be given
            // without the other. RECORD is always emitted.
            return this.CreateFLRecordStatement(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Record, comments), Option.New<TdsLiteralExpr>(starRecordNumber), Option.New<TdsFLRecordThruEndNumber>(endRecord) );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLRecordStatement CreateFLRecordStatement(TdsKeyword record, Option<TdsLiteralExpr> starRecordNumber, Option<TdsFLRecordThruEndNumber> endRecord)
        {
            return new TdsFLRecordStatement(record, starRecordNumber, endRecord );
        }

        /// <summary>
        /// Emits a TdsFLRecordThruEndNumber node from the provided components.
        /// </summary>
        /// <param name="endRecordNumber">the endRecordNumber (TdsLiteralExpr)</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLRecordThruEndNumber.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLRecordThruEndNumber FLRecordThruEndNumber(TdsLiteralExpr endRecordNumber, Comments comments = default)
        {
            // The THRU keyword is always emitted together with the required end number.
            return this.CreateFLRecordThruEndNumber(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Thru, comments), endRecordNumber );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLRecordThruEndNumber CreateFLRecordThruEndNumber(TdsKeyword thru, TdsLiteralExpr endRecordNumber)
        {
            return new TdsFLRecordThruEndNumber(thru, endRecordNumber );
        }

        /// <summary>
        /// Emits a TdsFLRun node from the provided components.
        /// </summary>
        /// <param name="point">the  (TdsOperator Point)</param>
        /// <param name="file">the  (TdsKeyword File)</param>
        /// <param name="fileId">the fileId (TdsPath)</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLRun.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLRun FLRun(bool? point = default, bool? file = default, TdsPath? fileId = default, Comments comments = default)
        {
            // Point and file are resolved independently, each from its own default field when
            // null. Either one can be present without the other. Example: point = true, file =
            // null with fLRunFileDefaultValue false gives Point, RUN and the path, with no FILE
            // keyword. A null fileId becomes a fresh Instance.Path(), so the node always holds a
            // path.
            return this.CreateFLRun(((point == null ? this.fLRunPointDefaultValue : point.Value) == false/*bool default value */) ? Option<TdsOperator>.Empty : Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Run, comments), ((file == null ? this.fLRunFileDefaultValue : file.Value) == false/*bool default value */) ? Option<TdsKeyword>.Empty : Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.File, comments), fileId ?? Instance.Path() );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLRun CreateFLRun(Option<TdsOperator> point, TdsKeyword run, Option<TdsKeyword> file, TdsPath fileId)
        {
            return new TdsFLRun(point, run, file, fileId );
        }

        /// <summary>
        /// Emits a TdsFLSessions node from the provided components.
        /// </summary>
        /// <param name="max">the max</param>
        /// <param name="min">the min (TdsFLSessionsMin)</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLSessions.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLSessions FLSessions(Choice<TdsLiteralExpr,TdsOperator> max, TdsFLSessionsMin? min = default, Comments comments = default)
        {
            // max is either a literal or an operator token, passed as given. A null min is wrapped
            // with Option.New, so the minimum part is optional.
            return this.CreateFLSessions(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Sessions, comments), max, Option.New<TdsFLSessionsMin>(min) );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLSessions CreateFLSessions(TdsKeyword sessions, Choice<TdsLiteralExpr,TdsOperator> max, Option<TdsFLSessionsMin> min)
        {
            return new TdsFLSessions(sessions, max, min );
        }

        /// <summary>
        /// Emits a TdsFLSessionsMin node from the provided components.
        /// </summary>
        /// <param name="min">the min</param>
        /// <returns>New instance of TdsFLSessionsMin.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLSessionsMin FLSessionsMin(Choice<TdsLiteralExpr,TdsOperator> min)
        {
            // min holds either a literal or an operator, with no keyword of its own.
            return this.CreateFLSessionsMin(min );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLSessionsMin CreateFLSessionsMin(Choice<TdsLiteralExpr,TdsOperator> min)
        {
            return new TdsFLSessionsMin(min );
        }

        /// <summary>
        /// Emits a TdsFLSetSessionCharset node from the provided components.
        /// </summary>
        /// <param name="characterSet">the characterSet (TdsLiteralExpr)</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLSetSessionCharset.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLSetSessionCharset FLSetSessionCharset(TdsLiteralExpr characterSet, Comments comments = default)
        {
            // Three keywords are created in statement order: SET, SESSION, CHARSET. Each gets the
            // same comments. characterSet follows them and is required.
            return this.CreateFLSetSessionCharset(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Set, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Session, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Charset, comments), characterSet );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLSetSessionCharset CreateFLSetSessionCharset(TdsKeyword set, TdsKeyword session, TdsKeyword charset, TdsLiteralExpr characterSet)
        {
            return new TdsFLSetSessionCharset(set, session, charset, characterSet );
        }

        /// <summary>
        /// Emits a TdsFLShowStatement node from the provided components.
        /// </summary>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLShowStatement.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLShowStatement FLShowStatement(Comments comments = default)
        {
            // SHOW with no version keyword. Compare FLShowVersionStatement, where the version
            // keyword is optional.
            return this.CreateFLShowStatement(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Show, comments) );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLShowStatement CreateFLShowStatement(TdsKeyword show)
        {
            return new TdsFLShowStatement(show );
        }

        /// <summary>
        /// Emits a TdsFLShowVersionStatement node from the provided components.
        /// </summary>
        /// <param name="versionKeyword">the versionKeyword (TdsFLShowVersionKeywords)</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLShowVersionStatement.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLShowVersionStatement FLShowVersionStatement(TdsFLShowVersionKeywords? versionKeyword = default, Comments comments = default)
        {
            // SHOW is always emitted. The version keyword is optional, so the same SHOW keyword
            // serves both this node and FLShowStatement.
            return this.CreateFLShowVersionStatement(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Show, comments), Option.New<TdsFLShowVersionKeywords>(versionKeyword) );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLShowVersionStatement CreateFLShowVersionStatement(TdsKeyword show, Option<TdsFLShowVersionKeywords> versionKeyword)
        {
            return new TdsFLShowVersionStatement(show, versionKeyword );
        }

        /// <summary>
        /// Emits a TdsFLSleep node from the provided components.
        /// </summary>
        /// <param name="sleep">the sleep (TdsCommonSleep)</param>
        /// <returns>New instance of TdsFLSleep.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLSleep FLSleep(TdsCommonSleep sleep)
        {
            // This wraps a shared TdsCommonSleep node without adding tokens.
            return this.CreateFLSleep(sleep );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLSleep CreateFLSleep(TdsCommonSleep sleep)
        {
            return new TdsFLSleep(sleep );
        }

        /// <summary>
        /// Emits a TdsFLTenacity node from the provided components.
        /// </summary>
        /// <param name="tenacity">the tenacity (TdsCommonTenacity)</param>
        /// <returns>New instance of TdsFLTenacity.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLTenacity FLTenacity(TdsCommonTenacity tenacity)
        {
            // This wraps a shared TdsCommonTenacity node without adding tokens.
            return this.CreateFLTenacity(tenacity );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLTenacity CreateFLTenacity(TdsCommonTenacity tenacity)
        {
            return new TdsFLTenacity(tenacity );
        }

        /// <summary>
        /// Emits a TdsFLText node from the provided components.
        /// </summary>
        /// <param name="value">the value (TdsLiteral)</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsFLText.</returns>
        [ExcludeFromCodeCoverage]
        public TdsFLText FLText(TdsLiteral value, Comments comments = default)
        {
            // The TEXT keyword takes the comments. value is required.
            return this.CreateFLText(Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Text, comments), value );
        }

        [ExcludeFromCodeCoverage]
        internal TdsFLText CreateFLText(TdsKeyword text, TdsLiteral value)
        {
            return new TdsFLText(text, value );
        }

        /// <summary>
        /// Emits a TdsMLElse node from the provided components.
        /// </summary>
        /// <param name="else">the else (TdsMLElseCommand)</param>
        /// <param name="statements">the statements (TdsMLStatementSequence)</param>
        /// <returns>New instance of TdsMLElse.</returns>
        [ExcludeFromCodeCoverage]
        public TdsMLElse MLElse(TdsMLElseCommand? @else = default, TdsMLStatementSequence? statements = default)
        {
            // A null else command becomes Instance.MLElseCommand(), so its point flag comes from
            // mLElseCommandPointDefaultValue. A null statements is wrapped as an optional part, so
            // ELSE can be emitted with no body.
            return this.CreateMLElse(@else == null ? Instance.MLElseCommand() : @else, Option.New<TdsMLStatementSequence>(statements) );
        }

        [ExcludeFromCodeCoverage]
        internal TdsMLElse CreateMLElse(TdsMLElseCommand @else, Option<TdsMLStatementSequence> statements)
        {
            return new TdsMLElse(@else, statements );
        }

        /// <summary>
        /// Emits a TdsMLElseCommand node from the provided components.
        /// </summary>
        /// <param name="point">the  (TdsOperator Point)</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsMLElseCommand.</returns>
        [ExcludeFromCodeCoverage]
        public TdsMLElseCommand MLElseCommand(bool? point = default, Comments comments = default)
        {
            // A null point uses mLElseCommandPointDefaultValue. The ELSE keyword and the
            // terminating semicolon are always emitted. The Point operator, keyword and semicolon
            // all carry the same comments object.
            return this.CreateMLElseCommand(((point == null ? this.mLElseCommandPointDefaultValue : point.Value) == false/*bool default value */) ? Option<TdsOperator>.Empty : Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Else, comments), Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Semicolon, comments) );
        }

        [ExcludeFromCodeCoverage]
        internal TdsMLElseCommand CreateMLElseCommand(Option<TdsOperator> point, TdsKeyword @else, TdsPunctuator semicolon)
        {
            return new TdsMLElseCommand(point, @else, semicolon );
        }

        /// <summary>
        /// Emits a TdsMLEndIfCommand node from the provided components.
        /// </summary>
        /// <param name="point">the  (TdsOperator Point)</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsMLEndIfCommand.</returns>
        [ExcludeFromCodeCoverage]
        public TdsMLEndIfCommand MLEndIfCommand(bool? point = default, Comments comments = default)
        {
            // Same shape as MLElseCommand: an optional Point operator, then the ENDIF keyword,
            // then a semicolon that is always present. A null point uses
            // mLEndIfCommandPointDefaultValue.
            return this.CreateMLEndIfCommand(((point == null ? this.mLEndIfCommandPointDefaultValue : point.Value) == false/*bool default value */) ? Option<TdsOperator>.Empty : Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.EndIf, comments), Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Semicolon, comments) );
        }

        [ExcludeFromCodeCoverage]
        internal TdsMLEndIfCommand CreateMLEndIfCommand(Option<TdsOperator> point, TdsKeyword endIf, TdsPunctuator semicolon)
        {
            return new TdsMLEndIfCommand(point, endIf, semicolon );
        }

        /// <summary>
        /// Emits a TdsMLIf node from the provided components.
        /// </summary>
        /// <param name="ifCommand">the ifCommand (TdsMLIfCommand)</param>
        /// <param name="statements">the statements (ITdsScriptStatement)</param>
        /// <param name="else">the else (TdsMLElse)</param>
        /// <param name="endIf">the endIf (TdsMLEndIfCommand)</param>
        /// <returns>New instance of TdsMLIf.</returns>
        [ExcludeFromCodeCoverage]
        public TdsMLIf MLIf(TdsMLIfCommand ifCommand, Sequence<ITdsScriptStatement>? statements = default, TdsMLElse? @else = default, TdsMLEndIfCommand? endIf = default)
        {
            // ifCommand is required. A null statements becomes the empty sequence, and a null
            // endIf becomes Instance.MLEndIfCommand() with its instance default point. The closing
            // ENDIF is therefore always present. Only else is optional in the node.
            return this.CreateMLIf(ifCommand, statements == null ? Sequence<ITdsScriptStatement>.Empty :statements, Option.New<TdsMLElse>(@else), endIf == null ? Instance.MLEndIfCommand() : endIf );
        }

        [ExcludeFromCodeCoverage]
        internal TdsMLIf CreateMLIf(TdsMLIfCommand ifCommand, Sequence<ITdsScriptStatement> statements, Option<TdsMLElse> @else, TdsMLEndIfCommand endIf)
        {
            return new TdsMLIf(ifCommand, statements, @else, endIf );
        }

        /// <summary>
        /// Emits a TdsMLIfCommand node from the provided components.
        /// </summary>
        /// <param name="point">the  (TdsOperator Point)</param>
        /// <param name="conditionalExpression">the conditionalExpression</param>
        /// <param name="then">the  (TdsKeyword Then)</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsMLIfCommand.</returns>
        [ExcludeFromCodeCoverage]
        public TdsMLIfCommand MLIfCommand(TdsExpr conditionalExpression, bool? point = default, bool? then = default, Comments comments = default)
        {
            // Point and then are two separate flags, each falling back to its own default field
            // when null. The IF keyword, conditionalExpression and semicolon are always present.
            // Only the leading Point operator and the THEN keyword can be omitted. Every token
            // built here receives the same comments.
            return this.CreateMLIfCommand(((point == null ? this.mLIfCommandPointDefaultValue : point.Value) == false/*bool default value */) ? Option<TdsOperator>.Empty : Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.If, comments), conditionalExpression, ((then == null ? this.mLIfCommandThenDefaultValue : then.Value) == false/*bool default value */) ? Option<TdsKeyword>.Empty : Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Then, comments), Instance.Punctuator(global::Miberia.T12Data.Script.Ast.Punctuator.Semicolon, comments) );
        }

        [ExcludeFromCodeCoverage]
        internal TdsMLIfCommand CreateMLIfCommand(Option<TdsOperator> point, TdsKeyword @if, TdsExpr conditionalExpression, Option<TdsKeyword> then, TdsPunctuator semicolon)
        {
            return new TdsMLIfCommand(point, @if, conditionalExpression, then, semicolon );
        }

        /// <summary>
        /// Emits a TdsMLStatementSequence node from the provided components.
        /// </summary>
        /// <param name="statementSequence">the statementSequence (ScriptStatement)</param>
        /// <returns>New instance of TdsMLStatementSequence.</returns>
        [ExcludeFromCodeCoverage]
        public TdsMLStatementSequence MLStatementSequence(Sequence<ITdsScriptStatement>? statementSequence = default)
        {
            // A null statementSequence is replaced with the empty sequence before creation, which
            // selects the ref-location overload below.
            return this.CreateMLStatementSequence(statementSequence == null ? Sequence<ITdsScriptStatement>.Empty :statementSequence );
        }

        [ExcludeFromCodeCoverage]
        internal TdsMLStatementSequence CreateMLStatementSequence(Sequence<ITdsScriptStatement> statementSequence)
        {if(statementSequence.IsEmpty)
                            {
                // Empty sequences get a default LocationInfo through the ref overload. Non-empty
                // ones use the plain constructor.
                LocationInfo location = default;
                return new TdsMLStatementSequence(statementSequence, ref location );}
        return new TdsMLStatementSequence(statementSequence );
        }

        /// <summary>
        /// Emits a TdsMLAccept node from the provided components.
        /// </summary>
        /// <param name="fileOrEnvironment">the fileOrEnvironment</param>
        /// <param name="point">the  (TdsOperator Point) (option)</param>
        /// <param name="variables">the variables (TdsSingleAccess,TdsComma)</param>
        /// <param name="from">the  (TdsKeyword From)</param>
        /// <param name="comments">When parsing comments are unspecified so won't matter, when emiting comments are provided with emited objects</param>
        /// <returns>New instance of TdsMLAccept.</returns>
        [ExcludeFromCodeCoverage]
        public TdsMLAccept MLAccept(Choice<TdsMLAcceptFile,TdsMLAcceptEnvironment> fileOrEnvironment, bool? point = default, Sequence<TdsSingleAccess,TdsComma>? variables = default, bool? from = default, Comments comments = default)
        {
            // The arguments go in node order, not parameter order. fileOrEnvironment is the first
            // parameter but the last argument, after point, ACCEPT, variables and FROM. Keep this
            // order if parameters are added. A null variables becomes the empty comma-separated
            // sequence. A null point or from resolves through mLAcceptPointDefaultValue or
            // mLAcceptFromDefaultValue.
            return this.CreateMLAccept(((point == null ? this.mLAcceptPointDefaultValue : point.Value) == false/*bool default value */) ? Option<TdsOperator>.Empty : Instance.Operator(global::Miberia.T12Data.Script.Ast.Operator.Point, comments), Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.Accept, comments), variables == null ? Sequence<TdsSingleAccess, TdsComma>.Empty :variables, ((from == null ? this.mLAcceptFromDefaultValue : from.Value) == false/*bool default value */) ? Option<TdsKeyword>.Empty : Instance.Keyword(global::Miberia.T12Data.Script.Ast.Keyword.From, comments), fileOrEnvironment );
        }

        #endregion

    }
}
