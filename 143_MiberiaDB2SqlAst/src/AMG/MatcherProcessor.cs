/*
 * Builds matchers for DB2 ALTER TABLE, column alteration, partition and ALTER NICKNAME syntax
 * nodes, with one virtual method per node type. Each method casts the generic ICompound to its
 * concrete node type. It then prepares a child matcher for each field through the shared helpers
 * for types, atom values, options, choices and compound sequences. Those child matchers go
 * positionally to the matching Factory creation method. The same IPrepareContext is passed
 * unchanged into every child call. Because the methods are virtual, a subclass can replace the
 * handling of one node type without touching the others.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Builds the matcher for a compress column alteration whose value is a two-way choice. The
        /// result wraps a single choice matcher.
        /// </summary>
        public virtual IMatcher PrepareColumnAlterationCompressMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The explicit cast throws InvalidCastException if the caller routed a different node
            // type here. That is the only check on the input's type.
            Db2ColumnAlterationCompress xPE = (Db2ColumnAlterationCompress)xP;
            // Kind is passed as an int together with a matcher for the selected branch only. Kind
            // 1 prepares Value1, and every other Kind value prepares Value2. For example, Kind 2
            // gives PrepareChoiceTypeMatcher(2, matcher of Value2). The branch that is not
            // selected is never visited.
            return Factory.CreateDb2ColumnAlterationCompressMatcher(PrepareChoiceTypeMatcher((int)xPE.Value.Kind, xPE.Value.Kind == 1 ? PrepareTypeMatcher(xPE.Value.Value1, ctxt) : PrepareTypeMatcher(xPE.Value.Value2, ctxt)));
        }

        public virtual IMatcher PrepareColumnAlterationDropColumnSecurityMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The result is discarded because this node carries no children to read. The cast
            // still makes a mismatched node fail here instead of yielding a parameterless matcher
            // for the wrong syntax.
            _ = (Db2ColumnAlterationDropColumnSecurity)xP;
            // The factory call takes no arguments, so ctxt plays no part in building this matcher.
            return Factory.CreateDb2ColumnAlterationDropColumnSecurityMatcher();
        }

        public virtual IMatcher PrepareColumnAlterationDropGeneratedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (Db2ColumnAlterationDropGenerated)xP;
            return Factory.CreateDb2ColumnAlterationDropGeneratedMatcher();
        }

        public virtual IMatcher PrepareColumnAlterationSecuredMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2ColumnAlterationSecured xPE = (Db2ColumnAlterationSecured)xP;
            // The secured value is prepared as a compound type matcher, so any nested structure
            // inside it is matched recursively through PrepareTypeMatcher.
            return Factory.CreateDb2ColumnAlterationSecuredMatcher(PrepareTypeMatcher(xPE.Value, ctxt));
        }

        public virtual IMatcher PrepareColumnAlterationSetDataTypeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2ColumnAlterationSetDataType xPE = (Db2ColumnAlterationSetDataType)xP;
            // The new data type is prepared with the same ctxt as its parent, so any nested parts
            // of the type are prepared within that same context.
            return Factory.CreateDb2ColumnAlterationSetDataTypeMatcher(PrepareTypeMatcher(xPE.DataType, ctxt));
        }

        public virtual IMatcher PrepareColumnAlterationSetExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2ColumnAlterationSetExpression xPE = (Db2ColumnAlterationSetExpression)xP;
            return Factory.CreateDb2ColumnAlterationSetExpressionMatcher(PrepareTypeMatcher(xPE.Clause, ctxt));
        }

        public virtual IMatcher PrepareColumnAlterationSetGeneratedClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2ColumnAlterationSetGeneratedClause xPE = (Db2ColumnAlterationSetGeneratedClause)xP;
            return Factory.CreateDb2ColumnAlterationSetGeneratedClauseMatcher(PrepareTypeMatcher(xPE.GeneratedClause, ctxt));
        }

        public virtual IMatcher PrepareColumnAlterationSetHiddenMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2ColumnAlterationSetHidden xPE = (Db2ColumnAlterationSetHidden)xP;
            return Factory.CreateDb2ColumnAlterationSetHiddenMatcher(PrepareTypeMatcher(xPE.Hidden, ctxt));
        }

        public virtual IMatcher PrepareColumnAlterationSetInlineMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2ColumnAlterationSetInline xPE = (Db2ColumnAlterationSetInline)xP;
            // The inline length goes through PrepareTypeMatcher rather than
            // PrepareAtomValueMatcher, so it is matched as a compound node and not as a bare atom.
            return Factory.CreateDb2ColumnAlterationSetInlineMatcher(PrepareTypeMatcher(xPE.InlineLength, ctxt));
        }

        public virtual IMatcher PrepareCompressOffMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The discard cast keeps the same type check as every other parameterless node in this
            // class.
            _ = (Db2CompressOff)xP;
            return Factory.CreateDb2CompressOffMatcher();
        }

        public virtual IMatcher PrepareAlterTableAccessControlMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableAccessControl xPE = (Db2AlterTableAccessControl)xP;
            // Keyword and RowColumn are both prepared as atom values, and the factory receives
            // them in that order. Swapping the arguments would pair each matcher with the wrong
            // slot.
            return Factory.CreateDb2AlterTableAccessControlMatcher(PrepareAtomValueMatcher(xPE.Keyword, ctxt), PrepareAtomValueMatcher(xPE.RowColumn, ctxt));
        }

        public virtual IMatcher PrepareAlterTableActivateNotLoggedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableActivateNotLogged xPE = (Db2AlterTableActivateNotLogged)xP;
            // WithEmpty is optional. When it has no value, null goes to PrepareOptionTypeMatcher,
            // so an option matcher is still created but holds no inner matcher. In this class the
            // flag is true whenever the inner matcher comes from PrepareTypeMatcher.
            return Factory.CreateDb2AlterTableActivateNotLoggedMatcher(PrepareTypeMatcher(xPE.NotLogged, ctxt), PrepareOptionTypeMatcher(true, xPE.WithEmpty.HasValue ? PrepareTypeMatcher(xPE.WithEmpty.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareAlterTableAddDistributionClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableAddDistributionClause xPE = (Db2AlterTableAddDistributionClause)xP;
            return Factory.CreateDb2AlterTableAddDistributionClauseMatcher(PrepareTypeMatcher(xPE.DistributionClause, ctxt));
        }

        public virtual IMatcher PrepareAlterTableAddMaterializedMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableAddMaterialized xPE = (Db2AlterTableAddMaterialized)xP;
            // There are four children in order: two optional atom values and then two required
            // compound types. Both optional atoms use the false flag, which in this class always
            // accompanies PrepareAtomValueMatcher. An absent Materialized or Query becomes an
            // option matcher around null.
            return Factory.CreateDb2AlterTableAddMaterializedMatcher(PrepareOptionTypeMatcher(false, xPE.Materialized.HasValue ? PrepareAtomValueMatcher(xPE.Materialized.Value, ctxt) : null), PrepareOptionTypeMatcher(false, xPE.Query.HasValue ? PrepareAtomValueMatcher(xPE.Query.Value, ctxt) : null), PrepareTypeMatcher(xPE.SubQuery, ctxt), PrepareTypeMatcher(xPE.RefreshableTable, ctxt));
        }

        public virtual IMatcher PrepareAlterTableAddPartitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableAddPartition xPE = (Db2AlterTableAddPartition)xP;
            // The required BoundarySpec sits between two optional parts. Each optional part is
            // prepared only when HasValue is true and otherwise passes null. Because C# evaluates
            // arguments left to right, child matchers are prepared in this order against the
            // shared ctxt.
            return Factory.CreateDb2AlterTableAddPartitionMatcher(PrepareOptionTypeMatcher(true, xPE.PartitionName.HasValue ? PrepareTypeMatcher(xPE.PartitionName.Value, ctxt) : null), PrepareTypeMatcher(xPE.BoundarySpec, ctxt), PrepareOptionTypeMatcher(true, xPE.PartitionProperties.HasValue ? PrepareTypeMatcher(xPE.PartitionProperties.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareAlterTableAddPeriodMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableAddPeriod xPE = (Db2AlterTableAddPeriod)xP;
            // A single required period definition is prepared as a type matcher. No optional or
            // choice handling applies here.
            return Factory.CreateDb2AlterTableAddPeriodMatcher(PrepareTypeMatcher(xPE.PeriodDefinition, ctxt));
        }

        public virtual IMatcher PrepareAlterTableAddRestrictMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (Db2AlterTableAddRestrict)xP;
            return Factory.CreateDb2AlterTableAddRestrictMatcher();
        }

        public virtual IMatcher PrepareAlterTableAddSecurityPolicyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableAddSecurityPolicy xPE = (Db2AlterTableAddSecurityPolicy)xP;
            return Factory.CreateDb2AlterTableAddSecurityPolicyMatcher(PrepareTypeMatcher(xPE.SecurityPolicy, ctxt));
        }

        public virtual IMatcher PrepareAlterTableAddVersioningMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableAddVersioning xPE = (Db2AlterTableAddVersioning)xP;
            // Only the history table name becomes a child matcher. The rest of the versioning
            // syntax is left to the factory-created matcher itself.
            return Factory.CreateDb2AlterTableAddVersioningMatcher(PrepareTypeMatcher(xPE.HistoryTableName, ctxt));
        }

        public virtual IMatcher PrepareAlterTableAlterCheckMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (Db2AlterTableAlterCheck)xP;
            return Factory.CreateDb2AlterTableAlterCheckMatcher();
        }

        public virtual IMatcher PrepareAlterTableAlterConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableAlterConstraint xPE = (Db2AlterTableAlterConstraint)xP;
            // There are three required children, and all are prepared as type matchers, including
            // Keyword. This differs from the neighbouring methods that treat a keyword as an atom
            // value.
            return Factory.CreateDb2AlterTableAlterConstraintMatcher(PrepareTypeMatcher(xPE.Keyword, ctxt), PrepareTypeMatcher(xPE.ConstraintName, ctxt), PrepareTypeMatcher(xPE.ConstraintAlteration, ctxt));
        }

        public virtual IMatcher PrepareAlterTableAlterForeignKeyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (Db2AlterTableAlterForeignKey)xP;
            return Factory.CreateDb2AlterTableAlterForeignKeyMatcher();
        }

        public virtual IMatcher PrepareAlterTableAppendMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableAppend xPE = (Db2AlterTableAppend)xP;
            // The keyword is the only child and is treated as an atomic value. The factory
            // therefore gets a single atom matcher.
            return Factory.CreateDb2AlterTableAppendMatcher(PrepareAtomValueMatcher(xPE.Keyword, ctxt));
        }

        public virtual IMatcher PrepareAlterTableAttachPartitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableAttachPartition xPE = (Db2AlterTableAttachPartition)xP;
            // There are four children in order: optional partition name, boundary spec, table name
            // and optional option value. Both optionals use the true flag because their inner
            // matchers come from PrepareTypeMatcher. An absent optional still yields an option
            // matcher wrapping null.
            return Factory.CreateDb2AlterTableAttachPartitionMatcher(PrepareOptionTypeMatcher(true, xPE.PartitionName.HasValue ? PrepareTypeMatcher(xPE.PartitionName.Value, ctxt) : null), PrepareTypeMatcher(xPE.BoundarySpec, ctxt), PrepareTypeMatcher(xPE.TableName, ctxt), PrepareOptionTypeMatcher(true, xPE.OptionValue.HasValue ? PrepareTypeMatcher(xPE.OptionValue.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareAlterTableCompressMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableCompress xPE = (Db2AlterTableCompress)xP;
            return Factory.CreateDb2AlterTableCompressMatcher(PrepareTypeMatcher(xPE.Value, ctxt));
        }

        public virtual IMatcher PrepareAlterTableDataCaptureMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableDataCapture xPE = (Db2AlterTableDataCapture)xP;
            // Data is required, and Include is wrapped as an optional type matcher. When Include
            // is missing, null is passed in its place.
            return Factory.CreateDb2AlterTableDataCaptureMatcher(PrepareTypeMatcher(xPE.Data, ctxt), PrepareOptionTypeMatcher(true, xPE.Include.HasValue ? PrepareTypeMatcher(xPE.Include.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareAlterTableDetachPartitionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableDetachPartition xPE = (Db2AlterTableDetachPartition)xP;
            // Both the partition name and the target table name are required here, unlike the
            // attach case where the partition name is optional.
            return Factory.CreateDb2AlterTableDetachPartitionMatcher(PrepareTypeMatcher(xPE.PartitionName, ctxt), PrepareTypeMatcher(xPE.TableName, ctxt));
        }

        public virtual IMatcher PrepareAlterTableDropConstraintNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableDropConstraintName xPE = (Db2AlterTableDropConstraintName)xP;
            // This mixes kinds: the keyword is an atom value, while the constraint name is a
            // compound type. The factory expects them in this order.
            return Factory.CreateDb2AlterTableDropConstraintNameMatcher(PrepareAtomValueMatcher(xPE.Keyword, ctxt), PrepareTypeMatcher(xPE.ConstraintName, ctxt));
        }

        public virtual IMatcher PrepareAlterTableDropDistributionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (Db2AlterTableDropDistribution)xP;
            return Factory.CreateDb2AlterTableDropDistributionMatcher();
        }

        public virtual IMatcher PrepareAlterTableDropForeignKeyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableDropForeignKey xPE = (Db2AlterTableDropForeignKey)xP;
            return Factory.CreateDb2AlterTableDropForeignKeyMatcher(PrepareTypeMatcher(xPE.ConstraintName, ctxt));
        }

        public virtual IMatcher PrepareAlterTableDropPeriodMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableDropPeriod xPE = (Db2AlterTableDropPeriod)xP;
            return Factory.CreateDb2AlterTableDropPeriodMatcher(PrepareTypeMatcher(xPE.PeriodName, ctxt));
        }

        public virtual IMatcher PrepareAlterTableDropPrimaryKeyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (Db2AlterTableDropPrimaryKey)xP;
            return Factory.CreateDb2AlterTableDropPrimaryKeyMatcher();
        }

        public virtual IMatcher PrepareAlterTableDropQueryMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableDropQuery xPE = (Db2AlterTableDropQuery)xP;
            // The only child is the optional Materialized atom, with the false flag. If it is
            // absent, the option matcher wraps null rather than being left out.
            return Factory.CreateDb2AlterTableDropQueryMatcher(PrepareOptionTypeMatcher(false, xPE.Materialized.HasValue ? PrepareAtomValueMatcher(xPE.Materialized.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareAlterTableDropRestrictMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (Db2AlterTableDropRestrict)xP;
            return Factory.CreateDb2AlterTableDropRestrictMatcher();
        }

        public virtual IMatcher PrepareAlterTableDropSecurityPolicyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (Db2AlterTableDropSecurityPolicy)xP;
            return Factory.CreateDb2AlterTableDropSecurityPolicyMatcher();
        }

        public virtual IMatcher PrepareAlterTableDropVersioningMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (Db2AlterTableDropVersioning)xP;
            return Factory.CreateDb2AlterTableDropVersioningMatcher();
        }

        public virtual IMatcher PrepareAlterTableLocksizeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableLocksize xPE = (Db2AlterTableLocksize)xP;
            // Locksize is read as a single keyword atom, so any distinction between lock sizes
            // lies in that atom's value.
            return Factory.CreateDb2AlterTableLocksizeMatcher(PrepareAtomValueMatcher(xPE.Keyword, ctxt));
        }

        public virtual IMatcher PrepareAlterTableLogIndexMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableLogIndex xPE = (Db2AlterTableLogIndex)xP;
            return Factory.CreateDb2AlterTableLogIndexMatcher(PrepareAtomValueMatcher(xPE.Keyword, ctxt));
        }

        public virtual IMatcher PrepareAlterTablePctfreeMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTablePctfree xPE = (Db2AlterTablePctfree)xP;
            // Pctfree is prepared as a type matcher rather than an atom, so the percentage node is
            // matched structurally.
            return Factory.CreateDb2AlterTablePctfreeMatcher(PrepareTypeMatcher(xPE.Pctfree, ctxt));
        }

        public virtual IMatcher PrepareAlterTableValueCompressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableValueCompression xPE = (Db2AlterTableValueCompression)xP;
            // The keyword is prepared as an atom and the value as a compound type, and the factory
            // receives them in that order.
            return Factory.CreateDb2AlterTableValueCompressionMatcher(PrepareAtomValueMatcher(xPE.Keyword, ctxt), PrepareTypeMatcher(xPE.Value, ctxt));
        }

        public virtual IMatcher PrepareAlterTableVolatileMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterTableVolatile xPE = (Db2AlterTableVolatile)xP;
            return Factory.CreateDb2AlterTableVolatileMatcher(PrepareTypeMatcher(xPE.Value, ctxt));
        }

        public virtual IMatcher PrepareAttachOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AttachOption xPE = (Db2AttachOption)xP;
            // This uses the same two-way choice pattern as the column compress alteration. Kind 1
            // selects Value1, and every other Kind selects Value2. Only the selected branch gets a
            // matcher, tagged with the Kind as an int.
            return Factory.CreateDb2AttachOptionMatcher(PrepareChoiceTypeMatcher((int)xPE.Value.Kind, xPE.Value.Kind == 1 ? PrepareTypeMatcher(xPE.Value.Value1, ctxt) : PrepareTypeMatcher(xPE.Value.Value2, ctxt)));
        }

        public virtual IMatcher PrepareAlterNicknameLocalNameClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterNicknameLocalNameClause xPE = (Db2AlterNicknameLocalNameClause)xP;
            // The nickname's new local name is the single required child, prepared as a type
            // matcher.
            return Factory.CreateDb2AlterNicknameLocalNameClauseMatcher(PrepareTypeMatcher(xPE.AlterNicknameName, ctxt));
        }

        public virtual IMatcher PrepareAlterNicknameLocalTypeClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterNicknameLocalTypeClause xPE = (Db2AlterNicknameLocalTypeClause)xP;
            return Factory.CreateDb2AlterNicknameLocalTypeClauseMatcher(PrepareTypeMatcher(xPE.DataType, ctxt));
        }

        public virtual IMatcher PrepareAlterNicknameAddConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterNicknameAddConstraint xPE = (Db2AlterNicknameAddConstraint)xP;
            // ConstraintStatements is passed through PrepareTypeMatcher as one node, unlike the
            // sequences in the nickname column and statement methods.
            return Factory.CreateDb2AlterNicknameAddConstraintMatcher(PrepareTypeMatcher(xPE.ConstraintStatements, ctxt));
        }

        public virtual IMatcher PrepareAlterNicknameAllowDisallowCachingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterNicknameAllowDisallowCaching xPE = (Db2AlterNicknameAllowDisallowCaching)xP;
            return Factory.CreateDb2AlterNicknameAllowDisallowCachingMatcher(PrepareAtomValueMatcher(xPE.AllowDisallow, ctxt));
        }

        public virtual IMatcher PrepareAlterNicknameAlterColumnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterNicknameAlterColumn xPE = (Db2AlterNicknameAlterColumn)xP;
            // There are four children: an optional atom for the column keyword (flag false), the
            // required column name, and ColumnActions prepared as a compound sequence. The last is
            // an optional type matcher for option actions (flag true). A missing optional yields
            // an option matcher around null.
            return Factory.CreateDb2AlterNicknameAlterColumnMatcher(PrepareOptionTypeMatcher(false, xPE.Column.HasValue ? PrepareAtomValueMatcher(xPE.Column.Value, ctxt) : null), PrepareTypeMatcher(xPE.ColumnName, ctxt), PrepareCompoundSequenceTypeMatcher(xPE.ColumnActions, ctxt), PrepareOptionTypeMatcher(true, xPE.OptionActions.HasValue ? PrepareTypeMatcher(xPE.OptionActions.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareAlterNickNameAlterConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterNickNameAlterConstraint xPE = (Db2AlterNickNameAlterConstraint)xP;
            // The constraint alteration is a compound sequence here. In the ALTER TABLE constraint
            // method it is a single type matcher, so the two methods are not interchangeable.
            return Factory.CreateDb2AlterNickNameAlterConstraintMatcher(PrepareTypeMatcher(xPE.KeywordSpecification, ctxt), PrepareTypeMatcher(xPE.ConstraintName, ctxt), PrepareCompoundSequenceTypeMatcher(xPE.ConstraintAlteration, ctxt));
        }

        public virtual IMatcher PrepareAlterNicknameDropMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterNicknameDrop xPE = (Db2AlterNicknameDrop)xP;
            // The key specification is required, and the constraint name is optional. When no name
            // is present, PrepareOptionTypeMatcher receives null with the true flag.
            return Factory.CreateDb2AlterNicknameDropMatcher(PrepareTypeMatcher(xPE.KeySpecification, ctxt), PrepareOptionTypeMatcher(true, xPE.ConstraintName.HasValue ? PrepareTypeMatcher(xPE.ConstraintName.Value, ctxt) : null));
        }

        public virtual IMatcher PrepareAlterNicknameStatementMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterNicknameStatement xPE = (Db2AlterNicknameStatement)xP;
            // The statement matcher is built from the nickname, optional option actions and the
            // sequence of required statements. Each sequence element goes through
            // PrepareCompoundSequenceTypeMatcher with the same ctxt.
            return Factory.CreateDb2AlterNicknameStatementMatcher(PrepareTypeMatcher(xPE.Name, ctxt), PrepareOptionTypeMatcher(true, xPE.OptionActions.HasValue ? PrepareTypeMatcher(xPE.OptionActions.Value, ctxt) : null), PrepareCompoundSequenceTypeMatcher(xPE.RequiredStatements, ctxt));
        }

        public virtual IMatcher PrepareCheckOrConstraintClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2CheckOrConstraintClause xPE = (Db2CheckOrConstraintClause)xP;
            return Factory.CreateDb2CheckOrConstraintClauseMatcher(PrepareAtomValueMatcher(xPE.CheckOrConstraint, ctxt));
        }

        public virtual IMatcher PrepareForeignKeyClauseMatcher(ICompound xP, IPrepareContext ctxt)
        {
            _ = (Db2ForeignKeyClause)xP;
            // The foreign key clause has no children, so only the cast check and the parameterless
            // factory call remain.
            return Factory.CreateDb2ForeignKeyClauseMatcher();
        }

        public virtual IMatcher PrepareAlterNicknameOptionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            Db2AlterNicknameOption xPE = (Db2AlterNicknameOption)xP;
            // The add, set or drop keyword is an atom value, and the option name is a compound
            // type. The string constant is optional and atomic, so it uses the false flag and
            // passes null when absent.
            return Factory.CreateDb2AlterNicknameOptionMatcher(PrepareAtomValueMatcher(xPE.KeywordAddSetDrop, ctxt), PrepareTypeMatcher(xPE.NicknameOptionName, ctxt), PrepareOptionTypeMatcher(false, xPE.StringConstant.HasValue ? PrepareAtomValueMatcher(xPE.StringConstant.Value, ctxt) : null));
        }
    }
}
