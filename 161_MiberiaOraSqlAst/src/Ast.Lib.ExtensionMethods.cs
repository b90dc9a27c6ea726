namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using SnowFlake.Common;
    using SnowFlake.Common.Script;
    using SnowFlake.Common.Script.Ast;

    public partial class OraEmit : Emit
    {
        /// <summary>  Gets an instance of the OraTablePartitionDescription node type. </summary>
        /// <param name="tablePartitionDescriptionSequence"> Parameter tablePartitionDescriptionSequence of. </param>
        /// <returns> The OraTablePartitionDescription node.</returns>
        [ExcludeFromCodeCoverage]
        public OraTablePartitionDescription TablePartitionDescription(Sequence<OraTablePartitionDescriptionItem> tablePartitionDescriptionSequence = null)
        {
            // Null becomes the empty sequence, so CreateTablePartitionDescription never receives
            // null.
            return this.CreateTablePartitionDescription(object.ReferenceEquals(tablePartitionDescriptionSequence, null) ? Sequence<OraTablePartitionDescriptionItem>.Empty : tablePartitionDescriptionSequence);
        }

        [ExcludeFromCodeCoverage]
        internal OraTablePartitionDescription CreateTablePartitionDescription(Sequence<OraTablePartitionDescriptionItem> tablePartitionDescriptionSequence)
        {
            // A null argument was already turned into the empty sequence by the public overload,
            // so this check also covers callers that passed nothing.
            if (tablePartitionDescriptionSequence.IsEmpty)
            {
                LocationInfo tablePartitionDescriptionSequenceLocation = default(LocationInfo);
                // With no items there is nothing to take a source position from, so the empty node
                // gets an explicit default LocationInfo. The same rule applies to every sequence
                // factory in this class.
                return new OraTablePartitionDescription(tablePartitionDescriptionSequence, ref tablePartitionDescriptionSequenceLocation);
            }
            else
            {
                // With at least one item, the single-argument constructor is used.
                return new OraTablePartitionDescription(tablePartitionDescriptionSequence);
            }
        }

        /// <summary>  Gets an instance of the OraPartitioningStorageClause node type. </summary>
        /// <param name="items"> Parameter items of. </param>
        /// <returns> The OraPartitioningStorageClause node.</returns>
        [ExcludeFromCodeCoverage]
        public OraPartitioningStorageClause PartitioningStorageClause(Sequence<SqlClause> items = null)
        {
            // Null becomes the empty sequence, so the empty-location branch below handles a call
            // with no items.
            return this.CreatePartitioningStorageClause(object.ReferenceEquals(items, null) ? Sequence<SqlClause>.Empty : items);
        }

        [ExcludeFromCodeCoverage]
        internal OraPartitioningStorageClause CreatePartitioningStorageClause(Sequence<SqlClause> items)
        {
            // With no items, the node gets a default LocationInfo.
            if (items.IsEmpty)
            {
                LocationInfo itemsLocation = default(LocationInfo);
                return new OraPartitioningStorageClause(items, ref itemsLocation);
            }
            else
            {
                return new OraPartitioningStorageClause(items);
            }
        }

        /// <summary>  Gets an instance of the OraPartitioningStorageOverFlow node type. </summary>
        /// <param name="tablespace"> Parameter tablespace of type OraTablespaceClause. </param>
        /// <param name="comments"> Parameter comments of type Comments. </param>
        /// <returns> The OraPartitioningStorageOverFlow node.</returns>
        [ExcludeFromCodeCoverage]
        public OraPartitioningStorageOverFlow PartitioningStorageOverFlow(OraTablespaceClause tablespace = null, Comments comments = default(Comments))
        {
            // The OVERFLOW keyword always carries the comments. The tablespace is an optional
            // part.
            return this.CreatePartitioningStorageOverFlow(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Overflow, comments), Option.New(tablespace));
        }

        [ExcludeFromCodeCoverage]
        internal OraPartitioningStorageOverFlow CreatePartitioningStorageOverFlow(SqlKeyword overflow,
            Option<OraTablespaceClause> tablespace)
        {
            return new OraPartitioningStorageOverFlow(overflow, tablespace);
        }

        /// <summary>  Gets an instance of the OraLiteralOrMaxValue node type. </summary>
        /// <param name="maxvalueOrLiteral"> Parameter maxvalueOrLiteral of. </param>
        /// <returns> The OraLiteralOrMaxValue node.</returns>
        [ExcludeFromCodeCoverage]
        public OraLiteralOrMaxValue LiteralOrMaxValue(Choice<SqlKeyword, SqlExpr> maxvalueOrLiteral)
        {
            // The choice between the MAXVALUE keyword and a literal expression is passed through
            // unchanged.
            return CreateLiteralOrMaxValue(maxvalueOrLiteral);
        }

        [ExcludeFromCodeCoverage]
        internal OraLiteralOrMaxValue CreateLiteralOrMaxValue(Choice<SqlKeyword, SqlExpr> maxvalueOrLiteral)
        {
            return new OraLiteralOrMaxValue(maxvalueOrLiteral);
        }

        /// <summary>  Gets an instance of the OraRangePartitions node type. </summary>
        /// <param name="partitionByRange"> Parameter partitionByRange of. </param>
        /// <param name="items"> Parameter items of. </param>
        /// <param name="comments"> Parameter comments of. </param>
        /// <returns> The OraRangePartitions node.</returns>
        [ExcludeFromCodeCoverage]
        public OraRangePartitions RangePartitions(OraPartitionByRange partitionByRange = null, Sequence<OraRangePartitionsItemFromSequence, SqlComma> items = null, Comments comments = default(Comments))
        {
            OraPartitionByRange partitionByRange2 = partitionByRange;
            // A missing PARTITION BY RANGE part is filled from OraEmit.Instance rather than this
            // instance, so the default node comes from the shared emitter.
            if (object.ReferenceEquals(partitionByRange, null))
            {
                partitionByRange2 = OraEmit.Instance.PartitionByRange();
            }

            // The same comments value is given to both the opening and the closing parenthesis, so
            // it appears on each token. A null item list gives "PARTITION BY RANGE ... ()" with no
            // items.
            return this.CreateRangePartitions(partitionByRange2, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
                object.ReferenceEquals(items, null) ? Sequence<OraRangePartitionsItemFromSequence, SqlComma>.Empty : items,
                SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraRangePartitions CreateRangePartitions(
            OraPartitionByRange partitionByRange,
            SqlPunctuator lpar2,
            Sequence<OraRangePartitionsItemFromSequence, SqlComma> items,
            SqlPunctuator rpar2)
        {
            return new OraRangePartitions(partitionByRange, lpar2, items, rpar2);
        }

        /// <summary>  Gets an instance of the OraRangePartitionsItemFromSequence node type. </summary>
        /// <param name="partitionName"> Parameter partitionName of type SqlName. </param>
        /// <param name="rangeValuesClause"> Parameter rangeValuesClause of type OraRangeValuesClause. </param>
        /// <param name="tablePartitionDescription"> Parameter tablePartitionDescription of. </param>
        /// <param name="externalParSubpartDataProps"> Parameter externalParSubpartDataProps of. </param>
        /// <param name="comments"> Parameter comments of. </param>
        /// <returns> The OraRangePartitionsItemFromSequence node.</returns>
        [ExcludeFromCodeCoverage]
        public OraRangePartitionsItemFromSequence RangePartitionsItemFromSequence(SqlName partitionName = null,
            OraRangeValuesClause rangeValuesClause = null,
            OraTablePartitionDescription tablePartitionDescription = null,
            OraExternalDataProps externalParSubpartDataProps = null,
            Comments comments = default(Comments))
        {
            OraRangeValuesClause rangeValuesClause2 = rangeValuesClause;
            // The range values are required in the node, so a missing clause is replaced by an
            // empty VALUES LESS THAN () built on the shared emitter.
            if (object.ReferenceEquals(rangeValuesClause, null))
            {
                rangeValuesClause2 = OraEmit.Instance.RangeValuesClause();
            }

            // The name, description and external properties are optional parts of the node and are
            // wrapped as Option values. The PARTITION keyword always carries the comments.
            return this.CreateRangePartitionsItemFromSequence(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Partition, comments), Option.New(partitionName), rangeValuesClause2, Option.New(tablePartitionDescription), Option.New(externalParSubpartDataProps));
        }

        [ExcludeFromCodeCoverage]
        internal OraRangePartitionsItemFromSequence CreateRangePartitionsItemFromSequence(OraKeyword partition,
            Option<SqlName> partitionName, OraRangeValuesClause rangeValuesClause,
            Option<OraTablePartitionDescription> tablePartitionDescription,
            Option<OraExternalDataProps> externalParSubpartDataProps)
        {
            return new OraRangePartitionsItemFromSequence(partition, partitionName,
                rangeValuesClause, tablePartitionDescription, externalParSubpartDataProps);
        }

        /// <summary>  Gets an instance of the OraRangeValuesClause node type. </summary>
        /// <param name="items"> Parameter items of type Sequence of OraLiteralOrMaxValue and SqlComma. </param>
        /// <param name="comments"> Parameter comments of. </param>
        /// <returns> The OraRangeValuesClause node.</returns>
        [ExcludeFromCodeCoverage]
        public OraRangeValuesClause RangeValuesClause(Sequence<OraLiteralOrMaxValue, SqlComma> items = null, Comments comments = default(Comments))
        {
            // The tokens are built in clause order: VALUES, LESS, THAN, "(", items, ")". The same
            // comments value is attached to every keyword and parenthesis. A null list gives
            // "VALUES LESS THAN ()".
            return this.CreateRangeValuesClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values, comments), OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Less, comments), OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Than, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), object.ReferenceEquals(items, null) ? Sequence<OraLiteralOrMaxValue, SqlComma>.Empty : items, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraRangeValuesClause CreateRangeValuesClause(SqlKeyword values, OraKeyword less, OraKeyword than,
            SqlPunctuator lpar, Sequence<OraLiteralOrMaxValue, SqlComma> items, SqlPunctuator rpar)
        {
            return new OraRangeValuesClause(values, less, than, lpar, items, rpar);
        }

        /// <summary>  Gets an instance of the OraTablePartitionDescriptionLobStorage node type. </summary>
        /// <param name="lobStorageClause"> Parameter lobStorageClause of. </param>
        /// <returns> The OraTablePartitionDescriptionLobStorage node.</returns>
        [ExcludeFromCodeCoverage]
        public OraTablePartitionDescriptionLobStorage TablePartitionDescriptionLobStorage(OraLobStorageClause lobStorageClause = null)
        {
            OraLobStorageClause lobStorageClause2 = lobStorageClause;
            // A missing LOB storage clause is replaced by a default one from the shared emitter,
            // because the node needs a clause.
            if (object.ReferenceEquals(lobStorageClause, null))
            {
                lobStorageClause2 = OraEmit.Instance.LobStorageClause();
            }

            return this.CreateTablePartitionDescriptionLobStorage(lobStorageClause2);
        }

        [ExcludeFromCodeCoverage]
        internal OraTablePartitionDescriptionLobStorage CreateTablePartitionDescriptionLobStorage(OraLobStorageClause lobStorageClause)
        {
            return new OraTablePartitionDescriptionLobStorage(lobStorageClause);
        }

        /// <summary>  Gets an instance of the OraTablePartitionDescriptionNestedTable node type. </summary>
        /// <param name="nestedTableColProperties"> Parameter nestedTableColProperties of. </param>
        /// <returns> The OraTablePartitionDescriptionNestedTable node.</returns>
        [ExcludeFromCodeCoverage]
        public OraTablePartitionDescriptionNestedTable TablePartitionDescriptionNestedTable(OraNestedTableColProperties nestedTableColProperties)
        {
            // The nested-table properties are required and are not defaulted.
            return this.CreateTablePartitionDescriptionNestedTable(nestedTableColProperties);
        }

        [ExcludeFromCodeCoverage]
        internal OraTablePartitionDescriptionNestedTable CreateTablePartitionDescriptionNestedTable(OraNestedTableColProperties nestedTableColProperties)
        {
            return new OraTablePartitionDescriptionNestedTable(nestedTableColProperties);
        }

        /// <summary>  Gets an instance of the OraTablePartitionDescriptionVarrayColProperties node type. </summary>
        /// <param name="varrayColProperties"> Parameter varrayColProperties of. </param>
        /// <returns> The OraTablePartitionDescriptionVarrayColProperties node.</returns>
        [ExcludeFromCodeCoverage]
        public OraTablePartitionDescriptionVarrayColProperties TablePartitionDescriptionVarrayColProperties(OraVarrayColProperties varrayColProperties)
        {
            // The varray properties are required and are not defaulted.
            return this.CreateTablePartitionDescriptionVarrayColProperties(varrayColProperties);
        }

        [ExcludeFromCodeCoverage]
        internal OraTablePartitionDescriptionVarrayColProperties CreateTablePartitionDescriptionVarrayColProperties(OraVarrayColProperties varrayColProperties)
        {
            return new OraTablePartitionDescriptionVarrayColProperties(varrayColProperties);
        }

        /// <summary>  Gets an instance of the OraDirectoryLocation node type. </summary>
        /// <param name="lpar"> Parameter lpar of type bool?. </param>
        /// <param name="directoryLocationSequence">
        /// Parameter directoryLocationSequence of type Sequence of OraDirectoryLocationSpecifier and SqlComma.
        /// </param>
        /// <param name="rpar"> Parameter rpar of type bool?. </param>
        /// <param name="comments"> Parameter comments of type Comments. </param>
        /// <returns> The OraDirectoryLocation node.</returns>
        [ExcludeFromCodeCoverage]
        public OraDirectoryLocation DirectoryLocation(
            bool? lpar = null,
            Sequence<OraDirectoryLocationSpecifier, SqlComma> directoryLocationSequence = null,
            bool? rpar = null,
            Comments comments = default(Comments))
        {
            // Each parenthesis is decided on its own. A null flag falls back to its own class
            // default, so LOCATION can be built with both, one or neither parenthesis. The same
            // comments object is attached to the keyword and to each emitted parenthesis.
            return
                CreateDirectoryLocation(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Location, comments),
                    (lpar ?? directoryLocationLparDefaultValue) ?
                        SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty,
                    object.ReferenceEquals(directoryLocationSequence, null) ?
                        Sequence<OraDirectoryLocationSpecifier, SqlComma>.Empty :
                        directoryLocationSequence,
                    (rpar ?? directoryLocationRparDefaultValue) ?
                        SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal OraDirectoryLocation CreateDirectoryLocation(SqlKeyword location, Option<SqlPunctuator> lpar,
            Sequence<OraDirectoryLocationSpecifier, SqlComma> directoryLocationSequence, Option<SqlPunctuator> rpar)
        {
            return new OraDirectoryLocation(location, lpar, directoryLocationSequence, rpar);
        }

        /// <summary>  Gets an instance of the OraIndividualHashSubpartsSequence node type. </summary>
        /// <param name="individualHashSubpartsSequence"> Parameter individualHashSubpartsSequence of. </param>
        /// <returns> The OraIndividualHashSubpartsSequence node.</returns>
        [ExcludeFromCodeCoverage]
        public OraIndividualHashSubpartsSequence IndividualHashSubpartsSequence(Sequence<OraIndividualHashPartitionItem, SqlComma> individualHashSubpartsSequence = null)
        {
            // Null becomes the empty sequence before the sequence node is created.
            return this.CreateIndividualHashSubpartsSequence(object.ReferenceEquals(individualHashSubpartsSequence, null) ? Sequence<OraIndividualHashPartitionItem, SqlComma>.Empty : individualHashSubpartsSequence);
        }

        [ExcludeFromCodeCoverage]
        internal OraIndividualHashSubpartsSequence CreateIndividualHashSubpartsSequence(Sequence<OraIndividualHashPartitionItem, SqlComma> individualHashSubpartsSequence)
        {
            // Empty sequences take the default-location constructor, as in
            // CreateTablePartitionDescription.
            if (individualHashSubpartsSequence.IsEmpty && individualHashSubpartsSequence.IsEmpty)
            {
                LocationInfo individualHashSubpartsSequenceLocation = default(LocationInfo);
                return new OraIndividualHashSubpartsSequence(individualHashSubpartsSequence, ref individualHashSubpartsSequenceLocation);
            }
            else
            {
                return new OraIndividualHashSubpartsSequence(individualHashSubpartsSequence);
            }
        }

        //Listpartitioning-related methods

        /// <summary>  Gets an instance of the OraListSubpartitionDesc node type. </summary>
        /// <param name="subpartitionName">Parameter SubpartitionName of type SqlName.</param>
        /// <param name="listValuesClause">Parameter listValuesClause of type OraListValuesClause.</param>
        /// <param name="readOnlyClause">Parameter readOnlyClause of. </param>
        /// <param name="indexingClause">Parameter indexingClause of. </param>
        /// <param name="partitoningStorageClause">Parameter partitoningStorageClause of. </param>
        /// <param name="externalPartSubpartDataProps">Parameter externalPartSubpartDataProps of. </param>
        /// <param name="comments">Parameter comments of.</param>
        /// <returns>The OraListSubpartitionDesc node.</returns>
        [ExcludeFromCodeCoverage]
        public OraListSubpartitionDesc ListSubpartitionDesc(
            OraListValuesClause listValuesClause,
            SqlName subpartitionName = null,
            OraReadOnlyClause readOnlyClause = null,
            OraIndexingClause indexingClause = null,
            OraPartitioningStorageClause partitoningStorageClause = null,
            OraExternalDataProps externalPartSubpartDataProps = null,
            Comments comments = default(Comments))
        {
            // listValuesClause has no default and is passed through unchanged. This differs from
            // the range variant, which builds an empty values clause when none is given.
            return this.CreateListSubpartitionDesc(OraEmit.Instance.Keyword(
                    Miberia.Ora.Sql.Ast.Keyword.Subpartition, comments),
                Option.New(subpartitionName),
                listValuesClause,
                Option.New(readOnlyClause),
                Option.New(indexingClause),
                Option.New(partitoningStorageClause),
                Option.New(externalPartSubpartDataProps));
        }

        [ExcludeFromCodeCoverage]
        internal OraListSubpartitionDesc CreateListSubpartitionDesc(OraKeyword subpartition, Option<SqlName> subpartitionName,
            OraListValuesClause listValuesClause, Option<OraReadOnlyClause> readOnlyClause,
            Option<OraIndexingClause> indexingClause,
            Option<OraPartitioningStorageClause> partitoningStorageClause,
            Option<OraExternalDataProps> externalPartSubpartDataProps)
        {
            return new OraListSubpartitionDesc(subpartition, subpartitionName,
                listValuesClause, readOnlyClause,
                indexingClause, partitoningStorageClause, externalPartSubpartDataProps);
        }

        /// <summary>  Gets an instance of the OraListSubpartitionDescSequence node type. </summary>
        /// <param name="listSubpartitionDescSequence"> Parameter listSubpartitionDescSequence of. </param>
        /// <returns> The OraListSubpartitionDescSequence node.</returns>
        [ExcludeFromCodeCoverage]
        public OraListSubpartitionDescSequence ListSubpartitionDescSequence(Sequence<OraListSubpartitionDesc, SqlComma> listSubpartitionDescSequence = null)
        {
            // Null becomes the empty sequence before the sequence node is created.
            return this.CreateListSubpartitionDescSequence(object.ReferenceEquals(listSubpartitionDescSequence, null) ? Sequence<OraListSubpartitionDesc, SqlComma>.Empty : listSubpartitionDescSequence);
        }

        [ExcludeFromCodeCoverage]
        internal OraListSubpartitionDescSequence CreateListSubpartitionDescSequence(Sequence<OraListSubpartitionDesc, SqlComma> listSubpartitionDescSequence)
        {
            // Empty sequences take the default-location constructor. Otherwise control falls
            // through to the plain constructor below.
            if (listSubpartitionDescSequence.IsEmpty && listSubpartitionDescSequence.IsEmpty)
            {
                LocationInfo listSubpartitionDescSequenceLocation = default(LocationInfo);
                return new OraListSubpartitionDescSequence(listSubpartitionDescSequence, ref listSubpartitionDescSequenceLocation);
            }

            return new OraListSubpartitionDescSequence(listSubpartitionDescSequence);
        }

        //END Listpartitioning-related methods

        //Range Subpartitioning methods

        /// <summary>  Gets an instance of the OraRangeSubpartitionDesc node type. </summary>
        /// <param name="subpartitionName">Parameter SubpartitionName of type SqlName.</param>
        /// <param name="rangeValuesClause">Parameter rangeValuesClause of type OraRangeValuesClause.</param>
        /// <param name="readOnlyClause">Parameter readOnlyClause of. </param>
        /// <param name="indexingClause">Parameter indexingClause of. </param>
        /// <param name="partitoningStorageClause">Parameter partitoningStorageClause of. </param>
        /// <param name="externalPartSubpartDataProps">Parameter externalPartSubpartDataProps of. </param>
        /// <param name="comments">Parameter comments of.</param>
        /// <returns>The OraRangeSubpartitionDesc node.</returns>
        [ExcludeFromCodeCoverage]
        public OraRangeSubpartitionDesc RangeSubpartitionDesc(
            SqlName subpartitionName = null,
            OraRangeValuesClause rangeValuesClause = null,
            OraReadOnlyClause readOnlyClause = null,            
            OraIndexingClause indexingClause = null,
            OraPartitioningStorageClause partitoningStorageClause = null,
            OraExternalDataProps externalPartSubpartDataProps = null,
            Comments comments = default(Comments))
        {
            OraRangeValuesClause rangeValuesClause2 = rangeValuesClause;
            // The range values are required, so a missing clause is replaced by an empty one, as
            // in RangePartitionsItemFromSequence.
            if (object.ReferenceEquals(rangeValuesClause, null))
            {
                rangeValuesClause2 = OraEmit.Instance.RangeValuesClause();
            }

            // Only the SUBPARTITION keyword carries the comments. The optional clauses are wrapped
            // as Option values.
            return this.CreateRangeSubpartitionDesc(
               OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Subpartition, comments),
               Option.New(subpartitionName),
               rangeValuesClause2,
               Option.New(readOnlyClause),
               Option.New(indexingClause),
               Option.New(partitoningStorageClause),
               Option.New(externalPartSubpartDataProps));
        }

        [ExcludeFromCodeCoverage]
        internal OraRangeSubpartitionDesc CreateRangeSubpartitionDesc(OraKeyword subpartition,
            Option<SqlName> subpartitionName,
            OraRangeValuesClause rangeValuesClause, Option<OraReadOnlyClause> readOnlyClause,
            Option<OraIndexingClause> indexingClause,
            Option<OraPartitioningStorageClause> partitoningStorageClause,
            Option<OraExternalDataProps> externalPartSubpartDataProps)
        {
            return new OraRangeSubpartitionDesc(subpartition, subpartitionName, rangeValuesClause,
                readOnlyClause, indexingClause, partitoningStorageClause, externalPartSubpartDataProps);
        }

        /// <summary>  Gets an instance of the OraRangeSubpartitionDescSequence node type. </summary>
        /// <param name="rangeSubpartitionDescSequence"> Parameter rangeSubpartitionDescSequence of. </param>
        /// <returns> The OraRangeSubpartitionDescSequence node.</returns>
        [ExcludeFromCodeCoverage]
        public OraRangeSubpartitionDescSequence RangeSubpartitionDescSequence(Sequence<OraRangeSubpartitionDesc, SqlComma> rangeSubpartitionDescSequence = null)
        {
            // Null becomes the empty sequence before the sequence node is created.
            return this.CreateRangeSubpartitionDescSequence(object.ReferenceEquals(rangeSubpartitionDescSequence, null) ? Sequence<OraRangeSubpartitionDesc, SqlComma>.Empty : rangeSubpartitionDescSequence);
        }

        [ExcludeFromCodeCoverage]
        internal OraRangeSubpartitionDescSequence CreateRangeSubpartitionDescSequence(Sequence<OraRangeSubpartitionDesc, SqlComma> rangeSubpartitionDescSequence)
        {
            // Empty sequences take the default-location constructor, as in the other sequence
            // factories.
            if (rangeSubpartitionDescSequence.IsEmpty && rangeSubpartitionDescSequence.IsEmpty)
            {
                LocationInfo rangeSubpartitionDescSequenceLocation = default(LocationInfo);
                return new OraRangeSubpartitionDescSequence(rangeSubpartitionDescSequence, ref rangeSubpartitionDescSequenceLocation);
            }
            else
            {
                return new OraRangeSubpartitionDescSequence(rangeSubpartitionDescSequence);
            }
        }

        //END Range Subpartitioning methods

        /// <summary>  Gets an instance of the OraSubpartitionByHash node type. </summary>
        /// <param name="subpartitioningClause"> Parameter subpartitioningClause of type OraTableSubpartitioningClause. </param>
        /// <param name="subpartitionClause"> Parameter subpartitionClause of. </param>
        /// <returns> The OraSubpartitionByHash node.</returns>
        [ExcludeFromCodeCoverage]
        public OraSubpartitionByHash SubpartitionByHash(OraTableSubpartitioningClause subpartitioningClause, OraSubpartitionsOrSubpartitionTemplate subpartitionClause = null)
        {
            // The subpartitioning clause is required. The SUBPARTITIONS or template part is
            // optional.
            return CreateSubpartitionByHash(subpartitioningClause, Option.New(subpartitionClause));
        }

        [ExcludeFromCodeCoverage]
        internal OraSubpartitionByHash CreateSubpartitionByHash(OraTableSubpartitioningClause subpartitioningClause, Option<OraSubpartitionsOrSubpartitionTemplate> subpartitionClause)
        {
            return new OraSubpartitionByHash(subpartitioningClause, subpartitionClause);
        }

        /// <summary>  Gets an instance of the OraSubpartitionByHashSubpartitions node type. </summary>
        /// <param name="integer"> Parameter integer of type SqlLiteral. </param>
        /// <param name="storeInTablespace"> Parameter storeInTablespace of. </param>
        /// <param name="comments"> Parameter comments of type Comments. </param>
        /// <returns> The OraSubpartitionByHashSubpartitions node.</returns>
        [ExcludeFromCodeCoverage]
        public OraSubpartitionByHashSubpartitions SubpartitionByHashSubpartitions(SqlLiteral integer, OraStoreIn storeInTablespace = null, Comments comments = default(Comments))
        {
            // The SUBPARTITIONS keyword is always present. The literal count is required, and the
            // STORE IN part is optional.
            return CreateSubpartitionByHashSubpartitions(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Subpartitions, comments), integer, Option.New(storeInTablespace));
        }

        [ExcludeFromCodeCoverage]
        internal OraSubpartitionByHashSubpartitions CreateSubpartitionByHashSubpartitions(OraKeyword subpartitions, SqlLiteral integer, Option<OraStoreIn> storeInTablespace)
        {
            return new OraSubpartitionByHashSubpartitions(subpartitions, integer, storeInTablespace);
        }
        
        /// <summary>  Gets an instance of the OraSubpartitionByList node type. </summary>
        /// <param name="subpartitioningClause"> Parameter subpartitioningClause of type OraTableSubpartitioningClause. </param>
        /// <param name="subpartitionTemplate"> Parameter subpartitionTemplate of. </param>
        /// <returns> The OraSubpartitionByList node.</returns>
        [ExcludeFromCodeCoverage]
        public OraSubpartitionByList SubpartitionByList(OraTableSubpartitioningClause subpartitioningClause, OraSubpartitionTemplate subpartitionTemplate = null)
        {
            // Only the template is optional. The subpartitioning clause is passed through as
            // given.
            return this.CreateSubpartitionByList(subpartitioningClause, Option.New(subpartitionTemplate));
        }

        [ExcludeFromCodeCoverage]
        internal OraSubpartitionByList CreateSubpartitionByList(OraTableSubpartitioningClause subpartitioningClause, Option<OraSubpartitionTemplate> subpartitionTemplate)
        {
            return new OraSubpartitionByList(subpartitioningClause, subpartitionTemplate);
        }

        /// <summary>  Gets an instance of the OraSubpartitionByRange node type. </summary>
        /// <param name="subpartitioningClause"> Parameter subpartitioningClause of type OraTableSubpartitioningClause. </param>
        /// <param name="subpartitionTemplate"> Parameter subpartitionTemplate of. </param>
        /// <returns> The OraSubpartitionByRange node.</returns>
        [ExcludeFromCodeCoverage]
        public OraSubpartitionByRange SubpartitionByRange(OraTableSubpartitioningClause subpartitioningClause, OraSubpartitionTemplate subpartitionTemplate = null)
        {
            // Only the template is optional. The subpartitioning clause is passed through as
            // given.
            return this.CreateSubpartitionByRange(subpartitioningClause, Option.New(subpartitionTemplate));
        }

        [ExcludeFromCodeCoverage]
        internal OraSubpartitionByRange CreateSubpartitionByRange(OraTableSubpartitioningClause subpartitioningClause, Option<OraSubpartitionTemplate> subpartitionTemplate)
        {
            return new OraSubpartitionByRange(subpartitioningClause, subpartitionTemplate);
        }

        /// <summary>  Gets an instance of the OraSubPartitionOption node type. </summary>
        /// <param name="subPartitionByRangeOrListOrHash"> Parameter subPartitionByRangeOrListOrHash of. </param>
        /// <returns> The OraSubPartitionOption node.</returns>
        [ExcludeFromCodeCoverage]
        public OraSubPartitionOption SubPartitionOption(Choice<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash> subPartitionByRangeOrListOrHash)
        {
            // Exactly one of range, list or hash subpartitioning is carried, as the Choice type
            // requires.
            return this.CreateSubPartitionOption(subPartitionByRangeOrListOrHash);
        }

        [ExcludeFromCodeCoverage]
        internal OraSubPartitionOption CreateSubPartitionOption(Choice<OraSubpartitionByRange, OraSubpartitionByList, OraSubpartitionByHash> subPartitionByRangeOrListOrHash)
        {
            return new OraSubPartitionOption(subPartitionByRangeOrListOrHash);
        }

        /// <summary>  Gets an instance of the OraSubpartitionSequenceOptions node type. </summary>
        /// <param name="subpartsSequence"> Parameter subpartsSequence of type OraSubpartsSequence. </param>
        /// <param name="comments"> Parameter comments of type Comments. </param>
        /// <returns> The OraSubpartitionSequenceOptions node.</returns>
        [ExcludeFromCodeCoverage]
        public OraSubpartitionSequenceOptions SubpartitionSequenceOptions(OraSubpartsSequence subpartsSequence, Comments comments = default(Comments))
        {
            // The parentheses are always emitted around the subparts sequence, and both carry the
            // same comments.
            return this.CreateSubpartitionSequenceOptions(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), subpartsSequence, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraSubpartitionSequenceOptions CreateSubpartitionSequenceOptions(SqlPunctuator lpar, OraSubpartsSequence subpartsSequence, SqlPunctuator rpar)
        {
            return new OraSubpartitionSequenceOptions(lpar, subpartsSequence, rpar);
        }

        /// <summary>  Gets an instance of the OraSubpartitionsOrSubpartitionTemplate node type. </summary>
        /// <param name="subpartitionByHashOptions"> Parameter subpartitionByHashOptions of. </param>
        /// <returns> The OraSubpartitionsOrSubpartitionTemplate node.</returns>
        [ExcludeFromCodeCoverage]
        public OraSubpartitionsOrSubpartitionTemplate SubpartitionsOrSubpartitionTemplate(Choice<OraSubpartitionByHashSubpartitions, OraSubpartitionTemplate> subpartitionByHashOptions)
        {
            // Either a SUBPARTITIONS count or a template is carried, as the Choice type requires.
            return this.CreateSubpartitionsOrSubpartitionTemplate(subpartitionByHashOptions);
        }

        [ExcludeFromCodeCoverage]
        internal OraSubpartitionsOrSubpartitionTemplate CreateSubpartitionsOrSubpartitionTemplate(Choice<OraSubpartitionByHashSubpartitions, OraSubpartitionTemplate> subpartitionByHashOptions)
        {
            return new OraSubpartitionsOrSubpartitionTemplate(subpartitionByHashOptions);
        }

        /// <summary>  Gets an instance of the OraSubpartitionTemplate node type. </summary>
        /// <param name="subpartitonTemplateChoice">Parameter subpartitonTemplateChoice of type Choice of OraSubpartitionSequenceOptions and SqlLiteral.</param>
        /// <param name="comments">Parameter comments of type Comments.</param>
        /// <returns>The OraSubpartitionTemplate node.</returns>
        [ExcludeFromCodeCoverage]
        public OraSubpartitionTemplate SubpartitionTemplate(Choice<OraSubpartitionSequenceOptions, SqlLiteral>
            subpartitonTemplateChoice,
            Comments comments = default(Comments))
        {
            // The template is always introduced by the two keywords SUBPARTITION TEMPLATE,
            // followed by either the parenthesised options or the literal.
            return this.CreateSubpartitionTemplate(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Subpartition, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Template, comments), subpartitonTemplateChoice);
        }

        [ExcludeFromCodeCoverage]
        internal OraSubpartitionTemplate CreateSubpartitionTemplate(OraKeyword subpartition, SqlKeyword template, Choice<OraSubpartitionSequenceOptions, SqlLiteral> subpartitonTemplateChoice)
        {
            return new OraSubpartitionTemplate(subpartition, template, subpartitonTemplateChoice);
        }

        /// <summary>  Gets an instance of the OraTableSubpartitioningClause node type. </summary>
        /// <param name="keyword">Parameter keyword of.</param>
        /// <param name="columnsList">Parameter columnsList of type SqlNameList.</param>
        /// <param name="comments">Parameter comments of type Comments.</param>
        /// <returns>The OraTableSubpartitioningClause node.</returns>
        [ExcludeFromCodeCoverage]
        public OraTableSubpartitioningClause TableSubpartitioningClause(OraHashListRangeKeyword keyword, SqlNameList columnsList = null, Comments comments = default(Comments))
        {
            // The column list defaults to an empty name list, so the parentheses are always
            // emitted, giving "SUBPARTITION BY <keyword> ()" when no columns are given.
            return this.CreateTableSubpartitioningClause(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Subpartition, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), keyword, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), columnsList ?? SqlEmit.Instance.NameList(), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraTableSubpartitioningClause CreateTableSubpartitioningClause(OraKeyword subpartition, SqlKeyword by, OraHashListRangeKeyword keyword, SqlPunctuator lpar, SqlNameList columnsList, SqlPunctuator rpar)
        {
            return new OraTableSubpartitioningClause(subpartition, by, keyword, lpar, columnsList, rpar);
        }

        [ExcludeFromCodeCoverage]
        public OraTablePartitionDeferredSegmentItem TablePartitionDeferredSegmentItem(
            OraDeferredSegmentCreation deferredSegmentCreation)
        {
            // The deferred segment creation node is passed through to the internal factory without
            // any default being applied.
            return CreateTablePartitionDeferredSegmentItem(deferredSegmentCreation);
        }

    }
}
