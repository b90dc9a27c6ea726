/*
 * Builds Oracle ALTER TABLE and ALTER TYPE clause nodes for the syntax tree, each through a pair
 * of methods. The public method creates the fixed keyword and punctuator tokens and fills in
 * omitted arguments. The internal Create method only passes the finished parts to the node's
 * constructor. Keywords shared with ANSI SQL come from SqlEmit.Instance, while Oracle-only
 * keywords come from this class's Instance, and each public method hands its one comments value to
 * every keyword and punctuator it creates directly. Omitted sequences become empty sequences,
 * several optional child nodes go through Option.New, and nullable boolean switches fall back to
 * class-level default fields to decide whether an optional keyword is present.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using AnsiPunctuator = Miberia.AnsiSql.AST.Punctuator;
using OraKeywordKind = Miberia.Ora.Sql.Ast.Keyword;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit
    {
        /// <summary>
        /// Builds a SUBPARTITION storage item from a name and its storage properties. The comments
        /// attach to the SUBPARTITION keyword, the only token this method creates.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOutOfLinePartStorageSubpartition OutOfLinePartStorageSubpartition(SqlName name, Sequence<OraNestedTableOrLobStorageOrVarrayColProp> props = null, Comments comments = default)
        {
            // SUBPARTITION is an Oracle-only keyword, so it comes from this class's Instance
            // rather than from SqlEmit.
            OraKeyword subpartition = Instance.Keyword(OraKeywordKind.Subpartition, comments);
            // A null props argument becomes an empty sequence, so the node is never built with a
            // null property list.
            return CreateOutOfLinePartStorageSubpartition(subpartition, name, props ?? Sequence<OraNestedTableOrLobStorageOrVarrayColProp>.Empty);
        }

        /// <summary>
        /// Like the other internal Create methods here, this does no defaulting or checking: every
        /// argument reaches the constructor exactly as given, so callers must supply non-null parts
        /// themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOutOfLinePartStorageSubpartition CreateOutOfLinePartStorageSubpartition(OraKeyword subpartition, SqlName name, Sequence<OraNestedTableOrLobStorageOrVarrayColProp> props)
        {
            return new OraOutOfLinePartStorageSubpartition(subpartition, name, props);
        }

        /// <summary>
        /// Wraps a comma-separated list of out-of-line partition storage items in a pair of
        /// parentheses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraParenthesizeOutOfLinePartStorageSeq ParenthesizeOutOfLinePartStorageSeq(Sequence<OraOutOfLinePartStorage, SqlComma> partitions = null, Comments comments = default)
        {
            // The opening and closing parentheses are built from the same comments value, so one
            // comment argument ends up on both tokens.
            SqlPunctuator lpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments);
            // With no list given, the node still holds both parentheses, with an empty sequence
            // between them.
            Sequence<OraOutOfLinePartStorage, SqlComma> items = partitions ?? Sequence<OraOutOfLinePartStorage, SqlComma>.Empty;
            SqlPunctuator rpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments);
            return CreateParenthesizeOutOfLinePartStorageSeq(lpar, items, rpar);
        }

        [ExcludeFromCodeCoverage]
        internal OraParenthesizeOutOfLinePartStorageSeq CreateParenthesizeOutOfLinePartStorageSeq(SqlPunctuator lpar, Sequence<OraOutOfLinePartStorage, SqlComma> partitions, SqlPunctuator rpar)
        {
            return new OraParenthesizeOutOfLinePartStorageSeq(lpar, partitions, rpar);
        }

        /// <summary>
        /// Builds MODIFY followed by a parenthesized, comma-separated list of column visibility
        /// items. MODIFY is taken from the ANSI keyword set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraParentheziseColVisiblitySeq ParentheziseColVisiblitySeq(Sequence<OraModifyColVisibility, SqlComma> items = null, Comments comments = default)
        {
            SqlKeyword modify = SqlEmit.Instance.Keyword(AnsiKeyword.Modify, comments);
            SqlPunctuator lpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments);
            // A null items argument becomes an empty comma-separated sequence, so the parentheses
            // always enclose a valid sequence.
            Sequence<OraModifyColVisibility, SqlComma> visibilities = items ?? Sequence<OraModifyColVisibility, SqlComma>.Empty;
            SqlPunctuator rpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments);
            return CreateParentheziseColVisiblitySeq(modify, lpar, visibilities, rpar);
        }

        [ExcludeFromCodeCoverage]
        internal OraParentheziseColVisiblitySeq CreateParentheziseColVisiblitySeq(SqlKeyword modify, SqlPunctuator lpar, Sequence<OraModifyColVisibility, SqlComma> items, SqlPunctuator rpar)
        {
            return new OraParentheziseColVisiblitySeq(modify, lpar, items, rpar);
        }

        /// <summary>
        /// Builds INCLUDING ROWS followed by the caller's where clause. Unlike the other inputs in
        /// this file, the where clause gets no default and is passed on as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPartitionFilterCondition PartitionFilterCondition(SqlWhereClause @where, Comments comments = default)
        {
            SqlKeyword including = SqlEmit.Instance.Keyword(AnsiKeyword.Including, comments);
            SqlKeyword rows = SqlEmit.Instance.Keyword(AnsiKeyword.Rows, comments);
            return CreatePartitionFilterCondition(including, rows, @where);
        }

        [ExcludeFromCodeCoverage]
        internal OraPartitionFilterCondition CreatePartitionFilterCondition(SqlKeyword including, SqlKeyword rows, SqlWhereClause @where)
        {
            return new OraPartitionFilterCondition(including, rows, @where);
        }

        /// <summary>
        /// Creates no tokens of its own and only wraps an existing read-only clause, which is why
        /// there is no comments parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraReadOnlyAlterTableProperty ReadOnlyAlterTableProperty(OraReadOnlyClause clause)
        {
            return CreateReadOnlyAlterTableProperty(clause);
        }

        [ExcludeFromCodeCoverage]
        internal OraReadOnlyAlterTableProperty CreateReadOnlyAlterTableProperty(OraReadOnlyClause clause)
        {
            return new OraReadOnlyAlterTableProperty(clause);
        }

        /// <summary>
        /// Builds REKEY followed by an encryption specification.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRekeyAlterTable RekeyAlterTable(OraEncryptionSpec encryptionSpec = null, Comments comments = default)
        {
            OraKeyword rekey = Instance.Keyword(OraKeywordKind.Rekey, comments);
            // Without a spec, a default one is built with every argument null and default
            // comments, so the caller's comments reach only the REKEY keyword.
            OraEncryptionSpec spec = encryptionSpec ?? Instance.EncryptionSpec(null, null, null, null, null, default(Comments));
            return CreateRekeyAlterTable(rekey, spec);
        }

        [ExcludeFromCodeCoverage]
        internal OraRekeyAlterTable CreateRekeyAlterTable(OraKeyword rekey, OraEncryptionSpec encryptionSpec)
        {
            return new OraRekeyAlterTable(rekey, encryptionSpec);
        }

        /// <summary>
        /// Builds RENAME COLUMN old TO new. The node stores oldName between COLUMN and TO and
        /// newName after TO, in that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRenameColumnClause RenameColumnClause(SqlName oldName, SqlName newName, Comments comments = default)
        {
            SqlKeyword rename = SqlEmit.Instance.Keyword(AnsiKeyword.Rename, comments);
            SqlKeyword column = SqlEmit.Instance.Keyword(AnsiKeyword.Column, comments);
            SqlKeyword to = SqlEmit.Instance.Keyword(AnsiKeyword.To, comments);
            return CreateRenameColumnClause(rename, column, oldName, to, newName);
        }

        [ExcludeFromCodeCoverage]
        internal OraRenameColumnClause CreateRenameColumnClause(SqlKeyword rename, SqlKeyword column, SqlName oldName, SqlKeyword to, SqlName newName)
        {
            return new OraRenameColumnClause(rename, column, oldName, to, newName);
        }

        /// <summary>
        /// Builds RENAME CONSTRAINT old TO new, with the same token layout as the column rename but
        /// with CONSTRAINT in place of COLUMN.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRenameConstraint RenameConstraint(SqlName oldName, SqlName newName, Comments comments = default)
        {
            SqlKeyword rename = SqlEmit.Instance.Keyword(AnsiKeyword.Rename, comments);
            SqlKeyword constraint = SqlEmit.Instance.Keyword(AnsiKeyword.Constraint, comments);
            SqlKeyword to = SqlEmit.Instance.Keyword(AnsiKeyword.To, comments);
            return CreateRenameConstraint(rename, constraint, oldName, to, newName);
        }

        [ExcludeFromCodeCoverage]
        internal OraRenameConstraint CreateRenameConstraint(SqlKeyword rename, SqlKeyword constraint, SqlName oldName, SqlKeyword to, SqlName newName)
        {
            return new OraRenameConstraint(rename, constraint, oldName, to, newName);
        }

        /// <summary>
        /// Holds only the target name after RENAME TO; the table being renamed is not part of this
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRenameTable RenameTable(SqlName newName, Comments comments = default)
        {
            SqlKeyword rename = SqlEmit.Instance.Keyword(AnsiKeyword.Rename, comments);
            SqlKeyword to = SqlEmit.Instance.Keyword(AnsiKeyword.To, comments);
            return CreateRenameTable(rename, to, newName);
        }

        [ExcludeFromCodeCoverage]
        internal OraRenameTable CreateRenameTable(SqlKeyword rename, SqlKeyword to, SqlName newName)
        {
            return new OraRenameTable(rename, to, newName);
        }

        /// <summary>
        /// Builds ROW ARCHIVAL with an optional leading NO.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraRowArchivalAlterTable RowArchivalAlterTable(bool? no = default, Comments comments = default)
        {
            // A null argument takes the value of rowArchivalAlterTableNoDefaultValue. For example,
            // RowArchivalAlterTable(true) yields a NO keyword followed by ROW ARCHIVAL, and
            // RowArchivalAlterTable(false) yields an empty option in front of ROW ARCHIVAL.
            Option<SqlKeyword> noKeyword = (no ?? rowArchivalAlterTableNoDefaultValue)
                ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.No, comments)
                : Option<SqlKeyword>.Empty;
            SqlKeyword row = SqlEmit.Instance.Keyword(AnsiKeyword.Row, comments);
            // ROW comes from the ANSI set but ARCHIVAL is Oracle-only, so the two keywords are
            // drawn from different emitters.
            OraKeyword archival = Instance.Keyword(OraKeywordKind.Archival, comments);
            return CreateRowArchivalAlterTable(noKeyword, row, archival);
        }

        [ExcludeFromCodeCoverage]
        internal OraRowArchivalAlterTable CreateRowArchivalAlterTable(Option<SqlKeyword> no, SqlKeyword row, OraKeyword archival)
        {
            return new OraRowArchivalAlterTable(no, row, archival);
        }

        /// <summary>
        /// Builds SHRINK SPACE with two independent optional keywords, COMPACT and CASCADE.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraShrinkClause ShrinkClause(bool? compact = default, bool? cascade = default, Comments comments = default)
        {
            OraKeyword shrink = Instance.Keyword(OraKeywordKind.Shrink, comments);
            SqlKeyword space = SqlEmit.Instance.Keyword(AnsiKeyword.Space, comments);
            // Each switch falls back to its own default field when null. For example,
            // ShrinkClause(compact: true, cascade: false) gives SHRINK SPACE COMPACT with an empty
            // cascade option, whatever the defaults are.
            Option<OraKeyword> compactKeyword = (compact ?? shrinkClauseCompactDefaultValue)
                ? (Option<OraKeyword>)Instance.Keyword(OraKeywordKind.Compact, comments)
                : Option<OraKeyword>.Empty;
            // CASCADE is an ANSI keyword, unlike the Oracle-only COMPACT, which is why the two
            // options have different element types.
            Option<SqlKeyword> cascadeKeyword = (cascade ?? shrinkClauseCascadeDefaultValue)
                ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Cascade, comments)
                : Option<SqlKeyword>.Empty;
            return CreateShrinkClause(shrink, space, compactKeyword, cascadeKeyword);
        }

        [ExcludeFromCodeCoverage]
        internal OraShrinkClause CreateShrinkClause(OraKeyword shrink, SqlKeyword space, Option<OraKeyword> compact, Option<SqlKeyword> cascade)
        {
            return new OraShrinkClause(shrink, space, compact, cascade);
        }

        /// <summary>
        /// Builds UNIQUE followed by a parenthesized name list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUniqueWithNameList UniqueWithNameList(SqlNameList nameList = null, Comments comments = default)
        {
            SqlKeyword unique = SqlEmit.Instance.Keyword(AnsiKeyword.Unique, comments);
            SqlPunctuator lpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments);
            // A missing list is replaced by the result of SqlEmit.Instance.NameList(null) rather
            // than by null, so the node always holds a list object.
            SqlNameList names = nameList ?? SqlEmit.Instance.NameList(null);
            SqlPunctuator rpar = SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments);
            return CreateUniqueWithNameList(unique, lpar, names, rpar);
        }

        [ExcludeFromCodeCoverage]
        internal OraUniqueWithNameList CreateUniqueWithNameList(SqlKeyword unique, SqlPunctuator lpar, SqlNameList nameList, SqlPunctuator rpar)
        {
            return new OraUniqueWithNameList(unique, lpar, nameList, rpar);
        }

        /// <summary>
        /// Builds the clause ending in INDEXES, preceded by three optional keywords in the order
        /// UPDATE, INVALIDATE, GLOBAL.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUpdateIndexClause UpdateIndexClause(bool? update = default, bool? invalidate = default, bool? @global = default, Comments comments = default)
        {
            // Each flag is resolved on its own, with null falling back to its matching default
            // field. For example, update: true, invalidate: false, global: true produces UPDATE,
            // an empty option, GLOBAL, then INDEXES.
            Option<SqlKeyword> updateKeyword = (update ?? updateIndexClauseUpdateDefaultValue)
                ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Update, comments)
                : Option<SqlKeyword>.Empty;
            Option<OraKeyword> invalidateKeyword = (invalidate ?? updateIndexClauseInvalidateDefaultValue)
                ? (Option<OraKeyword>)Instance.Keyword(OraKeywordKind.Invalidate, comments)
                : Option<OraKeyword>.Empty;
            Option<SqlKeyword> globalKeyword = (@global ?? updateIndexClauseGlobalDefaultValue)
                ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Global, comments)
                : Option<SqlKeyword>.Empty;
            // INDEXES is always created, so only the three preceding keywords can be missing.
            OraKeyword indexes = Instance.Keyword(OraKeywordKind.Indexes, comments);
            return CreateUpdateIndexClause(updateKeyword, invalidateKeyword, globalKeyword, indexes);
        }

        [ExcludeFromCodeCoverage]
        internal OraUpdateIndexClause CreateUpdateIndexClause(Option<SqlKeyword> update, Option<OraKeyword> invalidate, Option<SqlKeyword> @global, OraKeyword indexes)
        {
            return new OraUpdateIndexClause(update, invalidate, @global, indexes);
        }

        /// <summary>
        /// Builds COMPILE with an optional DEBUG keyword, an optional compile specification and
        /// optional reuse settings.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterCompileOption AlterCompileOption(bool? debug = default, OraCompileSpecificationKeyword compileSpecification = null, OraReuseSettings reuseSettings = null, Comments comments = default)
        {
            OraKeyword compile = Instance.Keyword(OraKeywordKind.Compile, comments);
            // A null debug flag takes alterCompileOptionDebugDefaultValue, and DEBUG is added only
            // when the resulting value is true.
            Option<SqlKeyword> debugKeyword = (debug ?? alterCompileOptionDebugDefaultValue)
                ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Debug, comments)
                : Option<SqlKeyword>.Empty;
            // The specification and reuse settings are passed to Option.New as given, so null
            // arguments go straight into it.
            return CreateAlterCompileOption(compile, debugKeyword, Option.New<OraCompileSpecificationKeyword>(compileSpecification), Option.New<OraReuseSettings>(reuseSettings));
        }

        [ExcludeFromCodeCoverage]
        internal OraAlterCompileOption CreateAlterCompileOption(OraKeyword compile, Option<SqlKeyword> debug, Option<OraCompileSpecificationKeyword> compileSpecification, Option<OraReuseSettings> reuseSettings)
        {
            return new OraAlterCompileOption(compile, debug, compileSpecification, reuseSettings);
        }

        /// <summary>
        /// Only wraps an already-built keyword node, so no tokens or comments are involved.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterEditionableOption AlterEditionableOption(OraNonEditionableKeyword nonEditionable)
        {
            return CreateAlterEditionableOption(nonEditionable);
        }

        [ExcludeFromCodeCoverage]
        internal OraAlterEditionableOption CreateAlterEditionableOption(OraNonEditionableKeyword nonEditionable)
        {
            return new OraAlterEditionableOption(nonEditionable);
        }

        /// <summary>
        /// Only wraps an already-built enable/disable keyword node, so no tokens or comments are
        /// involved.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterEnableDisableOption AlterEnableDisableOption(SqlEnableDisableKeyword enableDisableKeyword)
        {
            return CreateAlterEnableDisableOption(enableDisableKeyword);
        }

        [ExcludeFromCodeCoverage]
        internal OraAlterEnableDisableOption CreateAlterEnableDisableOption(SqlEnableDisableKeyword enableDisableKeyword)
        {
            return new OraAlterEnableDisableOption(enableDisableKeyword);
        }

        /// <summary>
        /// Builds the instantiable option from a sequence of flags and optional dependent handling.
        /// It creates no tokens and takes no comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterInstantiableOption AlterInstantiableOption(Sequence<OraAlterTypeInstantiableFlag> flags = null, OraAlterTypeDependentHandling dependentHandling = null)
        {
            // A null flags sequence becomes empty before the internal method inspects it.
            return CreateAlterInstantiableOption(flags ?? Sequence<OraAlterTypeInstantiableFlag>.Empty, Option.New<OraAlterTypeDependentHandling>(dependentHandling));
        }

        [ExcludeFromCodeCoverage]
        internal OraAlterInstantiableOption CreateAlterInstantiableOption(Sequence<OraAlterTypeInstantiableFlag> flags, Option<OraAlterTypeDependentHandling> dependentHandling)
        {
            // When there are no flags and no dependent handling, the node is built through the
            // constructor overload that takes a LocationInfo by reference. A default LocationInfo
            // is passed, and every other case uses the two-argument overload.
            if (flags.IsEmpty && !dependentHandling.HasValue)
            {
                LocationInfo location = default(LocationInfo);
                return new OraAlterInstantiableOption(flags, dependentHandling, ref location);
            }
            return new OraAlterInstantiableOption(flags, dependentHandling);
        }

        /// <summary>
        /// Builds an optional NOT followed by a final or instantiable keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterTypeInstantiableFlag AlterTypeInstantiableFlag(Miberia.AnsiSql.AST.FinalInstantiableKeyword finalInstantiableKeyword, bool? @not = default, Comments comments = default)
        {
            // A null value for not takes alterTypeInstantiableFlagNotDefaultValue, and NOT is
            // created only when the result is true.
            Option<SqlKeyword> notKeyword = (@not ?? alterTypeInstantiableFlagNotDefaultValue)
                ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Not, comments)
                : Option<SqlKeyword>.Empty;
            // The plain enum value is turned into a keyword node through SqlEmit, using the same
            // comments as NOT.
            return CreateAlterTypeInstantiableFlag(notKeyword, SqlEmit.Instance.FinalInstantiableKeyword(finalInstantiableKeyword, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraAlterTypeInstantiableFlag CreateAlterTypeInstantiableFlag(Option<SqlKeyword> @not, SqlFinalInstantiableKeyword finalInstantiableKeyword)
        {
            return new OraAlterTypeInstantiableFlag(@not, finalInstantiableKeyword);
        }

        /// <summary>
        /// Pairs a usable or unusable keyword with an optional ONLINE and an optional deferred or
        /// immediate invalidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterUsableUnusableOption AlterUsableUnusableOption(OraUsableUnusableKeyword keyword, bool? online = default, OraDeferredImmediateInvalidation invalidation = null, Comments comments = default)
        {
            // ONLINE is an Oracle-only keyword, decided by the online flag or, when that is null,
            // by its default field.
            Option<OraKeyword> onlineKeyword = (online ?? alterUsableUnusableOptionOnlineDefaultValue)
                ? (Option<OraKeyword>)Instance.Keyword(OraKeywordKind.Online, comments)
                : Option<OraKeyword>.Empty;
            return CreateAlterUsableUnusableOption(keyword, onlineKeyword, Option.New<OraDeferredImmediateInvalidation>(invalidation));
        }

        [ExcludeFromCodeCoverage]
        internal OraAlterUsableUnusableOption CreateAlterUsableUnusableOption(OraUsableUnusableKeyword keyword, Option<OraKeyword> online, Option<OraDeferredImmediateInvalidation> invalidation)
        {
            return new OraAlterUsableUnusableOption(keyword, online, invalidation);
        }

        /// <summary>
        /// Builds REUSE SETTINGS, where both keywords are Oracle-only and both carry the same
        /// comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraReuseSettings ReuseSettings(Comments comments = default)
        {
            OraKeyword reuse = Instance.Keyword(OraKeywordKind.Reuse, comments);
            OraKeyword settings = Instance.Keyword(OraKeywordKind.Settings, comments);
            return CreateReuseSettings(reuse, settings);
        }

        [ExcludeFromCodeCoverage]
        internal OraReuseSettings CreateReuseSettings(OraKeyword reuse, OraKeyword settings)
        {
            return new OraReuseSettings(reuse, settings);
        }

        /// <summary>
        /// Builds ADD ATTRIBUTE followed by column definitions that may be parenthesized, plus
        /// optional dependent handling.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterTypeAddAttribute AlterTypeAddAttribute(bool? lpar = default, Sequence<SqlColumnDefinition, SqlComma> attributes = null, bool? rpar = default, OraAlterTypeDependentHandling dependentHandling = null, Comments comments = default)
        {
            SqlKeyword add = SqlEmit.Instance.Keyword(AnsiKeyword.Add, comments);
            SqlKeyword attribute = SqlEmit.Instance.Keyword(AnsiKeyword.Attribute, comments);
            // Each parenthesis has its own switch and its own default field, so the opening and
            // closing tokens are decided independently of each other.
            Option<SqlPunctuator> lparPunctuator = (lpar ?? alterTypeAddAttributeLparDefaultValue)
                ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments)
                : Option<SqlPunctuator>.Empty;
            // A null attribute list becomes an empty comma-separated sequence.
            Sequence<SqlColumnDefinition, SqlComma> columns = attributes ?? Sequence<SqlColumnDefinition, SqlComma>.Empty;
            Option<SqlPunctuator> rparPunctuator = (rpar ?? alterTypeAddAttributeRparDefaultValue)
                ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments)
                : Option<SqlPunctuator>.Empty;
            return CreateAlterTypeAddAttribute(add, attribute, lparPunctuator, columns, rparPunctuator, Option.New<OraAlterTypeDependentHandling>(dependentHandling));
        }

        [ExcludeFromCodeCoverage]
        internal OraAlterTypeAddAttribute CreateAlterTypeAddAttribute(SqlKeyword @add, SqlKeyword attribute, Option<SqlPunctuator> lpar, Sequence<SqlColumnDefinition, SqlComma> attributes, Option<SqlPunctuator> rpar, Option<OraAlterTypeDependentHandling> dependentHandling)
        {
            return new OraAlterTypeAddAttribute(@add, attribute, lpar, attributes, rpar, dependentHandling);
        }

        /// <summary>
        /// Builds ADD followed by inheritance modifiers and a method specification, plus optional
        /// dependent handling.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterTypeAddMethod AlterTypeAddMethod(OraCreateTypeElementSpecItem methodSpec, Sequence<OraCreateTypeInheritanceClause> modifiers = null, OraAlterTypeDependentHandling dependentHandling = null, Comments comments = default)
        {
            SqlKeyword add = SqlEmit.Instance.Keyword(AnsiKeyword.Add, comments);
            Sequence<OraCreateTypeInheritanceClause> inheritanceModifiers = modifiers ?? Sequence<OraCreateTypeInheritanceClause>.Empty;
            // The node stores the modifiers before the method specification, which is the reverse
            // of the parameter order in the public method.
            return CreateAlterTypeAddMethod(add, inheritanceModifiers, methodSpec, Option.New<OraAlterTypeDependentHandling>(dependentHandling));
        }

        [ExcludeFromCodeCoverage]
        internal OraAlterTypeAddMethod CreateAlterTypeAddMethod(SqlKeyword @add, Sequence<OraCreateTypeInheritanceClause> modifiers, OraCreateTypeElementSpecItem methodSpec, Option<OraAlterTypeDependentHandling> dependentHandling)
        {
            return new OraAlterTypeAddMethod(@add, modifiers, methodSpec, dependentHandling);
        }

        /// <summary>
        /// Builds CASCADE with optional table data handling and an optional exceptions clause. Both
        /// optional parts go through Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterTypeCascadeClause AlterTypeCascadeClause(OraAlterTypeTableDataHandling tableDataHandling = null, OraAlterTypeExceptionsClause exceptions = null, Comments comments = default)
        {
            SqlKeyword cascade = SqlEmit.Instance.Keyword(AnsiKeyword.Cascade, comments);
            return CreateAlterTypeCascadeClause(cascade, Option.New<OraAlterTypeTableDataHandling>(tableDataHandling), Option.New<OraAlterTypeExceptionsClause>(exceptions));
        }

        [ExcludeFromCodeCoverage]
        internal OraAlterTypeCascadeClause CreateAlterTypeCascadeClause(SqlKeyword cascade, Option<OraAlterTypeTableDataHandling> tableDataHandling, Option<OraAlterTypeExceptionsClause> exceptions)
        {
            return new OraAlterTypeCascadeClause(cascade, tableDataHandling, exceptions);
        }

        /// <summary>
        /// Builds CONVERT TO SUBSTITUTABLE. CONVERT and TO come from the ANSI set and SUBSTITUTABLE
        /// from the Oracle set, all three with the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterTypeConvertToSubstitutable AlterTypeConvertToSubstitutable(Comments comments = default)
        {
            SqlKeyword convert = SqlEmit.Instance.Keyword(AnsiKeyword.Convert, comments);
            SqlKeyword to = SqlEmit.Instance.Keyword(AnsiKeyword.To, comments);
            OraKeyword substitutable = Instance.Keyword(OraKeywordKind.Substitutable, comments);
            return CreateAlterTypeConvertToSubstitutable(convert, to, substitutable);
        }

        [ExcludeFromCodeCoverage]
        internal OraAlterTypeConvertToSubstitutable CreateAlterTypeConvertToSubstitutable(SqlKeyword convert, SqlKeyword to, OraKeyword substitutable)
        {
            return new OraAlterTypeConvertToSubstitutable(convert, to, substitutable);
        }

        /// <summary>
        /// Forwards a choice between a bare keyword and a cascade clause unchanged. Because it
        /// creates no tokens, there is no comments parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterTypeDependentHandling AlterTypeDependentHandling(Choice<OraKeyword, OraAlterTypeCascadeClause> handling)
        {
            return CreateAlterTypeDependentHandling(handling);
        }
    }
}
