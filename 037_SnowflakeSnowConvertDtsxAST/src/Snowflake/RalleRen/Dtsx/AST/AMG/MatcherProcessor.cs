/*
 * Turns a parsed DTSX node into a matcher tree, one node type per method, by casting the incoming
 * ICompound to its concrete Dtsx class and handing one child matcher per field to the matching
 * Factory.CreateDtsx...Matcher call. Fields come in four shapes, each with its own helper.
 * Optional fields are checked with HasValue, prepared with PrepareTypeMatcher and wrapped by
 * PrepareOptionTypeMatcher(true, ...), with null passed when absent. Required fields go straight
 * to PrepareTypeMatcher, lists go to PrepareCompoundSequenceTypeMatcher, and the single atom field
 * goes to PrepareAtomValueMatcher. Every child call shares the same ctxt, and C# evaluates the
 * arguments left to right, so children are prepared in field order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Linq;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
        /// <summary>
        /// Builds the bulk insert task matcher from 18 arguments: DestinationTableName is the only
        /// required one, and the other 17 are option-wrapped. For example, if BatchSize is the only
        /// option set, 16 wrappers receive null and one receives the BatchSize matcher. The
        /// arguments are positional, so they must stay in the factory's parameter order, because
        /// swapping two of them would still compile but would match the wrong fields.
        /// </summary>
        public virtual IMatcher PrepareBulkInsertTaskObjectDataMatcher(ICompound xP, IPrepareContext ctxt) {
			// The direct cast throws InvalidCastException if xP is some other node type. A null xP
			// makes cnt null, and the first member access then throws NullReferenceException.
			// Every method below starts with the same kind of cast.
			DtsxBulkInsertTaskObjectData cnt=((DtsxBulkInsertTaskObjectData)xP);
			return Factory.CreateDtsxBulkInsertTaskObjectDataMatcher(PrepareOptionTypeMatcher(true,(cnt.SourceConnection.HasValue ? PrepareTypeMatcher((ICompound)cnt.SourceConnection.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.DestinationConnection.HasValue ? PrepareTypeMatcher((ICompound)cnt.DestinationConnection.Value,ctxt) : null)), PrepareTypeMatcher((ICompound)cnt.DestinationTableName,ctxt), PrepareOptionTypeMatcher(true,(cnt.DataFileType.HasValue ? PrepareTypeMatcher((ICompound)cnt.DataFileType.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.FieldTerminator.HasValue ? PrepareTypeMatcher((ICompound)cnt.FieldTerminator.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.RowTerminator.HasValue ? PrepareTypeMatcher((ICompound)cnt.RowTerminator.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.FirstRow.HasValue ? PrepareTypeMatcher((ICompound)cnt.FirstRow.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.LastRow.HasValue ? PrepareTypeMatcher((ICompound)cnt.LastRow.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.MaximumErrors.HasValue ? PrepareTypeMatcher((ICompound)cnt.MaximumErrors.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.BatchSize.HasValue ? PrepareTypeMatcher((ICompound)cnt.BatchSize.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.CheckConstraints.HasValue ? PrepareTypeMatcher((ICompound)cnt.CheckConstraints.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.KeepNulls.HasValue ? PrepareTypeMatcher((ICompound)cnt.KeepNulls.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.KeepIdentity.HasValue ? PrepareTypeMatcher((ICompound)cnt.KeepIdentity.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.TableLock.HasValue ? PrepareTypeMatcher((ICompound)cnt.TableLock.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.FireTriggers.HasValue ? PrepareTypeMatcher((ICompound)cnt.FireTriggers.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.SortedData.HasValue ? PrepareTypeMatcher((ICompound)cnt.SortedData.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.FormatFile.HasValue ? PrepareTypeMatcher((ICompound)cnt.FormatFile.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.CodePage.HasValue ? PrepareTypeMatcher((ICompound)cnt.CodePage.Value,ctxt) : null)));
		}

		/// <summary>
		/// Flat file column matcher with 12 arguments: Dtsid, ObjectName and CreationName are
		/// required and prepared directly, and the remaining nine are optional. Description sits
		/// between ObjectName and CreationName, so required and optional fields are interleaved
		/// rather than grouped.
		/// </summary>
		public virtual IMatcher PrepareFlatFileColumnMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxFlatFileColumn cnt=((DtsxFlatFileColumn)xP);
			// Each optional field is read twice, once for HasValue and once for Value, and only
			// the present case reaches PrepareTypeMatcher, so no child matcher is built for an
			// absent field.
			return Factory.CreateDtsxFlatFileColumnMatcher(PrepareTypeMatcher((ICompound)cnt.Dtsid,ctxt), PrepareTypeMatcher((ICompound)cnt.ObjectName,ctxt), PrepareOptionTypeMatcher(true,(cnt.Description.HasValue ? PrepareTypeMatcher((ICompound)cnt.Description.Value,ctxt) : null)), PrepareTypeMatcher((ICompound)cnt.CreationName,ctxt), PrepareOptionTypeMatcher(true,(cnt.ColumnType.HasValue ? PrepareTypeMatcher((ICompound)cnt.ColumnType.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.ColumnDelimiter.HasValue ? PrepareTypeMatcher((ICompound)cnt.ColumnDelimiter.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.ColumnWidth.HasValue ? PrepareTypeMatcher((ICompound)cnt.ColumnWidth.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.MaximumWidth.HasValue ? PrepareTypeMatcher((ICompound)cnt.MaximumWidth.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.DataType.HasValue ? PrepareTypeMatcher((ICompound)cnt.DataType.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.DataPrecision.HasValue ? PrepareTypeMatcher((ICompound)cnt.DataPrecision.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.DataScale.HasValue ? PrepareTypeMatcher((ICompound)cnt.DataScale.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.TextQualified.HasValue ? PrepareTypeMatcher((ICompound)cnt.TextQualified.Value,ctxt) : null)));
		}

		/// <summary>
		/// Handles the one leaf case in this group: Name is cast to Atom and given to
		/// PrepareAtomValueMatcher instead of PrepareTypeMatcher, so the matcher is built from the
		/// atom's value rather than from a compound child.
		/// </summary>
		public virtual IMatcher PrepareNameMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxName cnt=((DtsxName)xP);
			return Factory.CreateDtsxNameMatcher(PrepareAtomValueMatcher((Atom)cnt.Name,ctxt));
		}

		/// <summary>
		/// Three optional fields followed by the ParameterAssignments list. The list is cast to
		/// ISequence&lt;ICompound&gt; and prepared as a whole by the sequence helper rather than
		/// element by element here.
		/// </summary>
		public virtual IMatcher PrepareExecutePackageTaskObjectDataMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxExecutePackageTaskObjectData cnt=((DtsxExecutePackageTaskObjectData)xP);
			return Factory.CreateDtsxExecutePackageTaskObjectDataMatcher(PrepareOptionTypeMatcher(true,(cnt.PackageName.HasValue ? PrepareTypeMatcher((ICompound)cnt.PackageName.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.UseProjectReference.HasValue ? PrepareTypeMatcher((ICompound)cnt.UseProjectReference.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.Connection.HasValue ? PrepareTypeMatcher((ICompound)cnt.Connection.Value,ctxt) : null)), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)cnt.ParameterAssignments,ctxt));
		}

		/// <summary>
		/// Both fields are required, so the factory receives exactly two type matchers, in the
		/// order ParameterName then BindedVariableOrParameterName.
		/// </summary>
		public virtual IMatcher PrepareParameterAssignmentMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxParameterAssignment cnt=((DtsxParameterAssignment)xP);
			return Factory.CreateDtsxParameterAssignmentMatcher(PrepareTypeMatcher((ICompound)cnt.ParameterName,ctxt), PrepareTypeMatcher((ICompound)cnt.BindedVariableOrParameterName,ctxt));
		}

		/// <summary>
		/// Expression task data has one required child, so the result wraps a single type matcher.
		/// </summary>
		public virtual IMatcher PrepareExpressionTaskObjectDataMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxExpressionTaskObjectData cnt=((DtsxExpressionTaskObjectData)xP);
			return Factory.CreateDtsxExpressionTaskObjectDataMatcher(PrepareTypeMatcher((ICompound)cnt.Expression,ctxt));
		}

		/// <summary>
		/// All eight fields of the file system task are optional, so each argument is
		/// option-wrapped. If every field is absent, the factory receives eight wrappers built with
		/// null.
		/// </summary>
		public virtual IMatcher PrepareFileSystemTaskObjectDataMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxFileSystemTaskObjectData cnt=((DtsxFileSystemTaskObjectData)xP);
			return Factory.CreateDtsxFileSystemTaskObjectDataMatcher(PrepareOptionTypeMatcher(true,(cnt.TaskOperationType.HasValue ? PrepareTypeMatcher((ICompound)cnt.TaskOperationType.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.TaskSourcePath.HasValue ? PrepareTypeMatcher((ICompound)cnt.TaskSourcePath.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.TaskIsSourceVariable.HasValue ? PrepareTypeMatcher((ICompound)cnt.TaskIsSourceVariable.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.TaskDestinationPath.HasValue ? PrepareTypeMatcher((ICompound)cnt.TaskDestinationPath.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.TaskIsDestinationVariable.HasValue ? PrepareTypeMatcher((ICompound)cnt.TaskIsDestinationVariable.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.TaskOverwriteDestFile.HasValue ? PrepareTypeMatcher((ICompound)cnt.TaskOverwriteDestFile.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.OperationName.HasValue ? PrepareTypeMatcher((ICompound)cnt.OperationName.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.TaskFileAttributes.HasValue ? PrepareTypeMatcher((ICompound)cnt.TaskFileAttributes.Value,ctxt) : null)));
		}

		/// <summary>
		/// Two required fields, EnumType then VarName, each prepared directly with no HasValue
		/// check.
		/// </summary>
		public virtual IMatcher PrepareFeeAdoMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxFeeAdo cnt=((DtsxFeeAdo)xP);
			return Factory.CreateDtsxFeeAdoMatcher(PrepareTypeMatcher((ICompound)cnt.EnumType,ctxt), PrepareTypeMatcher((ICompound)cnt.VarName,ctxt));
		}

		/// <summary>
		/// One required field, VariableName, prepared as a type matcher.
		/// </summary>
		public virtual IMatcher PrepareFeeFveMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxFeeFve cnt=((DtsxFeeFve)xP);
			return Factory.CreateDtsxFeeFveMatcher(PrepareTypeMatcher((ICompound)cnt.VariableName,ctxt));
		}

		/// <summary>
		/// Five optional fields, in the order Connection, RetrieveFileName, FileNameFilter,
		/// IsRecursive, DirectoryPath. Each becomes a wrapper around either a prepared matcher or
		/// null.
		/// </summary>
		public virtual IMatcher PrepareFeeHdfsEnumeratorMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxFeeHdfsEnumerator cnt=((DtsxFeeHdfsEnumerator)xP);
			return Factory.CreateDtsxFeeHdfsEnumeratorMatcher(PrepareOptionTypeMatcher(true,(cnt.Connection.HasValue ? PrepareTypeMatcher((ICompound)cnt.Connection.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.RetrieveFileName.HasValue ? PrepareTypeMatcher((ICompound)cnt.RetrieveFileName.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.FileNameFilter.HasValue ? PrepareTypeMatcher((ICompound)cnt.FileNameFilter.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.IsRecursive.HasValue ? PrepareTypeMatcher((ICompound)cnt.IsRecursive.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.DirectoryPath.HasValue ? PrepareTypeMatcher((ICompound)cnt.DirectoryPath.Value,ctxt) : null)));
		}

		/// <summary>
		/// All eight node list fields are required, so none are option-wrapped. The outer and inner
		/// XPath pairs are passed as source type then string, with SourceType and SourceDocument
		/// last.
		/// </summary>
		public virtual IMatcher PrepareFeeNodeListMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxFeeNodeList cnt=((DtsxFeeNodeList)xP);
			return Factory.CreateDtsxFeeNodeListMatcher(PrepareTypeMatcher((ICompound)cnt.EnumerationType,ctxt), PrepareTypeMatcher((ICompound)cnt.OuterXPathSourceType,ctxt), PrepareTypeMatcher((ICompound)cnt.OuterXPathString,ctxt), PrepareTypeMatcher((ICompound)cnt.InnerElementType,ctxt), PrepareTypeMatcher((ICompound)cnt.InnerXPathSourceType,ctxt), PrepareTypeMatcher((ICompound)cnt.InnerXPathString,ctxt), PrepareTypeMatcher((ICompound)cnt.SourceType,ctxt), PrepareTypeMatcher((ICompound)cnt.SourceDocument,ctxt));
		}

		/// <summary>
		/// The Restrictions sequence comes first, ahead of the two required fields Connection and
		/// Schema. The factory argument order follows this, not the usual scalars-before-lists
		/// layout used elsewhere in this class.
		/// </summary>
		public virtual IMatcher PrepareFeeSchemaRowsetMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxFeeSchemaRowset cnt=((DtsxFeeSchemaRowset)xP);
			return Factory.CreateDtsxFeeSchemaRowsetMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)cnt.Restrictions,ctxt), PrepareTypeMatcher((ICompound)cnt.Connection,ctxt), PrepareTypeMatcher((ICompound)cnt.Schema,ctxt));
		}

		/// <summary>
		/// One required field, EnumURN, prepared as a type matcher.
		/// </summary>
		public virtual IMatcher PrepareFeeSmoMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxFeeSmo cnt=((DtsxFeeSmo)xP);
			return Factory.CreateDtsxFeeSmoMatcher(PrepareTypeMatcher((ICompound)cnt.EnumURN,ctxt));
		}

		/// <summary>
		/// Wraps only the FeieiItemValues list, passed through the sequence helper.
		/// </summary>
		public virtual IMatcher PrepareFeieiMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxFeiei cnt=((DtsxFeiei)xP);
			return Factory.CreateDtsxFeieiMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)cnt.FeieiItemValues,ctxt));
		}

		/// <summary>
		/// Wraps only the FeieiItems list. Together with PrepareFeieiMatcher and
		/// PrepareFeieiItemValueMatcher, it forms a nesting of item lists and item values.
		/// </summary>
		public virtual IMatcher PrepareFeieiItemsMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxFeieiItems cnt=((DtsxFeieiItems)xP);
			return Factory.CreateDtsxFeieiItemsMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)cnt.FeieiItems,ctxt));
		}

		/// <summary>
		/// Two required fields, Type then Value, each prepared directly.
		/// </summary>
		public virtual IMatcher PrepareFeieiItemValueMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxFeieiItemValue cnt=((DtsxFeieiItemValue)xP);
			return Factory.CreateDtsxFeieiItemValueMatcher(PrepareTypeMatcher((ICompound)cnt.Type,ctxt), PrepareTypeMatcher((ICompound)cnt.Value,ctxt));
		}

		/// <summary>
		/// The enumerator properties node holds only its Properties list, so the matcher is built
		/// from one sequence matcher.
		/// </summary>
		public virtual IMatcher PrepareForEachFileEnumeratorPropertiesMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxForEachFileEnumeratorProperties cnt=((DtsxForEachFileEnumeratorProperties)xP);
			return Factory.CreateDtsxForEachFileEnumeratorPropertiesMatcher(PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)cnt.Properties,ctxt));
		}

		/// <summary>
		/// Two required fields, Index then Value, matching the factory's two parameters in that
		/// order.
		/// </summary>
		public virtual IMatcher PrepareRestrictionMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxRestriction cnt=((DtsxRestriction)xP);
			return Factory.CreateDtsxRestrictionMatcher(PrepareTypeMatcher((ICompound)cnt.Index,ctxt), PrepareTypeMatcher((ICompound)cnt.Value,ctxt));
		}

		/// <summary>
		/// Component matcher with 17 arguments: DTSID, CreationName and ComponentClassID are
		/// required, 10 are optional, and the last four are the Properties, Connections, Inputs and
		/// Outputs lists. The factory call depends on this exact position order.
		/// </summary>
		public virtual IMatcher PrepareComponentMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxComponent cnt=((DtsxComponent)xP);
			// Required and optional fields alternate here, for example Description (optional),
			// then DTSID and CreationName (required), then ObjectName (optional). Any edit must
			// keep each value paired with its own HasValue check and its own factory slot.
			return Factory.CreateDtsxComponentMatcher(PrepareOptionTypeMatcher(true,(cnt.Description.HasValue ? PrepareTypeMatcher((ICompound)cnt.Description.Value,ctxt) : null)), PrepareTypeMatcher((ICompound)cnt.DTSID,ctxt), PrepareTypeMatcher((ICompound)cnt.CreationName,ctxt), PrepareOptionTypeMatcher(true,(cnt.ObjectName.HasValue ? PrepareTypeMatcher((ICompound)cnt.ObjectName.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.RefId.HasValue ? PrepareTypeMatcher((ICompound)cnt.RefId.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.Name.HasValue ? PrepareTypeMatcher((ICompound)cnt.Name.Value,ctxt) : null)), PrepareTypeMatcher((ICompound)cnt.ComponentClassID,ctxt), PrepareOptionTypeMatcher(true,(cnt.LocaleId.HasValue ? PrepareTypeMatcher((ICompound)cnt.LocaleId.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.UsesDispositions.HasValue ? PrepareTypeMatcher((ICompound)cnt.UsesDispositions.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.ValidateExternalMetadata.HasValue ? PrepareTypeMatcher((ICompound)cnt.ValidateExternalMetadata.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.Version.HasValue ? PrepareTypeMatcher((ICompound)cnt.Version.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.PipelineVersion.HasValue ? PrepareTypeMatcher((ICompound)cnt.PipelineVersion.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.ContactInfo.HasValue ? PrepareTypeMatcher((ICompound)cnt.ContactInfo.Value,ctxt) : null)), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)cnt.Properties,ctxt), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)cnt.Connections,ctxt), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)cnt.Inputs,ctxt), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)cnt.Outputs,ctxt));
		}

		/// <summary>
		/// RefId is required, while Name, Description and ConnectionManagerID are optional, giving
		/// four arguments with the required one first.
		/// </summary>
		public virtual IMatcher PrepareComponentConnectionMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxComponentConnection cnt=((DtsxComponentConnection)xP);
			return Factory.CreateDtsxComponentConnectionMatcher(PrepareTypeMatcher((ICompound)cnt.RefId,ctxt), PrepareOptionTypeMatcher(true,(cnt.Name.HasValue ? PrepareTypeMatcher((ICompound)cnt.Name.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.Description.HasValue ? PrepareTypeMatcher((ICompound)cnt.Description.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.ConnectionManagerID.HasValue ? PrepareTypeMatcher((ICompound)cnt.ConnectionManagerID.Value,ctxt) : null)));
		}

		/// <summary>
		/// Connection manager matcher with 18 arguments: 17 optional scalar fields, each
		/// option-wrapped, followed by the FlatFileColumns list. No scalar field here is required,
		/// so a manager carrying only a ConnectionString yields 16 null-built wrappers.
		/// </summary>
		public virtual IMatcher PrepareConnectionManagerMatcher(ICompound xP, IPrepareContext ctxt) {
			DtsxConnectionManager cnt=((DtsxConnectionManager)xP);
			// FlatFileColumns is passed as a sequence of compounds. Each column in it is a
			// DtsxFlatFileColumn node, the kind PrepareFlatFileColumnMatcher casts to and
			// prepares.
			return Factory.CreateDtsxConnectionManagerMatcher(PrepareOptionTypeMatcher(true,(cnt.Retain.HasValue ? PrepareTypeMatcher((ICompound)cnt.Retain.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.ConnectionString.HasValue ? PrepareTypeMatcher((ICompound)cnt.ConnectionString.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.FileUsageType.HasValue ? PrepareTypeMatcher((ICompound)cnt.FileUsageType.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.Format.HasValue ? PrepareTypeMatcher((ICompound)cnt.Format.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.LocaleID.HasValue ? PrepareTypeMatcher((ICompound)cnt.LocaleID.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.Unicode.HasValue ? PrepareTypeMatcher((ICompound)cnt.Unicode.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.HeaderRowsToSkip.HasValue ? PrepareTypeMatcher((ICompound)cnt.HeaderRowsToSkip.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.HeaderRowDelimiter.HasValue ? PrepareTypeMatcher((ICompound)cnt.HeaderRowDelimiter.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.ColumnNamesInFirstDataRow.HasValue ? PrepareTypeMatcher((ICompound)cnt.ColumnNamesInFirstDataRow.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.RowDelimiter.HasValue ? PrepareTypeMatcher((ICompound)cnt.RowDelimiter.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.DataRowsToSkip.HasValue ? PrepareTypeMatcher((ICompound)cnt.DataRowsToSkip.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.TextQualifier.HasValue ? PrepareTypeMatcher((ICompound)cnt.TextQualifier.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.CodePage.HasValue ? PrepareTypeMatcher((ICompound)cnt.CodePage.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.ServerName.HasValue ? PrepareTypeMatcher((ICompound)cnt.ServerName.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.UseFile.HasValue ? PrepareTypeMatcher((ICompound)cnt.UseFile.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.UseEncryption.HasValue ? PrepareTypeMatcher((ICompound)cnt.UseEncryption.Value,ctxt) : null)), PrepareOptionTypeMatcher(true,(cnt.RetainData.HasValue ? PrepareTypeMatcher((ICompound)cnt.RetainData.Value,ctxt) : null)), PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)cnt.FlatFileColumns,ctxt));
		}
	}
}
