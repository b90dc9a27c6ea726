using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.ProceduralScope;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// The Snowflake Scripting form of ABORT and ROLLBACK with their message, FROM and WHERE: a ROLLBACK, then (inside
    /// a procedural object, when the caller names a raise statement) the RAISE of an exception declared with the
    /// message; with a WHERE both run only when the condition holds over the statement's FROM (or the tables its
    /// qualified names read), as ConditionalFromWhere does for the JavaScript target.
    /// </summary>
    [Export(typeof(ITdConditionalFromWhereHelper))]
    public class TdConditionalFromWhereHelper : ITdConditionalFromWhereHelper
    {
        private static SqlEmit Sql => SqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;

        public ISqlStatement[] ReplaceRollback(TdStat node, T12ToSnowReplacerContext ctx, ConditionalFromWhereInformation info)
        {
            var statements = new List<ISqlStatement> { Sf.Stat(Sql.Rollback(), true) };
            if (info.MessageRaiseStatement != null && !ctx.ProceduralContext.Is(ProceduralObjectKind.None))
            {
                // Each raise gets its own exception, numbered as the procedure's other custom exceptions.
                var name = Sql.SimpleName(Sql.Ident($"{info.MessageRaiseStatement}_EXCEPTION_{T12ToSnowReplacerContext.DefaultCustomExceptionsConsecutive - ctx.CustomExceptionConsecutive + 1}"));
                ctx.AddDeclarationItem(Sf.ExceptionDeclaration(name, TdCustomExceptionData.Next(ctx, info.OptionalMessage ?? Sql.Literal(info.MessageRaiseStatement))));
                statements.Add(Sf.Stat(Sf.Raise(name), true));
            }

            if (info.WhereClause is not { } where)
            {
                return statements.ToArray();
            }

            SqlExpr condition = where.Condition;
            var tablesReferences = new List<string>();
            if (info.FromClause is { } from)
            {
                condition = Sql.Exists(Sql.SubQuery(from.BuildSelect(where), true, true));
            }
            else
            {
                where.CollectInformationWhere(tablesReferences);
                if (tablesReferences.Count > 0)
                {
                    condition = Sql.Exists(Sql.SubQuery(where.BuildSelectWithTableReferences(tablesReferences, ctx.IsScript), true, true));
                }
            }

            return [Sf.Stat(Sf.IfStatement(condition, Sequence.Create<ISqlStatement>(statements)), true)];
        }
    }
}
