namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Provides constant values representing SQL syntax elements and operators supported
    /// in ANSI SQL.
    /// </summary>
    public static class ElementsGrammarElements
    {
        /// <summary>
        /// Represents the ACCEPT statement which reads input from the user terminal or a
        /// file.
        /// </summary>
        public const string ACCEPT = "ACCEPT";

        /// <summary>
        /// Represents the ACCESS privilege which allows access to database objects like
        /// monitor resource, monitor session, OVERRIDE DUMP CONTROL etc.
        /// </summary>
        public const string ACCESS = "ACCESS";

        /// <summary>
        /// Represents the partition operations added to the table.
        /// </summary>
        public const string ADD_PARTITION = "ADD PARTITION";

        /// <summary>
        /// Represents the AFTER trigger type, in which the trigger is executed after the
        /// triggering event.
        /// </summary>
        public const string AFTER = "AFTER";

        /// <summary>
        /// Represents the ALL keyword for DELETE, INSERT, or UPDATE operations including
        /// all the rows of a dataset in the operation.
        /// </summary>
        public const string ALL = "ALL";

        /// <summary>
        /// Represents a statement to allocate a procedure held open cursor.
        /// </summary>
        public const string ALLOCATE_CURSOR = "ALLOCATE CURSOR";

        /// <summary>
        /// Represents a statement that alters an existing external table.
        /// </summary>
        public const string ALTER_EXTERNAL_TABLE = "ALTER EXTERNAL TABLE";

        /// <summary>
        /// Represents a statement that makes an incompatible change to an existing function.
        /// </summary>
        public const string ALTER_FUNCTION = "ALTER FUNCTION";

        /// <summary>
        /// Represents the ALTER INDEX statement.
        /// </summary>
        public const string ALTER_INDEX = "ALTER INDEX";

        /// <summary>
        /// Represents a statement that alters a login.
        /// </summary>
        public const string ALTER_LOGIN = "ALTER LOGIN";

        /// <summary>
        /// Represents a statement to alter a materialized view.
        /// </summary>
        public const string ALTER_MATERIALIZED_VIEW = "ALTER MATERIALIZED VIEW";

        /// <summary>
        /// Represents a statement that alters the body of a package.
        /// </summary>
        public const string ALTER_PACKAGE = "ALTER PACKAGE";

        /// <summary>
        /// Represents a statement that modifies the definition of a role, including granting
        /// roles to it.
        /// </summary>
        public const string ALTER_ROLE = "ALTER ROLE";

        /// <summary>
        /// Represents a statement to alter the definition of a schema.
        /// </summary>
        public const string ALTER_SCHEMA = "ALTER SCHEMA";

        /// <summary>
        /// Represents a statement that alters the definition of a sequence generator.
        /// </summary>
        public const string ALTER_SEQUENCE = "ALTER SEQUENCE";

        /// <summary>
        /// Represents a statement that alters the session.
        /// </summary>
        public const string ALTER_SESSION = "ALTER SESSION";

        /// <summary>
        /// Represents a statement to alter the definition of a synonym.
        /// </summary>
        public const string ALTER_SYNONYM = "ALTER SYNONYM";

        /// <summary>
        /// Represents the ALTER TABLE statement.
        /// </summary>
        public const string ALTER_TABLE = "ALTER TABLE";

        /// <summary>
        /// Represents a statement itemization to add a column with the specified name and
        /// attributes.
        /// </summary>
        public const string ALTER_TABLE_ADD_COLUMN = "ALTER TABLE ADD COLUMN";

        /// <summary>
        /// Represents a statement itemization to add an element option to the current setting.
        /// </summary>
        public const string ALTER_TABLE_ADD_ELEMENT = "ALTER TABLE ADD ELEMENT";

        /// <summary>
        /// Represents a statement itemization to alter the type or name of a column.
        /// </summary>
        public const string ALTER_TABLE_ALTER_COLUMN = "ALTER TABLE ALTER COLUMN";

        /// <summary>
        /// Represents a column constraint that specifies an intrinsic property of the column
        /// that all data values stored in the column must obey exclusively. If a column constraint
        /// is provided, a column constraint name is required.
        /// </summary>
        public const string ALTER_TABLE_COLUMN_CONSTRAINT = "ALTER TABLE column_constraint";

        /// <summary>
        /// Represents a statement itemization to add new columns to the table structure.
        /// </summary>
        public const string ALTER_TABLE_COLUMN_DEFINITION = "ALTER TABLE column_definition";

        /// <summary>
        /// Represents a statement itemization to add computed columns to the table structure.
        /// </summary>
        public const string ALTER_TABLE_COMPUTED_COLUMN_DEFINITION = "ALTER TABLE computed_column_definition";

        /// <summary>
        /// Represents a column constraint characteristic, which allows specifying required
        /// conditions as a part of constraint defintion, such as the column definition FIPS-127-2
        /// NUMERIC checking rules.
        /// </summary>
        public const string ALTER_TABLE_CONSTRAINT_CHARACTERISTIC = "ALTER TABLE column_constraint_characteristic";

        /// <summary>
        /// Represents a statement itemization to drop a specified foreign key. If the foreign
        /// key does not exist, then the statement aborts and returns an error.
        /// </summary>
        public const string ALTER_TABLE_DROP_FOREIGN_KEY = "ALTER TABLE DROP FOREIGN KEY";

        /// <summary>
        /// Represents a statement itemization to drop the not null constraint on a column.
        /// </summary>
        public const string ALTER_TABLE_DROP_NOT_NULL = "ALTER TABLE DROP NOT NULL";

        /// <summary>
        /// Represents a statement itemization to drop the primary key on a table.
        /// </summary>
        public const string ALTER_TABLE_DROP_PRIMARY_KEY = "ALTER TABLE DROP PRIMARY KEY";

        /// <summary>
        /// Represents a statement to add the specified index option on the table.
        /// </summary>
        public const string ALTER_TABLE_INDEX_OPTION = "ALTER TABLE index_option";

        /// <summary>
        /// Represents a statement to add the specified constraint to the table.
        /// </summary>
        public const string ALTER_TABLE_TABLE_CONSTRAINT = "ALTER TABLE table_constraint";

        /// <summary>
        /// Represents a statement to modify a trigger.
        /// </summary>
        public const string ALTER_TRIGGER = "ALTER TRIGGER";

        /// <summary>
        /// Represents a statement that modifies an existing user-defined type (UDT).
        /// </summary>
        public const string ALTER_TYPE = "ALTER TYPE";

        /// <summary>
        /// Represents a statement for altering a view to modify the SQL query, its columns,
        /// or its substitutable property.
        /// </summary>
        public const string ALTER_VIEW = "ALTER VIEW";

        /// <summary>
        /// Represents a statement to change the owner of a view.
        /// </summary>
        public const string ALTER_VIEW_OWNER_TO = "ALTER VIEW OWNER TO";

        /// <summary>
        /// Represents bitwise (non-ANSI) operator &amp;
        /// </summary>
        public const string AMPERSAND = "&";

        /// <summary>
        /// Represents an ANALYZE statement that allows analyzing a result set to count the
        /// proportion of rows that have duplicate values in their primary key.
        /// </summary>
        public const string ANALYZE = "ANALYZE";

        /// <summary>
        /// Represents a statement to analyze tables.
        /// </summary>
        public const string ANALYZE_TABLE = "ANALYZE TABLE";

        /// <summary>
        /// Represents a logical operator 'AND'.
        /// </summary>
        public const string AND = "AND";

        /// <summary>
        /// Represents the ANY keyword used in SELECT, WHERE, and HAVING clauses.
        /// </summary>
        public const string ANY = "ANY";

        /// <summary>
        /// Represents the ANY TYPE option to specify a type in a function's declaration.
        /// </summary>
        public const string ANY_TYPE = "ANY TYPE";

        /// <summary>
        /// Represents the APPEND option used for tables with indexes to optimize loading.
        /// </summary>
        public const string APPEND = "APPEND";

        /// <summary>
        /// Represents a function that generates an approximation to a COUNT(distinct ...)
        /// function.
        /// </summary>
        public const string APPROXIMATE_COUNT = "APPROXIMATE COUNT";

        /// <summary>
        /// Represents a system function to produce and store a checkpoint in the log to synchronize
        /// the broker.
        /// </summary>
        public const string ARCHIVE_LOG = "ARCHIVE LOG";

        /// <summary>
        /// Represents the ARRAY type to configure an array beginning with Teradata 14.10.
        /// </summary>
        public const string ARRAY = "ARRAY";

        /// <summary>
        /// Represents an Array Literal type of expression, which is represented as a list
        /// of expressions between left and right square brackets.
        /// </summary>
        public const string ARRAY_LITERAL = "ARRAY LITERAL";

        /// <summary>
        /// Represents an assignment expression, as in the following example: x := 5. This
        /// example assigns the value 5 to x.
        /// </summary>
        public const string ASSIGNMENT_EXPR = "ASSIGNMENT EXPR";

        public const string AS_QUERY_EXPR = "AS query_expr";

        /// <summary>
        /// Represents a structure value build with using uses named fields.
        /// </summary>
        public const string AS_STRUCT = "AS STRUCT";

        /// <summary>
        /// Represents a structure value build with using uses anonymous fields.
        /// </summary>
        public const string AS_VALUE = "AS VALUE";

        /// <summary>
        /// A statement allowing modification of extended table attributes.
        /// </summary>
        public const string ATTRIBUTE = "ATTRIBUTE";

        /// <summary>
        /// Represents the AUTHORIZATION keyword for schema name that is different from the
        /// user name as the owner.
        /// </summary>
        public const string AUTHORIZATION = "AUTHORIZATION";

        /// <summary>
        /// Represents a configuration option for the key retrieval environment.
        /// </summary>
        public const string AUTOKEYRETRIEVE = "AUTOKEYRETRIEVE";

        /// <summary>
        /// Represents a function that returns the average value in a collection of values.
        /// </summary>
        public const string AVG = "AVG";

        /// <summary>
        /// Represents a system function that enables/disables the Access Module Processor
        /// (AMP).
        /// </summary>
        public const string AXSMOD = "AXSMOD";

        public const string BACKUP = "BACKUP";

        /// <summary>
        /// Represents a compound statement consisting of multiple statements in SP or BTEQ
        /// scripts.
        /// </summary>
        public const string BEGINDOTDOTDOTEND = "BEGIN...END";

        /// <summary>
        /// Represents a statement that specifies that the cleanup of a MultiLoad support environment
        /// is complete, and the database should remove all the work tables in the set.
        /// </summary>
        public const string BEGIN_DELETE_MLOAD = "BEGIN DELETE MLOAD";

        /// <summary>
        /// Represents a statement that creates a conversation to exchange information between
        /// two services.
        /// </summary>
        public const string BEGIN_DIALOG_CONVERSATION = "BEGIN DIALOG CONVERSATION";

        /// <summary>
        /// Represents a Transact-SQL statement that is used to denote the start of a transaction.
        /// </summary>
        public const string BEGIN_DISTRIBUTED_TRANSACTION = "BEGIN DISTRIBUTED TRANSACTION";

        /// <summary>
        /// Represents a system function that starts a bulk loading operation.
        /// </summary>
        public const string BEGIN_LOADING = "BEGIN LOADING";

        /// <summary>
        /// Represents a system function that specifies when the change journal and the recovery
        /// journal should log changes.
        /// </summary>
        public const string BEGIN_LOGGING = "BEGIN LOGGING";

        /// <summary>
        /// Represents a statement that specifies the cleanup of a MultiLoad support environment.
        /// </summary>
        public const string BEGIN_MLOAD = "BEGIN MLOAD";

        public const string BEGIN_TRANSACTION = "BEGIN TRANSACTION";

        /// <summary>
        /// Represents a TABLESAMPLE type that selects records with a probability proportional
        /// to the PERCENT value.
        /// </summary>
        public const string BERNOULLI = "BERNOULLI";

        /// <summary>
        /// Represents the Between operator.
        /// </summary>
        public const string BETWEEN = "BETWEEN";

        /// <summary>
        /// Represents a binary data type that contains fixed-length data.
        /// </summary>
        public const string BINARY = "BINARY";

        /// <summary>
        /// Represents the boolean operator '^'.
        /// </summary>
        public const string BITWISE = "^";

        public const string BIT_STRING = "BIT STRING";

        public const string BLOB = "BLOB";

        /// <summary>
        /// Represents an expression that evaluate to a boolean value.
        /// </summary>
        public const string BOOLEAN_EXPRESSION = "BOOLEAN EXPRESSION";

        /// <summary>
        /// Represents a BTEQ statement that causes control to go to the next statement specified,
        /// which is extended by "label".
        /// </summary>
        public const string BREAK = "BREAK";

        /// <summary>
        /// Represents a report footer control command that defines the text of the title
        /// that is printed at the bottom of each page of a report.
        /// </summary>
        public const string BTITLE = "BTITLE";

        /// <summary>
        /// Represents a BULK INSERT statement.
        /// </summary>
        public const string BULK_INSERT = "BULK INSERT";

        /// <summary>
        /// Represents a configuration option that specifies the storage layout of vector
        /// arrays.
        /// </summary>
        public const string CALCMATRIX = "CALCMATRIX";

        /// <summary>
        /// Represents a CALL statement.;Represents a CALL statement as defined in the SQL:;CALL
        /// &lt;procedure name&gt; ( [&lt;expression or target&gt; [, &lt;expression or target&gt;
        /// ...]] ) Represents a CALL syntax extension with collection as an argument.
        /// </summary>
        public const string CALL = "CALL";

        /// <summary>
        /// Represents a BTEQ statement to suspend the current request and return to the application
        /// prompt.
        /// </summary>
        public const string CANCEL_COMMAND = "CANCEL COMMAND";

        /// <summary>
        /// Represents a case expression in which the first WHEN clause to evaluate TRUE determines
        /// the output.
        /// </summary>
        public const string CASE_N = "CASE N";

        /// <summary>
        /// Represents a CAST statement to convert a value from a data type to another data
        /// type.
        /// </summary>
        public const string CAST = "CAST";

        /// <summary>
        /// Represents a MultiLoad CHANGE statement.
        /// </summary>
        public const string CHANGE = "CHANGE";

        /// <summary>
        /// Represents a character string literal.
        /// </summary>
        public const string CHARACTER_CONSTANT_EXPRESSION = "CHARACTER CONSTANT EXPRESSION";

        /// <summary>
        /// Represents a string value data type.
        /// </summary>
        public const string CHARACTER_VARYING = "CHARACTER VARYING";

        /// <summary>
        /// Represents a CHECKPOINT statement that marks data integrity.
        /// </summary>
        public const string CHECKPOINT = "CHECKPOINT";

        /// <summary>
        /// Represents boolean operator '^'.
        /// </summary>
        public const string CIRCUMFLEX = "^";

        /// <summary>
        /// Represents a BTEQ statement which clears the system and user variables.
        /// </summary>
        public const string CLEAR = "CLEAR";

        /// <summary>
        /// Represents a statement that uses an existing table as a pattern for a new one.
        /// </summary>
        public const string CLONE_TABLE = "CLONE TABLE";

        /// <summary>
        /// Represents a statement that closes a procedural cursor.
        /// </summary>
        public const string CLOSE = "CLOSE";

        /// <summary>
        /// Represents a statement that specifies how data is clustered for better performance.
        /// </summary>
        public const string CLUSTER_BY = "CLUSTER BY";

        /// <summary>
        /// Represents a COLLATE clause to specify the collation to use relating to the column.
        /// </summary>
        public const string COLLATE = "COLLATE";

        /// <summary>
        /// Represents a collection method call expression.
        /// </summary>
        public const string COLLECTION_METHOD_CALL = "COLLECTION METHOD CALL";

        /// <summary>
        /// Declares a user-defined type as VARRAY or TABLE collection type.
        /// </summary>
        public const string COLLECTION_TYPE_DEFINITION = "COLLECTION TYPE DEFINITION";

        /// <summary>
        /// Represents a COLLECT STATISTICS statement to specify a column name list and optimize
        /// for a query.
        /// </summary>
        public const string COLLECT_STATISTICS = "COLLECT STATISTICS";

        /// <summary>
        /// Represents the ::operator.
        /// </summary>
        public const string COLONCOLON = "::";

        /// <summary>
        /// Represents a statement to add a column to an existing table.
        /// </summary>
        public const string COLUMN = "COLUMN";

        /// <summary>
        /// Represents list of columns.
        /// </summary>
        public const string COLUMN_NAME_LIST = "COLUMN NAME LIST";

        /// <summary>
        /// Represents a pseudo-token for an expression that is a comma-separated list of
        /// column names and their associated options.
        /// </summary>
        public const string COLUMN_NAME_OPTION_LIST = "COLUMN NAME OPTION LIST";

        /// <summary>
        /// Represents a pseudo-token for an expression that is a comma-separated list of
        /// key-value expressions.
        /// </summary>
        public const string COLUMN_OPTIONS = "COLUMN OPTIONS";

        /// <summary>
        /// Represents a system or user defined option for the coverage data.
        /// </summary>
        public const string COMMAND_OPTION = "COMMAND OPTION";

        /// <summary>
        /// Represents a comment that allows adding comments in an SQL block.
        /// </summary>
        public const string COMMENT = "COMMENT";

        /// <summary>
        /// Represents a transaction statement that marks the end of a logical transaction.
        /// </summary>
        public const string COMMIT = "COMMIT";

        /// <summary>
        /// Represents a transaction statement.
        /// </summary>
        public const string COMMIT_TRAN = "COMMIT TRAN";

        /// <summary>
        /// Represents a transaction statement that marks the end of a logical transaction.
        /// </summary>
        public const string COMMIT_TRANSACTION = "COMMIT TRANSACTION";

        /// <summary>
        /// Represents a transaction statement that marks the end of a logical transaction.
        /// </summary>
        public const string COMMIT_WORK = "COMMIT WORK";

        /// <summary>
        /// Represents a statement to compile a FUNCTION, PROCEDURE or PACKAGE.
        /// </summary>
        public const string COMPILE = "COMPILE";

        /// <summary>
        /// Represents a statement to return an aggregate.
        /// </summary>
        public const string COMPUTE = "COMPUTE";

        /// <summary>
        /// Represents a statement that creates or updates statistics for a table,  column
        /// or index.
        /// </summary>
        public const string COMPUTE_STATISTICS = "COMPUTE STATISTICS";

        /// <summary>
        /// Represents a COMPUTE STATS which is an advanced option of the INSERT statement.
        /// </summary>
        public const string COMPUTE_STATS = "COMPUTE STATS";

        /// <summary>
        /// Represents the string concatenation operator '||' operator.
        /// </summary>
        public const string CONCATENATION = "||";

        public const string CONCAT_STAT = "CONCAT_STAT";

        /// <summary>
        /// Represents a concatenation operator '||'.
        /// </summary>
        public const string CONCAT_SYMBOL = "||";

        /// <summary>
        /// Represents a normalize operation in which the root of a tree structure operation
        /// conforms to the WHERE condition.
        /// </summary>
        public const string CONNECT_BY = "CONNECT BY";

        /// <summary>
        /// Represents an operation that guarantees the root of the tree is returned if the
        /// WHERE condition is true.
        /// </summary>
        public const string CONNECT_BY_ROOT = "CONNECT_BY_ROOT";

        /// <summary>
        /// Represents a constant declaration.
        /// </summary>
        public const string CONSTANT_DECLARATION = "CONSTANT DECLARATION";

        /// <summary>
        /// Represents a block's standard termination statement, which passes processing control
        /// to the next iteration of the loop.
        /// </summary>
        public const string CONTINUE = "CONTINUE";

        /// <summary>
        /// Represents an exception handler that resumes execution with the next bteq line
        /// when a specified error condition arises.
        /// </summary>
        public const string CONTINUE_HANDLER = "CONTINUE HANDLER";

        /// <summary>
        /// Represents a COPY TABLE statement.
        /// </summary>
        public const string COPY_TABLE = "COPY TABLE";

        /// <summary>
        /// Represents a pragma that instructs the compiler to embed Run-Time calls to an
        /// external code coverage utility.
        /// </summary>
        public const string COVERAGE_PRAGMA = "COVERAGE PRAGMA";

        /// <summary>
        /// Represents a Create Database statement.
        /// </summary>
        public const string CREATE_DATABASE = "CREATE DATABASE";

        /// <summary>
        /// Represents a statement to create a link to remote database.
        /// </summary>
        public const string CREATE_DATABASE_LINK = "CREATE DATABASE LINK";

        /// <summary>
        /// Represents a CREATE DATASET SCHEMA statement.
        /// </summary>
        public const string CREATE_DATASET_SCHEMA = "CREATE DATASET SCHEMA";

        /// <summary>
        /// Represents a CREATE ERROR TABLE statement.
        /// </summary>
        public const string CREATE_ERROR_TABLE = "CREATE ERROR TABLE";

        /// <summary>
        /// Represents a CREATE EXTERNAL FUNCTION statement.
        /// </summary>
        public const string CREATE_EXTERNAL_FUNCTION = "CREATE EXTERNAL FUNCTION";

        /// <summary>
        /// Represents a statement that creates a new table that references data from external
        /// sources.
        /// </summary>
        public const string CREATE_EXTERNAL_TABLE = "CREATE EXTERNAL TABLE";

        /// <summary>
        /// Represents a CREATE EXTERNAL FILE FORMAT statement.
        /// </summary>
        public const string CREATE_EXTERNAL_FILE_FORMAT = "CREATE EXTERNAL FILE FORMAT";

        /// <summary>
        /// Represents a create query that creates a function in the current database.
        /// </summary>
        public const string CREATE_FUNCTION = "CREATE FUNCTION";

        /// <summary>
        /// Represents a CREATE HASH INDEX statement.
        /// </summary>
        public const string CREATE_HASH_INDEX = "CREATE HASH INDEX";

        /// <summary>
        /// Represents a statement to create an index on one or more columns of a table according
        /// to PostgreSQL.
        /// </summary>
        public const string CREATE_INDEX = "CREATE INDEX";

        public const string CREATE_JOIN_INDEX = "CREATE JOIN INDEX";

        /// <summary>
        /// Represents a CREATE LOGIN statement.
        /// </summary>
        public const string CREATE_LOGIN = "CREATE LOGIN";

        public const string CREATE_MACRO = "CREATE MACRO";

        public const string CREATE_MATERIALIZED_VIEW = "CREATE MATERIALIZED VIEW";

        public const string CREATE_MATERIALIZED_VIEW_CLUSTER_BY = "[Create Materialized View] CLUSTER BY";

        /// <summary>
        /// Represents the extensions to the CREATE MATERIALIZED VIEW specific for partitioning
        /// statement and its support for partition columns that have different names in the
        /// materialized view and query.
        /// </summary>
        public const string CREATE_MATERIALIZED_VIEW_PARTITION_BY = "[Create Materialized View] PARTITION BY";

        public const string CREATE_MULTISET_TABLE = "CREATE MULTISET TABLE";

        /// <summary>
        /// Represents statement that allows users to specify the types, subprogram specifications,
        /// and additional information about constructs.
        /// </summary>
        public const string CREATE_PACKAGE = "CREATE PACKAGE";

        /// <summary>
        /// Represents statement that allows users to specify the types, subprogram specifications,
        /// and additional information about constructs.
        /// </summary>
        public const string CREATE_PACKAGE_BODY = "CREATE PACKAGE BODY";

        /// <summary>
        /// Represents a statement that create a stored procedure that is automatically performed
        /// when a particular event occurs in a database.
        /// </summary>
        public const string CREATE_PROCEDURE = "CREATE PROCEDURE";

        public const string CREATE_PROFILE = "CREATE PROFILE";

        public const string CREATE_RECURSIVE_VIEW = "CREATE RECURSIVE VIEW";

        public const string CREATE_ROLE = "CREATE ROLE";

        /// <summary>
        /// Create a new schema in Redshift.
        /// </summary>
        public const string CREATE_SCHEMA = "CREATE SCHEMA";

        public const string CREATE_SEQUENCE = "CREATE SEQUENCE";

        public const string CREATE_SET_TABLE = "CREATE SET TABLE";

        /// <summary>
        /// Represents a statement that creates or updates statistics for a table.
        /// </summary>
        public const string CREATE_STATISTICS = "CREATE STATISTICS";

        public const string CREATE_SYNONYM = "CREATE SYNONYM";

        /// <summary>
        /// Represents a CREATE TABLE statement.
        /// </summary>
        public const string CREATE_TABLE = "CREATE TABLE";

        /// <summary>
        /// Represents a statement that creates a tablespace to collect data into a database
        /// of same name as the tablespace.
        /// </summary>
        public const string CREATE_TABLESPACE = "CREATE TABLESPACE";

        /// <summary>
        /// Represents a Create Table statement rule for setting, modifying, or clearing both
        /// the default character for each column in a new table and the escape character
        /// for the database session.
        /// </summary>
        public const string CREATE_TABLE_CHARACTER_SET = "[Create Table] CHARACTER SET";

        public const string CREATE_VARIABLE = "CREATE VARIABLE";

        /// <summary>
        /// Represents a Create Table statement rule for the CHECK constraint.
        /// </summary>
        public const string CREATE_TABLE_CHECK = "[Create Table] CHECK";

        /// <summary>
        /// Represents a Create Table statement rule that specifies CHECKSUM sub-options.
        /// </summary>
        public const string CREATE_TABLE_CHECKSUM = "[Create Table] CHECKSUM";

        /// <summary>
        /// Represents a Create Table statement rule that specifies COMPRESS sub-options.
        /// </summary>
        public const string CREATE_TABLE_COMPRESS = "[Create Table] COMPRESS";

        /// <summary>
        /// Represents an IDENTITY property attribute for columns in a CREATE TABLE statement.
        /// </summary>
        public const string CREATE_TABLE_IDENTITY_PROPERTY = "CREATE TABLE IDENTITY (Property)";

        /// <summary>
        /// Represents a CREATE TABLE statement rule that specifies if logging options apply
        /// to a table and if so, which type.
        /// </summary>
        public const string CREATE_TABLE_LOG_NO_LOG = "[Create Table] LOG NO LOG";

        /// <summary>
        /// Represents a Create Table rule that specifies the map name for rows in the table.
        /// </summary>
        public const string CREATE_TABLE_MAP_EQUALSYMBOL_TD_MAP1 = "[Create Table] MAP = TD_MAP1";

        /// <summary>
        /// Represents a Create Table statement rule that specifies a MERGEBLOCKRATIO value.
        /// </summary>
        public const string CREATE_TABLE_MERGEBLOCKRATIO = "[Create Table] MERGEBLOCKRATIO";

        /// <summary>
        /// Represents a Create Table statement rule that defines the column as containing
        /// not null values.
        /// </summary>
        public const string CREATE_TABLE_NOT_NULL = "[Create Table] NOT NULL";

        /// <summary>
        /// Represents a Create Table statement rule that specifies if a table has no after
        /// before journal.
        /// </summary>
        public const string CREATE_TABLE_NO_AFTER_JOURNAL = "[Create Table] NO AFTER JOURNAL";

        /// <summary>
        /// Represents a Create Table statement rule that specifies if a table has no before
        /// before journal.
        /// </summary>
        public const string CREATE_TABLE_NO_BEFORE_JOURNAL = "[Create Table] NO BEFORE JOURNAL";

        public const string CREATE_TABLE_NO_FALLBACK = "[Create Table] NO FALLBACK";

        public const string CREATE_TABLE_PARTITION_BY = "[Create Table] PARTITION BY";

        /// <summary>
        /// Represents a Create Table statement rule for specifying a volatile table.
        /// </summary>
        public const string CREATE_TABLE_VOLATILE = "[CREATE TABLE] VOLATILE";

        public const string CREATE_TRIGGER = "CREATE TRIGGER";

        /// <summary>
        /// Represents a new data type that can be defined for use in column definitions,
        /// variable declarations, routine parameters, SQL procedure statements.
        /// </summary>
        public const string CREATE_TYPE = "CREATE TYPE";

        /// <summary>
        /// Represents a statement used for creating the body type.
        /// </summary>
        public const string CREATE_TYPE_BODY = "CREATE TYPE BODY";

        /// <summary>
        /// Represents a statement to create a database user.
        /// </summary>
        public const string CREATE_USER = "CREATE USER";

        /// <summary>
        /// Represents a statement to define a view of a query.Represents a statement for
        /// creating a named view, which stores an SQL query which is substituted into any
        /// SQL query issued against that view.
        /// </summary>
        public const string CREATE_VIEW = "CREATE VIEW";

        /// <summary>
        /// Represents a CREATE WIDGET statement.
        /// </summary>
        public const string CREATE_WIDGET = "CREATE WIDGET";

        /// <summary>
        /// Represents a join operation between two tables, two columns, two expressions or
        /// two functions without specifying any join condition.
        /// </summary>
        public const string CROSS_JOIN = "CROSS JOIN";

        /// <summary>
        /// Represents a loop in which the index and cursor is declared and defined.
        /// </summary>
        public const string CURSOR_FOR_LOOP = "CURSOR FOR LOOP";

        /// <summary>
        /// Represents a cursor variable declaration.
        /// </summary>
        public const string CURSOR_VARIABLE_DECLARATION = "CURSOR VARIABLE DECLARATION";

        /// <summary>
        /// Represents a data model element that translates to an entity in physical model.
        /// </summary>
        public const string DATASET = "DATASET";

        /// <summary>
        /// Represents a configuration option for the date format to be used by the current
        /// session.
        /// </summary>
        public const string DATEFORM = "DATEFORM";

        public const string DBPROPERTIES = "DBPROPERTIES";

        public const string DEALLOCATE = "DEALLOCATE";

        /// <summary>
        /// Represents a Deallocate statement allows the current session to release the plan
        /// for a prepared statement.
        /// </summary>
        public const string DEALLOCATE_PREPARE = "DEALLOCATE PREPARE";

        /// <summary>
        /// Represents a configuration option to account for truncation of values in a numeric
        /// expression.
        /// </summary>
        public const string DECIMALDIGITS = "DECIMALDIGITS";

        public const string DECLARE = "DECLARE";

        public const string DECLARE_CURSOR = "DECLARE CURSOR";

        public const string DECLARE_VARIABLE = "DECLARE VARIABLE";

        public const string DEFAULT = "DEFAULT";

        public const string DEFAULTS = "DEFAULTS";

        /// <summary>
        /// Represents a clause to specify the collation to use on all columns within the
        /// table.
        /// </summary>
        public const string DEFAULT_COLLATE = "DEFAULT COLLATE";

        /// <summary>
        /// Represents a rule that causes the default value to be received.
        /// </summary>
        public const string DEFAULT_COLUMN = "DEFAULT COLUMN";

        /// <summary>
        /// Represents a BTEQ statement to define a symbol.
        /// </summary>
        public const string DEFINE = "DEFINE";

        public const string DELETE = "DELETE";

        /// <summary>
        /// Represents a configuration option specifying how the DEPRECATED PRAGMA instructs
        /// the compiler to generate warning messages.
        /// </summary>
        public const string DEPRECATE_PRAGMA = "DEPRECATE PRAGMA";

        /// <summary>
        /// Represents a DENY statement that denies a permission denied from a principal.
        /// </summary>
        public const string DENY = "DENY";

        /// <summary>
        /// Represents a  DESCRIBE statement to obtain information about columns in a result
        /// table of a query.
        /// </summary>
        public const string DESCRIBE = "DESCRIBE";

        public const string DETERMINISTIC = "DETERMINISTIC";

        /// <summary>
        /// Represents the &lt;&gt; operator.
        /// </summary>
        public const string DIFF_SYMBOL = "<>";

        /// <summary>
        /// Represents a configuration option for displaying a message to the screen.
        /// </summary>
        public const string DISPLAY = "DISPLAY";

        /// <summary>
        /// Represents a Select expression with Distinct option.
        /// </summary>
        public const string DISTINCT = "DISTINCT";

        public const string DISTKEY = "DISTKEY";

        public const string DISTRIBUTE_BY = "DISTRIBUTE BY";

        /// <summary>
        /// Represents a statement that specifies table data storage and redistribution policy.
        /// </summary>
        public const string DISTSTYLE = "DISTSTYLE";

        /// <summary>
        /// Represents the "/" operator.
        /// </summary>
        public const string DIV = "/";

        /// <summary>
        /// Represents a DML request labelled for subsequent reference.
        /// </summary>
        public const string DML_LABEL = "DML LABEL";

        public const string DOTALL = ".ALL";

        /// <summary>
        /// Represents a logical operator '=='.
        /// </summary>
        public const string DOUBLEEQUAL = "==";

        public const string DOUBLE_GT_SYMBOL = ">>";

        public const string DOUBLE_LT_SYMBOL = "<<";

        public const string DOUBLE_PRECISION = "DOUBLE PRECISION";

        public const string DROP_ASSEMBLY = "DROP ASSEMBLY";

        /// <summary>
        /// Represents a Drop Column command.
        /// </summary>
        public const string DROP_COLUMN = "DROP COLUMN";

        public const string DROP_CONSTRAINT = "DROP CONSTRAINT";

        public const string DROP_DATABASE = "DROP DATABASE";

        public const string DROP_DEFAULT = "DROP DEFAULT";

        /// <summary>
        /// Represents a Drop Error Table statement.
        /// </summary>
        public const string DROP_ERROR_TABLE = "DROP ERROR TABLE";

        public const string DROP_FUNCTION = "DROP FUNCTION";

        /// <summary>
        /// Represents a DROP HASH INDEX statement.
        /// </summary>
        public const string DROP_HASH_INDEX = "DROP HASH INDEX";

        /// <summary>
        /// Represents a statement to remove an index.
        /// </summary>
        public const string DROP_INDEX = "DROP INDEX";

        public const string DROP_JOIN_INDEX = "DROP JOIN INDEX";

        public const string DROP_MACRO = "DROP MACRO";

        /// <summary>
        /// Represents a statement to drop a mask for a column.
        /// </summary>
        public const string DROP_MASK = "DROP MASK";

        public const string DROP_MATERIALIZED_VIEW = "DROP MATERIALIZED VIEW";

        public const string DROP_NOT_NULL = "DROP NOT NULL";

        public const string DROP_PACKAGE = "DROP PACKAGE";

        public const string DROP_PARTITION = "DROP PARTITION";

        public const string DROP_PROCEDURE = "DROP PROCEDURE";

        public const string DROP_PROFILE = "DROP PROFILE";

        public const string DROP_ROLE = "DROP ROLE";

        /// <summary>
        /// Represents a drop query that drops a row filter for a table name.
        /// </summary>
        public const string DROP_ROW_FILTER = "DROP ROW FILTER";

        public const string DROP_SEQUENCE = "DROP SEQUENCE";

        public const string DROP_SYNONYM = "DROP SYNONYM";

        public const string DROP_TABLE = "DROP TABLE";

        public const string DROP_TRIGGER = "DROP TRIGGER";

        public const string DROP_TYPE = "DROP TYPE";

        public const string DROP_USER = "DROP USER";

        public const string DROP_VARIABLE = "DROP VARIABLE";

        public const string DROP_VIEW = "DROP VIEW";

        /// <summary>
        /// Represents a configuration option that turns off or on an echo of input on the
        /// terminal.
        /// </summary>
        public const string ECHO = "ECHO";

        /// <summary>
        /// Represents a configuration option that turns off or on an echo of input from a
        /// file to output file.
        /// </summary>
        public const string ECHOREQ = "ECHOREQ";

        public const string ENCRYPTION = "ENCRYPTION";

        /// <summary>
        /// Represents an END CONVERSATION statement that ends one side of a conversation
        /// between two services.
        /// </summary>
        public const string END_CONVERSATION = "END CONVERSATION";

        /// <summary>
        /// Represents a system function to terminate a bulk loading operation.
        /// </summary>
        public const string END_LOADING = "END LOADING";

        public const string END_LOGGING = "END LOGGING";

        public const string END_MLOAD = "END MLOAD";

        public const string END_TRANSACTION = "END TRANSACTION";

        /// <summary>
        /// Represents a syntax element that terminates commentary information.
        /// </summary>
        public const string EOC = "EOC";

        public const string EQ = "EQ";

        /// <summary>
        /// Represents an equal '=' operator.
        /// </summary>
        public const string EQ_SYMBOL = "=";

        /// <summary>
        /// Represents a configuration option to specify error limit percentage.
        /// </summary>
        public const string ERRLIMIT = "ERRLIMIT";

        /// <summary>
        /// Represents the ERRORLEVEL operation.
        /// </summary>
        public const string ERRORLEVEL = "ERRORLEVEL";

        /// <summary>
        /// Represents a configuration command that turns off or on MultiLoad MultiStatement
        /// requests.
        /// </summary>
        public const string ERRORONDBSWARNING = "ERRORONDBSWARNING";

        /// <summary>
        /// Represents a configuration command that specifies the file name list for tables.
        /// </summary>
        public const string ERROROUT = "ERROROUT";

        public const string EXCEPT = "EXCEPT";

        /// <summary>
        /// Represents an exception declaration.
        /// </summary>
        public const string EXCEPTION_DECLARATION = "EXCEPTION DECLARATION";

        /// <summary>
        /// Represents a block of statements which are performed when an exception arises
        /// in a block.
        /// </summary>
        public const string EXCEPTION_HANDLER = "EXCEPTION HANDLER";

        /// <summary>
        /// Represents a pragma whose value is an integral literal in the range 20001 .. 20999,
        /// and whose second argument is a reference to a user-defined error exception.
        /// </summary>
        public const string EXCEPTION_INIT_PRAGMA = "EXCEPTION INIT PRAGMA";

        public const string EXCEPT_ALL = "EXCEPT ALL";

        public const string EXCEPT_DISTINCT = "EXCEPT DISTINCT";

        public const string EXCLAMATIONMARKEQUALSYMBOL = "!=";

        public const string EXCLAMATIONMARKGTSYMBOL = "!>";

        public const string EXCLAMATIONMARKLTSYMBOL = "!<";

        public const string EXCLAMATIONMARKNOTSYMBOL = "!";

        public const string EXEC = "EXEC";

        public const string EXECUTE = "EXECUTE";

        public const string EXECUTE_AS_CLAUSE = "EXECUTE AS CLAUSE";

        public const string EXISTS_SLASH_NOT_EXISTS = "EXISTS / NOT EXISTS";

        public const string EXIT = "EXIT";

        /// <summary>
        /// Represents an exception block executed when there is a transition out of the block
        /// or transaction.
        /// </summary>
        public const string EXIT_HANDLER = "EXIT HANDLER";

        /// <summary>
        /// Represents a configuration option that specifies the timeframe for delay.
        /// </summary>
        public const string EXITONDELAY = "EXITONDELAY";

        public const string EXPAND_ON = "EXPAND ON";

        /// <summary>
        /// Represents a static declaration of an explicit cursor.
        /// </summary>
        public const string EXPLICIT_CURSOR_DECLARATION = "EXPLICIT CURSOR DECLARATION";

        /// <summary>
        /// Represents a query associated with an explicit cursor.
        /// </summary>
        public const string EXPLICIT_CURSOR_DEFINITION = "EXPLICIT CURSOR DEFINITION";

        /// <summary>
        /// Represents the ** operator.
        /// </summary>
        public const string EXPONENTIATE_SYMBOL = "**";

        /// <summary>
        /// Represents an option to explicitly define the output of queries.
        /// </summary>
        public const string EXPORT = "EXPORT";

        /// <summary>
        /// Represents a configuration option to explicitly define an output.
        /// </summary>
        public const string EXPORTEJECT = "EXPORTEJECT";

        public const string EXTRACT = "EXTRACT";

        /// <summary>
        /// Represents a FETCH statement used to fetch data from a cursor as per SQL:.
        /// </summary>
        public const string FETCH = "FETCH";

        /// <summary>
        /// Represents a field in a USING request modifier.
        /// </summary>
        public const string FIELD = "FIELD";

        public const string FIELD_ACCESS = "FIELD ACCESS";

        /// <summary>
        /// Represents a configuration command that omits printing a column of data in a report.
        /// </summary>
        public const string FILLER = "FILLER";

        public const string FIRST = "FIRST";

        /// <summary>
        /// Represents a USING request modifier parameter.
        /// </summary>
        public const string FLAG = "FLAG";

        /// <summary>
        /// Represents a configuration option to specify the encoding for non printing characters
        /// in an input file.
        /// </summary>
        public const string FOLDLINE = "FOLDLINE";

        /// <summary>
        /// Represents a report footer control command that defines the text of the title
        /// that is printed at the end of each page of a report.
        /// </summary>
        public const string FOOTING = "FOOTING";

        public const string FOR = "FOR";

        public const string FORALL = "FORALL";

        public const string FOREIGN_KEY_COLUMN = "FOREIGN KEY COLUMN";

        /// <summary>
        /// Represents the definition of a formal parameter declaration.
        /// </summary>
        public const string FORMAL_PARAMETER_DECLARATION = "FORMAL PARAMETER DECLARATION";

        /// <summary>
        /// Represents a configuration option that specifies the display format for input
        /// and output data.
        /// </summary>
        public const string FORMAT = "FORMAT";

        /// <summary>
        /// Represents a configuration option that specifies the character substitute for
        /// the default character on emended i/o and video devices.
        /// </summary>
        public const string FORMCHAR = "FORMCHAR";

        public const string FOR_ALL_COLUMNS = "FOR ALL COLUMNS";

        public const string FOR_COLUMNS = "FOR COLUMNS";

        /// <summary>
        /// Represents a loop in which the cursor is associated with an existing declared
        /// index.
        /// </summary>
        public const string FOR_LOOP = "FOR LOOP";

        /// <summary>
        /// Represents a TIMESTAMP data type that accepts a system period as an option.
        /// </summary>
        public const string FOR_SYSTEM_TIME = "FOR SYSTEM TIME";

        public const string FROM = "FROM";

        /// <summary>
        /// Represents a configuration option to specify dateform option for the duration.
        /// </summary>
        public const string FULLYEAR = "FULLYEAR";

        public const string FULL_JOIN = "FULL JOIN";

        public const string FULL_OUTER_JOIN = "FULL OUTER JOIN";

        public const string FUNCTIONS = "FUNCTIONS";

        public const string GE = "GE";

        /// <summary>
        /// Represents a configuration command specifying if geometry type is converted to
        /// geojson before report is generated.
        /// </summary>
        public const string GEOMETRYTOROWS = "GEOMETRYTOROWS";

        /// <summary>
        /// Represents a statement to retrieve the conversation group from the specified queue.
        /// </summary>
        public const string GET_CONVERSATION_GROUP = "GET CONVERSATION GROUP";

        /// <summary>
        /// Represents a GET DIAGNOSTICS statement that gets diagnostics resulting from a
        /// SQL statement.
        /// </summary>
        public const string GET_DIAGNOSTICS = "GET DIAGNOSTICS";

        public const string GO = "GO";

        public const string GOTO = "GOTO";

        public const string GOTO_SLASH_LABEL = "GOTO / LABEL";

        public const string GRANT = "GRANT";

        public const string GROUPING_SETS = "GROUPING SETS";

        public const string GROUP_BY = "GROUP BY";

        public const string GT = "GT";

        /// <summary>
        /// Represents the >= operator.
        /// </summary>
        public const string GTEQ_SYMBOL = ">=";

        /// <summary>
        /// Represents the > operator.
        /// </summary>
        public const string GT_SYMBOL = ">";

        public const string HANG = "HANG";

        public const string HAVING = "HAVING";

        /// <summary>
        /// Represents a report footer control command that defines the text of the title
        /// that is printed at the top of each page of a report.
        /// </summary>
        public const string HEADING = "HEADING";

        /// <summary>
        /// Represents a HELP TABLE statement that generates a detailed description of a
        /// table.
        /// </summary>
        public const string HELP_TABLE = "HELP TABLE";

        /// <summary>
        /// Represents a HOST statement that requests the execution of a command.
        /// </summary>
        public const string HOST = "HOST";

        public const string HVEQUAL = "<=>";

        public const string IF = "IF";

        /// <summary>
        /// Represents an IF...ELSE statement in which the Boolean expression is evaluated
        /// and if TRUE, the sql statement or statement block following it is executed.
        /// </summary>
        public const string IF_ELSE = "IF...ELSE";

        public const string IF_NOT_EXISTS = "IF NOT EXISTS";

        public const string IMPLICIT_CURSOR_ATTRIBUTE = "IMPLICIT CURSOR ATTRIBUTE";

        /// <summary>
        /// Represents an option to allow other partitions to read the input data.
        /// </summary>
        public const string IMPORT = "IMPORT";

        /// <summary>
        /// Represents data holding specific control information that the ODBC driver returns
        /// to the operating system.
        /// </summary>
        public const string INDICATORMODE = "INDICATORMODE";

        /// <summary>
        /// Represents a pragma that enables or disables subprogram inlining.
        /// </summary>
        public const string INLINE_PRAGMA = "INLINE PRAGMA";

        public const string INNER_JOIN = "INNER JOIN";

        public const string INSERT = "INSERT";

        /// <summary>
        /// Represents the insert operation with pointer variant.
        /// </summary>
        public const string INSERT_POINTER = "INSERT POINTER";

        public const string INSERT_WITH_ISOLATED_LOADING = "INSERT WITH ISOLATED LOADING";

        /// <summary>
        /// Represents a division operator.
        /// </summary>
        public const string INTEGER_DIVISION = "DIV";

        /// <summary>
        /// Represents INTERSECT operator that computes the intersection between two queries.
        /// </summary>
        public const string INTERSECT = "INTERSECT";

        /// <summary>
        /// Represents INTERSECT ALL operator that computes the intersection between two
        /// queries  including duplicates.
        /// </summary>
        public const string INTERSECT_ALL = "INTERSECT ALL";

        /// <summary>
        /// Represents a INTERSECT DISTINCT operator that computes the intersection between
        /// two queries without including any duplicate tuples.
        /// </summary>
        public const string INTERSECT_DISTINCT = "INTERSECT DISTINCT";

        public const string INTERVAL = "INTERVAL";

        public const string INTO = "INTO";

        /// <summary>
        /// Represents a statement used to refresh the metadata considered stale.
        /// </summary>
        public const string INVALIDATE_METADATA = "INVALIDATE METADATA";

        /// <summary>
        /// Represents a parameter that must be initialized to a value.
        /// </summary>
        public const string IN_OUT_PARAMETER = "IN OUT PARAMETER";

        /// <summary>
        /// Represents a parameter that receives a value from the calling subprogram, typically
        /// as a reference so that the subprogram cannot modify its value.
        /// </summary>
        public const string IN_PARAMETER = "IN PARAMETER";

        public const string IS_NULL = "IS NULL";

        public const string IS_NULL_SLASH_IS_NOT_NULL = "IS NULL / IS NOT NULL";

        public const string IS_OF_TYPE_SLASH_IS_NOT_OF_TYPE = "IS OF TYPE / IS NOT OF TYPE";

        public const string ITERATE = "ITERATE";

        public const string JOIN = "JOIN";

        public const string JSON = "JSON";

        /// <summary>
        /// Represents a JSON_TABLE table function.
        /// </summary>
        public const string JSON_TABLE = "JSON_TABLE";

        /// <summary>
        /// Represents a JSON_VALUE table function.
        /// </summary>
        public const string JSON_VALUE = "JSON_VALUE";

        /// <summary>
        /// Represents a BTEQ statement to label processing to be executed.
        /// </summary>
        public const string LABEL = "LABEL";

        public const string LANGUAGE = "LANGUAGE";

        /// <summary>
        /// Represents a configuration option that provides control over the display of data
        /// in record mode.
        /// </summary>
        public const string LARGEDATAMODE = "LARGEDATAMODE";

        /// <summary>
        /// Represents lateral view in the FROM clause.
        /// </summary>
        public const string LATERAL_VIEW = "LATERAL VIEW";

        public const string LAYOUT = "LAYOUT";

        public const string LE = "LE";

        public const string LEAVE = "LEAVE";

        public const string LEFT_JOIN = "LEFT JOIN";

        public const string LEFT_OUTER_JOIN = "LEFT OUTER JOIN";

        public const string LIKE = "LIKE";

        public const string LIKE_ANY = "LIKE ANY";

        public const string LIKE_TABLE = "LIKE TABLE";

        public const string LIMIT = "LIMIT";

        /// <summary>
        /// Represents a statement that loads a table from file.
        /// </summary>
        public const string LOAD_DATA = "LOAD DATA";

        public const string LOCATION = "LOCATION";

        public const string LOCK_TABLE = "LOCK TABLE";

        /// <summary>
        /// Represents a configuration command that prevents user from suppressing a prompt
        /// for username or password on a network attached system.
        /// </summary>
        public const string LOGONPROMPT = "LOGONPROMPT";

        /// <summary>
        /// Represents a configuration option that describes the file name where error code
        /// statistics will be stored.
        /// </summary>
        public const string LOGTABLE = "LOGTABLE";

        /// <summary>
        /// Represents a loop that does not have an associated index.
        /// </summary>
        public const string LOOP = "LOOP";

        public const string LT = "LT";

        /// <summary>
        /// Represents the &lt;= operator.
        /// </summary>
        public const string LTEQ_SYMBOL = "<=";

        /// <summary>
        /// Represents the &lt; operator.
        /// </summary>
        public const string LT_SYMBOL = "<";

        public const string MAP = "MAP";

        /// <summary>
        /// Represents a floating point mask.
        /// </summary>
        public const string MASK = "MASK";

        /// <summary>
        /// Represents a configuration option that specifies a maximum limit for processed
        /// errors.
        /// </summary>
        public const string MAXERROR = "MAXERROR";

        public const string MEETS = "MEETS";

        public const string MEMBER_SLASH_NOT_MEMBER = "MEMBER / NOT MEMBER";

        public const string MERGE = "MERGE";

        public const string MERGE_WITH_ISOLATED_LOADING = "MERGE WITH ISOLATED LOADING";

        /// <summary>
        /// Represents a displays a message configuration option.
        /// </summary>
        public const string MESSAGE = "MESSAGE";

        /// <summary>
        /// Represents a configuration command that specifies error message destinations
        /// and the file name for error logging.
        /// </summary>
        public const string MESSAGEOUT = "MESSAGEOUT";

        /// <summary>
        /// Represents the negative '-' operator.
        /// </summary>
        public const string MIN = "-";

        public const string MINUS = "MINUS";

        public const string MINUS_ALL = "MINUS ALL";

        public const string MODIFY_DATABASE = "MODIFY DATABASE";

        public const string MODIFY_PROFILE = "MODIFY PROFILE";

        public const string MODIFY_USER = "MODIFY USER";

        /// <summary>
        /// Represents an asterisk operator required to reference a row in a set populating
        /// it with all fields.
        /// </summary>
        public const string MULT = "*";

        public const string MULTISET_EXCEPT = "MULTISET EXCEPT";

        public const string MULTISET_INTERSECT = "MULTISET INTERSECT";

        public const string MULTISET_UNION = "MULTISET UNION";

        public const string NAME = "NAME";

        /// <summary>
        /// Represents a join that is evaluated based on a named property.
        /// </summary>
        public const string NAMED = "NAMED";

        /// <summary>
        /// Represents an attribute of an explicit cursor definition.
        /// </summary>
        public const string NAMED_CURSOR_ATTRIBUTE = "NAMED CURSOR ATTRIBUTE";

        public const string NATIONAL_CHARACTER = "NATIONAL CHARACTER";

        /// <summary>
        /// Represents a normal inner join statement with the assertion that all rows from
        /// each table can match at least one variable.
        /// </summary>
        public const string NATURAL_INNER_JOIN = "NATURAL INNER JOIN";

        /// <summary>
        /// Represents a normal join statement with the assertion that all rows from each
        /// table can match the rows from the other table.
        /// </summary>
        public const string NATURAL_JOIN = "NATURAL JOIN";

        public const string NE = "NE";

        /// <summary>
        /// Represents a nested function.
        /// </summary>
        public const string NESTED_FUNCTION = "NESTED FUNCTION";

        /// <summary>
        /// Represents a nested procedure.
        /// </summary>
        public const string NESTED_PROCEDURE = "NESTED PROCEDURE";

        /// <summary>
        /// Represents a function that returns a datatype value that the database automatically
        /// generates for a column defined as SERIAL.
        /// </summary>
        public const string NEXT_VALUE_FOR = "NEXT VALUE FOR";

        /// <summary>
        /// Represents a normalize expression.
        /// </summary>
        public const string NORMALIZE = "NORMALIZE";

        public const string NOT = "NOT";

        /// <summary>
        /// Represents not equal 'NOT=' operator.
        /// </summary>
        public const string NOTEQUALSYMBOL = "NOT=";

        public const string NOT_BETWEEN = "NOT BETWEEN";

        public const string NOT_DETERMINISTIC = "NOT DETERMINISTIC";

        /// <summary>
        /// Represents the IS DISTINCT FROM (for comparing fields together).
        /// </summary>
        public const string NOT_DISTINCT = "NOT DISTINCT";

        public const string NOT_LIKE = "NOT LIKE";

        /// <summary>
        /// Represents a rule in a "Not Null" option for a column header.
        /// </summary>
        public const string NOT_NULL_COLUMN = "NOT NULL COLUMN";

        /// <summary>
        /// Represents a constant value that means unknown or nonexistent value i.e. ABSENCE
        /// of value.
        /// </summary>
        public const string NULL = "NULL";

        /// <summary>
        /// Represents a rule in a "NULL" option for a column header.
        /// </summary>
        public const string NULL_COLUMN = "NULL COLUMN";

        public const string OFFSET = "OFFSET";

        /// <summary>
        /// Represents a clause allowing a report to print without defining a table and without
        /// an SQL query.
        /// </summary>
        public const string OMIT = "OMIT";

        public const string ON = "ON";

        /// <summary>
        /// Represents a statement to open a procedural cursor.
        /// </summary>
        public const string OPEN = "OPEN";

        public const string OPEN_FOR = "OPEN FOR";

        public const string OPENROWSET_BULK = "OPENROWSET BULK";

        /// <summary>
        /// Represents an OPTIMIZE statement that reorganizes data files resulting in an even
        /// distribution of records from the columns.
        /// </summary>
        public const string OPTIMIZE = "OPTIMIZE";

        /// <summary>
        /// Represents subordinate clauses of:; the END LOGGING; the BEGIN LOGGING keyword;
        /// the DELETE TABLE statement; the DELETE DATABASE statement; the GRANT MONITOR
        /// VALUE; the GRANT MONITOR STAMP.
        /// </summary>
        public const string OPTION = "OPTION";

        public const string OPTIONS = "OPTIONS";

        public const string OPTIONS_VIEW_OPTION_LIST = "OPTIONS VIEW OPTION LIST";

        /// <summary>
        /// Represents a statement that specifies one or more rules relating to the table
        /// or column.
        /// </summary>
        public const string OPTION_LIST = "OPTION LIST";

        /// <summary>
        /// Represents a logical operator 'OR'.
        /// </summary>
        public const string OR = "OR";

        public const string ORDER_BY = "ORDER BY";

        /// <summary>
        /// Represents a statement that replaces an existing view.
        /// </summary>
        public const string OR_REPLACE = "OR REPLACE";

        /// <summary>
        /// Represents an Oracle non-ANSI outer join operator (+).
        /// </summary>
        public const string OUTER_JOIN_PLUS_SYNTAX = "OUTER JOIN (+) Syntax";

        public const string OUTPUT = "OUTPUT";

        /// <summary>
        /// Represents a parameter that returns a value to the calling subprogram, typically
        /// as a reference so that the subprogram can assign its value to the variable -
        /// normally, OUT parameters are uninitialized.
        /// </summary>
        public const string OUT_PARAMETER = "OUTPUT PARAMETER";

        /// <summary>
        /// Represents an OVER clause.
        /// </summary>
        public const string OVER = "OVER";

        public const string OVERLAY = "OVERLAY";

        public const string OVERWRITE = "OVERWRITE";

        public const string OWNER_TO = "OWNER TO";

        /// <summary>
        /// Represents a configuration option that specifies the display format for REPORT
        /// command.
        /// </summary>
        public const string PACK = "PACK";

        /// <summary>
        /// Represents a report specification control command that provides a paging feature
        /// of a report based on a column.
        /// </summary>
        public const string PAGEBREAK = "PAGEBREAK";

        /// <summary>
        /// Represents a report specification control command to limit how many lines are
        /// printed per page.
        /// </summary>
        public const string PAGELENGTH = "PAGELENGTH";

        public const string PARTITION = "PARTITION";

        /// <summary>
        /// Represents a table in a set to split the data into smaller entities called partitions.
        /// </summary>
        public const string PARTITIONED_BY = "PARTITIONED BY";

        public const string PARTITION_BY = "PARTITION BY";

        public const string PARTITION_LOCATION = "PARTITION LOCATION";

        public const string PARTITION_SET_LOCATION = "PARTITION SET LOCATION";

        /// <summary>
        /// Represents a configuration option that allows pausing NOS acquisition.
        /// </summary>
        public const string PAUSE_ACQUISITION = "PAUSE ACQUISITION";

        public const string PERCENTAGE = "%";

        public const string PERIOD = "PERIOD";

        public const string PIPE = "|";

        /// <summary>
        /// Represents a pipe row in a table function which opens a cursor with the query
        /// holding the rows to be accrued and then returns the rows to the caller using
        /// PIPE ROW statements.
        /// </summary>
        public const string PIPE_ROW = "PIPE ROW";

        public const string PIVOT = "PIVOT";

        public const string PLUS = "+";

        /// <summary>
        /// Represents a compiler directive that marks a package as autonomous.
        /// </summary>
        public const string PRAGMA_AUTONOMOUS_TRANSACTION = "PRAGMA AUTONOMOUS_TRANSACTION";

        /// <summary>
        /// Represents a '&lt;&lt;' operator which precedes.
        /// </summary>
        public const string PRECEDES = "PRECEDES";

        /// <summary>
        /// Represents a Prepare statement, which is used to compile a statement into an executable
        /// plan.
        /// </summary>
        public const string PREPARE = "PREPARE";

        /// <summary>
        /// Represents a rule in a "Primary Key" option for a column header.
        /// </summary>
        public const string PRIMARY_KEY_COLUMN = "PRIMARY KEY COLUMN";

        /// <summary>
        /// Represents a statement to print the id, name, and definition of all the procedures
        /// related to the package.
        /// </summary>
        public const string PRINT = "PRINT";

        public const string PRIOR = "PRIOR";

        /// <summary>
        /// Represents a configuration option that specifies the string appended to all back
        /// slash commands.
        /// </summary>
        public const string PROMPT = "PROMPT";

        /// <summary>
        /// Represents the overlap operator.
        /// </summary>
        public const string P_INTERSECT = "P_INTERSECT";

        /// <summary>
        /// Represents a window clause that filters the result of window functions.
        /// </summary>
        public const string QUALIFY = "QUALIFY";

        public const string QUERY = "Query";

        /// <summary>
        /// Represents a statement for running a request with priority scheduler.
        /// </summary>
        public const string QUERY_HINT = "QUERY HINT";

        public const string QUIT = "QUIT";

        public const string RAISE = "RAISE";

        /// <summary>
        /// Represents an error or a message by an application in a dynamic database.
        /// </summary>
        public const string RAISERROR = "RAISERROR";

        public const string RANGE = "RANGE";

        /// <summary>
        /// Represents a Create Table statement rule for a several ranges.
        /// </summary>
        public const string RANGE_N = "RANGE_N";

        public const string RANK = "RANK";

        /// <summary>
        /// Represents a RECEIVE statement to receive a message from a queue in a database.
        /// </summary>
        public const string RECEIVE = "RECEIVE";

        /// <summary>
        /// Represents statement that replaces the existing configuration with a new one.
        /// </summary>
        public const string RECONFIGURE = "RECONFIGURE";

        /// <summary>
        /// Represents a user-defined composite type.
        /// </summary>
        public const string RECORD = "RECORD";

        /// <summary>
        /// Represents a configuration option that specifies the maximum row length for files
        /// and data.
        /// </summary>
        public const string RECORDLENGTH = "RECORDLENGTH";

        /// <summary>
        /// Represents a configuration option that specifies the method to read files and
        /// decimal data.
        /// </summary>
        public const string RECORDMODE = "RECORDMODE";

        public const string RECORD_VARIABLE_DECLARATION = "RECORD VARIABLE DECLARATION";

        /// <summary>
        /// Represents an option to update the metastore for one or more tables to contain
        /// any new HDFS partition directories.
        /// </summary>
        public const string RECOVER_PARTITIONS = "RECOVER PARTITIONS";

        /// <summary>
        /// Represents a rule in a "References" option for a table header.
        /// </summary>
        public const string REFERENCES_COLUMN = "REFERENCES COLUMN";

        public const string REFRESH = "REFRESH";

        /// <summary>
        /// Represents a REFRESH MATERIALIZED VIEW statement.
        /// </summary>
        public const string REFRESH_MATERIALIZED_VIEW = "REFRESH MATERIALIZED VIEW";

        public const string REGEXP = "REGEXP";

        /// <summary>
        /// Represents a BTEQ statement that specifies that the MultiLoad job has finished,
        /// and performs error handling on all errors that appear in the mload error tables.
        /// </summary>
        public const string RELEASE_MLOAD = "RELEASE MLOAD";

        public const string REMARK = "REMARK";

        /// <summary>
        /// Represents the processing of a statement on a remote Teradata instance over a
        /// trusted connection.
        /// </summary>
        public const string REMOTE_WITH_CONNECTION = "REMOTE WITH CONNECTION";

        /// <summary>
        /// Represents a configuration option to create a connection to Teradata Foundations
        /// System Functions running on a remote instance.
        /// </summary>
        public const string FUNCTION_WITH_CONNECTION = "FUNCTION WITH CONNECTION";

        /// <summary>
        /// Represents a statement to remove a widget created by BTEQ.
        /// </summary>
        public const string REMOVE_WIDGET = "REMOVE WIDGET";

        public const string RENAME = "RENAME";

        public const string RENAME_MACRO = "RENAME MACRO";

        public const string RENAME_PARTITION = "RENAME PARTITION";

        public const string RENAME_OBJECT = "RENAME OBJECT";

        public const string RENAME_TABLE = "RENAME TABLE";

        public const string RENAME_TRIGGER = "RENAME TRIGGER";

        public const string RENAME_VIEW = "RENAME VIEW";

        /// <summary>
        /// Represents a statement that repeats a stored procedure, action or statements.
        /// </summary>
        public const string REPEAT = "REPEAT";

        /// <summary>
        /// Represents an option that limits the number of rows in a result table of a repeatable
        /// sample produced by a TABLESAMPLE clause.
        /// </summary>
        public const string REPEATABLE = "REPEATABLE";

        /// <summary>
        /// Represents a configuration option that specifies the repeat stop condition.
        /// </summary>
        public const string REPEATSTOP = "REPEATSTOP";

        public const string REPLACE = "REPLACE";

        /// <summary>
        /// Represents a statement to create a New Macro or Replace Macro if it already exists.
        /// </summary>
        public const string REPLACE_MACRO = "REPLACE MACRO";

        /// <summary>
        /// Represents a statement to create a New View or Replace View if it already exists.
        /// </summary>
        public const string REPLACE_VIEW = "REPLACE VIEW";

        /// <summary>
        /// Represents a configuration command for report format.
        /// </summary>
        public const string REPORTALIGN = "REPORTALIGN";

        /// <summary>
        /// Represents a RESIGNAL statement used to pass success, warning or exception information
        /// received in a handler back to the invoker.
        /// </summary>
        public const string RESIGNAL = "RESIGNAL";

        /// <summary>
        /// Represents a statement for restoring a database from a database archive.
        /// </summary>
        public const string RESTORE = "RESTORE";

        /// <summary>
        /// Represents a statement to assert some of the constraints on usage.
        /// </summary>
        public const string RESTRICT_REFERENCES_PRAGMA = "RESTRICT REFERENCES PRAGMA";

        /// <summary>
        /// Represents a configuration option that tells the system what to do if the query
        /// canceling time specified in ON HANG is exceeded.
        /// </summary>
        public const string RETCANCEL = "RETCANCEL";

        /// <summary>
        /// Represents a configuration option that governs how the returned specification
        /// of a residual statement works.
        /// </summary>
        public const string RETLIMIT = "RETLIMIT";

        /// <summary>
        /// Represents a statement to attempt a transaction again.
        /// </summary>
        public const string RETRY = "RETRY";

        public const string RETURN = "RETURN";

        public const string RETURNING_INTO = "RETURNING INTO";

        public const string RETURNS = "RETURNS";

        /// <summary>
        /// Represents a statement to change the security credentials back to what they were
        /// before LOGIN AS executed.
        /// </summary>
        public const string REVERT = "REVERT";

        public const string REVOKE = "REVOKE";

        public const string RIGHT_JOIN = "RIGHT JOIN";

        public const string RIGHT_OUTER_JOIN = "RIGHT OUTER JOIN";

        public const string ROLLBACK = "ROLLBACK";

        /// <summary>
        /// Represents the ROLLBACK TRANSACTIONS statement is executed when all updates performed
        /// since the last BEGIN TRANSACTION must be undone.
        /// </summary>
        public const string ROLLBACK_TRANSACTION = "ROLLBACK TRANSACTION";

        /// <summary>
        /// Represents the ROLLBACK WORK statement is executed when all updates performed
        /// since the last BEGIN TRANSACTION must be undone.
        /// </summary>
        public const string ROLLBACK_WORK = "ROLLBACK WORK";

        /// <summary>
        /// Represents a join that provides a multidimensional analysis in a GROUP BY clause
        /// of a query.
        /// </summary>
        public const string ROLLUP = "ROLLUP";

        /// <summary>
        /// Represents a statement used to move all routing messages from a queue to another
        /// queue.
        /// </summary>
        public const string ROUTE_MESSAGES = "ROUTE MESSAGES";

        /// <summary>
        /// Represents an integer value that corresponds to the row order number based on
        /// the sequence in which the rows were fetched.
        /// </summary>
        public const string ROWNUM = "ROWNUM";

        public const string ROW_FILTER = "ROW FILTER";

        public const string ROW_FORMAT = "ROW FORMAT";

        public const string RTITLE = "RTITLE";

        public const string RUN = "RUN";

        public const string SAMPLE = "SAMPLE";

        /// <summary>
        /// Represents a configuration command specifying the SAMPLEID in query for a measurement
        /// for a sample.
        /// </summary>
        public const string SAMPLEID = "SAMPLEID";

        /// <summary>
        /// Represents a system command that establishes a named point within a transaction
        /// to which control can later return.
        /// </summary>
        public const string SAVEPOINT = "SAVEPOINT";

        /// <summary>
        /// Represents a statement to save a currently active transaction.
        /// </summary>
        public const string SAVE_TRANSACTION = "SAVE TRANSACTION";

        /// <summary>
        /// Represents a scalar variable declaration.
        /// </summary>
        public const string SCALAR_VARIABLE_DECLARATION = "SCALAR VARIABLE DECLARATION";

        /// <summary>
        /// Represents a searched case expression which is a statement returned upon evaluation.
        /// </summary>
        public const string SEARCHED_CASE_EXPRESSION = "SEARCHED CASE EXPRESSION";

        public const string SELECT = "SELECT";

        /// <summary>
        /// Represents a SELECT AND CONSUME statement.
        /// </summary>
        public const string SELECT_AND_CONSUME = "SELECT AND CONSUME";

        /// <summary>
        /// Represents a SEND statement to send a message derived from a queue.
        /// </summary>
        public const string SEND = "SEND";

        /// <summary>
        /// Represents the SEPARATOR configuration option in REPORT mode.
        /// </summary>
        public const string SEPARATOR = "SEPARATOR";

        /// <summary>
        /// Represents the ROW FORMAT SERDE properties and override, retain, or set the Serializer.
        /// </summary>
        public const string SERDE_PROPERTIES = "SERDE PROPERTIES";

        public const string SERIALLY_REUSABLE_PRAGMA = "SERIALLY_REUSABLE PRAGMA";

        public const string SESSION_CHARSET = "SESSION CHARSET";

        public const string SESSION_RESPBUFLEN = "SESSION RESPBUFLEN";

        public const string SESSION_SQLFLAG = "SESSION SQLFLAG";

        public const string SESSION_TRANSACTION = "SESSION TRANSACTION";

        public const string SESSION_TWORESPBUFS = "SESSION TWORESPBUFS";

        public const string SET = "SET";

        public const string SET_ATSYMBOLLOCAL_VARIABLE = "SET @local_variable";

        /// <summary>
        /// Represents a statement to change the currently active user-defined fields.
        /// </summary>
        public const string SET_CATALOG = "SET CATALOG";

        public const string SET_DATATYPE = "SET DATATYPE";

        public const string SET_DEFAULT = "SET DEFAULT";

        /// <summary>
        /// Represents a set mask operation for a column.
        /// </summary>
        public const string SET_MASK = "SET MASK";

        /// <summary>
        /// Represents a "Set Not Null" item for the Alter Table directive that turns on the
        /// NOT NULL constraint for a column.
        /// </summary>
        public const string SET_NOT_NULL = "SET NOT NULL";

        public const string SET_OPTIONS = "SET OPTIONS";

        public const string SET_RECORD = "SET RECORD";

        public const string SET_SERDE = "SET SERDE";

        public const string SET_SESSION_CHARSET = "SET SESSION CHARSET";

        public const string SET_TAGS = "SET TAGS";

        /// <summary>
        /// Represents the TBLPROPERTIES for the user-specified key-value pairs.
        /// </summary>
        public const string SET_TBLPROPERTIES = "SET TBLPROPERTIES";

        public const string SHOW = "SHOW";

        /// <summary>
        /// Represents a Show Control command =.
        /// </summary>
        public const string SHOW_CONTROLS = "SHOW CONTROLS";

        public const string SHOW_ERRORMAP = "SHOW ERRORMAP";

        public const string SHOW_PARTITIONS = "SHOW PARTITIONS";

        /// <summary>
        /// Represents a configuration option for displaying different details about a row
        /// in multi-record data.
        /// </summary>
        public const string SIDETITLES = "SIDETITLES";

        /// <summary>
        /// Represents a SIGNAL statement which immediately aborts a statement or triggered
        /// action, signals an error or warning condition, and passes control to handler.
        /// </summary>
        public const string SIGNAL = "SIGNAL";

        /// <summary>
        /// Represents a simple case expression.
        /// </summary>
        public const string SIMPLE_CASE_EXPRESSION = "SIMPLE CASE EXPRESSION";

        public const string SKEWED_BY = "SKEWED_BY";

        /// <summary>
        /// Represents a configuration option that lets report mode skip double spacing.
        /// </summary>
        public const string SKIPDOUBLE = "SKIPDOUBLE";

        /// <summary>
        /// Represents a configuration option that lets report mode skip to a new line.
        /// </summary>
        public const string SKIPLINE = "SKIPLINE";

        /// <summary>
        /// Represents a '/' operator.
        /// </summary>
        public const string SLASH = "/";

        /// <summary>
        /// Represents a function to suspend the current execution for a specific amount of
        /// time after a query.
        /// </summary>
        public const string SLEEP = "SLEEP";

        /// <summary>
        /// Represents a statement where a snapshot of a set of rows from a table is stored
        /// in a separate snapshot table.
        /// </summary>
        public const string SNAPSHOT_TABLE = "SNAPSHOT TABLE";

        public const string SOME = "SOME";

        public const string SORTED_BY = "SORTED_BY";

        public const string SORTKEY = "SORTKEY";

        /// <summary>
        /// Represents a SORT BY clause to be used to indicate how to sort each bucket.
        /// </summary>
        public const string SORT_BY = "SORT_BY";

        public const string SPOOL = "SPOOL";

        /// <summary>
        /// Represents a special variable that can store error codes when SQL/PSM is called
        /// from an external application.
        /// </summary>
        public const string SQLCODE = "SQLCODE";

        public const string SQLEXCEPTION = "SQLEXCEPTION";

        /// <summary>
        /// Represents a variable that can be consulted by the application to determine if
        /// an error or a warning has occurred.
        /// </summary>
        public const string SQLSTATE = "SQLSTATE";

        public const string SQLWARNING = "SQLWARNING";

        /// <summary>
        /// Represents a statement that marks the beginning of an explicit transaction.
        /// </summary>
        public const string START_TRANSACTION = "START TRANSACTION";

        public const string START_WITH = "START WITH";

        /// <summary>
        /// Represents a rule in configuration to ensure that the result of a SELECT from
        /// a table is safe for replication.
        /// </summary>
        public const string STATEMENTINDEPENDENCE = "STATEMENTINDEPENDENCE";

        public const string STORED = "STORED";

        /// <summary>
        /// Represents an operator to split a row into delimiter and column.
        /// </summary>
        public const string STRTOK_SPLIT_TO_TABLE = "STRTOK SPLIT TO TABLE";

        /// <summary>
        /// Represents a STRUCT type of expression, which is represented as a list of expressions
        /// between left and right parentheses.
        /// </summary>
        public const string STRUCT = "STRUCT";

        public const string STRUCT_LITERAL = "STRUCT LITERAL";

        public const string ST_GEOMETRY = "ST GEOMETRY";

        /// <summary>
        /// Represents a subscript expression used to access an individual element within
        /// a data set.
        /// </summary>
        public const string SUBSCRIPT_ACCESS = "SUBSCRIPT ACCESS";

        /// <summary>
        /// Represents a definition of a synonym for another name.
        /// </summary>
        public const string SUBTYPE_DEFINITION = "SUBTYPE DEFINITION";

        public const string SUCCEEDS = "SUCCEEDS";

        public const string SYNC_IDENTITY = "SYNC IDENTITY";

        /// <summary>
        /// Represents a built-in function which stands for "system date" that returns the
        /// current date in Oracle.
        /// </summary>
        public const string SYSDATE = "SYSDATE";

        public const string SYSTEM = "SYSTEM";

        public const string TABLE = "TABLE";

        /// <summary>
        /// Represents a clause to specify a sampling method to obtain samples of rows from
        /// a table.
        /// </summary>
        public const string TABLESAMPLE = "TABLESAMPLE";

        public const string TABLE_AS_QUERY_EXPR = "TABLE AS query_expr";

        /// <summary>
        /// Represents a TABLE CLUSTER BY statement.
        /// </summary>
        public const string TABLE_CLUSTER_BY = "TABLE CLUSTER BY";

        /// <summary>
        /// Represents a clause specifying which collation to use for all string columns and
        /// subfields in a table when a collation is not explicitly specified.
        /// </summary>
        public const string TABLE_DEFAULT_COLLATE = "TABLE DEFAULT COLLATE";

        public const string TABLE_HINT = "TABLE HINT";

        public const string TABLE_OPTIONS = "TABLE OPTIONS";

        /// <summary>
        /// Represents a partition spec word in a table.
        /// </summary>
        public const string TABLE_PARTITION_BY = "TABLE PARTITION BY";

        /// <summary>
        /// Represents the connection name to pass to table functions.
        /// </summary>
        public const string TABLE_WITH_CONNECTION = "TABLE WITH CONNECTION";

        /// <summary>
        /// Represents the statement to indicate whether if the hive type of the partition
        /// column is to be included in the table schema.
        /// </summary>
        public const string TABLE_WITH_PARTITION_COLUMNS = "TABLE WITH PARTITION COLUMNS";

        /// <summary>
        /// Represents table options specified by external table definition.
        /// </summary>
        public const string TBLPROPERTIES = "TBLPROPERTIES";

        public const string TEMPORARY = "TEMPORARY";

        public const string TEMPORARY_TABLE = "TEMPORARY TABLE";

        /// <summary>
        /// Represents a configuration option to tell the tables how long (in seconds) to
        /// wait for a locked resource.
        /// </summary>
        public const string TENACITY = "TENACITY";

        public const string THEN = "THEN";

        public const string THROW = "THROW";

        /// <summary>
        /// Represents the tilde operator.
        /// </summary>
        public const string TILDE = "~";

        public const string TIMESTAMP = "TIMESTAMP";

        public const string TIMESTAMP_WITH_TIME_ZONE = "TIMESTAMP WITH TIME ZONE";

        public const string TIME_WITH_TIME_ZONE = "TIME WITH TIME ZONE";

        /// <summary>
        /// Represents a configuration option to print a warning message.
        /// </summary>
        public const string TMSMMSG = "TMSMMSG";

        public const string TOP = "TOP";

        public const string TRIM = "TRIM";

        public const string TRIMTRAILINGSPACES = "TRIMTRAILINGSPACES";

        public const string TRUNCATE_TABLE = "TRUNCATE TABLE";

        /// <summary>
        /// Represents a name of a Transaction Security object, a logging action available
        /// to the system administrator, that records UPDATE/DELETE/INSERT operations into
        /// the DBQL table if enabled.
        /// </summary>
        public const string TSO = "TSO";

        /// <summary>
        /// Represents a compiler directive that mutes the reporting of unused variables.
        /// </summary>
        public const string UDF_PRAGMA = "UDF PRAGMA";

        /// <summary>
        /// Represents the Identification string that enables or disables unique SEC ID.
        /// </summary>
        public const string UID = "UID";

        /// <summary>
        /// Represents an Underline transcriber uses a character indicating that a word or
        /// symbol in a mathematical expression is to be printed in boldface.
        /// </summary>
        public const string UNDERLINE = "UNDERLINE";

        /// <summary>
        /// Represents that the current UNDO recovery operation is applied in the entire query
        /// block in which the residual condition was detected.
        /// </summary>
        public const string UNDO_HANDLER = "UNDO_HANDLER";

        public const string UNION = "UNION";

        public const string UNION_ALL = "UNION ALL";

        public const string UNION_DISTINCT = "UNION DISTINCT";

        public const string UNIQUE = "UNIQUE";

        public const string UNIQUEIDENTIFIER = "UNIQUEIDENTIFIER";

        /// <summary>
        /// Represents a rule in a "Unique" option for a column header.
        /// </summary>
        public const string UNIQUE_COLUMN = "UNIQUE COLUMN";

        /// <summary>
        /// Represents a statement to unload a table on work nodes into an exported directory
        /// in a specified file format.
        /// </summary>
        public const string UNLOAD = "UNLOAD";

        public const string UNNEST = "UNNEST";

        public const string UNPIVOT = "UNPIVOT";

        /// <summary>
        /// Represents a statement used to unset one or more tags from a password policy,
        /// masking policy, or resource monitor.
        /// </summary>
        public const string UNSET_TAGS = "UNSET TAGS";

        public const string UPDATE = "UPDATE";

        /// <summary>
        /// Represents an Update with Pointer statement where the source is declared as a
        /// pointer.
        /// </summary>
        public const string UPDATE_POINTER = "UPDATE POINTER";

        /// <summary>
        /// Represents an UPDATE STATISTICS statement.
        /// </summary>
        public const string UPDATE_STATISTICS = "UPDATE STATISTICS";

        public const string USE = "USE";

        public const string USER = "USER";

        public const string USING = "USING";

        /// <summary>
        /// Represents a table option that needs to be included in the queries.
        /// </summary>
        public const string USING_COLUMNS = "USING COLUMNS";

        public const string VALUES = "VALUES";

        public const string VERSION = "VERSION";

        public const string WAITFOR = "WAITFOR";

        /// <summary>
        /// Represents an Enabled/Disabled warning PRAGMA instructs the compiler to generate
        /// a warning message.
        /// </summary>
        public const string WARNING_PRAGMA = "WARNING PRAGMA";

        public const string WHEN_MATCHED = "WHEN MATCHED";

        public const string WHEN_NOT_MATCHED = "WHEN NOT MATCHED";

        public const string WHERE = "WHERE";

        /// <summary>
        /// Represents a block that is executed as long as the condition is TRUE when it is
        /// checked every iteration before the execution of the block of code.
        /// </summary>
        public const string WHILE = "WHILE";

        public const string WIDTH = "WIDTH";

        public const string WINDOW = "WINDOW";

        public const string WITH = "WITH";

        /// <summary>
        /// Represents a clause to set deferential privacy mechanism.
        /// </summary>
        public const string WITH_DIFFERENTIAL_PRIVACY = "WITH DIFFERENTIAL PRIVACY";

        /// <summary>
        /// Represents an argument describing timestamp column values in unnest operator.
        /// </summary>
        public const string WITH_OFFSET = "WITH OFFSET";

        public const string XML = "XML";

        /// <summary>
        /// Represents a XMLTABLE table function.
        /// </summary>
        public const string XMLTABLE = "XMLTABLE";

        public const string ZORDER_BY = "ZORDER BY";
    }
}
