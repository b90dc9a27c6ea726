namespace Miberia.Snow.T12ToSnow
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;
    using Miberia.Snow.Issues;
    using Miberia.T12Data.Script.Ast;
    using Miberia.T12Data.Sql.Ast;
    using Miberia.SnowFlake.Sql.Ast;

    /// <summary>
    /// Translates the path literal into <see cref="TdsPathInformation"/>,
    /// and when the path is just a Bash variable reference replaces its
    /// stage with an EWI-tagged, commented-out node. Returns the (possibly
    /// substituted) <see cref="TdsPathInformation"/>.
    /// </summary>
    internal static class BteqImportPathInfoBuilder
    {
        public static TdsPathInformation Build(
            string rawPath,
            Compound originalNode,
            T12ScriptsToSnowTransformerContext ctx)
        {
            // Paths that are not just a Bash variable are returned as translated, with no issue
            // attached.
            TdsPathInformation pathInfo = TdsPathTranslator.Translate(rawPath);
            if (!pathInfo.IsOnlyBashVariable)
            {
                return pathInfo;
            }

            // A path that is only a variable cannot be resolved at conversion time. The stage is
            // therefore commented out and flagged for manual migration.
            SqlCompound replacement = NodeCommentsUtils.CommentOutSqlNodeWithEwi(
                pathInfo.CopyFromStage,
                originalNode,
                ctx,
                IssueName.TobeManuallyMigrated);

            // The double cast through object is needed because the commented-out compound is not
            // statically a table-or-query factor. All other fields of the path info are kept as
            // they are.
            return pathInfo with
            {
                CopyFromStage = (SqlTableOrQueryFactor)(object)replacement
            };
        }
    }
}
