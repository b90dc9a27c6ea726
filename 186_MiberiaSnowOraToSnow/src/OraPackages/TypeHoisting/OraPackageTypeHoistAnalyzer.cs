/*
 * Screens PL/SQL record and collection types declared in a package, deciding whether
 * PackageTypeHoistRule may lift them out and whether every use of them can be rewritten.
 * ClassifyDeclaration turns a TYPE definition into facts (object type, scalar or object array, or
 * associative) holding attribute names and encoded domains. A collection of records depends on
 * record facts already present in the lookup it is given. AreUsesSafe collects the use scope,
 * builds a child-to-parent map over it, then runs a chain of rejecting checks ending with a
 * per-variable check against the use grammar. The variable table, scope and grammar it builds are
 * handed back through out parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow.OraPackages.TypeHoisting
{
    /// <summary>Decides whether a declared type is one PackageTypeHoistRule may hoist, and whether every
    /// use of it inside its declaring package is one the rule can rewrite safely.</summary>
    public static class OraPackageTypeHoistAnalyzer
    {
        /// <summary>Methods that only inspect or extend a collection, and so are the same in the
        /// destination's value semantics as in Oracle's.</summary>
        static readonly HashSet<string> SafeCollectionMembers = new(StringComparer.OrdinalIgnoreCase)
        {
            "COUNT",
            "EXTEND",
        };

        /// <summary>Methods whose arguments the rule would have to rewrite into explicit index
        /// arithmetic against the destination's differently-based, differently-bounded arrays.</summary>
        static readonly HashSet<string> UnsupportedCollectionMethods = new(StringComparer.OrdinalIgnoreCase)
        {
            "DELETE", "TRIM", "EXISTS", "FIRST", "LAST", "NEXT", "PRIOR", "LIMIT",
        };

        /// <summary>True when the node (or any descendant) calls one of the unsupported collection
        /// methods.</summary>
        public static bool IsUnsupportedCollectionMethod(Compound node) =>
            node.DescendentCompounds(includeSelf: false)
                .Prepend(node)
                .OfType<OraPlCollectionMethodCall>()
                .Select(MethodName)
                .Any(name => name is not null && UnsupportedCollectionMethods.Contains(name!));

        /// <summary>
        /// Reads the keyword text from the three call shapes; any other shape gives null, which
        /// IsUnsupportedCollectionMethod skips rather than counting as unsupported.
        /// </summary>
        static string? MethodName(OraPlCollectionMethodCall call) => call switch
        {
            OraPlCollectionMethodNoParam c => c.Keyword.Text,
            OraPlCollectionMethodParam c => c.Keyword.Text,
            OraPlCollectionMethodOptionalParam c => c.Keyword.Text,
            _ => null
        };

        /// <summary>Classifies a record or array type declaration. Returns a fact record with
        /// <see cref="OraPackageTypeHoistKind.None"/> when the type is outside the admitted shapes.</summary>
        public static OraPackageTypeHoistFacts ClassifyDeclaration(
            OraPlTypeDefinition node,
            IReadOnlyDictionary<string, OraPackageTypeHoistFacts> recordTypes,
            IOraPackageTypeAnchorResolver? anchors = null)
        {
            // One None fact is built up front and returned for every rejected shape, including
            // when the record or collection classifier returns null.
            var none = new OraPackageTypeHoistFacts { Kind = OraPackageTypeHoistKind.None };
            // A type whose name is reported as quoted is never hoisted, before its shape is
            // examined at all.
            if (IsQuoted(node.TypeName))
                return none;

            // Only record and collection definitions can be admitted. For a collection of records,
            // recordTypes must already hold the record's facts, so record types have to be
            // classified before the collections that name them.
            return node switch
            {
                OraPlRecordTypeDefinition record => ClassifyRecord(record, anchors) ?? none,
                OraPlCollectionTypeDefinition collection => ClassifyCollection(collection, recordTypes, anchors) ?? none,
                _ => none
            };
        }

        /// <summary>Whether every declaration and use of the type in the package's use scope is one the
        /// rule can rewrite. Also returns the variable table, the use scope and the use grammar built
        /// for the check.</summary>
        public static bool AreUsesSafe(
            Compound scope,
            string packageName,
            string typeName,
            OraPackageTypeHoistFacts facts,
            out OraPackageTypeVariableTable variables,
            out List<Compound> useScope,
            out OraPackageTypeUseGrammar grammar,
            IOraPackageTypeAnchorResolver? anchors = null)
        {
            // All out parameters are assigned before the first check, which satisfies C# definite
            // assignment on every return path; a false result still returns the table, scope and
            // grammar.
            var nodes = CollectUseScope(scope, packageName, typeName);
            useScope = nodes;
            // The parent map covers only the collected nodes, so RoutineOf and Ancestors stop at
            // the top of each unit in the use scope.
            var parents = BuildParentMap(nodes);
            // The loop below enters every local variable into this table, whether or not it has
            // the hoisted type, together with whether it names the type.
            variables = new OraPackageTypeVariableTable(node => RoutineOf(parents, node), anchors);
            // The grammar gets the same parent map and variable table, plus the kinds of every
            // parameter declared in the scope.
            grammar = new OraPackageTypeUseGrammar(parents, variables, facts, typeName, CollectParameterKinds(nodes));

            // Any spelling of the type name within the scope but outside the collected units
            // rejects the type outright.
            if (IsMentionedOutsideScope(scope, nodes, parents, typeName))
                return false;
            // A use scope containing any exception-handler section is rejected wholesale, whether
            // or not the handler touches the type.
            if (nodes.Any(candidate => candidate is SqlExceptionHandlerSection))
                return false;
            // Two TYPE definitions with this name in the scope, for example one in each of two
            // packages, reject the type; one or none passes.
            if (CountDeclarationsOf(nodes, typeName) > 1)
                return false;

            var typedVariables = new List<string>();
            foreach (var node in nodes)
            {
                switch (node)
                {
                    case SqlLocalVariableDeclare declaration:
                        // NamesMemberType accepts PKG.T anywhere, but a bare T only under the
                        // CREATE PACKAGE named packageName.
                        var namesType = NamesMemberType(parents, declaration, packageName, typeName);
                        // A variable of the type declared at package level, outside every routine
                        // body and created routine, rejects the type.
                        if (namesType && IsPackageState(parents, declaration))
                            return false;
                        // One declaration can list several names; each is registered separately,
                        // and each goes into typedVariables when the declaration names the hoisted
                        // type.
                        foreach (var name in declaration.VariablesNames.Names)
                        {
                            var variableName = name.GetName(NameFormat.PlainIdentifier);
                            variables.Add(variableName, declaration, namesType);
                            if (namesType)
                                typedVariables.Add(variableName);
                        }
                        break;
                    case SqlParameterDeclaration parameter:
                        // A parameter whose type names the type by its last segment, qualified or
                        // bare, rejects it; the same holds for a function return type below.
                        if (NamesType(parameter.GetParameterType(), typeName))
                            return false;
                        break;
                    case SqlReturnsDataType returns:
                        if (NamesType(returns.DataType, typeName))
                            return false;
                        break;
                }
            }

            // With no typed variables, the type is accepted only when its name appears nowhere
            // except in TYPE definition names and in collection element types that name it.
            if (typedVariables.Count == 0)
                return !IsTypeNameMentioned(nodes, parents, typeName);

            // Any DML statement containing a name equal to a typed variable rejects the type,
            // whatever role the name plays inside the statement.
            foreach (var dml in nodes.OfType<ISqlDml>())
            {
                if (dml is not Compound statement)
                    continue;
                if (statement.DescendentCompounds(includeSelf: false)
                    .OfType<ISqlName>()
                    .Any(name => typedVariables.Contains(name.GetName(NameFormat.PlainIdentifier), OraPackageTypeIdentifier.Comparer)))
                {
                    return false;
                }
            }

            // Each typed variable must pass the per-use check; the first failure ends the whole
            // analysis with false.
            foreach (var variable in typedVariables)
                if (!AreVariableUsesSafe(nodes, parents, variables, facts, grammar, variable))
                    return false;
            return true;
        }

        /// <summary>
        /// Fills AttributeNames and AttributeDomains in parallel, one entry per field in
        /// declaration order. A field with a default, a quoted name or an unsupported domain makes
        /// the whole record unclassifiable, and so does a record with no fields.
        /// </summary>
        static OraPackageTypeHoistFacts? ClassifyRecord(
            OraPlRecordTypeDefinition record, IOraPackageTypeAnchorResolver? anchors)
        {
            var facts = new OraPackageTypeHoistFacts { Kind = OraPackageTypeHoistKind.ObjectType };
            foreach (var field in record.FieldDefinition)
            {
                if (field.DefaultExpression.HasValue || IsQuoted(field.Field))
                    return null;

                // The domain receives the field's NOT NULL constraint; IsNotNull decides when a
                // clause counts.
                var domain = OraPackageTypeDomain.Classify(field.DataType, IsNotNull(field.NotNull), anchors);
                if (!domain.IsSupported)
                    return null;

                // Record attribute names are implicitly uppercase identifiers in Oracle.
                facts.AttributeNames.Add(field.Field.GetName(NameFormat.PlainIdentifier).ToUpperInvariant());
                facts.AttributeDomains.Add(domain.Encode());
            }
            return facts.AttributeNames.Count > 0 ? facts : null;
        }

        /// <summary>
        /// An INDEX BY clause always yields Associative, whatever the element type. Otherwise a
        /// supported scalar element gives ScalarArray and a known record element gives ObjectArray.
        /// </summary>
        static OraPackageTypeHoistFacts? ClassifyCollection(
            OraPlCollectionTypeDefinition collection,
            IReadOnlyDictionary<string, OraPackageTypeHoistFacts> recordTypes,
            IOraPackageTypeAnchorResolver? anchors)
        {
            var value = collection.DefinitionValue;
            // Element NOT NULL needs both the NOT and NULL tokens; a lone NULL leaves notNull
            // false.
            var notNull = value.Not.HasValue && value.Null.HasValue;
            var elementDomain = OraPackageTypeDomain.Classify(value.DefinitionDatatype, notNull, anchors);
            // Scalar domains are tried first. Only an element that is not a supported domain is
            // looked up as a record, by the last segment of its type name.
            if (elementDomain.IsSupported)
            {
                return new OraPackageTypeHoistFacts
                {
                    Kind = collection.IndexByClause.HasValue
                        ? OraPackageTypeHoistKind.Associative
                        : OraPackageTypeHoistKind.ScalarArray,
                    ElementDomain = elementDomain.Encode()
                };
            }

            var elementTypeName = SimpleTypeName(value.DefinitionDatatype);
            // An element that names no entry in recordTypes, or an entry classified as something
            // other than ObjectType, makes the collection unclassifiable.
            if (elementTypeName is null || !recordTypes.TryGetValue(elementTypeName, out var recordFacts)
                || recordFacts.Kind != OraPackageTypeHoistKind.ObjectType)
            {
                return null;
            }

            // The attribute lists are copied with ToList, so the collection's facts do not share
            // list instances with the record's facts.
            return new OraPackageTypeHoistFacts
            {
                Kind = collection.IndexByClause.HasValue
                    ? OraPackageTypeHoistKind.Associative
                    : OraPackageTypeHoistKind.ObjectArray,
                ElementRecordTypeName = elementTypeName,
                AttributeNames = recordFacts.AttributeNames.ToList(),
                AttributeDomains = recordFacts.AttributeDomains.ToList()
            };
        }

        /// <summary>Whether every use of the variable in the use scope is an admitted member access,
        /// single-argument call, supported collection method or whole-value use.</summary>
        static bool AreVariableUsesSafe(
            List<Compound> nodes,
            Dictionary<Compound, Compound> parents,
            OraPackageTypeVariableTable variables,
            OraPackageTypeHoistFacts facts,
            OraPackageTypeUseGrammar grammar,
            string variable)
        {
            // For each node naming the variable, the table first resolves which declaration owns
            // the name at that point. A Foreign owner means the name belongs to another
            // declaration, so the node is skipped entirely. An Ambiguous owner rejects the type.
            foreach (var node in nodes)
            {
                if (NamesVariable(node, variable))
                {
                    var owner = variables.ResolveOwner(node, variable);
                    if (owner == OraPackageTypeStoreOwner.Foreign)
                        continue;
                    if (owner == OraPackageTypeStoreOwner.Ambiguous)
                        return false;
                }

                switch (node)
                {
                    // Member access on the variable must name COUNT, EXTEND or a record attribute,
                    // and it must sit in a position the grammar admits. With an attribute NAME,
                    // v.NAME and v.COUNT pass the name test, while v.FOO fails.
                    case SqlMemberAccessExpr memberAccess:
                        if (!IsNamed(memberAccess.Owner, variable))
                            break;
                        var member = memberAccess.Member.GetName(NameFormat.PlainIdentifier);
                        if (!SafeCollectionMembers.Contains(member)
                            && !facts.AttributeNames.Contains(member, OraPackageTypeIdentifier.Comparer))
                        {
                            return false;
                        }
                        if (!grammar.IsAdmittedUse(memberAccess))
                            return false;
                        break;
                    // A call-shaped use such as v(i) needs exactly one argument and an admitted
                    // position, so v(i, j) and v() are rejected.
                    case SqlFunctionExpr function:
                        if (IsNamed(function.Name, variable)
                            && !(function.ArgumentList.Arguments.Count == 1 && grammar.IsAdmittedUse(function)))
                        {
                            return false;
                        }
                        break;
                    // Collection methods on the variable are rejected only when they belong to the
                    // unsupported set; other methods pass this case.
                    case OraPlCollectionMethodCall call:
                        if (OraPackageTypeIdentifier.Same(call.CollectionName.GetName(NameFormat.PlainIdentifier), variable)
                            && IsUnsupportedCollectionMethod(call))
                        {
                            return false;
                        }
                        break;
                    // A bare reference to the whole variable must sit in a slot that
                    // IsWholeValueSlotSafe accepts and that the grammar admits.
                    case SqlSingleNameExpr name:
                        if (OraPackageTypeIdentifier.Same(name.GetName(NameFormat.PlainIdentifier), variable)
                            && (!IsWholeValueSlotSafe(parents, name) || !grammar.IsAdmittedUse(name)))
                        {
                            return false;
                        }
                        break;
                }
            }
            return true;
        }

        /// <summary>The parameter kinds declared in the subtree, by canonical name. A name declared
        /// with two different kinds in the subtree maps to <see cref="OraPackageTypeValueKind.Unestablished"/>.</summary>
        static Dictionary<string, OraPackageTypeValueKind> CollectParameterKinds(List<Compound> nodes)
        {
            // Once a name becomes Unestablished it stays that way. Kinds A then B give
            // Unestablished, and a later A compares unequal to Unestablished, which keeps it.
            // Unnamed parameters are skipped.
            var kinds = new Dictionary<string, OraPackageTypeValueKind>(OraPackageTypeIdentifier.Comparer);
            foreach (var node in nodes)
            {
                if (node is not SqlParameterDeclaration declaration)
                    continue;
                var name = declaration.GetParameterName();
                if (string.IsNullOrEmpty(name))
                    continue;
                var kind = OraPackageTypeUseGrammar.ClassifyDeclaredTypeKind(DeclaredTypeName(declaration.GetParameterType()));
                if (kinds.TryGetValue(name, out var existing) && existing != kind)
                    kinds[name] = OraPackageTypeValueKind.Unestablished;
                else
                    kinds[name] = kind;
            }
            return kinds;
        }

        /// <summary>Every package, function or procedure unit below the scope, with its whole subtree,
        /// that declares the package or spells the qualified type name.</summary>
        static List<Compound> CollectUseScope(Compound scope, string packageName, string typeName)
        {
            // The qualified spelling is package, dot, type: PKG and T_REC give PKG.T_REC. It is
            // compared against names read in case-insensitive form.
            var qualified = packageName + "." + typeName;
            var nodes = new List<Compound>();
            // Only package, function and procedure creations start a unit. Each unit is appended
            // with its whole subtree before the code decides whether to keep it.
            foreach (var candidate in scope.DescendentCompounds(includeSelf: false))
            {
                if (candidate is not OraCreatePackage and not SqlCreateFunction and not SqlCreateProcedure)
                    continue;
                // mark records where this unit's nodes begin, so a dropped unit is removed in one
                // call. With 10 nodes already kept and a 5-node unit, RemoveRange(10, 5) restores
                // the list.
                var mark = nodes.Count;
                var declaresPackage = DeclaresPackage(candidate, packageName);
                var mentionsQualified = false;
                nodes.Add(candidate);
                mentionsQualified |= NamesQualifiedType(candidate, qualified);
                foreach (var descendant in candidate.DescendentCompounds(includeSelf: false))
                {
                    nodes.Add(descendant);
                    mentionsQualified |= NamesQualifiedType(descendant, qualified);
                }
                // A unit that neither declares the package nor spells the qualified type is left out.
                if (!declaresPackage && !mentionsQualified)
                    nodes.RemoveRange(mark, nodes.Count - mark);
            }
            return nodes;
        }

        /// <summary>True when <paramref name="unit"/> is the CREATE PACKAGE whose declared name is
        /// <paramref name="packageName"/>.</summary>
        static bool DeclaresPackage(Compound unit, string packageName) =>
            OraPackageTypeIdentifier.Same(
                (unit as OraCreatePackage)?.PackageStart?.GetPackageName()?.GetName(NameFormat.PlainIdentifier), packageName);

        /// <summary>True when the node is a name that spells the qualified type name.</summary>
        static bool NamesQualifiedType(Compound node, string qualifiedTypeName) =>
            node is ISqlName name && OraPackageTypeIdentifier.Same(
                name.GetName(NameFormat.CaseInsensitive), qualifiedTypeName);

        /// <summary>True when the value holds no query, no sequence reference and no call other than
        /// the pure value functions, so evaluating it more than once gives the same value.</summary>
        public static bool IsDuplicationSafe(SqlExpr? value)
        {
            // A missing expression counts as not duplication safe.
            if (value is null)
                return false;
            // The expression and each of its descendants are checked. Any subquery or sequence
            // reference fails, and every call must be named by one of PureValueFunctions. NVL(x,
            // 0) passes, while NVL(f(x), 0) fails on f. A call whose name is not an ISqlName also
            // fails.
            foreach (var node in value.DescendentCompounds(includeSelf: false).Prepend(value))
            {
                if (node is SqlQuery or OraSeqCurrvalNextvalExpr)
                    return false;
                if (node is SqlFunctionExpr fn)
                {
                    var name = fn.Name as ISqlName;
                    if (name is null || !PureValueFunctions.Contains(name.GetName(NameFormat.PlainIdentifier)))
                        return false;
                }
            }
            return true;
        }

        /// <summary>True when the name is outside every DML statement and its direct parent is a member
        /// access, call, name list, assignment target or host parameter.</summary>
        static bool IsWholeValueSlotSafe(Dictionary<Compound, Compound> parents, Compound name)
        {
            // A DML ancestor at any depth disqualifies the slot, not only a DML statement that is
            // the direct parent.
            if (Ancestors(parents, name).Any(ancestor => ancestor is ISqlDml))
                return false;
            // Ancestors yields the direct parent first. At the top of a unit there is no parent,
            // so FirstOrDefault gives null and the pattern test fails.
            var parent = Ancestors(parents, name).FirstOrDefault();
            return parent is SqlMemberAccessExpr or SqlFunctionExpr or SqlNameList
                or OraPlExpressionTarget or OraPlAssignStatementTarget or SqlHostParameterName;
        }

        /// <summary>
        /// Keys are compared by reference, so structurally equal nodes stay distinct. Unit roots
        /// get no entry, which IsTypeNameMentioned and IsMentionedOutsideScope use to find them.
        /// </summary>
        static Dictionary<Compound, Compound> BuildParentMap(List<Compound> nodes)
        {
            var parents = new Dictionary<Compound, Compound>(ReferenceEqualityComparer.Instance);
            foreach (var node in nodes)
                foreach (var child in node.Children(includeSelf: false))
                    parents[child] = node;
            return parents;
        }

        /// <summary>The nearest enclosing routine element or subprogram body above the node;
        /// <see langword="null"/> when the node is outside every routine.</summary>
        static Compound? RoutineOf(Dictionary<Compound, Compound> parents, Compound node)
        {
            // The walk starts at the node itself, so a routine node is its own routine. A
            // package-level declaration climbs to its unit root and gets null.
            var current = node;
            while (true)
            {
                if (current is OraPlRoutineElement or SqlCreateFunction or SqlCreateProcedure)
                    return current;
                if (!parents.TryGetValue(current, out var parent))
                    return null;
                current = parent;
            }
        }

        /// <summary>
        /// Lazily yields parent links upward, nearest first and excluding the node itself, until a
        /// node with no parent entry.
        /// </summary>
        static IEnumerable<Compound> Ancestors(Dictionary<Compound, Compound> parents, Compound node)
        {
            var current = node;
            while (parents.TryGetValue(current, out var parent))
            {
                yield return parent;
                current = parent;
            }
        }

        /// <summary>True when the declaration belongs to the package's state scope, not inside a
        /// routine body or a created function or procedure.</summary>
        static bool IsPackageState(Dictionary<Compound, Compound> parents, SqlLocalVariableDeclare declaration)
        {
            // Only OraPlRoutineBody and created routines count here, not the OraPlRoutineElement
            // that RoutineOf also stops at.
            foreach (var ancestor in Ancestors(parents, declaration))
            {
                if (ancestor is OraPlRoutineBody or SqlCreateFunction or SqlCreateProcedure)
                    return false;
            }
            return true;
        }

        /// <summary>Whether the type name is spelled anywhere in the use scope outside the names of TYPE
        /// definitions and the element types that name it.</summary>
        static bool IsTypeNameMentioned(List<Compound> nodes, Dictionary<Compound, Compound> parents, string typeName)
        {
            // An empty canonical form counts as mentioned, which makes AreUsesSafe reject the
            // type.
            var canonical = OraPackageTypeIdentifier.Canonical(typeName);
            if (canonical.Length == 0)
                return true;
            // Atoms are tracked by reference. The atoms of every TYPE definition's own name, and
            // of a collection element type that names this type, are left out of the search.
            var accounted = new HashSet<Atom>(ReferenceEqualityComparer.Instance);
            foreach (var node in nodes)
            {
                if (node is not OraPlTypeDefinition typeDefinition)
                    continue;
                AccountAtoms(accounted, typeDefinition.TypeName);
                if (typeDefinition is OraPlCollectionTypeDefinition collection
                    && NamesType(collection.DefinitionValue.DefinitionDatatype, typeName))
                {
                    AccountAtoms(accounted, collection.DefinitionValue.DefinitionDatatype);
                }
            }

            // Only unit roots, the nodes with no parent entry, are scanned; their descendant atoms
            // cover each unit's subtree.
            foreach (var node in nodes)
            {
                if (parents.ContainsKey(node))
                    continue;
                foreach (var atom in node.DescendentAtoms(includeSelf: false))
                    if (!accounted.Contains(atom) && OraPackageTypeIdentifier.Mentions(atom.Text, canonical))
                        return true;
            }
            return false;
        }

        /// <summary>Whether the type name is spelled as an atom in the item outside the units of the
        /// use scope.</summary>
        static bool IsMentionedOutsideScope(
            Compound item, List<Compound> nodes, Dictionary<Compound, Compound> parents, string typeName)
        {
            // An empty canonical form is treated as mentioned, which rejects the type in
            // AreUsesSafe.
            var canonical = OraPackageTypeIdentifier.Canonical(typeName);
            if (canonical.Length == 0)
                return true;
            // Every atom inside the use-scope units is accounted for. Whatever remains in the
            // whole item lies outside the scope, and any such atom mentioning the type returns
            // true.
            var accounted = new HashSet<Atom>(ReferenceEqualityComparer.Instance);
            foreach (var node in nodes)
                if (!parents.ContainsKey(node))
                    AccountAtoms(accounted, node);
            foreach (var atom in item.DescendentAtoms(includeSelf: false))
                if (!accounted.Contains(atom) && OraPackageTypeIdentifier.Mentions(atom.Text, canonical))
                    return true;
            return false;
        }

        static void AccountAtoms(HashSet<Atom> accounted, Compound? node)
        {
            if (node is null)
                return;
            foreach (var atom in node.DescendentAtoms(includeSelf: false))
                accounted.Add(atom);
        }

        /// <summary>The number of TYPE definitions in the nodes that declare the type named
        /// <paramref name="typeName"/>.</summary>
        static int CountDeclarationsOf(List<Compound> nodes, string typeName)
        {
            var count = 0;
            foreach (var node in nodes)
                if (node is OraPlTypeDefinition typeDefinition
                    && OraPackageTypeIdentifier.Same(typeDefinition.TypeName.GetName(NameFormat.PlainIdentifier), typeName))
                {
                    count++;
                }
            return count;
        }

        /// <summary>True when the declaration's declared type names the type, qualified with the
        /// package, or bare inside the package.</summary>
        static bool NamesMemberType(
            Dictionary<Compound, Compound> parents, SqlLocalVariableDeclare declaration, string packageName, string typeName)
        {
            // A dotted name must match package and type together, while a bare name must match the
            // type and sit inside that package. A missing type name never matches.
            var fullName = DeclaredTypeName(declaration.DataType);
            if (string.IsNullOrEmpty(fullName))
                return false;
            if (fullName.Contains('.', StringComparison.Ordinal))
                return OraPackageTypeIdentifier.SameQualified(fullName, packageName, typeName);
            return OraPackageTypeIdentifier.Same(fullName, typeName) && IsInsidePackage(parents, declaration, packageName);
        }

        /// <summary>
        /// Stops at the first enclosing CREATE PACKAGE, so the answer depends only on the innermost
        /// package's name.
        /// </summary>
        static bool IsInsidePackage(Dictionary<Compound, Compound> parents, Compound node, string packageName)
        {
            foreach (var ancestor in Ancestors(parents, node))
                if (ancestor is OraCreatePackage package)
                    return OraPackageTypeIdentifier.Same(
                        package.PackageStart?.GetPackageName()?.GetName(NameFormat.PlainIdentifier), packageName);
            return false;
        }

        /// <summary>
        /// Accepts an optional type attribute, a type attribute or a data type, so callers can pass
        /// whichever shape their node holds. An empty option, or any other shape, gives null.
        /// </summary>
        static string? DeclaredTypeName(object? typeAttribute) => typeAttribute switch
        {
            Option<SqlTypeAttribute> option when option.HasValue => option.Value.GetTypeName(),
            SqlTypeAttribute attribute => attribute.GetTypeName(),
            ISqlDataType dataType => dataType.GetTypeName(),
            _ => null
        };

        /// <summary>
        /// Matches on the last name segment only, so T, PKG.T and OTHER.T all name type T here.
        /// </summary>
        static bool NamesType(object? typeAttribute, string typeName)
        {
            var fullName = DeclaredTypeName(typeAttribute);
            return !string.IsNullOrEmpty(fullName) && OraPackageTypeIdentifier.SameLastSegment(fullName!, typeName);
        }

        /// <summary>
        /// An empty canonical name becomes null, which ClassifyCollection treats as naming no
        /// record.
        /// </summary>
        static string? SimpleTypeName(SqlTypeAttribute? attribute)
        {
            var name = OraPackageTypeIdentifier.CanonicalLastSegment(attribute?.GetTypeName());
            return name.Length > 0 ? name : null;
        }

        /// <summary>
        /// Covers the same four node shapes as AreVariableUsesSafe and decides for which nodes
        /// owner resolution runs.
        /// </summary>
        static bool NamesVariable(Compound candidate, string variable) => candidate switch
        {
            SqlMemberAccessExpr memberAccess => IsNamed(memberAccess.Owner, variable),
            OraPlCollectionMethodCall call => OraPackageTypeIdentifier.Same(call.CollectionName.GetName(NameFormat.PlainIdentifier), variable),
            SqlFunctionExpr function => IsNamed(function.Name, variable),
            SqlSingleNameExpr name => OraPackageTypeIdentifier.Same(name.GetName(NameFormat.PlainIdentifier), variable),
            _ => false
        };

        /// <summary>
        /// A host-parameter wrapper is looked through to its identifier before the name is
        /// compared.
        /// </summary>
        static bool IsNamed(SqlExpr expr, string variable)
        {
            var target = expr is SqlHostParameterName host ? host.Identifier : expr;
            return target is SqlSingleNameExpr named
                && OraPackageTypeIdentifier.Same(named.GetName(NameFormat.PlainIdentifier), variable);
        }

        /// <summary>
        /// True only when a NOT NULL clause exists and carries its NOT token.
        /// </summary>
        static bool IsNotNull(Option<SqlNotNullClause> notNull) => notNull.HasValue && notNull.Value.Not.HasValue;

        static bool IsQuoted(ISqlName? name) => name is not null
            && OraPackageTypeIdentifier.IsQuoted(name.GetName(NameFormat.CaseInsensitive));

        /// <summary>
        /// Matched case-insensitively against plain call names in IsDuplicationSafe; a call to any
        /// other function makes an expression not duplication safe.
        /// </summary>
        private static readonly HashSet<string> PureValueFunctions = new(StringComparer.OrdinalIgnoreCase)
        {
            "TO_CHAR", "NVL", "LENGTH", "CHR"
        };
    }
}
