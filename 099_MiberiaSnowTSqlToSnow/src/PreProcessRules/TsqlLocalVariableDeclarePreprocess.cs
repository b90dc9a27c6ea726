/*
 * Records what a local variable DECLARE introduces, in the preprocessing context and in
 * decorations. Every listed name gets the first initializer in the injected registry, but only the
 * first name gets literal tracking. The data type then picks at most one path: table type,
 * admitted lowered table type, unresolved user-defined type, or XML. Each path fills its own
 * context collections and decorations. Placement, cursor and encrypted-width marks follow, then
 * every name is registered with its type before the children are visited.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using System.Linq;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.DataTypes;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.XML;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TsqlLocalVariableDeclarePreprocess : BaseSearchAstDelegate<TSqlLocalVariableDeclare, TSqlPreProcessContext>
{
    /// <summary>
    /// Receives name-to-initializer pairs for every declared name that has an initial value; it is
    /// supplied through the importing constructor.
    /// </summary>
    private readonly ITSqlScriptVariableInitializerRegistry scriptVariableInitializers;

    [ImportingConstructor]
    public TsqlLocalVariableDeclarePreprocess(ITSqlScriptVariableInitializerRegistry scriptVariableInitializers)
    {
        this.scriptVariableInitializers = scriptVariableInitializers;
    }

    protected override void Visit(TSqlLocalVariableDeclare node, TSqlPreProcessContext ctx)
    {
        // Only the first value from GetAssignedValues is used, and that same value is added under
        // each name the declare lists.
        var assignedValue = node.GetAssignedValues().FirstOrDefault();
        if (assignedValue != null)
        {
            foreach (var name in node.VariablesNames.Names)
            {
                scriptVariableInitializers.Add(name.GetName(NameFormat.NONE), assignedValue);
            }
        }

        var variableName = node.VariablesNames.Names.First.GetName(NameFormat.NONE);
        // Reset runs for the first declared name whether or not its initializer is a literal. The
        // store below happens only for a literal, kept unquoted, so DECLARE @n INT = 5 stores 5.
        ctx.ResetLiteralVariableInitializer(variableName);
        if (node.AssignExpression.HasValue && node.AssignExpression.Value.Value is ISqlLiteral sqlLiteral)
        {
            ctx.LiteralVariableInitializers[variableName] = sqlLiteral.GetLiteral(LiteralFormat.Unquoted);
        }
        // This is a direct cast, so a DataType that is not a SqlDataTypeAttribute throws
        // InvalidCastException here.
        var dataTypeAttribute = (SqlDataTypeAttribute)node.DataType;
        // In the else-if chain the first matching classification wins, and the rest are skipped
        // for this declare.
        if (dataTypeAttribute.DataType is SqlTableType tableType)
        {
            TSqlDecorations.MarkAsTableVariableReference(node.VariablesNames.Names.First, ctx.ItemInstance);
            var name = node.VariablesNames.Names.First.GetName(NameFormat.NONE);
            ctx.TableVariableNames.Add(name);
            ctx.RegisterTableVariableColumns(node.VariablesNames.Names.First, tableType);
        }
        else if (TSqlTableTypeVariableAdmission.TryAdmit(node, ctx, out var loweredTableTypeKey, out var createdAtBodyStart))
        {
            TSqlDecorations.MarkAsTableVariableReference(node.VariablesNames.Names.First, ctx.ItemInstance);
            TSqlDecorations.SetLoweredTableTypeKey(node.VariablesNames.Names.First, ctx.ItemInstance, loweredTableTypeKey!);
            if (createdAtBodyStart)
            {
                TSqlDecorations.SetLoweredTableTypeCreatedAtBodyStart(node.VariablesNames.Names.First, ctx.ItemInstance);
            }
            var name = node.VariablesNames.Names.First.GetName(NameFormat.NONE);
            ctx.TableVariableNames.Add(name);
            ctx.LoweredTableTypeVariableKeys[name] = loweredTableTypeKey!;
        }
        else if (TSqlTranslatedUserDefinedTypeNames.IsUntranslated(dataTypeAttribute.DataType) &&
                 !IsAliasTypeDefinedInInput(dataTypeAttribute.DataType, ctx))
        {
            var userDefinedVariableName = node.VariablesNames.Names.First.GetName(NameFormat.NONE);
            var declaringDefinition = ctx.GetParents().FirstOfType<ISqlNodeWithSignatureDefinition>(ctx);
            TSqlMissingTypeDefinition.TryGetMissingTypeName(
                dataTypeAttribute.DataType, declaringDefinition, ctx.ItemInstance, ctx.SymbolResolver,
                out var missingTypeName);
            // When no missing type name is found, an empty string is stored, so the variable is
            // still recorded.
            ctx.UserDefinedTypeVariableMissingTypeNames[userDefinedVariableName] = missingTypeName ?? string.Empty;
            TSqlDecorations.MarkAsUserDefinedTypeVariableReference(node.VariablesNames.Names.First, ctx);
        }
        else if (dataTypeAttribute.DataType.Value == SqlType.Xml)
        {
            // The table branches use only the first name, but here every listed name is recorded
            // as XML-typed.
            foreach (var name in node.VariablesNames.Names)
            {
                var variableNameForXml = name.GetName(NameFormat.NONE);
                ctx.XmlTypedLocalVariableNames.Add(variableNameForXml);
            }

            foreach (var assignedExpression in node.GetAssignedValues())
            {
                if (assignedExpression is SqlLiteralExpr literal)
                {
                    Decorations.SetXmlValue(literal, ctx.ItemInstance);
                }
            }

            if (TSqlXmlDeclareReferenceScan.OnlyExistReferences(node, ctx))
            {
                TSqlXmlDeclareDecorations.SetAllReferencesReparseXml(node, ctx.ItemInstance);
            }
        }

        if (TSqlDeclareInitializerPlacement.RunsInPlace(node, ctx.GetParents()))
        {
            TSqlDeclareInitializerDecorations.SetInitializerRunsInPlace(node, ctx.ItemInstance);
        }

        var unreferencedCursorName = TSqlUnreferencedCursorVariableScan.GetUnreferencedName(node, ctx);
        if (unreferencedCursorName != null)
        {
            TSqlUnreferencedCursorVariableDecorations.SetUnreferencedCursorVariable(
                node, ctx.ItemInstance, unreferencedCursorName);
        }

        // This is computed once with keepsAnExplicitWidth false and registered unchanged for every
        // declared name.
        var declaresEncryptedPlaintextWidth = TSqlEncryptedPlaintextWidth.PreservesEncryptedPlaintext(
            dataTypeAttribute.DataType, keepsAnExplicitWidth: false);
        foreach (var declaredName in node.VariablesNames.Names)
        {
            ctx.RegisterEncryptedPlaintextWidth(declaredName, declaresEncryptedPlaintextWidth);
        }

        foreach (var declaredName in node.VariablesNames.Names)
        {
            ctx.RegisterDeclaredVariable(declaredName);
            ctx.RegisterDeclaredVariableType(declaredName, dataTypeAttribute.DataType);
        }
        
        base.Visit(node, ctx);
    }

    // Whether the untranslated user-defined type this declare names is an alias defined in the input.
    private static bool IsAliasTypeDefinedInInput(ISqlDataType dataType, TSqlPreProcessContext ctx)
    {
        var symbolResolver = ctx.SymbolResolver;
        // With no resolver the alias check cannot run, so the type counts as not defined in the
        // input.
        if (symbolResolver == null)
        {
            return false;
        }
        var declaringRoutineDatabaseKey = TSqlUseDatabaseTypeResolver.GetDeclaringRoutineDatabaseKey(ctx);
        // TryGetBaseType runs under the declaring routine's database key, and the base type it
        // outputs is discarded.
        return TSqlUseDatabaseTypeResolver.Resolve(symbolResolver, declaringRoutineDatabaseKey,
            () => TSqlAliasTypeBase.TryGetBaseType(dataType, symbolResolver, out _));
    }
}
