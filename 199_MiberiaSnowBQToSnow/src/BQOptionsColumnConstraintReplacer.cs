/*
 * Replaces a BQ OPTIONS column option outside a struct body with a list built in order. First
 * comes a COMMENT clause holding the sanitized description value, when one exists. Then comes a
 * new BQOptions node holding every other entry, with an unsupported-option issue above it that
 * lists the named ones. Entries that are not name/value pairs are carried into that node but add
 * no name to the issue text. When there is neither a description nor any leftover entry, an empty
 * array is returned.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.BQ.Sql.Ast;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
using System.Linq;
using static Miberia.BQ.Sql.Ast.BQEmit;
using ExplicitList = Miberia.Common.Collections.ArrayList<Miberia.AnsiSql.AST.ISqlDdlOption>;
using StringList = Miberia.Common.Collections.ArrayList<string>;

namespace Miberia.Snow.BQToSnow;

/// <summary>
/// BQ's options node can contain several options unsupported by SF's table column constraints. Some of them account for column descriptions.
/// This processor ensures to replace the proper node and move the unsupported options to a BQOptions node, instead of erasing them.
/// </summary>
[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQOptionsColumnConstraintReplacer : MultiReplaceAstDelegate<ISqlColumnDefinitionOption, ISqlColumnDefinitionOption, BQToSnowContext>
{
    /// <summary>
    /// This name is compared case-insensitively against each option's simple qualified name, and it
    /// is the only option turned into a Snowflake construct.
    /// </summary>
    private const string SupportedOptionName = "description";
    private static readonly BQEmit BQ = BQEmit.Instance;

    protected override bool IsApplicable(ISqlColumnDefinitionOption node, BQToSnowContext context)
    {
        // OPTIONS nodes whose parent is a BQ struct body are left untouched.
        return node is BQOptions && context.Parent is not BQStructBody;
    }

    protected override ISqlColumnDefinitionOption[] NewNodes(ISqlColumnDefinitionOption node, BQToSnowContext ctx)
    {
        var options = (BQOptions)node;
        var columnDefinitionOptions = new List<ISqlColumnDefinitionOption>();

        // The description comment is added first, so it comes before the leftover options node in
        // the result.
        AddDescriptionOption(options, columnDefinitionOptions, ctx);

        ExplicitList unsupportedOptions = new();
        var unsupportedOptionNames = new StringList();
        ProcessOptions(options.OptionsList, unsupportedOptions, unsupportedOptionNames, ctx);

        // Skipping the empty case avoids emitting an empty OPTIONS node carrying an issue.
        if (unsupportedOptions.Count > 0)
        {
            AddUnsupportedOptions(unsupportedOptions, unsupportedOptionNames, columnDefinitionOptions, ctx);
        }

        return columnDefinitionOptions.ToArray();
    }

    private void AddDescriptionOption(
        BQOptions options,
        List<ISqlColumnDefinitionOption> columnDefinitionOptions,
        BQToSnowContext ctx)
    {
        var descriptionValue = options.GetValue(SupportedOptionName);
        if (descriptionValue is null)
        {
            // Without a description, no COMMENT clause is produced.
            return;
        }

        // The value's text goes through RemoveMultipleQuotes before it is wrapped as an NlString
        // literal.
        var sanitizedLiteral = Sql.NlString(descriptionValue.GetValue().RemoveMultipleQuotes());
        var commentClause = Sf.CommentClause(Sql.LiteralExpr(sanitizedLiteral));
        columnDefinitionOptions.Add(commentClause);
    }

    private void ProcessOptions(
        IEnumerable<ISqlDdlOption> optionList,
        ExplicitList unsupportedOptions,
        StringList unsupportedOptionNames,
        BQToSnowContext ctx)
    {
        foreach (var option in optionList)
        {
            // Entries that are not name/value pairs are kept, but they have no name to report.
            if (option is not SqlNameExprValue nameExprValue)
            {
                unsupportedOptions.Add(option);
            }
            else if (!nameExprValue.Name.GetName(NameFormat.SimpleQualified).Equals(SupportedOptionName, StringComparison.InvariantCultureIgnoreCase))
            {
                // Every named option other than description is kept, and its lowercased name is
                // recorded for the issue text. Description entries are dropped here because
                // AddDescriptionOption already turned them into a comment.
                unsupportedOptions.Add(option);
                unsupportedOptionNames.Add(nameExprValue.Name.GetName(NameFormat.SimpleQualified).ToLowerInvariant());
            }
        }
    }

    private void AddUnsupportedOptions(
        ExplicitList unsupportedOptions,
        StringList unsupportedOptionNames,
        List<ISqlColumnDefinitionOption> columnDefinitionOptions,
        BQToSnowContext ctx)
    {
        BQOptions optionsNode = BQ.Options(unsupportedOptions);
        // For example, recorded names x_opt and y_opt produce the text "X_OPT, Y_OPT".
        string containedOptions = string.Join(", ", unsupportedOptionNames).ToUpper();
        EwiProcessor.AddEwiDecoration(
            optionsNode,
            ctx,
            IssueName.WITH_UNSUPPORTED_OPTION,
            Zenletia.Common.AST.CommentPos.Above,
            containedOptions);

        columnDefinitionOptions.Add(optionsNode);
    }
}
