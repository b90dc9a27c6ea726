/*
 * Builds Oracle partitioning, list value, overflow, storage and compression syntax nodes from
 * plain arguments. Each public method creates the fixed keywords and parentheses through the
 * shared SqlEmit.Instance or OraEmit.Instance, then passes them to a matching internal Create
 * method that only calls the node constructor. Optional child nodes are wrapped with Option.New.
 * Null sequences become empty sequences, and some required children are replaced by default nodes
 * built through OraEmit.Instance. The Comments argument is handed to every keyword and punctuator
 * a method creates, so the same comments reach each of those tokens.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraEmit : Emit
	{
		#region "Auto-Generated"
		/// <summary>
		/// Unlike most builders here, this one takes the partition-or-subpartition keyword from the
		/// caller instead of creating it, because that keyword is a choice the caller has to make.
		/// The name, read-only, indexing, segment and storage parts are all optional.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public OraIndividualHashPartitionItem IndividualHashPartitionItem(OraPartitionSubpartitionKeyword partition, SqlName partitionName = default(SqlName), OraReadOnlyClause readOnlyClause = default(OraReadOnlyClause), OraIndexingClause indexingClause = default(OraIndexingClause), OraDeferredSegmentCreation segment = default(OraDeferredSegmentCreation), OraPartitioningStorageClause partitioningStorageClause = default(OraPartitioningStorageClause))
		{
			// Each optional argument is wrapped with Option.New, so a caller who leaves it at its
			// default gets whatever Option.New makes of a default reference.
			return this.CreateIndividualHashPartitionItem(partition, Option.New<SqlName>(partitionName), Option.New<OraReadOnlyClause>(readOnlyClause), Option.New<OraIndexingClause>(indexingClause), Option.New<OraDeferredSegmentCreation>(segment), Option.New<OraPartitioningStorageClause>(partitioningStorageClause));
		}
		/// <summary>
		/// Forwards to the constructor as is. The public overload is the one that supplies the
		/// Option wrapping.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		internal OraIndividualHashPartitionItem CreateIndividualHashPartitionItem(OraPartitionSubpartitionKeyword partition, Option<SqlName> partitionName, Option<OraReadOnlyClause> readOnlyClause, Option<OraIndexingClause> indexingClause, Option<OraDeferredSegmentCreation> segment, Option<OraPartitioningStorageClause> partitioningStorageClause)
		{
			return new OraIndividualHashPartitionItem(partition, partitionName, readOnlyClause, indexingClause, segment, partitioningStorageClause);
		}

		[ExcludeFromCodeCoverage()]
		public OraIndividualHashPartitions IndividualHashPartitions(Zenletia.Common.AST.Sequence<OraIndividualHashPartitionItem, SqlComma> items = default(Zenletia.Common.AST.Sequence<OraIndividualHashPartitionItem, SqlComma>), Comments comments = default(Comments))
		{
			// The opening and closing parentheses both receive the same comments. A null item list
			// becomes Sequence.Empty, so the node is never built with a null sequence, and an
			// empty list yields just the two parentheses.
			return this.CreateIndividualHashPartitions(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), items ?? Zenletia.Common.AST.Sequence<OraIndividualHashPartitionItem, SqlComma>.Empty, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));

		}
		[ExcludeFromCodeCoverage()]
		internal OraIndividualHashPartitions CreateIndividualHashPartitions(SqlPunctuator lpar, Zenletia.Common.AST.Sequence<OraIndividualHashPartitionItem, SqlComma> items, SqlPunctuator rpar)
		{
			return new OraIndividualHashPartitions(lpar, items, rpar);
		}

		[ExcludeFromCodeCoverage()]
		public OraListPartition ListPartition(OraCommonListPartition body = default(OraCommonListPartition), Zenletia.Common.AST.Sequence<OraListPartitionItem, SqlComma> items = default(Zenletia.Common.AST.Sequence<OraListPartitionItem, SqlComma>), Comments comments = default(Comments))
		{
			// The body is required by the node, so a missing one is filled in below rather than
			// wrapped in an Option.
			var newBody = body;
			if (body == null)
				newBody = OraEmit.Instance.CommonListPartition();
			// A null item list becomes Sequence.Empty, and the items sit between the two
			// parentheses created here.
			return this.CreateListPartition(newBody, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), items ?? Zenletia.Common.AST.Sequence<OraListPartitionItem, SqlComma>.Empty, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}
		[ExcludeFromCodeCoverage()]
		internal OraListPartition CreateListPartition(OraCommonListPartition body, SqlPunctuator lpar, Zenletia.Common.AST.Sequence<OraListPartitionItem, SqlComma> items, SqlPunctuator rpar)
		{
			return new OraListPartition(body, lpar, items, rpar);
		}

		[ExcludeFromCodeCoverage()]
		public OraListPartitionDescription ListPartitionDescription(OraListValuesClause values, SqlName name = default(SqlName), OraTablePartitionDescription description = default(OraTablePartitionDescription), OraPartitionDescOptions rangePartitionDescOption = default(OraPartitionDescOptions), Comments comments = default(Comments))
		{
			// The PARTITION keyword here is the ANSI SqlKeyword from SqlEmit, because the node
			// stores a SqlKeyword, whereas PartitionByRange and ReferencePartitioning use the
			// Oracle keyword type. Only values is required; name, description and options are
			// wrapped in Options.
			return this.CreateListPartitionDescription(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments), Option.New<SqlName>(name), values, Option.New<OraTablePartitionDescription>(description), Option.New<OraPartitionDescOptions>(rangePartitionDescOption));
		}
		[ExcludeFromCodeCoverage()]
		internal OraListPartitionDescription CreateListPartitionDescription(SqlKeyword partition, Option<SqlName> name, OraListValuesClause values, Option<OraTablePartitionDescription> description, Option<OraPartitionDescOptions> rangePartitionDescOption)
		{
			return new OraListPartitionDescription(partition, name, values, description, rangePartitionDescOption);
		}

		[ExcludeFromCodeCoverage()]
		public OraListPartitionItem ListPartitionItem(OraListValuesClause listValuesClause, SqlName partitionName = default(SqlName), OraTablePartitionDescription partitionDescription = default(OraTablePartitionDescription), OraExternalDataProps dataProps = default(OraExternalDataProps), Comments comments = default(Comments))
		{
			// Same token layout as ListPartitionDescription, except that the trailing optional
			// part holds external data properties instead of subpartition options.
			return this.CreateListPartitionItem(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments), Option.New<SqlName>(partitionName), listValuesClause, Option.New<OraTablePartitionDescription>(partitionDescription), Option.New<OraExternalDataProps>(dataProps));
		}
		[ExcludeFromCodeCoverage()]
		internal OraListPartitionItem CreateListPartitionItem(SqlKeyword partition, Option<SqlName> partitionName, OraListValuesClause listValuesClause, Option<OraTablePartitionDescription> partitionDescription, Option<OraExternalDataProps> dataProps)
		{
			return new OraListPartitionItem(partition, partitionName, listValuesClause, partitionDescription, dataProps);
		}

		[ExcludeFromCodeCoverage()]
		public OraListValues ListValues(Zenletia.Common.AST.Sequence<OraListValuesSpecification, SqlComma> values = default(Zenletia.Common.AST.Sequence<OraListValuesSpecification, SqlComma>))
		{
			// A null values sequence becomes Sequence.Empty before reaching CreateListValues,
			// which chooses its constructor from emptiness.
			return this.CreateListValues(values ?? Zenletia.Common.AST.Sequence<OraListValuesSpecification, SqlComma>.Empty);
		}
		[ExcludeFromCodeCoverage()]
		internal OraListValues CreateListValues(Zenletia.Common.AST.Sequence<OraListValuesSpecification, SqlComma> values)
		{
			// An empty sequence takes the constructor overload that receives a default
			// LocationInfo by ref. A non-empty sequence takes the overload without a location, so
			// the two paths give the node different location inputs.
			if (values.IsEmpty) {
				var location = default(LocationInfo);
				return new OraListValues(values, ref location);
			}
			return new OraListValues(values);
		}
		[ExcludeFromCodeCoverage()]
		public OraListValuesClause ListValuesClause(Choice<OraListValues, SqlKeyword> listValue, bool? lpar = default(bool?), bool? rpar = default(bool?), Comments comments = default(Comments))
		{
			// Each bool? picks whether a parenthesis token is created: null falls back to
			// listValuesClauseLparDefaultValue or listValuesClauseRparDefaultValue, true creates
			// the punctuator and casts it to an Option, and false gives Option.Empty. For example,
			// lpar true and rpar false produce VALUES, Lpar, listValue and an empty closing
			// Option.
			return this.CreateListValuesClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values, comments), (lpar == null ? listValuesClauseLparDefaultValue : lpar.Value) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, listValue, (rpar == null ? listValuesClauseRparDefaultValue : rpar.Value) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
		}
		[ExcludeFromCodeCoverage()]
		internal OraListValuesClause CreateListValuesClause(SqlKeyword values, Option<SqlPunctuator> lpar, Choice<OraListValues, SqlKeyword> listValue, Option<SqlPunctuator> rpar)
		{
			// The listValue choice is passed through untouched; the Create method applies no
			// parenthesis defaults of its own.
			return new OraListValuesClause(values, lpar, listValue, rpar);
		}

		[ExcludeFromCodeCoverage()]
		public OraListValuesSpecification ListValuesSpecification(bool? lpar = default(bool?), Zenletia.Common.AST.Sequence<OraNullOrLiteral, SqlComma> values = default(Zenletia.Common.AST.Sequence<OraNullOrLiteral, SqlComma>), bool? rpar = default(bool?), Comments comments = default(Comments))
		{
			// Uses the same three-way parenthesis choice as ListValuesClause but with the
			// specification's own default fields. A null values sequence becomes Sequence.Empty.
			return this.CreateListValuesSpecification((lpar == null ? listValuesSpecificationLparDefaultValue : lpar.Value) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, values ?? Zenletia.Common.AST.Sequence<OraNullOrLiteral, SqlComma>.Empty, (rpar == null ? listValuesSpecificationRparDefaultValue : rpar.Value) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
		}
		[ExcludeFromCodeCoverage()]
		internal OraListValuesSpecification CreateListValuesSpecification(Option<SqlPunctuator> lpar, Zenletia.Common.AST.Sequence<OraNullOrLiteral, SqlComma> values, Option<SqlPunctuator> rpar)
		{
			// The default-location constructor is used only when nothing at all is present. For
			// example, lpar false, an empty values list and rpar false take this branch, while
			// lpar true with an empty list takes the ordinary constructor.
			if (!lpar.HasValue && values.IsEmpty && !rpar.HasValue) {
				var location = default(LocationInfo);
				return new OraListValuesSpecification(lpar, values, rpar, ref location);
			}
			return new OraListValuesSpecification(lpar, values, rpar);
		}

		[ExcludeFromCodeCoverage()]
		public OraNullOrLiteral NullOrLiteral(Choice<SqlExpr, SqlKeyword> nullOrLiteral)
		{
			// There is no Comments parameter, because no tokens are created here; the
			// expression-or-keyword choice is wrapped as given.
			return this.CreateNullOrLiteral(nullOrLiteral);
		}
		[ExcludeFromCodeCoverage()]
		internal OraNullOrLiteral CreateNullOrLiteral(Choice<SqlExpr, SqlKeyword> nullOrLiteral)
		{
			return new OraNullOrLiteral(nullOrLiteral);
		}

		[ExcludeFromCodeCoverage()]
		public OraOverFlow OverFlow(Zenletia.Common.AST.Sequence<SqlClause> segmentAttributeClause = default(Zenletia.Common.AST.Sequence<SqlClause>), Comments comments = default(Comments))
		{
			// Adds the OVERFLOW keyword. A null segment attribute list becomes an empty
			// single-type Sequence, which has no separator type, unlike the comma-separated lists
			// elsewhere in this class.
			return this.CreateOverFlow(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Overflow, comments), segmentAttributeClause ?? Zenletia.Common.AST.Sequence<SqlClause>.Empty);
		}
		[ExcludeFromCodeCoverage()]
		internal OraOverFlow CreateOverFlow(SqlKeyword overflow, Zenletia.Common.AST.Sequence<SqlClause> segmentAttributeClause)
		{
			return new OraOverFlow(overflow, segmentAttributeClause);
		}

		[ExcludeFromCodeCoverage()]
		public OraOverFlowStoreIn OverFlowStoreIn(OraStoreIn storeIn = default(OraStoreIn), Comments comments = default(Comments))
		{
			// The OVERFLOW keyword is the only token that carries the given comments. A default
			// store-in child built below is created without them.
			var overflow = SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Overflow, comments);
			var newStoreIn = storeIn;
			if (storeIn == null)
				newStoreIn = OraEmit.Instance.StoreIn();
			return this.CreateOverFlowStoreIn(overflow, newStoreIn);
		}
		[ExcludeFromCodeCoverage()]
		internal OraOverFlowStoreIn CreateOverFlowStoreIn(SqlKeyword overflow, OraStoreIn storeIn)
		{
			return new OraOverFlowStoreIn(overflow, storeIn);
		}

		[ExcludeFromCodeCoverage()]
		public OraPartitionByInterval PartitionByInterval(SqlExpr expr, OraStoreIn store = default(OraStoreIn), Comments comments = default(Comments))
		{
			// The interval expression is required and is placed between INTERVAL, Lpar and Rpar,
			// all of which carry the same comments. The STORE IN part is optional.
			return this.CreatePartitionByInterval(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Interval, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), expr, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), Option.New<OraStoreIn>(store));
		}
		[ExcludeFromCodeCoverage()]
		internal OraPartitionByInterval CreatePartitionByInterval(SqlKeyword interval, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar, Option<OraStoreIn> store)
		{
			return new OraPartitionByInterval(interval, lpar, expr, rpar, store);
		}

		[ExcludeFromCodeCoverage()]
		public OraPartitionByRange PartitionByRange(SqlNameList columns = default(SqlNameList), OraPartitionByInterval interval = default(OraPartitionByInterval), Comments comments = default(Comments))
		{
			// PARTITION comes from OraEmit's keyword set, while BY, RANGE and the parentheses come
			// from SqlEmit. A null column list becomes SqlEmit.Instance.NameList(null), and the
			// interval part is optional.
			return this.CreatePartitionByRange(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Partition, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Range, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), columns ?? SqlEmit.Instance.NameList(null), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), Option.New<OraPartitionByInterval>(interval));
		}
		[ExcludeFromCodeCoverage()]
		internal OraPartitionByRange CreatePartitionByRange(OraKeyword partition, SqlKeyword by, SqlKeyword range, SqlPunctuator lpar, SqlNameList columns, SqlPunctuator rpar, Option<OraPartitionByInterval> interval)
		{
			// The argument order must follow the token order PARTITION BY RANGE ( columns )
			// interval, because the constructor takes the parts positionally.
			return new OraPartitionByRange(partition, by, range, lpar, columns, rpar, interval);
		}

		[ExcludeFromCodeCoverage()]
		public OraRangePartitionDesc RangePartitionDesc(SqlName partitionName = default(SqlName), OraRangeValuesClause rangeValuesClause = default(OraRangeValuesClause), OraTablePartitionDescription tablePartitionDesc = default(OraTablePartitionDescription), OraPartitionDescOptions rangePartitionDescOptions = default(OraPartitionDescOptions), Comments comments = default(Comments))
		{
			// The PARTITION keyword is created first and is the only token here that receives the
			// comments.
			var partition = SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments);
			var newPartitionName = Option.New<SqlName>(partitionName);
			var newValuesClause = rangeValuesClause;
			if (rangeValuesClause == null)
				newValuesClause = OraEmit.Instance.RangeValuesClause();
			return this.CreateRangePartitionDesc(partition, newPartitionName, newValuesClause, Option.New<OraTablePartitionDescription>(tablePartitionDesc), Option.New<OraPartitionDescOptions>(rangePartitionDescOptions));
		}
		[ExcludeFromCodeCoverage()]
		internal OraRangePartitionDesc CreateRangePartitionDesc(SqlKeyword partition, Option<SqlName> partitionName, OraRangeValuesClause rangeValuesClause, Option<OraTablePartitionDescription> tablePartitionDesc, Option<OraPartitionDescOptions> rangePartitionDescOptions)
		{
			return new OraRangePartitionDesc(partition, partitionName, rangeValuesClause, tablePartitionDesc, rangePartitionDescOptions);
		}

		[ExcludeFromCodeCoverage()]
		public OraPartitionDescOptions PartitionDescOptions(Choice<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity> rangePartitionDescOptions)
		{
			// Wraps a choice between a subpartition sequence and a hash subpartition count. No
			// tokens or comments are involved.
			return this.CreatePartitionDescOptions(rangePartitionDescOptions);
		}
		[ExcludeFromCodeCoverage()]
		internal OraPartitionDescOptions CreatePartitionDescOptions(Choice<OraSubpartitionSequenceOptions, OraHashSubpartsByQuantity> rangePartitionDescOptions)
		{
			return new OraPartitionDescOptions(rangePartitionDescOptions);
		}

		[ExcludeFromCodeCoverage()]
		public OraReadOnlyClause ReadOnlyClause(OraOnlyOrWriteKeyword onlyOrWriteKeyword, Comments comments = default(Comments))
		{
			// Only the READ keyword is created here; the caller supplies the ONLY or WRITE keyword
			// that follows it.
			return this.CreateReadOnlyClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Read, comments), onlyOrWriteKeyword);
		}
		[ExcludeFromCodeCoverage()]
		internal OraReadOnlyClause CreateReadOnlyClause(SqlKeyword read, OraOnlyOrWriteKeyword onlyOrWriteKeyword)
		{
			return new OraReadOnlyClause(read, onlyOrWriteKeyword);
		}

		[ExcludeFromCodeCoverage()]
		public OraReferencePartitioning ReferencePartitioning(SqlName constraintName, OraReferencePartitioningDescSequence referencePartitioningDescSequence = default(OraReferencePartitioningDescSequence), Comments comments = default(Comments))
		{
			// The constraint name is required and is placed between the parentheses after
			// PARTITION BY REFERENCE. The list of partition descriptions that may follow is
			// optional.
			return this.CreateReferencePartitioning(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Partition, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Reference, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), constraintName, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), Option.New<OraReferencePartitioningDescSequence>(referencePartitioningDescSequence));
		}
		[ExcludeFromCodeCoverage()]
		internal OraReferencePartitioning CreateReferencePartitioning(OraKeyword partition, SqlKeyword by, SqlKeyword reference, SqlPunctuator lpar, SqlName constraintName, SqlPunctuator rpar, Option<OraReferencePartitioningDescSequence> referencePartitioningDescSequence)
		{
			return new OraReferencePartitioning(partition, by, reference, lpar, constraintName, rpar, referencePartitioningDescSequence);
		}

		[ExcludeFromCodeCoverage()]
		public OraReferencePartitioningDesc ReferencePartitioningDesc(SqlName partitionName = default(SqlName), OraTablePartitionDescription tablePartitionDescription = default(OraTablePartitionDescription), Comments comments = default(Comments))
		{
			// Only PARTITION is created here, using the Oracle keyword type; the partition name
			// and description are both optional.
			return this.CreateReferencePartitioningDesc(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Partition, comments), Option.New<SqlName>(partitionName), Option.New<OraTablePartitionDescription>(tablePartitionDescription));
		}
		[ExcludeFromCodeCoverage()]
		internal OraReferencePartitioningDesc CreateReferencePartitioningDesc(OraKeyword partition, Option<SqlName> partitionName, Option<OraTablePartitionDescription> tablePartitionDescription)
		{
			return new OraReferencePartitioningDesc(partition, partitionName, tablePartitionDescription);
		}

		[ExcludeFromCodeCoverage()]
		public OraReferencePartitioningDescSequence ReferencePartitioningDescSequence(Zenletia.Common.AST.Sequence<OraReferencePartitioningDesc, SqlComma> partitioningDescSequence = default(Zenletia.Common.AST.Sequence<OraReferencePartitioningDesc, SqlComma>), Comments comments = default(Comments))
		{
			// A null description list becomes Sequence.Empty, so omitting it still yields an empty
			// pair of parentheses.
			return this.CreateReferencePartitioningDescSequence(SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), partitioningDescSequence ?? Zenletia.Common.AST.Sequence<OraReferencePartitioningDesc, SqlComma>.Empty, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}
		[ExcludeFromCodeCoverage()]
		internal OraReferencePartitioningDescSequence CreateReferencePartitioningDescSequence(SqlPunctuator lpar, Zenletia.Common.AST.Sequence<OraReferencePartitioningDesc, SqlComma> partitioningDescSequence, SqlPunctuator rpar)
		{
			return new OraReferencePartitioningDescSequence(lpar, partitioningDescSequence, rpar);
		}

		[ExcludeFromCodeCoverage()]
		public OraStoreIn StoreIn(SqlNameList tablespaces = default(SqlNameList), Comments comments = default(Comments))
		{
			// A null tablespace list becomes SqlEmit.Instance.NameList(null), which is the form
			// OverFlowStoreIn relies on when it builds a default STORE IN.
			return this.CreateStoreIn(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Store, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), tablespaces ?? SqlEmit.Instance.NameList(null), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}
		[ExcludeFromCodeCoverage()]
		internal OraStoreIn CreateStoreIn(OraKeyword store, SqlKeyword @in, SqlPunctuator lpar, SqlNameList tablespaces, SqlPunctuator rpar)
		{
			// The parameter is written @in because in is a C# keyword; it holds the IN keyword
			// token.
			return new OraStoreIn(store, @in, lpar, tablespaces, rpar);
		}

		[ExcludeFromCodeCoverage()]
		public OraSystemPartitioning SystemPartitioning(Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantity, Comments comments = default(Comments))
		{
			// Adds PARTITION BY SYSTEM ahead of the caller's choice between an explicit partition
			// list and a partition count. The comments go to all three keywords.
			return this.CreateSystemPartitioning(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Partition, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.System, comments), individualHashPartitionsOrHashPartitionsByQuantity);
		}
		[ExcludeFromCodeCoverage()]
		internal OraSystemPartitioning CreateSystemPartitioning(OraKeyword partition, SqlKeyword by, SqlKeyword system, Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantity)
		{
			return new OraSystemPartitioning(partition, by, system, individualHashPartitionsOrHashPartitionsByQuantity);
		}

		[ExcludeFromCodeCoverage()]
		public OraTableOrIndexCompression TableOrIndexCompression(Choice<OraTableCompression, OraIndexCompression> tableOrIndexCompression)
		{
			// Wraps a choice between table compression and index compression. It takes no comments
			// and creates no tokens.
			return this.CreateTableOrIndexCompression(tableOrIndexCompression);
		}
		[ExcludeFromCodeCoverage()]
		internal OraTableOrIndexCompression CreateTableOrIndexCompression(Choice<OraTableCompression, OraIndexCompression> tableOrIndexCompression)
		{
			return new OraTableOrIndexCompression(tableOrIndexCompression);
		}

		[ExcludeFromCodeCoverage()]
		public OraTableOrPrefixCompression TableOrPrefixCompression(Choice<OraTableCompression, OraPrefixCompression> tableOrPrefixCompression)
		{
			// Mirrors TableOrIndexCompression, except that the second alternative is prefix
			// compression.
			return this.CreateTableOrPrefixCompression(tableOrPrefixCompression);
		}
		[ExcludeFromCodeCoverage()]
		internal OraTableOrPrefixCompression CreateTableOrPrefixCompression(Choice<OraTableCompression, OraPrefixCompression> tableOrPrefixCompression)
		{
			return new OraTableOrPrefixCompression(tableOrPrefixCompression);
		}
		#endregion
	}
}
