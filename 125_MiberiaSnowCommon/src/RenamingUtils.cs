/*
 * Decides whether a name is renamed through the context's RenamingDataObject, and whether a name
 * resolves to a top-level symbol. GetTargetName returns false when renaming data is absent or
 * ShouldApply is not true, or when the parent is a SqlName or SqlColumnDefinition. Otherwise it
 * defers to ShouldApply, which stores the looked-up name in localCtx.NewName and returns true only
 * when that name is non-empty. A failed lookup leaves NewName as an empty string.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common.Replacers.Renaming;

namespace Miberia.Snow.Common
{
    public static class RenamingUtils
    {
        public static bool GetTargetName(string name, ToSnowContext context, out NameRenamingReplacerStruct localCtx)
        {
            localCtx = default;
            if (context.RenamingDataObject is not { ShouldApply: true } || IsInvalidParent(context.Parent))
            {
                return false;
            }
            return ShouldApply(name, ref localCtx, context);
        }

        public static bool ShouldApply(string name, ref NameRenamingReplacerStruct localCtx, ToSnowContext context)
        {
            var renamingObject = context.RenamingDataObject;
            if (renamingObject == null)
            {
                return false;
            }
            localCtx.NewName = renamingObject.TryGetObjectData(name, context, out var newName)
                ? newName
                : string.Empty;
            return !string.IsNullOrEmpty(localCtx.NewName);
        }

        public static bool IsInvalidParent(ICompound parent)
        {
            return parent is SqlName or SqlColumnDefinition;
        }

        /// <summary>
        /// Strictly top level: only identifiers declared at schema, database, or DDL level
        /// </summary>
        public static bool IsTopLevel(ToSnowContext context, ISqlName name)
        {
            // The DDL lookup uses the resolver's default second argument, while the schema and
            // database lookups pass false. Any one non-null symbol makes the name top-level.
            var symbol = context.SymbolResolver.GetSymbol<DdlSymbol>(name);
            var schemaSymbol = context.SymbolResolver.GetSymbol<DbSchemaSymbol>(name, false);
            var dbSymbol = context.SymbolResolver.GetSymbol<DatabaseSymbol>(name, false);
            return symbol is not null|| schemaSymbol is not null || dbSymbol is not null;
        }
    }
}
