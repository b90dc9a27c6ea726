/*
 * Finds the declaration of the cursor named by a cursor FOR loop by walking the loop's enclosing
 * nodes from the preprocess context, and collects the names declared in the scopes it passes
 * before reaching that declaration. TryLocate drives the walk, using GetDeclarationItems to read a
 * declare section, FindCursor to match the cursor, and AddDeclaredValueNames and Add to gather
 * names. The walk stops at the first procedure declare section. IsDeclaredSince then checks a name
 * against the gathered set, and TryGetDeclarationSite turns a found declaration into a source
 * offset.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Common.Collections;
using Miberia.Snow.OraToSnow.Utilities;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    public static class OraCursorDeclarationLocator
    {
        public static bool TryLocate(
            OraPlCursorForLoop loop,
            OraPreprocessContext ctx,
            [NotNullWhen(true)] out OraPlCursorDefinition? declaration,
            [NotNullWhen(true)] out HashSet<string>? namesDeclaredSince)
        {
            declaration = null;
            namesDeclaredSince = null;

            // The loop's cursor name is normalized so FindCursor can compare it ordinally, while
            // names in declared are only unquoted and matched case-insensitively by the set's
            // comparer.
            string name = OraIdentifierUtils.NormalizeIdentifier(loop.CursorOrSelect.Value1.CursorName.GetName(NameFormat.Original));
            HashSet<string> declared = new(StringComparer.OrdinalIgnoreCase);
            ArrayList<Compound>.Array parents = ctx.GetParents();
            foreach (Compound parent in parents)
            {
                switch (parent)
                {
                    // Iterators of enclosing FOR loops count as names declared since the cursor,
                    // including the second iterand when it is present.
                    case OraPlForLoopStatement forLoop:
                        Add(declared, forLoop.Iterator?.IterandDecl?.PlsIdentifier);
                        if (forLoop.Iterator?.IterandDecl2.HasValue == true)
                        {
                            Add(declared, forLoop.Iterator.IterandDecl2.Value?.PlsIdentifier);
                        }
                        continue;
                    // An enclosing cursor FOR loop contributes its cursor name; the loop being
                    // resolved is skipped if it appears among the parents.
                    case OraPlCursorForLoop inheritedLoop when !ReferenceEquals(inheritedLoop, loop):
                        Add(declared, inheritedLoop.CursorName);
                        continue;
                    // A scope is searched for the cursor before its names are added, so names from
                    // the declaring scope itself never enter the returned set.
                    case OraPlSqlBlock or OraPlProcedureDeclareSectionBody:
                        ImmutableList<ISqlTopLevelStatement> items = GetDeclarationItems(parent);
                        OraPlCursorDefinition? candidate = FindCursor(items, name);
                        if (candidate != null)
                        {
                            declaration = candidate;
                            namesDeclaredSince = declared;
                            return true;
                        }

                        // A procedure declare section ends the search even without a match, so
                        // declarations outside the routine are not reached.
                        if (parent is OraPlProcedureDeclareSectionBody)
                        {
                            return false;
                        }

                        // A block that did not declare the cursor lies between the declaration and
                        // the loop, so its names are kept.
                        AddDeclaredValueNames(items, declared);
                        break;
                }
            }

            return false;
        }

        public static bool TryGetDeclarationSite(OraPlCursorDefinition declaration, AstLocatorToken locator, out int declarationSite)
        {
            FullLocation location = default;
            if (declaration.GetLocation(locator, ref location) && location.IsValid)
            {
                declarationSite = location.Offset1;
                return true;
            }

            declarationSite = 0;
            return false;
        }

        private static ImmutableList<ISqlTopLevelStatement> GetDeclarationItems(ICompound scope)
        {
            // Only a declare section whose value is a SqlDeclarationItemList is read; any other
            // shape gives null and therefore an empty result.
            SqlDeclarationItemList? declarations = scope switch
            {
                OraPlSqlBlock { DeclareSection.HasValue: true } block
                    when block.DeclareSection.Value is { Value.Value: SqlDeclarationItemList list } => list,
                OraPlProcedureDeclareSectionBody { DeclareSection.HasValue: true } section
                    when section.DeclareSection.Value is SqlDeclareStatement declaration
                    && declaration.Value.Value is SqlDeclarationItemList list => list,
                _ => null
            };

            ImmutableList<ISqlTopLevelStatement>.Builder result = ImmutableList.CreateBuilder<ISqlTopLevelStatement>();
            foreach (Compound child in declarations?.Children(false) ?? [])
            {
                // Only semicolon-terminated items whose inner item is a top-level statement are
                // kept.
                if (child is SqlDeclarationItemWithSemiColon item && item.Item is ISqlTopLevelStatement statement)
                {
                    result.Add(statement);
                }
            }
            return result.ToImmutable();
        }

        public static bool IsDeclaredSince(HashSet<string> namesDeclaredSince, string name)
        {
            // The lookup is unquoted the same way Add stores names, so both sides pass through the
            // same transform before the case-insensitive match.
            return namesDeclaredSince.Contains(OraIdentifierUtils.Unquote(name));
        }

        private static OraPlCursorDefinition? FindCursor(ImmutableList<ISqlTopLevelStatement> items, string cursorName)
        {
            foreach (ISqlTopLevelStatement item in items)
            {
                // Returns the first cursor definition, in declaration order, whose normalized name
                // equals the normalized loop name, or null if none matches.
                if (item is OraPlCursorDefinition cursor
                    && cursor.CursorNameParameters?.CursorName is SqlName candidateName
                    && string.Equals(
                        OraIdentifierUtils.NormalizeIdentifier(candidateName.GetName(NameFormat.Original)),
                        cursorName,
                        StringComparison.Ordinal))
                {
                    return cursor;
                }
            }
            return null;
        }

        private static void AddDeclaredValueNames(ImmutableList<ISqlTopLevelStatement> items, HashSet<string> declared)
        {
            foreach (ISqlTopLevelStatement item in items)
            {
                switch (item)
                {
                    // Only variables, constants and cursor definitions are recorded, and a
                    // multi-name variable declaration adds each of its names.
                    case OraPlVariableDeclaration variable when variable.VariablesNames?.Names is { } names:
                        foreach (SqlName name in names)
                        {
                            Add(declared, name);
                        }
                        break;
                    case OraPlConstantDeclaration constant:
                        Add(declared, constant.ConstantName);
                        break;
                    case OraPlCursorDefinition cursor:
                        Add(declared, cursor.CursorNameParameters?.CursorName);
                        break;
                }
            }
        }

        private static void Add(HashSet<string> declared, ISqlName? name)
        {
            if (name != null)
            {
                declared.Add(OraIdentifierUtils.Unquote(name.GetName(NameFormat.Original)));
            }
        }
    }
}
