using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;


namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// TdCastReplacer attempts to replace casts with its operator or operand based on 
/// the configuration. The replacement is being done mainly over two classifications:
/// <br/>
/// <br/> <b stle="color: red">Removal of the node</b>
/// <br/> 
/// <br/> Since cast is an operator for types and things like grouping they are many cases where
/// they can be removed all need the recalculation of types for qualified names, functions, 
/// columns, groupby positions and so on
/// <br/>
/// <br/> <b stle="color: red">Change of operator to function</b>
/// <br/> 
/// <br/> All the losses of precission on operations 
/// e.g. date substraction returns an integer + decimal in T12 but a date in snow
/// <br/>
/// <br/> <b stle="color: red">Replacement of some operands</b>
/// <br/> 
/// <br/> Replace its operands on expecific coercions like for example datetime to interval day to second
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdCastReplacer : TdSingleReplaceAstDelegate<TdCast, SqlExpr, T12ToSnowReplacerContext>
{

    /// <summary>
    /// The helper import allows a default, so without an exported ITdCastTransformationHelper it is
    /// null and NewNode throws on the first cast.
    /// </summary>
    [ImportingConstructor]
    public TdCastReplacer(
    [Import(AllowDefault = true)] ITdCastTransformationHelper tdCastTransformationHelper)
    {
        this.TdCastTransformationHelper = tdCastTransformationHelper;
    }

    /// <summary>
    /// Every cast goes through the shared helper, so cast rewrites in all translation paths stay
    /// the same.
    /// </summary>
    protected override SqlExpr NewNode(TdCast node, T12ToSnowReplacerContext ctx)
        => TdCastTransformationHelper.TransformTdCast(node, ctx);

    private readonly ITdCastTransformationHelper TdCastTransformationHelper;
}
