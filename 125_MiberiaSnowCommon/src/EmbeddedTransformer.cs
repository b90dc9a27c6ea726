#nullable enable
using System;
using System.Collections.Immutable;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.Parser;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Issues;
using Miberia.Snow.Common;

namespace Miberia.Snow.Common;

/// <summary>
/// Parses one embedded SQL fragment, runs it through the replacer named by ReplaceContract, then
/// pretty-prints it back to text. Subclasses supply the parser, the output context and the
/// contract.
/// </summary>
public abstract class EmbeddedTransformer<TInContext, TOutContext>
    where TInContext: SearchState, ISqlToSnowContext, ILocationContext
    where TOutContext: ToSnowContext
{
    protected readonly TransformationVisitors transformationVisitors;

    /// <summary>
    /// Matches single quotes that are not part of a doubled quote pair.
    /// </summary>
    private const string SingleQuotesRegex = @"(?<!')'(?!')";

    private readonly ISqlParsingErrorMessageCustomizer? parsingErrorMessageCustomizer;

    public int EmbeddedCodeStartLine { get; set; }

    protected internal TInContext Context { get; private set; }
    protected internal IAst? Source { get; set; } = null;

    protected ISqlParsingErrorMessageCustomizer? ParsingErrorMessageCustomizer => parsingErrorMessageCustomizer;

    private string FileName => Context?.CurrentItem.SourceBuilder?.Name ?? "foo.sql";

    protected EmbeddedTransformer(TInContext ctx, IAst? source = null) {
        if (ctx is null) {
            throw new ArgumentNullException(nameof(ctx));
        }

        this.transformationVisitors = ctx.TransformationVisitors;
        this.parsingErrorMessageCustomizer = ctx.ParsingErrorMessageCustomizer;
        Context = ctx;
        Source = source;
        // The location line is 1-based. The result is an offset that is added to line 1 of the
        // fragment, so a fragment with no source starts at offset 0.
        EmbeddedCodeStartLine = source is not null ? ctx.LocationService.GetLocation(source, ctx).Line - 1 : 0;
    }

    /// <summary>
    /// Used to drive transformation of a specified SQL code bloc.
    /// </summary>
    /// <param name="code">The SQL code bloc to transform.</param>
    /// <param name="transformedCode">The transformed SQL code.</param>
    /// <param name="ast">The AST associated with the transformed SQL code.</param>
    /// <returns>true if specified code could be transformed; otherwise, false.</returns>
    public bool TryTransformEmbeddedSql(string code, out string transformedCode, out IAst ast, IDynamicSqlEwiInformation? dynamicCollector = null, bool shouldPrepareLine = true, bool isSnowScriptTarget = true)
    {
        transformedCode = string.Empty;
        ast = null!;

        // An unterminated block comment would not parse, so the fragment is rejected before any
        // parse attempt.
        if (code.Contains("/*") && !code.Contains("*/"))
        {
            return false; 
        }

        var codeToTransform = shouldPrepareLine ? PrepareLineForParse(code) : code;

        if (!TryParse(codeToTransform, out var parsedAst) || parsedAst is null) {
            return false; 
        }

        var context = CreateContext(dynamicCollector);

        // The semicolon check uses the raw code, because PrepareLineForParse strips the trailing
        // ';'.
        context.ShouldStatEndWithSemicolon = LiteralEmitterUtils.SingleTrim(code, '\'').EndsWith(';');

        bool transformed = TransformEmbeddedCode(ref parsedAst, context);

        // Root is read after the transformation, because the replacer may rebuild the tree.
        ast = parsedAst.Root!;

        transformedCode = CommonUtils.PrettyPrint(ast as ICompound, parsedAst.GetLocatorToken(), true, false, context.ItemInstance);
        transformedCode = CompleteTransformedCode(ast, transformedCode, context);

        if (isSnowScriptTarget) {
            transformedCode = EscapeTransformedCode(transformedCode);
        }

        // Succeeds when printing gave any text, even if the replacer changed nothing. This lets
        // the caller reuse the reprinted code.
        return transformed || !string.IsNullOrEmpty(transformedCode);
    }

    protected abstract string ReplaceContract { get; }

    protected abstract TOutContext CreateContext(IDynamicSqlEwiInformation? dynamicCollector = null);

    protected bool TransformEmbeddedCode(ref AstSource astSource, TOutContext context) {
        var astSourceBuilder = astSource.ToBuilder();
        bool transformed = transformationVisitors.GetReplacer<TOutContext>(ReplaceContract)
            .Execute(astSourceBuilder, context, reverse: true);
        astSource = astSourceBuilder.ToSource();

        return transformed;
    }

    protected abstract AstSource Parse(string code, string fileName);

    protected AstSource? Parse(string text) {
        var ast = Parse(text, FileName);

        // A parse with any error counts as failure, and no partial trees are returned.
        if (ast is null || !ast.Errors.IsDefaultOrEmpty) {
            return null;
        }

        return ast;
    }

    protected virtual string CompleteTransformedCode(IAst root, string transformedCode, TOutContext context) {
        return transformedCode;
    }

    /// <summary>
    /// Whether this embedded transformer processes and delivers its literal-result diagnostics
    /// inline, as it transforms. Defaults to <c>true</c>; override to opt out.
    /// </summary>
    public virtual bool DeliversLiteralDiagnosticsInline => true;

    /// <summary>
    /// Because the Snow SCV file delimits strings formed by extra single quotes; (e.g. 'this string contains ''some quotes'' '),
    /// the code string must be escaped again. (e.g. 'select * from ''string literal''')
    /// </summary>
    protected virtual string EscapeTransformedCode(string transformedCode) {
        return EscapeLiterals(transformedCode);
    }

    private static string EscapeLiterals(string transformedCode) {
        // Doubles each lone quote but leaves existing '' pairs alone. For example, a'b''c becomes
        // a''b''c.
        return Regex.Replace(transformedCode, SingleQuotesRegex, "''");
    }

    private string PrepareLineForParse(string code) {
        // Strips one layer of surrounding quotes, undoes quote doubling, then drops trailing
        // whitespace and semicolons. For example, 'select ''x'';' becomes select 'x'.
        return LiteralEmitterUtils.SingleTrim(code, '\'').Replace("''", "'").TrimEnd().TrimEnd(';');
    }

    private bool TryParse(string code, out AstSource? parsedAst) {
        if (string.IsNullOrEmpty(code)) {
            parsedAst = null;
            return false;
        }

        // Parser exceptions are treated like a parse failure, so TryTransformEmbeddedSql returns
        // false instead of throwing.
        try {
            parsedAst = Parse(code);
        }
        catch (Exception) {
            parsedAst = null;
        }

        return parsedAst is AstSource { Root: not null };
    }
}
