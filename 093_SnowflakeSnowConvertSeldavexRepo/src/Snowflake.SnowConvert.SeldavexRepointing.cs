/*
 * Rewrites an XML workbook tree through replace delegates exported under the name
 * "SeldavexRepointing", each with priority 100, so they can run in the same pass. Each delegate
 * uses IsApplicable to pick a node and Replace to build a changed copy. Replace returns false with
 * the original node when nothing differs. The delegates swap a remote-type code in metadata
 * records, rewrite name-connection attributes, drop live-source primary-dialect children and
 * rewrite NVL or ISNULL in raw-SQL formulas. An abstract base class supplies the embedded-SQL
 * pipeline: mask parameters, decode operator escaping, parse and convert, post-process, pretty
 * print, re-encode, restore parameters and flag a leftover outer join. All delegates share a
 * context that carries a report status and a repointing calculator.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.Tools.Transform;
using Miberia.Common.Text;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.SeldavexRepointing.SqlProcessing;
using Snowflake.SnowConvert.Xml.AST;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
// ReSharper disable VirtualMemberCallInConstructor
// ReSharper disable InconsistentNaming

using Miberia.Snow.SnowConvert.API;

namespace Snowflake.SnowConvert.SeldavexRepointing;

/// <summary>
/// Targets metadata-record elements whose remote-type text is "3" while local-type reads "integer"
/// in any letter case. It rewrites every such remote-type child to "131".
/// </summary>
[Export("SeldavexRepointing", typeof(IExtensibleAstDelegate))]
public class TblMetadataRemoteTypeRepointer : ReplaceAstDelegate<XmElement, XmElement, SeldavexRepointContext>
{
    public override int Priority { get; } = 100;

    protected override bool IsApplicable(XmElement node, SeldavexRepointContext context)
    {
        return node.Name.Text == "metadata-record" && HasOracleIntegerRemoteType(node);
    }

    protected override bool Replace(XmElement node, SeldavexRepointContext ctx, out XmElement result)
    {
        // A builder copy of the children lets positions be replaced by index while the incoming
        // node stays untouched.
        var newRoot = node.Contents.ToSeq().ToBuilder();
        var changed = false;
        for (var i = 0; i < newRoot.Count; i++)
        {
            if (newRoot[i] is not XmElement element || element.Name.Text != "remote-type")
            {
                continue;
            }

            // A remote-type whose content is empty, mixed or not a single text node is skipped.
            // The loop does not stop at the first hit, so every matching remote-type child is
            // rewritten.
            if (TryGetElementText(element, out var value) && value == SqlServerStringTypeCode)
            {
                newRoot[i] = WithElementText(element, OracleIntegerTypeCode);
                changed = true;
            }
        }

        // Returning the same node with false tells the caller that no replacement happened.
        if (!changed)
        {
            result = node;
            return false;
        }

        // Only the contents argument is supplied, so the new node differs from the original only
        // in its children.
        result = node.Copy(null, null, newRoot.ToSeq(), null);
        return true;
    }

    // Remote type code 3 on an integer column is the string type code that this pass replaces.
    private const string SqlServerStringTypeCode = "3";
    // Remote type code written back for integer columns.
    private const string OracleIntegerTypeCode = "131";

    /// <summary>
    /// Reads direct children only. A later remote-type or local-type overwrites an earlier value,
    /// so with duplicates the last readable one decides. For example, remote-type "3" with
    /// local-type "Integer" gives true; with local-type "real", or with no local-type at all
    /// (null), it gives false.
    /// </summary>
    private static bool HasOracleIntegerRemoteType(XmElement metadataRecord)
    {
        string? remoteType = null;
        string? localType = null;
        foreach (var content in metadataRecord.Contents)
        {
            if (content is not XmElement element)
            {
                continue;
            }

            if (element.Name.Text == "remote-type" && TryGetElementText(element, out var remoteValue))
            {
                remoteType = remoteValue;
            }
            else if (element.Name.Text == "local-type" && TryGetElementText(element, out var localValue))
            {
                localType = localValue;
            }
        }

        return remoteType == SqlServerStringTypeCode
               && string.Equals(localType, "integer", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Succeeds only when the element has exactly one child and that child is a text node. The out
    /// value is assigned on both paths, so callers must check the returned bool before using it.
    /// </summary>
    private static bool TryGetElementText(XmElement element, out string text)
    {
        text = string.Empty;
        if (element.Contents.Count != 1 || element.Contents[0] is not XmText textNode)
        {
            return false;
        }

        text = textNode.Value.Value.AsString();
        return true;
    }

    /// <summary>
    /// Uses the same shape check as TryGetElementText and returns the element unchanged when it
    /// fails. Replace only calls this after TryGetElementText succeeded on the same element.
    /// </summary>
    private static XmElement WithElementText(XmElement element, string text)
    {
        if (element.Contents.Count != 1 || element.Contents[0] is not XmText textNode)
        {
            return element;
        }

        var newText = textNode.Copy(XmEmit.Instance.LiteralValue(text, 0), null);
        var newContents = element.Contents.ToBuilder();
        newContents[0] = newText;
        return element.Copy(null, null, newContents.ToSeq(), null);
    }
}

/// <summary>
/// Targets name-connection elements that have a caption attribute and a name attribute with a
/// live-source prefix. Elements that wrap an extract connection are excluded.
/// </summary>
[Export("SeldavexRepointing", typeof(IExtensibleAstDelegate))]
public class TblNameConnectionRepointer : ReplaceAstDelegate<XmElement, XmElement, SeldavexRepointContext>
{
    public override int Priority { get; } = 100;

    protected override bool IsApplicable(XmElement node, SeldavexRepointContext context)
    {
        return node.Name.Text == TblNameConstants.NameConnectionElement
               && node.Attributes.Any(
                   att => att.Name.Text == TblNameConstants.CaptionAttribute
               )
               && node.Attributes.Any(
                   att => att.Name.Text == TblNameConstants.NameAttribute
                          && TblFormatUtils.HasLiveSourceNamePrefix(TblFormatUtils.GetUnquotedAttributeValue(att))
               )
               && !TblFormatUtils.WrapsExtractConnection(node);
    }

    protected override bool Replace(XmElement node, SeldavexRepointContext ctx, out XmElement result)
    {
        var originalAttributes = node.Attributes.ToSeq();
        var newAttributes = originalAttributes.ToBuilder();
        for (var i = 0; i < newAttributes.Count; i++)
        {
            // Every attribute is checked against both names in the same pass. Each caption becomes
            // an empty literal, and each name gets its prefix rewritten from its unquoted value.
            if (newAttributes[i].Name.Text == TblNameConstants.CaptionAttribute)
            {
                newAttributes[i] = newAttributes[i].Copy(null, XmEmit.Instance.LiteralFromString(string.Empty), null);
            }

            if (newAttributes[i].Name.Text == TblNameConstants.NameAttribute)
            {
                var rewrittenName = TblFormatUtils.RewriteLiveSourceNamePrefix(TblFormatUtils.GetUnquotedAttributeValue(newAttributes[i]));
                newAttributes[i] = newAttributes[i].Copy(null, XmEmit.Instance.LiteralFromString(rewrittenName), null);
            }
        }

        var newAttributesSeq = newAttributes.ToSeq();
        // When the rebuilt attributes equal the originals, the node is kept and false is returned,
        // so an unchanged node is never reported as replaced.
        if (newAttributesSeq.SequenceEqual(originalAttributes))
        {
            result = node;
            return false;
        }

        result = node.Copy(null, newAttributesSeq, null, null);
        return true;
    }
}

/// <summary>
/// Applies to an element of any name that has at least one direct primary-dialect child whose class
/// attribute is a live-source class. Replace removes all such children.
/// </summary>
[Export("SeldavexRepointing", typeof(IExtensibleAstDelegate))]
public class TblPrimaryDialectRepointer : ReplaceAstDelegate<XmElement, XmElement, SeldavexRepointContext>
{
    public override int Priority { get; } = 100;

    protected override bool IsApplicable(XmElement node, SeldavexRepointContext context)
    {
        return node.Contents.Any(IsLiveSourcePrimaryDialectElement);
    }

    protected override bool Replace(XmElement node, SeldavexRepointContext ctx, out XmElement result)
    {
        var originalContents = node.Contents.ToSeq();
        var newContents = originalContents.ToBuilder();
        // Walks backwards so that RemoveAt does not shift unvisited items. With children [A, P,
        // P], removing index 2 and then 1 leaves [A]. A forward loop would skip the second P after
        // removing index 1.
        for (var i = newContents.Count - 1; i >= 0; i--)
        {
            if (IsLiveSourcePrimaryDialectElement(newContents[i]))
            {
                newContents.RemoveAt(i);
            }
        }

        var newContentsSeq = newContents.ToSeq();
        // If nothing was removed, the original node is returned with false.
        if (newContentsSeq.SequenceEqual(originalContents))
        {
            result = node;
            return false;
        }

        result = node.Copy(null, null, newContentsSeq, null);
        return true;
    }

    private bool IsLiveSourcePrimaryDialectElement(XmNode content)
    {
        return content is XmElement element
               && element.Name.Text == "primary-dialect"
               && element.Attributes.Any(
                   attribute => attribute.Name.Text == TblNameConstants.ClassAttribute
                                && TblFormatUtils.IsLiveSourceClass(TblFormatUtils.GetUnquotedAttributeValue(attribute))
               );
    }
}

/// <summary>
/// Targets calculation elements whose formula contains a RAWSQL or RAWSQLAGG call of any listed
/// type.
/// </summary>
[Export("SeldavexRepointing", typeof(IExtensibleAstDelegate))]
public class TblRawSqlCalculationRepointer : ReplaceAstDelegate<XmElement, XmElement, SeldavexRepointContext>
{
    // RAWSQL_INT/STR/BOOL/FLOAT/DATETIME/DATE() and RAWSQLAGG_INT/STR/BOOL/FLOAT/DATETIME/DATE() are raw passthrough
    // SQL hints. Inside a formula that uses them, NVL( calls are rewritten to IFNULL(.
    private static readonly Regex RawSqlFunctionRegex = new(
        @"RAWSQL(?:AGG)?_(?:INT|STR|BOOL|FLOAT|DATETIME|DATE)\s*\(",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// The word boundary keeps names such as MYNVL( from matching. The replacement also drops any
    /// spaces before the parenthesis, so "nvl (" becomes "IFNULL(".
    /// </summary>
    private static readonly Regex NvlCallRegex = new(
        @"\bNVL\s*\(",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    // The SQL Server two-arg ISNULL(a, b) function is rewritten to its IFNULL equivalent.
    private static readonly Regex IsnullCallRegex = new(
        @"\bISNULL\s*\(",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    // Only rewrite ISNULL when the source dialect is SQL Server, where it is the ISNULL(check, replacement) function.
    // In other source dialects ISNULL has different semantics, so it is left as is. NVL is rewritten regardless of dialect.
    private readonly bool rewritesIsnull;

    public override int Priority { get; } = 100;

    /// <summary>
    /// The source language comes from composition, and only Transact turns on the ISNULL rewrite.
    /// </summary>
    [ImportingConstructor]
    public TblRawSqlCalculationRepointer(SourceLanguage sourceLanguage)
    {
        rewritesIsnull = sourceLanguage == SourceLanguage.Transact;
    }

    protected override bool IsApplicable(XmElement node, SeldavexRepointContext context)
    {
        if (node.Name.Text != "calculation")
        {
            return false;
        }

        var formula = GetFormulaValue(node);
        // Checks only the first formula attribute, because GetFormulaValue stops there. Replace
        // then rechecks each formula attribute on its own.
        return formula != null && RawSqlFunctionRegex.IsMatch(formula);
    }

    protected override bool Replace(XmElement node, SeldavexRepointContext ctx, out XmElement result)
    {
        var newAttributes = node.Attributes.ToSeq().ToBuilder();
        var changed = false;
        for (int i = 0; i < newAttributes.Count; i++)
        {
            if (newAttributes[i].Name.Text != "formula")
            {
                continue;
            }

            var oldValue = TblFormatUtils.GetUnquotedAttributeValue(newAttributes[i]);
            if (!RawSqlFunctionRegex.IsMatch(oldValue))
            {
                continue;
            }

            // For example, the formula RAWSQL_INT("NVL(%1,0)", [x]) becomes
            // RAWSQL_INT("IFNULL(%1,0)", [x]). Under Transact, ISNULL( is rewritten the same way
            // after this step.
            var newValue = NvlCallRegex.Replace(oldValue, "IFNULL(");
            if (rewritesIsnull)
            {
                newValue = IsnullCallRegex.Replace(newValue, "IFNULL(");
            }
            // A formula with no NVL, or no ISNULL under Transact, is left as is, so no attribute
            // copy is made.
            if (newValue == oldValue)
            {
                continue;
            }

            newAttributes[i] = newAttributes[i].Copy(null, XmEmit.Instance.LiteralFromString(newValue), null);
            changed = true;
        }

        if (!changed)
        {
            result = node;
            return false;
        }

        result = node.Copy(null, newAttributes.ToSeq(), null, null);
        return true;
    }

    /// <summary>
    /// Returns the unquoted value of the first formula attribute, or null when there is none, which
    /// makes IsApplicable reject the node.
    /// </summary>
    private static string? GetFormulaValue(XmElement node)
    {
        foreach (var attribute in node.Attributes)
        {
            if (attribute.Name.Text == "formula")
            {
                return TblFormatUtils.GetUnquotedAttributeValue(attribute);
            }
        }

        return null;
    }
}

/// <summary>
/// Holds the dialect-specific converter and gives subclasses the shared SQL conversion steps
/// through TransformSqlQuery.
/// </summary>
[Export("SeldavexRepointing", typeof(IExtensibleAstDelegate))]
public abstract class TblSqlTransformationBase : ReplaceAstDelegate<XmElement, XmElement, SeldavexRepointContext>
{
    private readonly ISnowConvertLight snowConvertLightForCurrentDialect;
    /// <summary>
    /// Matches text such as &lt;[Parameters].[Order Id 2]&gt;. Group 1 captures the bracketed pair
    /// without the angle brackets. The first bracket allows letters only; the second also allows
    /// digits and spaces.
    /// </summary>
    private const string RegexPatternStringForParams = @"<(\[[a-zA-Z]+\]\.\[[a-zA-Z0-9 ]+\])>";

    private readonly Regex CompiledParametersRegex = new(RegexPatternStringForParams, RegexOptions.Compiled | RegexOptions.Singleline);

    protected TblSqlTransformationBase(ISnowConvertLight snowConvertLightForCurrentDialect)
    {
        this.snowConvertLightForCurrentDialect = snowConvertLightForCurrentDialect;
    }

    private const string UntranslatedOuterJoinDiagnostic = "--** SSC-EWI-0073 - PENDING FUNCTIONAL EQUIVALENCE REVIEW FOR 'EXPR OUTER JOIN' NODE **";

    // Oracle's legacy outer-join operator `(+)`. When it remains in the resulting SQL without any diagnostic,
    // the untranslated outer join diagnostic is added so the query is classified.
    private static readonly Regex OracleOuterJoinOperatorRegex = new(@"\(\+\)", RegexOptions.Compiled);
    private static readonly Regex SnowConvertDiagnosticRegex = new(@"SSC-(?:EWI|NORVEVEX|PRF)-\d+", RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Parameters are masked first so the parser sees plain identifiers. On parse or conversion
    /// failure, the original code is returned with Converted false, its parameters and escaping
    /// untouched, and it still passes through the outer-join check.
    /// </summary>
    protected (bool Converted, string Sql) TransformSqlQuery(string code, string currentFileName)
    {
        // For example, "SELECT <[Parameters].[Id]>" becomes "SELECT __SC_ID0__", mapping
        // "[Parameters].[Id]" to "__SC_ID0__".
        var (codeWithoutParams, paramsMapping) = ReplaceParams(code, currentFileName);
        var codeWithOperatorsEscaping = TblSeldavexSqlOperatorEscaping.Decode(codeWithoutParams);
        if (snowConvertLightForCurrentDialect.ParseAndLoad(codeWithOperatorsEscaping, out var inputAst, currentFileName))
        {
            var inputAstBuilder = inputAst.ToBuilder();
            // The marking is applied on the builder before ToSource, so the tree passed to Convert
            // carries it. It is labeled with the file name without its extension.
            AssessmentDecorations.MarkAsEtlEmbeddedSql(
                inputAstBuilder.Root,
                inputAstBuilder,
                Path.GetFileNameWithoutExtension(currentFileName));
            var updatedInputAst = inputAstBuilder.ToSource();

            if (snowConvertLightForCurrentDialect.Convert(updatedInputAst, out AstSourceBuilder ast, lineOffset: 0, columnOffset: 0))
            {
                TblEmbeddedSqlAstPostProcessor.Apply(ast);

                var convertedCode =
                    TblSeldavexSqlOperatorEscaping.Encode(PrettyPrintConvertedSource(ast));
                // Parameters are restored after encoding, so the reinserted <...> text does not
                // pass through the encoder.
                var codeWithParams = ReinsertParamsInCode(convertedCode, paramsMapping);
                return (Converted: true, Sql: EnsureUntranslatedOuterJoinIsFlagged(codeWithParams));
            }
        }

        return (Converted: false, Sql: EnsureUntranslatedOuterJoinIsFlagged(code));
    }

    // See UntranslatedOuterJoinDiagnostic above. Only injected when an `(+)` is present and nothing else already flagged the
    // source, so an otherwise-undiagnosed untranslatable expression is classified rather than left Undetermined.
    private static string EnsureUntranslatedOuterJoinIsFlagged(string sql)
    {
        // For example, "a.id = b.id(+)" with no SSC- marker gets the diagnostic line prepended. If
        // the text already contains any SSC-EWI, SSC-NORVEVEX or SSC-PRF code, it is returned
        // unchanged.
        if (!OracleOuterJoinOperatorRegex.IsMatch(sql) || SnowConvertDiagnosticRegex.IsMatch(sql))
        {
            return sql;
        }

        return UntranslatedOuterJoinDiagnostic + Environment.NewLine + sql;
    }

    private static string PrettyPrintConvertedSource(AstSourceBuilder converted)
    {
        using var convertedWriter = new StringWriter();
        var prettyPrinterOptions = PrettyPrinterOptions.Spaced(2, 2, null, true, null, 10000, null, null);
        converted.Root.Services.PrettyPrinter.Print(converted.ToSource(), convertedWriter, prettyPrinterOptions);
        return convertedWriter.ToString();
    }

    /// <summary>
    /// Each distinct parameter gets one alias, numbered in first-seen order, and repeats reuse it.
    /// The counter lives in the closure. For example, "&lt;[P].[a]&gt; + &lt;[P].[b]&gt; +
    /// &lt;[P].[a]&gt;" becomes "__SC_ID0__ + __SC_ID1__ + __SC_ID0__".
    /// </summary>
    public (string CodeWithoutParams, Dictionary<string, string> ParametersDictionary) ReplaceParams(string code, string currentFileName)
    {
        var parametersDictionary = new Dictionary<string, string>();
        var counterKey = 0;
        var matchEvaluator = new MatchEvaluator(match =>
        {
            if (!parametersDictionary.TryGetValue(match.Groups[1].Value, out var alias))
            {
                alias = $"__SC_ID{counterKey++}__";
                parametersDictionary.Add(match.Groups[1].Value, alias);
            }

            return alias;
        });
        return (CompiledParametersRegex.Replace(code, matchEvaluator), parametersDictionary);
    }

    /// <summary>
    /// Replaces each alias with its key wrapped in angle brackets, so "__SC_ID0__" becomes
    /// "&lt;[P].[a]&gt;" again. If any replacement throws, the code is returned with its aliases
    /// still in place.
    /// </summary>
    protected string ReinsertParamsInCode(string code, Dictionary<string, string> paramsMapping)
    {
        try
        {
            var replacedCode = paramsMapping.Aggregate(code, (current, keyValuePair) =>
                current.Replace(keyValuePair.Value, $"<{keyValuePair.Key}>"));
            return replacedCode;
        }
        catch
        {
            return code;
        }
    }
}

/// <summary>
/// Carries the exception handler to the base context. The report status starts as Unmodified with
/// empty strings and false, and delegates may overwrite it. The calculator is exposed to code in
/// the same assembly through an internal field.
/// </summary>
public class SeldavexRepointContext(ExceptionHandler exceptionHandler, IEtlAndBiRepointingCalculator tblRepointingCalculator) : ReplaceContext(exceptionHandler)
{
    public TblRepointingReportStatus RepointingReportStatus { get; set; } =
        new(EtlAndBiRepointStatus.Unmodified, string.Empty, false, string.Empty);

    internal readonly IEtlAndBiRepointingCalculator repointingCalculator = tblRepointingCalculator;
}
