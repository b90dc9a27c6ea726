namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Builds a matcher for a precedence constraint: the PropertyExpression list first, then
        /// the DTSID, CreationName, From, To and RefId fields, which are always matched, and the
        /// optional fields between them. The arguments are positional, so their order must stay the
        /// same as the parameter order of the factory method. Reordering two arguments of the same
        /// matcher type still compiles but pairs each field with the wrong slot.
        /// </summary>
        public virtual IMatcher PreparePrecedenceConstraintMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // The cast throws InvalidCastException when a compound of a different kind is passed
            // in. The caller has to route only DtsxPrecedenceConstraint nodes here.
            var p = (DtsxPrecedenceConstraint)xP;
            // An optional field that has no value is passed to PrepareOptionTypeMatcher as null
            // rather than left out. This keeps every factory argument in its fixed slot. Each
            // optional field is always given isentrylist: true.
            return Factory.CreateDtsxPrecedenceConstraintMatcher(
                PrepareCompoundSequenceTypeMatcher(p.PropertyExpression, ctxt),
                PrepareOptionTypeMatcher(true, p.Description.HasValue ? PrepareTypeMatcher(p.Description.Value, ctxt) : null),
                PrepareTypeMatcher(p.DTSID, ctxt),
                PrepareTypeMatcher(p.CreationName, ctxt),
                PrepareOptionTypeMatcher(true, p.ObjectName.HasValue ? PrepareTypeMatcher(p.ObjectName.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.Value.HasValue ? PrepareTypeMatcher(p.Value.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.EvalOp.HasValue ? PrepareTypeMatcher(p.EvalOp.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.LogicalAnd.HasValue ? PrepareTypeMatcher(p.LogicalAnd.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.Expression.HasValue ? PrepareTypeMatcher(p.Expression.Value, ctxt) : null),
                PrepareTypeMatcher(p.From, ctxt),
                PrepareTypeMatcher(p.To, ctxt),
                PrepareTypeMatcher(p.RefId, ctxt)
            );
        }

        /// <summary>
        /// Builds a matcher for a property from its TextContents and Name, which are always
        /// present, followed by ten optional attributes in the factory's parameter order.
        /// </summary>
        public virtual IMatcher PreparePropertyMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Throws InvalidCastException unless xP is a DtsxProperty.
            var p = (DtsxProperty)xP;
            return Factory.CreateDtsxPropertyMatcher(
                PrepareTypeMatcher(p.TextContents, ctxt),
                PrepareTypeMatcher(p.Name, ctxt),
                PrepareOptionTypeMatcher(true, p.DataType.HasValue ? PrepareTypeMatcher(p.DataType.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.State.HasValue ? PrepareTypeMatcher(p.State.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.IsArray.HasValue ? PrepareTypeMatcher(p.IsArray.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.Description.HasValue ? PrepareTypeMatcher(p.Description.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.TypeConverter.HasValue ? PrepareTypeMatcher(p.TypeConverter.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.UITypeEditor.HasValue ? PrepareTypeMatcher(p.UITypeEditor.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.ContainsID.HasValue ? PrepareTypeMatcher(p.ContainsID.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.ExpressionType.HasValue ? PrepareTypeMatcher(p.ExpressionType.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.EmbeddedSql.HasValue ? PrepareTypeMatcher(p.EmbeddedSql.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.ReferenceMetadata.HasValue ? PrepareTypeMatcher(p.ReferenceMetadata.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Builds a matcher for a property expression from TextContents and Name. There are no
        /// optional fields, so both are always matched.
        /// </summary>
        public virtual IMatcher PreparePropertyExpressionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Throws InvalidCastException unless xP is a DtsxPropertyExpression.
            var p = (DtsxPropertyExpression)xP;
            return Factory.CreateDtsxPropertyExpressionMatcher(
                PrepareTypeMatcher(p.TextContents, ctxt),
                PrepareTypeMatcher(p.Name, ctxt)
            );
        }

        /// <summary>
        /// Builds a matcher for a reference column from Name, which is required, and five optional
        /// fields: DataType, Length, Precision, Scale and CodePage. A column that lacks any of
        /// these still yields a matcher, with a null inner matcher in that slot.
        /// </summary>
        public virtual IMatcher PrepareReferenceColumnMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Throws InvalidCastException unless xP is a DtsxReferenceColumn.
            var p = (DtsxReferenceColumn)xP;
            return Factory.CreateDtsxReferenceColumnMatcher(
                PrepareTypeMatcher(p.Name, ctxt),
                PrepareOptionTypeMatcher(true, p.DataType.HasValue ? PrepareTypeMatcher(p.DataType.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.Length.HasValue ? PrepareTypeMatcher(p.Length.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.Precision.HasValue ? PrepareTypeMatcher(p.Precision.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.Scale.HasValue ? PrepareTypeMatcher(p.Scale.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.CodePage.HasValue ? PrepareTypeMatcher(p.CodePage.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Builds a matcher for reference metadata from its Columns child list. How an empty list
        /// is matched depends on PrepareCompoundSequenceTypeMatcher.
        /// </summary>
        public virtual IMatcher PrepareReferenceMetadataMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Throws InvalidCastException unless xP is a DtsxReferenceMetadata.
            var p = (DtsxReferenceMetadata)xP;
            return Factory.CreateDtsxReferenceMetadataMatcher(
                PrepareCompoundSequenceTypeMatcher(p.Columns, ctxt)
            );
        }

        /// <summary>
        /// Builds a matcher for a script project. The two child lists, ProjectItems and
        /// Breakpoints, come first, followed by eight optional attributes. The factory takes the
        /// lists ahead of the attributes, so their place at the front must be kept.
        /// </summary>
        public virtual IMatcher PrepareScriptProjectMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Throws InvalidCastException unless xP is a DtsxScriptProject.
            var p = (DtsxScriptProject)xP;
            return Factory.CreateDtsxScriptProjectMatcher(
                PrepareCompoundSequenceTypeMatcher(p.ProjectItems, ctxt),
                PrepareCompoundSequenceTypeMatcher(p.Breakpoints, ctxt),
                PrepareOptionTypeMatcher(true, p.BinaryItem.HasValue ? PrepareTypeMatcher(p.BinaryItem.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.Name.HasValue ? PrepareTypeMatcher(p.Name.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.VSTAMajorVersion.HasValue ? PrepareTypeMatcher(p.VSTAMajorVersion.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.VSTAMinorVersion.HasValue ? PrepareTypeMatcher(p.VSTAMinorVersion.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.Language.HasValue ? PrepareTypeMatcher(p.Language.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.EntryPoint.HasValue ? PrepareTypeMatcher(p.EntryPoint.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.ReadOnlyVariables.HasValue ? PrepareTypeMatcher(p.ReadOnlyVariables.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.ReadWriteVariables.HasValue ? PrepareTypeMatcher(p.ReadWriteVariables.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Builds a matcher for a binary item from its TextContents, which is always matched, and
        /// its optional Name.
        /// </summary>
        public virtual IMatcher PrepareScriptProjectBinaryItemMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Throws InvalidCastException unless xP is a DtsxScriptProjectBinaryItem.
            var p = (DtsxScriptProjectBinaryItem)xP;
            return Factory.CreateDtsxScriptProjectBinaryItemMatcher(
                PrepareTypeMatcher(p.TextContents, ctxt),
                PrepareOptionTypeMatcher(true, p.Name.HasValue ? PrepareTypeMatcher(p.Name.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Builds a matcher for a breakpoint. All eleven fields are optional, so a breakpoint with
        /// no attributes at all still produces a matcher whose every slot holds an option around
        /// null.
        /// </summary>
        public virtual IMatcher PrepareScriptProjectBreakpointMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Throws InvalidCastException unless xP is a DtsxScriptProjectBreakpoint.
            var p = (DtsxScriptProjectBreakpoint)xP;
            return Factory.CreateDtsxScriptProjectBreakpointMatcher(
                PrepareOptionTypeMatcher(true, p.Name.HasValue ? PrepareTypeMatcher(p.Name.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.Enabled.HasValue ? PrepareTypeMatcher(p.Enabled.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.Function.HasValue ? PrepareTypeMatcher(p.Function.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.File.HasValue ? PrepareTypeMatcher(p.File.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.Line.HasValue ? PrepareTypeMatcher(p.Line.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.Column.HasValue ? PrepareTypeMatcher(p.Column.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.Condition.HasValue ? PrepareTypeMatcher(p.Condition.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.ConditionType.HasValue ? PrepareTypeMatcher(p.ConditionType.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.Language.HasValue ? PrepareTypeMatcher(p.Language.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.HitCount.HasValue ? PrepareTypeMatcher(p.HitCount.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.HitCountType.HasValue ? PrepareTypeMatcher(p.HitCountType.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Builds a matcher for a project item from its TextContents, which is required, and its
        /// optional Name and Encoding.
        /// </summary>
        public virtual IMatcher PrepareScriptProjectProjectItemMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Throws InvalidCastException unless xP is a DtsxScriptProjectProjectItem.
            var p = (DtsxScriptProjectProjectItem)xP;
            return Factory.CreateDtsxScriptProjectProjectItemMatcher(
                PrepareTypeMatcher(p.TextContents, ctxt),
                PrepareOptionTypeMatcher(true, p.Name.HasValue ? PrepareTypeMatcher(p.Name.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.Encoding.HasValue ? PrepareTypeMatcher(p.Encoding.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Builds a matcher for a selected log provider from its single optional InstanceID.
        /// </summary>
        public virtual IMatcher PrepareSelectedLogProviderMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Throws InvalidCastException unless xP is a DtsxSelectedLogProvider.
            var p = (DtsxSelectedLogProvider)xP;
            return Factory.CreateDtsxSelectedLogProviderMatcher(
                PrepareOptionTypeMatcher(true, p.InstanceID.HasValue ? PrepareTypeMatcher(p.InstanceID.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Builds a matcher for the provider collection. It wraps the SelectedLogProvider child
        /// list and adds no attributes of its own.
        /// </summary>
        public virtual IMatcher PrepareSelectedLogProvidersMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Throws InvalidCastException unless xP is a DtsxSelectedLogProviders.
            var p = (DtsxSelectedLogProviders)xP;
            return Factory.CreateDtsxSelectedLogProvidersMatcher(
                PrepareCompoundSequenceTypeMatcher(p.SelectedLogProvider, ctxt)
            );
        }

        /// <summary>
        /// Builds a matcher for a variable: CreationName and Namespace are required, nine
        /// attributes are optional, and the VariableValue child list comes last. Unlike the
        /// precedence constraint, DTSID is optional here.
        /// </summary>
        public virtual IMatcher PrepareVariableMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Throws InvalidCastException unless xP is a DtsxVariable.
            var p = (DtsxVariable)xP;
            return Factory.CreateDtsxVariableMatcher(
                PrepareTypeMatcher(p.CreationName, ctxt),
                PrepareTypeMatcher(p.Namespace, ctxt),
                PrepareOptionTypeMatcher(true, p.DataType.HasValue ? PrepareTypeMatcher(p.DataType.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.Expression.HasValue ? PrepareTypeMatcher(p.Expression.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.EvaluateAsExpression.HasValue ? PrepareTypeMatcher(p.EvaluateAsExpression.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.ReadOnly.HasValue ? PrepareTypeMatcher(p.ReadOnly.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.RaiseChangedEvent.HasValue ? PrepareTypeMatcher(p.RaiseChangedEvent.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.IncludeInDebugDump.HasValue ? PrepareTypeMatcher(p.IncludeInDebugDump.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.Description.HasValue ? PrepareTypeMatcher(p.Description.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.DTSID.HasValue ? PrepareTypeMatcher(p.DTSID.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.ObjectName.HasValue ? PrepareTypeMatcher(p.ObjectName.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(p.VariableValue, ctxt)
            );
        }

        /// <summary>
        /// Builds a matcher for a variable value. The required ValueType and TextContents are
        /// interleaved with the optional DataType and ExpressionType, and this order must match the
        /// factory's parameters.
        /// </summary>
        public virtual IMatcher PrepareVariableValueMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Throws InvalidCastException unless xP is a DtsxVariableValue.
            var p = (DtsxVariableValue)xP;
            return Factory.CreateDtsxVariableValueMatcher(
                PrepareOptionTypeMatcher(true, p.DataType.HasValue ? PrepareTypeMatcher(p.DataType.Value, ctxt) : null),
                PrepareTypeMatcher(p.ValueType, ctxt),
                PrepareOptionTypeMatcher(true, p.ExpressionType.HasValue ? PrepareTypeMatcher(p.ExpressionType.Value, ctxt) : null),
                PrepareTypeMatcher(p.TextContents, ctxt)
            );
        }

        /// <summary>
        /// Builds a matcher for send-mail task data. ToLine is the only required field, and the
        /// other ten are optional.
        /// </summary>
        public virtual IMatcher PrepareSendMailTaskObjectDataMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Throws InvalidCastException unless xP is a DtsxSendMailTaskObjectData.
            var p = (DtsxSendMailTaskObjectData)xP;
            return Factory.CreateDtsxSendMailTaskObjectDataMatcher(
                PrepareTypeMatcher(p.ToLine, ctxt),
                PrepareOptionTypeMatcher(true, p.FromLine.HasValue ? PrepareTypeMatcher(p.FromLine.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.CCLine.HasValue ? PrepareTypeMatcher(p.CCLine.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.BCCLine.HasValue ? PrepareTypeMatcher(p.BCCLine.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.Subject.HasValue ? PrepareTypeMatcher(p.Subject.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.MessageSource.HasValue ? PrepareTypeMatcher(p.MessageSource.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.MessageSourceType.HasValue ? PrepareTypeMatcher(p.MessageSourceType.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.Priority.HasValue ? PrepareTypeMatcher(p.Priority.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.FileAttachments.HasValue ? PrepareTypeMatcher(p.FileAttachments.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.SmtpConnection.HasValue ? PrepareTypeMatcher(p.SmtpConnection.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.BodyFormat.HasValue ? PrepareTypeMatcher(p.BodyFormat.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Builds a matcher for a parameter binding from the required ParameterName and four
        /// optional fields.
        /// </summary>
        public virtual IMatcher PrepareParameterBindingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Throws InvalidCastException unless xP is a DtsxParameterBinding.
            var p = (DtsxParameterBinding)xP;
            return Factory.CreateDtsxParameterBindingMatcher(
                PrepareTypeMatcher(p.ParameterName, ctxt),
                PrepareOptionTypeMatcher(true, p.DtsVariableName.HasValue ? PrepareTypeMatcher(p.DtsVariableName.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.ParameterDirection.HasValue ? PrepareTypeMatcher(p.ParameterDirection.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.DataType.HasValue ? PrepareTypeMatcher(p.DataType.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.ParameterSize.HasValue ? PrepareTypeMatcher(p.ParameterSize.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Builds a matcher for a result binding from the required ResultName and the optional
        /// DtsVariableName.
        /// </summary>
        public virtual IMatcher PrepareResultBindingMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Throws InvalidCastException unless xP is a DtsxResultBinding.
            var p = (DtsxResultBinding)xP;
            return Factory.CreateDtsxResultBindingMatcher(
                PrepareTypeMatcher(p.ResultName, ctxt),
                PrepareOptionTypeMatcher(true, p.DtsVariableName.HasValue ? PrepareTypeMatcher(p.DtsVariableName.Value, ctxt) : null)
            );
        }

        /// <summary>
        /// Builds a matcher for SQL task data. All six attributes are optional, and the
        /// ParameterBinding and ResultBinding child lists follow them. Those lists are matched
        /// through the binding matchers above, in that order.
        /// </summary>
        public virtual IMatcher PrepareSqlTaskDataMatcher(ICompound xP, IPrepareContext ctxt)
        {
            // Throws InvalidCastException unless xP is a DtsxSqlTaskData.
            var p = (DtsxSqlTaskData)xP;
            return Factory.CreateDtsxSqlTaskDataMatcher(
                PrepareOptionTypeMatcher(true, p.Connection.HasValue ? PrepareTypeMatcher(p.Connection.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.TimeOut.HasValue ? PrepareTypeMatcher(p.TimeOut.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.SqlStatementSource.HasValue ? PrepareTypeMatcher(p.SqlStatementSource.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.SqlStmtSourceType.HasValue ? PrepareTypeMatcher(p.SqlStmtSourceType.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.IsStoredProc.HasValue ? PrepareTypeMatcher(p.IsStoredProc.Value, ctxt) : null),
                PrepareOptionTypeMatcher(true, p.ResultSetType.HasValue ? PrepareTypeMatcher(p.ResultSetType.Value, ctxt) : null),
                PrepareCompoundSequenceTypeMatcher(p.ParameterBinding, ctxt),
                PrepareCompoundSequenceTypeMatcher(p.ResultBinding, ctxt)
            );
        }

    }
}
