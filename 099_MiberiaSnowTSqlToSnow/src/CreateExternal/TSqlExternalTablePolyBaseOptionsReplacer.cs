/*
 * Turns a T-SQL PolyBase WITH clause on an external table into Snowflake external table options.
 * IsApplicable scans the clause's options and fills the local context with the DATA_SOURCE,
 * LOCATION and FILE_FORMAT options, and it accepts the node only when all three are present.
 * NewNode reads those three values from the local context, strips their delimiters and builds
 * LOCATION, FILE_FORMAT and AUTO_REFRESH options. The WITH node is copied with only those options
 * as its option list.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.CreateExternal
{
    /// <summary>
    /// Replaces inline TSql PolyBase WITH options with Snowflake EXTERNAL_TABLE options.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlExternalTablePolyBaseOptionsReplacer : SingleReplaceAstDelegate<
        TSqlWithTableOption,
        TSqlWithTableOption,
        TSqlToSnowContext,
        PolyBaseExternalTableLocalContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Level2;

        protected override bool IsApplicable(
            TSqlWithTableOption node,
           TSqlToSnowContext context,
            out PolyBaseExternalTableLocalContext localCtx)
        {
            // Collects the three PolyBase options into localCtx, which NewNode later reads, so any
            // WITH clause without all three is left to other delegates.
            return TryGetPolyBaseOptions(node, out localCtx);
        }

        protected override TSqlWithTableOption NewNode(
            TSqlWithTableOption node,
            TSqlToSnowContext ctx,
            ref PolyBaseExternalTableLocalContext localCtx)
        {
            // A null or non-simple name does not throw, because CleanIdentifier falls back to an
            // empty string.
            var externalStageName = CleanIdentifier(localCtx.DataSource.Value);
            // The leading slashes are trimmed because a '/' separator is added below; if the
            // cleaned location is "/sales/raw/", the result here is "sales/raw/".
            var locationPath = CleanStringLiteral(localCtx.Location.Value).TrimStart('/');
            var fileFormatName = CleanIdentifier(localCtx.FileFormat.Value);
             
            // With stage "ext" and the path above, this builds @"ext"/sales/raw/, with the stage
            // name quoted so its case is kept.
            var externalTableLocation = $"@\"{externalStageName}\"" + "/" + locationPath;


            // Only these three options go into the copy, so any other option in the original WITH
            // clause is not carried over, and AUTO_REFRESH is always false.
            var snowflakeOptions = new List<ISqlCreateTableOption>
            {
                BuildOption("LOCATION", Sql.SingleNameExpr(externalTableLocation)),
                BuildOption("FILE_FORMAT", Sql.SingleNameExpr("\"" + fileFormatName + "\"")),
                BuildOption("AUTO_REFRESH", Sql.LiteralExpr(Sql.Literal(false)))
            };

            return node.Copy(Sequence.Create<ISqlCreateTableOption, SqlComma>(snowflakeOptions), ctx);
        }

        private static bool TryGetPolyBaseOptions(
            TSqlWithTableOption withOption,
            out PolyBaseExternalTableLocalContext options)
        {
            // Starts from the default struct so that any option that is not found stays null and
            // fails the check at the end.
            options = default(PolyBaseExternalTableLocalContext);

            if (withOption == null)
            {
                return false;
            }

            // If an option kind appears more than once, the later one overwrites the earlier one.
            // Options of any other kind are ignored.
            foreach (var option in withOption.TableOption)
            {
                switch (option)
                {
                    case TSqlTableOptionDataSource dataSourceOption:
                        options.DataSource = dataSourceOption;
                        break;
                    case TSqlTableOptionExternalLocation locationOption:
                        options.Location = locationOption;
                        break;
                    case TSqlTableOptionFileFormat fileFormatOption:
                        options.FileFormat = fileFormatOption;
                        break;
                }
            }

            return options.DataSource != null && options.Location != null && options.FileFormat != null;
        }

        private static ISqlCreateTableOption BuildOption(string optionName, SqlExpr value)
        {
            return Sql.NameExprValue(Sql.SimpleName(optionName), true, value);
        }

        private static string CleanIdentifier(ISqlName name)
        {
            // Uses the raw text of a simple name when there is one, and otherwise the ID-formatted
            // name. A null name gives an empty string.
            var source = (name as SqlSimpleName)?.Name?.Text ?? name?.GetName(NameFormat.ForID);
            return CommonUtils.StripIdentifierDelimiters(source ?? string.Empty).Trim();
        }

        private static string CleanStringLiteral(SqlExpr expr)
        {
            // Anything other than a literal gives an empty string, so the LOCATION would end in
            // just the stage and a slash.
            return CommonUtils.StripIdentifierDelimiters((expr as ISqlLiteral)?.GetLiteral() ?? string.Empty).Trim();
        }
    }
}
