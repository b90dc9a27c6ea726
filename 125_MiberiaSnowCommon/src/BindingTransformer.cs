using Miberia.AnsiSql.AST;
using Miberia.Snow.Constants;
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.Common;

public class BindingTransformer
{
    public static BindingTransformer Instance { get; } = new BindingTransformer();

    protected const string Binding = "?";
    private const string Date = "DATE";

    protected static SqlEmit Sql { get; } = SqlEmit.Instance;

    public void TransformHostParameterNameToUppercase(SqlHostParameterName node, IBuilderSlot target)
    {
        if (node.Identifier is SqlSingleNameExpr sqlSingleNameExpr)
        {
            var uppercaseName = sqlSingleNameExpr.Name.Text.ToUpper();
            target.Add(JSEmit.Instance.SingleAccess(uppercaseName));
        }
        else if (node.Identifier is SqlQualifiedNameExpr sqlQualifiedNameExpr)
        {
            var rightSideNode = sqlQualifiedNameExpr.Right;
            target.Add(
                JSEmit.Instance.ExprMemberAccess(
                    JSEmit.Instance.SingleAccess(sqlQualifiedNameExpr.Left.GetName(NameFormat.SimpleQualified).ToUpper()),
                    rightSideNode.GetName(NameFormat.SimpleQualified)
                )
            );
        }
    }

    /// <summary>
    /// This method returns the same name depending if the procedure is sql script or procedural SqlServer (migrate to snow script).
    /// It does it in this way because SqlScript does not support structures or variables with the same name.
    /// </summary>
    /// <param name="node"></param>
    /// <param name="isProcedureVariable"></param>
    public string GetUppercaseSingleAccessText(SqlSingleNameExpr node, Func<SqlSingleNameExpr, bool> isProcedureVariable)
    {
        if (isProcedureVariable(node))
        {
            return node.Name.Text.ToUpper();
        }
        return node.Name.Text;
    }

    /// <summary>
    /// Creates a binding expression from an sql name.
    /// Returns a single access expression, or an access chain.
    /// </summary>
    public JSExpr CreateBinding(string name)
    {
        var nameList = GetBindingVariableAccessNameList(name);
        return ConvertNameListToVariableAccess(nameList);
    }

    /// <summary>
    /// Creates a binding expression from an sql name and adds it to the embedded statement bindings.
    /// Returns a the "?:x" expression, where x is the variable's index inside bindings.
    /// Used when a variable or parameter is found inside a block embedded in a procedure.
    /// </summary>
    public SqlExprName CreateAddIndexedBinding(
        string name,
        IEmbeddedStatementContext embeddedCtx,
        BindingManager bindingManager,
        SqlExpr? node = null,
        IDecorable? instance = null)
    {
        // Binding positions are 1-based; the default of 1 remains when Bindings is null and the
        // name was never mapped.
        var systemIndex = 1;
        var nameList = GetBindingVariableAccessNameList(name);

        var nameListString = string.Join(".", nameList);
        // Repeated names reuse their first position: binding "A", "B", then "A" gives :1, :2, :1,
        // and Bindings holds two entries.
        if (embeddedCtx.BindingNameToIndexMapping.ContainsKey(nameListString))
        {
            systemIndex = embeddedCtx.BindingNameToIndexMapping[nameListString];
        }
        else if (embeddedCtx.Bindings!= null)
        {
            embeddedCtx.Bindings.Add(ConvertNameListToVariableAccess(nameList));
            systemIndex = embeddedCtx.Bindings.Count;
            embeddedCtx.BindingNameToIndexMapping.Add(nameListString, systemIndex);
        }

        return EmitBindedExpression(node, instance, systemIndex, bindingManager);
    }

    /// <summary>
    /// Creates a binding expression depending on context and cast
    /// returns Binding(:x or ?) or Cast expression binding ?::DATE.
    /// </summary>
    public SqlExprName EmitBindedExpression(SqlExpr? node = null, IDecorable? instance = null, int bindingIndex = 0, BindingManager? bindingManager = null)
    {
        // A date cast binding always emits ?::DATE and ignores the index.
        if (node != null && instance != null && bindingManager != null && bindingManager.IsCastExpressionBinding(node, instance))
        {
            return Sql.SingleNameExpr($"{Binding}::{Date}");
        }

        // Index 0 means "no index", producing a bare positional ?.
        if (bindingIndex != 0)
        {
            return Sql.SingleNameExpr($":{bindingIndex}");
        }

        return Sql.SingleNameExpr(Binding);
    }

    /// <summary>
    /// This method is reached when names where delimited (identifiers for example) becasuse values are handled diferently.
    /// </summary>
    public string[] GetBindingVariableAccessNameList(string name)
    {
        name = NameManipulationUtils.ReplaceHashtagChar(name);
        // Upper-casing happens before the split, so every access part is upper case; "#" is
        // handled before the dot split.
        var nameList = name.ToUpper().Split('.');
        if (nameList.Length == 1)
        {
            // A single name also has "@" replaced, while multi-part names instead have whitespace
            // turned into underscores.
            nameList[0] = RemoveUnsupportedCharactersFromSingleName(nameList[0]);
        }
        else
        {
            nameList = RemoveUnsupportedCharactersFromNameList(nameList);
        }
        return nameList;
    }

    public string RemoveUnsupportedCharactersFromSingleName(string inputName)
    {
        return NameManipulationUtils.ReplaceAtChar(
                    NameManipulationUtils.ReplaceHashtagChar(
                        NameManipulationUtils.RemoveDoubleQuotes(inputName)));
    }

    public string[] RemoveUnsupportedCharactersFromNameList(string[] nameList)
    {
        for (int i = 0; i < nameList.Length; i++)
        {
            var accessExpressionName = nameList[i];
            accessExpressionName = NameManipulationUtils.RemoveDoubleQuotes(accessExpressionName);
            accessExpressionName = NameManipulationUtils.ReplaceWhitespaceWithUnderscore(accessExpressionName);
            nameList[i] = accessExpressionName;
        }

        return nameList;
    }

    public virtual string GetParameterName(SqlExpr node)
    {
        return node switch
        {
            SqlSingleNameExpr single => single.Name.Text,
            _ => string.Empty,
        };
    }

    private JSExpr ConvertNameListToVariableAccess(string[] nameList)
    {
        var factory = JSEmit.Instance;
        JSExpr? node = null;
        foreach (var name in nameList)
        {
            // Builds a left-nested chain, so A.B.C becomes (A.B).C; an empty list returns null
            // despite the non-null assertion.
            node = node is not null ?
                factory.ExprMemberAccess(node, name) :
                factory.SingleAccess(name);
        }
        return node!;
    }
}
