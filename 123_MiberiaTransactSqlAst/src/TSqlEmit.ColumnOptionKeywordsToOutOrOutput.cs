/*
 * Factory methods that turn a keyword, punctuator, operator or identifier kind into a T-SQL syntax
 * node. Every method follows the same two steps: it asks CreateEmitMetadata for metadata built
 * from the shared TSqlLanguageServices.Instance and the caller's comments, then passes that
 * metadata by reference, together with the kind, to the node's constructor. No fields are read or
 * written here, so the methods share no state and can be called in any order. Each call yields a
 * newly constructed node, and every method carries an attribute telling code coverage tools to
 * skip it.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;

    public partial class TSqlEmit : Emit
    {

        /// <summary>
        /// Builds a column-option keyword node from a TSqlColumnOptionKeywordsEnum value. When
        /// comments is omitted, default(Comments) is passed on to CreateEmitMetadata unchanged. No
        /// method here checks kind, so any value the parameter type can hold reaches the
        /// constructor as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlColumnOptionKeywords ColumnOptionKeywords(
            TSqlColumnOptionKeywordsEnum kind,
            Comments comments = default)
        {
            // The metadata must exist as a local before the constructor call. A ref argument has
            // to be an assigned variable, not the result of a method call.
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            // Because md is passed by ref, the constructor gets the local variable itself rather
            // than a copy of its value. md is not read again here, so any change the constructor
            // makes to it has no later effect in this method.
            return new TSqlColumnOptionKeywords(kind, ref md);
        }

        /// <summary>
        /// Wraps a TSqlConcatLoopHashMergeRemote value. The node type's name is the enum's name
        /// plus a Keyword suffix, which is the naming pattern most methods below follow.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlConcatLoopHashMergeRemoteKeyword ConcatLoopHashMergeRemoteKeyword(
            TSqlConcatLoopHashMergeRemote kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlConcatLoopHashMergeRemoteKeyword(kind, ref md);
        }

        /// <summary>
        /// The kind type CrossOrOuter has no TSql prefix, unlike most kinds in this class, but the
        /// node is still built with the T-SQL language services instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCrossOrOuterKeyword CrossOrOuterKeyword(
            CrossOrOuter kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlCrossOrOuterKeyword(kind, ref md);
        }

        /// <summary>
        /// Maps a TSqlDatabaseLog value to a TSqlDatabaseLogKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDatabaseLogKeyword DatabaseLogKeyword(
            TSqlDatabaseLog kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlDatabaseLogKeyword(kind, ref md);
        }

        /// <summary>
        /// The enum is named TSqlDataCompress while the node and method use DataCompression, so a
        /// search by one name will not find the other.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDataCompressionKeyword DataCompressionKeyword(
            TSqlDataCompress kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlDataCompressionKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlDateTimeKeyword from a TSqlDateTime kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDateTimeKeyword DateTimeKeyword(
            TSqlDateTime kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlDateTimeKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlDayWeekMonthYearKeyword from the matching TSqlDayWeekMonthYear kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDayWeekMonthYearKeyword DayWeekMonthYearKeyword(
            TSqlDayWeekMonthYear kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlDayWeekMonthYearKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a database user access keyword node from a TSqlDbUserAccess kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDbUserAccessKeyword DbUserAccessKeyword(
            TSqlDbUserAccess kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlDbUserAccessKeyword(kind, ref md);
        }

        /// <summary>
        /// The enum here carries an Enum suffix (TSqlDefaultLanguageEnum), unlike the bare kind
        /// names used by the methods just above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDefaultLanguageKeyword DefaultLanguageKeyword(
            TSqlDefaultLanguageEnum kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlDefaultLanguageKeyword(kind, ref md);
        }

        /// <summary>
        /// Creates a TSqlDelayedDurabilityKeyword; the kind type again uses the Enum suffix.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDelayedDurabilityKeyword DelayedDurabilityKeyword(
            TSqlDelayedDurabilityEnum kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlDelayedDurabilityKeyword(kind, ref md);
        }

        /// <summary>
        /// Creates a TSqlEncryptionOptionKeyword from a TSqlEncryptionOptionEnum value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlEncryptionOptionKeyword EncryptionOptionKeyword(
            TSqlEncryptionOptionEnum kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlEncryptionOptionKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlExactNumericTypeKeyword from a TSqlExactNumericType kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlExactNumericTypeKeyword ExactNumericTypeKeyword(
            TSqlExactNumericType kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlExactNumericTypeKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlFileFilegroupKeyword from a TSqlFileFilegroup kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlFileFilegroupKeyword FileFilegroupKeyword(
            TSqlFileFilegroup kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlFileFilegroupKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlFilePasswordKeyword from a TSqlFilePassword kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlFilePasswordKeyword FilePasswordKeyword(
            TSqlFilePassword kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlFilePasswordKeyword(kind, ref md);
        }

        /// <summary>
        /// The kind type is TSqlForOptions, not a name ending in ArgumentOption.
        /// TSqlForOptionsModes, used two methods below, is a separate type, so the two cannot be
        /// swapped.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlForArgumentOptionKeyword ForArgumentOptionKeyword(
            TSqlForOptions kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlForArgumentOptionKeyword(kind, ref md);
        }

        /// <summary>
        /// Takes the general Keyword kind, the same parameter type as Keyword() below. The same
        /// kind value can therefore produce either a TSqlForClauseKeyword or a TSqlKeyword, and the
        /// method the caller picks decides which node type results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlForClauseKeyword ForClauseKeyword(
            Keyword kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlForClauseKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlForOptionsModesKeyword from a TSqlForOptionsModes kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlForOptionsModesKeyword ForOptionsModesKeyword(
            TSqlForOptionsModes kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlForOptionsModesKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlForOrFromKeyword from a TSqlForOrFrom kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlForOrFromKeyword ForOrFromKeyword(
            TSqlForOrFrom kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlForOrFromKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlGeneratedAlwaysKindKeyword from a TSqlGeneratedAlwaysKindEnum value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlGeneratedAlwaysKindKeyword GeneratedAlwaysKindKeyword(
            TSqlGeneratedAlwaysKindEnum kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlGeneratedAlwaysKindKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlHashOrderKeyword from a TSqlHashOrder kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlHashOrderKeyword HashOrderKeyword(
            TSqlHashOrder kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlHashOrderKeyword(kind, ref md);
        }

        /// <summary>
        /// The parameter type Keyword shares its name with this method. In a parameter declaration
        /// C# resolves the name as a type, so it refers to the kind type, not to the method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlKeyword Keyword(
            Keyword kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlLockEscalationMethodKeyword. Its kind type name ends in both Keyword and
        /// Enum.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlLockEscalationMethodKeyword LockEscalationMethodKeyword(
            TSqlLockEscalationMethodKeywordEnum kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlLockEscalationMethodKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlLowNormalHighKeyword from a TSqlLowNormalHigh kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlLowNormalHighKeyword LowNormalHighKeyword(
            TSqlLowNormalHigh kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlLowNormalHighKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlMustChangeUnlockKeyword from a TSqlMustChangeUnlockEnum value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlMustChangeUnlockKeyword MustChangeUnlockKeyword(
            TSqlMustChangeUnlockEnum kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlMustChangeUnlockKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlNonePartialKeyword from a TSqlNonePartial kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlNonePartialKeyword NonePartialKeyword(
            TSqlNonePartial kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlNonePartialKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlNonTransactedAccessKeyword from a TSqlNonTransactedAccessEnum value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlNonTransactedAccessKeyword NonTransactedAccessKeyword(
            TSqlNonTransactedAccessEnum kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlNonTransactedAccessKeyword(kind, ref md);
        }

        /// <summary>
        /// The node type name is plural (Keywords), as with ColumnOptionKeywords at the top, while
        /// the kind is TSqlOffWithoutDataRecovery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlOffWithoutDataRecoveryKeywords OffWithoutDataRecoveryKeywords(
            TSqlOffWithoutDataRecovery kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlOffWithoutDataRecoveryKeywords(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlPercentRowsKeyword from a TSqlPercentRows kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlPercentRowsKeyword PercentRowsKeyword(
            TSqlPercentRows kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlPercentRowsKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlPermissionsKeyword from a TSqlPermissions kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlPermissionsKeyword PermissionsKeyword(
            TSqlPermissions kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlPermissionsKeyword(kind, ref md);
        }

        /// <summary>
        /// The kind type is TSqlProcedureProc, without the Or that appears in the method and node
        /// names.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlProcedureOrProcKeyword ProcedureOrProcKeyword(
            TSqlProcedureProc kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlProcedureOrProcKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlPropertyKeyword from a TSqlPropertyKeywordEnum value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlPropertyKeyword PropertyKeyword(
            TSqlPropertyKeywordEnum kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlPropertyKeyword(kind, ref md);
        }

        /// <summary>
        /// As with Keyword, the parameter type Punctuator has the same name as the method and is
        /// resolved as a type here. The result is a TSqlPunctuator rather than a keyword node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlPunctuator Punctuator(
            Punctuator kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlPunctuator(kind, ref md);
        }

        /// <summary>
        /// The kind type is the plural TSqlQueryHintOptions, while the node name is singular.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlQueryHintOptionKeyword QueryHintOptionKeyword(
            TSqlQueryHintOptions kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlQueryHintOptionKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlQueryStoreKeyword from a TSqlQueryStoreEnum value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlQueryStoreKeyword QueryStoreKeyword(
            TSqlQueryStoreEnum kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlQueryStoreKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlRaiserrorOptionKeyword from a TSqlRaiserrorOption kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRaiserrorOptionKeyword RaiserrorOptionKeyword(
            TSqlRaiserrorOption kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlRaiserrorOptionKeyword(kind, ref md);
        }

        /// <summary>
        /// The kind type names the words in the opposite order (TSqlDeterministicRandomized) from
        /// the method and node (RandomizedDeterministic).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRandomizedDeterministicKeyword RandomizedDeterministicKeyword(
            TSqlDeterministicRandomized kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlRandomizedDeterministicKeyword(kind, ref md);
        }

        /// <summary>
        /// The kind type TSqlRecoveryNorecoveryPartial has a Partial part that the node name
        /// TSqlRecoveryNorecoveryKeyword lacks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRecoveryNorecoveryKeyword RecoveryNorecoveryKeyword(
            TSqlRecoveryNorecoveryPartial kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlRecoveryNorecoveryKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlRestoreDatabaseOptionKeyword from a TSqlRestoreDatabaseOption kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRestoreDatabaseOptionKeyword RestoreDatabaseOptionKeyword(
            TSqlRestoreDatabaseOption kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlRestoreDatabaseOptionKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlRetentionPeriodKeyword from a TSqlRetentionPeriodEnum value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRetentionPeriodKeyword RetentionPeriodKeyword(
            TSqlRetentionPeriodEnum kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlRetentionPeriodKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlSecondsMinutesKeyword from a TSqlSecondsMinutesEnum value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSecondsMinutesKeyword SecondsMinutesKeyword(
            TSqlSecondsMinutesEnum kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlSecondsMinutesKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlSecurableClassKeyword from a TSqlSecurableClass kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSecurableClassKeyword SecurableClassKeyword(
            TSqlSecurableClass kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlSecurableClassKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlServiceBrokerKeyword from a TSqlServiceBroker kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlServiceBrokerKeyword ServiceBrokerKeyword(
            TSqlServiceBroker kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlServiceBrokerKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlSetOptionAssignKeyword from a TSqlSetOptionAssignEnum value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSetOptionAssignKeyword SetOptionAssignKeyword(
            TSqlSetOptionAssignEnum kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlSetOptionAssignKeyword(kind, ref md);
        }

        /// <summary>
        /// The kind type TSqlRecoveryOptionEnum has no Set prefix, though the node it yields is
        /// TSqlSetRecoveryOptionKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSetRecoveryOptionKeyword SetRecoveryOptionKeyword(
            TSqlRecoveryOptionEnum kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlSetRecoveryOptionKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlSimpleForcedKeyword from a TSqlSimpleForcedEnum value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSimpleForcedKeyword SimpleForcedKeyword(
            TSqlSimpleForcedEnum kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlSimpleForcedKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlSplitOrMergeKeyword from a TSqlSplitOrMerge kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSplitOrMergeKeyword SplitOrMergeKeyword(
            TSqlSplitOrMerge kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlSplitOrMergeKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlStandaloneHintKeyword from a TSqlStandaloneHintEnum value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlStandaloneHintKeyword StandaloneHintKeyword(
            TSqlStandaloneHintEnum kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlStandaloneHintKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlTableHintKeyword from a TSqlTableHintKeywordEnum value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTableHintKeyword TableHintKeyword(
            TSqlTableHintKeywordEnum kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlTableHintKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlUnicodeCharacterStringKeyword from a TSqlUnicodeCharacterString kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlUnicodeCharacterStringKeyword UnicodeCharacterStringKeyword(
            TSqlUnicodeCharacterString kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlUnicodeCharacterStringKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlUnionJoinKeyword from a TSqlUnionJoin kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlUnionJoinKeyword UnionJoinKeyword(
            TSqlUnionJoin kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlUnionJoinKeyword(kind, ref md);
        }

        /// <summary>
        /// The kind type is the plural TSqlViewAttributes, while the node is the singular
        /// TSqlViewAttributeKeyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlViewAttributeKeyword ViewAttributeKeyword(
            TSqlViewAttributes kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlViewAttributeKeyword(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlXmlFacetArgumentKeyword from a TSqlXmlFacetArgument kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlXmlFacetArgumentKeyword XmlFacetArgumentKeyword(
            TSqlXmlFacetArgument kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlXmlFacetArgumentKeyword(kind, ref md);
        }

        /// <summary>
        /// This is the only factory here that takes text instead of a kind. The method does not
        /// inspect value, so null, empty or bracket-containing strings reach the TSqlBracketedIdent
        /// constructor untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlBracketedIdent BracketedIdent(
            string value,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            // Same metadata handoff as the keyword factories: the string goes in where the other
            // methods pass kind.
            return new TSqlBracketedIdent(value, ref md);
        }

        /// <summary>
        /// The parameter type CompoundAssignmentOperator has the same name as the method and is
        /// resolved as a type. It produces an operator node, not a keyword node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlCompoundAssignmentOperator CompoundAssignmentOperator(
            CompoundAssignmentOperator kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlCompoundAssignmentOperator(kind, ref md);
        }

        /// <summary>
        /// Builds a TSqlOperator from an Operator kind. As with Keyword and Punctuator, the
        /// parameter type and the method share a name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlOperator Operator(
            Operator kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlOperator(kind, ref md);
        }

        /// <summary>
        /// The naming is reversed here: the kind type ends in Keyword (TSqlTimeOrDelayKeyword),
        /// while the returned node TSqlTimeOrDelay does not.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTimeOrDelay TimeOrDelay(
            TSqlTimeOrDelayKeyword kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlTimeOrDelay(kind, ref md);
        }

        /// <summary>
        /// Takes a DotDoubleDotOperator kind but returns a punctuator node, so this kind is
        /// modelled as punctuation rather than as an operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlDotDoubleDotPunctuator DotDoubleDotPunctuator(
            DotDoubleDotOperator kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            return new TSqlDotDoubleDotPunctuator(kind, ref md);
        }

        /// <summary>
        /// Like TimeOrDelay, the Keyword suffix sits on the kind type TSqlOutOrOutputKeyword, not
        /// on the node TSqlOutOrOutput.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlOutOrOutput OutOrOutput(
            TSqlOutOrOutputKeyword kind,
            Comments comments = default)
        {
            var md = CreateEmitMetadata(TSqlLanguageServices.Instance, comments);
            // The node is built from the same single-use md local as every other factory in this
            // class.
            return new TSqlOutOrOutput(kind, ref md);
        }
    }
}
