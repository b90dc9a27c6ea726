/*
 * Builds GP-dialect SQL syntax tree nodes from parts supplied by the caller, through one shared
 * instance. Each public builder creates the fixed keyword and punctuator tokens of its construct
 * and fills omitted parts with empty sequences, wrapped options or default sub-nodes. It then
 * hands everything, in the node's own child order, to an internal Create method that only calls
 * the node constructor. ANSI tokens come from SqlEmit.Instance, PostgreSQL tokens from
 * PgEmit.Instance, and dialect tokens from this class's atom methods, which attach emit metadata
 * from GPLanguageServices.Instance. Building the shared instance also installs the factory that
 * supplies comma separators.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using System;
using System.Collections.Immutable;
using System.CodeDom.Compiler;
using System.Threading;
using System.Diagnostics.CodeAnalysis;
using ZenletiaEmit = Zenletia.Common.AST.Emit;

namespace Miberia.GP.Sql.Ast
{
	/// <summary>
	/// Subclass of Emit with a private constructor, so the static Instance field holds the only
	/// instance; the builders keep no state of their own beyond the default-flag fields below.
	/// </summary>
	public class GPEmit: Emit
	{
		/// <summary>
		/// Fallbacks for the nullable bool arguments, one per optional keyword or punctuator: a
		/// builder uses the argument when one is given and this field when it is null. The fields
		/// are private and nothing in the class assigns them, so they keep false and an omitted
		/// flag leaves its token out.
		/// </summary>
		private bool alterTableSetEncodingDefaultDefaultValue;
		/// <summary>
		/// Read by AddPartition when its default argument is null; it decides whether DEFAULT sits
		/// between ADD and PARTITION.
		/// </summary>
		private bool addPartitionDefaultDefaultValue;
		private bool dropPartitionDefaultDefaultValue;
		/// <summary>
		/// DropPartition has two independent flags; this one governs the trailing CASCADE, while
		/// the field above governs DEFAULT.
		/// </summary>
		private bool dropPartitionCascadeDefaultValue;
		private bool exchangePartitionDefaultDefaultValue;
		private bool renamePartitionDefaultDefaultValue;
		private bool truncatePartitionDefaultDefaultValue;
		private bool copyNewLineOptionAasDefaultValue;
		private bool formatOptionsWithLiteralAasDefaultValue;
		/// <summary>
		/// Governs the dialect WEB keyword in CreateExternalTableStart, so its empty branch is
		/// Option&lt;GPKeyword&gt; rather than Option&lt;SqlKeyword&gt;.
		/// </summary>
		private bool createExternalTableStartWebDefaultValue;
		private bool externalTableSegmentRejectPersistentlyDefaultValue;
		/// <summary>
		/// Governs the leading comma of AfterPartitionColumnBody; it is a punctuator flag, not a
		/// keyword flag.
		/// </summary>
		private bool afterPartitionColumnBodyCommaDefaultValue;
		private bool cursorPropertiesBinaryDefaultValue;
		private bool dropExternalTableStatementWebDefaultValue;
		/// <summary>
		/// Read by Stat: with semicolon omitted and this field false, the statement node gets no
		/// trailing semicolon.
		/// </summary>
		private bool statSemicolonDefaultValue;
		/// <summary>
		/// LockTable reads this field and the next two, one per optional keyword of the LOCK
		/// statement.
		/// </summary>
		private bool lockTableTableDefaultValue;
		private bool lockTableOnlyDefaultValue;
		private bool lockTableNowaitDefaultValue;

		// AlterExternalTable Methods
		[ExcludeFromCodeCoverage]
		public GPAlterExternalTable AlterExternalTable(SqlName tableName, Sequence<SqlAlterTableAction, SqlComma> alterTableAction = null, Comments comments = default(Comments))
		{
			// Builds ALTER EXTERNAL TABLE, the name and the actions. Each of the three keywords
			// receives the same comments value, and a null action list becomes the empty
			// comma-separated sequence, so the node never holds null there.
			return this.CreateAlterExternalTable(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.External, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments),
				tableName,
				alterTableAction ?? Sequence<SqlAlterTableAction, SqlComma>.Empty);
		}

		/// <summary>
		/// Only forwards its arguments unchanged to the constructor; token creation and null
		/// substitution happen in the public builder above, and this pattern repeats for every
		/// Create method below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPAlterExternalTable CreateAlterExternalTable(SqlKeyword alter, SqlKeyword external, SqlKeyword table, SqlName tableName, Sequence<SqlAlterTableAction, SqlComma> alterTableAction)
		{
			return new GPAlterExternalTable(alter, external, table, tableName, alterTableAction);
		}

		// AlterPartition Methods
		[ExcludeFromCodeCoverage]
		public GPAlterPartition AlterPartition(Sequence<GPAlterPartitionChoiceValue> seqValue = null, Comments comments = default(Comments))
		{
			// ALTER PARTITION followed by a chain of partition selectors; a null chain becomes an
			// empty unseparated Sequence, unlike the comma-separated lists elsewhere in this
			// class.
			return this.CreateAlterPartition(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
				seqValue ?? Sequence<GPAlterPartitionChoiceValue>.Empty);
		}

		[ExcludeFromCodeCoverage]
		internal GPAlterPartition CreateAlterPartition(SqlKeyword alter, SqlKeyword partition, Sequence<GPAlterPartitionChoiceValue> seqValue)
		{
			return new GPAlterPartition(alter, partition, seqValue);
		}

		// AlterPartitionChoiceValue Methods
		[ExcludeFromCodeCoverage]
		public GPAlterPartitionChoiceValue AlterPartitionChoiceValue(Zenletia.Common.AST.Choice<GPForExpr, SqlName> value)
		{
			// Wraps a two-way Choice, either a FOR (...) selector built by ForExpr or a plain
			// name; no tokens are added because the chosen child carries its own.
			return this.CreateAlterPartitionChoiceValue(value);
		}

		[ExcludeFromCodeCoverage]
		internal GPAlterPartitionChoiceValue CreateAlterPartitionChoiceValue(Zenletia.Common.AST.Choice<GPForExpr, SqlName> value)
		{
			return new GPAlterPartitionChoiceValue(value);
		}

		// AlterProtocol Methods
		[ExcludeFromCodeCoverage]
		public GPAlterProtocol AlterProtocol(SqlName name, ISqlAlterStatementAction action, Comments comments = default(Comments))
		{
			// Mixes token sources: ALTER comes from the ANSI emitter, while PROTOCOL is a dialect
			// keyword from this class's Keyword method. The action is passed through with no null
			// substitution.
			return this.CreateAlterProtocol(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
				Keyword(Miberia.GP.Sql.Ast.Keyword.Protocol, comments),
				name,
				action);
		}

		[ExcludeFromCodeCoverage]
		internal GPAlterProtocol CreateAlterProtocol(SqlKeyword alter, GPKeyword protocol, SqlName name, ISqlAlterStatementAction action)
		{
			return new GPAlterProtocol(alter, protocol, name, action);
		}

		// AlterTableAlterPartition Methods
		[ExcludeFromCodeCoverage]
		public GPAlterTableAlterPartition AlterTableAlterPartition(GPPartitionAction action, GPAlterPartition alterPartition = null)
		{
			// The required action comes first in the parameters so that the optional ALTER
			// PARTITION chain can default to null; the arguments are then swapped into the node's
			// order, where the optional prefix comes first.
			return this.CreateAlterTableAlterPartition(Option.New(alterPartition), action);
		}

		/// <summary>
		/// The parameter order here is the node's order, the reverse of the public builder's, so
		/// callers of this internal method must pass the optional prefix first.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPAlterTableAlterPartition CreateAlterTableAlterPartition(Option<GPAlterPartition> alterPartition, GPPartitionAction action)
		{
			return new GPAlterTableAlterPartition(alterPartition, action);
		}

		// AlterTableSetEncoding Methods
		[ExcludeFromCodeCoverage]
		public GPAlterTableSetEncoding AlterTableSetEncoding(bool? @default = null, GPEncoding encoding = null, Comments comments = default(Comments))
		{
			// Worked case: AlterTableSetEncoding() with no arguments gives SET, no DEFAULT because
			// the fallback field is false, and Encoding(null), which is ENCODING ( ) with an empty
			// parameter list. That fallback encoding is built with default comments, not the ones
			// passed here. Passing default: true puts DEFAULT between SET and the encoding.
			return this.CreateAlterTableSetEncoding(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
				((@default ?? this.alterTableSetEncodingDefaultDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments) : Option<SqlKeyword>.Empty),
				encoding ?? Encoding(null));
		}

		/// <summary>
		/// The DEFAULT keyword arrives already resolved to an Option, so the flag logic lives only
		/// in the public builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPAlterTableSetEncoding CreateAlterTableSetEncoding(SqlKeyword set, Option<SqlKeyword> @default, GPEncoding encoding)
		{
			return new GPAlterTableSetEncoding(set, @default, encoding);
		}

		//AlterTableSetWith Methods
		[ExcludeFromCodeCoverage]
		public GPAlterTableSetWith AlterTableSetWith(PgWithClause withClause = null, GPDistributed distributed = null, Comments comments = default(Comments))
		{
			// The WITH clause and the distribution clause are both optional and wrapped
			// independently, so a bare SET with neither clause is accepted here.
			return this.CreateAlterTableSetWith(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
				Option.New(withClause),
				Option.New(distributed));
		}
		[ExcludeFromCodeCoverage]
		internal GPAlterTableSetWith CreateAlterTableSetWith(SqlKeyword set, Option<PgWithClause> withClause, Option<GPDistributed> distributed)
		{
			return new GPAlterTableSetWith(set, withClause, distributed);
		}


		// AddPartition Methods
		[ExcludeFromCodeCoverage]
		public GPAddPartition AddPartition(bool? @default = null, SqlName name = null, GPPartitionElement partitionElement = null, GPSubpartitionElements subpartitionSpec = null, Comments comments = default(Comments))
		{
			// ADD [DEFAULT] PARTITION with an optional name, element and subpartition spec. An
			// explicit true or false decides DEFAULT; null falls back to
			// addPartitionDefaultDefaultValue. Each of the three optional parts is wrapped
			// separately, so any combination can be built, and none is checked against the others.
			return this.CreateAddPartition(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments),
				((@default ?? this.addPartitionDefaultDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments) : Option<SqlKeyword>.Empty),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
				Option.New(name),
				Option.New(partitionElement),
				Option.New(subpartitionSpec));
		}

		/// <summary>
		/// Receives six children in source order: ADD, optional DEFAULT, PARTITION, then the three
		/// optional parts.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPAddPartition CreateAddPartition(SqlKeyword add, Option<SqlKeyword> @default, SqlKeyword partition, Option<SqlName> name, Option<GPPartitionElement> partitionElement, Option<GPSubpartitionElements> subpartitionSpec)
		{
			return new GPAddPartition(add, @default, partition, name, partitionElement, subpartitionSpec);
		}

		// AlterDefaultPartition Methods
		[ExcludeFromCodeCoverage]
		public GPAlterDefaultPartition AlterDefaultPartition(Comments comments = default(Comments))
		{
			// The fixed three-keyword node ALTER DEFAULT PARTITION; it has no variable parts, and
			// all three tokens share the comments.
			return this.CreateAlterDefaultPartition(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPAlterDefaultPartition CreateAlterDefaultPartition(SqlKeyword alter, SqlKeyword @default, SqlKeyword partition)
		{
			return new GPAlterDefaultPartition(alter, @default, partition);
		}

		// DropPartition Methods
		[ExcludeFromCodeCoverage]
		public GPDropPartition DropPartition(bool? @default = null, SqlIfNotExists ifExists = null, GPAlterPartitionChoiceValue value = null, bool? cascade = null, Comments comments = default(Comments))
		{
			// Example: DropPartition(cascade: true) yields DROP, no DEFAULT, PARTITION, the
			// wrapped if-exists and selector, and a trailing CASCADE. The default and cascade
			// flags resolve separately against their own fallback fields. The if-exists parameter
			// is typed SqlIfNotExists.
			return this.CreateDropPartition(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments),
				((@default ?? this.dropPartitionDefaultDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments) : Option<SqlKeyword>.Empty),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
				Option.New(ifExists),
				Option.New(value),
				((cascade ?? this.dropPartitionCascadeDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cascade, comments) : Option<SqlKeyword>.Empty));
		}

		/// <summary>
		/// The order here is DROP, DEFAULT, PARTITION, if-exists, selector, CASCADE, which is the
		/// order the tokens appear in the statement.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPDropPartition CreateDropPartition(SqlKeyword drop, Option<SqlKeyword> @default, SqlKeyword partition, Option<SqlIfNotExists> ifExists, Option<GPAlterPartitionChoiceValue> value, Option<SqlKeyword> cascade)
		{
			return new GPDropPartition(drop, @default, partition, ifExists, value, cascade);
		}

		// ExchangePartition Methods
		[ExcludeFromCodeCoverage]
		public GPExchangePartition ExchangePartition(SqlName tableName, bool? @default = null, GPAlterPartitionChoiceValue value = null, GPWithWithoutValidation withWithout = null, Comments comments = default(Comments))
		{
			// EXCHANGE is the dialect keyword and the rest are ANSI. The table name is required
			// and so leads the parameter list, yet the node receives it after WITH TABLE; the
			// optional WITH or WITHOUT VALIDATION clause closes the node.
			return this.CreateExchangePartition(
				Keyword(Miberia.GP.Sql.Ast.Keyword.Exchange, comments),
				((@default ?? this.exchangePartitionDefaultDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments) : Option<SqlKeyword>.Empty),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
				Option.New(value),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments),
				tableName,
				Option.New(withWithout));
		}

		/// <summary>
		/// Eight children in statement order; the table name sits seventh, after the WITH and TABLE
		/// keywords.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPExchangePartition CreateExchangePartition(GPKeyword exchange, Option<SqlKeyword> @default, SqlKeyword partition, Option<GPAlterPartitionChoiceValue> value, SqlKeyword with, SqlKeyword table, SqlName tableName, Option<GPWithWithoutValidation> withWithout)
		{
			return new GPExchangePartition(exchange, @default, partition, value, with, table, tableName, withWithout);
		}

		// RenamePartition Methods
		[ExcludeFromCodeCoverage]
		public GPRenamePartition RenamePartition(SqlName newName, bool? @default = null, GPAlterPartitionChoiceValue value = null, Comments comments = default(Comments))
		{
			// newName is required, so it leads the parameters, but in the node it follows TO at
			// the end. Example: RenamePartition(n) gives RENAME PARTITION TO n with no DEFAULT and
			// an empty selector option.
			return this.CreateRenamePartition(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rename, comments),
				((@default ?? this.renamePartitionDefaultDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments) : Option<SqlKeyword>.Empty),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
				Option.New(value),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments),
				newName);
		}

		/// <summary>
		/// TO is passed as its own token between the optional selector and the new name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPRenamePartition CreateRenamePartition(SqlKeyword rename, Option<SqlKeyword> @default, SqlKeyword partition, Option<GPAlterPartitionChoiceValue> value, SqlKeyword to, SqlName newName)
		{
			return new GPRenamePartition(rename, @default, partition, value, to, newName);
		}

		// SetSubpartition Methods
		[ExcludeFromCodeCoverage]
		public GPSetSubpartition SetSubpartition(GPSubpartitionElements subpartitionSpec = null, Comments comments = default(Comments))
		{
			// A null spec is replaced by SubpartitionElements(null), an empty parenthesized list,
			// so SET SUBPARTITION TEMPLATE always carries a spec node. SUBPARTITION is a dialect
			// keyword and TEMPLATE an ANSI one.
			return this.CreateSetSubpartition(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
				Keyword(Miberia.GP.Sql.Ast.Keyword.Subpartition, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Template, comments),
				subpartitionSpec ?? SubpartitionElements(null));
		}

		[ExcludeFromCodeCoverage]
		internal GPSetSubpartition CreateSetSubpartition(SqlKeyword set, GPKeyword subpartition, SqlKeyword template, GPSubpartitionElements subpartitionSpec)
		{
			return new GPSetSubpartition(set, subpartition, template, subpartitionSpec);
		}

		// SplitDefaultPartition Methods
		[ExcludeFromCodeCoverage]
		public GPSplitDefaultPartition SplitDefaultPartition(GPAtValue at = null, GPStartOrEndPartitionElement start = null, GPStartOrEndPartitionElement end = null, GPIntoPartition intoPartition = null, Comments comments = default(Comments))
		{
			// Every part after SPLIT DEFAULT PARTITION is optional and wrapped on its own: the AT
			// value, the START and END bounds and the INTO clause. This method does not check
			// which combinations make sense together.
			return this.CreateSplitDefaultPartition(
				Keyword(Miberia.GP.Sql.Ast.Keyword.Split, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
				Option.New(at),
				Option.New(start),
				Option.New(end),
				Option.New(intoPartition));
		}

		[ExcludeFromCodeCoverage]
		internal GPSplitDefaultPartition CreateSplitDefaultPartition(GPKeyword split, SqlKeyword @default, SqlKeyword partition, Option<GPAtValue> at, Option<GPStartOrEndPartitionElement> start, Option<GPStartOrEndPartitionElement> end, Option<GPIntoPartition> intoPartition)
		{
			return new GPSplitDefaultPartition(split, @default, partition, at, start, end, intoPartition);
		}

		// SplitPartition Methods
		[ExcludeFromCodeCoverage]
		public GPSplitPartition SplitPartition(GPAlterPartitionChoiceValue value, GPAtValue atValue = null, GPIntoPartition intoPartition = null, Comments comments = default(Comments))
		{
			// The selector is required. A missing AT value is replaced by AtValue(null), which
			// itself falls back to an empty parenthesized expression, so the node always holds an
			// AT clause while INTO stays optional.
			return this.CreateSplitPartition(
				Keyword(Miberia.GP.Sql.Ast.Keyword.Split, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
				value,
				atValue ?? AtValue(null),
				Option.New(intoPartition));
		}

		[ExcludeFromCodeCoverage]
		internal GPSplitPartition CreateSplitPartition(GPKeyword split, SqlKeyword partition, GPAlterPartitionChoiceValue value, GPAtValue atValue, Option<GPIntoPartition> intoPartition)
		{
			return new GPSplitPartition(split, partition, value, atValue, intoPartition);
		}

		// TruncatePartition Methods
		[ExcludeFromCodeCoverage]
		public GPTruncatePartition TruncatePartition(bool? @default = null, GPAlterPartitionChoiceValue value = null, Comments comments = default(Comments))
		{
			// TRUNCATE [DEFAULT] PARTITION with an optional selector; DEFAULT falls back to
			// truncatePartitionDefaultDefaultValue.
			return this.CreateTruncatePartition(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Truncate, comments),
				((@default ?? this.truncatePartitionDefaultDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments) : Option<SqlKeyword>.Empty),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
				Option.New(value));
		}

		/// <summary>
		/// As with the other partition actions, DEFAULT arrives between the leading keyword and
		/// PARTITION.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPTruncatePartition CreateTruncatePartition(SqlKeyword truncate, Option<SqlKeyword> @default, SqlKeyword partition, Option<GPAlterPartitionChoiceValue> value)
		{
			return new GPTruncatePartition(truncate, @default, partition, value);
		}

		// AnalyzeRootPartitionOption Methods
		[ExcludeFromCodeCoverage]
		public GPAnalyzeRootPartitionOption AnalyzeRootPartitionOption(Zenletia.Common.AST.Choice<SqlKeyword, SqlName> allOrName, SqlColumnNameList columns = null, Comments comments = default(Comments))
		{
			// ROOTPARTITION followed by the allOrName Choice, either a keyword or a name, then an
			// optional column list; the choice is passed through as is.
			return this.CreateAnalyzeRootPartitionOption(
				Keyword(Miberia.GP.Sql.Ast.Keyword.Rootpartition, comments),
				allOrName,
				Option.New(columns));
		}

		[ExcludeFromCodeCoverage]
		internal GPAnalyzeRootPartitionOption CreateAnalyzeRootPartitionOption(GPKeyword rootpartition, Zenletia.Common.AST.Choice<SqlKeyword, SqlName> allOrName, Option<SqlColumnNameList> columns)
		{
			return new GPAnalyzeRootPartitionOption(rootpartition, allOrName, columns);
		}

		// CommentOnResource Methods
		[ExcludeFromCodeCoverage]
		public GPCommentOnResource CommentOnResource(GPGroupQueueKeyword keyword, SqlName objectName, Comments comments = default(Comments))
		{
			// RESOURCE, then the caller-built group-or-queue keyword, then the object name; only
			// RESOURCE is created here.
			return this.CreateCommentOnResource(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Resource, comments),
				keyword,
				objectName);
		}

		[ExcludeFromCodeCoverage]
		internal GPCommentOnResource CreateCommentOnResource(SqlKeyword resource, GPGroupQueueKeyword keyword, SqlName objectName)
		{
			return new GPCommentOnResource(resource, keyword, objectName);
		}

		//COPY OPTIONS
		[ExcludeFromCodeCoverage]
		public GPCopyWithIgnoreExternal CopyWithIgnoreExternal(Comments comments = default(Comments))
		{
			// IGNORE EXTERNAL PARTITIONS as three ANSI keywords with no variable parts.
			return this.CreateCopyWithIgnoreExternal(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Ignore, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.External, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partitions, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPCopyWithIgnoreExternal CreateCopyWithIgnoreExternal(SqlKeyword ignore, SqlKeyword external, SqlKeyword partitions)
		{
			return new GPCopyWithIgnoreExternal(ignore, external, partitions);
		}

		[ExcludeFromCodeCoverage]
		public GPCopyWithOids CopyWithOids(SqlLiteralExpr value = null, Comments comments = default(Comments))
		{
			// OIDS comes from the PostgreSQL emitter; the literal value after it is optional.
			return this.CreateCopyWithOids(
				PgEmit.Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Oids, comments),
				Option.New(value));
		}

		[ExcludeFromCodeCoverage]
		internal GPCopyWithOids CreateCopyWithOids(PgKeyword oids, Option<SqlLiteralExpr> value)
		{
			return new GPCopyWithOids(oids, value);
		}

		[ExcludeFromCodeCoverage]
		public GPCopyNewLineOption CopyNewLineOption(bool? aas = null, SqlExpr value = null, Comments comments = default(Comments))
		{
			// NEWLINE, then an optional Aas keyword decided by aas or
			// copyNewLineOptionAasDefaultValue, then an optional value expression.
			return this.CreateCopyNewLineOption(
				Keyword(Miberia.GP.Sql.Ast.Keyword.Newline, comments),
				((aas ?? this.copyNewLineOptionAasDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty),
				Option.New(value));
		}

		[ExcludeFromCodeCoverage]
		internal GPCopyNewLineOption CreateCopyNewLineOption(GPKeyword newline, Option<SqlKeyword> aas, Option<SqlExpr> value)
		{
			return new GPCopyNewLineOption(newline, aas, value);
		}

		[ExcludeFromCodeCoverage]
		public GPCopyOnSegmentOption CopyOnSegmentOption(Comments comments = default(Comments))
		{
			// ON SEGMENT; ON comes from the ANSI emitter and SEGMENT from this class.
			return this.CreateCopyOnSegmentOption(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
				Keyword(Miberia.GP.Sql.Ast.Keyword.Segment, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPCopyOnSegmentOption CreateCopyOnSegmentOption(SqlKeyword on, GPKeyword segment)
		{
			return new GPCopyOnSegmentOption(on, segment);
		}

		//Exec_on_all_segment
		[ExcludeFromCodeCoverage]
		public GPDescribeFunction DescribeFunction(SqlName describeFunctionName, Comments comments = default(Comments))
		{
			// Builds DESCRIBE = name; the equals sign is the ANSI Equal operator token, not a
			// punctuator.
			return this.CreateDescribeFunction(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Describe, comments),
				SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments),
				describeFunctionName);
		}

		[ExcludeFromCodeCoverage]
		internal GPDescribeFunction CreateDescribeFunction(SqlKeyword describe, SqlOperator equal, SqlName describeFunctionName)
		{
			return new GPDescribeFunction(describe, equal, describeFunctionName);
		}

		[ExcludeFromCodeCoverage]
		public GPExecuteOnAllSegments ExecuteOnAllSegments(Comments comments = default(Comments))
		{
			// EXECUTE ON ALL SEGMENTS, where only SEGMENTS is a dialect keyword.
			return this.CreateExecuteOnAllSegments(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Execute, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments),
				Keyword(Miberia.GP.Sql.Ast.Keyword.Segments, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPExecuteOnAllSegments CreateExecuteOnAllSegments(SqlKeyword execute, SqlKeyword on, SqlKeyword all, GPKeyword segments)
		{
			return new GPExecuteOnAllSegments(execute, on, all, segments);
		}

		[ExcludeFromCodeCoverage]
		public GPExecuteOnOptions ExecuteOnOptions(GPExecuteOptionKeyword executeOptions, Comments comments = default(Comments))
		{
			// EXECUTE ON followed by a caller-built option keyword, one that ExecuteOptionKeyword
			// can produce.
			return this.CreateExecuteOnOptions(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Execute, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
				executeOptions);
		}

		[ExcludeFromCodeCoverage]
		internal GPExecuteOnOptions CreateExecuteOnOptions(SqlKeyword execute, SqlKeyword on, GPExecuteOptionKeyword executeOptions)
		{
			return new GPExecuteOnOptions(execute, on, executeOptions);
		}

		[ExcludeFromCodeCoverage]
		public GPWithDescribeFunctionClause WithDescribeFunctionClause(Sequence<GPDescribeFunction, SqlComma> describeFunction = null, Comments comments = default(Comments))
		{
			// WITH ( ... ) around a comma-separated list of DescribeFunction entries. A null list
			// still gives both parentheses, producing WITH ( ) with nothing inside.
			return this.CreateWithDescribeFunctionClause(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
				describeFunction ?? Sequence<GPDescribeFunction, SqlComma>.Empty,
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPWithDescribeFunctionClause CreateWithDescribeFunctionClause(SqlKeyword with, SqlPunctuator lpar, Sequence<GPDescribeFunction, SqlComma> describeFunction, SqlPunctuator rpar)
		{
			return new GPWithDescribeFunctionClause(with, lpar, describeFunction, rpar);
		}

		//ExecuteOnLocation
		[ExcludeFromCodeCoverage]
		public GPExecuteLocationAll ExecuteLocationAll(Comments comments = default(Comments))
		{
			// The ALL location is a single ANSI keyword.
			return this.CreateExecuteLocationAll(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPExecuteLocationAll CreateExecuteLocationAll(SqlKeyword all)
		{
			return new GPExecuteLocationAll(all);
		}

		[ExcludeFromCodeCoverage]
		public GPExecuteLocationHost ExecuteLocationHost(SqlExpr segmentHostName = null, Comments comments = default(Comments))
		{
			// HOST with an optional host-name expression.
			return this.CreateExecuteLocationHost(
				Keyword(Miberia.GP.Sql.Ast.Keyword.Host, comments),
				Option.New(segmentHostName));
		}

		[ExcludeFromCodeCoverage]
		internal GPExecuteLocationHost CreateExecuteLocationHost(GPKeyword host, Option<SqlExpr> segmentHostName)
		{
			return new GPExecuteLocationHost(host, segmentHostName);
		}

		[ExcludeFromCodeCoverage]
		public GPExecuteLocationMaster ExecuteLocationMaster(Comments comments = default(Comments))
		{
			// MASTER as a single dialect keyword.
			return this.CreateExecuteLocationMaster(
				Keyword(Miberia.GP.Sql.Ast.Keyword.Master, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPExecuteLocationMaster CreateExecuteLocationMaster(GPKeyword master)
		{
			return new GPExecuteLocationMaster(master);
		}

		[ExcludeFromCodeCoverage]
		public GPExecuteLocationNumberSegments ExecuteLocationNumberSegments(SqlLiteral numberSegments)
		{
			// No token of its own: the node wraps only the literal segment count.
			return this.CreateExecuteLocationNumberSegments(numberSegments);
		}

		[ExcludeFromCodeCoverage]
		internal GPExecuteLocationNumberSegments CreateExecuteLocationNumberSegments(SqlLiteral numberSegments)
		{
			return new GPExecuteLocationNumberSegments(numberSegments);
		}

		[ExcludeFromCodeCoverage]
		public GPExecuteLocationSegment ExecuteLocationSegment(SqlLiteral segmentId, Comments comments = default(Comments))
		{
			// SEGMENT followed by the required literal id.
			return this.CreateExecuteLocationSegment(
				Keyword(Miberia.GP.Sql.Ast.Keyword.Segment, comments),
				segmentId);
		}

		[ExcludeFromCodeCoverage]
		internal GPExecuteLocationSegment CreateExecuteLocationSegment(GPKeyword segment, SqlLiteral segmentId)
		{
			return new GPExecuteLocationSegment(segment, segmentId);
		}

		//ExternalTableOnOption
		[ExcludeFromCodeCoverage]
		public GPExternalTableOnOption ExternalTableOnOption(GPExternalTableExecuteLocationOption executeOnOption, Comments comments = default(Comments))
		{
			// ON before a caller-built execute-location node; the location node is passed through
			// unchanged.
			return this.CreateExternalTableOnOption(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
				executeOnOption);
		}

		[ExcludeFromCodeCoverage]
		internal GPExternalTableOnOption CreateExternalTableOnOption(SqlKeyword on, GPExternalTableExecuteLocationOption executeOnOption)
		{
			return new GPExternalTableOnOption(on, executeOnOption);
		}

		//FormatAsterisk
		[ExcludeFromCodeCoverage]
		public GPFormatAsterisk FormatAsterisk(Comments comments = default(Comments))
		{
			// The asterisk is represented by the ANSI Multiply operator token, since it is the
			// same character.
			return this.CreateFormatAsterisk(
				SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Multiply, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPFormatAsterisk CreateFormatAsterisk(SqlOperator multiply)
		{
			return new GPFormatAsterisk(multiply);
		}

		//Format_fill
		[ExcludeFromCodeCoverage]
		public GPFormatFill FormatFill(Comments comments = default(Comments))
		{
			// FILL MISSING FIELDS, three dialect keywords sharing the comments.
			return this.CreateFormatFill(
				Keyword(Miberia.GP.Sql.Ast.Keyword.Fill, comments),
				Keyword(Miberia.GP.Sql.Ast.Keyword.Missing, comments),
				Keyword(Miberia.GP.Sql.Ast.Keyword.Fields, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPFormatFill CreateFormatFill(GPKeyword fill, GPKeyword missing, GPKeyword fields)
		{
			return new GPFormatFill(fill, missing, fields);
		}

		[ExcludeFromCodeCoverage]
		public GPFormatForceNotNull FormatForceNotNull(SqlNotNullClause notNull = null, SqlNameList columnsNames = null, Comments comments = default(Comments))
		{
			// FORCE, then a NOT NULL clause, then a name list. Both fall back to ANSI defaults
			// built from null, NotNullClause(null) and NameList(null), so the node never holds
			// null even when the method is called with no arguments.
			return this.CreateFormatForceNotNull(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Force, comments),
				notNull ?? SqlEmit.Instance.NotNullClause(null),
				columnsNames ?? SqlEmit.Instance.NameList(null));
		}

		[ExcludeFromCodeCoverage]
		internal GPFormatForceNotNull CreateFormatForceNotNull(SqlKeyword force, SqlNotNullClause notNull, SqlNameList columnsNames)
		{
			return new GPFormatForceNotNull(force, notNull, columnsNames);
		}

		[ExcludeFromCodeCoverage]
		public GPFormatForceQuote FormatForceQuote(GPFormatNamesOrAsterisk namesOrExpr, Comments comments = default(Comments))
		{
			// FORCE QUOTE followed by the caller's names-or-asterisk node; FORCE is ANSI and QUOTE
			// is a dialect keyword.
			return this.CreateFormatForceQuote(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Force, comments),
				Keyword(Miberia.GP.Sql.Ast.Keyword.Quote, comments),
				namesOrExpr);
		}

		[ExcludeFromCodeCoverage]
		internal GPFormatForceQuote CreateFormatForceQuote(SqlKeyword force, GPKeyword quote, GPFormatNamesOrAsterisk namesOrExpr)
		{
			return new GPFormatForceQuote(force, quote, namesOrExpr);
		}

		[ExcludeFromCodeCoverage]
		public GPFormatFormatter FormatFormatter(SqlExpr expression)
		{
			// No tokens: the formatter node wraps one expression.
			return this.CreateFormatFormatter(expression);
		}

		[ExcludeFromCodeCoverage]
		internal GPFormatFormatter CreateFormatFormatter(SqlExpr expression)
		{
			return new GPFormatFormatter(expression);
		}

		//FormatHeader
		[ExcludeFromCodeCoverage]
		public GPFormatHeader FormatHeader(Comments comments = default(Comments))
		{
			// HEADER as a single dialect keyword.
			return this.CreateFormatHeader(
				Keyword(Miberia.GP.Sql.Ast.Keyword.Header, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPFormatHeader CreateFormatHeader(GPKeyword header)
		{
			return new GPFormatHeader(header);
		}

		//FormatNames
		[ExcludeFromCodeCoverage]
		public GPFormatNames FormatNames(SqlNameList names = null)
		{
			// A null list becomes NameList(null) from the ANSI emitter before CreateFormatNames
			// checks for a start token.
			return this.CreateFormatNames(names ?? SqlEmit.Instance.NameList(null));
		}

		/// <summary>
		/// Chooses between two constructors depending on whether the name list has a start token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPFormatNames CreateFormatNames(SqlNameList names)
		{
			// When GetStart returns null there is no first token to take a location from. In that
			// case the overload taking a LocationInfo by ref is used with a default value;
			// otherwise the one-argument constructor is used.
			if(names.GetStart() == null)
			{
				// The location must be a local variable because that constructor takes it by ref.
				LocationInfo location = default(LocationInfo);
				return new GPFormatNames(names, ref location);
			}
			return new GPFormatNames(names);
		}

		//FormatOptionsList
		[ExcludeFromCodeCoverage]
		public GPFormatOptionsList FormatOptionsList(Sequence<GPExternalTableFormatOption> list = null)
		{
			// Null becomes an empty Sequence, which CreateFormatOptionsList then routes to the
			// ref-location constructor.
			return this.CreateFormatOptionsList(
				list ?? Sequence<GPExternalTableFormatOption>.Empty);
		}

		[ExcludeFromCodeCoverage]
		internal GPFormatOptionsList CreateFormatOptionsList(Sequence<GPExternalTableFormatOption> list)
		{
			// An empty list has no element to supply a location, so a default LocationInfo is
			// passed by ref; a non-empty list uses the plain constructor.
			if(list.IsEmpty)
			{
				LocationInfo location = default(LocationInfo);
				return new GPFormatOptionsList(list, ref location);
			}
			return new GPFormatOptionsList(list);
		}

		[ExcludeFromCodeCoverage]
		public GPFormatOptionsWithLiteral FormatOptionsWithLiteral(GPFormatOptionsKeyword keywordOptions, SqlExpr literal, bool? aas = null, Comments comments = default(Comments))
		{
			// The literal is required but comes after Aas in the node: the keyword options, then
			// the optional Aas, then the literal.
			return this.CreateFormatOptionsWithLiteral(
				keywordOptions,
				((aas ?? this.formatOptionsWithLiteralAasDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty),
				literal);
		}

		[ExcludeFromCodeCoverage]
		internal GPFormatOptionsWithLiteral CreateFormatOptionsWithLiteral(GPFormatOptionsKeyword keywordOptions, Option<SqlKeyword> aas, SqlExpr literal)
		{
			return new GPFormatOptionsWithLiteral(keywordOptions, aas, literal);
		}

		[ExcludeFromCodeCoverage]
		public GPCreateExternalTableStart CreateExternalTableStart(SqlOrReplace orReplace = null, GPReadableWritableKeyword readableWritable = null, bool? web = null, SqlTableScope tableScope = null, SqlIfNotExists ifNotExists = null, Comments comments = default(Comments))
		{
			// CREATE, optional OR REPLACE, the optional readable-or-writable keyword, EXTERNAL,
			// optional WEB, optional scope, TABLE, then optional IF NOT EXISTS. WEB is a dialect
			// keyword, so its empty branch is Option<GPKeyword>.Empty. The other optional parts
			// are wrapped independently.
			return this.CreateCreateExternalTableStart(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments),
				Option.New(orReplace),
				Option.New(readableWritable),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.External, comments),
				((web ?? this.createExternalTableStartWebDefaultValue) ? Keyword(Miberia.GP.Sql.Ast.Keyword.Web, comments) : Option<GPKeyword>.Empty),
				Option.New(tableScope),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments),
				Option.New(ifNotExists));
		}

		/// <summary>
		/// Eight children in statement order; CREATE, EXTERNAL and TABLE are the only fixed ones.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPCreateExternalTableStart CreateCreateExternalTableStart(SqlKeyword create, Option<SqlOrReplace> orReplace, Option<GPReadableWritableKeyword> readableWritable, SqlKeyword external, Option<GPKeyword> web, Option<SqlTableScope> tableScope, SqlKeyword table, Option<SqlIfNotExists> ifNotExists)
		{
			return new GPCreateExternalTableStart(create, orReplace, readableWritable, external, web, tableScope, table, ifNotExists);
		}

		//ExternalTableEncoding
		[ExcludeFromCodeCoverage]
		public GPExternalTableEncoding ExternalTableEncoding(SqlExpr expression, Comments comments = default(Comments))
		{
			// ENCODING and one expression. This differs from Encoding, which builds a
			// parenthesized parameter list.
			return this.CreateExternalTableEncoding(
				Keyword(Miberia.GP.Sql.Ast.Keyword.Encoding, comments),
				expression);
		}

		[ExcludeFromCodeCoverage]
		internal GPExternalTableEncoding CreateExternalTableEncoding(GPKeyword encoding, SqlExpr expression)
		{
			return new GPExternalTableEncoding(encoding, expression);
		}

		//ExternalTableExecute
		[ExcludeFromCodeCoverage]
		public GPExternalTableExecute ExternalTableExecute(SqlExpr expression, Comments comments = default(Comments))
		{
			// EXECUTE followed by the command expression.
			return this.CreateExternalTableExecute(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Execute, comments),
				expression);
		}

		[ExcludeFromCodeCoverage]
		internal GPExternalTableExecute CreateExternalTableExecute(SqlKeyword execute, SqlExpr expression)
		{
			return new GPExternalTableExecute(execute, expression);
		}

		//ExternalTableFormat
		[ExcludeFromCodeCoverage]
		public GPExternalTableFormat ExternalTableFormat(SqlExpr expr, GPExternalTableFormatOptionList options = null, Comments comments = default(Comments))
		{
			// FORMAT, the required format expression, then an optional parenthesized option list.
			return this.CreateExternalTableFormat(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Format, comments),
				expr,
				Option.New(options));
		}

		[ExcludeFromCodeCoverage]
		internal GPExternalTableFormat CreateExternalTableFormat(SqlKeyword format, SqlExpr expr, Option<GPExternalTableFormatOptionList> options)
		{
			return new GPExternalTableFormat(format, expr, options);
		}

		[ExcludeFromCodeCoverage]
		public GPExternalTableFormatOptionList ExternalTableFormatOptionList(GPFormatOptionsList options = null, Comments comments = default(Comments))
		{
			// The parentheses are always emitted; only the option list between them is optional.
			return this.CreateExternalTableFormatOptionList(
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
				Option.New(options),
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPExternalTableFormatOptionList CreateExternalTableFormatOptionList(SqlPunctuator lpar, Option<GPFormatOptionsList> options, SqlPunctuator rpar)
		{
			return new GPExternalTableFormatOptionList(lpar, options, rpar);
		}

		[ExcludeFromCodeCoverage]
		public GPExternalTableKeyValueOption ExternalTableKeyValueOption(Sequence<SqlNameExprValue, SqlComma> optionsList = null, Comments comments = default(Comments))
		{
			// OPTIONS comes from the PostgreSQL emitter; a null list yields OPTIONS ( ).
			return this.CreateExternalTableKeyValueOption(
				PgEmit.Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Options, comments),
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
				optionsList ?? Sequence<SqlNameExprValue, SqlComma>.Empty,
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPExternalTableKeyValueOption CreateExternalTableKeyValueOption(PgKeyword options, SqlPunctuator lpar, Sequence<SqlNameExprValue, SqlComma> optionsList, SqlPunctuator rpar)
		{
			return new GPExternalTableKeyValueOption(options, lpar, optionsList, rpar);
		}

		[ExcludeFromCodeCoverage]
		public GPExternalTableLocation ExternalTableLocation(GPLiteralExprList exprList = null, Comments comments = default(Comments))
		{
			// A null list is replaced by LiteralExprList(null), which gives LOCATION ( ).
			return this.CreateExternalTableLocation(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Location, comments),
				exprList ?? LiteralExprList(null));
		}

		[ExcludeFromCodeCoverage]
		internal GPExternalTableLocation CreateExternalTableLocation(SqlKeyword location, GPLiteralExprList exprList)
		{
			return new GPExternalTableLocation(location, exprList);
		}

		//ExternalTableSegmentReject
		[ExcludeFromCodeCoverage]
		public GPExternalTableSegmentReject ExternalTableSegmentReject(SqlLiteral count, GPLogErrorsClause logErrors = null, bool? persistently = null, GPLogOptionsKeyword keywordOptions = null, Comments comments = default(Comments))
		{
			// The required count leads the parameters. The node order is the optional LOG ERRORS
			// clause, optional PERSISTENTLY, SEGMENT REJECT LIMIT, the count, then the optional
			// log-options keyword. Example: ExternalTableSegmentReject(c) gives SEGMENT REJECT
			// LIMIT c with nothing before or after.
			return this.CreateExternalTableSegmentReject(
				Option.New(logErrors),
				((persistently ?? this.externalTableSegmentRejectPersistentlyDefaultValue) ? Keyword(Miberia.GP.Sql.Ast.Keyword.Persistently, comments) : Option<GPKeyword>.Empty),
				Keyword(Miberia.GP.Sql.Ast.Keyword.Segment, comments),
				Keyword(Miberia.GP.Sql.Ast.Keyword.Reject, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Limit, comments),
				count,
				Option.New(keywordOptions));
		}

		/// <summary>
		/// The LOG ERRORS clause comes first even though it is optional; it is built separately by
		/// LogErrorsClause.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPExternalTableSegmentReject CreateExternalTableSegmentReject(Option<GPLogErrorsClause> logErrors, Option<GPKeyword> persistently, GPKeyword segment, GPKeyword reject, SqlKeyword limit, SqlLiteral count, Option<GPLogOptionsKeyword> keywordOptions)
		{
			return new GPExternalTableSegmentReject(logErrors, persistently, segment, reject, limit, count, keywordOptions);
		}

		//LiteralExprList
		[ExcludeFromCodeCoverage]
		public GPLiteralExprList LiteralExprList(Sequence<SqlExpr, SqlComma> literalList = null, Comments comments = default(Comments))
		{
			// Parenthesized comma-separated expressions; null gives ( ). This is the fallback used
			// by ExternalTableLocation.
			return this.CreateLiteralExprList(
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
				literalList ?? Sequence<SqlExpr, SqlComma>.Empty,
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPLiteralExprList CreateLiteralExprList(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> literalList, SqlPunctuator rpar)
		{
			return new GPLiteralExprList(lpar, literalList, rpar);
		}

		//LogErrorsClause
		[ExcludeFromCodeCoverage]
		public GPLogErrorsClause LogErrorsClause(Comments comments = default(Comments))
		{
			// LOG is an ANSI keyword and ERRORS a dialect one.
			return this.CreateLogErrorsClause(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Log, comments),
				Keyword(Miberia.GP.Sql.Ast.Keyword.Errors, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPLogErrorsClause CreateLogErrorsClause(SqlKeyword log, GPKeyword errors)
		{
			return new GPLogErrorsClause(log, errors);
		}

		[ExcludeFromCodeCoverage]
		public GPAtValue AtValue(SqlParenthesizedExpr atValue = null, Comments comments = default(Comments))
		{
			// AT plus a parenthesized expression; null gives ParenthesizedExpr(null), and
			// SplitPartition relies on this as its fallback.
			return this.CreateAtValue(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.At, comments),
				atValue ?? SqlEmit.Instance.ParenthesizedExpr(null));
		}

		[ExcludeFromCodeCoverage]
		internal GPAtValue CreateAtValue(SqlKeyword at, SqlParenthesizedExpr atValue)
		{
			return new GPAtValue(at, atValue);
		}

		[ExcludeFromCodeCoverage]
		public GPColumnReferenceColumnName ColumnReferenceColumnName(SqlName columnName, GPEncoding encoding = null, Comments comments = default(Comments))
		{
			// COLUMN, the name, then the encoding. A missing encoding becomes Encoding(null), so
			// the directive always carries an encoding node.
			return this.CreateColumnReferenceColumnName(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column, comments),
				columnName,
				encoding ?? Encoding(null));
		}

		[ExcludeFromCodeCoverage]
		internal GPColumnReferenceColumnName CreateColumnReferenceColumnName(SqlKeyword column, SqlName columnName, GPEncoding encoding)
		{
			return new GPColumnReferenceColumnName(column, columnName, encoding);
		}

		[ExcludeFromCodeCoverage]
		public GPColumnReferenceDefault ColumnReferenceDefault(GPEncoding encoding = null, Comments comments = default(Comments))
		{
			// DEFAULT COLUMN followed by the encoding, with the same Encoding(null) fallback.
			return this.CreateColumnReferenceDefault(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column, comments),
				encoding ?? Encoding(null));
		}

		[ExcludeFromCodeCoverage]
		internal GPColumnReferenceDefault CreateColumnReferenceDefault(SqlKeyword @default, SqlKeyword column, GPEncoding encoding)
		{
			return new GPColumnReferenceDefault(@default, column, encoding);
		}

		[ExcludeFromCodeCoverage]
		public GPEncoding Encoding(Sequence<SqlExpr, SqlComma> storageParameters = null, Comments comments = default(Comments))
		{
			// This is the shared fallback for several builders above. With no arguments it gives
			// ENCODING ( ) with an empty comma-separated parameter list and default comments.
			return this.CreateEncoding(
				Keyword(Miberia.GP.Sql.Ast.Keyword.Encoding, comments),
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
				storageParameters ?? Sequence<SqlExpr, SqlComma>.Empty,
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPEncoding CreateEncoding(GPKeyword encoding, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> storageParameters, SqlPunctuator rpar)
		{
			return new GPEncoding(encoding, lpar, storageParameters, rpar);
		}

		// IntoPartition
		[ExcludeFromCodeCoverage]
		public GPIntoPartition IntoPartition(GPPartitionName partitionName, GPPartitionName partitionName2, Comments comments = default(Comments))
		{
			// INTO ( first , second ). Unlike the list builders, this takes exactly two partition
			// names with an explicit comma punctuator between them, and all of them are required.
			return this.CreateIntoPartition(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Into, comments),
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
				partitionName,
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments),
				partitionName2,
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPIntoPartition CreateIntoPartition(SqlKeyword into, SqlPunctuator lpar, GPPartitionName partitionName, SqlPunctuator comma, GPPartitionName partitionName2, SqlPunctuator rpar)
		{
			return new GPIntoPartition(into, lpar, partitionName, comma, partitionName2, rpar);
		}

		//Partition Choosing
		// Partition Elements
		// After Partition Element
		[ExcludeFromCodeCoverage]
		public GPAfterPartitionColumnBody AfterPartitionColumnBody(GPColumnReferenceStorageDirective columnReferenceStorageDirective, bool? comma = null, Comments comments = default(Comments))
		{
			// The leading comma is optional and set by the comma flag; the directive follows it.
			// Example: AfterPartitionColumnBody(d, comma: true) gives a comma, then d.
			return this.CreateAfterPartitionColumnBody(
				((comma ?? this.afterPartitionColumnBodyCommaDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments) : Option<SqlPunctuator>.Empty),
				columnReferenceStorageDirective);
		}

		[ExcludeFromCodeCoverage]
		internal GPAfterPartitionColumnBody CreateAfterPartitionColumnBody(Option<SqlPunctuator> comma, GPColumnReferenceStorageDirective columnReferenceStorageDirective)
		{
			return new GPAfterPartitionColumnBody(comma, columnReferenceStorageDirective);
		}

		[ExcludeFromCodeCoverage]
		public GPAfterPartitionElementColumn AfterPartitionElementColumn(Sequence<GPAfterPartitionColumnBody> columnBody = null)
		{
			// Null becomes an empty unseparated Sequence, since each body carries its own comma.
			return this.CreateAfterPartitionElementColumn(
				columnBody ?? Sequence<GPAfterPartitionColumnBody>.Empty);
		}

		[ExcludeFromCodeCoverage]
		internal GPAfterPartitionElementColumn CreateAfterPartitionElementColumn(Sequence<GPAfterPartitionColumnBody> columnBody)
		{
			// An empty body list has nothing to take a location from, so the ref overload receives
			// a default LocationInfo.
			if(columnBody.IsEmpty)
			{
				LocationInfo location = default(LocationInfo);
				return new GPAfterPartitionElementColumn(columnBody, ref location);
			}
			return new GPAfterPartitionElementColumn(columnBody);
		}

		[ExcludeFromCodeCoverage]
		public GPAfterPartitionElementTableSpace AfterPartitionElementTableSpace(PgTableSpace tableSpace)
		{
			// Wraps a PostgreSQL tablespace node without adding tokens.
			return this.CreateAfterPartitionElementTableSpace(tableSpace);
		}

		[ExcludeFromCodeCoverage]
		internal GPAfterPartitionElementTableSpace CreateAfterPartitionElementTableSpace(PgTableSpace tableSpace)
		{
			return new GPAfterPartitionElementTableSpace(tableSpace);
		}

		[ExcludeFromCodeCoverage]
		public GPAfterPartitionElementWith AfterPartitionElementWith(PgWithClause withClause = null)
		{
			// A missing WITH clause is replaced by PgEmit.Instance.WithClause(null).
			return this.CreateAfterPartitionElementWith(
				withClause ?? PgEmit.Instance.WithClause(null));
		}

		[ExcludeFromCodeCoverage]
		internal GPAfterPartitionElementWith CreateAfterPartitionElementWith(PgWithClause withClause)
		{
			return new GPAfterPartitionElementWith(withClause);
		}

		// Chained Partition Spec
		[ExcludeFromCodeCoverage]
		public GPChainedPartitionSpec ChainedPartitionSpec(Sequence<GPPartitionElementWithSubpartitionSpec, SqlComma> partitionElements = null, Comments comments = default(Comments))
		{
			// Parentheses around comma-separated partition elements. Each element can carry its
			// own chained spec, which is how specs nest.
			return this.CreateChainedPartitionSpec(
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
				partitionElements ?? Sequence<GPPartitionElementWithSubpartitionSpec, SqlComma>.Empty,
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPChainedPartitionSpec CreateChainedPartitionSpec(SqlPunctuator lpar, Sequence<GPPartitionElementWithSubpartitionSpec, SqlComma> partitionElements, SqlPunctuator rpar)
		{
			return new GPChainedPartitionSpec(lpar, partitionElements, rpar);
		}

		// Default Partition Element
		[ExcludeFromCodeCoverage]
		public GPDefaultPartitionElement DefaultPartitionElement(GPPartitionName partitionName, Comments comments = default(Comments))
		{
			// DEFAULT followed by the required partition name.
			return this.CreateDefaultPartitionElement(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments),
				partitionName);
		}

		[ExcludeFromCodeCoverage]
		internal GPDefaultPartitionElement CreateDefaultPartitionElement(SqlKeyword @default, GPPartitionName partitionName)
		{
			return new GPDefaultPartitionElement(@default, partitionName);
		}

		// End Partition Element
		[ExcludeFromCodeCoverage]
		public GPEndPartitionElement EndPartitionElement(GPStartOrEndPartitionElement endBody, GPPartitionName partitionName = null, GPEveryPartitionElement everyBody = null)
		{
			// endBody is required and placed first in the parameters. The node order is the
			// optional name, the END bound, then the optional EVERY clause.
			return this.CreateEndPartitionElement(
				Option.New(partitionName),
				endBody,
				Option.New(everyBody));
		}

		[ExcludeFromCodeCoverage]
		internal GPEndPartitionElement CreateEndPartitionElement(Option<GPPartitionName> partitionName, GPStartOrEndPartitionElement endBody, Option<GPEveryPartitionElement> everyBody)
		{
			return new GPEndPartitionElement(partitionName, endBody, everyBody);
		}

		// Every Partition Element
		[ExcludeFromCodeCoverage]
		public GPEveryPartitionElement EveryPartitionElement(SqlExpr value, SqlDataType dataType = null, Comments comments = default(Comments))
		{
			// EVERY, then ( [type] value ). The data type is optional and sits before the value
			// inside the parentheses, even though the value comes first in the parameters.
			return this.CreateEveryPartitionElement(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Every, comments),
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
				Option.New(dataType),
				value,
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPEveryPartitionElement CreateEveryPartitionElement(SqlKeyword every, SqlPunctuator lpar, Option<SqlDataType> dataType, SqlExpr value, SqlPunctuator rpar)
		{
			return new GPEveryPartitionElement(every, lpar, dataType, value, rpar);
		}

		// Parenthesized Partition spec
		[ExcludeFromCodeCoverage]
		public GPParenthesizedPartitionSpec ParenthesizedPartitionSpec(GPPartitionOrSubpartitionSpec partitionSpec = null, Comments comments = default(Comments))
		{
			// A null spec becomes PartitionOrSubpartitionSpec(null), whose empty sequence takes
			// the ref-location path, giving ( ) around an empty spec.
			return this.CreateParenthesizedPartitionSpec(
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
				partitionSpec ?? PartitionOrSubpartitionSpec(null),
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPParenthesizedPartitionSpec CreateParenthesizedPartitionSpec(SqlPunctuator lpar, GPPartitionOrSubpartitionSpec partitionSpec, SqlPunctuator rpar)
		{
			return new GPParenthesizedPartitionSpec(lpar, partitionSpec, rpar);
		}

		// Partition By
		[ExcludeFromCodeCoverage]
		public GPPartitionBy PartitionBy(PgRangeOrListOrHashKeyword byOption, Sequence<ISqlPartitionByElement, SqlComma> elements = null, Sequence<IGPPartitionOption> options = null, Comments comments = default(Comments))
		{
			// PARTITION BY, the range-list-or-hash keyword, parenthesized comma-separated key
			// elements, then a sequence of partition options without separators. Both sequences
			// default to empty.
			return this.CreatePartitionBy(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments),
				byOption,
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
				elements ?? Sequence<ISqlPartitionByElement, SqlComma>.Empty,
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments),
				options ?? Sequence<IGPPartitionOption>.Empty);
		}

		/// <summary>
		/// Seven children in statement order, with the options last after the closing parenthesis.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPPartitionBy CreatePartitionBy(SqlKeyword partition, SqlKeyword by, PgRangeOrListOrHashKeyword byOption, SqlPunctuator lpar, Sequence<ISqlPartitionByElement, SqlComma> elements, SqlPunctuator rpar, Sequence<IGPPartitionOption> options)
		{
			return new GPPartitionBy(partition, by, byOption, lpar, elements, rpar, options);
		}

		// Partition Element
		[ExcludeFromCodeCoverage]
		public GPPartitionElement PartitionElement(GPPartitionElementBody partitionElement, Sequence<GPAfterPartitionElement> afterPartitionElement = null)
		{
			// The element body is required; the trailing after-element clauses default to an empty
			// unseparated sequence.
			return this.CreatePartitionElement(
				partitionElement,
				afterPartitionElement ?? Sequence<GPAfterPartitionElement>.Empty);
		}

		[ExcludeFromCodeCoverage]
		internal GPPartitionElement CreatePartitionElement(GPPartitionElementBody partitionElement, Sequence<GPAfterPartitionElement> afterPartitionElement)
		{
			return new GPPartitionElement(partitionElement, afterPartitionElement);
		}

		// Partition Element With Subpartition Spec
		[ExcludeFromCodeCoverage]
		public GPPartitionElementWithSubpartitionSpec PartitionElementWithSubpartitionSpec(GPPartitionElement partitionElement, GPChainedPartitionSpec chainedSubpartitionSpec = null)
		{
			// Adds an optional chained subpartition spec after a partition element.
			return this.CreatePartitionElementWithSubpartitionSpec(
				partitionElement,
				Option.New(chainedSubpartitionSpec));
		}

		[ExcludeFromCodeCoverage]
		internal GPPartitionElementWithSubpartitionSpec CreatePartitionElementWithSubpartitionSpec(GPPartitionElement partitionElement, Option<GPChainedPartitionSpec> chainedSubpartitionSpec)
		{
			return new GPPartitionElementWithSubpartitionSpec(partitionElement, chainedSubpartitionSpec);
		}

		// Partition Name
		[ExcludeFromCodeCoverage]
		public GPPartitionName PartitionName(GPPartitionOrSubpartitionKeyword partitionOrSubpartition, SqlName name)
		{
			// Pairs a caller-built partition-or-subpartition keyword with the name; no tokens are
			// added.
			return this.CreatePartitionName(partitionOrSubpartition, name);
		}

		[ExcludeFromCodeCoverage]
		internal GPPartitionName CreatePartitionName(GPPartitionOrSubpartitionKeyword partitionOrSubpartition, SqlName name)
		{
			return new GPPartitionName(partitionOrSubpartition, name);
		}

		// Partition Or Subpartition Spec
		[ExcludeFromCodeCoverage]
		public GPPartitionOrSubpartitionSpec PartitionOrSubpartitionSpec(Sequence<GPPartitionElement, SqlComma> partitionSpec = null)
		{
			// Null becomes the empty comma-separated Sequence.
			return this.CreatePartitionOrSubpartitionSpec(
				partitionSpec ?? Sequence<GPPartitionElement, SqlComma>.Empty);
		}

		[ExcludeFromCodeCoverage]
		internal GPPartitionOrSubpartitionSpec CreatePartitionOrSubpartitionSpec(Sequence<GPPartitionElement, SqlComma> partitionSpec)
		{
			// An empty spec has no element to locate it, so it gets a default LocationInfo by ref.
			// Every PartitionOrSubpartitionSpec(null) fallback in this class takes this path.
			if(partitionSpec.IsEmpty && partitionSpec.IsEmpty)
			{
				LocationInfo location = default(LocationInfo);
				return new GPPartitionOrSubpartitionSpec(partitionSpec, ref location);
			}
			return new GPPartitionOrSubpartitionSpec(partitionSpec);
		}

		// Start Or End Partition Element
		[ExcludeFromCodeCoverage]
		public GPStartOrEndPartitionElement StartOrEndPartitionElement(GPStartOrEndKeyword startOrEnd, SqlExpr value, SqlDataType dataType = null, GPExclusiveOrInclusiveKeyword exclusiveOrInclusive = null, Comments comments = default(Comments))
		{
			// The START or END keyword, then ( [type] value ), then an optional
			// exclusive-or-inclusive keyword.
			return this.CreateStartOrEndPartitionElement(
				startOrEnd,
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
				Option.New(dataType),
				value,
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments),
				Option.New(exclusiveOrInclusive));
		}

		[ExcludeFromCodeCoverage]
		internal GPStartOrEndPartitionElement CreateStartOrEndPartitionElement(GPStartOrEndKeyword startOrEnd, SqlPunctuator lpar, Option<SqlDataType> dataType, SqlExpr value, SqlPunctuator rpar, Option<GPExclusiveOrInclusiveKeyword> exclusiveOrInclusive)
		{
			return new GPStartOrEndPartitionElement(startOrEnd, lpar, dataType, value, rpar, exclusiveOrInclusive);
		}

		// Start Partition Element
		[ExcludeFromCodeCoverage]
		public GPStartPartitionElement StartPartitionElement(GPStartOrEndPartitionElement startBody, GPPartitionName partitionName = null, GPStartOrEndPartitionElement endBody = null, GPEveryPartitionElement everyBody = null)
		{
			// Only the START bound is required; the name, END bound and EVERY clause are each
			// optional, and the node puts the name first.
			return this.CreateStartPartitionElement(
				Option.New(partitionName),
				startBody,
				Option.New(endBody),
				Option.New(everyBody));
		}

		[ExcludeFromCodeCoverage]
		internal GPStartPartitionElement CreateStartPartitionElement(Option<GPPartitionName> partitionName, GPStartOrEndPartitionElement startBody, Option<GPStartOrEndPartitionElement> endBody, Option<GPEveryPartitionElement> everyBody)
		{
			return new GPStartPartitionElement(partitionName, startBody, endBody, everyBody);
		}

		//Subpartition By
		[ExcludeFromCodeCoverage]
		public GPSubpartitionBy SubpartitionBy(PgRangeOrListOrHashKeyword rangeOrListOrHash, SqlName column, Comments comments = default(Comments))
		{
			// SUBPARTITION BY, the kind, then ( column ), holding exactly one column unlike
			// PartitionBy's element list.
			return this.CreateSubpartitionBy(
				Keyword(Miberia.GP.Sql.Ast.Keyword.Subpartition, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments),
				rangeOrListOrHash,
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
				column,
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPSubpartitionBy CreateSubpartitionBy(GPKeyword subpartition, SqlKeyword by, PgRangeOrListOrHashKeyword rangeOrListOrHash, SqlPunctuator lpar, SqlName column, SqlPunctuator rpar)
		{
			return new GPSubpartitionBy(subpartition, by, rangeOrListOrHash, lpar, column, rpar);
		}

		//Subpartition Element
		[ExcludeFromCodeCoverage]
		public GPSubpartitionElement SubpartitionElement(GPPartitionOrSubpartitionSpec subpartitionElement = null, GPSubpartitionElementBody subElement = null)
		{
			// Both parts are optional in the parameters, but the spec is replaced by the empty
			// PartitionOrSubpartitionSpec(null), so only the body stays an Option.
			return this.CreateSubpartitionElement(
				subpartitionElement ?? PartitionOrSubpartitionSpec(null),
				Option.New(subElement));
		}

		[ExcludeFromCodeCoverage]
		internal GPSubpartitionElement CreateSubpartitionElement(GPPartitionOrSubpartitionSpec subpartitionElement, Option<GPSubpartitionElementBody> subElement)
		{
			// The ref-location overload is used only when the spec reports no start token and no
			// body is present, so nothing in the element can supply a location. A call with no
			// arguments reaches this branch whenever the empty fallback spec reports a null start.
			if(subpartitionElement.GetStart() == null && subElement.HasValue == false)
			{
				LocationInfo location = default(LocationInfo);
				return new GPSubpartitionElement(subpartitionElement, subElement, ref location);
			}
			return new GPSubpartitionElement(subpartitionElement, subElement);
		}

		//Subpartition Element Body
		[ExcludeFromCodeCoverage]
		public GPSubpartitionElementBody SubpartitionElementBody(GPPartitionOrSubpartitionSpec subpartitionElement = null, GPSubpartitionElementBody subElement = null, Comments comments = default(Comments))
		{
			// Same fallback as SubpartitionElement, but wrapped in parentheses; the body can nest
			// another body through subElement.
			return this.CreateSubpartitionElementBody(
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
				subpartitionElement ?? PartitionOrSubpartitionSpec(null),
				Option.New(subElement),
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPSubpartitionElementBody CreateSubpartitionElementBody(SqlPunctuator lpar, GPPartitionOrSubpartitionSpec subpartitionElement, Option<GPSubpartitionElementBody> subElement, SqlPunctuator rpar)
		{
			return new GPSubpartitionElementBody(lpar, subpartitionElement, subElement, rpar);
		}

		//Subpartition Elements
		[ExcludeFromCodeCoverage]
		public GPSubpartitionElements SubpartitionElements(Sequence<GPSubpartitionElement, SqlComma> subElement = null, Comments comments = default(Comments))
		{
			// A null list yields ( ), which is SetSubpartition's fallback.
			return this.CreateSubpartitionElements(
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
				subElement ?? Sequence<GPSubpartitionElement, SqlComma>.Empty,
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPSubpartitionElements CreateSubpartitionElements(SqlPunctuator lpar, Sequence<GPSubpartitionElement, SqlComma> subElement, SqlPunctuator rpar)
		{
			return new GPSubpartitionElements(lpar, subElement, rpar);
		}

		//Subpartition Template
		[ExcludeFromCodeCoverage]
		public GPSubpartitionTemplate SubpartitionTemplate(GPPartitionOrSubpartitionSpec templateSpec = null, Comments comments = default(Comments))
		{
			// SUBPARTITION TEMPLATE ( spec ), with the empty spec as fallback.
			return this.CreateSubpartitionTemplate(
				Keyword(Miberia.GP.Sql.Ast.Keyword.Subpartition, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Template, comments),
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
				templateSpec ?? PartitionOrSubpartitionSpec(null),
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPSubpartitionTemplate CreateSubpartitionTemplate(GPKeyword subpartition, SqlKeyword template, SqlPunctuator lpar, GPPartitionOrSubpartitionSpec templateSpec, SqlPunctuator rpar)
		{
			return new GPSubpartitionTemplate(subpartition, template, lpar, templateSpec, rpar);
		}

		// Values Partition Element
		[ExcludeFromCodeCoverage]
		public GPValuesPartitionElement ValuesPartitionElement(GPPartitionName partitionName = null, Sequence<SqlExpr, SqlComma> listValues = null, Comments comments = default(Comments))
		{
			// The optional name, then VALUES ( list ); a null list gives VALUES ( ).
			return this.CreateValuesPartitionElement(
				Option.New(partitionName),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values, comments),
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
				listValues ?? Sequence<SqlExpr, SqlComma>.Empty,
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPValuesPartitionElement CreateValuesPartitionElement(Option<GPPartitionName> partitionName, SqlKeyword values, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> listValues, SqlPunctuator rpar)
		{
			return new GPValuesPartitionElement(partitionName, values, lpar, listValues, rpar);
		}

		[ExcludeFromCodeCoverage]
		public GPCursorProperties CursorProperties(bool? binary = null, SqlCursorSensitivity sensitivity = null, SqlCursorScrollability scrollability = null, GPParallelRetrieve parallelRetrieve = null, Sequence<SqlCursorOption> cursorOptions = null, Comments comments = default(Comments))
		{
			// The optional BINARY, sensitivity, scrollability and PARALLEL RETRIEVE, then CURSOR
			// and the cursor options. BINARY is a flag that falls back to
			// cursorPropertiesBinaryDefaultValue. The three clause parts are wrapped options,
			// CURSOR is fixed, and the option list defaults to empty.
			return this.CreateCursorProperties(
				((binary ?? this.cursorPropertiesBinaryDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Binary, comments) : Option<SqlKeyword>.Empty),
				Option.New(sensitivity),
				Option.New(scrollability),
				Option.New(parallelRetrieve),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Cursor, comments),
				cursorOptions ?? Sequence<SqlCursorOption>.Empty);
		}

		[ExcludeFromCodeCoverage]
		internal GPCursorProperties CreateCursorProperties(Option<SqlKeyword> binary, Option<SqlCursorSensitivity> sensitivity, Option<SqlCursorScrollability> scrollability, Option<GPParallelRetrieve> parallelRetrieve, SqlKeyword cursor, Sequence<SqlCursorOption> cursorOptions)
		{
			return new GPCursorProperties(binary, sensitivity, scrollability, parallelRetrieve, cursor, cursorOptions);
		}

		[ExcludeFromCodeCoverage]
		public GPParallelRetrieve ParallelRetrieve(Comments comments = default(Comments))
		{
			// PARALLEL RETRIEVE, both ANSI keywords.
			return this.CreateParallelRetrieve(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Parallel, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Retrieve, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPParallelRetrieve CreateParallelRetrieve(SqlKeyword parallel, SqlKeyword retrieve)
		{
			return new GPParallelRetrieve(parallel, retrieve);
		}

		//Distributed (CREATE TABLE options)
		[ExcludeFromCodeCoverage]
		public GPDistributed Distributed(GPDistributedOptions distributedOption, Comments comments = default(Comments))
		{
			// DISTRIBUTED, then the caller's distribution option node, passed through as is.
			return this.CreateDistributed(
				Keyword(Miberia.GP.Sql.Ast.Keyword.Distributed, comments),
				distributedOption);
		}

		[ExcludeFromCodeCoverage]
		internal GPDistributed CreateDistributed(GPKeyword distributed, GPDistributedOptions distributedOption)
		{
			return new GPDistributed(distributed, distributedOption);
		}

		[ExcludeFromCodeCoverage]
		public GPDistributedBy DistributedBy(Sequence<GPDistributedByBody, SqlComma> distributedByBody = null, Comments comments = default(Comments))
		{
			// BY ( list ); a null list gives BY ( ). The DISTRIBUTED keyword is not part of this
			// node and comes from Distributed.
			return this.CreateDistributedBy(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments),
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
				distributedByBody ?? Sequence<GPDistributedByBody, SqlComma>.Empty,
				SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPDistributedBy CreateDistributedBy(SqlKeyword by, SqlPunctuator lpar, Sequence<GPDistributedByBody, SqlComma> distributedByBody, SqlPunctuator rpar)
		{
			return new GPDistributedBy(by, lpar, distributedByBody, rpar);
		}

		[ExcludeFromCodeCoverage]
		public GPDistributedByBody DistributedByBody(SqlName column, SqlName opclass = null)
		{
			// A column with an optional operator class name.
			return this.CreateDistributedByBody(
				column,
				Option.New(opclass));
		}

		[ExcludeFromCodeCoverage]
		internal GPDistributedByBody CreateDistributedByBody(SqlName column, Option<SqlName> opclass)
		{
			return new GPDistributedByBody(column, opclass);
		}

		[ExcludeFromCodeCoverage]
		public GPDistributedRandomlyOrReplicated DistributedRandomlyOrReplicated(GPRandomlyOrReplicatedKeyword randomlyOrReplicated)
		{
			// Wraps the caller-built keyword without adding tokens.
			return this.CreateDistributedRandomlyOrReplicated(randomlyOrReplicated);
		}

		[ExcludeFromCodeCoverage]
		internal GPDistributedRandomlyOrReplicated CreateDistributedRandomlyOrReplicated(GPRandomlyOrReplicatedKeyword randomlyOrReplicated)
		{
			return new GPDistributedRandomlyOrReplicated(randomlyOrReplicated);
		}

		// DROP TABLE can handle external tables,
		// and in GP, there's DROP EXTERNAL TABLE as well
		[ExcludeFromCodeCoverage]
		public GPDropExternalTableStatement DropExternalTableStatement(bool? web = null, SqlIfNotExists ifNotExists = null, Sequence<SqlName, SqlComma> tableNames = null, Sequence<ISqlDropTableOption> options = null, Comments comments = default(Comments))
		{
			// DROP EXTERNAL [WEB] TABLE, the if-exists part, the names and the options. WEB
			// follows its flag, and the names and options default to empty sequences, so a bare
			// call names no table.
			return this.CreateDropExternalTableStatement(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.External, comments),
				((web ?? this.dropExternalTableStatementWebDefaultValue) ? Keyword(Miberia.GP.Sql.Ast.Keyword.Web, comments) : Option<GPKeyword>.Empty),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments),
				Option.New(ifNotExists),
				tableNames ?? Sequence<SqlName, SqlComma>.Empty,
				options ?? Sequence<ISqlDropTableOption>.Empty);
		}

		/// <summary>
		/// Seven children in statement order; WEB is the only flag-driven token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPDropExternalTableStatement CreateDropExternalTableStatement(SqlKeyword drop, SqlKeyword external, Option<GPKeyword> web, SqlKeyword table, Option<SqlIfNotExists> ifNotExists, Sequence<SqlName, SqlComma> tableNames, Sequence<ISqlDropTableOption> options)
		{
			return new GPDropExternalTableStatement(drop, external, web, table, ifNotExists, tableNames, options);
		}


		// ForExpr
		[ExcludeFromCodeCoverage]
		public GPForExpr ForExpr(SqlParenthesizedExpr expression = null, Comments comments = default(Comments))
		{
			// FOR followed by a parenthesized expression; null gives ParenthesizedExpr(null). This
			// is the selector that AlterPartitionChoiceValue can hold.
			return this.CreateForExpr(
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
				expression ?? SqlEmit.Instance.ParenthesizedExpr(null));
		}

		[ExcludeFromCodeCoverage]
		internal GPForExpr CreateForExpr(SqlKeyword @for, SqlParenthesizedExpr expression)
		{
			return new GPForExpr(@for, expression);
		}

		// Stat
		[ExcludeFromCodeCoverage]
		public GPStat Stat(ISqlStatement stat, bool? semicolon = null, Comments comments = default(Comments))
		{
			// Wraps a statement with an optional trailing semicolon. When semicolon is omitted,
			// the false fallback field applies and no semicolon is added.
			return this.CreateStat(
				stat,
				((semicolon ?? this.statSemicolonDefaultValue) ? SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon, comments) : Option<SqlPunctuator>.Empty));
		}

		[ExcludeFromCodeCoverage]
		internal GPStat CreateStat(ISqlStatement stat, Option<SqlPunctuator> semicolon)
		{
			return new GPStat(stat, semicolon);
		}

		// With Without Validation
		[ExcludeFromCodeCoverage]
		public GPWithWithoutValidation WithWithoutValidation(WithWithoutKeyword keyword, Comments comments = default(Comments))
		{
			// Converts the plain WithWithoutKeyword value into a GPWithWithoutKeyword token
			// through the atom method of the same name, then appends VALIDATION. Both tokens share
			// the comments.
			return this.CreateWithWithoutValidation(
				WithWithoutKeyword(keyword, comments),
				Keyword(Miberia.GP.Sql.Ast.Keyword.Validation, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPWithWithoutValidation CreateWithWithoutValidation(GPWithWithoutKeyword keyword, GPKeyword validation)
		{
			return new GPWithWithoutValidation(keyword, validation);
		}

		//ProtocolPrivilege
		[ExcludeFromCodeCoverage]
		public GPProtocolPrivilege ProtocolPrivilege(Comments comments = default(Comments))
		{
			// PROTOCOL as a privilege node.
			return this.CreateProtocolPrivilege(
				Keyword(Miberia.GP.Sql.Ast.Keyword.Protocol, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPProtocolPrivilege CreateProtocolPrivilege(GPKeyword protocol)
		{
			return new GPProtocolPrivilege(protocol);
		}

		//CoordinatorOption
		[ExcludeFromCodeCoverage]
		public GPCoordinatorOption CoordinatorOption(Comments comments = default(Comments))
		{
			// COORDINATOR ONLY, the clause that LockTable can append at its end.
			return this.CreateCoordinatorOption(
				Keyword(Miberia.GP.Sql.Ast.Keyword.Coordinator, comments),
				SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Only, comments));
		}

		[ExcludeFromCodeCoverage]
		internal GPCoordinatorOption CreateCoordinatorOption(GPKeyword coordinator, SqlKeyword only)
		{
			return new GPCoordinatorOption(coordinator, only);
		}

		//LockTable
		[ExcludeFromCodeCoverage]
		public GPLockTable LockTable(bool? table = null, bool? only = null, Sequence<SqlName, SqlComma> tableName = null, PgLockMode lockMode = null, bool? nowait = null, GPCoordinatorOption coordinator = null, Comments comments = default(Comments))
		{
			// LOCK, optional TABLE and ONLY, the names, an optional mode, optional NOWAIT, then
			// the coordinator clause. LOCK and NOWAIT come from the PostgreSQL emitter, and the
			// three flags fall back to their own fields. A null name list becomes empty. Example:
			// LockTable(only: true, nowait: true) gives LOCK ONLY NOWAIT with no names.
			return this.CreateLockTable(
				PgEmit.Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Lock, comments),
				((table ?? this.lockTableTableDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments) : Option<SqlKeyword>.Empty),
				((only ?? this.lockTableOnlyDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Only, comments) : Option<SqlKeyword>.Empty),
				tableName ?? Sequence<SqlName, SqlComma>.Empty,
				Option.New(lockMode),
				((nowait ?? this.lockTableNowaitDefaultValue) ? PgEmit.Instance.Keyword(Miberia.Pg.Sql.Ast.Keyword.Nowait, comments) : Option<PgKeyword>.Empty),
				Option.New(coordinator));
		}

		/// <summary>
		/// The NOWAIT option is typed as a PostgreSQL keyword, while TABLE and ONLY are ANSI ones.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal GPLockTable CreateLockTable(PgKeyword @lock, Option<SqlKeyword> table, Option<SqlKeyword> only, Sequence<SqlName, SqlComma> tableName, Option<PgLockMode> lockMode, Option<PgKeyword> nowait, Option<GPCoordinatorOption> coordinator)
		{
			return new GPLockTable(@lock, table, only, tableName, lockMode, nowait, coordinator);
		}

		//=================================================
		// Comments
		//=================================================

		[ExcludeFromCodeCoverage]
		public Comments Comments(
			Sequence<IComment> above = null,
			Sequence<IComment> left = null,
			Sequence<IComment> right = null,
			Sequence<IComment> below = null)
		{
			// Starts from a default Comments value and passes the four placement sequences, null
			// where omitted, to Add.
			return default(Comments).Add(above, left, right, below);
		}

		[ExcludeFromCodeCoverage]
		public Comments Comments(
			string atomText,
			Sequence<IComment> above = null,
			Sequence<IComment> left = null,
			Sequence<IComment> right = null,
			Sequence<IComment> below = null)
		{
			// Same as the overload above, but the atom text is passed to Add as well.
			return default(Comments).Add(atomText, above, left, right, below);
		}

		//=================================================
		// Operations over simple atoms
		//=================================================

		[ExcludeFromCodeCoverage]
		public GPCascadedLocalKeyword CascadedLocalKeyword(CascadedLocal kind, Comments comments = default(Comments))
		{
			// The local only receives the out value; the reference that CreateEmitMetadata returns
			// goes straight into the constructor.
			EmitMetadata emitMetadata;
			// Metadata is built for GPLanguageServices.Instance with the caller's comments; every
			// atom method below follows this same two-step pattern.
			return new GPCascadedLocalKeyword(kind, ref ZenletiaEmit.CreateEmitMetadata(GPLanguageServices.Instance, comments, out emitMetadata));
		}

		[ExcludeFromCodeCoverage]
		public GPExclusiveOrInclusiveKeyword ExclusiveOrInclusiveKeyword(GPExclusiveOrInclusiveKeywords kind, Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata;
			// The token for the exclusive-or-inclusive keyword, which StartOrEndPartitionElement
			// can take as its closing part.
			return new GPExclusiveOrInclusiveKeyword(kind, ref ZenletiaEmit.CreateEmitMetadata(GPLanguageServices.Instance, comments, out emitMetadata));
		}

		[ExcludeFromCodeCoverage]
		public GPExecuteOptionKeyword ExecuteOptionKeyword(GPExecuteOptionKeywords kind, Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata;
			// The token that ExecuteOnOptions takes after EXECUTE ON.
			return new GPExecuteOptionKeyword(kind, ref ZenletiaEmit.CreateEmitMetadata(GPLanguageServices.Instance, comments, out emitMetadata));
		}

		[ExcludeFromCodeCoverage]
		public GPFormatOptionsKeyword FormatOptionsKeyword(GPFormatOptionsKeywords kind, Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata;
			return new GPFormatOptionsKeyword(kind, ref ZenletiaEmit.CreateEmitMetadata(GPLanguageServices.Instance, comments, out emitMetadata));
		}

		[ExcludeFromCodeCoverage]
		public GPGroupQueueKeyword GroupQueueKeyword(GPGroupQueueKeywords kind, Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata;
			// The token that CommentOnResource takes between RESOURCE and the object name.
			return new GPGroupQueueKeyword(kind, ref ZenletiaEmit.CreateEmitMetadata(GPLanguageServices.Instance, comments, out emitMetadata));
		}

		[ExcludeFromCodeCoverage]
		public GPKeyword Keyword(Keyword kind, Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata;
			// Builds every dialect keyword token used by the builders above; ANSI and PostgreSQL
			// keywords come from their own emitters instead.
			return new GPKeyword(kind, ref ZenletiaEmit.CreateEmitMetadata(GPLanguageServices.Instance, comments, out emitMetadata));
		}

		[ExcludeFromCodeCoverage]
		public GPListOrRangeKeyword ListOrRangeKeyword(GPListOrRangeKeywords kind, Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata;
			return new GPListOrRangeKeyword(kind, ref ZenletiaEmit.CreateEmitMetadata(GPLanguageServices.Instance, comments, out emitMetadata));
		}

		[ExcludeFromCodeCoverage]
		public GPLogOptionsKeyword LogOptionsKeyword(GPLogOptionsKeywords kind, Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata;
			return new GPLogOptionsKeyword(kind, ref ZenletiaEmit.CreateEmitMetadata(GPLanguageServices.Instance, comments, out emitMetadata));
		}

		[ExcludeFromCodeCoverage]
		public GPOperator Operator(Operator kind, Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata;
			// A dialect operator token, separate from the ANSI operators used by DescribeFunction
			// and FormatAsterisk.
			return new GPOperator(kind, ref ZenletiaEmit.CreateEmitMetadata(GPLanguageServices.Instance, comments, out emitMetadata));
		}

		[ExcludeFromCodeCoverage]
		public GPPartitionOrSubpartitionKeyword PartitionOrSubpartitionKeyword(GPPartitionOrSubpartitionKeywords kind, Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata;
			// The token that PartitionName pairs with a name.
			return new GPPartitionOrSubpartitionKeyword(kind, ref ZenletiaEmit.CreateEmitMetadata(GPLanguageServices.Instance, comments, out emitMetadata));
		}

		[ExcludeFromCodeCoverage]
		public GPPunctuator Punctuator(Punctuator kind, Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata;
			// A dialect punctuator; the builders above take their parentheses, commas and
			// semicolons from SqlEmit.Instance instead.
			return new GPPunctuator(kind, ref ZenletiaEmit.CreateEmitMetadata(GPLanguageServices.Instance, comments, out emitMetadata));
		}

		[ExcludeFromCodeCoverage]
		public GPRandomlyOrReplicatedKeyword RandomlyOrReplicatedKeyword(GPRandomlyOrReplicatedKeywords kind, Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata;
			return new GPRandomlyOrReplicatedKeyword(kind, ref ZenletiaEmit.CreateEmitMetadata(GPLanguageServices.Instance, comments, out emitMetadata));
		}

		[ExcludeFromCodeCoverage]
		public GPReadableWritableKeyword ReadableWritableKeyword(GPReadableWritableKeywords kind, Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata;
			return new GPReadableWritableKeyword(kind, ref ZenletiaEmit.CreateEmitMetadata(GPLanguageServices.Instance, comments, out emitMetadata));
		}

		[ExcludeFromCodeCoverage]
		public GPStartOrEndKeyword StartOrEndKeyword(GPStartOrEndKeywords kind, Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata;
			// The token that StartOrEndPartitionElement places first.
			return new GPStartOrEndKeyword(kind, ref ZenletiaEmit.CreateEmitMetadata(GPLanguageServices.Instance, comments, out emitMetadata));
		}

		[ExcludeFromCodeCoverage]
		public GPWithWithoutKeyword WithWithoutKeyword(WithWithoutKeyword kind, Comments comments = default(Comments))
		{
			EmitMetadata emitMetadata;
			// WithWithoutValidation uses this to turn the plain keyword value into a token.
			return new GPWithWithoutKeyword(kind, ref ZenletiaEmit.CreateEmitMetadata(GPLanguageServices.Instance, comments, out emitMetadata));
		}

		// Hidden constructors
		[ExcludeFromCodeCoverage]
		private GPEmit()
		{
			// Sets a static factory shared process-wide: new SqlComma separators requested through
			// SeparatorFactory come from this delegate, replacing any delegate set before. The
			// constructor runs when the static Instance field is initialized, so the factory is in
			// place at the latest when Instance is first read.
			Zenletia.Common.AST.SeparatorFactory<SqlComma>.NewSeparator = delegate()
			{
				// SqlEmit.Instance is read on each call, so each separator comes from a separate
				// call to its Comma method.
				return SqlEmit.Instance.Comma();
			};
		}

		// Singleton
		public static readonly GPEmit Instance = new GPEmit();
	}
}
