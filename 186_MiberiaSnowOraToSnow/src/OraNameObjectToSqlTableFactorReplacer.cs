/*
 * Turns Oracle name object references into table-or-query factors. A reference is rejected when it
 * has an optional-field, sample, flashback or row-pattern option. When the error-table union read
 * applies, its built factor is used as is. Otherwise the name is kept unless its table is listed
 * in the computed-column workaround mappings and the helper confirms a repoint, in which case the
 * name is swapped for the workaround view name. The options are carried over either way.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraNameObjectToSqlTableFactorReplacer : OraSingleReplaceAstDelegate<OraNameObjectReference, SqlTableFactor, OraToSnowContext>
    {
        private readonly IOraErrorTableUnionRead errorTableUnionRead;

        [ImportingConstructor]
        public OraNameObjectToSqlTableFactorReplacer(IOraErrorTableUnionRead errorTableUnionRead)
        {
            this.errorTableUnionRead = errorTableUnionRead;
        }

        protected override bool IsApplicable(OraNameObjectReference node, OraToSnowContext context)
        {
            return IsValid(node);
        }

        protected override SqlTableFactor NewNode(OraNameObjectReference node, OraToSnowContext ctx)
        {
            // This check comes first, so an error-table read returns its own factor and never
            // reaches the view redirection.
            if(errorTableUnionRead.Applies(node, ctx))
            {
                return errorTableUnionRead.Build(node, ctx);
            }
            SqlName sqlName = node.Name;
            if (ShouldRewriteToView(node, ctx))
            {
                sqlName = SqlUnsupportedComputedColumnHelper.BuildViewName(sqlName);
            }
            return Sql.TableOrQueryFactor(sqlName, node.Options);
        }

        private bool ShouldRewriteToView(OraNameObjectReference node, OraToSnowContext ctx)
        {
            string tableName = node.Name.GetName();
            // An empty or null name returns false before any symbol lookup takes place.
            if (string.IsNullOrEmpty(tableName))
            {
                return false;
            }

            var tableSymbol = ctx.SymbolResolver.GetSymbol<ITableSymbol>(tableName);
            // Both a resolved table symbol and a mapping entry for its key are needed before the
            // helper is asked.
            if (tableSymbol == null || !ctx.ComputedColumnWorkaroundViewMappings.Contains(tableSymbol.Key))
            {
                return false;
            }

            return SqlUnsupportedComputedColumnHelper.ShouldRepointToWorkaroundView(node.Name, ctx);
        }

        private bool IsValid(OraNameObjectReference node)
        {
            // A single disqualifying option is enough to reject the node, while an empty option
            // list makes it valid.
            foreach (var option in node.Options)
            {
                if (option is OraNameObjectOptionalField 
                    || option is OraSampleClause 
                    || option is OraFlashbackQueryClause 
                    || option is OraRowPattern)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
