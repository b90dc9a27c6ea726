/*
 * Root node of a T-SQL script tree, holding its batches. Ordinary nodes come from
 * TSqlsEmit.CreateUnit, which reaches the validating constructors. NodeFactory builds error nodes
 * either from a location or from raw atom text. The one child slot exposes Batches to generic
 * traversal, and Copy, Replace and Builder all rebuild through CreateUnit, so an edit yields a new
 * node. The exported Serializer writes the batches and reads them back through the constructor
 * that skips validation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;
using Miberia.Transact.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Nil = Zenletia.Common.Nil;
using Option = Zenletia.Common.AST.Option;

namespace Miberia.Transact.Script.Ast
{
    public class TSqlsUnit : TSqlsCompound, IScriptUnit
    {
        public readonly Sequence<TSqlsBatch> Batches;

        public const string NodeName = "Unit";

        public IEnumerable<IScriptStat> GetStatements()
        {
            // Flattens lazily in batch order; for example, batches of 2 and 3 statements produce 5
            // statements, first-batch statements first.
            return Batches.SelectMany(batch => batch.Statements);
        }

        #region Private Constructors for Factory

        [ExcludeFromCodeCoverage]
        internal TSqlsUnit(Sequence<TSqlsBatch> batches)
            : this(MemberValidation(batches) ? batches : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<TSqlsBatch> batches)
        {
            string error = null;
            // The cast to object forces a reference comparison, so an overloaded == on Sequence
            // has no effect here.
            if ((object)batches == null)
            {
                error = "Batches";
            }
            if (error != null)
            {
                // Names "Batches" as the parameter; Builder.BuildImpl catches
                // ArgumentNullException and converts it with GetMissingMemberException.
                throw new ArgumentNullException(error, 
                    "TSqlsUnit must not contain null members.");                    
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlsUnit(Sequence<TSqlsBatch> batches, int __filler)
            : base(0)
        {
            this.Batches = batches;
        }


        [ExcludeFromCodeCoverage]
        internal TSqlsUnit(Sequence<TSqlsBatch> batches, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(batches) ? batches : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlsUnit(ref LocationInfo locationInfo, Sequence<TSqlsBatch> batches)
            : base(ref locationInfo, false)
        {
            this.Batches = batches;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlsUnit(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlsUnit(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node built from a location only; Batches stays unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlsUnit(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlsUnit(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlsConstants.Unit;} }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the only valid index, matching SlotCount of 1; any other index throws
            // ArgumentException.
            if (index == 0)
            {
                return Batches.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlsUnit, TSqlsUnit.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlsUnit, Builder>
        {
            protected override TSqlsUnit CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlsUnit(ref location);
            }
            protected override TSqlsUnit CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlsUnit(text);
            }
            public override Builder CreateBuilder(TSqlsUnit node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public TSqlsUnit Copy(Sequence<TSqlsBatch> batches = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null batches keep this node's batches, while an empty sequence replaces them;
            // TrackCopy then ties the copy to this node through the token source.
            var copy = TSqlsEmit.Instance.CreateUnit(batches ?? Batches);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Replacement maps the batches through the context and rebuilds by way of CreateUnit.
            return TSqlsEmit.Instance.CreateUnit(ctx.Apply(Batches));
        }

        #region Serialization
        /// <summary>
        /// Key by which the Serializer is identified.
        /// </summary>
        const long uniqueKey = 639276723910459029L;

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlsUnit>
        {
            [ExcludeFromCodeCoverage]
            public override long Key { get { return TSqlsUnit.uniqueKey; } }

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(TSqlsUnit node, SerializerContext ctx)
            {
                node.Batches.Serialize(ctx);
            }

            [ExcludeFromCodeCoverage]
            protected override TSqlsUnit CreateObject(SerializerContext ctx)
            {
                // Reads the batches written by WriteChildren and uses the constructor that skips
                // validation.
                return new TSqlsUnit(Sequence<TSqlsBatch>.Read(ctx), 0);
            }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlsUnit>
        {
            Sequence<TSqlsBatch> batches;
            SequenceBuilder<TSqlsBatch> batchesBuilder;

            public Builder(TSqlsUnit origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.batches = origin.Batches;
                }
            }

            public override int TypeId { get { return TSqlsConstants.Unit; } }

            #region Public Fields
            public SequenceBuilder<TSqlsBatch> BatchesBuilder
            {
                get
                {
                    // Created on first use from the current batches and cached until the Batches
                    // setter clears it.
                    return batchesBuilder ?? (batchesBuilder = CreateSequenceBuilder(batches));
                }
            }

            public Sequence<TSqlsBatch> Batches
            {
                get { return batches; }
                set
                {
                    batches = value;
                    SetModified();
                    // Dropping the builder makes the assigned value win in BuildImpl, because
                    // BuildImpl prefers batchesBuilder when one exists.
                    batchesBuilder = null;
                }
            }
            #endregion

            protected override TSqlsUnit BuildImpl()
            {
                // With an origin, the build goes through Copy so the copy tracking token carries
                // over; a null result for batches there means the origin's batches are kept.
                if (Origin != null)
                {
                    return Origin.Copy(
                     batches: batchesBuilder?.Build() ?? batches,
                     trackerTokenSource: CopyTrackerToken
                     );
                }
                try
                {
                    // Without an origin, Unit turns null batches into the empty sequence before
                    // CreateUnit runs.
                    return TSqlsEmit.Instance.Unit(
                     batches: batchesBuilder?.Build() ?? batches
                     );
                }
                catch (ArgumentNullException exn)
                {
                    throw GetMissingMemberException(exn);
                }
            }
        }
    }
}
