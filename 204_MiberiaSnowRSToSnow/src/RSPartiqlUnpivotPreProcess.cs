/*
 * Marks Redshift PartiQL iteration in a select body's FROM clause for later rewriting, writing
 * RSDecorations against the context's ItemInstance. Each select body is checked for exactly one
 * candidate: an unpivot-object clause whose Unpivot is unset, or a table reference whose dotted
 * name navigates a column of another relation in the same FROM whose type matches SuperTypeId.
 * Name clashes are tested through the symbol resolver's key factory. The select body is then
 * walked to collect the references to the element alias and, for the clause form, the index alias.
 * Decorations are written only after that walk succeeds, so a rejected query is left untouched.
 */
using Zenletia.Common.AST;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.RS.Sql.Ast;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// The MEF export under the PreProcessContract name lets a composition container pick this
    /// delegate up as an IExtensibleAstDelegate.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    /// <summary>
    /// Detects Redshift SUPER navigation that must identify element or index references before PartiQL normalization.
    /// </summary>
    public class RSPartiqlUnpivotPreProcess : BaseSearchAstDelegate<SqlSelectBody, RSToSnowPreProcessContext>
    {
        /// <summary>
        /// Compared with the integer value of the root column's Type in IsSuperNavigation; only a
        /// column whose type equals it makes a navigation candidate qualify.
        /// </summary>
        private const int SuperTypeId = 947;

        /// <summary>
        /// Only the first FROM clause of the select body is inspected, and relations inside nested
        /// select bodies are not gathered here.
        /// </summary>
        protected override void AfterChildren(SqlSelectBody node, RSToSnowPreProcessContext ctx)
        {
            SqlFromClause fromClause = node.SelectBodyClauses.OfType<SqlFromClause>().FirstOrDefault();

            if (fromClause == null)
            {
                return;
            }

            // Clauses with Unpivot set are ignored; Take(2) is enough to tell none, one and many
            // apart without scanning further.
            List<RSUnpivotObjectClause> functionCandidates = fromClause.Descendants()
                .OfType<RSUnpivotObjectClause>()
                .Where(candidate => !candidate.Unpivot.HasValue)
                .Take(2)
                .ToList();
            List<SqlTableFactor> relations = GetRelations(fromClause);
            List<SqlTableOrQueryFactor> navigationCandidates = relations.OfType<SqlTableOrQueryFactor>()
                .Where(candidate => IsSuperNavigation(candidate, relations, ctx))
                .Take(2)
                .ToList();

            // Exactly one candidate across both kinds is required: one navigation plus one clause
            // gives 2 and the body is skipped, as is a FROM with neither.
            if (functionCandidates.Count + navigationCandidates.Count != 1)
            {
                return;
            }

            if (navigationCandidates.Count == 1)
            {
                DecorateNavigation(node, navigationCandidates[0], relations, ctx);

                return;
            }

            RSUnpivotObjectClause unnest = functionCandidates[0];
            // A clause without an attribute alias is not decorated here.
            if (unnest.AttributeAlias is not { HasValue: true })
            {
                return;
            }

            // Null when the path is not an unquoted dotted name reached through member access and
            // literal indexes only.
            string root = GetPathRelation(unnest.Expression);
            HashSet<string> relationNames = GetRelationNames(relations);
            string elementAlias = unnest.AsClause.Name.GetName(NameFormat.SimpleQualified);
            string indexAlias = unnest.AttributeAlias.Value.Attribute.GetName(NameFormat.SimpleQualified);

            // The path must start at a relation of this FROM, and neither alias may equal a
            // relation name or the other alias, since any such clash would make references
            // ambiguous.
            if (root == null
                || !relationNames.Any(name => IsSameName(name, root, ctx))
                || relationNames.Any(name => IsSameName(name, elementAlias, ctx))
                || relationNames.Any(name => IsSameName(name, indexAlias, ctx))
                || IsSameName(elementAlias, indexAlias, ctx))
            {
                return;
            }

            // References are gathered before any decoration, so a failed walk, such as indexing
            // into the element alias, leaves the tree unchanged.
            if (!TryGetReferences(node, unnest, elementAlias, indexAlias,
                out List<ICompound> elementReferences, out List<ICompound> indexReferences))
            {
                return;
            }

            RSDecorations.SetPartiqlUnpivotRewrite(unnest, ctx.ItemInstance);

            foreach (ICompound reference in elementReferences)
            {
                RSDecorations.SetPartiqlElementReference(reference, ctx.ItemInstance);
            }

            foreach (ICompound reference in indexReferences)
            {
                // Index references also carry the element alias they belong to.
                RSDecorations.SetPartiqlIndexReference(reference, ctx.ItemInstance, elementAlias);
            }
        }

        /// <summary>
        /// Compares identifiers the way the resolver keys them: when the key factory yields keys
        /// for both, they are compared ordinally; otherwise the raw text is compared ignoring case.
        /// A null on either side never matches.
        /// </summary>
        private static bool IsSameName(string left, string right, RSToSnowPreProcessContext ctx)
        {
            if (left == null || right == null)
            {
                return false;
            }

            string leftKey = ctx.SymbolResolver.KeyFactory.CreateKey(left)?.Key;
            string rightKey = ctx.SymbolResolver.KeyFactory.CreateKey(right)?.Key;

            return leftKey != null && rightKey != null
                ? string.Equals(leftKey, rightKey, StringComparison.Ordinal)
                : string.Equals(left, right, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A candidate needs at least two unquoted name parts, a correlation name, and no table
        /// symbol of its own. Its first part must then match exactly one other relation, whose
        /// table symbol must hold a column named by the second part with a type equal to
        /// SuperTypeId. For FROM t, t.items i the members are t and items; t must match once and
        /// items must be such a column of t.
        /// </summary>
        private static bool IsSuperNavigation(SqlTableOrQueryFactor candidate, List<SqlTableFactor> relations,
            RSToSnowPreProcessContext ctx)
        {
            List<string> members = candidate.TableOrQuery.Names.ToList();

            if (members.Count < 2 || members.Any(IsQuoted)
                || string.IsNullOrEmpty(RSTableReference.GetCorrelationName(candidate))
                || ctx.SymbolResolver.GetSymbol<ITableSymbol>(candidate.TableOrQuery) != null)
            {
                return false;
            }

            // Take(2) with the later Count == 1 test rejects a first part that matches two
            // relations.
            List<SqlTableOrQueryFactor> root = relations.OfType<SqlTableOrQueryFactor>()
                .Where(relation => !ReferenceEquals(relation, candidate)
                    && IsSameName(RSTableReference.GetReferenceName(relation), members[0], ctx))
                .Take(2)
                .ToList();

            // If the root has no table symbol the null-conditional yields null, so the pattern
            // fails instead of throwing.
            return root.Count == 1
                && ctx.SymbolResolver.GetSymbol<ITableSymbol>(root[0].TableOrQuery)?
                    .GetSymbol(ctx.SymbolResolver.KeyFactory.CreateKey(members[1])) is IColumnSymbol
                {
                    Type: { } type
                }
                && (int)type.Value == SuperTypeId;
        }

        /// <summary>
        /// The navigation's own alias is excluded from the clash test because it is that relation's
        /// correlation name. Null is passed as the index alias and the index list is discarded, so
        /// only element references are used.
        /// </summary>
        private static void DecorateNavigation(SqlSelectBody node, SqlTableOrQueryFactor navigation,
            List<SqlTableFactor> relations, RSToSnowPreProcessContext ctx)
        {
            string elementAlias = RSTableReference.GetCorrelationName(navigation) ?? string.Empty;
            List<SqlTableFactor> otherRelations = relations.Where(relation => !ReferenceEquals(relation, navigation)).ToList();

            if (GetRelationNames(otherRelations).Any(name => IsSameName(name, elementAlias, ctx))
                || !TryGetReferences(node, navigation, elementAlias, null, out List<ICompound> elementReferences, out _))
            {
                return;
            }

            RSDecorations.SetPartiqlUnpivotRewrite(navigation, ctx.ItemInstance);

            foreach (ICompound reference in elementReferences)
            {
                RSDecorations.SetPartiqlElementReference(reference, ctx.ItemInstance);
            }
        }

        /// <summary>
        /// Peels member access and literal indexes down to the base name and returns its first
        /// part. For c.orders[0].items the member items and the index 0 are removed, leaving
        /// c.orders, so c is returned.
        /// </summary>
        private static string GetPathRelation(SqlExpr expression)
        {
            SqlExpr current = expression;

            while (true)
            {
                // A computed index stops the walk, so the base stays an array access and the
                // result is null.
                if (current is SqlArrayAccess { DimsExpr.Expr: SqlSignedNumericLiteral } access)
                {
                    current = access.Expr;

                    continue;
                }

                // A quoted member stops the walk, which also yields null.
                if (current is SqlQualifiedExpression { Member: SqlSingleNameExpr member } qualified
                    && !IsQuoted(member.GetName(NameFormat.SimpleQualified)))
                {
                    current = qualified.Owner;

                    continue;
                }

                break;
            }

            // A lone name or a quoted part gives null, as does any base that is not a dotted name.
            return current is SqlQualifiedNameExpr name
                && name.Names.Count() >= 2
                && !name.Names.Any(IsQuoted)
                    ? name.Names.First()
                    : null;
        }

        /// <summary>
        /// Flattens the FROM with an explicit stack: table factors are collected whole without
        /// looking inside, unpivot clauses and select bodies are dropped, and other nodes such as
        /// joins are opened to their children.
        /// </summary>
        private static List<SqlTableFactor> GetRelations(SqlFromClause fromClause)
        {
            List<SqlTableFactor> relations = new();
            Stack<Compound> pending = new(fromClause.Tables.OfType<Compound>());

            while (pending.Count > 0)
            {
                Compound table = pending.Pop();

                if (table is RSUnpivotObjectClause or SqlSelectBody)
                {
                    continue;
                }

                if (table is SqlTableFactor relation)
                {
                    relations.Add(relation);
                }
                else
                {
                    foreach (Compound child in table.Children())
                    {
                        pending.Push(child);
                    }
                }
            }

            return relations;
        }

        /// <summary>
        /// Table references contribute their reference name and other factors their correlation
        /// name; blank names are skipped and the set ignores case.
        /// </summary>
        private static HashSet<string> GetRelationNames(List<SqlTableFactor> relations)
        {
            HashSet<string> names = new(StringComparer.OrdinalIgnoreCase);

            foreach (SqlTableFactor relation in relations)
            {
                string name = relation is SqlTableOrQueryFactor reference
                    ? RSTableReference.GetReferenceName(reference)
                    : RSTableReference.GetCorrelationName(relation);

                if (!string.IsNullOrEmpty(name))
                {
                    names.Add(name);
                }
            }

            return names;
        }

        /// <summary>
        /// Walks the select body depth-first and returns false as soon as a use of the alias cannot
        /// be rewritten. Matching here is case-insensitive text rather than IsSameName.
        /// </summary>
        private static bool TryGetReferences(SqlSelectBody node, SqlTableFactor unnest, string elementAlias,
            string indexAlias, out List<ICompound> elementReferences, out List<ICompound> indexReferences)
        {
            elementReferences = new();
            indexReferences = new();
            Stack<Compound> pending = new(node.Children());

            while (pending.Count > 0)
            {
                Compound current = pending.Pop();

                switch (current)
                {
                    // Unpivot clauses and the iterated factor itself are skipped, so the
                    // declaration and its source path are not counted as uses.
                    case RSUnpivotObjectClause:
                        continue;

                    case SqlTableFactor relation when ReferenceEquals(relation, unnest):
                        continue;

                    // A nested select body that redeclares either alias shadows it, so its whole
                    // subtree is skipped.
                    case SqlSelectBody nested when DeclaresAlias(nested, unnest, elementAlias, indexAlias):
                        continue;

                    // Indexing into the element alias, as in o[0] or o.x[1], aborts the whole
                    // rewrite.
                    case SqlArrayAccess access when IsElementPath(access.Expr, elementAlias):
                        return false;

                    // A dotted name led by any other qualifier is neither recorded nor opened; one
                    // led by the alias is recorded unless a later part is quoted, which aborts.
                    case SqlQualifiedNameExpr name:

                        if (!string.Equals(name.Names.First(), elementAlias, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

                        if (name.Names.Skip(1).Any(IsQuoted))
                        {
                            return false;
                        }

                        elementReferences.Add(name);

                        continue;

                    // The element alias is tested first, so when both aliases compare equal the
                    // name counts as an element reference.
                    case SqlSingleNameExpr name:

                        string reference = name.GetName(NameFormat.SimpleQualified);

                        if (string.Equals(reference, elementAlias, StringComparison.OrdinalIgnoreCase))
                        {
                            elementReferences.Add(name);
                        }
                        else if (string.Equals(reference, indexAlias, StringComparison.OrdinalIgnoreCase))
                        {
                            indexReferences.Add(name);
                        }

                        continue;

                    // The function's name node is left out, so a function named like an alias is
                    // not taken as a reference.
                    case SqlFunctionExpr function:

                        foreach (Compound child in function.Children().Where(child => !ReferenceEquals(child, function.Name)))
                        {
                            pending.Push(child);
                        }

                        continue;
                }

                // Anything else, including array accesses on other bases and other table factors,
                // is opened to its children.
                foreach (Compound child in current.Children())
                {
                    pending.Push(child);
                }
            }

            return true;
        }

        /// <summary>
        /// A leading double quote marks a quoted identifier, which keeps a name out of the rewrite.
        /// </summary>
        private static bool IsQuoted(string key)
        {
            return key.StartsWith('"');
        }

        /// <summary>
        /// Unlike GetPathRelation, every index and member access is peeled regardless of index kind
        /// or quoting; any base other than a name gives false.
        /// </summary>
        private static bool IsElementPath(SqlExpr expression, string elementAlias)
        {
            SqlExpr current = expression;

            while (true)
            {
                switch (current)
                {
                    case SqlArrayAccess access:

                        current = access.Expr;

                        continue;

                    case SqlQualifiedExpression qualified:

                        current = qualified.Owner;

                        continue;

                    case SqlQualifiedNameExpr name:

                        return string.Equals(name.Names.First(), elementAlias, StringComparison.OrdinalIgnoreCase);

                    case SqlSingleNameExpr name:

                        return string.Equals(name.GetName(NameFormat.SimpleQualified), elementAlias, StringComparison.OrdinalIgnoreCase);
                }

                return false;
            }
        }

        /// <summary>
        /// True when the nested FROM has a relation named like the element alias, or holds another
        /// unpivot clause reusing the element alias as its AS name or the index alias as its
        /// attribute alias.
        /// </summary>
        private static bool DeclaresAlias(SqlSelectBody nested, SqlTableFactor unnest, string elementAlias, string indexAlias)
        {
            SqlFromClause fromClause = nested.SelectBodyClauses.OfType<SqlFromClause>().FirstOrDefault();

            return fromClause != null && (GetRelationNames(GetRelations(fromClause)).Contains(elementAlias)
                || fromClause.Descendants().OfType<RSUnpivotObjectClause>()
                    .Any(other => !ReferenceEquals(other, unnest)
                        && (string.Equals(other.AsClause.Name.GetName(NameFormat.SimpleQualified), elementAlias, StringComparison.OrdinalIgnoreCase)
                            || other.AttributeAlias is { HasValue: true } alias
                            && string.Equals(alias.Value.Attribute.GetName(NameFormat.SimpleQualified), indexAlias, StringComparison.OrdinalIgnoreCase))));
        }
    }
}
