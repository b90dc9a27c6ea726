/*
 * Supplies the builder, the error-node factory and the serializer for the collect-column partition
 * node, whose single child is a keyword. The Builder has no editable members. It either copies its
 * origin or asks TdEmit for a new node carrying the collected comments. The Serializer writes the
 * keyword and reads it back through the unvalidated constructor.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.Runtime.CompilerServices;

namespace Miberia.T12Data.Sql.Ast {
public partial class TdCollectColumnPartition : TdCollectColumnOptions {
    [ExcludeFromCodeCoverage]
    public new class Builder : Zenletia.Common.AST.CompoundBuilder<TdCollectColumnPartition>
    {
        public Builder(TdCollectColumnPartition origin = null)
        : base(origin)
        {
        }

        public override int TypeId { get { return TdConstants.CollectColumnPartition; } }

        
        /// <summary>
        /// With an origin, the result is a new copy holding the same keyword and tagged with
        /// CopyTrackerToken, not the origin object itself.
        /// </summary>
        protected override TdCollectColumnPartition BuildImpl()
        {
	        if (Origin != null)
		        return Origin.Copy( CopyTrackerToken 
		                 );
	        else    
            try
            {
	            return TdEmit.Instance.CollectColumnPartition( Comments );
            }
            catch (System.ArgumentNullException e)
            {
                // An ArgumentNullException from the emit call is replaced by the exception that
                // GetMissingMemberException produces for it.
                throw GetMissingMemberException(e);
            }
        }
    }

    
    private static NodeFactory factory;
    /// <summary>
    /// Returned as the Serializer's Key for this node type.
    /// </summary>
    private const long uniqueKey = 639276723623955136;

    [ExcludeFromCodeCoverage]
    private class NodeFactory  : Zenletia.Common.AST.Factory<TdCollectColumnPartition, Builder>
    {
        protected override TdCollectColumnPartition CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new TdCollectColumnPartition(ref location);
        }
        protected override TdCollectColumnPartition CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdCollectColumnPartition(text);
        }
        public override Builder CreateBuilder(TdCollectColumnPartition node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdCollectColumnPartition>
    {
        public override long Key { get { return TdCollectColumnPartition.uniqueKey; } }
        
        /// <summary>
        /// Writes only the keyword; CreateObject reads it back from the same position.
        /// </summary>
        protected override void WriteChildren(TdCollectColumnPartition node, SerializerContext ctx)
        {
            ctx.Write(node.Partition);
        }

        protected override TdCollectColumnPartition CreateObject(SerializerContext ctx)
        {
            // The 0 argument selects the constructor that skips the null check on Partition.
            return new TdCollectColumnPartition(
                (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read()
                , 0 );
        }
    }
}
}
