using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.SnowMapGrammar.AST
{
    /// <summary>The nodes of the SnowMap grammar (mapping-rule language).</summary>
    public interface ISMapAst : IAst
    {
    }

    /// <summary>The SnowMap grammar's tokens (SMapAtom and its kinds).</summary>
    public interface ISMapAtom : ISMapAst, IAtom
    {
    }

    /// <summary>The SnowMap grammar's compound nodes (SMapCompound and its kinds).</summary>
    public interface ISMapCompound : ISMapAst, ICompound
    {
    }
}
