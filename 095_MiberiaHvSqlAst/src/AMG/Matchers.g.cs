using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Hv.Sql.Ast.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public virtual IMatcher PrepareRoutineBodyStatMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvRoutineBodyStat)xP;
			return Factory.CreateHvRoutineBodyStatMatcher(PrepareTypeMatcher(x.Statement, ctxt));
		}
		public virtual IMatcher PrepareSelectClusterByMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvSelectClusterBy)xP;
			return Factory.CreateHvSelectClusterByMatcher(PrepareCompoundSequenceTypeMatcher(x.Columns, ctxt));
		}
		public virtual IMatcher PrepareSetUnsetSerdePropertiesMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvSetUnsetSerdeProperties)xP;
			return Factory.CreateHvSetUnsetSerdePropertiesMatcher(PrepareAtomValueMatcher(x.SetUnset, ctxt), PrepareTypeMatcher(x.Properties, ctxt));
		}
		public virtual IMatcher PrepareSetUnsetLocationMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvSetUnsetLocation)xP;
			return Factory.CreateHvSetUnsetLocationMatcher(PrepareAtomValueMatcher(x.SetUnset, ctxt), PrepareTypeMatcher(x.LocationExpr, ctxt));
		}
		public virtual IMatcher PrepareSetStatementMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvSetStatement)xP;
			return Factory.CreateHvSetStatementMatcher(PrepareCompoundSequenceTypeMatcher(x.Value, ctxt));
		}
		public virtual IMatcher PrepareShowPartitionsMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvShowPartitions)xP;
			return Factory.CreateHvShowPartitionsMatcher(PrepareTypeMatcher(x.Name, ctxt), PrepareOptionTypeMatcher(true, x.PartitionClause.HasValue ? PrepareTypeMatcher(x.PartitionClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.WhereClause.HasValue ? PrepareTypeMatcher(x.WhereClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.OrderBy.HasValue ? PrepareTypeMatcher(x.OrderBy.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.LimitClause.HasValue ? PrepareTypeMatcher(x.LimitClause.Value, ctxt) : null));
		}
		public virtual IMatcher PrepareSortByMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvSortBy)xP;
			return Factory.CreateHvSortByMatcher(PrepareCompoundSequenceTypeMatcher(x.Columns, ctxt));
		}
		public virtual IMatcher PrepareStatMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvStat)xP;
			return Factory.CreateHvStatMatcher(PrepareTypeMatcher(x.Stat, ctxt), PrepareOptionTypeMatcher(false, x.Semicolon.HasValue ? PrepareAtomValueMatcher(x.Semicolon.Value, ctxt) : null));
		}
		public virtual IMatcher PrepareTablePropertiesMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvTableProperties)xP;
			return Factory.CreateHvTablePropertiesMatcher(PrepareCompoundSequenceTypeMatcher(x.Arguments, ctxt));
		}
		public virtual IMatcher PrepareUseDatabaseMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvUseDatabase)xP;
			return Factory.CreateHvUseDatabaseMatcher(PrepareTypeMatcher(x.DatabaseName, ctxt));
		}
		public virtual IMatcher PrepareInsertFromClauseMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvInsertFromClause)xP;
			return Factory.CreateHvInsertFromClauseMatcher(PrepareTypeMatcher(x.FromClause, ctxt), PrepareCompoundSequenceTypeMatcher(x.InsertStatements, ctxt));
		}
		public virtual IMatcher PrepareInsertIntoBodyMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvInsertIntoBody)xP;
			return Factory.CreateHvInsertIntoBodyMatcher(PrepareAtomValueMatcher(x.KeywordWriteInto, ctxt), PrepareOptionTypeMatcher(false, x.Table.HasValue ? PrepareAtomValueMatcher(x.Table.Value, ctxt) : null), PrepareOptionTypeMatcher(false, x.Into.HasValue ? PrepareAtomValueMatcher(x.Into.Value, ctxt) : null), PrepareTypeMatcher(x.InsertionTarget, ctxt), PrepareOptionTypeMatcher(true, x.PartitionClause.HasValue ? PrepareTypeMatcher(x.PartitionClause.Value, ctxt) : null), PrepareOptionTypeMatcher(true, x.InsertBody.HasValue ? PrepareTypeMatcher(x.InsertBody.Value, ctxt) : null));
		}
		public virtual IMatcher PrepareJvmBooleanFlagMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvJvmBooleanFlag)xP;
			return Factory.CreateHvJvmBooleanFlagMatcher(PrepareTypeMatcher(x.Minus, ctxt), PrepareTypeMatcher(x.PlusMinus, ctxt), PrepareTypeMatcher(x.FlagName, ctxt));
		}
		public virtual IMatcher PrepareJvmCustomFlagMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvJvmCustomFlag)xP;
			return Factory.CreateHvJvmCustomFlagMatcher(PrepareTypeMatcher(x.Minus, ctxt), PrepareTypeMatcher(x.Name, ctxt));
		}
		public virtual IMatcher PrepareJvmFlagListExprMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvJvmFlagListExpr)xP;
			return Factory.CreateHvJvmFlagListExprMatcher(PrepareCompoundSequenceTypeMatcher(x.Flags, ctxt));
		}
		public virtual IMatcher PrepareAlterProcedureStartMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvAlterProcedureStart)xP;
			return Factory.CreateHvAlterProcedureStartMatcher(PrepareAtomValueMatcher(x.Procedure, ctxt));
		}
		public virtual IMatcher PrepareCreateProcedureStartMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvCreateProcedureStart)xP;
			return Factory.CreateHvCreateProcedureStartMatcher(PrepareOptionTypeMatcher(true, x.OrReplace.HasValue ? PrepareTypeMatcher(x.OrReplace.Value, ctxt) : null), PrepareAtomValueMatcher(x.Procedure, ctxt));
		}
		public virtual IMatcher PrepareReplaceProcedureStartMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvReplaceProcedureStart)xP;
			return Factory.CreateHvReplaceProcedureStartMatcher(PrepareAtomValueMatcher(x.Procedure, ctxt));
		}
		public virtual IMatcher PrepareArrayTypeMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvArrayType)xP;
			return Factory.CreateHvArrayTypeMatcher(PrepareTypeMatcher(x.DataTypeArray, ctxt));
		}
		public virtual IMatcher PrepareDataTypeArrayMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvDataTypeArray)xP;
			return Factory.CreateHvDataTypeArrayMatcher(PrepareCompoundSequenceTypeMatcher(x.Types, ctxt));
		}
		public virtual IMatcher PrepareMapTypeMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvMapType)xP;
			return Factory.CreateHvMapTypeMatcher(PrepareTypeMatcher(x.DataTypeArray, ctxt));
		}
		public virtual IMatcher PrepareUniontypeTypeMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvUniontypeType)xP;
			return Factory.CreateHvUniontypeTypeMatcher(PrepareTypeMatcher(x.DataTypeArray, ctxt));
		}
		public virtual IMatcher PrepareColumnNameMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvColumnName)xP;
			return Factory.CreateHvColumnNameMatcher(PrepareTypeMatcher(x.Name, ctxt), PrepareOptionTypeMatcher(true, x.Comment.HasValue ? PrepareTypeMatcher(x.Comment.Value, ctxt) : null));
		}
		public virtual IMatcher PrepareGlobalStartOptionMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvGlobalStartOption)xP;
			return Factory.CreateHvGlobalStartOptionMatcher();
		}
		public virtual IMatcher PrepareViewCommentMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvViewComment)xP;
			return Factory.CreateHvViewCommentMatcher(PrepareTypeMatcher(x.Comment, ctxt));
		}
		public virtual IMatcher PrepareViewTablePropertiesMatcher(ICompound xP, IPrepareContext ctxt) {
			var x = (HvViewTableProperties)xP;
			return Factory.CreateHvViewTablePropertiesMatcher(PrepareTypeMatcher(x.TableProperties, ctxt));
		}
	}
}
