/*
 * Records how each FETCH statement uses its cursor in shared state on OraPreprocessContext. A
 * FETCH INTO whose first target is a bare name marks the cursor as fetching a record or plain
 * variables. For a record target, RegisterFetchRecordTarget stores the target's shape, resolving
 * the variable's declared type through FindDeclaredRecordType, GetDeclarations, DeclaresParameter
 * and IsName. A BULK COLLECT fetch marks the cursor, and RegisterBoundedFetch stores a bounded
 * fetch on the bulk-collect decoration of the enclosing procedural scope. The affected state is
 * CursorsUsage, CursorFetchRecordProfiles and that decoration.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Parser;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;
using System.Runtime.InteropServices;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [ExportAttribute("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public partial class OraCursorFetchStatementPreProcess : BaseSearchAstDelegate<SqlFetchStatement, OraPreprocessContext>
    {
        public override PriorityLevel SCPriority
        {
            get { return (PriorityLevel)(-10); }
        }

        protected override void Visit(SqlFetchStatement node, OraPreprocessContext ctx)
        {
            // Only the first INTO argument is inspected, and only when it is a bare name, so FETCH
            // c INTO a, b is classified from a alone.
            if (node.Action is {} action &&
                action.Value is SqlFetchStatementInto into &&
                into.Into.Arguments.FirstOrDefault() is SqlArgument argument &&
                argument.Expr is SqlSingleNameExpr name)
            {
                
                bool isRecord = OraRecordsUtils.IsRecordOrRowType(
                    name.Name,
                    ctx.SymbolResolver,
                    out ISqlSymbolType _);

                // The key is the cursor name as written, without normalization.
                string cursorName = ((SqlFetchName)node.FetchTarget).Name.GetName(NameFormat.Original);

                CursorUsages usage = isRecord
                    ? CursorUsages.FetchRecord
                    : CursorUsages.FetchVariable;

                // Usages are merged with a bitwise OR, so a cursor fetched once into a record and
                // once into variables ends with FetchRecord | FetchVariable.
                ctx.CursorsUsage[cursorName] = ctx.CursorsUsage.ContainsKey(cursorName)
                    ? ctx.CursorsUsage[cursorName] | usage
                    : usage;

                if (isRecord)
                {
                    RegisterFetchRecordTarget(
                        cursorName,
                        name.Name,
                        ctx);
                }
            }
            else if (node.Action is { } action1 && action1.Value is OraFetchBulkCollect bulkFetch)
            {
                if(node.FetchTarget is SqlFetchName target)
                {
                    string cursorName = target.Name.GetName(NameFormat.Original);
                    // TryAdd leaves any existing entry as it is, so a cursor already recorded by
                    // an INTO fetch keeps its earlier flags.
                    ctx.CursorsUsage.TryAdd(cursorName, CursorUsages.FetchBulkCollect);
                    RegisterBoundedFetch(bulkFetch, cursorName, ctx);
                }
            }
        }

        /// <summary>
        /// Records the shape of a FETCH ... INTO record target in the cursor's profile: the cursor's own
        /// %ROWTYPE, or the fields of another record or row type (an empty list when they cannot be resolved).
        /// </summary>
        private static void RegisterFetchRecordTarget(string cursorName, SqlIdent recordName, OraPreprocessContext ctx)
        {
            // A profile is created on first use and then shared by every record fetch of the same
            // cursor.
            if (!ctx.CursorFetchRecordProfiles.TryGetValue(cursorName, out var profile))
            {
                ctx.CursorFetchRecordProfiles[cursorName] = profile = new OraCursorFetchRecordProfile();
            }

            var rowType = FindDeclaredRecordType((string)recordName, ctx, out var recordType);
            // A record declared as the fetched cursor's own %ROWTYPE, for example r c1%ROWTYPE
            // with FETCH c1 INTO r, only sets the flag and adds no field list.
            if (OraRecordsUtils.GetTypeAttributeName(rowType) is { } rowTypeName
                && IsName(rowTypeName, OraIdentifierUtils.NormalizeIdentifier(cursorName)))
            {
                profile.HasCursorShapeTarget = true;
            }
            else
            {
                // Each such fetch appends one list: the fields of a declared record type first,
                // otherwise the columns of the table named by the %ROWTYPE attribute.
                profile.OtherShapeFieldNames.Add(
                    recordType != null ? recordType.FieldDefinition.Select(field => field.Field.GetName(NameFormat.Original)).ToList()
                    : OraRecordsUtils.GetTypeAttributeName(rowType) is { } tableName ? OraRecordsUtils.GetTableColumnNames(tableName.GetName(NameFormat.Original), ctx.SymbolResolver, null).ToList()
                    : new List<string>());
            }
        }

        private static SqlTypeAttribute? FindDeclaredRecordType(
            string variableName,
            ISearchState ctx,
            out OraPlRecordTypeDefinition? recordType)
        {
            recordType = null;
            string name = OraIdentifierUtils.NormalizeIdentifier(variableName);
            OraPlVariableDeclaration? declaration = null;
            List<SqlDeclarationItemList> declarations = [];
            // Once the local declaration is found, its block and every enclosing declare section
            // after it are collected, so a type name is later looked up from the declaring block
            // outward.
            foreach (Compound parent in ctx.SearchState.GetParents())
            {
                // A matching routine parameter met before any local declaration makes the method
                // give up with null.
                if (declaration == null && DeclaresParameter(parent, name))
                {
                    // RecordName%TYPE is either a cursor rowtype or a PL/SQL record local variable,
                    // but never a procedure parameter-only declaration.
                    return null;
                }

                SqlDeclarationItemList? parentDeclarations = GetDeclarations(parent);
                if (parentDeclarations != null)
                {
                    // Blocks are searched nearest-first; an inner local shadows outer locals.
                    declaration ??= parentDeclarations.List
                        .Select(item => item.Item)
                        .OfType<OraPlVariableDeclaration>()
                        .FirstOrDefault(variable => variable.VariablesNames.Names.Any(declared => IsName(declared, name)));
                    if (declaration != null)
                    {
                        declarations.Add(parentDeclarations);
                    }
                }
            }

            // A variable with no declared data type yields nothing.
            if (declaration?.DataType is not { HasValue: true } dataType)
            {
                return null;
            }

            SqlTypeAttribute typeAttribute = dataType.Value;

            if (OraRecordsUtils.IsRowTypeAttribute(typeAttribute))
            {
                return typeAttribute;
            }

            // Apart from a direct %ROWTYPE, only a reference to a user-defined type name is
            // followed, and any other type ends the search.
            if (typeAttribute is not OraPlDataTypeAttributeRef { DataType: SqlUserDefinedType typeReference } ||
                typeReference.TypeName is not { } typeName)
            {
                return null;
            }

            string typeKey = OraIdentifierUtils.NormalizeIdentifier(typeName.GetName(NameFormat.Original));
            // The first type definition with that name in the collected declare sections is used.
            OraPlTypeDefinition? type = declarations
                .SelectMany(declarations => declarations.List.Select(item => item.Item).OfType<OraPlTypeDefinition>())
                .FirstOrDefault(type => IsName(type.TypeName, typeKey));
            // For TYPE t IS RECORD(a NUMBER); r t; the record definition comes back through the
            // out parameter while the result stays null, whereas a subtype of a %ROWTYPE returns
            // that attribute.
            if (type is OraPlRecordTypeDefinition record)
            {
                recordType = record;
            }
            else if (type is OraPlSubtypeDefinition subtype &&
                     OraRecordsUtils.IsRowTypeAttribute(subtype.DataType))
            {
                return subtype.DataType;
            }
            return null;
        }

        private static SqlDeclarationItemList? GetDeclarations(object parent)
        {
            // Reads the item list of a procedure declare section or PL/SQL block; any other node,
            // or a declare section without a value, gives null.
            return parent switch
            {
                OraPlProcedureDeclareSectionBody { DeclareSection.HasValue: true } section
                    when section.DeclareSection.Value is SqlDeclareStatement { Value.HasValue: true } declaration
                    && declaration.Value.Value is SqlDeclarationItemList list => list,
                OraPlSqlBlock { DeclareSection.HasValue: true } block
                    when block.DeclareSection.Value is { Value.HasValue: true } declaration
                    && declaration.Value.Value is SqlDeclarationItemList list => list,
                _ => null
            };
        }

        private static bool DeclaresParameter(object parent, string name)
        {
            // True only for a routine element whose heading lists a named parameter matching the
            // normalized name.
            return parent is OraPlRoutineElement
            {
                Heading: { ParametersList.HasValue: true } heading
            } && heading.ParametersList.Value.ParametersDeclarionList
                .Any(parameter => parameter.Name is { HasValue: true } declared
                    && IsName(declared.Value, name));
        }

        private static bool IsName(ISqlName declared, string normalizedName)
        {
            return OraIdentifierUtils.NormalizeIdentifier(
                declared.GetName(NameFormat.Original)) == normalizedName;
        }

        /// <summary>
        /// Registers a bounded BULK COLLECT fetch for the cursor when its single target is a dense collection.
        /// </summary>
        private static void RegisterBoundedFetch(OraFetchBulkCollect bulkFetch, string cursorName, OraPreprocessContext ctx)
        {
            // Only a fetch with a numeric expression and exactly one target naming a dense
            // collection qualifies; anything else records nothing.
            if (bulkFetch is not { NumericExpr.HasValue: true, BulkCollect: { } bulkCollect }
                || bulkCollect.Arguments is not { Count: 1 } arguments
                || arguments.First is not OraPlBulkCollectionItem { Item.Value: ISqlName collectionName }
                || !OraCollectionHelper.IsDenseCollection(ctx.SymbolResolver, collectionName.GetName(NameFormat.Original)))
            {
                return;
            }

            // Without an enclosing procedural scope there is nowhere to attach the decoration, so
            // the fetch is not recorded.
            if (OraBulkCollectLoopUtils.GetProceduralScope<OraPreprocessContext>(ctx) is not { } scope)
            {
                return;
            }

            // The existing targets object is reused or a new one is created, and it is set back on
            // the scope so that a newly created object is stored.
            var targets = OraDecorations.GetBulkCollectIntoTargets(scope, ctx.ItemInstance) ?? new BulkCollectIntoTargets();
            targets.RegisterBoundedFetch(cursorName);
            OraDecorations.SetBulkCollectIntoTargets(scope, ctx.ItemInstance, targets);
        }
    }
}
