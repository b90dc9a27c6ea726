/*
 * Works in three passes over one declaration list. The first pass collects local record types and
 * the aliases whose type is an attribute reference over a user-defined type. It also records, per
 * qualified alias name, whether every such alias resolves to a record. The second pass marks
 * lowerable record types. The third pass marks alias declarations and gathers the variable names
 * that must stay on the aggregate path. Names are normalized and compared ordinally throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.OraToSnow;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    /// <summary>
    /// Proves which function-local Oracle PL/SQL scalar record (FIELD IS type) shapes can be lowered to
    /// SnowScript `function_record_type` declarations. A record type is safe to lower only when no
    /// qualified %ROWTYPE alias uses its name and every field is an unconstrained scalar.
    /// Everything else stays on the aggregate-assignment path.
    /// </summary>
    public static class OraFunctionScalarRecordTypeClassifier
    {
        /// <summary>
        /// Classifies the function's local record types and returns the <c>%ROWTYPE</c> alias names that
        /// must stay on the aggregate path because they reference a record type that cannot be lowered.
        /// Marks each safe record type as unambiguous, each alias of a local record type as a
        /// reference, and each alias of a safe record type as an unambiguous reference.
        /// </summary>
        public static HashSet<string> Classify(SqlDeclarationItemList declarations, OraPreprocessContext ctx)
        {
            // A repeated normalized record type name overwrites the earlier definition, so the
            // last one wins.
            var recordTypes = new Dictionary<string, OraPlRecordTypeDefinition>(StringComparer.Ordinal);
            // Aliases keep declaration order; an alias counts as qualified when its type name is
            // anything other than a SqlSimpleName.
            var aliases = new List<(SqlLocalVariableDeclare Declaration, string TypeName, bool Qualified)>();
            // Only qualified aliases add entries here. The value stays true only while every
            // qualified alias of that name is a record, and the mere presence of a key blocks
            // lowering of a local record type with the same name.
            var blockedAliasTypes = new Dictionary<string, bool>(StringComparer.Ordinal);

            foreach (var item in declarations.List)
            {
                if (item.Item is OraPlRecordTypeDefinition recordType)
                {
                    var typeName = OraIdentifierUtils.NormalizeIdentifier(recordType.TypeName.GetName(NameFormat.Original));
                    recordTypes[typeName] = recordType;
                    continue;
                }

                if (item.Item is not SqlLocalVariableDeclare declaration)
                {
                    continue;
                }

                // Other variable declarations, such as plain scalars, are neither recorded as
                // aliases nor blocked.
                if (declaration.DataType.HasValue
                    && declaration.DataType.Value is OraPlDataTypeAttributeRef { DataType: SqlUserDefinedType userType })
                {
                    var typeName = OraIdentifierUtils.NormalizeIdentifier(userType.TypeName.GetName(NameFormat.Original));
                    var qualified = userType.TypeName is not SqlSimpleName;
                    aliases.Add((declaration, typeName, qualified));
                    if (qualified)
                    {
                        var isRecord = IsQualifiedRecordType(userType, ctx);
                        if (blockedAliasTypes.TryGetValue(typeName, out var recorded))
                        {
                            // Values accumulate with AND: if the first qualified alias of a name
                            // is a record (true) and the second is not (false), the entry ends
                            // false.
                            blockedAliasTypes[typeName] = recorded && isRecord;
                        }
                        else
                        {
                            blockedAliasTypes[typeName] = isRecord;
                        }
                    }
                }
            }

            foreach (var (typeName, recordType) in recordTypes)
            {
                // A single qualified alias sharing the name is enough to block lowering, whether
                // or not it resolved to a record.
                if (!blockedAliasTypes.ContainsKey(typeName) && HasOnlyUnconstrainedScalarFields(recordType))
                {
                    OraDecorations.SetUnambiguousFunctionScalarRecordType(recordType, ctx.ItemInstance);
                }
            }

            var escapedAliasNames = new HashSet<string>(StringComparer.Ordinal);
            foreach (var (declaration, typeName, qualified) in aliases)
            {
                // Aliases that match no local record type get no reference mark and are never
                // escaped.
                if (!recordTypes.TryGetValue(typeName, out var recordType))
                {
                    continue;
                }

                // A qualified alias whose name is recorded as all-record is skipped entirely. An
                // unqualified alias with the same name is not skipped: it is marked as a reference
                // and escaped in the else branch, because the key exists.
                var safeAlias = blockedAliasTypes.TryGetValue(typeName, out var aliasBlocked) && aliasBlocked && qualified;
                if (safeAlias)
                {
                    continue;
                }

                OraDecorations.SetFunctionScalarRecordTypeReference(declaration, ctx.ItemInstance);

                var unconstrained = HasOnlyUnconstrainedScalarFields(recordType);
                if (!blockedAliasTypes.ContainsKey(typeName) && unconstrained)
                {
                    OraDecorations.SetUnambiguousFunctionScalarRecordTypeReference(declaration, ctx.ItemInstance);
                }
                else
                {
                    // Each variable in the declaration is normalized and added, so `a, b
                    // T%ROWTYPE` escapes both a and b.
                    foreach (var name in declaration.VariablesNames.Names)
                    {
                        escapedAliasNames.Add(OraIdentifierUtils.NormalizeIdentifier(name.GetName(NameFormat.Original)));
                    }
                }
            }

            return escapedAliasNames;
        }

        public static bool HasOnlyUnconstrainedScalarFields(OraPlRecordTypeDefinition recordType)
        {
            // An empty record returns false. A field fails if it is in error, is NOT NULL, has a
            // default, or has a sized type: NUMBER passes, VARCHAR2(10) does not.
            return recordType.FieldDefinition.Count > 0
                && recordType.FieldDefinition.All(field =>
                    !field.IsError
                    && !field.NotNull.HasValue
                    && !field.DefaultExpression.HasValue
                    && field.DataType is OraPlDataTypeAttributeRef { DataType: SqlSimpleDataType simple }
                    && !simple.DataTypeSize.HasValue);
        }

        private static bool IsQualifiedRecordType(SqlUserDefinedType type, OraPreprocessContext ctx)
        {
            var parents = ctx.GetParents();
            // The last parent serves as the owning compound. With no parents, or a type name that
            // is not a SqlDotName, the package index is skipped.
            var owningCompound = parents.Count > 0 ? parents[parents.Count - 1] : null;
            if (owningCompound != null
                && type.TypeName is SqlDotName qualifier
                && OraPackageTypeItemIndex.TryGetDeclaredPackageRecordType(
                    ctx.ItemInstance, owningCompound, qualifier.Left.GetName(NameFormat.Normalized), type.TypeName.GetName(NameFormat.Normalized), out var declaredIsRecord))
            {
                return declaredIsRecord;
            }

            // This is the fallback when the package index has no entry; it asks the symbol
            // resolver whether the name is a record or row type.
            return OraRecordsUtils.IsRecordOrRowType(type.TypeName, ctx.SymbolResolver, out _);
        }
    }
}
