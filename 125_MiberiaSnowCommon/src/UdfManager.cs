/*
 * Tracks which helper UDFs and procedures a conversion uses, and rewrites invocations so they
 * point at the helper database. Each Get*Invocation method first calls AddUDF, which resolves the
 * helper by name, language and optional file, adds it and its dependencies to UsedHelpers, and
 * records the name on every code unit in the context. Each then emits a dotted name node for the
 * qualified name. QualifyRenderedInvocations later rewrites already-rendered text using regexes
 * cached per helper, format and role. On serialization, helper bodies go through UdfHelperCatalog,
 * which qualifies CREATE targets and prepends a USE DATABASE header.
 */
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Common.Utils.UdfsEntities;
using Miberia.Snow.Issues;
using CommonAst = Zenletia.Common.AST;

namespace Miberia.Snow.Common;

[Export(typeof(UdfManager))]
[Export(typeof(IUsedHelpersInventory))]
public class UdfManager : HelperFilesManager<UdfHelper>
{
    /// <summary>
    /// One-hop fallback from dialects without their own helper entries to the base dialect whose
    /// helpers they reuse. For example, Netezza resolves to PostgreSQL, and PostgreSQL, not being a
    /// key, resolves to NONE on the next hop.
    /// </summary>
    private static readonly Dictionary<SourceLanguage, SourceLanguage> SourceLanguageMapping = new()
    {
        { SourceLanguage.AzureSynapse, SourceLanguage.Transact },
        { SourceLanguage.Sybase, SourceLanguage.Transact },
        { SourceLanguage.Greenplum, SourceLanguage.PostgreSQL },
        { SourceLanguage.RedShift, SourceLanguage.PostgreSQL },
        { SourceLanguage.Netezza, SourceLanguage.PostgreSQL },
        { SourceLanguage.Databricks, SourceLanguage.Hive },
        { SourceLanguage.Spark, SourceLanguage.Hive }
    };

    /// <summary>
    /// The constructor replaces this empty list with every helper from all imported LanguageUdf
    /// providers, flattened in provider order.
    /// </summary>
    public override IList<UdfHelper> Helpers { get; } = new List<UdfHelper>();

    private readonly IBindableDatabaseRegistry bindableDatabaseRegistry;
    private readonly IEwiProcessor ewiProcessor;
    private readonly IMigrationDataService migrationDataService;
    /// <summary>
    /// Compiled invocation regexes reused across QualifyRenderedInvocations calls, keyed by helper
    /// name, bindable flag and pattern role.
    /// </summary>
    private readonly ConcurrentDictionary<
        (string HelperName, bool BindableFormat, InvocationPatternRole Role),
        Regex> invocationRegexCache = new();
    /// <summary>
    /// BareInvocation matches the helper name, optionally preceded by PUBLIC. FlattenedPackage
    /// matches the database name joined to the helper name with an underscore.
    /// </summary>
    private enum InvocationPatternRole
    {
        BareInvocation,
        FlattenedPackage
    }
    /// <summary>
    /// Held as a string; AddUDF parses it case-insensitively into SourceLanguage.
    /// </summary>
    private string sourceLanguage => migrationDataService.SourceLanguage;

    /// <summary>
    /// MEF supplies every exported LanguageUdf through ImportMany; their helper lists are merged
    /// below.
    /// </summary>
    [ImportingConstructor]
    public UdfManager(
        IEwiProcessor ewiProcessor,
        IObjectTaggingProvider objectTaggingProvider,
        IMigrationDataService migrationDataService,
        IBindableDatabaseRegistry bindableDatabaseRegistry,
        [ImportMany] IEnumerable<LanguageUdf> udfs)
        : base(objectTaggingProvider)
    {
        this.ewiProcessor = ewiProcessor;
        this.migrationDataService = migrationDataService;
        this.bindableDatabaseRegistry = bindableDatabaseRegistry;
        Helpers = udfs.Select(provider => provider.Helpers).SelectMany(x => x).ToList();
    }

    public override string HelpersFolderName => "UDF Helpers";

    /// <summary>
    /// Adds the udf to context and register all the used tables from helper UDF
    /// </summary>
    /// <param name="functionName">Name of the function.</param>
    /// <param name="context">The context.</param>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="udfSourceLanguage">UDF source language.</param>
    public void AddUDF(string functionName, IUdfProcessorContext context, string fileName = null, SourceLanguage? udfSourceLanguage = null)
    {
        // An explicit language wins. Otherwise the migration language is parsed, and an unparsable
        // value becomes NONE, which only matches helpers declared with NONE.
        var language = udfSourceLanguage
               ?? (Enum.TryParse(sourceLanguage, true, out SourceLanguage sourceLang)
                   ? sourceLang
                   : SourceLanguage.NONE);
        // The name is added to every code unit below whether or not a helper was found, since
        // registration does not gate it.
        RegisterUserDefinedFunctionAsUsed(functionName, language, context, fileName);
        foreach (var codeUnitInformation in context.CodeUnitInformationHierarchy.GetCodeUnits())
        {
            codeUnitInformation.AddUdf(functionName);
        }
    }

    /// <summary>
    /// Example: "FOO" becomes "&lt;db&gt;.PUBLIC.FOO", or "&lt;db&gt;.FOO" when customSchema is
    /// set; &lt;db&gt; depends on the bindable-format setting.
    /// </summary>
    public string GetQualifiedHelperName(string functionName, bool customSchema = false) =>
        UdfHelperCatalog.Qualify(functionName, customSchema, migrationDataService.GenerateSnowflakeBindableFormat);

    //From a function invocation, rewrites it to AIM_DB prefix to indicate the UDF is a helper from our library.
    //AIM_DB is rendered as the build name when Bindable Format is enabled (see UdfHelperCatalog).
    public SqlFunctionExpr GetUdfInvocation(string functionName, SqlArgumentList argumentList, IUdfProcessorContext context, bool customSchema = false, string fileName = null, SourceLanguage? udfSourceLanguage = null)
    {
        // Registration comes first so the helper and its dependencies are in UsedHelpers before
        // any output referencing them is produced.
        AddUDF(functionName, context, fileName, udfSourceLanguage);

        var qualifiedName = GetQualifiedHelperName(functionName, customSchema);

        var emittedFunction = SqlEmit.Instance.FunctionExpr(
            EmitQualifiedHelperExprName(qualifiedName),
            argumentList);

        // The warning text carries the fully qualified name.
        return MarkUdfHelperInvocation(emittedFunction, qualifiedName, context);
    }

    /// <summary>
    /// Replaces a deployment-local UDF invocation with the helper definition emitted in the converted script.
    /// </summary>
    public SqlFunctionExpr GetDeploymentLocalUdfInvocation<TContext>(
        SqlFunctionExpr source,
        string functionName,
        SqlArgumentList argumentList,
        TContext context,
        string fileName = null,
        SourceLanguage? udfSourceLanguage = null)
        where TContext : IUdfProcessorContext, ICopyTrackerTokenSource
    {
        // Unlike GetUdfInvocation, the name is qualified with PUBLIC only, with no database part.
        // The node is built from the source through Copy with the context rather than emitted
        // fresh.
        AddUDF(functionName, context, fileName, udfSourceLanguage);

        var qualifiedFunction = string.Concat("PUBLIC.", functionName);
        var functionNameExpression = EmitQualifiedHelperExprName(qualifiedFunction);

        var replacement = source.Copy(functionNameExpression, argumentList, context);
        return MarkUdfHelperInvocation(replacement, qualifiedFunction, context);
    }

    /// <summary>
    /// Marks the finalized node as a UDF helper invocation when the context supports EWI processing,
    /// then adds the SnowScript UDF warning if required.
    /// </summary>
    private SqlFunctionExpr MarkUdfHelperInvocation(SqlFunctionExpr func, string udfName, IUdfProcessorContext context)
    {
        // Contexts without EWI support skip the decoration but still go through the SnowScript
        // check.
        if (context is IEwiProcessorContext ewiContext)
        {
            Decorations.SetIsUdfHelperInvocation(func, ewiContext.ItemInstance);
        }

        return AddSnowScriptUdfIfRequired(func, udfName, context);
    }

    public T AddSnowScriptUdfIfRequired<T>(T nodeWithUdfInvocation, string udfName, IUdfProcessorContext context)
        where T : SqlCompound
    {
        // With no EWI processor nothing can be reported, so the node is returned unchanged.
        if (ewiProcessor == null)
        {
            return nodeWithUdfInvocation;
        }

        if (context.IsUdfUseInSnowScriptUDF)
        {
            // The warning is added only when the context flags use inside a SnowScript UDF and is
            // also a replacer context; otherwise the node passes through silently.
            if (context is IReplacerEwiProcessorContext replacerEwiProcessorContext)
            {
                ewiProcessor.AddEwiDecoration(
                    nodeWithUdfInvocation,
                    replacerEwiProcessorContext,
                    IssueName.UsingSsUdWithUdfEwi,
                    CommonAst.CommentPos.Above,
                    $"INVOCATION OF '{udfName}' HELPER INSIDE A SNOWSCRIPT UDF");
            }
        }

        return nodeWithUdfInvocation;
    }

    /// <summary>
    /// Gets a table valued function that returns Snowflake UDF invocation.
    /// </summary>
    /// <param name="functionName">Name of the function.</param>
    /// <param name="argumentList">The argument list.</param>
    /// <param name="context">The context.</param>
    /// <param name="fileName">Name of the file.</param>
    /// <param name="udfSourceLanguage">UDF source language.</param>
    /// <returns>A table valued function for user-defined function invocation.</returns>
    public SqlTableValuedFunctionCall GetUdfInvocationAsTableValueFunction(string functionName, SqlArgumentList argumentList, Sequence<ISqlTableFactorOption> options, IUdfProcessorContext context, string fileName = null, SourceLanguage? udfSourceLanguage = null)
    {
        // This variant always uses the default PUBLIC schema, and it neither marks the node as a
        // helper invocation nor checks for SnowScript use.
        AddUDF(functionName, context, fileName, udfSourceLanguage);

        var qualifiedName = GetQualifiedHelperName(functionName);

        var functionNameExpr = EmitQualifiedHelperName(qualifiedName);

        return SqlEmit.Instance.TableValuedFunctionCall(functionNameExpr, argumentList, options);
    }

    //From a procedure invocation, rewrites it to AIM_DB prefix to indicate the Procedure is a helper from our library.
    public SqlCall GetUdpInvocation(string functionName, SqlArgumentList argumentList, IUdfProcessorContext context, bool customSchema = false, string fileName = null, SourceLanguage? udfSourceLanguage = null)
    {
        // Procedures are emitted as a CALL of a routine invocation. Only the SnowScript warning is
        // applied, not the helper-invocation decoration.
        AddUDF(functionName, context, fileName, udfSourceLanguage);

        var qualifiedName = GetQualifiedHelperName(functionName, customSchema);

        var callName = EmitQualifiedHelperName(qualifiedName);

        var methodInvocationExpression = SqlEmit.Instance.RoutineInvocation(callName, argumentList);

        var call = SqlEmit.Instance.Call(methodInvocationExpression);

        return AddSnowScriptUdfIfRequired(call, qualifiedName, context);
    }

    /// <summary>
    /// Splits on every dot and builds a left-nested chain, so "A.B.C" becomes DotName(DotName(A,
    /// B), C).
    /// </summary>
    private SqlName EmitQualifiedHelperName(string qualifiedName)
    {
        var parts = qualifiedName.Split('.');
        SqlName name = SqlEmit.Instance.SimpleName(parts[0]);
        for (var i = 1; i < parts.Length; i++)
        {
            name = SqlEmit.Instance.DotName(name, SqlEmit.Instance.SimpleName(parts[i]));
        }

        return name;
    }

    /// <summary>
    /// Same left-nested split as EmitQualifiedHelperName, built from expression-name nodes for use
    /// as a function callee.
    /// </summary>
    private SqlExprName EmitQualifiedHelperExprName(string qualifiedName)
    {
        var parts = qualifiedName.Split('.');
        SqlExprName name = SqlEmit.Instance.SingleNameExpr(SqlEmit.Instance.Ident(parts[0]));
        for (var i = 1; i < parts.Length; i++)
        {
            name = SqlEmit.Instance.QualifiedNameExpr(
                name,
                SqlEmit.Instance.SingleNameExpr(SqlEmit.Instance.Ident(parts[i])));
        }

        return name;
    }

    /// <summary>
    /// Determines whether the name belongs to a UDF helper.
    /// </summary>
    /// <param name="functionName">Name of the function.</param>
    /// <returns>
    ///   <c>true</c> if the specified function name is a UDF helper; otherwise, <c>false</c>.
    /// </returns>
    public bool IsSnowConvertUdfHelper(string functionName)
    {
        // Matches case-insensitively across all languages and files, unlike registration, which
        // matches the name exactly and filters by language.
        return Helpers.Any(h => string.Equals(h.UdfName, functionName, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Only helpers already in UsedHelpers are rewritten, so registration must come first. A dotted
    /// helper name gets the customSchema form. Example, non-bindable, helper "FOO": "PUBLIC.foo
    /// (x)" becomes "&lt;db&gt;.PUBLIC.FOO (x)", because the replacement uses the catalogue casing
    /// and the whitespace is only looked ahead.
    /// </summary>
    public string QualifyRenderedInvocations(string content)
    {
        foreach (var helper in UsedHelpers.OfType<UdfHelper>())
        {
            if (!helper.QualifyInvocationsInOutput)
            {
                continue;
            }

            var helperName = helper.UdfName;
            var isQualified = helperName.Contains(".", StringComparison.Ordinal);
            var bindableFormat = migrationDataService.GenerateSnowflakeBindableFormat;

            var qualifiedName = GetQualifiedHelperName(helperName, isQualified);

            if (isQualified)
            {
                // For dotted names, "<db>_" followed by the helper name is first rewritten to the
                // qualified form.
                content = GetInvocationRegex(
                        helperName,
                        isQualified,
                        bindableFormat,
                        InvocationPatternRole.FlattenedPackage)
                    .Replace(content, qualifiedName);
            }

            // The lookbehind rejects names preceded by a letter, digit, _, $, dot or quote. Output
            // from an earlier pass ("<db>.PUBLIC.FOO") is therefore not matched again, and neither
            // are tails of longer identifiers.
            content = GetInvocationRegex(
                    helperName,
                    isQualified,
                    bindableFormat,
                    InvocationPatternRole.BareInvocation)
                .Replace(content, qualifiedName);
        }

        return content;
    }

    private Regex GetInvocationRegex(
        string helperName,
        bool customSchema,
        bool bindableFormat,
        InvocationPatternRole role)
    {
        var cacheKey = (helperName, bindableFormat, role);

        // customSchema reaches the factory as its state argument, which keeps the lambda static
        // and free of captures.
        return invocationRegexCache.GetOrAdd(
            cacheKey,
            static (key, customSchema) =>
            {
                var namePattern = Regex.Escape(key.HelperName);

                if (key.Role == InvocationPatternRole.FlattenedPackage)
                {
                    // The whole flattened name is escaped, so no optional PUBLIC prefix applies in
                    // this role.
                    namePattern = Regex.Escape(
                        $"{UdfHelperCatalog.GetDatabaseName(key.BindableFormat)}_" +
                        $"{key.HelperName}");
                }
                else if (!customSchema)
                {
                    namePattern = $@"(?:{Regex.Escape("PUBLIC")}\.)?" +
                        namePattern;
                }

                // Requires an opening parenthesis after optional whitespace, so only call sites
                // match, not other mentions of the name.
                return new Regex(
                    $@"(?<![A-Za-z0-9_$.'""]){namePattern}(?=\s*\()",
                    RegexOptions.IgnoreCase | RegexOptions.Compiled);
            },
            customSchema);
    }

    /// <summary>
    /// Helper lookup requires an exact, case-sensitive name, the given language, and the file name
    /// when one is supplied.
    /// </summary>
    private void RegisterUserDefinedFunctionAsUsed(string functionName, SourceLanguage sourceLanguage, IUdfProcessorContext context, string fileName)
    {
        //Try to get the UDF from the helpers list
        var udfHelperRef = Helpers
            .FirstOrDefault(x =>
                x.DatabaseMgmtSystem == sourceLanguage &&
                x.UdfName == functionName &&
                (string.IsNullOrEmpty(fileName) || fileName == x.FileName));


        if (udfHelperRef != null)
        {
            // Registered on every hit, including helpers already marked used.
            bindableDatabaseRegistry.RegisterTarget("AIM_DB");
            // Contains uses UdfHelper.Equals (name ignoring case, plus DBMS). The check precedes
            // the dependency walk, so cyclic dependencies end here.
            if (UsedHelpers.Contains(udfHelperRef))
            {
                return;
            }
            UsedHelpers.Add(udfHelperRef);

            // Recursively add dependencies of the UDF helper
            foreach (var dependency in udfHelperRef.UdfDependencies)
            {
                // Dependencies are added with no file or language, so AddUDF derives the language
                // from the migration setting rather than the resolved fallback.
                AddUDF(dependency, context);
            }
        }
        //Fall back to the base source language when no helper exists for the current one.
        else
        {
            // NONE ends the search. An unmapped dialect gets one last lookup under NONE before
            // stopping here.
            if (sourceLanguage == SourceLanguage.NONE)
            {
                return;
            }
            var recursiveResolvedMode = SourceLanguageMapping.TryGetValue(sourceLanguage, out var resolvedSourceMode) ? resolvedSourceMode : SourceLanguage.NONE;
            RegisterUserDefinedFunctionAsUsed(functionName, recursiveResolvedMode, context, fileName);
        }
    }

    /// <summary>
    /// Called when helper bodies are written; the current bindable setting picks the database name
    /// in both the CREATE targets and the USE DATABASE header.
    /// </summary>
    protected override string PrepareContentForSerialization(string content)
        => UdfHelperCatalog.PrepareForSerialization(
            content,
            migrationDataService.GenerateSnowflakeBindableFormat);
}
