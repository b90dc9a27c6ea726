/*
 * Builds T12Data SQL syntax-tree nodes for WITH options, XML options, trigger statements, temporal
 * options and dataset types. Each public factory takes only the meaningful parts: names, literals,
 * enum choices, flags and sequences. It creates the fixed keyword and punctuator tokens itself,
 * taking shared keywords from the ANSI SqlEmit singleton and dialect keywords from the unqualified
 * Instance. It hands the same comments value to every token it creates. Nullable bool flags decide
 * optional tokens and fall back to class-level default fields when left null. A null sequence
 * becomes its Empty sequence, and every result goes through an internal Create method that passes
 * the tokens, in clause order, to the node constructor.
 */
using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.T12Data.Sql.Ast;

using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{

    public partial class TdEmit : Zenletia.Common.AST.Emit
    {
        /// <summary>
        /// Builds the two-token WITH ERROR node from ANSI keywords. There are no optional parts, so
        /// every call yields the same shape, differing only in the comments handed to both
        /// keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdWithError WithError(Comments comments = default)
        {
            return CreateWithError(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.With, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Error, comments));
        }
        
        /// <summary>
        /// Does no checks or defaulting and hands the two tokens to the constructor unchanged. Code
        /// in this assembly that already holds token nodes can use it to skip keyword creation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdWithError CreateWithError(Miberia.AnsiSql.AST.SqlKeyword @with, Miberia.AnsiSql.AST.SqlKeyword error)
        {
            return new TdWithError(@with, error);
        }
        
        /// <summary>
        /// A null into flag falls back to the withInsertIntoIntoDefaultValue field. True adds an
        /// INTO token and false leaves the Option empty. For example, WithInsertInto(t, into:
        /// false) produces WITH, INSERT, an empty option and t, while into: true produces WITH
        /// INSERT INTO t.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdWithInsertInto WithInsertInto(SqlName saveTable, bool? into = default, Comments comments = default)
        {
            return CreateWithInsertInto(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.With, comments),
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Insert, comments),
                (into ?? withInsertIntoIntoDefaultValue)
                    ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Into, comments)
                    : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty,
                saveTable);
        }
        
        /// <summary>
        /// The argument order follows the clause: with, insert, the optional into, then the save
        /// table name. The into Option may be empty and the name is passed through as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdWithInsertInto CreateWithInsertInto(Miberia.AnsiSql.AST.SqlKeyword @with, Miberia.AnsiSql.AST.SqlKeyword insert, Option<Miberia.AnsiSql.AST.SqlKeyword> into, Miberia.AnsiSql.AST.SqlName saveTable)
        {
            return new TdWithInsertInto(@with, insert, into, saveTable);
        }
        
        /// <summary>
        /// Builds WITH DELETE from two ANSI keywords, with no optional parts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdWithDelete WithDelete(Comments comments = default)
        {
            return CreateWithDelete(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.With, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Delete, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal TdWithDelete CreateWithDelete(Miberia.AnsiSql.AST.SqlKeyword @with, Miberia.AnsiSql.AST.SqlKeyword delete)
        {
            return new TdWithDelete(@with, delete);
        }
        
        /// <summary>
        /// The two flags are independent, and each falls back to its own default field when null.
        /// NO is an ANSI keyword while CONCURRENT, ISOLATED and LOADING come from the T12Data set,
        /// which is why the node mixes SqlKeyword and TdKeyword types. For example, no: true with
        /// concurrent: false gives WITH NO, an empty concurrent option, ISOLATED, LOADING.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdWithIsolatedLoading WithIsolatedLoading(bool? no = default, bool? concurrent = default, Comments comments = default)
        {
            return CreateWithIsolatedLoading(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.With, comments),
                (no ?? withIsolatedLoadingNoDefaultValue)
                    ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.No, comments)
                    : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty,
                (concurrent ?? withIsolatedLoadingConcurrentDefaultValue)
                    ? Instance.Keyword(T12Data.Sql.Ast.Keyword.Concurrent, comments)
                    : Option<TdKeyword>.Empty,
                Instance.Keyword(T12Data.Sql.Ast.Keyword.Isolated, comments),
                Instance.Keyword(T12Data.Sql.Ast.Keyword.Loading, comments));
        }
        
        /// <summary>
        /// The order is fixed: with, optional no, optional concurrent, isolated, loading. The
        /// isolated and loading tokens are required, and only the two Options may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdWithIsolatedLoading CreateWithIsolatedLoading(Miberia.AnsiSql.AST.SqlKeyword @with, Option<Miberia.AnsiSql.AST.SqlKeyword> no, Option<TdKeyword> concurrent, TdKeyword isolated, TdKeyword loading)
        {
            return new TdWithIsolatedLoading(@with, no, concurrent, isolated, loading);
        }
        
        /// <summary>
        /// A null flag falls back to withNoBomNoDefaultValue. False leaves the NO option empty so
        /// the node reads WITH BOM, and the BOM keyword is present in every case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdWithNoBom WithNoBom(bool? no = default, Comments comments = default)
        {
            return CreateWithNoBom(
                Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.With, comments),
                (no ?? withNoBomNoDefaultValue)
                    ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.No, comments)
                    : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty,
                Instance.Keyword(T12Data.Sql.Ast.Keyword.Bom, comments));
        }
        
        /// <summary>
        /// Takes the WITH token, the optional NO token and the BOM token and builds the node from
        /// them unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdWithNoBom CreateWithNoBom(Miberia.AnsiSql.AST.SqlKeyword @with, Option<Miberia.AnsiSql.AST.SqlKeyword> no, TdKeyword bom)
        {
            return new TdWithNoBom(@with, no, bom);
        }
        
        /// <summary>
        /// Builds a node from three ANSI keywords in the order shown, all unconditional and all
        /// sharing one comments value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdWithTies WithTies(Comments comments = default)
        {
            return CreateWithTies(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.With, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Ties, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Avg, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal TdWithTies CreateWithTies(Miberia.AnsiSql.AST.SqlKeyword @with, Miberia.AnsiSql.AST.SqlKeyword ties, Miberia.AnsiSql.AST.SqlKeyword avg)
        {
            return new TdWithTies(@with, ties, avg);
        }
        
        /// <summary>
        /// A null attribute list is replaced by the Empty sequence, so the node never holds a null
        /// list. Both parentheses are created on every call, so an empty list still yields
        /// XMLATTRIBUTES followed by an opening and a closing parenthesis.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdXmlAttributes XmlAttributes(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> attributesElement = null, Comments comments = default)
        {
            return CreateXmlAttributes(Instance.Keyword(T12Data.Sql.Ast.Keyword.XmlAttributes, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), attributesElement ?? Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Empty, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
        }
        
        /// <summary>
        /// The elements keep their SqlComma separators inside the sequence type; this method does
        /// not add or check them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdXmlAttributes CreateXmlAttributes(TdKeyword xmlAttributes, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> attributesElement, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            return new TdXmlAttributes(xmlAttributes, lpar, attributesElement, rpar);
        }
        
        /// <summary>
        /// The inEx enum value is turned into a token by Instance.InExCludingKeyword. That token is
        /// placed before the XMLDECLARATION keyword, and both receive the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdXmlDeclaration XmlDeclaration(InExCludingKeyword inEx, Comments comments = default)
        {
            return CreateXmlDeclaration(Instance.InExCludingKeyword(inEx, comments), Instance.Keyword(T12Data.Sql.Ast.Keyword.XmlDeclaration, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal TdXmlDeclaration CreateXmlDeclaration(TdInExCludingKeyword inEx, TdKeyword xmlDeclaration)
        {
            return new TdXmlDeclaration(inEx, xmlDeclaration);
        }
        
        /// <summary>
        /// Creates no keywords and takes no comments parameter. It wraps an existing ANSI column
        /// definition with extra T12Data elements, and a null element list becomes the Empty
        /// sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdXmlRegularColumnDefinition XmlRegularColumnDefinition(Miberia.AnsiSql.AST.SqlColumnDefinition columnDefinition, Zenletia.Common.AST.Sequence<TdRegularColumnDefinitionElement> element = null)
        {
            return CreateXmlRegularColumnDefinition(columnDefinition, element ?? Sequence<TdRegularColumnDefinitionElement>.Empty);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdXmlRegularColumnDefinition CreateXmlRegularColumnDefinition(Miberia.AnsiSql.AST.SqlColumnDefinition columnDefinition, Zenletia.Common.AST.Sequence<TdRegularColumnDefinitionElement> element)
        {
            return new TdXmlRegularColumnDefinition(columnDefinition, element);
        }
        
        /// <summary>
        /// Emits the T12Data ROOT keyword followed by the caller's name, unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdZoneRoot ZoneRoot(SqlName name, Comments comments = default)
        {
            return CreateZoneRoot(Instance.Keyword(T12Data.Sql.Ast.Keyword.Root, comments), name);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdZoneRoot CreateZoneRoot(TdKeyword root, Miberia.AnsiSql.AST.SqlName name)
        {
            return new TdZoneRoot(root, name);
        }
        
        /// <summary>
        /// ALTER and TRIGGER come from the ANSI set. The alterTriggerKeyword enum is converted to a
        /// token through Instance.TriggerExecutionStatusKeyword and placed after the trigger name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdAlterTrigger AlterTrigger(SqlName name, TriggerExecutionStatusKeyword alterTriggerKeyword, Comments comments = default)
        {
            return CreateAlterTrigger(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Alter, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Trigger, comments), name, Instance.TriggerExecutionStatusKeyword(alterTriggerKeyword, comments));
        }
        
        /// <summary>
        /// Takes the already-built tokens and passes them, with the name, to the constructor in the
        /// order alter, trigger, name, status keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAlterTrigger CreateAlterTrigger(Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword trigger, Miberia.AnsiSql.AST.SqlName name, TdTriggerExecutionStatusKeyword alterTriggerKeyword)
        {
            return new TdAlterTrigger(alter, trigger, name, alterTriggerKeyword);
        }
        
        /// <summary>
        /// Produces six parts in the order BEGIN, ATOMIC, opening parenthesis, statements, closing
        /// parenthesis, END. Every delimiter is unconditional, and a null statement list becomes
        /// the Empty sequence, so the node always has all six parts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdBeginAtomicTriggeredStatement BeginAtomicTriggeredStatement(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlStatementWithTermination> procedureStatements = null, Comments comments = default)
        {
            return CreateBeginAtomicTriggeredStatement(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Begin, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Atomic, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), procedureStatements ?? Sequence<Miberia.AnsiSql.AST.SqlStatementWithTermination>.Empty, Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.End_, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal TdBeginAtomicTriggeredStatement CreateBeginAtomicTriggeredStatement(Miberia.AnsiSql.AST.SqlKeyword begin, Miberia.AnsiSql.AST.SqlKeyword atomic, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlStatementWithTermination> procedureStatements, Miberia.AnsiSql.AST.SqlPunctuator rpar, Miberia.AnsiSql.AST.SqlKeyword end_)
        {
            return new TdBeginAtomicTriggeredStatement(begin, atomic, lpar, procedureStatements, rpar, end_);
        }
        
        /// <summary>
        /// Builds DROP TRIGGER and the name, all from ANSI keywords except the caller's name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDropTrigger DropTrigger(SqlName name, Comments comments = default)
        {
            return CreateDropTrigger(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Drop, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Trigger, comments), name);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdDropTrigger CreateDropTrigger(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword trigger, Miberia.AnsiSql.AST.SqlName name)
        {
            return new TdDropTrigger(drop, trigger, name);
        }
        
        /// <summary>
        /// HELP comes from the T12Data keyword set while TRIGGER comes from the ANSI set. Both take
        /// the same comments, followed by the name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdHelpTrigger HelpTrigger(Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateHelpTrigger(Instance.Keyword(T12Data.Sql.Ast.Keyword.Help, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Trigger, comments), name);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdHelpTrigger CreateHelpTrigger(TdKeyword help, Miberia.AnsiSql.AST.SqlKeyword trigger, Miberia.AnsiSql.AST.SqlName name)
        {
            return new TdHelpTrigger(help, trigger, name);
        }
        
        /// <summary>
        /// Each parenthesis depends on its own flag, falling back to its own default field when
        /// null. Statements are held in a sequence separated by SqlSemiColon, and a null list
        /// becomes Empty. For example, passing lpar: true and rpar: true with two statements yields
        /// an opening parenthesis, the two statements and a closing parenthesis.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdProceduresTriggeredStatement ProceduresTriggeredStatement(bool? lpar = default, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlTopLevelStatement, Miberia.AnsiSql.AST.SqlSemiColon> procedureStatements = null, bool? rpar = default, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateProceduresTriggeredStatement((lpar ?? proceduresTriggeredStatementLparDefaultValue)
                    ? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments)
                    : Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty, procedureStatements ?? Sequence<Miberia.AnsiSql.AST.ISqlTopLevelStatement, Miberia.AnsiSql.AST.SqlSemiColon>.Empty, (rpar ?? proceduresTriggeredStatementRparDefaultValue)
                    ? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments)
                    : Option<Miberia.AnsiSql.AST.SqlPunctuator>.Empty);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdProceduresTriggeredStatement CreateProceduresTriggeredStatement(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlTopLevelStatement, Miberia.AnsiSql.AST.SqlSemiColon> procedureStatements, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> rpar)
        {
            // When no part is present (neither parenthesis and an empty statement sequence), the
            // node is built through the constructor overload that takes a LocationInfo by
            // reference. Otherwise the ordinary overload is used. For example,
            // ProceduresTriggeredStatement(false, null, false) reaches this branch.
            if(!lpar.HasValue && procedureStatements.IsEmpty && procedureStatements.IsEmpty && !rpar.HasValue)
            {
                    // The default-initialised local exists only to satisfy the by-reference
                    // parameter of that constructor overload.
                    LocationInfo placeholder = default;
                return new TdProceduresTriggeredStatement(lpar, procedureStatements, rpar,ref placeholder);
            }
            // At least one parenthesis or statement is present here, so the ordinary constructor
            // receives the three parts unchanged.
            return new TdProceduresTriggeredStatement(lpar, procedureStatements, rpar);
        }
        
        /// <summary>
        /// RENAME and TRIGGER come from the ANSI set. The caller supplies the AS-or-TO token
        /// already built, and it sits between the old and new names.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdRenameTrigger RenameTrigger(SqlName oldName, TdAsOrToKeyword aas, SqlName newName, Comments comments = default)
        {
            return CreateRenameTrigger(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Rename, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Trigger, comments), oldName, aas, newName);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdRenameTrigger CreateRenameTrigger(Miberia.AnsiSql.AST.SqlKeyword rename, Miberia.AnsiSql.AST.SqlKeyword trigger, Miberia.AnsiSql.AST.SqlName oldName, TdAsOrToKeyword aas, Miberia.AnsiSql.AST.SqlName newName)
        {
            return new TdRenameTrigger(rename, trigger, oldName, aas, newName);
        }
        
        /// <summary>
        /// The replace keyword comes from the T12Data set and TRIGGER from the ANSI set, followed
        /// by the name as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdReplaceTriggerStart ReplaceTriggerStart(Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateReplaceTriggerStart(Instance.Keyword(T12Data.Sql.Ast.Keyword.REPLACE, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Trigger, comments), name);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdReplaceTriggerStart CreateReplaceTriggerStart(TdKeyword rEPLACE, Miberia.AnsiSql.AST.SqlKeyword trigger, Miberia.AnsiSql.AST.SqlName name)
        {
            return new TdReplaceTriggerStart(rEPLACE, trigger, name);
        }
        
        /// <summary>
        /// Takes no comments parameter. When the caller passes null, the clause is replaced by the
        /// result of the ANSI UpdateSetClause factory called with null, and that result is what
        /// reaches the Create method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSetTriggeredStatement SetTriggeredStatement(SqlUpdateSetClause? setClause = null)
        {
            var clause = setClause;
            if (setClause ==null)
            {
                clause = Miberia.AnsiSql.AST.SqlEmit.Instance.UpdateSetClause(null);
            }
            return CreateSetTriggeredStatement(clause);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdSetTriggeredStatement CreateSetTriggeredStatement(Miberia.AnsiSql.AST.SqlUpdateSetClause setClause)
        {
            return new TdSetTriggeredStatement(setClause);
        }
        
        /// <summary>
        /// Emits ORDER and then the caller's literal, which is not checked for being numeric or in
        /// range.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTriggerOrder TriggerOrder(SqlLiteral number, Comments comments = default)
        {
            return CreateTriggerOrder(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Order, comments), number);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdTriggerOrder CreateTriggerOrder(Miberia.AnsiSql.AST.SqlKeyword order, SqlLiteral number)
        {
            return new TdTriggerOrder(order, number);
        }
        
        /// <summary>
        /// CURRENT comes from the ANSI keyword set and VALIDTIME from the T12Data set, both sharing
        /// one comments value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCurrentValidTimeOption CurrentValidTimeOption(Zenletia.Common.AST.Comments comments = default)
        {
            return CreateCurrentValidTimeOption(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Current, comments), Instance.Keyword(T12Data.Sql.Ast.Keyword.ValidTime, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal TdCurrentValidTimeOption CreateCurrentValidTimeOption(Miberia.AnsiSql.AST.SqlKeyword current, TdKeyword validTime)
        {
            return new TdCurrentValidTimeOption(current, validTime);
        }
        
        /// <summary>
        /// Both tokens come from the T12Data keyword set, with NONSEQUENCED placed before
        /// VALIDTIME.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdNonSequencedValidTimeOption NonSequencedValidTimeOption(Zenletia.Common.AST.Comments comments = default)
        {
            return CreateNonSequencedValidTimeOption(Instance.Keyword(T12Data.Sql.Ast.Keyword.Nonsequenced, comments), Instance.Keyword(T12Data.Sql.Ast.Keyword.ValidTime, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal TdNonSequencedValidTimeOption CreateNonSequencedValidTimeOption(TdKeyword nonsequenced, TdKeyword validTime)
        {
            return new TdNonSequencedValidTimeOption(nonsequenced, validTime);
        }
        
        /// <summary>
        /// A single-token node holding the T12Data NONTEMPORAL keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdNonTemporalOption NonTemporalOption(Zenletia.Common.AST.Comments comments = default)
        {
            return CreateNonTemporalOption(Instance.Keyword(T12Data.Sql.Ast.Keyword.Nontemporal, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal TdNonTemporalOption CreateNonTemporalOption(TdKeyword nontemporal)
        {
            return new TdNonTemporalOption(nontemporal);
        }
        
        /// <summary>
        /// Like the nonsequenced form, but led by the SEQUENCED keyword and followed by VALIDTIME.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSequencedValidTimeOption SequencedValidTimeOption(Comments comments = default)
        {
            return CreateSequencedValidTimeOption(Instance.Keyword(T12Data.Sql.Ast.Keyword.Sequenced, comments), Instance.Keyword(T12Data.Sql.Ast.Keyword.ValidTime, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal TdSequencedValidTimeOption CreateSequencedValidTimeOption(TdKeyword sequenced, TdKeyword validTime)
        {
            return new TdSequencedValidTimeOption(sequenced, validTime);
        }
        
        /// <summary>
        /// Each transition node is one combined T12Data keyword token followed by the caller's AS
        /// clause. The three transition factories differ only in which keyword they use.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdNewTableTransition NewTableTransition(Miberia.AnsiSql.AST.SqlAsClause asClause, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateNewTableTransition(Instance.Keyword(T12Data.Sql.Ast.Keyword.New_Table, comments), asClause);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdNewTableTransition CreateNewTableTransition(TdKeyword new_Table, Miberia.AnsiSql.AST.SqlAsClause asClause)
        {
            return new TdNewTableTransition(new_Table, asClause);
        }
        
        /// <summary>
        /// Uses the combined old-and-new table keyword before the AS clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdOldNewTableTransition OldNewTableTransition(Miberia.AnsiSql.AST.SqlAsClause asClause, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateOldNewTableTransition(Instance.Keyword(T12Data.Sql.Ast.Keyword.Old_New_Table, comments), asClause);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdOldNewTableTransition CreateOldNewTableTransition(TdKeyword old_New_Table, Miberia.AnsiSql.AST.SqlAsClause asClause)
        {
            return new TdOldNewTableTransition(old_New_Table, asClause);
        }
        
        /// <summary>
        /// Uses the old table keyword before the AS clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdOldTableTransition OldTableTransition(Miberia.AnsiSql.AST.SqlAsClause asClause, Comments comments = default)
        {
            return CreateOldTableTransition(Instance.Keyword(T12Data.Sql.Ast.Keyword.Old_Table, comments), asClause);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdOldTableTransition CreateOldTableTransition(TdKeyword old_Table, Miberia.AnsiSql.AST.SqlAsClause asClause)
        {
            return new TdOldTableTransition(old_Table, asClause);
        }
        
        /// <summary>
        /// Adds no tokens. The node holds whichever side of the Choice the caller built, either a
        /// character data type or a storage format.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCharacterSetOrStorageFormat CharacterSetOrStorageFormat(Zenletia.Common.AST.Choice<TdAbstractCharacterDataType, TdStorageFormat> value)
        {
            return CreateCharacterSetOrStorageFormat(value);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdCharacterSetOrStorageFormat CreateCharacterSetOrStorageFormat(Zenletia.Common.AST.Choice<TdAbstractCharacterDataType, TdStorageFormat> value)
        {
            return new TdCharacterSetOrStorageFormat(value);
        }
        
        /// <summary>
        /// Only the DATASET keyword receives the comments. The length, inline length and character
        /// set stay optional and are wrapped with Option.New before construction.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDatasetType DatasetType(SqlDataTypeSize? length = null, TdInLineLength? inLineLength = null, TdStorageFormat? storageFormat = null, TdAbstractCharacterDataType? characterSet = null, Comments comments = default)
        {
            var dataset = Instance.Keyword(T12Data.Sql.Ast.Keyword.Dataset, comments);
            var lengthOption = Option.New(length);
            var inLineLengthOption = Option.New(inLineLength);
            // The storage format is a required member of the node rather than an Option. When none
            // is given, one is built through Instance.StorageFormat with both arguments null.
            var format = storageFormat ?? Instance.StorageFormat(null, null);
            var characterSetOption = Option.New(characterSet);
            
            // Parts are passed in clause order: keyword, length, inline length, storage format,
            // character set.
            return CreateDatasetType(dataset,lengthOption,inLineLengthOption,format,characterSetOption);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdDatasetType CreateDatasetType(TdKeyword dataset, Option<SqlDataTypeSize> length, Option<TdInLineLength> inLineLength, TdStorageFormat storageFormat, Option<TdAbstractCharacterDataType> characterSet)
        {
            return new TdDatasetType(dataset, length, inLineLength, storageFormat, characterSet);
        }
        
        /// <summary>
        /// INLINE and LENGTH both come from the ANSI keyword set and share the comments. They are
        /// followed by the caller's literal, which is passed through unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdInLineLength InLineLength(Miberia.AnsiSql.AST.SqlLiteral lengthValue, Zenletia.Common.AST.Comments comments = default)
        {
            return CreateInLineLength(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Inline, comments), Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Length, comments), lengthValue);
        }
        
        [ExcludeFromCodeCoverage]
        internal TdInLineLength CreateInLineLength(Miberia.AnsiSql.AST.SqlKeyword inline, Miberia.AnsiSql.AST.SqlKeyword length, Miberia.AnsiSql.AST.SqlLiteral lengthValue)
        {
            // Builds the node from the two keyword tokens and the literal, passed in the order
            // received.
            return new TdInLineLength(inline, length, lengthValue);
        }
        
    }
}
