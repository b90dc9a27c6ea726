/*
 * Builds object tag comments as a comment clause from a tagging context or a map of comment lists
 * keyed by name, as a UDF tag string, or as a DDL option.
 */
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.Snow.Common;

public interface IObjectTaggingProvider
{
    SfCommentClause GetObjectTagComment(IObjectTaggingContext context);
    SfCommentClause GetObjectTagComment(IReadOnlyDictionary<string, IList<string>> additionalComments);
    string GetObjectUdfTagComment();
    void AddObjectTagCommentAsDdlOption<TDdlOption>(IList<TDdlOption> ddlOptions, IObjectTaggingContext context)
        where TDdlOption : ISqlDdlOption;
}
