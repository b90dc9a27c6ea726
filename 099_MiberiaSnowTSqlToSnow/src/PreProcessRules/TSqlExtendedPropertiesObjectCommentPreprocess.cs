/*
 * Finds T-SQL queries that LEFT JOIN sys.extended_properties to a catalog view such as sys.tables
 * to read that object's MS_Description, then records on the enclosing select body which alias is
 * the properties table and which is the described object. EnterNodeLogic runs a chain of guards,
 * and any failed guard returns without marking anything. The join must be a LEFT join, and its
 * right side must resolve to the built-in sys.extended_properties. Its left side must yield
 * explicit aliases of describable views. The ON condition must split into AND-only equalities:
 * exactly one major_id = object_id pair plus name and minor_id pins. Every other use of the
 * properties alias in the select body must be a property value read. Symbol lookups go through
 * ctx.SymbolResolver, which is why the alias-collection and source-object helpers are instance
 * methods.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.SystemTables;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Snowflake.SnowConvert.Testbed.Contracts;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    // Marks the select body of a LEFT JOIN to sys.extended_properties that reads the
    // object-level MS_Description of a describable catalog object, so the description can
    // be sourced from that object's comment instead.
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlExtendedPropertiesObjectCommentPreprocess
        : BaseSearchAstDelegate<SqlJoinedTable, TSqlPreProcessContext>
    {
        /// <summary>
        /// Compared case-insensitively with "schema.object", built from the resolved symbol rather
        /// than from the text as written.
        /// </summary>
        private const string ExtendedPropertiesObject = "SYS.EXTENDED_PROPERTIES";

        /// <summary>
        /// The join-type check uses an exact, case-sensitive `!=`, so the declared join type name
        /// must come back as exactly this lowercase text.
        /// </summary>
        private const string LeftJoinTypeName = "left";
        private const string DescriptionPropertyName = "MS_Description";
        /// <summary>
        /// Pin values are compared as unquoted literal text, so minor_id = 0 matches but a spelling
        /// such as 00 does not; the same applies to ObjectClass.
        /// </summary>
        private const string ObjectLevelMinorId = "0";
        private const string ObjectClass = "1";
        private const string ObjectOrColumnClass = "OBJECT_OR_COLUMN";

        private const string ObjectIdColumn = "object_id";
        private const string MajorIdColumn = "major_id";
        private const string MinorIdColumn = "minor_id";
        private const string NameColumn = "name";
        private const string ValueColumn = "value";
        private const string ClassColumn = "class";
        private const string ClassDescColumn = "class_desc";

        // Catalog views whose rows can carry an object-level description.
        private static readonly HashSet<string> DescribableObjects = new(StringComparer.OrdinalIgnoreCase)
        {
            "SYS.TABLES",
            "SYS.VIEWS",
            "SYS.ALL_VIEWS",
            "SYS.PROCEDURES",
            "SYS.SEQUENCES"
        };

        // Columns of sys.extended_properties.
        private static readonly HashSet<string> PropertyColumns = new(StringComparer.OrdinalIgnoreCase)
        {
            ClassColumn,
            ClassDescColumn,
            MajorIdColumn,
            MinorIdColumn,
            NameColumn,
            ValueColumn
        };

        /// <summary>
        /// Runs once per joined table; the guards below go from cheapest to the full scan of the
        /// enclosing select body.
        /// </summary>
        protected override void EnterNodeLogic(SqlJoinedTable node, TSqlPreProcessContext ctx)
        {
            // A join with no declared type gives null, which differs from "left", so plain, inner,
            // right and full joins all stop here.
            if (node.GetDeclaredJoinType()?.GetJoinTypeName() != LeftJoinTypeName)
            {
                return;
            }

            // The properties side must be a single table or query factor, not a nested join; it
            // must also resolve to the built-in extended properties object.
            SqlJoinElement? join = node.Join;
            if (join == null || !join.TableReference2.HasValue ||
                join.TableReference2.Value is not SqlTableOrQueryFactor propertiesFactor ||
                !IsSourceObject(propertiesFactor, ctx, candidate => candidate.Equals(ExtendedPropertiesObject, StringComparison.OrdinalIgnoreCase)))
            {
                return;
            }

            // An empty alias leaves no qualifier for the ON-clause columns to be matched against,
            // so the join is skipped.
            string propertiesAlias = ExtendedPropertiesAlias.Of(propertiesFactor);
            // Only the left operand is searched, recursively through nested and parenthesized
            // joins; e.g. sys.tables t JOIN sys.schemas s LEFT JOIN sys.extended_properties ep
            // yields {t}.
            HashSet<string> describedAliases = GetDescribableAliases(node.TableReference, ctx);
            if (string.IsNullOrEmpty(propertiesAlias) || !describedAliases.Any())
            {
                return;
            }

            // A LEFT join with no ON condition has nothing to pin the description row, so it is
            // skipped.
            SqlExpr? condition = node.GetJoinCondition();
            if (condition == null || !TryCollectConjuncts(condition, out List<SqlExpr> conjuncts) ||
                !TryFindDescribedAlias(conjuncts, propertiesAlias, describedAliases, out string describedAlias))
            {
                return;
            }

            // The first SqlSelectBody in the parent chain is the scope that gets scanned and
            // decorated.
            SqlSelectBody? selectBody = ctx.GetParents().FirstOfType<SqlSelectBody>(ctx);
            if (selectBody == null || !EveryReaderCanBeRepointed(selectBody, propertiesFactor, condition, propertiesAlias))
            {
                return;
            }

            // Both aliases are stored on the select body so later rules can find the description
            // source without repeating this analysis.
            Decorations.SetExtendedPropertiesCommentSource(selectBody, propertiesAlias, describedAlias, ctx.ItemInstance);
        }

        /// <summary>
        /// Flattens nested ANDs with an explicit stack and unwraps single-expression parentheses.
        /// Any OR rejects the whole condition, because a disjunct cannot act as a pin. Example:
        /// (ep.name = 'MS_Description' AND (ep.minor_id = 0)) AND ep.major_id = t.object_id gives
        /// three conjuncts. Because right is pushed last, it is popped first, so the list is not in
        /// source order; the caller does not depend on order.
        /// </summary>
        private static bool TryCollectConjuncts(SqlExpr condition, out List<SqlExpr> conjuncts)
        {
            conjuncts = new List<SqlExpr>();
            Stack<SqlExpr> pending = new();
            pending.Push(condition);
            while (pending.Count > 0)
            {
                SqlExpr expression = pending.Pop();
                switch (expression)
                {
                    case SqlAnd and:
                        pending.Push(and.Left);
                        pending.Push(and.Right);
                        break;
                    case SqlOr:
                        return false;
                    // A parenthesized list with more than one expression falls through to the
                    // default case and is kept whole, so the caller later rejects it as a
                    // non-equality.
                    case SqlParenthesizedExpr { Expr.Count: 1 } parenthesized:
                        pending.Push(parenthesized.Expr[0]);
                        break;
                    default:
                        conjuncts.Add(expression);
                        break;
                }
            }
            return conjuncts.Any();
        }

        /// <summary>
        /// Each conjunct must be an identity pair or a literal pin on the properties alias;
        /// anything else fails the whole condition. Example: ep.major_id = t.object_id AND
        /// ep.minor_id = 0 AND ep.name = 'MS_Description' AND ep.class = 1 sets describedAlias to t
        /// and returns true. Adding ep.value IS NOT NULL is not an equality, so the result is
        /// false.
        /// </summary>
        private static bool TryFindDescribedAlias(
            List<SqlExpr> conjuncts,
            string propertiesAlias,
            HashSet<string> describedAliases,
            out string describedAlias)
        {
            describedAlias = string.Empty;
            bool pinsName = false;
            bool pinsObjectLevel = false;

            foreach (SqlExpr conjunct in conjuncts)
            {
                // Only plain equalities are accepted; IS NULL, LIKE, <> and similar forms reject
                // the condition.
                if (conjunct is not SqlEql equality || equality.Alias.HasValue)
                {
                    return false;
                }

                // The identity check runs before the pin check, so a column-to-column equality is
                // only accepted as the major_id/object_id pair.
                if (TryReadIdentityAlias(equality, propertiesAlias, describedAliases, out string identityAlias))
                {
                    // Exactly one major_id = object_id pair ties the property row to the described object.
                    if (!string.IsNullOrEmpty(describedAlias))
                    {
                        return false;
                    }
                    describedAlias = identityAlias;
                    continue;
                }

                // Equalities between two columns that are not the identity pair, such as ep.name =
                // t.name, reach here and reject the condition.
                if (!TryReadPropertyPin(equality, propertiesAlias, out string pinnedColumn, out string pinnedValue))
                {
                    return false;
                }

                // The description row is pinned by name = 'MS_Description' and minor_id = 0;
                // the class pins are accepted but not required.
                if (Matches(pinnedColumn, NameColumn) && Matches(pinnedValue, DescriptionPropertyName))
                {
                    pinsName = true;
                }
                else if (Matches(pinnedColumn, MinorIdColumn) && Matches(pinnedValue, ObjectLevelMinorId))
                {
                    pinsObjectLevel = true;
                }
                else if (!(Matches(pinnedColumn, ClassDescColumn) && Matches(pinnedValue, ObjectOrColumnClass)) &&
                         !(Matches(pinnedColumn, ClassColumn) && Matches(pinnedValue, ObjectClass)))
                {
                    return false;
                }
            }

            // All three requirements must hold together; class pins alone never satisfy this.
            return !string.IsNullOrEmpty(describedAlias) && pinsName && pinsObjectLevel;
        }

        /// <summary>
        /// Tries both operand orders, so t.object_id = ep.major_id matches like ep.major_id =
        /// t.object_id; the second call runs only if the first fails.
        /// </summary>
        private static bool TryReadIdentityAlias(
            SqlEql equality,
            string propertiesAlias,
            HashSet<string> describedAliases,
            out string describedAlias)
        {
            return IsIdentityPair(equality.Left, equality.Right, propertiesAlias, describedAliases, out describedAlias)
                || IsIdentityPair(equality.Right, equality.Left, propertiesAlias, describedAliases, out describedAlias);
        }

        /// <summary>
        /// The properties side must be propertiesAlias.major_id and the other side must be
        /// object_id qualified by a collected alias; the alias set ignores case.
        /// </summary>
        private static bool IsIdentityPair(
            SqlExpr propertiesSide,
            SqlExpr describedSide,
            string propertiesAlias,
            HashSet<string> describedAliases,
            out string describedAlias)
        {
            describedAlias = string.Empty;
            if (!TryReadQualifiedColumn(propertiesSide, out string propertiesQualifier, out string propertiesColumn) ||
                !Matches(propertiesQualifier, propertiesAlias) || !Matches(propertiesColumn, MajorIdColumn))
            {
                return false;
            }
            if (!TryReadQualifiedColumn(describedSide, out string objectQualifier, out string objectColumn) ||
                !describedAliases.Contains(objectQualifier) || !Matches(objectColumn, ObjectIdColumn))
            {
                return false;
            }
            // Returns the qualifier as written, with delimiters stripped, not the casing stored in
            // the alias set.
            describedAlias = objectQualifier;
            return true;
        }

        /// <summary>
        /// The column may be on either side, but it must be qualified by the properties alias and
        /// compared with a literal. The literal is read unquoted, so 'MS_Description' compares
        /// without its quotes.
        /// </summary>
        private static bool TryReadPropertyPin(
            SqlEql equality,
            string propertiesAlias,
            out string column,
            out string literal)
        {
            column = string.Empty;
            literal = string.Empty;
            if (TryReadQualifiedColumn(equality.Left, out string leftQualifier, out string leftColumn) &&
                Matches(leftQualifier, propertiesAlias) && equality.Right is ISqlLiteral rightLiteral)
            {
                column = leftColumn;
                literal = rightLiteral.GetLiteral(LiteralFormat.Unquoted);
                return true;
            }
            if (TryReadQualifiedColumn(equality.Right, out string rightQualifier, out string rightColumn) &&
                Matches(rightQualifier, propertiesAlias) && equality.Left is ISqlLiteral leftLiteral)
            {
                column = rightColumn;
                literal = leftLiteral.GetLiteral(LiteralFormat.Unquoted);
                return true;
            }
            return false;
        }

        private static bool EveryReaderCanBeRepointed(
            SqlSelectBody selectBody,
            SqlTableOrQueryFactor propertiesFactor,
            SqlExpr condition,
            string propertiesAlias)
        {
            // Descendants are materialized once and shared by both scans.
            List<IAst> descendants = selectBody.Descendants(includeSelf: false).ToList();
            return !HasUnaccountedPropertyReference(descendants, propertiesFactor, condition, propertiesAlias)
                   && !HasUnqualifiedPropertyColumn(descendants);
        }

        // The properties factor, the join condition and the property value reads outside
        // nested select bodies are accounted for; any other use of the properties alias is not.
        private static bool HasUnaccountedPropertyReference(
            List<IAst> descendants,
            SqlTableOrQueryFactor propertiesFactor,
            SqlExpr condition,
            string propertiesAlias)
        {
            // Nodes that are allowed to mention the alias: the properties factor, the whole ON
            // condition, and value reads added below.
            var accounted = new HashSet<IAst>();
            CollectSubtree(propertiesFactor, accounted);
            CollectSubtree(condition, accounted);
            var nestedBodies = new HashSet<IAst>();
            foreach (SqlSelectBody body in descendants.OfType<SqlSelectBody>())
            {
                CollectSubtree(body, nestedBodies);
            }
            // A value read inside a nested select body stays unaccounted, so its alias identifier
            // still makes the query fail the check.
            foreach (TSqlQualifiedNameExpr qualified in descendants.OfType<TSqlQualifiedNameExpr>())
            {
                if (!nestedBodies.Contains(qualified)
                    && ExtendedPropertiesAlias.IsPropertyValueReference(qualified, propertiesAlias))
                {
                    CollectSubtree(qualified, accounted);
                }
            }
            // Any remaining identifier spelled like the alias rejects the query, e.g. WHERE
            // ep.class_desc = 'OBJECT_OR_COLUMN' outside the ON clause. This includes an unrelated
            // column that merely shares the alias's name.
            return descendants.OfType<SqlIdent>()
                .Any(atom => !accounted.Contains(atom)
                    && Matches(CommonUtils.StripIdentifierDelimiters(atom.GetText()), propertiesAlias));
        }

        /// <summary>
        /// Adds the root and every node beneath it, so membership checks work on any leaf of the
        /// subtree.
        /// </summary>
        private static void CollectSubtree(Compound root, HashSet<IAst> collected)
        {
            collected.Add(root);
            foreach (IAst descendant in root.Descendants(includeSelf: false))
            {
                collected.Add(descendant);
            }
        }

        /// <summary>
        /// An unqualified name spelled like an extended_properties column could bind to the
        /// properties table, so any such bare name rejects the query. This happens even when it
        /// would come from the catalog view, e.g. SELECT name FROM sys.tables t.
        /// </summary>
        private static bool HasUnqualifiedPropertyColumn(List<IAst> descendants)
        {
            // Parts of a qualified name are not bare columns.
            var qualifiedParts = new HashSet<SqlExprName>();
            foreach (TSqlQualifiedNameExpr qualified in descendants.OfType<TSqlQualifiedNameExpr>())
            {
                qualifiedParts.Add(qualified.Left);
                qualifiedParts.Add((SqlExprName)qualified.Right);
            }
            return descendants.OfType<TSqlSingleNameExpr>().Any(name =>
                !qualifiedParts.Contains(name) &&
                PropertyColumns.Contains(CommonUtils.StripIdentifierDelimiters(
                    name.GetName(NameFormat.Qualified))));
        }

        /// <summary>
        /// Only two-part qualifier.column names qualify. Delimiters are stripped, so
        /// [ep].[major_id] reads as ep and major_id; an empty part fails.
        /// </summary>
        private static bool TryReadQualifiedColumn(SqlExpr expression, out string qualifier, out string column)
        {
            qualifier = string.Empty;
            column = string.Empty;
            if (expression is not TSqlQualifiedNameExpr qualifiedName)
            {
                return false;
            }
            qualifier = CommonUtils.StripIdentifierDelimiters(qualifiedName.Left.GetName(NameFormat.Qualified));
            column = CommonUtils.StripIdentifierDelimiters(qualifiedName.Right.GetName(NameFormat.Qualified));
            return !string.IsNullOrEmpty(qualifier) && !string.IsNullOrEmpty(column);
        }

        // Every explicit alias in the FROM side of the join that names a describable catalog object.
        private HashSet<string> GetDescribableAliases(SqlTableReference tableReference, TSqlPreProcessContext ctx)
        {
            var aliases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            CollectDescribableAliases(tableReference, ctx, aliases);
            return aliases;
        }

        /// <summary>
        /// Walks factors, parenthesized joins and both sides of nested joins. Other table reference
        /// kinds add nothing, and a describable factor without an explicit alias is not collected.
        /// </summary>
        private void CollectDescribableAliases(SqlTableReference tableReference, TSqlPreProcessContext ctx, HashSet<string> aliases)
        {
            switch (tableReference)
            {
                case SqlTableOrQueryFactor factor:
                    if (IsSourceObject(factor, ctx, DescribableObjects.Contains))
                    {
                        string alias = ExtendedPropertiesAlias.ExplicitOf(factor);
                        if (!string.IsNullOrEmpty(alias))
                        {
                            aliases.Add(alias);
                        }
                    }
                    break;
                case SqlParenthesizedJoinedTable parenthesized:
                    CollectDescribableAliases(parenthesized.Element, ctx, aliases);
                    break;
                case SqlJoinedTable joined:
                    CollectDescribableAliases(joined.TableReference, ctx, aliases);
                    if (joined.Join is { TableReference2.HasValue: true } join)
                    {
                        CollectDescribableAliases(join.TableReference2.Value, ctx, aliases);
                    }
                    break;
            }
        }

        // Only built-in objects with a schema qualify; the schema-qualified name is what is matched.
        private bool IsSourceObject(
            SqlTableOrQueryFactor factor,
            TSqlPreProcessContext ctx,
            Func<string, bool> matchesQualifiedName)
        {
            // A factor with no name, such as a derived table, cannot be a source object.
            string? name = factor.GetName()?.GetName(NameFormat.Qualified);
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            // For example, a symbol with schema "sys" and object "tables" gives "sys.tables",
            // which the set matches case-insensitively against "SYS.TABLES". User objects with the
            // same names fail the built-in check.
            IDdlSymbol? symbol = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(name);
            return symbol is { IsBuiltInElement: true } && !string.IsNullOrEmpty(symbol.SchemaName)
                && matchesQualifiedName(symbol.SchemaName + "." + symbol.ObjectName);
        }

        /// <summary>
        /// Ordinal, case-insensitive comparison, independent of the current culture.
        /// </summary>
        private static bool Matches(string actual, string expected)
        {
            return actual.Equals(expected, StringComparison.OrdinalIgnoreCase);
        }
    }
}
