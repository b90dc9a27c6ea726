/*
 * Factory methods that assemble RS syntax-tree nodes from their parts. Each public method builds
 * the keyword and punctuator tokens a node needs, using the SQL, Pg or RS emitter singleton that
 * matches the token type the node's constructor expects. It turns null optional arguments into
 * Option values, empty sequences or default sub-nodes, and then calls an internal Create* method
 * that passes the finished parts to the node constructor unchanged. The keyword helpers at the end
 * build every RS keyword token the same way: a fresh EmitMetadata is filled through
 * CreateEmitMetadata with the RS language services and the caller's comments.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast;

public partial class RSEmit : Emit
{
    /// <summary>
    /// Takes four ready-made tokens, in source order: the partition keyword, its parenthesized
    /// expression, the location keyword and the location literal. It wraps them without building or
    /// checking anything.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSPartitionLocation CreatePartitionLocation(SqlKeyword partition, SqlParenthesizedExpr partitionExpr, SqlKeyword location, SqlLiteralExpr locationExpr)
    {
        return new RSPartitionLocation(partition, partitionExpr, location, locationExpr);
    }
    
    /// <summary>
    /// Builds the prior keyword through the ANSI SQL emitter because CreatePriorColumnExpr expects
    /// a SqlKeyword. The caller's comments are attached to that keyword, which comes before the
    /// column name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSPriorColumnExpr PriorColumnExpr(SqlName name, Comments comments = default)
    {
        return CreatePriorColumnExpr(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Prior, comments), name);
    }
    
    [ExcludeFromCodeCoverage]
    internal RSPriorColumnExpr CreatePriorColumnExpr(SqlKeyword prior, SqlName name)
    {
        return new RSPriorColumnExpr(prior, name);
    }

    /// <summary>
    /// Builds the quota keyword with this class's own Instance because CreateQuotaClause needs an
    /// RSKeyword. The option node, either a size or an unlimited marker, is supplied by the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSQuotaClause QuotaClause(IRSQuotaClauseOption quotaOption, Comments comments = default)
    {
        return CreateQuotaClause(Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Quota, comments), quotaOption);
    }
    
    [ExcludeFromCodeCoverage]
    internal RSQuotaClause CreateQuotaClause(RSKeyword quota, IRSQuotaClauseOption quotaOption)
    {
        return new RSQuotaClause(quota, quotaOption);
    }

    /// <summary>
    /// The data unit is optional. A null unit is passed through Option.New, so the size node
    /// receives an Option instead of a raw null reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSQuotaSize QuotaSize(SqlSignedNumericLiteral value, RSDataUnitKeyword dataUnit = null)
    {
        return CreateQuotaSize(value, Option.New(dataUnit)); 
    }
    
    [ExcludeFromCodeCoverage]
    internal RSQuotaSize CreateQuotaSize(SqlSignedNumericLiteral value, Option<RSDataUnitKeyword> dataUnit)
    {
        return new RSQuotaSize(value, dataUnit);
    }

    /// <summary>
    /// Unlimited comes from the Pg keyword set, so it is built with PgEmit.Instance to match the
    /// PgKeyword parameter of CreateQuotaUnlimited.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSQuotaUnlimited QuotaUnlimited(Comments comments = default)
    {
        return CreateQuotaUnlimited(PgEmit.Instance.Keyword(Pg.Sql.Ast.Keyword.Unlimited, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal RSQuotaUnlimited CreateQuotaUnlimited(PgKeyword unlimited)
    {
        return new RSQuotaUnlimited(unlimited);
    }

    /// <summary>
    /// Every argument is optional. The top clause becomes an Option, and a null start-option list,
    /// column list or clause list becomes the matching empty Sequence, so CreateSelectBody never
    /// sees null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSSelectBody SelectBody(
        RSTopClause topClause = null, 
        Sequence<ISqlSelectBodyStartOption> startOptions = null, 
        Sequence<SqlExpr, SqlComma> columns = null, 
        Sequence<SqlSelectBodyClause>? selectBodyClauses = null)
    {
        return CreateSelectBody(
            Option.New(topClause), 
            startOptions == null ? Sequence<ISqlSelectBodyStartOption>.Empty : startOptions, 
            columns == null ? Sequence<SqlExpr, SqlComma>.Empty : columns,
            selectBodyClauses == null ? Sequence<SqlSelectBodyClause>.Empty : selectBodyClauses);
    }
    
    [ExcludeFromCodeCoverage]
    internal RSSelectBody CreateSelectBody(
        Option<RSTopClause> topClause, 
        Sequence<ISqlSelectBodyStartOption> startOptions, 
        Sequence<SqlExpr, SqlComma> columns, 
        Sequence<SqlSelectBodyClause> selectBodyClauses)
    {
        // When the body has no top clause and no options, columns or clauses, there is no source
        // text to locate. In that case a default LocationInfo is handed to the constructor by
        // reference. For example, SelectBody() with no arguments takes this branch.
        if (!topClause.HasValue && startOptions.IsEmpty && columns.IsEmpty && columns.IsEmpty && selectBodyClauses.IsEmpty)
        {
            var locationInfo = new LocationInfo();
            return new RSSelectBody(topClause, startOptions, columns, selectBodyClauses, ref locationInfo);
        }

        // At least one part is present here, so the constructor overload without an explicit
        // LocationInfo is used.
        return new RSSelectBody(topClause, startOptions, columns, selectBodyClauses);
    }
    
    /// <summary>
    /// Both the show keyword and the procedure keyword are built with the same comments value. A
    /// null argument list becomes a parameter list built by SqlEmit with no arguments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSShowProcedure ShowProcedure(SqlName name, SqlParameterList arguments = null, Comments comments = default)
    {
        var show = SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Show, comments);
        var procedure = SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Procedure, comments);
        var n = name;
        var args = arguments ?? SqlEmit.Instance.ParameterList();
        return CreateShowProcedure(show, procedure, n, args);
    }
    
    [ExcludeFromCodeCoverage]
    internal RSShowProcedure CreateShowProcedure(SqlKeyword show, SqlKeyword procedure, SqlName name, SqlParameterList arguments)
    {
        return new RSShowProcedure(show, procedure, name, arguments);
    }

    /// <summary>
    /// Both keywords come from the RS keyword set and share the caller's comments. They are passed
    /// in source order: sortkey, then auto.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSSortkeyAuto SortkeyAuto(Comments comments = default)
    {
        return CreateSortkeyAuto(Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Sortkey, comments), Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Auto, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal RSSortkeyAuto CreateSortkeyAuto(RSKeyword sortkey, RSKeyword auto)
    {
        return new RSSortkeyAuto(sortkey, auto);
    }

    /// <summary>
    /// The compound or interleaved prefix is optional and is wrapped with Option.New. A null column
    /// list becomes a list built by SqlEmit.ColumnNameList with no arguments. The comments go on
    /// the sortkey keyword only.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSSortkeyColumns SortkeyColumns(RSCompoundInterleavedKeyword compoundOrInterleaved = null, SqlColumnNameList columnList = null, Comments comments = default)
    {
        var compound = Option.New(compoundOrInterleaved);
        var sortkey = Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Sortkey, comments);
        var columns = columnList ?? SqlEmit.Instance.ColumnNameList();
        // The arguments are reordered here to match CreateSortkeyColumns: the prefix comes first,
        // then the sortkey keyword, then the column list.
        return CreateSortkeyColumns(compound, sortkey, columns);
    }
    
    [ExcludeFromCodeCoverage]
    internal RSSortkeyColumns CreateSortkeyColumns(Option<RSCompoundInterleavedKeyword> compoundOrInterleaved, RSKeyword sortkey, SqlColumnNameList columnList)
    {
        return new RSSortkeyColumns(compoundOrInterleaved, sortkey, columnList);
    }

    /// <summary>
    /// A null semicolon argument falls back to statSemicolonDefaultValue. When the result is true,
    /// a semicolon punctuator carrying the comments is emitted. Otherwise an empty Option is
    /// passed, and the statement has no terminator.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSStat Stat(ISqlStatement stat, bool? semicolon = null, Comments comments = default)
    {
        return CreateStat(
            stat,
            (semicolon ?? statSemicolonDefaultValue) ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Semicolon, comments) : Option<SqlPunctuator>.Empty);
    }
    
    [ExcludeFromCodeCoverage]
    internal RSStat CreateStat(ISqlStatement stat, Option<SqlPunctuator> semicolon)
    {
        return new RSStat(stat, semicolon);
    }

    /// <summary>
    /// Sysdate is an RS keyword, so it comes from Instance. The caller's comments are attached to
    /// it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSSysdateFunction SysdateFunction(Comments comments = default)
    {
        return CreateSysdateFunction(Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Sysdate, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal RSSysdateFunction CreateSysdateFunction(RSKeyword sysdate)
    {
        return new RSSysdateFunction(sysdate);
    }

    /// <summary>
    /// The top keyword is an ANSI SQL keyword. The number literal is stored exactly as given, with
    /// no check on its value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSTopClause TopClause(SqlLiteralExpr number, Comments comments = default)
    {
        return CreateTopClause(SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Top, comments), number); 
    }
    
    [ExcludeFromCodeCoverage]
    internal RSTopClause CreateTopClause(SqlKeyword top, SqlLiteralExpr number)
    {
        return new RSTopClause(top, number);
    }

    /// <summary>
    /// The option keyword is supplied by the caller, and the trailing auto keyword is built from
    /// the RS set with the caller's comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSEncryptedOption EncryptedOption(RSUnloadOptionKeyword keyword, Comments comments = default)
    {
        return CreateEncryptedOption(keyword, Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Auto, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal RSEncryptedOption CreateEncryptedOption(RSUnloadOptionKeyword keyword, RSKeyword auto)
    {
        return new RSEncryptedOption(keyword, auto);
    }

    /// <summary>
    /// Verbose is taken from the Pg keyword set because CreateManifestOption expects a PgKeyword
    /// after the option keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSManifestOption ManifestOption(RSUnloadOptionKeyword keyword, Comments comments = default)
    {
        return CreateManifestOption(keyword, PgEmit.Instance.Keyword(Pg.Sql.Ast.Keyword.Verbose, comments));
    }
    
    [ExcludeFromCodeCoverage]
    internal RSManifestOption CreateManifestOption(RSUnloadOptionKeyword keyword, PgKeyword verbose)
    {
        return new RSManifestOption(keyword, verbose);
    }

    /// <summary>
    /// Both keywords come from the caller, so no tokens are built here and there is no comments
    /// parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSParallelOption ParallelOption(RSUnloadOptionKeyword keyword, RSOnOffOrTrueFalseKeyword onOffOrTrueFalseKeyword)
    {
        return CreateParallelOption(keyword, onOffOrTrueFalseKeyword); 
    }
    
    [ExcludeFromCodeCoverage]
    internal RSParallelOption CreateParallelOption(RSUnloadOptionKeyword keyword, RSOnOffOrTrueFalseKeyword onOffOrTrueFalseKeyword)
    {
        return new RSParallelOption(keyword, onOffOrTrueFalseKeyword);
    }

    /// <summary>
    /// Tokens are built in their source order: partition, by, left parenthesis, elements, right
    /// parenthesis, include. Every built token gets the same comments. A null element list becomes
    /// an empty comma-separated sequence. When include is null, partitionByIncludeDefaultValue
    /// decides whether the Pg include keyword is added.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSPartitionBy PartitionBy(Sequence<ISqlPartitionByElement, SqlComma> elements = null, bool? include = null, Comments comments = default)
    {
        var partition = SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Partition, comments);
        var by = SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.By, comments);
        var lpar = SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments);
        var el = elements == null ? Sequence<ISqlPartitionByElement, SqlComma>.Empty : elements;
        var rpar = SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments);
        var inc = (include ?? partitionByIncludeDefaultValue) ? PgEmit.Instance.Keyword(Pg.Sql.Ast.Keyword.Include, comments) : Option<PgKeyword>.Empty;
        return CreatePartitionBy(partition, by, lpar, el, rpar, inc);
    }
    
    [ExcludeFromCodeCoverage]
    internal RSPartitionBy CreatePartitionBy(SqlKeyword partition, SqlKeyword by, SqlPunctuator lpar, Sequence<ISqlPartitionByElement, SqlComma> elements, SqlPunctuator rpar, Option<PgKeyword> include)
    {
        return new RSPartitionBy(partition, by, lpar, elements, rpar, include);
    }

    /// <summary>
    /// The select text sits between the left and right parentheses, followed by the to keyword and
    /// the object path. A null option list becomes an empty sequence. The IAM role clause is passed
    /// through unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSUnload Unload(SqlLiteral selectLiteral, SqlLiteral objectPath, RSIamRoleClause iamRoleClause, Sequence<IRSUnloadOption> unloadOptions = null, Comments comments = default)
    {
        var unload = Instance.Keyword(Miberia.RS.Sql.Ast.Keyword.Unload, comments);
        var lpar = SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments);
        var rpar = SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments);
        var to = SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.To, comments);
        var uo = unloadOptions ?? Sequence<IRSUnloadOption>.Empty;
        // The argument order mirrors the statement's token order, so the constructor receives the
        // parentheses around the select literal in the right places.
        return CreateUnload(unload, lpar, selectLiteral, rpar,to, objectPath, iamRoleClause, uo);
    }
    
    [ExcludeFromCodeCoverage]

    internal RSUnload CreateUnload(RSKeyword unload, SqlPunctuator lpar, SqlLiteral selectLiteral, SqlPunctuator rpar, SqlKeyword to, SqlLiteral objectPath, RSIamRoleClause iamRoleClause, Sequence<IRSUnloadOption> unloadOptions)
    {
        return new RSUnload(unload, lpar, selectLiteral, rpar, to, objectPath, iamRoleClause, unloadOptions);
    }

    /// <summary>
    /// The format and aas keywords are each optional. A null flag falls back to
    /// unloadFormatFormatDefaultValue or unloadFormatAasDefaultValue, and a false result passes an
    /// empty Option. The format type is passed last, after those keywords.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSUnloadFormat UnloadFormat(RSDataFileTypeFormat formatType, bool? format = null, bool? aas = null, Comments comments = default)
    {
        return CreateUnloadFormat(
            (format ?? unloadFormatFormatDefaultValue) ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Format, comments) : Option<SqlKeyword>.Empty,
            (aas ?? unloadFormatAasDefaultValue) ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty,
            formatType);
    }
    
    [ExcludeFromCodeCoverage]
    internal RSUnloadFormat CreateUnloadFormat(Option<SqlKeyword> format, Option<SqlKeyword> aas, RSDataFileTypeFormat formatType)
    {
        return new RSUnloadFormat(format, aas, formatType);
    }

    /// <summary>
    /// The aas keyword is included when the flag, or unloadOptionAsLiteralValueAasDefaultValue if
    /// the flag is null, is true. The unit keyword is optional and is wrapped with Option.New after
    /// the value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSUnloadOptionAsLiteralValue UnloadOptionAsLiteralValue(RSUnloadOptionKeyword keyword, SqlLiteral value, bool? aas = null, RSDataUnitKeyword unitKeyword = null, Comments comments = default)
    {
        return CreateUnloadOptionAsLiteralValue(keyword,
            (aas ?? unloadOptionAsLiteralValueAasDefaultValue) ? SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty,
            value,
            Option.New(unitKeyword));
    }
    
    [ExcludeFromCodeCoverage]
    internal RSUnloadOptionAsLiteralValue CreateUnloadOptionAsLiteralValue(RSUnloadOptionKeyword keyword, Option<SqlKeyword> aas, SqlLiteral value, Option<RSDataUnitKeyword> unitKeyword)
    {
        return new RSUnloadOptionAsLiteralValue(keyword, aas, value, unitKeyword);
    }

    /// <summary>
    /// Wraps a bare option keyword. It builds no tokens and attaches no comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSUnloadOptionWithKeyword UnloadOptionWithKeyword(RSUnloadOptionKeyword keyword)
    {
        return CreateUnloadOptionWithKeyword(keyword);

    }
    
    [ExcludeFromCodeCoverage]
    internal RSUnloadOptionWithKeyword CreateUnloadOptionWithKeyword(RSUnloadOptionKeyword keyword)
    {
        return new RSUnloadOptionWithKeyword(keyword);
    }
    
    /// <summary>
    /// Starts from an empty Comments and adds the four optional comment sequences for the above,
    /// left, right and below positions.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Comments Comments(Sequence<IComment>? above = null, Sequence<IComment>? left = null, Sequence<IComment>? right = null, Sequence<IComment>? below = null)
    {
        return new Comments().Add(above, left, right, below);
    }
    
    /// <summary>
    /// Same as the overload above, but also passes atomText to Add along with the four position
    /// sequences.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Comments Comments(string atomText, Sequence<IComment>? above = null, Sequence<IComment>? left = null, Sequence<IComment>? right = null, Sequence<IComment>? below = null)
    {
        return new Comments().Add(atomText, above, left, right, below);
    }
    
    #region Create*

    #region Custom Emit Methods

    /// <summary>
    /// Each keyword helper in this region follows one pattern. A fresh EmitMetadata local is passed
    /// by reference to CreateEmitMetadata with the RS language services and the comments. The
    /// reference that call returns is handed straight to the keyword constructor along with the
    /// kind.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSActionKeyword ActionKeyword(RSActionKeywords kind, Comments comments = default)
    {
        var emitMetadata = new EmitMetadata();
        return new RSActionKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, ref emitMetadata));
    }

    [ExcludeFromCodeCoverage]
    public RSAddOrRemoveKeyword AddOrRemoveKeyword(RSAddOrRemove kind, Comments comments = default)
    {
        var emitMetadata = new EmitMetadata();
        return new RSAddOrRemoveKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, ref emitMetadata));
    }

    [ExcludeFromCodeCoverage]
    public RSAllOrDefaultKeyword AllOrDefaultKeyword(RSAllOrDefaultKeywords kind, Comments comments = default)
    {
        var emitMetadata = new EmitMetadata();
        return new RSAllOrDefaultKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, ref emitMetadata));
    }

    [ExcludeFromCodeCoverage]
    public RSAllOrPredicateKeyword AllOrPredicateKeyword(RSAllOrPredicateKeywords kind, Comments comments = default)
    {
        var emitMetadata = new EmitMetadata();
        return new RSAllOrPredicateKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, ref emitMetadata));
    }

    [ExcludeFromCodeCoverage]
    public RSAutoNoneKeyword AutoNoneKeyword(RSAutoNone kind, Comments comments = default)
    {
        var emitMetadata = new EmitMetadata();
        return new RSAutoNoneKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, ref emitMetadata));
    }

    [ExcludeFromCodeCoverage]
    public RSCompoundInterleavedKeyword CompoundInterleavedKeyword(RSCompoundInterleavedKeywords kind, Comments comments = default)
    {
        var emitMetadata = new EmitMetadata();
        return new RSCompoundInterleavedKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, ref emitMetadata));
    }

    [ExcludeFromCodeCoverage]
    public RSContinueExitHandlerKeyword ContinueExitHandlerKeyword(RSContinueExitHandlerKeywords kind, Comments comments = default)
    {
        var emitMetadata = new EmitMetadata();
        return new RSContinueExitHandlerKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, ref emitMetadata));
    }

    [ExcludeFromCodeCoverage]
    public RSDataFileFormatKeyword DataFileFormatKeyword(RSDataFileFormatKeywords kind, Comments comments = default)
    {
        var emitMetadata = new EmitMetadata();
        return new RSDataFileFormatKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, ref emitMetadata));
    }

    /// <summary>
    /// The data-unit keyword built here is the optional unit accepted by QuotaSize and
    /// UnloadOptionAsLiteralValue.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSDataUnitKeyword DataUnitKeyword(RSDataUnitKeywords kind, Comments comments = default)
    {
        var emitMetadata = new EmitMetadata();
        return new RSDataUnitKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, ref emitMetadata));
    }

    [ExcludeFromCodeCoverage]
    public RSDistStyleOptionKeyword DistStyleOptionKeyword(RSDistSyleOptionKeywords kind, Comments comments = default)
    {
        var emitMetadata = new EmitMetadata();
        return new RSDistStyleOptionKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, ref emitMetadata));
    }

    [ExcludeFromCodeCoverage]
    public RSEncodingKeyword EncodingKeyword(RSEncodingKeywords kind, Comments comments = default)
    {
        var emitMetadata = new EmitMetadata();
        return new RSEncodingKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, ref emitMetadata));
    }

    [ExcludeFromCodeCoverage]
    public RSExplainOrIgnoreKeyword ExplainOrIgnoreKeyword(RSExplainOrIgnoreKeywords kind, Comments comments = default)
    {
        var emitMetadata = new EmitMetadata();
        return new RSExplainOrIgnoreKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, ref emitMetadata));
    }

    [ExcludeFromCodeCoverage]
    public RSForPrivilegeKeyword ForPrivilegeKeyword(RSForPrivilegeKeywords kind, Comments comments = default)
    {
        var emitMetadata = new EmitMetadata();
        return new RSForPrivilegeKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, ref emitMetadata));
    }

    [ExcludeFromCodeCoverage]
    public RSFunctionOrFunctionsKeyword FunctionOrFunctionsKeyword(RSFunctionOrFunctions kind, Comments comments = default)
    {
        var emitMetadata = new EmitMetadata();
        return new RSFunctionOrFunctionsKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, ref emitMetadata));
    }

    /// <summary>
    /// Every RSKeyword used by the factory methods above, such as quota, sortkey, auto, sysdate and
    /// unload, is created through this method via Instance.Keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSKeyword Keyword(Keyword kind, Comments comments = default)
    {
        var emitMetadata = new EmitMetadata();
        return new RSKeyword(kind, ref CreateEmitMetadata(RSLanguageServices.Instance, comments, ref emitMetadata));
    }
    

    #endregion Custom Emit Methods
    
    #endregion Create*
}
