/*
 * Builds DB2 SQL syntax-tree nodes for select statements, FOR UPDATE, VALUES, SET variable
 * assignments and the clauses of CREATE TABLESPACE. Public methods take only the parts a caller
 * chooses, create the fixed keyword, operator and punctuator tokens themselves, and hand
 * everything to a matching internal Create method, which passes the parts unchanged to the node
 * constructor. Standard SQL tokens come from SqlEmit.Instance and DB2-only keywords from this
 * class's Instance, and every token a public method builds receives that method's comments value.
 * Nullable bool flags fall back to per-flag default fields and choose between a token and an empty
 * Option, while null sequences become empty ones. Every method is marked ExcludeFromCodeCoverage,
 * so coverage tools skip it.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Comments = Zenletia.Common.AST.Comments;

namespace Miberia.DB2.Sql.Ast;

public partial class Db2Emit : Emit
{

    /// <summary>
    /// Takes every part of the select already built, including the optional enclosing parentheses
    /// and the ordering, offset and fetch-first clauses, and passes them to the Db2Select
    /// constructor in the same order; no tokens are created here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2Select CreateSelect(
        Option<SqlPunctuator> lpar,
        SqlKeyword select,
        SqlSelectBody selectBody,
        Option<SqlOrderBy> orderBy,
        Option<SqlResultOffsetClause> resultOffset,
        Option<SqlFetchFirstClause> fetchFirstClause,
        Option<SqlPunctuator> rpar)
    {
        return new Db2Select(lpar, select, selectBody, orderBy, resultOffset, fetchFirstClause, rpar);
    }


    /// <summary>
    /// The FOR and UPDATE tokens are always present, OF appears only when the flag resolves to
    /// true, and a null column list becomes an empty sequence, so UpdateClause() with no arguments
    /// yields FOR UPDATE plus whatever updateClauseOfDefaultValue selects.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2UpdateClause UpdateClause(
        bool? of = default,
        Sequence<SqlExpr, SqlComma>? columns = default,
        Comments comments = default)
    {
        return CreateUpdateClause(
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Update, comments),
            of ?? updateClauseOfDefaultValue ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments) : Option<SqlKeyword>.Empty,
            columns ?? Sequence<SqlExpr, SqlComma>.Empty);
    }

    /// <summary>
    /// Internal counterpart used by UpdateClause; the caller decides whether OF is present, and
    /// nothing here checks that OF and the column list agree.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2UpdateClause CreateUpdateClause(
        SqlKeyword @for,
        SqlKeyword update,
        Option<SqlKeyword> of,
        Sequence<SqlExpr, SqlComma> columns)
    {
        return new Db2UpdateClause(@for, update, of, columns);
    }


    /// <summary>
    /// VALUES is always emitted; a null row list becomes an empty sequence, and the INTO clause is
    /// wrapped with Option.New without any check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ValuesClause ValuesClause(
        Sequence<Db2ValuesRow, SqlComma>? valuesRow = default,
        SqlInto? intoClause = default,
        Comments comments = default)
    {
        return CreateValuesClause(
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values, comments),
            valuesRow ?? Sequence<Miberia.DB2.Sql.Ast.Db2ValuesRow, Miberia.AnsiSql.AST.SqlComma>.Empty,
            Option.New(intoClause));
    }

    [ExcludeFromCodeCoverage]
    internal Db2ValuesClause CreateValuesClause(
        SqlKeyword values,
        Sequence<Db2ValuesRow, SqlComma> valuesRow,
        Option<SqlInto> intoClause)
    {
        return new Db2ValuesClause(values, valuesRow, intoClause);
    }


    /// <summary>
    /// Each parenthesis is controlled separately: a null flag falls back to
    /// valuesRowLparDefaultValue or valuesRowRparDefaultValue, true builds the punctuator and false
    /// leaves an empty Option, so a row can end up with only one parenthesis.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ValuesRow ValuesRow(
        bool? lpar = default,
        Sequence<SqlExpr, SqlComma>? exprs = default,
        bool? rpar = default,
        Comments comments = default)
    {
        return CreateValuesRow(
            lpar ?? valuesRowLparDefaultValue ? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty,
            exprs ?? Sequence<SqlExpr, SqlComma>.Empty,
            rpar ?? valuesRowRparDefaultValue ? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty);
    }

    /// <summary>
    /// Picks between two Db2ValuesRow constructor overloads, depending on whether the row has any
    /// parentheses or expressions.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2ValuesRow CreateValuesRow(
        Option<SqlPunctuator> lpar,
        Sequence<SqlExpr, SqlComma> exprs,
        Option<SqlPunctuator> rpar)
    {
        // The branch is taken only when neither parenthesis is present and there are no
        // expressions; for example, ValuesRow(lpar: false, rpar: false) with no exprs gives two
        // empty Options and an empty sequence and lands here.
        if (
            !lpar.HasValue
            && exprs.IsEmpty
            && exprs.IsEmpty
            && !rpar.HasValue)
        {
            // With nothing in the row, a freshly constructed LocationInfo is passed to the
            // constructor by reference.
            var _location = new LocationInfo();
            return new Db2ValuesRow(lpar, exprs, rpar, ref _location);
        }
        // Any parenthesis or expression sends the row through the overload that takes no location
        // argument.
        return new Db2ValuesRow(lpar, exprs, rpar);
    }


    /// <summary>
    /// SET is always built; a null element list becomes an empty sequence, so SetVariable() yields
    /// a bare SET with no assignments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2SetVariable SetVariable(
        Sequence<ISqlSetBody, SqlComma>? elements = default,
        Comments comments = default)
    {
        return CreateSetVariable(
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
            elements ?? Sequence<ISqlSetBody, SqlComma>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal Db2SetVariable CreateSetVariable(
        SqlKeyword @set,
        Sequence<ISqlSetBody, SqlComma> elements)
    {
        return new Db2SetVariable(@set, elements);
    }


    /// <summary>
    /// Builds one target = value pair; the equals sign is created here as an operator token
    /// carrying the comments, while both sides are taken as already built.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2SetVariableElement SetVariableElement(
        ISqlSetTarget leftValue,
        ISqlVariableValue rightValue,
        Comments comments = default)
    {
        return CreateSetVariableElement(leftValue, Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments), rightValue);
    }

    [ExcludeFromCodeCoverage]
    internal Db2SetVariableElement CreateSetVariableElement(
        ISqlSetTarget leftValue,
        SqlOperator equal,
        ISqlVariableValue rightValue)
    {
        return new Db2SetVariableElement(leftValue, equal, rightValue);
    }


    /// <summary>
    /// AUTORESIZE is a DB2-only keyword, so it comes from this class's Instance and is typed
    /// Db2Keyword; the caller's Db2YesNoKeyword is stored as given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2Autoresize Autoresize(
        Db2YesNoKeyword keyword,
        Comments comments = default)
    {
        return CreateAutoresize(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.AUTORESIZE, comments), keyword);
    }

    [ExcludeFromCodeCoverage]
    internal Db2Autoresize CreateAutoresize(
        Db2Keyword aUTORESIZE,
        Db2YesNoKeyword keyword)
    {
        return new Db2Autoresize(aUTORESIZE, keyword);
    }


    [ExcludeFromCodeCoverage]
    public Db2BufferPool BufferPool(
        SqlName bufferPoolName,
        Comments comments = default)
    {
        return CreateBufferPool(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.BUFFERPOOL, comments), bufferPoolName);
    }

    [ExcludeFromCodeCoverage]
    internal Db2BufferPool CreateBufferPool(
        Db2Keyword bUFFERPOOL,
        SqlName bufferPoolName)
    {
        return new Db2BufferPool(bUFFERPOOL, bufferPoolName);
    }


    /// <summary>
    /// Unlike ValuesRow, both parentheses here are always built, so an empty container list still
    /// yields a pair of parentheses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ContainerClause ContainerClause(
        Sequence<Db2ContainerItem, SqlComma>? containers = default,
        Comments comments = default)
    {
        return CreateContainerClause(
            Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments),
            containers ?? Sequence<Miberia.DB2.Sql.Ast.Db2ContainerItem, Miberia.AnsiSql.AST.SqlComma>.Empty,
            Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal Db2ContainerClause CreateContainerClause(
        SqlPunctuator lpar,
        Sequence<Db2ContainerItem, SqlComma> containers,
        SqlPunctuator rpar)
    {
        return new Db2ContainerClause(lpar, containers, rpar);
    }


    /// <summary>
    /// No tokens are built and there is no comments parameter; the three parts go straight through
    /// to CreateContainerItem.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ContainerItem ContainerItem(
        Db2FileDeviceKeyword keyword,
        SqlExpr containerString,
        SqlExpr numberOfPages)
    {
        return CreateContainerItem(keyword, containerString, numberOfPages);
    }

    [ExcludeFromCodeCoverage]
    internal Db2ContainerItem CreateContainerItem(
        Db2FileDeviceKeyword keyword,
        SqlExpr containerString,
        SqlExpr numberOfPages)
    {
        return new Db2ContainerItem(keyword, containerString, numberOfPages);
    }


    /// <summary>
    /// CREATE and TABLESPACE always come from the standard keyword set; mode is wrapped with
    /// Option.New even when left at its default, and a null option list becomes an empty sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2CreateTablespace CreateTablespace(
        SqlName tablespaceName,
        Db2CreateTablespaceMode mode = default,
        Sequence<Db2TablespaceBodyOption>? tablespaceOption = default,
        Comments comments = default)
    {
        return CreateCreateTablespace(
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments),
            Option.New(mode),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Tablespace, comments),
            tablespaceName,
            tablespaceOption ?? Sequence<Miberia.DB2.Sql.Ast.Db2TablespaceBodyOption>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal Db2CreateTablespace CreateCreateTablespace(
        SqlKeyword create,
        Option<Db2CreateTablespaceMode> mode,
        SqlKeyword tablespace,
        SqlName tablespaceName,
        Sequence<Db2TablespaceBodyOption> tablespaceOption)
    {
        return new Db2CreateTablespace(create, mode, tablespace, tablespaceName, tablespaceOption);
    }


    /// <summary>
    /// USING is always built, and onDBPartitions is wrapped with Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2DatabaseContainer DatabaseContainer(
        Db2ContainerClause container = default,
        Db2OnDBPartitionsClause onDBPartitions = default,
        Comments comments = default)
    {
        return CreateDatabaseContainer(
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments),
            container ?? Miberia.DB2.Sql.Ast.Db2Emit.Instance.ContainerClause(),
            Option.New(onDBPartitions));
    }

    [ExcludeFromCodeCoverage]
    internal Db2DatabaseContainer CreateDatabaseContainer(
        SqlKeyword @using,
        Db2ContainerClause container,
        Option<Db2OnDBPartitionsClause> onDBPartitions)
    {
        return new Db2DatabaseContainer(@using, container, onDBPartitions);
    }


    /// <summary>
    /// DATA comes from the standard keyword set and TAG from the DB2 set; value is a choice between
    /// a DB2 keyword and an expression and is stored unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2DataTag DataTag(
        Choice<Db2Keyword, SqlExpr> value,
        Comments comments = default)
    {
        return CreateDataTag(
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Data, comments),
            Miberia.DB2.Sql.Ast.Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.TAG, comments),
            value);
    }

    [ExcludeFromCodeCoverage]
    internal Db2DataTag CreateDataTag(
        SqlKeyword data,
        Db2Keyword tAG,
        Choice<Db2Keyword, SqlExpr> value)
    {
        return new Db2DataTag(data, tAG, value);
    }


    /// <summary>
    /// Builds DROPPED TABLE RECOVERY followed by an on/off keyword; the caller's OnOffKeyword is
    /// turned into a SqlOnOffKeyword token through SqlEmit.Instance, so it gets the same comments
    /// as the other three tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2DroppedTableRecovery DroppedTableRecovery(
        OnOffKeyword keyword,
        Comments comments = default)
    {
        return CreateDroppedTableRecovery(
            Miberia.DB2.Sql.Ast.Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DROPPED, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments),
            Miberia.DB2.Sql.Ast.Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.RECOVERY, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.OnOffKeyword(keyword, comments));
    }

    [ExcludeFromCodeCoverage]
    internal Db2DroppedTableRecovery CreateDroppedTableRecovery(
        Db2Keyword dROPPED,
        SqlKeyword table,
        Db2Keyword rECOVERY,
        SqlOnOffKeyword keyword)
    {
        return new Db2DroppedTableRecovery(dROPPED, table, rECOVERY, keyword);
    }


    /// <summary>
    /// EXTENTSIZE is built here; the page count can be any expression, and the size unit is wrapped
    /// with Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ExtentSize ExtentSize(
        SqlExpr numberOfPages,
        Db2SizeKindKeyword sizeKind = default,
        Comments comments = default)
    {
        return CreateExtentSize(
            Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.EXTENTSIZE, comments),
            numberOfPages,
            Option.New(sizeKind));
    }

    [ExcludeFromCodeCoverage]
    internal Db2ExtentSize CreateExtentSize(
        Db2Keyword eXTENTSIZE,
        SqlExpr numberOfPages,
        Option<Db2SizeKindKeyword> sizeKind)
    {
        return new Db2ExtentSize(eXTENTSIZE, numberOfPages, sizeKind);
    }


    /// <summary>
    /// FILE, SYSTEM and CACHING are always emitted, and only the leading NO depends on the flag,
    /// with null falling back to fileSystemCachingNoDefaultValue; so FileSystemCaching(no: true)
    /// gives NO FILE SYSTEM CACHING.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2FileSystemCaching FileSystemCaching(
        bool? no = default,
        Comments comments = default)
    {
        return CreateFileSystemCaching(
            no ?? fileSystemCachingNoDefaultValue ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments) : Option<SqlKeyword>.Empty,
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.File, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.System, comments),
            Miberia.DB2.Sql.Ast.Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.CACHING, comments));
    }

    [ExcludeFromCodeCoverage]
    internal Db2FileSystemCaching CreateFileSystemCaching(
        Option<SqlKeyword> no,
        SqlKeyword file,
        SqlKeyword system,
        Db2Keyword cACHING)
    {
        return new Db2FileSystemCaching(no, file, system, cACHING);
    }


    /// <summary>
    /// The TO keyword and the second partition number are decided independently: TO follows the
    /// flag or fromNToMToDefaultValue, while partitionNumber2 is wrapped with Option.New whether or
    /// not TO is emitted.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2FromNToM FromNToM(
        SqlExpr partitionNumber1,
        bool? to = default,
        SqlExpr partitionNumber2 = default,
        Comments comments = default)
    {
        return CreateFromNToM(
            partitionNumber1,
            to ?? fromNToMToDefaultValue ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments) : Option<SqlKeyword>.Empty,
            Option.New(partitionNumber2));
    }

    [ExcludeFromCodeCoverage]
    internal Db2FromNToM CreateFromNToM(
        SqlExpr partitionNumber1,
        Option<SqlKeyword> to,
        Option<SqlExpr> partitionNumber2)
    {
        return new Db2FromNToM(partitionNumber1, to, partitionNumber2);
    }


    /// <summary>
    /// INCREASESIZE is built here, but the unit arrives as an existing choice between a standard
    /// keyword and a DB2 size-kind keyword, and it is neither wrapped nor defaulted.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2IncreaseSize IncreaseSize(
        SqlExpr size,
        Choice<SqlKeyword, Db2SizeKindKeyword> sizeKindOrPercent,
        Comments comments = default)
    {
        return CreateIncreaseSize(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.INCREASESIZE, comments), size, sizeKindOrPercent);
    }

    [ExcludeFromCodeCoverage]
    internal Db2IncreaseSize CreateIncreaseSize(
        Db2Keyword iNCREASESIZE,
        SqlExpr size,
        Choice<SqlKeyword, Db2SizeKindKeyword> sizeKindOrPercent)
    {
        return new Db2IncreaseSize(iNCREASESIZE, size, sizeKindOrPercent);
    }


    /// <summary>
    /// IN is always emitted and groupName is required; DATABASE, PARTITION and GROUP are each
    /// resolved from their own flag or default field, so group: false with the other two set to
    /// true gives IN DATABASE PARTITION followed by the name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2InDatabasePartitionGroup InDatabasePartitionGroup(
        SqlName groupName,
        bool? database = default,
        bool? partition = default,
        bool? group = default,
        Comments comments = default)
    {
        return CreateInDatabasePartitionGroup(
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.In, comments),
            database ?? inDatabasePartitionGroupDatabaseDefaultValue ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Database, comments) : Option<SqlKeyword>.Empty,
            partition ?? inDatabasePartitionGroupPartitionDefaultValue ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments) : Option<SqlKeyword>.Empty,
            group ?? inDatabasePartitionGroupGroupDefaultValue ? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Group, comments) : Option<SqlKeyword>.Empty,
            groupName);
    }

    [ExcludeFromCodeCoverage]
    internal Db2InDatabasePartitionGroup CreateInDatabasePartitionGroup(
        SqlKeyword @in,
        Option<SqlKeyword> database,
        Option<SqlKeyword> partition,
        Option<SqlKeyword> group,
        SqlName groupName)
    {
        return new Db2InDatabasePartitionGroup(@in, database, partition, group, groupName);
    }


    /// <summary>
    /// Same shape as ExtentSize: INITIALSIZE is built here, the size expression is stored as given,
    /// and the unit is wrapped with Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2InitialSize InitialSize(
        SqlExpr size,
        Db2SizeKindKeyword sizeKind = default,
        Comments comments = default)
    {
        return CreateInitialSize(
            Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.INITIALSIZE, comments),
            size,
            Option.New(sizeKind));
    }

    [ExcludeFromCodeCoverage]
    internal Db2InitialSize CreateInitialSize(
        Db2Keyword iNITIALSIZE,
        SqlExpr size,
        Option<Db2SizeKindKeyword> sizeKind)
    {
        return new Db2InitialSize(iNITIALSIZE, size, sizeKind);
    }


    /// <summary>
    /// Only wraps the given keyword; no tokens or comments are involved.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2LargeOrRegularMode LargeOrRegularMode(Db2LargeRegularKeyword keyword)
    {
        return CreateLargeOrRegularMode(keyword);
    }

    [ExcludeFromCodeCoverage]
    internal Db2LargeOrRegularMode CreateLargeOrRegularMode(Db2LargeRegularKeyword keyword)
    {
        return new Db2LargeOrRegularMode(keyword);
    }


    /// <summary>
    /// MANAGED, AUTOMATIC and STORAGE are DB2 keywords and BY is a standard one, and all four are
    /// always emitted; the storage group and size attributes are each wrapped with Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ManagedByAutomaticStorage ManagedByAutomaticStorage(
        Db2StorageGroup storageGroup = default,
        Db2SizeAttributes sizeAttributes = default,
        Comments comments = default)
    {
        return CreateManagedByAutomaticStorage(
            Miberia.DB2.Sql.Ast.Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.MANAGED, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments),
            Miberia.DB2.Sql.Ast.Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.AUTOMATIC, comments),
            Miberia.DB2.Sql.Ast.Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.STORAGE, comments),
            Option.New(storageGroup),
            Option.New(sizeAttributes));
    }

    [ExcludeFromCodeCoverage]
    internal Db2ManagedByAutomaticStorage CreateManagedByAutomaticStorage(
        Db2Keyword mANAGED,
        SqlKeyword by,
        Db2Keyword aUTOMATIC,
        Db2Keyword sTORAGE,
        Option<Db2StorageGroup> storageGroup,
        Option<Db2SizeAttributes> sizeAttributes)
    {
        return new Db2ManagedByAutomaticStorage(mANAGED, by, aUTOMATIC, sTORAGE, storageGroup, sizeAttributes);
    }


    /// <summary>
    /// MANAGED BY DATABASE is always emitted; a null container list becomes an empty sequence, and
    /// the size attributes are wrapped with Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ManagedByDatabase ManagedByDatabase(
        Sequence<Db2DatabaseContainer>? usingContainers = default,
        Db2SizeAttributes sizeAttributes = default,
        Comments comments = default)
    {
        return CreateManagedByDatabase(
            Miberia.DB2.Sql.Ast.Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.MANAGED, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Database, comments),
            usingContainers ?? Sequence<Miberia.DB2.Sql.Ast.Db2DatabaseContainer>.Empty,
            Option.New(sizeAttributes));
    }

    [ExcludeFromCodeCoverage]
    internal Db2ManagedByDatabase CreateManagedByDatabase(
        Db2Keyword mANAGED,
        SqlKeyword by,
        SqlKeyword database,
        Sequence<Db2DatabaseContainer> usingContainers,
        Option<Db2SizeAttributes> sizeAttributes)
    {
        return new Db2ManagedByDatabase(mANAGED, by, database, usingContainers, sizeAttributes);
    }


    /// <summary>
    /// MANAGED BY SYSTEM is always emitted, and a null container list is replaced by an empty
    /// sequence; this form takes no size attributes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2ManagedBySystem ManagedBySystem(
        Sequence<Db2SystemContainer>? containers = default,
        Comments comments = default)
    {
        return CreateManagedBySystem(
            Miberia.DB2.Sql.Ast.Db2Emit.Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.MANAGED, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments),
            Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.System, comments),
            containers ?? Sequence<Miberia.DB2.Sql.Ast.Db2SystemContainer>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal Db2ManagedBySystem CreateManagedBySystem(
        Db2Keyword mANAGED,
        SqlKeyword by,
        SqlKeyword system,
        Sequence<Db2SystemContainer> containers)
    {
        return new Db2ManagedBySystem(mANAGED, by, system, containers);
    }


    /// <summary>
    /// MAXSIZE comes from the DB2 keyword set; size is a choice between an expression and a keyword
    /// and is passed through as given, while the unit is wrapped with Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2Maxsize Maxsize(
        Choice<SqlExpr, SqlKeyword> size,
        Db2SizeKindKeyword sizeKind = default,
        Comments comments = default)
    {
        return CreateMaxsize(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.MAXSIZE, comments), size, Option.New(sizeKind));
    }
}
