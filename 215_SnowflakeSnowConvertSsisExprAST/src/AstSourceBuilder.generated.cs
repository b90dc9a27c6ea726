/*
 * Builds SsisExprSource objects: it keeps the existing source's SsisExprProg root, and
 * CreateSource turns the builder back into a source.
 */
using Zenletia.Common.AST;
using System.Text;
namespace Snowflake.SnowConvert.SsisExpr.AST;
public class SsisExprSourceBuilder: AstSourceBuilder
{
    private SsisExprProg? root;

    internal SsisExprSourceBuilder(SsisExprSource source): base(source)
    {
        root = source.Unit;
    }

    /// <summary>
    /// A null encoding falls back to Encoding.Default.
    /// </summary>
    public SsisExprSourceBuilder(string name, Encoding? encoding): base(name, encoding ?? Encoding.Default)
    {
    }

    public string Language => "SsisExpr";

    protected override AstSource CreateSource()
    {
        return new SsisExprSource(this);
    }
}
