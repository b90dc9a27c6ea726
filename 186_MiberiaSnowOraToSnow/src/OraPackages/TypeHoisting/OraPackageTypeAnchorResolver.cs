using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting
{
    public class OraPackageTypeAnchorResolver : IOraPackageTypeAnchorResolver
    {
        private readonly IAnsiSymbolResolver resolver;
        private readonly Compound itemScope;
        private readonly bool dataDictionaryAdmitted;
        private readonly IDecorable itemInstance;
        private ItemDeclarations declarations;
        private bool? onlyDeclares;
        private readonly Dictionary<string, bool> exclusivity = new Dictionary<string, bool>(StringComparer.Ordinal);

        private sealed class AnchoredDeclaration
        {
            public AnchoredDeclaration(SqlDataType type, bool isColumn)
            {
                this.Type = type;
                this.IsColumn = isColumn;
            }

            public SqlDataType Type { get; }

            public bool IsColumn { get; }
        }

        private sealed class ItemDeclarations
        {
            public Dictionary<string, AnchoredDeclaration> Declared { get; } =
                new Dictionary<string, AnchoredDeclaration>(StringComparer.Ordinal);

            public Dictionary<string, List<Compound>> Owners { get; } =
                new Dictionary<string, List<Compound>>(StringComparer.Ordinal);

            public Dictionary<string, int> Tables { get; } = new Dictionary<string, int>(StringComparer.Ordinal);

            public List<Compound> Anchors { get; } = new List<Compound>();

            public int TableCount(string objectName) => Tables.TryGetValue(objectName, out int count) ? count : 0;

            public void AddOwner(string objectName, Compound owner)
            {
                if (!Owners.TryGetValue(objectName, out List<Compound> owners))
                {
                    owners = new List<Compound>();
                    Owners[objectName] = owners;
                }

                owners.Add(owner);
            }

            public void Record(string key, SqlDataType type, bool isColumn)
            {
                if (Declared.TryGetValue(key, out AnchoredDeclaration existing))
                {
                    // A repeated key whose type is a different instance, or a key already marked
                    // conflicting, is poisoned to null so it never resolves; a repeat with the
                    // very same type instance keeps the first entry.
                    if (existing == null || !ReferenceEquals(existing.Type, type))
                        Declared[key] = null;
                }
                else
                {
                    Declared[key] = new AnchoredDeclaration(type, isColumn);
                }
            }
        }

        /// <remarks>
        /// ALTER SESSION, dynamic EXECUTE and DBMS_ calls restate rather than declare, so they keep an item
        /// from bounding.
        /// </remarks>
        private static readonly string[] RestatingLexemes = { "ALTER", "SESSION", "EXECUTE", "DBMS_" };

        public OraPackageTypeAnchorResolver(IAnsiSymbolResolver resolver, Compound itemScope = null,
            bool dataDictionaryAdmitted = false, IDecorable itemInstance = null)
        {
            this.resolver = resolver;
            this.itemScope = itemScope;
            this.dataDictionaryAdmitted = dataDictionaryAdmitted;
            this.itemInstance = itemInstance;
        }

        private static SqlEmit Sql => SqlEmit.Instance;

        /// <inheritdoc />
        public SqlSymbolType ResolveAnchoredType(SqlName anchorName)
        {
            if (anchorName == null || resolver == null)
                return null;

            HashSet<string> visited = new HashSet<string>(StringComparer.Ordinal);
            SqlName currentName = anchorName;

            // Each canonical name is visited once, so a cycle of reference symbols ends the loop
            // with null instead of spinning forever.
            while (visited.Add(OraPackageTypeIdentifier.Canonical(currentName.GetName())))
            {
                ISymbol symbol = GetSymbolFromKey(currentName);

                if (symbol is ISqlTypeSymbol typeSymbol)
                    return typeSymbol.Type;

                if (symbol is IOraReferenceTypeSymbol reference)
                {
                    // A reference symbol points at another element, so the walk continues from
                    // that element's simple name.
                    currentName = Sql.SimpleName(reference.AccessKind.ReferenceElement);
                    continue;
                }

                // Only a name with no symbol at all may fall back to the data dictionary; a symbol
                // of any other kind yields null.
                return symbol == null ? ResolveDataDictionaryColumnType(currentName) : null;
            }

            return null;
        }

        /// <inheritdoc />
        public SqlDataType ResolveEstablishedDeclaredType(SqlName anchorName)
        {
            if (anchorName == null || itemScope == null || !ItemOnlyDeclares())
                return null;

            string name = anchorName.GetName();
            IReadOnlyList<string> segments = OraPackageTypeIdentifier.CanonicalSegments(name);
            // Only a two-part canonical name, object then member, can name a declared column or
            // package variable.
            if (segments.Count != 2 || !OraPackageTypeIdentifier.DenotesCanonicalName(name))
                return null;

            string objectName = segments[0];
            string memberName = segments[1];

            ItemDeclarations declares = Declarations();
            string key = objectName + "." + memberName;

            // A missing key and a key poisoned by conflicting declarations are treated alike.
            if (!declares.Declared.TryGetValue(key, out AnchoredDeclaration declaration) || declaration == null)
                return null;

            // An anchored attribute names the whole row when the object is a table, so a table declares its
            // columns only when it is the item's only table. A package spec declares variables, never columns.
            if (declaration.IsColumn && declares.TableCount(objectName) != 1)
                return null;

            if (!IsExclusivelyDeclared(objectName))
                return null;

            return declaration.Type;
        }

        /// <summary>
        /// Whether what the item declares is all of what it establishes - it assigns nothing, and it declares
        /// nothing that merely restates another declaration, which is the Oracle shape of a session override
        /// or a dynamic seed.
        /// </summary>
        private bool ItemOnlyDeclares()
        {
            // The measurement walks the whole item once; the result is cached in the nullable
            // field, with null meaning not yet measured.
            return onlyDeclares ?? (bool)(onlyDeclares = MeasureOnlyDeclares());
        }

        private bool MeasureOnlyDeclares()
        {
            foreach (Atom atom in itemScope.DescendentAtoms())
            {
                // Any atom containing a restating lexeme, even inside a longer word, disqualifies
                // the whole item.
                if (Restates(atom.Text))
                    return false;
            }

            return OnlyDeclaringStatements(itemScope);
        }

        /// <remarks>
        /// An item bounds exactly when its body is a run of independent declaring statements - a table and a
        /// package specification. A leaf holding no lettered text declares nothing and is admitted.
        /// </remarks>
        private static bool OnlyDeclaringStatements(Compound node)
        {
            // A table or package statement is accepted whole without looking inside it.
            if (node is SqlCreateTable || node is OraCreatePackage)
                return true;

            int children = 0;
            foreach (Compound child in node.Children())
            {
                children++;
                if (!OnlyDeclaringStatements(child))
                    return false;
            }

            // A leaf with no children is admitted only when none of its atoms carry a letter, so
            // punctuation or numbers alone pass.
            return children > 0 || !node.DescendentAtoms().Any(atom => atom.Text != null && atom.Text.Any(char.IsLetter));
        }

        /// <summary>Whether the text names one of the statements that restate rather than declare.</summary>
        private static bool Restates(string text)
        {
            if (string.IsNullOrEmpty(text))
                return false;

            foreach (string lexeme in RestatingLexemes)
            {
                if (text.Contains(lexeme, StringComparison.OrdinalIgnoreCase))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Whether the item is the full extent of the named object - nothing outside the object's own
        /// declarations and its anchored references mentions it, so the declaration measured for the object
        /// is its complete declaration set.
        /// </summary>
        private bool IsExclusivelyDeclared(string objectName)
        {
            // Results are cached per object name, because the scan covers every atom of the item.
            if (exclusivity.TryGetValue(objectName, out bool measured))
                return measured;

            bool result = MeasureExclusivity(objectName);
            exclusivity[objectName] = result;
            return result;
        }

        private bool MeasureExclusivity(string objectName)
        {
            ItemDeclarations declares = Declarations();
            // Atoms are compared by reference, so two atoms with equal text stay distinct.
            HashSet<Atom> accounted = new HashSet<Atom>(ReferenceEqualityComparer.Instance);

            if (declares.Owners.TryGetValue(objectName, out List<Compound> owned))
            {
                foreach (Compound owner in owned)
                    AccountAtoms(accounted, owner);
            }

            foreach (Compound anchor in declares.Anchors)
                AccountAtoms(accounted, anchor);

            // Any atom outside the object's own declarations and outside anchor expressions that
            // mentions the object means the item does not hold the object's full extent.
            foreach (Atom atom in itemScope.DescendentAtoms())
            {
                if (!accounted.Contains(atom) && OraPackageTypeIdentifier.Mentions(atom.Text, objectName))
                    return false;
            }

            return true;
        }

        private static bool DeclaresUnderItsBareName(string written)
        {
            return OraPackageTypeIdentifier.CanonicalSegments(written).Count == 1
                && OraPackageTypeIdentifier.DenotesCanonicalName(written);
        }

        private static void AccountAtoms(HashSet<Atom> accounted, Compound node)
        {
            foreach (Atom atom in node.DescendentAtoms())
                accounted.Add(atom);
        }

        /// <summary>
        /// Collects the item's declared table columns and package variables, once, and reuses them.
        /// </summary>
        private ItemDeclarations Declarations()
        {
            if (declarations != null)
                return declarations;

            ItemDeclarations declares = new ItemDeclarations();
            // The scope itself is prepended so an item whose root is a table or package is
            // recorded as well.
            foreach (Compound node in itemScope.DescendentCompounds().Prepend(itemScope))
            {
                if (node is SqlCreateTable table)
                {
                    RecordTable(declares, table);
                }
                else if (node is OraCreatePackage package)
                {
                    RecordPackage(declares, package);
                }
                else if (node is OraPlTypeAttributeAccess access)
                {
                    // An expression evaluating the anchor, which never declares it.
                    declares.Anchors.Add(access);
                }
            }

            // Built once; later calls return the same instance, so the item must not change after
            // first use.
            declarations = declares;
            return declares;
        }

        private static void RecordTable(ItemDeclarations item, SqlCreateTable table)
        {
            string name = table.TableName.GetName();
            string objectName = OraPackageTypeIdentifier.CanonicalLastSegment(name);
            // An empty last segment cannot form a key, so the table is skipped and not counted.
            if (objectName.Length == 0)
                return;

            // The bare name declares only when the table is written unqualified. A dotted create resolves in
            // its schema, so its columns are recorded but admit no anchored reference.
            bool ownDeclaration = DeclaresUnderItsBareName(name);

            item.AddOwner(objectName, table);
            // Counted even when qualified, so a qualified and an unqualified table of one bare
            // name together block column resolution.
            item.Tables[objectName] = item.TableCount(objectName) + 1;

            foreach (SqlColumnDefinition column in table.DescendentCompounds().OfType<SqlColumnDefinition>())
            {
                string written = column.ColumnName.GetName();
                string memberName = OraPackageTypeIdentifier.CanonicalLastSegment(written);
                if (memberName.Length == 0)
                    continue;

                // A column without a written type, or under a qualified table or column name, is
                // recorded with a null type, which later blocks resolution of that key.
                SqlDataType type = (column.ColumnType.HasValue && ownDeclaration && DeclaresUnderItsBareName(written))
                    ? column.ColumnType.Value
                    : null;

                item.Record(objectName + "." + memberName, type, isColumn: true);
            }
        }

        private static void RecordPackage(ItemDeclarations item, OraCreatePackage package)
        {
            string name = package.PackageStart?.GetPackageName()?.GetName();
            string objectName = OraPackageTypeIdentifier.CanonicalLastSegment(name);
            if (objectName.Length == 0)
                return;

            bool ownDeclaration = DeclaresUnderItsBareName(name);

            item.AddOwner(objectName, package);

            // The package BODY declares its members too - a variable or constant there is semantically the
            // package's, reachable as NEW_PKG.member. A routine's own locals/variables stay routine-scoped.
            HashSet<Compound> routineScoped = new HashSet<Compound>(ReferenceEqualityComparer.Instance);
            foreach (Compound node in package.DescendentCompounds())
            {
                // Every declaration under a routine body, function or procedure is collected first
                // so the next loop can skip it.
                if (node is OraPlRoutineBody || node is SqlCreateFunction || node is SqlCreateProcedure)
                {
                    foreach (SqlLocalVariableDeclare nested in node.DescendentCompounds().OfType<SqlLocalVariableDeclare>())
                        routineScoped.Add(nested);
                }
            }

            foreach (SqlLocalVariableDeclare declaration in package.DescendentCompounds().OfType<SqlLocalVariableDeclare>())
            {
                if (routineScoped.Contains(declaration))
                    continue;

                SqlDataType type = null;
                // Only an anchored attribute type is taken; any other declared type records null
                // for the member.
                if (ownDeclaration && declaration.DataType.HasValue
                    && declaration.DataType.Value is SqlDataTypeAttribute attribute)
                    type = attribute.DataType;

                foreach (SqlName written in declaration.VariablesNames.Names)
                {
                    string variableName = written.GetName();
                    string memberName = OraPackageTypeIdentifier.CanonicalLastSegment(variableName);
                    if (memberName.Length == 0)
                        continue;

                    SqlDataType memberType = type;
                    // A qualified variable name records null, as a qualified table name does.
                    if (!DeclaresUnderItsBareName(variableName))
                        memberType = null;

                    item.Record(objectName + "." + memberName, memberType, isColumn: false);
                }
            }
        }

        private ISymbol GetSymbolFromKey(SqlName nodeName)
        {
            // The direct lookup comes first; the qualified fallback runs only when it finds
            // nothing.
            ISymbolKey oraKey = SqlSymbolKeyFactory.Instance.CreateKey(nodeName.GetName());
            ISymbol element = resolver.GetSymbol(oraKey);

            if (element != null)
                return element;

            // A PACKAGE CONSTANT or VARIABLE is only reachable through its qualified key - its anchor names the
            // package and the constant - so the direct lookup above misses it.
            if (!(oraKey is IQualifiedSymbolKey qualified))
                return null;

            if (resolver.GetSymbol<IDdlSymbol>(qualified.ParentKey.Key) is not IDdlSymbol owner)
                return null;

            // A synonym is followed to its real object, and the member is looked up in that
            // object's scope with the parent pruned from the key.
            IScope scope = owner is SqlSynonymSymbol synonym
                ? resolver.GetSymbol<IDdlSymbol>(synonym.GetRealObjectName())
                : owner;

            return scope?.GetSymbol(qualified.PruneParent());
        }

        /// <summary>
        /// Resolves an anchored name the item does not declare - a database object it reads in the data
        /// dictionary, where there is nothing to declare - from the shipped column list.
        /// </summary>
        private SqlSymbolType ResolveDataDictionaryColumnType(SqlName anchorName)
        {
            string written = anchorName.GetName();
            // Only from a data-dictionary view name-free in the item.
            if (!AdmitsDataDictionary())
                return null;
            SqlSymbolType dataDictionaryType = OraDataDictionaryColumnCatalog.GetColumnType(written);
            if (dataDictionaryType == null)
                return null;

            // An unqualified name has no owner to check, so the column list alone cannot vouch for
            // it.
            if (!(SqlSymbolKeyFactory.Instance.CreateKey(written) is IQualifiedSymbolKey owningQualifiedKey))
                return null;

            ISymbol owningSymbol = resolver.GetSymbol<ISymbol>(owningQualifiedKey.ParentKey.Key);
            // An owner unknown to the resolver is taken to be a data-dictionary view, and the
            // shipped column type is used.
            if (owningSymbol == null)
                return dataDictionaryType;

            // A known owner is accepted only when it is built in and its name is free for built-in
            // use; a user object of the same name yields null.
            return (owningSymbol is IDdlSymbol owningObject && owningObject.IsBuiltInElement
                && resolver is IOraSymbolResolver oraResolver && oraResolver.IsBuiltInNameFree(owningObject))
                    ? dataDictionaryType
                    : null;
        }

        /// <summary>
        /// Whether the item admits an unresolved owner as a data-dictionary view - the cached flag when the
        /// item has no root, otherwise view-name-freedom is read from the actual item.
        /// </summary>
        private bool AdmitsDataDictionary()
        {
            // With no item root there is nothing to scan, so the flag given to the constructor
            // decides.
            if (itemScope == null)
                return dataDictionaryAdmitted;

            // With an item instance the item index decides; otherwise the item's own text is
            // checked for view names.
            return itemInstance == null
                ? OraDataDictionaryColumnCatalog.IsViewNameFreeIn(itemScope)
                : OraPackageTypeItemIndex.AdmitsDataDictionary(itemInstance, itemScope);
        }
    }
}
