/*
 * Builds Db2 ALTER TABLE and ALTER NICKNAME syntax-tree nodes, along with small clauses such as
 * attach options, foreign-key clauses and CLOSE YES/NO. Each public factory takes the
 * caller-facing pieces and creates the fixed keyword and punctuator tokens itself. It turns
 * nullable arguments into Option values or empty sequences, then passes everything to an internal
 * Create method that only calls the node constructor. ANSI keywords come from SqlEmit.Instance,
 * while Db2-specific keywords and default helper nodes come from Instance. Arguments to each
 * Create method follow the keyword order of the statement, for example DETACH, PARTITION, name,
 * INTO, table.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using Option = Zenletia.Common.AST.Option;

namespace Miberia.DB2.Sql.Ast;

public partial class Db2Emit : Emit
{
    /// <summary>
    /// Like every factory in this class it is excluded from coverage measurement. This internal
    /// entry point for ATTACH PARTITION takes already-built keyword tokens and already-wrapped
    /// optional values, so callers must build the ATTACH, PARTITION and FROM tokens and Option
    /// values themselves.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AlterTableAttachPartition CreateAlterTableAttachPartition(
        SqlKeyword attach,
        SqlKeyword partition,
        Option<SqlName> partitionName,
        Db2BoundarySpec boundarySpec,
        SqlKeyword from,
        SqlName tableName,
        Option<Db2AttachOption> optionValue)
    {
        // Arguments pass straight through in statement order: ATTACH, PARTITION, optional
        // partition name, boundary specification, FROM, source table name, then the optional
        // attach option.
        return new Db2AlterTableAttachPartition(attach, partition, partitionName, boundarySpec, from, tableName, optionValue);
    }

    /// <summary>
    /// The compress clause arrives as a complete node, so this public wrapper builds no tokens and
    /// takes no comments parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterTableCompress AlterTableCompress(Db2CompressClause value)
    {
        return CreateAlterTableCompress(value);
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterTableCompress CreateAlterTableCompress(Db2CompressClause value)
    {
        return new Db2AlterTableCompress(value);
    }

    /// <summary>
    /// The include argument is optional. The nullable value is wrapped by Option.New here, so
    /// callers never construct the Option that the node stores.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterTableDataCapture AlterTableDataCapture(Db2DataCapture data, Db2IncludeLongVarColumns? include = null)
    {
        return CreateAlterTableDataCapture(data, Option.New(include));
    }

    /// <summary>
    /// Expects include already wrapped as an Option, which is the form the public overload produces
    /// from its nullable argument.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AlterTableDataCapture CreateAlterTableDataCapture(
        Db2DataCapture data,
        Option<Db2IncludeLongVarColumns> include)
    {
        return new Db2AlterTableDataCapture(data, include);
    }

    /// <summary>
    /// The single comments value is passed to all three keyword tokens, so DETACH, PARTITION and
    /// INTO are each built with the same comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterTableDetachPartition AlterTableDetachPartition(SqlName partitionName, SqlName tableName, Comments comments = default)
    {
        // Token order is fixed here. For example, partition p1 and table t1 produce the sequence
        // DETACH, PARTITION, p1, INTO, t1 in the created node.
        return CreateAlterTableDetachPartition(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Detach, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments),
            partitionName,
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Into, comments),
            tableName);
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterTableDetachPartition CreateAlterTableDetachPartition(
        SqlKeyword detach,
        SqlKeyword partition,
        SqlName partitionName,
        SqlKeyword into,
        SqlName tableName)
    {
        return new Db2AlterTableDetachPartition(detach, partition, partitionName, into, tableName);
    }

    /// <summary>
    /// The drop keyword value arrives ready-made, so no tokens are created here and no comments
    /// parameter is needed.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterTableDropConstraintName AlterTableDropConstraintName(
        Db2DropElementKeywordValue keyword,
        SqlName constraintName)
    {
        return CreateAlterTableDropConstraintName(keyword, constraintName);
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterTableDropConstraintName CreateAlterTableDropConstraintName(
        Db2DropElementKeywordValue keyword,
        SqlName constraintName)
    {
        return new Db2AlterTableDropConstraintName(keyword, constraintName);
    }

    /// <summary>
    /// DISTRIBUTION is a Db2-specific keyword, so it is built through Instance.Keyword with the Db2
    /// Keyword enum, not through the ANSI SqlEmit factory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterTableDropDistribution AlterTableDropDistribution(Comments comments = default)
    {
        return CreateAlterTableDropDistribution(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DISTRIBUTION, comments));
    }

    /// <summary>
    /// The target-typed new infers Db2AlterTableDropDistribution from the return type, so the node
    /// holds only the DISTRIBUTION token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AlterTableDropDistribution CreateAlterTableDropDistribution(Db2Keyword dISTRIBUTION)
    {
        return new(dISTRIBUTION);
    }

    /// <summary>
    /// FOREIGN and KEY are created here and share the comments value. The caller supplies only the
    /// constraint name that follows them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterTableDropForeignKey AlterTableDropForeignKey(SqlName constraintName, Comments comments = default)
    {
        return CreateAlterTableDropForeignKey(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Foreign, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Key, comments),
            constraintName);
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterTableDropForeignKey CreateAlterTableDropForeignKey(
        SqlKeyword foreign,
        SqlKeyword key,
        SqlName constraintName)
    {
        return new Db2AlterTableDropForeignKey(foreign, key, constraintName);
    }

    /// <summary>
    /// Only the PERIOD token is built. The period name is stored after it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterTableDropPeriod AlterTableDropPeriod(SqlName periodName, Comments comments = default)
    {
        return CreateAlterTableDropPeriod(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Period, comments),
            periodName);
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterTableDropPeriod CreateAlterTableDropPeriod(
        SqlKeyword period,
        SqlName periodName)
    {
        return new Db2AlterTableDropPeriod(period, periodName);
    }

    /// <summary>
    /// Builds the two-token PRIMARY KEY pair with no name, since the node holds nothing but these
    /// keywords.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterTableDropPrimaryKey AlterTableDropPrimaryKey(Comments comments = default)
    {
        return CreateAlterTableDropPrimaryKey(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Primary, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Key, comments));
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterTableDropPrimaryKey CreateAlterTableDropPrimaryKey(SqlKeyword primary, SqlKeyword key)
    {
        return new Db2AlterTableDropPrimaryKey(primary, key);
    }

    /// <summary>
    /// A null materialized argument falls back to the alterTableDropQueryMaterializedDefaultValue
    /// field. A true result adds a MATERIALIZED token and false gives
    /// Option&lt;SqlKeyword&gt;.Empty. For example, AlterTableDropQuery(false) yields only QUERY,
    /// and AlterTableDropQuery(true) yields MATERIALIZED then QUERY.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterTableDropQuery AlterTableDropQuery(bool? materialized = default, Comments comments = default)
    {
        return CreateAlterTableDropQuery(
            (materialized ?? alterTableDropQueryMaterializedDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Materialized, comments) : Option<SqlKeyword>.Empty,
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Query, comments));
    }

    /// <summary>
    /// An empty materialized Option means the node carries no MATERIALIZED token. The QUERY token
    /// is required.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AlterTableDropQuery CreateAlterTableDropQuery(Option<SqlKeyword> materialized, SqlKeyword query)
    {
        return new Db2AlterTableDropQuery(materialized, query);
    }

    /// <summary>
    /// Builds the three-keyword RESTRICT ON DROP sequence, each token made with the same comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterTableDropRestrict AlterTableDropRestrict(Comments comments = default)
    {
        return CreateAlterTableDropRestrict(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Restrict, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments));
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterTableDropRestrict CreateAlterTableDropRestrict(SqlKeyword restrict, SqlKeyword on, SqlKeyword drop)
    {
        return new Db2AlterTableDropRestrict(restrict, on, drop);
    }

    /// <summary>
    /// SECURITY and POLICY are both ANSI keywords here and form the whole node, with no policy
    /// name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterTableDropSecurityPolicy AlterTableDropSecurityPolicy(Comments comments = default)
    {
        return CreateAlterTableDropSecurityPolicy(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Security, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Policy, comments));
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterTableDropSecurityPolicy CreateAlterTableDropSecurityPolicy(SqlKeyword security, SqlKeyword policy)
    {
        return new Db2AlterTableDropSecurityPolicy(security, policy);
    }

    /// <summary>
    /// The node consists of the single VERSIONING keyword token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterTableDropVersioning AlterTableDropVersioning(Comments comments = default)
    {
        return CreateAlterTableDropVersioning(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Versioning, comments));
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterTableDropVersioning CreateAlterTableDropVersioning(SqlKeyword versioning)
    {
        return new Db2AlterTableDropVersioning(versioning);
    }

    /// <summary>
    /// LOCKSIZE is a Db2 keyword built through Instance.Keyword. The ROW/TABLE/BLOCKINSERT choice
    /// arrives as a ready-made keyword node and is stored after it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterTableLocksize AlterTableLocksize(Db2RowTableBlockinsertKeyword keyword, Comments comments = default)
    {
        return CreateAlterTableLocksize(
            Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.LOCKSIZE, comments),
            keyword);
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterTableLocksize CreateAlterTableLocksize(
        Db2Keyword lOCKSIZE,
        Db2RowTableBlockinsertKeyword keyword)
    {
        // The target-typed new creates Db2AlterTableLocksize from the return type, with LOCKSIZE
        // first and the chosen lock size second.
        return new (lOCKSIZE, keyword);
    }

    /// <summary>
    /// The plain OnOffModeKeyword value is turned into a Db2OnOffModeKeyword node by
    /// Instance.OnOffModeKeyword. That call uses the same comments as the LOG, INDEX and BUILD
    /// tokens created before it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterTableLogIndex AlterTableLogIndex(OnOffModeKeyword keyword, Comments comments = default)
    {
        return CreateAlterTableLogIndex(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Log, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Index, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Build, comments),
            Instance.OnOffModeKeyword(keyword, comments));
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterTableLogIndex CreateAlterTableLogIndex(
        SqlKeyword log,
        SqlKeyword index,
        SqlKeyword build,
        Db2OnOffModeKeyword keyword)
    {
        return new Db2AlterTableLogIndex(log, index, build, keyword);
    }

    [ExcludeFromCodeCoverage]
    public Db2AlterTablePctfree AlterTablePctfree(Db2Pctfree pctfree)
    {
        return CreateAlterTablePctfree(pctfree);
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterTablePctfree CreateAlterTablePctfree(Db2Pctfree pctfree)
    {
        return new Db2AlterTablePctfree(pctfree);
    }

    /// <summary>
    /// When value is null, the node receives the result of Instance.ValueCompression() instead.
    /// Callers can therefore pass only the ACTIVATE/DEACTIVATE keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterTableValueCompression AlterTableValueCompression(
        Db2ActivateDeactivateKeyword keyword,
        Db2ValueCompression? value = null)
    {
        return CreateAlterTableValueCompression(keyword, value ?? Instance.ValueCompression());
    }

    /// <summary>
    /// Unlike the public overload, this takes a non-nullable value, so defaulting must already have
    /// happened.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AlterTableValueCompression CreateAlterTableValueCompression(
        Db2ActivateDeactivateKeyword keyword,
        Db2ValueCompression value)
    {
        return new Db2AlterTableValueCompression(keyword, value);
    }

    /// <summary>
    /// A null option is replaced by the result of Instance.VolatileOption(), so the node is not
    /// built with a null option from this path.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterTableVolatile AlterTableVolatile(Db2VolatileOption? value = null)
    {
        return CreateAlterTableVolatile(value ?? Instance.VolatileOption());
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterTableVolatile CreateAlterTableVolatile(Db2VolatileOption value)
    {
        return new Db2AlterTableVolatile(value);
    }

    /// <summary>
    /// The option holds exactly one of two alternatives, building missing indexes or requiring
    /// matching indexes, packed in a Choice. This type is the optional last argument of
    /// CreateAlterTableAttachPartition.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AttachOption AttachOption(
        Choice<Db2BuildMissingIndexes, Db2RequireMatchingIndexes> value)
    {
        return CreateAttachOption(value);
    }

    [ExcludeFromCodeCoverage]
    internal Db2AttachOption CreateAttachOption(
        Choice<Db2BuildMissingIndexes, Db2RequireMatchingIndexes> value)
    {
        return new Db2AttachOption(value);
    }

    /// <summary>
    /// Produces LOCAL NAME followed by the new local name, with both keywords sharing the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterNicknameLocalNameClause AlterNicknameLocalNameClause(SqlName alterNicknameName, Comments comments = default)
    {
        return CreateAlterNicknameLocalNameClause(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Local, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Name, comments),
            alterNicknameName);
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterNicknameLocalNameClause CreateAlterNicknameLocalNameClause(
        SqlKeyword local,
        SqlKeyword name,
        SqlName alterNicknameName)
    {
        return new Db2AlterNicknameLocalNameClause(local, name, alterNicknameName);
    }

    /// <summary>
    /// Produces LOCAL TYPE followed by the data type, mirroring the LOCAL NAME factory above.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterNicknameLocalTypeClause AlterNicknameLocalTypeClause(SqlDataType dataType, Comments comments = default)
    {
        return CreateAlterNicknameLocalTypeClause(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Local, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Type, comments),
            dataType);
    }
    [ExcludeFromCodeCoverage]
    internal Db2AlterNicknameLocalTypeClause CreateAlterNicknameLocalTypeClause(
        SqlKeyword local,
        SqlKeyword type,
        SqlDataType dataType)
    {
        return new Db2AlterNicknameLocalTypeClause(local, type, dataType);
    }

    /// <summary>
    /// Only the ADD keyword is built. The constraint definition is passed through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterNicknameAddConstraint AlterNicknameAddConstraint(
        SqlTableConstraintDefinition constraintStatements,
        Comments comments = default)
    {
        return CreateAlterNicknameAddConstraint(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Add, comments),
            constraintStatements);
    }
    [ExcludeFromCodeCoverage]
    internal Db2AlterNicknameAddConstraint CreateAlterNicknameAddConstraint(
        SqlKeyword add,
        SqlTableConstraintDefinition constraintStatements)
    {
        return new Db2AlterNicknameAddConstraint(add, constraintStatements);
    }

    /// <summary>
    /// The caller supplies the ALLOW or DISALLOW keyword, which comes first. Only CACHING is built
    /// here, as a Db2 keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterNicknameAllowDisallowCaching AlterNicknameAllowDisallowCaching(Db2AllowDisallowKeyword allowDisallow, Comments comments = default)
    {
        return CreateAlterNicknameAllowDisallowCaching(
            allowDisallow,
            Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.CACHING, comments));
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterNicknameAllowDisallowCaching CreateAlterNicknameAllowDisallowCaching(Db2AllowDisallowKeyword allowDisallow, Db2Keyword cACHING)
    {
        return new Db2AlterNicknameAllowDisallowCaching(allowDisallow, cACHING);
    }

    /// <summary>
    /// A null column falls back to the alterNicknameAlterColumnColumnDefaultValue field, and a true
    /// result inserts the optional COLUMN token after ALTER. A null columnActions becomes an empty
    /// comma-separated sequence, so a missing list is stored as empty rather than null. The
    /// optionActions argument is wrapped by Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterNicknameAlterColumn AlterNicknameAlterColumn(
        SqlName columnName,
        bool? column = default,
        Sequence<Db2AlterNicknameColumnActions, SqlComma>? columnActions = null,
        Db2AlterNicknameOptionClause? optionActions = null,
        Comments comments = default)
    {
        return CreateAlterNicknameAlterColumn(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
            (column ?? alterNicknameAlterColumnColumnDefaultValue) ? 
            SqlEmit.Instance.Keyword(
                Miberia.AnsiSql.AST.Keyword.Column,
                comments) :  Option<SqlKeyword>.Empty,
            columnName,
            columnActions ?? Sequence<Db2AlterNicknameColumnActions, SqlComma>.Empty,
            Option.New(optionActions));
    }
    /// <summary>
    /// Argument order follows ALTER, optional COLUMN, column name, column actions, then the
    /// optional OPTIONS clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AlterNicknameAlterColumn CreateAlterNicknameAlterColumn(
        SqlKeyword alter,
        Option<SqlKeyword> column,
        SqlName columnName,
        Sequence<Db2AlterNicknameColumnActions, SqlComma> columnActions,
        Option<Db2AlterNicknameOptionClause> optionActions)
    {
        return new Db2AlterNicknameAlterColumn(alter, column, columnName, columnActions, optionActions);
    }

    /// <summary>
    /// Only ALTER is built here. A null constraintAlteration becomes an empty sequence of
    /// constraint characteristics, so the node never receives null for that list from this factory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterNickNameAlterConstraint AlterNickNameAlterConstraint(
        SqlUniqueSpecification keywordSpecification,
        SqlName constraintName,
        Sequence<ISqlConstraintCharacteristics>? constraintAlteration = null,
        Comments comments = default)
    {
        return CreateAlterNickNameAlterConstraint(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
            keywordSpecification,
            constraintName,
            constraintAlteration ?? Sequence<ISqlConstraintCharacteristics>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterNickNameAlterConstraint CreateAlterNickNameAlterConstraint(
        SqlKeyword alter,
        SqlUniqueSpecification keywordSpecification,
        SqlName constraintName,
        Sequence<ISqlConstraintCharacteristics> constraintAlteration)
    {
        return new Db2AlterNickNameAlterConstraint(alter, keywordSpecification, constraintName, constraintAlteration);
    }

    /// <summary>
    /// Builds DROP and stores the caller's key specification. The nullable constraint name is
    /// wrapped by Option.New, which lets the drop be made without a name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterNicknameDrop AlterNicknameDrop(
        SqlUniqueSpecification keySpecification, 
        SqlName? constraintName = null,
        Comments comments = default)
    {
        return CreateAlterNicknameDrop(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments),
            keySpecification,
            Option.New(constraintName));
    }
    [ExcludeFromCodeCoverage]
    internal Db2AlterNicknameDrop CreateAlterNicknameDrop(
        SqlKeyword drop,
        SqlUniqueSpecification keySpecification,
        Option<SqlName> constraintName)
    {
        return new Db2AlterNicknameDrop(drop, keySpecification, constraintName);
    }

    /// <summary>
    /// ALTER comes from the ANSI keyword set and NICKNAME from the Db2 set, both with the same
    /// comments. A null requiredStatements becomes an empty sequence, and the optional OPTIONS
    /// clause is wrapped by Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterNicknameStatement AlterNicknameStatement(
        SqlName name,
        Db2AlterNicknameOptionClause? optionActions = null,
        Sequence<Db2AlterNicknameRequiredStatements>? requiredStatements = null,
        Comments comments = default)
    {
        return CreateAlterNicknameStatement(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Alter, comments),
            Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.NICKNAME, comments),
            name,
            Option.New(optionActions),
            requiredStatements ?? Sequence<Db2AlterNicknameRequiredStatements>.Empty);
    }
    /// <summary>
    /// Arguments follow statement order: ALTER, NICKNAME, name, optional OPTIONS clause, then the
    /// required statements.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AlterNicknameStatement CreateAlterNicknameStatement(
        SqlKeyword alter,
        Db2Keyword nICKNAME,
        SqlName name,
        Option<Db2AlterNicknameOptionClause> optionActions,
        Sequence<Db2AlterNicknameRequiredStatements> requiredStatements)
    {
        return new Db2AlterNicknameStatement(alter, nICKNAME, name, optionActions, requiredStatements);
    }

    /// <summary>
    /// Wraps the CHECK or CONSTRAINT keyword choice without adding tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2CheckOrConstraintClause CheckOrConstraintClause(Db2CheckConstraintKeyword checkOrConstraint)
    {
        return CreateCheckOrConstraintClause(checkOrConstraint);
    }

    [ExcludeFromCodeCoverage]
    internal Db2CheckOrConstraintClause CreateCheckOrConstraintClause(Db2CheckConstraintKeyword checkOrConstraint)
    {
        return new Db2CheckOrConstraintClause(checkOrConstraint);
    }

    /// <summary>
    /// Builds a bare FOREIGN KEY keyword pair with no constraint name, unlike
    /// AlterTableDropForeignKey.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ForeignKeyClause ForeignKeyClause(Comments comments = default)
    {
        return CreateForeignKeyClause(
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Foreign, comments),
            SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Key, comments));
    }

    [ExcludeFromCodeCoverage]
    internal Db2ForeignKeyClause CreateForeignKeyClause(SqlKeyword foreign, SqlKeyword key)
    {
        return new Db2ForeignKeyClause(foreign, key);
    }

    /// <summary>
    /// Takes an ADD, SET or DROP keyword plus the option name. The string constant is optional and
    /// is wrapped by Option.New, so a DROP action can omit it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterNicknameOption AlterNicknameOption(
        Db2AddSetDropKeyword keywordAddSetDrop,
        SqlName nicknameOptionName,
        SqlLiteral? stringConstant = null)
    {
        return CreateAlterNicknameOption(keywordAddSetDrop, nicknameOptionName, Option.New(stringConstant));
    }

    [ExcludeFromCodeCoverage]
    internal Db2AlterNicknameOption CreateAlterNicknameOption(
        Db2AddSetDropKeyword keywordAddSetDrop,
        SqlName nicknameOptionName,
        Option<SqlLiteral> stringConstant)
    {
        return new Db2AlterNicknameOption(keywordAddSetDrop, nicknameOptionName, stringConstant);
    }

    /// <summary>
    /// The parentheses are built even when optionActions is null. In that case the list becomes an
    /// empty sequence, giving OPTIONS followed by an empty pair of parentheses. OPTIONS and both
    /// punctuators share the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterNicknameOptionClause AlterNicknameOptionClause(
        Sequence<Db2AlterNicknameOption, SqlComma>? optionActions = null,
        Comments comments = default)
    {
        return CreateAlterNicknameOptionClause(
            Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.OPTIONS, comments),
            SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
            optionActions ?? Sequence<Db2AlterNicknameOption, SqlComma>.Empty,
            SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
    }

    /// <summary>
    /// Expects the tokens in written order: OPTIONS, left parenthesis, comma-separated actions,
    /// right parenthesis.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AlterNicknameOptionClause CreateAlterNicknameOptionClause(
        Db2Keyword oPTIONS,
        SqlPunctuator lpar,
        Sequence<Db2AlterNicknameOption, SqlComma> optionActions,
        SqlPunctuator rpar)
    {
        return new Db2AlterNicknameOptionClause(oPTIONS, lpar, optionActions, rpar);
    }

    /// <summary>
    /// Builds the ANSI CLOSE keyword and pairs it with the caller's YES or NO keyword node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2CloseYesNo CloseYesNo(Db2YesNoKeyword keyword, Comments comments = default)
    {
        return CreateCloseYesNo(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Close, comments), keyword);
    }

    [ExcludeFromCodeCoverage]
    internal Db2CloseYesNo CreateCloseYesNo(SqlKeyword close, Db2YesNoKeyword keyword)
    {
        return new Db2CloseYesNo(close, keyword);
    }
}
