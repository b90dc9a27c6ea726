/*
 * Ties a DsBasicExpr program tree to the shared source model. It reports the language name and
 * services from the language services singleton and exposes the root as a program node. A nested
 * serializer creates instances through the private constructor, and CreateBuilder hands out a
 * builder that starts from this source.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.Ds.DsBasicExpr.AST;

public class DsBasicExprSource : AstSource
{
    private const long uniqueKey = 639276723402052873;

    private DsBasicExprSource(){}
    
    internal DsBasicExprSource(DsBasicExprSourceBuilder builder) : base(builder) {}
    
    
    /// <summary>
    /// Passes null for the two base arguments between the name and the root.
    /// </summary>
    internal DsBasicExprSource(string name,  Compound root) : base(name, null, null, root) {}
    
    internal DsBasicExprSource(in AstSourceMetadata md, Compound program) : base(md) {}
    internal DsBasicExprSource(in AstSourceMetadata md) : base(md) {}

    public override string Language
    {
        get { return DsBasicExprLanguageServices.Instance.Name; }
    }

    public override LanguageServices Services {
        get { return DsBasicExprLanguageServices.Instance; }
    }

    /// <summary>
    /// Null when the root is missing or is not a program node.
    /// </summary>
    public DsBasicExprProg? Unit {
        get { return Root as DsBasicExprProg; }
    }
    
    /// <summary>
    /// Exported as a serializer delegate; the two source hooks below write and read nothing of
    /// their own.
    /// </summary>
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    protected class Serializer :
        AstSource.Serializer<DsBasicExprSource>
    {

        protected override DsBasicExprSource CreateObject(SerializerContext ctx)
        {
            return new DsBasicExprSource();
        }

        protected override void SerializeSourceImpl(DsBasicExprSource node, SerializerContext ctx)
        {

        }
        
        protected override void DeserializeSourceImpl(DsBasicExprSource node, SerializerContext ctx)
        {
            
        }
        
        public override long Key { get { return uniqueKey; } }
    }

    /// <summary>
    /// The builder starts from this source through the constructor that copies its Unit.
    /// </summary>
    protected override Zenletia.Common.Store.RepositoryItemBuilder CreateBuilder() {
        return new DsBasicExprSourceBuilder(this);
    }
}
