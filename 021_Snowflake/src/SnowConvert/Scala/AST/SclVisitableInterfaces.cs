/*
 * Declares the Scala syntax-tree contracts on top of the common AST interfaces. ISclAst adds
 * source-line lookup through an AstLocatorToken, plus a name. ISclCompound and ISclAtom join the
 * common compound and atom roles with it. The rest expose names, type names and parts for
 * declarations, definitions, parameters, binary expressions and template options.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Scala.AST
{
    public interface ISclAst: IAst
    {
        string GetLine(AstLocatorToken locator);
        string GetName();
    }

    public interface ISclCompound : ICompound, ISclAst
    {
    }

    public interface ISclAtom : IAtom, ISclAst
    {
    }

    /// <summary>
    /// GetDclDef returns the declaration as ISclMultipleNames, so callers read every declared name
    /// through its GetNames.
    /// </summary>
    public interface ISclTemplateStatDclDef : ISclCompound
    {
        string GetTypeName();
        Sequence<SclModifier> GetModifiers();
        SclDef GetDef();

        ISclMultipleNames GetDclDef();
    }

    public interface ISclDclDef : ISclCompound
    {
        string[] GetNames();
        string GetTypeName();
        SclExpr GetExpression();
        bool IsVarValTupleDcl();
        ISclAst GetDclDef();
    }

    public interface ISclFunDefDcl: ISclCompound
    {
        string[] GetNames();
        string GetTypeName();
        string[] GetParamTypes();
        string GetFunctionSignature();
        int GetParamListCount();
    }

    public interface ISclMultipleNames: ISclCompound
    {
        string[] GetNames();
    }

    public interface ISclParam: ISclAst
    {
        bool IsOptional { get; }
        bool HasAsterisk { get; }
        string GetTypeName();
    }

    /// <summary>
    /// Left and Right are infix expressions, with the operator held as an atom between them.
    /// TypeArgs carries type arguments alongside the operator.
    /// </summary>
    public interface ISclBinaryExpr: ISclCompound
    {
        SclInfixExpr Left { get; }
        ISclAtom Operator { get; }
        SclTypeArgs TypeArgs { get; }
        SclInfixExpr Right { get; }

    }

    public interface ISclTemplateOpt : ISclAst
    {
        string[] GetNames();
    }
}
