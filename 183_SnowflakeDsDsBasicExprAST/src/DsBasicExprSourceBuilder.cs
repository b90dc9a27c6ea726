/*
 * Gathers the settings for a DsBasicExpr source and creates it by passing itself to the source
 * constructor.
 */
using Zenletia.Common.AST;
using System.Text;

namespace Snowflake.Ds.DsBasicExpr.AST;

public class DsBasicExprSourceBuilder : AstSourceBuilder
{
    private DsBasicExprProg? root;
    
    internal DsBasicExprSourceBuilder(DsBasicExprSource source) : base(source)
    {
        // Starts from the source's program, which may be null.
        root = source.Unit;
    }

    /// <summary>
    /// A null encoding falls back to Encoding.Default.
    /// </summary>
    public DsBasicExprSourceBuilder(string name, Encoding encoding) : base(name, encoding ?? Encoding.Default)
    {
        
    }

    public string Language
    {
        get { return DsBasicExprLanguageServices.Instance.Name; }
    }

    protected override AstSource CreateSource()
    {
        return new DsBasicExprSource(this);
    }
}
