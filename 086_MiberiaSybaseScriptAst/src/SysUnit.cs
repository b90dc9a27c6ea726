/*
 * Represents the top node of a Sybase script: a unit holding one ordered sequence of T-SQL
 * batches, on top of the Transact unit base type. The validating constructors reject a null batch
 * sequence, while the constructor with an extra int skips that check and is the one
 * deserialization uses. Error nodes come from the nested factory through the location or raw-text
 * constructors. Copy, Replace and the nested Builder all create units through SysEmit.CreateUnit
 * or SysEmit.Unit, so the empty-sequence location handling there applies on each of these paths.
 */
using System;
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.Serialization;

namespace Miberia.Sybase.Script.Ast
{
    using Zenletia.Common;


    public class SysUnit : Miberia.Transact.Script.Ast.TSqlsUnit
    {
        public const string NodeName = "Unit";

        /// <summary>
        /// Each constructor reads this field, and the static constructor fills it from
        /// SysLanguageServices.InitToken, so that type's initialization runs before any SysUnit
        /// node exists.
        /// </summary>
        static readonly Nil InitToken;

        /// <summary>
        /// Validation runs inside the constructor initializer through the conditional, so a null
        /// sequence throws before the base constructor is reached; on success the call goes on to
        /// the int overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SysUnit(Zenletia.Common.AST.Sequence<Miberia.Transact.Script.Ast.TSqlsBatch> batches)
            : this(
                  MemberValidation(batches) ? batches : null, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Zenletia.Common.AST.Sequence<Miberia.Transact.Script.Ast.TSqlsBatch> batches)
        {
            // Null is the only rejected value; an empty sequence passes.
            if (batches == null)
            {
                throw new ArgumentNullException("Batches", "SysUnit must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only selects this overload and its value is ignored; no null check
        /// runs here, so callers such as the serializer must pass a real sequence.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SysUnit(Zenletia.Common.AST.Sequence<Miberia.Transact.Script.Ast.TSqlsBatch> batches, int __filler)
            : base( batches, 0)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SysUnit(
            Zenletia.Common.AST.Sequence<Miberia.Transact.Script.Ast.TSqlsBatch> batches,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(batches) ? batches : null)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SysUnit(
            ref LocationInfo locationInfo,
            Zenletia.Common.AST.Sequence<Miberia.Transact.Script.Ast.TSqlsBatch> batches)
            : base(ref locationInfo,  batches)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SysUnit(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SysUnit(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// This location-only constructor always marks the node as an error, because it passes true
        /// to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SysUnit(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SysUnit(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SysConstants.Unit;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the only child slot, matching SlotCount of 1; any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0: return Batches.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }


        static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SysUnit, Builder> Factory
        {
            // The factory is created on first access and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Error nodes made here come either from a location, marked as an error, or from a
        /// sequence of plain atoms; CreateBuilder starts a Builder that copies the node's batches.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SysUnit, Builder>
        {
            protected override SysUnit CreateErrorNode(ref LocationInfo location)
            {
                return new SysUnit(ref location);
            }

            protected override SysUnit CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SysUnit(text);
            }

            public override Builder CreateBuilder(SysUnit node)
            {
                return new Builder(node);
            }
        }

        const long uniqueKey = 639276723934886012;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate with uniqueKey as its Key; it writes only
        /// the batch sequence and reads it back through the int overload, which does no check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SysUnit>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SysUnit node, SerializerContext ctx)
            {
               node.Batches.Serialize(ctx);
            }

            protected override SysUnit CreateObject(SerializerContext ctx)
            {
                return new SysUnit(
                    Sequence<Miberia.Transact.Script.Ast.TSqlsBatch>.Read(ctx), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SysUnit Copy(
            Zenletia.Common.AST.Sequence<Miberia.Transact.Script.Ast.TSqlsBatch> batches = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current batches, so Copy cannot clear them; for example,
            // Copy() gives a new unit over the same sequence. CreateUnit still applies its
            // empty-sequence location rule, and TrackCopy links the new node to this one with the
            // optional token source.
            var emit = SysEmit.Instance;
            var result = emit.CreateUnit(
                batches ?? this.Batches);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            var emit = SysEmit.Instance;
            // The replacer context is applied to the batch sequence, and a new unit is built from
            // the result every time.
            return emit.CreateUnit(
                ctx.Apply(this.Batches));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return SysLanguageServices.Instance; }
        }

        static SysUnit()
        {
            // This reads SysLanguageServices.InitToken once, when SysUnit is first initialized.
            InitToken = SysLanguageServices.InitToken;
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SysUnit>
        {
            public Builder(SysUnit origin = null)
                : base(origin)
            {
                // Starting from an existing node copies its batches, so an unchanged builder
                // rebuilds the same sequence.
                if (origin != null)
                {
                    this.batches = origin.Batches;
                }
            }

            public override Int32 TypeId
            {
                get { return SysConstants.Unit; }
            }

            Sequence<Miberia.Transact.Script.Ast.TSqlsBatch> batches;
            public SequenceBuilder<Miberia.Transact.Script.Ast.TSqlsBatch> BatchesBuilder
            {
                // The sequence builder is created lazily from the current batches, and edits made
                // through it take precedence over batches when building.
                get { return batchesBuilder ?? (batchesBuilder = this.CreateSequenceBuilder(batches)); }
            }

            public Sequence<Miberia.Transact.Script.Ast.TSqlsBatch> Batches
            {
                get { return batches; }
                set
                {
                    batches = value;
                    SetModified();
                    // Dropping the sequence builder lets the newly assigned value win; otherwise
                    // earlier builder edits would override this assignment.
                    batchesBuilder = null;
                }
            }

            SequenceBuilder<Miberia.Transact.Script.Ast.TSqlsBatch> batchesBuilder;
    
            protected override SysUnit BuildImpl()
            {
                // With an origin, building goes through Copy, so null batches fall back to the
                // origin's own. Without one, Unit turns null into an empty sequence, so a builder
                // with nothing set yields an empty unit. Any ArgumentNullException raised while
                // creating the unit is rethrown through GetMissingMemberException.
                if (Origin != null)
                {
                    return Origin.Copy(
                      batchesBuilder?.Build() ?? batches,
                      CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        var emit = SysEmit.Instance;
                        return emit.Unit(
                            batchesBuilder?.Build() ?? batches);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw base.GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
