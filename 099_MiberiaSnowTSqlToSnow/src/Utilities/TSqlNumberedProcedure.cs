/*
 * Handles T-SQL numbered procedures, where a name carries ;n. It treats versions above 1 as
 * needing a rename, builds "name;n" identity strings and "_n"-suffixed names, and adds an EWI when
 * a version cannot be given a valid name.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System.Globalization;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    public static class TSqlNumberedProcedure
    {
        /// <summary>
        /// Version 1 keeps the plain name, so only numbers greater than this are reported.
        /// </summary>
        private const int UnrenamedVersion = 1;

        public static bool TryGetRenamedVersion(
            SqlProcedureStart start,
            out int version)
        {
            version = 0;
            // Non-T-SQL starts and procedures without a number give false with version 0.
            return start is TSqlCreateProcedureStart { Number: { } number }
                && TryGetRenamedVersion(number, out version);
        }

        public static bool TryGetRenamedVersion(
            TSqlModuleName moduleName,
            out int version)
            => TryGetRenamedVersion(moduleName.Number, out version);

        /// <summary>
        /// VersionIdentity("dbo.p", 2) gives "dbo.p;2".
        /// </summary>
        public static string VersionIdentity(string identity, int version)
            => identity + ";"
                + version.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// A dotted name recurses into its rightmost part, so dbo.p with version 2 becomes dbo.p_2.
        /// Null comes back for other name kinds or when the suffixed identifier is not valid.
        /// </summary>
        public static SqlName WithVersionSuffix(
            SqlName name,
            int version,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            switch (name)
            {
                case SqlDotName dotName:
                    SqlName right = WithVersionSuffix(
                        dotName.Right,
                        version,
                        trackerTokenSource);
                    return right is null
                        ? null
                        : dotName.Copy(right: right, trackerTokenSource: trackerTokenSource);
                case SqlSimpleName simpleName:
                    string identifier = VersionedIdentifier(
                        simpleName.Name.Text,
                        version);
                    return SqlIdent.IsValidIdentifier(identifier)
                        ? simpleName.Copy(
                            SqlEmit.Instance.Ident(identifier),
                            trackerTokenSource)
                        : null;
                default:
                    return null;
            }
        }

        public static void AddVersionNotNameableEwi(
            IEwiProcessor ewiProcessor,
            ICompound node,
            SqlName groupName,
            int version,
            TSqlToSnowContext ctx)
        {
            // The message reads like NUMBERED PROCEDURE 'p;3', using the group name and version.
            ewiProcessor.AddEwiDecoration(
                node,
                ctx,
                IssueName.NumberedProcedureVersionNotNameable,
                CommentPos.Append,
                $"NUMBERED PROCEDURE '{groupName.GetName()};"
                    + version.ToString(CultureInfo.InvariantCulture)
                    + "'");
        }

        private static bool TryGetRenamedVersion(
            Option<SqlLiteralExpr> number,
            out int version)
        {
            version = 0;
            // NumberStyles.None rejects signs and whitespace, so "-2" fails, "02" gives 2, "1"
            // gives false and an overflowing number gives false.
            return number.HasValue
                && int.TryParse(
                    number.Value.Literal.Text,
                    NumberStyles.None,
                    CultureInfo.InvariantCulture,
                    out version)
                && version > UnrenamedVersion;
        }

        private static string VersionedIdentifier(
            string identifier,
            int version)
        {
            string suffix = "_" + version.ToString(CultureInfo.InvariantCulture);
            // For a quoted identifier the suffix goes inside the closing quote, e.g. "my p"
            // becomes "my p_2"; unquoted p becomes p_2.
            if (identifier.Length > 1
                && identifier[0] == '"'
                && identifier[^1] == '"')
            {
                return identifier[..^1] + suffix + "\"";
            }
            return identifier + suffix;
        }
    }
}
