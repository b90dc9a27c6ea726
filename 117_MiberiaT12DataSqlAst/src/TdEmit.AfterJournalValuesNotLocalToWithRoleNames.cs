namespace Miberia.T12Data.Sql.Ast
{
  using System.Diagnostics.CodeAnalysis;
  using AnsiSql.AST;
  using Zenletia.Common.AST;

  /// <summary>
  /// Factory that creates all <see cref="TdAst"/> node instances
  /// with default values (such as "AS" keyword, "JOIN" for "INNER",
  /// commas for lists, etc).
  /// </summary>
  public partial class TdEmit
    : Emit
  {
    

    /// <summary>
    /// Creates a new <see cref="TdAfterJournalValuesNotLocal"/> instance.
    /// </summary>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdAfterJournalValuesNotLocal"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdAfterJournalValuesNotLocal AfterJournalValuesNotLocal(Comments comments = default)
    {
      // NOT and LOCAL both come from the ANSI emitter and share the same `comments`.
      return
        CreateAfterJournalValuesNotLocal(
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments),
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Local, comments));
    }
    /// <summary>
    /// Creates a new <see cref="TdAfterJournalValuesNotLocal"/> instance.
    /// </summary>
    /// <param name="not">The value to set in <see cref="TdAfterJournalValuesNotLocal.Not"/> .</param>
    /// <param name="local">The value to set in <see cref="TdAfterJournalValuesNotLocal.Local"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdAfterJournalValuesNotLocal"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdAfterJournalValuesNotLocal CreateAfterJournalValuesNotLocal(Miberia.AnsiSql.AST.SqlKeyword not, Miberia.AnsiSql.AST.SqlKeyword local)
    {
      return new TdAfterJournalValuesNotLocal(not, local);
    }

    /// <summary>
    /// Creates a new <see cref="TdCDKeyword"/> instance.
    /// </summary>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdCDKeyword"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdCDKeyword CDKeyword(Comments comments = default)
    {
      // CD is not an ANSI keyword, so it comes from this factory's own keyword set.
      return
        CreateCDKeyword(
          Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Cd, comments));
    }
    /// <summary>
    /// Creates a new <see cref="TdCDKeyword"/> instance.
    /// </summary>
    /// <param name="cd">The value to set in <see cref="TdCDKeyword.Cd"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdCDKeyword"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdCDKeyword CreateCDKeyword(TdKeyword cd)
    {
      return new TdCDKeyword(cd);
    }

    /// <summary>
    /// Creates a new <see cref="TdCreateDatabase"/> instance.
    /// </summary>
    /// <param name="createDatabase">The value to set in <see cref="TdCreateDatabase.CreateDatabase"/> .</param>
    /// <param name="name">The value to set in <see cref="TdCreateDatabase.Name"/> .</param>
    /// <param name="from">The value to set in <see cref="TdCreateDatabase.From"/> ..</param>
    /// <param name="createOptions">The value to set in <see cref="TdCreateDatabase.CreateOptions"/> ..</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdCreateDatabase"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdCreateDatabase CreateDatabase(TdCreateDatabaseKeywordAbstract createDatabase, Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlFromClause from = null, Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> createOptions = null, Comments comments = default)
    {
      // AS is always created, even when `createOptions` is null and an empty sequence is used. A
      // null `createOptions` becomes the shared empty sequence, so the node never holds a null
      // list. `comments` is given only to the AS keyword, because the name and the keyword node
      // come from the caller.
      return
        CreateCreateDatabase(
          createDatabase,
          name,
          Zenletia.Common.AST.Option.New(from),
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments),
          createOptions == null ? Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma>.Empty : createOptions);
    }
    /// <summary>
    /// Creates a new <see cref="TdCreateDatabase"/> instance.
    /// </summary>
    /// <param name="createDatabase">The value to set in <see cref="TdCreateDatabase.CreateDatabase"/> .</param>
    /// <param name="name">The value to set in <see cref="TdCreateDatabase.Name"/> .</param>
    /// <param name="from">The value to set in <see cref="TdCreateDatabase.From"/> ..</param>
    /// <param name="aas">The value to set in <see cref="TdCreateDatabase.As"/> ..</param>
    /// <param name="createOptions">The value to set in <see cref="TdCreateDatabase.CreateOptions"/> ..</param>
    /// <returns>
    /// An instance of <see cref="TdCreateDatabase"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdCreateDatabase CreateCreateDatabase(TdCreateDatabaseKeywordAbstract createDatabase, Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlFromClause> from, Miberia.AnsiSql.AST.SqlKeyword aas, Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> createOptions)
    {
      return new TdCreateDatabase(createDatabase, name, from, aas, createOptions);
    }

    /// <summary>
    /// Creates a new <see cref="TdCreateDatabaseKeyword"/> instance.
    /// </summary>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdCreateDatabaseKeyword"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdCreateDatabaseKeyword CreateDatabaseKeyword(Comments comments = default)
    {
      // CREATE and DATABASE are both ANSI keywords and share the `comments` value.
      return
        CreateCreateDatabaseKeyword(
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Create, comments),
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Database, comments));
    }
    /// <summary>
    /// Creates a new <see cref="TdCreateDatabaseKeyword"/> instance.
    /// </summary>
    /// <param name="create">The value to set in <see cref="TdCreateDatabaseKeyword.Create"/> .</param>
    /// <param name="database">The value to set in <see cref="TdCreateDatabaseKeyword.Database"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdCreateDatabaseKeyword"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdCreateDatabaseKeyword CreateCreateDatabaseKeyword(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword database)
    {
      return new TdCreateDatabaseKeyword(create, database);
    }

    /// <summary>
    /// Creates a new <see cref="TdDataBaseName"/> instance.
    /// </summary>
    /// <param name="name">The value to set in <see cref="TdDataBaseName.Name"/> .</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdDataBaseName"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdDataBaseName DataBaseName(Miberia.AnsiSql.AST.SqlName name, Comments comments = default)
    {
      // Only the DATABASE keyword is built here, and the name is supplied by the caller.
      return
        CreateDataBaseName(
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Database, comments),
          name);
    }
    /// <summary>
    /// Creates a new <see cref="TdDataBaseName"/> instance.
    /// </summary>
    /// <param name="name">The value to set in <see cref="TdDataBaseName.Name"/> .</param>
    /// <param name="database">The value to set in <see cref="TdDataBaseName.Database"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdDataBaseName"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdDataBaseName CreateDataBaseName(Miberia.AnsiSql.AST.SqlKeyword database, Miberia.AnsiSql.AST.SqlName name)
    {
      return new TdDataBaseName(database, name);
    }

    /// <summary>
    /// Creates a new <see cref="TdDropDatabase"/> instance.
    /// </summary>
    /// <param name="name">The value to set in <see cref="TdDropDatabase.Name"/> .</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdDropDatabase"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdDropDatabase DropDatabase(Miberia.AnsiSql.AST.SqlName name, Comments comments = default)
    {
      // DROP and DATABASE share the `comments` value.
      return
        CreateDropDatabase(
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Drop, comments),
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Database, comments),
          name);
    }
    /// <summary>
    /// Creates a new <see cref="TdDropDatabase"/> instance.
    /// </summary>
    /// <param name="drop">The value to set in <see cref="TdDropDatabase.Drop"/> .</param>
    /// <param name="database">The value to set in <see cref="TdDropDatabase.Database"/> .</param>
    /// <param name="name">The value to set in <see cref="TdDropDatabase.Name"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdDropDatabase"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdDropDatabase CreateDropDatabase(Miberia.AnsiSql.AST.SqlKeyword drop, Miberia.AnsiSql.AST.SqlKeyword database, Miberia.AnsiSql.AST.SqlName name)
    {
      return new TdDropDatabase(drop, database, name);
    }

    /// <summary>
    /// Creates a new <see cref="TdHelpDatabase"/> instance.
    /// </summary>
    /// <param name="name">The value to set in <see cref="TdHelpDatabase.Name"/> .</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdHelpDatabase"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdHelpDatabase HelpDatabase(Miberia.AnsiSql.AST.SqlName name, Comments comments = default)
    {
      // HELP comes from this dialect's keyword set and DATABASE from the ANSI one. Both receive
      // the same `comments`.
      return
        CreateHelpDatabase(
          Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Help, comments),
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Database, comments),
          name);
    }
    /// <summary>
    /// Creates a new <see cref="TdHelpDatabase"/> instance.
    /// </summary>
    /// <param name="help">The value to set in <see cref="TdHelpDatabase.Help"/> .</param>
    /// <param name="database">The value to set in <see cref="TdHelpDatabase.Database"/> .</param>
    /// <param name="name">The value to set in <see cref="TdHelpDatabase.Name"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdHelpDatabase"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdHelpDatabase CreateHelpDatabase(TdKeyword help, Miberia.AnsiSql.AST.SqlKeyword database, Miberia.AnsiSql.AST.SqlName name)
    {
      return new TdHelpDatabase(help, database, name);
    }

    /// <summary>
    /// Creates a new <see cref="TdModifyDatabase"/> instance.
    /// </summary>
    /// <param name="name">The value to set in <see cref="TdModifyDatabase.Name"/> .</param>
    /// <param name="modifyOptions">The value to set in <see cref="TdModifyDatabase.ModifyOptions"/> ..</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdModifyDatabase"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdModifyDatabase ModifyDatabase(Miberia.AnsiSql.AST.SqlName name, Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> modifyOptions = null, Comments comments = default)
    {
      // MODIFY, DATABASE and AS all receive the same `comments`. A null `modifyOptions` becomes
      // the empty sequence, so the node always has a list, possibly with no items.
      return
        CreateModifyDatabase(
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Modify, comments),
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Database, comments),
          name,
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments),
          modifyOptions == null ? Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma>.Empty : modifyOptions);
    }
    /// <summary>
    /// Creates a new <see cref="TdModifyDatabase"/> instance.
    /// </summary>
    /// <param name="modify">The value to set in <see cref="TdModifyDatabase.Modify"/> .</param>
    /// <param name="database">The value to set in <see cref="TdModifyDatabase.Database"/> .</param>
    /// <param name="name">The value to set in <see cref="TdModifyDatabase.Name"/> .</param>
    /// <param name="aas">The value to set in <see cref="TdModifyDatabase.As"/> .</param>
    /// <param name="modifyOptions">The value to set in <see cref="TdModifyDatabase.ModifyOptions"/> ..</param>
    /// <returns>
    /// An instance of <see cref="TdModifyDatabase"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdModifyDatabase CreateModifyDatabase(Miberia.AnsiSql.AST.SqlKeyword modify, Miberia.AnsiSql.AST.SqlKeyword database, Miberia.AnsiSql.AST.SqlName name, Miberia.AnsiSql.AST.SqlKeyword aas, Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> modifyOptions)
    {
      return new TdModifyDatabase(modify, database, name, aas, modifyOptions);
    }

    /// <summary>
    /// Creates a new <see cref="TdOverrideOnError"/> instance.
    /// </summary>
    /// <param name="not">The value to set in <see cref="TdOverrideOnError.Not"/> .</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdOverrideOnError"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdOverrideOnError OverrideOnError(bool? not = default, Comments comments = default)
    {
      // The NOT keyword is added only when `not` resolves to true. When the caller passes null,
      // the class field decides, and it starts false, so `OverrideOnError()` gives OVERRIDE ON
      // ERROR and `OverrideOnError(true)` gives OVERRIDE NOT ON ERROR. The same `comments` value
      // goes to every keyword built here, not only the first one.
      return
        CreateOverrideOnError(
          Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Override, comments),
          (not ?? this.overrideOnErrorNotDefaultValue) ? Zenletia.Common.AST.Option.New(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments)) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty,
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments),
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Error, comments));
    }
    /// <summary>
    /// Creates a new <see cref="TdOverrideOnError"/> instance.
    /// </summary>
    /// <param name="override">The value to set in <see cref="TdOverrideOnError.Override"/> .</param>
    /// <param name="not">The value to set in <see cref="TdOverrideOnError.Not"/> .</param>
    /// <param name="on">The value to set in <see cref="TdOverrideOnError.On"/> .</param>
    /// <param name="error">The value to set in <see cref="TdOverrideOnError.Error"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdOverrideOnError"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdOverrideOnError CreateOverrideOnError(TdKeyword @override, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword on, Miberia.AnsiSql.AST.SqlKeyword error)
    {
      return new TdOverrideOnError(@override, not, on, error);
    }

    /// <summary>
    /// Creates a new <see cref="TdSkew"/> instance.
    /// </summary>
    /// <param name="expression">The value to set in <see cref="TdSkew.Expression"/> .</param>
    /// <param name="percent">The value to set in <see cref="TdSkew.Percent"/> .</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdSkew"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdSkew Skew(Miberia.AnsiSql.AST.SqlExpr expression, bool? percent = default, Comments comments = default)
    {
      // PERCENT is optional and defaults to absent through `skewPercentDefaultValue`. For example,
      // `Skew(e)` gives SKEW = e and `Skew(e, true)` gives SKEW = e PERCENT. The SKEW keyword
      // comes from this dialect's own keyword set, while "=" and PERCENT come from the ANSI
      // emitter.
      return
        CreateSkew(
          Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Skew, comments),
          Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments),
          expression,
          (percent ?? this.skewPercentDefaultValue) ? Zenletia.Common.AST.Option.New(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Percent, comments)) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty);
    }
    /// <summary>
    /// Creates a new <see cref="TdSkew"/> instance.
    /// </summary>
    /// <param name="skew">The value to set in <see cref="TdSkew.Skew"/> .</param>
    /// <param name="equal">The value to set in <see cref="TdSkew.Equal"/> .</param>
    /// <param name="expression">The value to set in <see cref="TdSkew.Expression"/> .</param>
    /// <param name="percent">The value to set in <see cref="TdSkew.Percent"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdSkew"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdSkew CreateSkew(TdKeyword skew, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlExpr expression, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> percent)
    {
      return new TdSkew(skew, equal, expression, percent);
    }

    /// <summary>
    /// Creates a new <see cref="TdStorageOption"/> instance.
    /// </summary>
    /// <param name="expression">The value to set in <see cref="TdStorageOption.Expression"/> .</param>
    /// <param name="bytes">The value to set in <see cref="TdStorageOption.Bytes"/> .</param>
    /// <param name="skew">The value to set in <see cref="TdStorageOption.Skew"/> .</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdStorageOption"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdStorageOption StorageOption(Miberia.AnsiSql.AST.SqlExpr expression, bool? bytes = default, TdSkew skew = null, Comments comments = default)
    {
      // The node has no leading keyword of its own and starts at "=", so the caller supplies
      // whatever name goes before it. BYTES is added only when `bytes` resolves to true, and the
      // field default is false. The `skew` argument may be null, and it is wrapped as an optional
      // part.
      return
        CreateStorageOption(
          Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Equal, comments),
          expression,
          (bytes ?? this.storageOptionBytesDefaultValue) ? Zenletia.Common.AST.Option.New(Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Bytes, comments)) : Zenletia.Common.AST.Option<TdKeyword>.Empty,
          Zenletia.Common.AST.Option.New(skew));
    }
    /// <summary>
    /// Creates a new <see cref="TdStorageOption"/> instance.
    /// </summary>
    /// <param name="equal">The value to set in <see cref="TdStorageOption.Equal"/> .</param>
    /// <param name="expression">The value to set in <see cref="TdStorageOption.Expression"/> .</param>
    /// <param name="bytes">The value to set in <see cref="TdStorageOption.Bytes"/> .</param>
    /// <param name="skew">The value to set in <see cref="TdStorageOption.Skew"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdStorageOption"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdStorageOption CreateStorageOption(Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlExpr expression, Zenletia.Common.AST.Option<TdKeyword> bytes, Zenletia.Common.AST.Option<TdSkew> skew)
    {
      return new TdStorageOption(equal, expression, bytes, skew);
    }

    /// <summary>
    /// Creates a new <see cref="TdAutoColumnAttribute"/> instance.
    /// </summary>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdAutoColumnAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdAutoColumnAttribute AutoColumnAttribute(Comments comments = default)
    {
      // AUTO is a dialect keyword, while COLUMN is taken from the ANSI set.
      return
        CreateAutoColumnAttribute(
          Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Auto, comments),
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Column, comments));
    }
    /// <summary>
    /// Creates a new <see cref="TdAutoColumnAttribute"/> instance.
    /// </summary>
    /// <param name="auto">The value to set in <see cref="TdAutoColumnAttribute.Auto"/> .</param>
    /// <param name="column">The value to set in <see cref="TdAutoColumnAttribute.Column"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdAutoColumnAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdAutoColumnAttribute CreateAutoColumnAttribute(TdKeyword auto, Miberia.AnsiSql.AST.SqlKeyword column)
    {
      return new TdAutoColumnAttribute(auto, column);
    }

    /// <summary>
    /// Creates a new <see cref="TdCaseSpecificAttribute"/> instance.
    /// </summary>
    /// <param name="caseSpecificPhrase">The value to set in <see cref="TdCaseSpecificAttribute.CaseSpecificPhrase"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdCaseSpecificAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdCaseSpecificAttribute CaseSpecificAttribute(TdCaseSpecificPhrase caseSpecificPhrase)
    {
      // This builder adds nothing, because the phrase node already carries its own keywords.
      return
        CreateCaseSpecificAttribute(
          caseSpecificPhrase);
    }
    /// <summary>
    /// Creates a new <see cref="TdCaseSpecificAttribute"/> instance.
    /// </summary>
    /// <param name="caseSpecificPhrase">The value to set in <see cref="TdCaseSpecificAttribute.CaseSpecificPhrase"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdCaseSpecificAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdCaseSpecificAttribute CreateCaseSpecificAttribute(TdCaseSpecificPhrase caseSpecificPhrase)
    {
      return new TdCaseSpecificAttribute(caseSpecificPhrase);
    }

    /// <summary>
    /// Creates a new <see cref="TdCharacterSetDataTypeAttribute"/> instance.
    /// </summary>
    /// <param name="characterSetPhrase">The value to set in <see cref="TdCharacterSetDataTypeAttribute.CharacterSetPhrase"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdCharacterSetDataTypeAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdCharacterSetDataTypeAttribute CharacterSetDataTypeAttribute(TdAbstractCharacterDataType characterSetPhrase)
    {
      // The character data type node is passed through unchanged.
      return
        CreateCharacterSetDataTypeAttribute(
          characterSetPhrase);
    }
    /// <summary>
    /// Creates a new <see cref="TdCharacterSetDataTypeAttribute"/> instance.
    /// </summary>
    /// <param name="characterSetPhrase">The value to set in <see cref="TdCharacterSetDataTypeAttribute.CharacterSetPhrase"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdCharacterSetDataTypeAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdCharacterSetDataTypeAttribute CreateCharacterSetDataTypeAttribute(TdAbstractCharacterDataType characterSetPhrase)
    {
      return new TdCharacterSetDataTypeAttribute(characterSetPhrase);
    }

    /// <summary>
    /// Creates a new <see cref="TdConstraintAttribute"/> instance.
    /// </summary>
    /// <param name="columnNames">The value to set in <see cref="TdConstraintAttribute.ColumnNames"/> ..</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdConstraintAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdConstraintAttribute ConstraintAttribute(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columnNames = null, Comments comments = default)
    {
      // A null `columnNames` becomes the empty sequence. The CONSTRAINT keyword is created after
      // the names are resolved, but it is passed as the second argument, matching the internal
      // builder's parameter order.
      return
        CreateConstraintAttribute(
          columnNames == null ? Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma>.Empty : columnNames,
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Constraint, comments));
    }
    /// <summary>
    /// Creates a new <see cref="TdConstraintAttribute"/> instance.
    /// </summary>
    /// <param name="columnNames">The value to set in <see cref="TdConstraintAttribute.ColumnNames"/> ..</param>
    /// <param name="constraint">The value to set in <see cref="TdConstraintAttribute.Constraint"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdConstraintAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdConstraintAttribute CreateConstraintAttribute(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columnNames, Miberia.AnsiSql.AST.SqlKeyword constraint)
    {
      return new TdConstraintAttribute(columnNames, constraint);
    }

    /// <summary>
    /// Creates a new <see cref="TdDefaultClauseAttribute"/> instance.
    /// </summary>
    /// <param name="defaultClause">The value to set in <see cref="TdDefaultClauseAttribute.DefaultClause"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdDefaultClauseAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdDefaultClauseAttribute DefaultClauseAttribute(Miberia.AnsiSql.AST.SqlDefaultClause defaultClause = null)
    {
      // A null `defaultClause` is replaced by the ANSI emitter's default clause. No comments
      // parameter exists here, because this builder creates no keyword of its own.
      return
        CreateDefaultClauseAttribute(
          defaultClause ?? Miberia.AnsiSql.AST.SqlEmit.Instance.DefaultClause());
    }
    /// <summary>
    /// Creates a new <see cref="TdDefaultClauseAttribute"/> instance.
    /// </summary>
    /// <param name="defaultClause">The value to set in <see cref="TdDefaultClauseAttribute.DefaultClause"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdDefaultClauseAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdDefaultClauseAttribute CreateDefaultClauseAttribute(Miberia.AnsiSql.AST.SqlDefaultClause defaultClause)
    {
      return new TdDefaultClauseAttribute(defaultClause);
    }

    /// <summary>
    /// Creates a new <see cref="TdFormatDataTypeAttribute"/> instance.
    /// </summary>
    /// <param name="quotedString">The value to set in <see cref="TdFormatDataTypeAttribute.QuotedString"/> .</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdFormatDataTypeAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdFormatDataTypeAttribute FormatDataTypeAttribute(Miberia.AnsiSql.AST.SqlLiteral quotedString, Comments comments = default)
    {
      // FORMAT comes from the ANSI set, and the text is passed through as given.
      return
        CreateFormatDataTypeAttribute(
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Format, comments),
          quotedString);
    }
    /// <summary>
    /// Creates a new <see cref="TdFormatDataTypeAttribute"/> instance.
    /// </summary>
    /// <param name="format">The value to set in <see cref="TdFormatDataTypeAttribute.Format"/> .</param>
    /// <param name="quotedString">The value to set in <see cref="TdFormatDataTypeAttribute.QuotedString"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdFormatDataTypeAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdFormatDataTypeAttribute CreateFormatDataTypeAttribute(Miberia.AnsiSql.AST.SqlKeyword format, Miberia.AnsiSql.AST.SqlLiteral quotedString)
    {
      return new TdFormatDataTypeAttribute(format, quotedString);
    }

    /// <summary>
    /// Creates a new <see cref="TdNamedAttribute"/> instance.
    /// </summary>
    /// <param name="name">The value to set in <see cref="TdNamedAttribute.Name"/> .</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdNamedAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdNamedAttribute NamedAttribute(Miberia.AnsiSql.AST.SqlName name, Comments comments = default)
    {
      // NAMED comes from this dialect's keyword set.
      return
        CreateNamedAttribute(
          Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Named, comments),
          name);
    }
    /// <summary>
    /// Creates a new <see cref="TdNamedAttribute"/> instance.
    /// </summary>
    /// <param name="named">The value to set in <see cref="TdNamedAttribute.Named"/> .</param>
    /// <param name="name">The value to set in <see cref="TdNamedAttribute.Name"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdNamedAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdNamedAttribute CreateNamedAttribute(TdKeyword named, Miberia.AnsiSql.AST.SqlName name)
    {
      return new TdNamedAttribute(named, name);
    }

    /// <summary>
    /// Creates a new <see cref="TdNoCompressAttribute"/> instance.
    /// </summary>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdNoCompressAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdNoCompressAttribute NoCompressAttribute(Comments comments = default)
    {
      // NO is an ANSI keyword and COMPRESS a dialect keyword, in that order.
      return
        CreateNoCompressAttribute(
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments),
          Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Compress, comments));
    }
    /// <summary>
    /// Creates a new <see cref="TdNoCompressAttribute"/> instance.
    /// </summary>
    /// <param name="no">The value to set in <see cref="TdNoCompressAttribute.No"/> .</param>
    /// <param name="compress">The value to set in <see cref="TdNoCompressAttribute.Compress"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdNoCompressAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdNoCompressAttribute CreateNoCompressAttribute(Miberia.AnsiSql.AST.SqlKeyword no, TdKeyword compress)
    {
      return new TdNoCompressAttribute(no, compress);
    }

    /// <summary>
    /// Creates a new <see cref="TdNotNullAttribute"/> instance.
    /// </summary>
    /// <param name="not">The value to set in <see cref="TdNotNullAttribute.Not"/> .</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdNotNullAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdNotNullAttribute NotNullAttribute(bool? not = default, Comments comments = default)
    {
      // With `not` left null, the field default (false) applies, so `NotNullAttribute()` gives
      // just NULL. Pass true to get NOT NULL.
      return
        CreateNotNullAttribute(
          (not ?? this.notNullAttributeNotDefaultValue) ? Zenletia.Common.AST.Option.New(Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments)) : Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty,
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Null, comments));
    }
    /// <summary>
    /// Creates a new <see cref="TdNotNullAttribute"/> instance.
    /// </summary>
    /// <param name="not">The value to set in <see cref="TdNotNullAttribute.Not"/> .</param>
    /// <param name="null">The value to set in <see cref="TdNotNullAttribute.Null"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdNotNullAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdNotNullAttribute CreateNotNullAttribute(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword @null)
    {
      return new TdNotNullAttribute(not, @null);
    }

    /// <summary>
    /// Creates a new <see cref="TdTitleDataTypeAttribute"/> instance.
    /// </summary>
    /// <param name="quotedString">The value to set in <see cref="TdTitleDataTypeAttribute.QuotedString"/> .</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdTitleDataTypeAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdTitleDataTypeAttribute TitleDataTypeAttribute(Miberia.AnsiSql.AST.SqlLiteralExpr quotedString, Comments comments = default)
    {
      // TITLE is a dialect keyword. The title text must already be a literal expression.
      return
        CreateTitleDataTypeAttribute(
          Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Title, comments),
          quotedString);
    }
    /// <summary>
    /// Creates a new <see cref="TdTitleDataTypeAttribute"/> instance.
    /// </summary>
    /// <param name="title">The value to set in <see cref="TdTitleDataTypeAttribute.Title"/> .</param>
    /// <param name="quotedString">The value to set in <see cref="TdTitleDataTypeAttribute.QuotedString"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdTitleDataTypeAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdTitleDataTypeAttribute CreateTitleDataTypeAttribute(TdKeyword title, Miberia.AnsiSql.AST.SqlLiteralExpr quotedString)
    {
      return new TdTitleDataTypeAttribute(title, quotedString);
    }

    /// <summary>
    /// Creates a new <see cref="TdUpperCaseAttribute"/> instance.
    /// </summary>
    /// <param name="uppercasePhrase">The value to set in <see cref="TdUpperCaseAttribute.UppercasePhrase"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdUpperCaseAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdUpperCaseAttribute UpperCaseAttribute(TdUppercasePhrase uppercasePhrase)
    {
      // The phrase node is passed through unchanged.
      return
        CreateUpperCaseAttribute(
          uppercasePhrase);
    }
    /// <summary>
    /// Creates a new <see cref="TdUpperCaseAttribute"/> instance.
    /// </summary>
    /// <param name="uppercasePhrase">The value to set in <see cref="TdUpperCaseAttribute.UppercasePhrase"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdUpperCaseAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdUpperCaseAttribute CreateUpperCaseAttribute(TdUppercasePhrase uppercasePhrase)
    {
      return new TdUpperCaseAttribute(uppercasePhrase);
    }

    /// <summary>
    /// Creates a new <see cref="TdWithDefaultAttribute"/> instance.
    /// </summary>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdWithDefaultAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdWithDefaultAttribute WithDefaultAttribute(Comments comments = default)
    {
      // Builds WITH DEFAULT from two ANSI keywords.
      return
        CreateWithDefaultAttribute(
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments));
    }
    /// <summary>
    /// Creates a new <see cref="TdWithDefaultAttribute"/> instance.
    /// </summary>
    /// <param name="with">The value to set in <see cref="TdWithDefaultAttribute.With"/> .</param>
    /// <param name="default">The value to set in <see cref="TdWithDefaultAttribute.Default"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdWithDefaultAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdWithDefaultAttribute CreateWithDefaultAttribute(Miberia.AnsiSql.AST.SqlKeyword @with, Miberia.AnsiSql.AST.SqlKeyword @default)
    {
      return new TdWithDefaultAttribute(@with, @default);
    }

    /// <summary>
    /// Creates a new <see cref="TdWithSchemaAttribute"/> instance.
    /// </summary>
    /// <param name="schemaName">The value to set in <see cref="TdWithSchemaAttribute.SchemaName"/> .</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdWithSchemaAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdWithSchemaAttribute WithSchemaAttribute(Miberia.AnsiSql.AST.SqlName schemaName, Comments comments = default)
    {
      // The order is WITH, then SCHEMA, then the caller's schema name.
      return
        CreateWithSchemaAttribute(
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Schema, comments),
          schemaName);
    }
    /// <summary>
    /// Creates a new <see cref="TdWithSchemaAttribute"/> instance.
    /// </summary>
    /// <param name="with">The value to set in <see cref="TdWithSchemaAttribute.With"/> .</param>
    /// <param name="schema">The value to set in <see cref="TdWithSchemaAttribute.Schema"/> .</param>
    /// <param name="schemaName">The value to set in <see cref="TdWithSchemaAttribute.SchemaName"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdWithSchemaAttribute"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdWithSchemaAttribute CreateWithSchemaAttribute(Miberia.AnsiSql.AST.SqlKeyword @with, Miberia.AnsiSql.AST.SqlKeyword schema, Miberia.AnsiSql.AST.SqlName schemaName)
    {
      return new TdWithSchemaAttribute(@with, schema, schemaName);
    }

    /// <summary>
    /// Creates a new <see cref="TdMonitorExcludePrivileges"/> instance.
    /// </summary>
    /// <param name="privileges">The value to set in <see cref="TdMonitorExcludePrivileges.Privileges"/> ..</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdMonitorExcludePrivileges"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdMonitorExcludePrivileges MonitorExcludePrivileges(Zenletia.Common.AST.Sequence<TdPrivilegeAction, Miberia.AnsiSql.AST.SqlComma> privileges = null, Comments comments = default)
    {
      // The keyword order is BUT, then NOT, then the privileges. BUT is a dialect keyword and NOT
      // is an ANSI keyword. A null list becomes the empty comma-separated sequence.
      return
        CreateMonitorExcludePrivileges(
          Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.But, comments),
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Not, comments),
          privileges == null ? Zenletia.Common.AST.Sequence<TdPrivilegeAction, Miberia.AnsiSql.AST.SqlComma>.Empty : privileges);
    }
    /// <summary>
    /// Creates a new <see cref="TdMonitorExcludePrivileges"/> instance.
    /// </summary>
    /// <param name="but">The value to set in <see cref="TdMonitorExcludePrivileges.But"/> .</param>
    /// <param name="not">The value to set in <see cref="TdMonitorExcludePrivileges.Not"/> .</param>
    /// <param name="privileges">The value to set in <see cref="TdMonitorExcludePrivileges.Privileges"/> ..</param>
    /// <returns>
    /// An instance of <see cref="TdMonitorExcludePrivileges"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdMonitorExcludePrivileges CreateMonitorExcludePrivileges(TdKeyword but, Miberia.AnsiSql.AST.SqlKeyword not, Zenletia.Common.AST.Sequence<TdPrivilegeAction, Miberia.AnsiSql.AST.SqlComma> privileges)
    {
      return new TdMonitorExcludePrivileges(but, not, privileges);
    }

    /// <summary>
    /// Creates a new <see cref="TdMonitorPrivilege"/> instance.
    /// </summary>
    /// <param name="monitorOption">The value to set in <see cref="TdMonitorPrivilege.MonitorOption"/> ..</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdMonitorPrivilege"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdMonitorPrivilege MonitorPrivilege(Zenletia.Common.AST.Sequence<ITdMonitorPrivilegeOption> monitorOption = null, Comments comments = default)
    {
      // A null option list becomes the empty sequence, which leaves MONITOR on its own.
      return
        CreateMonitorPrivilege(
          Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Monitor, comments),
          monitorOption == null ? Zenletia.Common.AST.Sequence<ITdMonitorPrivilegeOption>.Empty : monitorOption);
    }
    /// <summary>
    /// Creates a new <see cref="TdMonitorPrivilege"/> instance.
    /// </summary>
    /// <param name="monitor">The value to set in <see cref="TdMonitorPrivilege.Monitor"/> .</param>
    /// <param name="monitorOption">The value to set in <see cref="TdMonitorPrivilege.MonitorOption"/> ..</param>
    /// <returns>
    /// An instance of <see cref="TdMonitorPrivilege"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdMonitorPrivilege CreateMonitorPrivilege(TdKeyword monitor, Zenletia.Common.AST.Sequence<ITdMonitorPrivilegeOption> monitorOption)
    {
      return new TdMonitorPrivilege(monitor, monitorOption);
    }

    /// <summary>
    /// Creates a new <see cref="TdMonitorPrivilegesList"/> instance.
    /// </summary>
    /// <param name="privileges">The value to set in <see cref="TdMonitorPrivilegesList.Privileges"/> ..</param>
    /// <returns>
    /// An instance of <see cref="TdMonitorPrivilegesList"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdMonitorPrivilegesList MonitorPrivilegesList(Zenletia.Common.AST.Sequence<TdPrivilegeAction, Miberia.AnsiSql.AST.SqlComma> privileges = null)
    {
      // A null list is replaced by the empty sequence before the internal builder runs, which
      // sends it to the empty-list branch there.
      return
        CreateMonitorPrivilegesList(
          privileges == null ? Zenletia.Common.AST.Sequence<TdPrivilegeAction, Miberia.AnsiSql.AST.SqlComma>.Empty : privileges);
    }
    /// <summary>
    /// Creates a new <see cref="TdMonitorPrivilegesList"/> instance.
    /// </summary>
    /// <param name="privileges">The value to set in <see cref="TdMonitorPrivilegesList.Privileges"/> ..</param>
    /// <returns>
    /// An instance of <see cref="TdMonitorPrivilegesList"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdMonitorPrivilegesList CreateMonitorPrivilegesList(Zenletia.Common.AST.Sequence<TdPrivilegeAction, Miberia.AnsiSql.AST.SqlComma> privileges)
    {
      // An empty privilege list is built with a blank location passed by reference, while a
      // non-empty list goes through the constructor that takes only the sequence. Keep both
      // branches if this changes, so that an empty list still gets a location value.
      if (privileges.IsEmpty && privileges.IsEmpty)
      {
        var locationInfo = new Zenletia.Common.AST.LocationInfo();
        return new TdMonitorPrivilegesList(privileges, ref locationInfo);
      }
      return new TdMonitorPrivilegesList(privileges);
    }

    /// <summary>
    /// Creates a new <see cref="TdPermanentUsers"/> instance.
    /// </summary>
    /// <param name="users">The value to set in <see cref="TdPermanentUsers.Users"/> ..</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdPermanentUsers"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdPermanentUsers PermanentUsers(Miberia.AnsiSql.AST.SqlNameList users = null, Comments comments = default)
    {
      // A null `users` is replaced by a fresh name list from the ANSI emitter, so PERMANENT is
      // always followed by a list node.
      return
        CreatePermanentUsers(
          Instance.Keyword(Miberia.T12Data.Sql.Ast.Keyword.Permanent, comments),
          users ?? Miberia.AnsiSql.AST.SqlEmit.Instance.NameList());
    }
    /// <summary>
    /// Creates a new <see cref="TdPermanentUsers"/> instance.
    /// </summary>
    /// <param name="permanent">The value to set in <see cref="TdPermanentUsers.Permanent"/> .</param>
    /// <param name="users">The value to set in <see cref="TdPermanentUsers.Users"/> ..</param>
    /// <returns>
    /// An instance of <see cref="TdPermanentUsers"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdPermanentUsers CreatePermanentUsers(TdKeyword permanent, Miberia.AnsiSql.AST.SqlNameList users)
    {
      return new TdPermanentUsers(permanent, users);
    }

    /// <summary>
    /// Creates a new <see cref="TdPrivilegeAction"/> instance.
    /// </summary>
    /// <param name="privilege">The value to set in <see cref="TdPrivilegeAction.Privilege"/> .</param>
    /// <param name="nameList">The value to set in <see cref="TdPrivilegeAction.NameList"/> ..</param>
    /// <returns>
    /// An instance of <see cref="TdPrivilegeAction"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdPrivilegeAction PrivilegeAction(TdPrivilegeKeyword privilege, Miberia.AnsiSql.AST.SqlNameList nameList = null)
    {
      // `nameList` may be null, and it is wrapped as an optional part rather than replaced with an
      // empty list.
      return
        CreatePrivilegeAction(
          privilege,
          Zenletia.Common.AST.Option.New(nameList));
    }
    /// <summary>
    /// Creates a new <see cref="TdPrivilegeAction"/> instance.
    /// </summary>
    /// <param name="privilege">The value to set in <see cref="TdPrivilegeAction.Privilege"/> .</param>
    /// <param name="nameList">The value to set in <see cref="TdPrivilegeAction.NameList"/> ..</param>
    /// <returns>
    /// An instance of <see cref="TdPrivilegeAction"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdPrivilegeAction CreatePrivilegeAction(TdPrivilegeKeyword privilege, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlNameList> nameList)
    {
      return new TdPrivilegeAction(privilege, nameList);
    }

    /// <summary>
    /// Creates a new <see cref="TdPrivilegeOption"/> instance.
    /// </summary>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdPrivilegeOption"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdPrivilegeOption PrivilegeOption(Comments comments = default)
    {
      // The node holds only the PRIVILEGES keyword.
      return
        CreatePrivilegeOption(
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Privileges, comments));
    }
    /// <summary>
    /// Creates a new <see cref="TdPrivilegeOption"/> instance.
    /// </summary>
    /// <param name="privileges">The value to set in <see cref="TdPrivilegeOption.Privileges"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdPrivilegeOption"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdPrivilegeOption CreatePrivilegeOption(Miberia.AnsiSql.AST.SqlKeyword privileges)
    {
      return new TdPrivilegeOption(privileges);
    }

    /// <summary>
    /// Creates a new <see cref="TdRoleName"/> instance.
    /// </summary>
    /// <param name="roleName">The value to set in <see cref="TdRoleName.RoleName"/> .</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdRoleName"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdRoleName RoleName(Miberia.AnsiSql.AST.SqlName roleName, Comments comments = default)
    {
      // ALL is always emitted before the role name. No builder here leaves it out.
      return
        CreateRoleName(
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments),
          roleName);
    }
    /// <summary>
    /// Creates a new <see cref="TdRoleName"/> instance.
    /// </summary>
    /// <param name="all">The value to set in <see cref="TdRoleName.All"/> .</param>
    /// <param name="roleName">The value to set in <see cref="TdRoleName.RoleName"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdRoleName"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdRoleName CreateRoleName(Miberia.AnsiSql.AST.SqlKeyword all, Miberia.AnsiSql.AST.SqlName roleName)
    {
      return new TdRoleName(all, roleName);
    }

    /// <summary>
    /// Creates a new <see cref="TdWithProfile"/> instance.
    /// </summary>
    /// <param name="name">The value to set in <see cref="TdWithProfile.Name"/> .</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdWithProfile"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdWithProfile WithProfile(Miberia.AnsiSql.AST.SqlName name, Comments comments = default)
    {
      // The order is WITH, then PROFILE, then the caller's profile name.
      return
        CreateWithProfile(
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Profile, comments),
          name);
    }
    /// <summary>
    /// Creates a new <see cref="TdWithProfile"/> instance.
    /// </summary>
    /// <param name="with">The value to set in <see cref="TdWithProfile.With"/> .</param>
    /// <param name="profile">The value to set in <see cref="TdWithProfile.Profile"/> .</param>
    /// <param name="name">The value to set in <see cref="TdWithProfile.Name"/> .</param>
    /// <returns>
    /// An instance of <see cref="TdWithProfile"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdWithProfile CreateWithProfile(Miberia.AnsiSql.AST.SqlKeyword @with, Miberia.AnsiSql.AST.SqlKeyword profile, Miberia.AnsiSql.AST.SqlName name)
    {
      return new TdWithProfile(@with, profile, name);
    }

    /// <summary>
    /// Creates a new <see cref="TdWithRoleNames"/> instance.
    /// </summary>
    /// <param name="roleNames">The value to set in <see cref="TdWithRoleNames.RoleNames"/> ..</param>
    /// <param name="comments">Comments to put before of the generated instance.</param>
    /// <returns>
    /// An instance of <see cref="TdWithRoleNames"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    public TdWithRoleNames WithRoleNames(Miberia.AnsiSql.AST.SqlNameList roleNames = null, Comments comments = default)
    {
      // A null `roleNames` is replaced by a fresh name list from the ANSI emitter, so the node
      // never holds null after WITH ROLE.
      return
        CreateWithRoleNames(
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments),
          Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Role, comments),
          roleNames ?? Miberia.AnsiSql.AST.SqlEmit.Instance.NameList());
    }
    /// <summary>
    /// Creates a new <see cref="TdWithRoleNames"/> instance.
    /// </summary>
    /// <param name="with">The value to set in <see cref="TdWithRoleNames.With"/> .</param>
    /// <param name="role">The value to set in <see cref="TdWithRoleNames.Role"/> .</param>
    /// <param name="roleNames">The value to set in <see cref="TdWithRoleNames.RoleNames"/> ..</param>
    /// <returns>
    /// An instance of <see cref="TdWithRoleNames"/> populated with default or generated values.
    /// </returns>
    [ExcludeFromCodeCoverage]
    internal TdWithRoleNames CreateWithRoleNames(Miberia.AnsiSql.AST.SqlKeyword @with, Miberia.AnsiSql.AST.SqlKeyword role, Miberia.AnsiSql.AST.SqlNameList roleNames)
    {
      return new TdWithRoleNames(@with, role, roleNames);
    }
  }
}
