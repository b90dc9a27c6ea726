/*
 * Supplies the mutable builder, the error-node factory and the binary serializer for the
 * parenthesized multiple-data collect-column node. A Builder starts from an existing node or from
 * nothing and collects a comma-separated sequence and an optional statistics child, each either as
 * a plain value or through a nested builder. BuildImpl turns these into a new immutable node,
 * either by copying the origin or by calling the shared TdEmit instance. The NodeFactory makes
 * error nodes and builders for this node type. The Serializer writes the four children in slot
 * order and reads them back in the same order through the unvalidated constructor.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.Runtime.CompilerServices;

namespace Miberia.T12Data.Sql.Ast {
public partial class TdCollectColumnMultipleData : TdCollectColumnOptions {
    /// <summary>
    /// Mutable counterpart of the node. Each member may hold either a finished value or a nested
    /// builder, and at build time a nested builder's result takes precedence over the plain value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public new class Builder : Zenletia.Common.AST.CompoundBuilder<TdCollectColumnMultipleData>
    {
        /// <summary>
        /// Raw sequence value; BuildImpl uses it only while sequenceDataBuilder is null.
        /// </summary>
        Zenletia.Common.AST.Sequence<TdCollectColumnSequenceData, Miberia.AnsiSql.AST.SqlComma> sequenceData;
        Zenletia.Common.AST.SequenceBuilder<TdCollectColumnSequenceData, Miberia.AnsiSql.AST.SqlComma> sequenceDataBuilder;
        /// <summary>
        /// Holds either a value or a builder for the optional statistics child; the helper methods
        /// below read and write it by ref.
        /// </summary>
        Zenletia.Common.AST.BaseBuilder.Member<TdCollectColumnAsStatistics> asStatistic;
        
        public Builder(TdCollectColumnMultipleData origin = null)
        : base(origin)
        {
            // Without an origin, every member keeps its default until it is set. When copying, the
            // statistics value is taken only if the origin's option has one, so an absent child
            // stays absent.
            if (origin != null)
            {
                sequenceData = origin.SequenceData;
                if (origin.AsStatistic.HasValue)
                {
                    asStatistic.Value = origin.AsStatistic.Value;
                }
            }
        }

        public override int TypeId { get { return TdConstants.CollectColumnMultipleData; } }

		/// <summary>
		/// Created lazily from the current sequence on first access. From then on, edits go through
		/// this builder, and BuildImpl uses its Build result in place of sequenceData.
		/// </summary>
		public  Zenletia.Common.AST.SequenceBuilder<TdCollectColumnSequenceData, Miberia.AnsiSql.AST.SqlComma> SequenceDataBuilder => sequenceDataBuilder ?? (sequenceDataBuilder = CreateSequenceBuilder(sequenceData));
		public  Zenletia.Common.AST.Sequence<TdCollectColumnSequenceData, Miberia.AnsiSql.AST.SqlComma> SequenceData {
		    get {
		        return sequenceData;
		    }
		    // Dropping the cached builder makes the assigned sequence the one BuildImpl uses;
		    // otherwise a builder created earlier would still override it.
		    set {
		        sequenceData = value;
		        SetModified();
		        sequenceDataBuilder = null;
		    }
		}
		public  TdCollectColumnAsStatistics AsStatistic {
		    get {
		        return asStatistic.Value;
		    }
		    set {
		        asStatistic.SetValue(value, this);
		    }
		}
		/// <summary>
		/// Returns the builder held in the asStatistic member, creating one through the factory
		/// when needed. GetBuilder receives the field by ref, so the stored state is changed in
		/// place.
		/// </summary>
		public  TBuilder GetAsStatisticBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : TdCollectColumnAsStatistics where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
		    return GetBuilder(factory, ref asStatistic);
		}
		public  void SetAsStatisticBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : TdCollectColumnAsStatistics {
		    asStatistic.SetBuilder(builder, this);
		}
		/// <summary>
		/// The ref lambda lets the proxy read and write this builder's asStatistic field itself
		/// rather than a copy of it.
		/// </summary>
		public  Zenletia.Common.AST.MemberProxy<TdCollectColumnAsStatistics> GetAsStatisticSlot() {
		    return CreateMemberProxy<Builder, TdCollectColumnAsStatistics>(this, builder => ref builder.asStatistic);
		}
        
        /// <summary>
        /// Nested builders are built first and win over plain values. With an origin, the result is
        /// a copy that shares the origin's parentheses and is tagged with CopyTrackerToken; without
        /// one, the node comes from TdEmit together with the collected comments.
        /// </summary>
        protected override TdCollectColumnMultipleData BuildImpl()
        {
	        if (Origin != null)
		        return Origin.Copy( sequenceDataBuilder?.Build() ?? sequenceData
                         , asStatistic.Builder?.Build() ?? asStatistic.Value
		                 , CopyTrackerToken 
		                 );
	        else    
            try
            {
	            return TdEmit.Instance.CollectColumnMultipleData( sequenceDataBuilder?.Build() ?? sequenceData
                                                 , asStatistic.Builder?.Build() ?? asStatistic.Value
		                                         , Comments );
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
    private const long uniqueKey = 639276723623953942;

    [ExcludeFromCodeCoverage]
    private class NodeFactory  : Zenletia.Common.AST.Factory<TdCollectColumnMultipleData, Builder>
    {
        /// <summary>
        /// Builds an error node that carries only a source location, using the constructor that
        /// flags the node as an error.
        /// </summary>
        protected override TdCollectColumnMultipleData CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
        {
            return new TdCollectColumnMultipleData(ref location);
        }
        /// <summary>
        /// Builds an error node from raw atom text.
        /// </summary>
        protected override TdCollectColumnMultipleData CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TdCollectColumnMultipleData(text);
        }
        public override Builder CreateBuilder(TdCollectColumnMultipleData node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate so that a composition container can discover
    /// it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdCollectColumnMultipleData>
    {
        public override long Key { get { return TdCollectColumnMultipleData.uniqueKey; } }
        
        /// <summary>
        /// Writes Lpar, the sequence, Rpar and the optional statistics in slot order; CreateObject
        /// must read them in exactly this order.
        /// </summary>
        protected override void WriteChildren(TdCollectColumnMultipleData node, SerializerContext ctx)
        {
            ctx.Write(node.Lpar);
            Zenletia.Common.AST.SequenceExt.Serialize(node.SequenceData, ctx);
            ctx.Write(node.Rpar);
            node.AsStatistic.Serialize(ctx);
        }

        /// <summary>
        /// The trailing 0 selects the constructor that skips MemberValidation, so deserialized
        /// nodes are rebuilt without the null checks.
        /// </summary>
        protected override TdCollectColumnMultipleData CreateObject(SerializerContext ctx)
        {
            return new TdCollectColumnMultipleData(
                (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read()
                , Zenletia.Common.AST.Sequence<TdCollectColumnSequenceData, Miberia.AnsiSql.AST.SqlComma>.Read(ctx)
                , (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read()
                , Zenletia.Common.AST.Option<TdCollectColumnAsStatistics>.Read(ctx)
                , 0 );
        }
    }
}
}
