/*
 * Models a PARTITION BY SYSTEM clause as an immutable syntax-tree node with three keyword tokens
 * and one child. That child is held in a Choice and is either an individual-hash-partitions list
 * or a hash-partitions-by-quantity clause. The validating constructors throw on the first null
 * token or on a choice with a null value, while the protected constructors used by deserialization
 * and error nodes skip the check. GetSlot and SlotCount expose the four children in source order,
 * and the Serializer writes the tokens and then lets the Choice serialize itself. The Builder
 * edits only the choice, either directly or through a choice builder whose result wins at build
 * time.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraSystemPartitioning : OraTablePartitioningClause
    {
        public readonly OraKeyword Partition;
        public readonly SqlKeyword By;
        /// <summary>
        /// Inside this class the simple name System refers to this field, not to the System
        /// namespace; for example, nameof(System) yields "System" from the field.
        /// </summary>
        public readonly SqlKeyword System;
        /// <summary>
        /// A Choice holds one of the two alternatives; MemberValidation treats a null Value as a
        /// missing member.
        /// </summary>
        public readonly Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> IndividualHashPartitionsOrHashPartitionsByQuantity;
        public const string NodeName = "SystemPartitioning";
        /// <summary>
        /// Filled on first access by the Factory property and reused after that.
        /// </summary>
        private static OraSystemPartitioning.NodeFactory factory = null;
        /// <summary>
        /// Identifies this node type to the serialization layer through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723778858924L;

        /// <summary>
        /// Validation runs in the chained-constructor argument, so a null member throws before base
        /// construction. It always returns true, so partition passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSystemPartitioning(OraKeyword partition, SqlKeyword by, SqlKeyword system, Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantity)
          : this(OraSystemPartitioning.MemberValidation(partition, by, system, individualHashPartitionsOrHashPartitionsByQuantity) ? partition : null, by, system, individualHashPartitionsOrHashPartitionsByQuantity, 0)
        {
        }

        /// <summary>
        /// Checks in source order and reports the first missing member; for the choice only Value
        /// is tested. For example, a null By together with an empty choice reports "By", while an
        /// empty choice alone reports IndividualHashPartitionsOrHashPartitionsByQuantity.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword partition, SqlKeyword by, SqlKeyword system, Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantity)
        {
            string str = partition == null ? nameof (Partition) : (by == null ? nameof (By) : (system == null ? nameof (System) : (individualHashPartitionsOrHashPartitionsByQuantity.Value == null ? nameof (IndividualHashPartitionsOrHashPartitionsByQuantity) : null)));
            if (str != null)
                throw new ArgumentNullException(str, "OraSystemPartitioning must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler only separates this non-validating constructor's signature from the internal
        /// validating one; the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSystemPartitioning(OraKeyword partition, SqlKeyword by, SqlKeyword system, Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantity, int __filler)
          : base(0)
        {
            this.Partition = partition;
            this.By = by;
            this.System = system;
            this.IndividualHashPartitionsOrHashPartitionsByQuantity = individualHashPartitionsOrHashPartitionsByQuantity;
        }

        /// <summary>
        /// Same validation as the first internal constructor, with source location info added.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraSystemPartitioning(OraKeyword partition, SqlKeyword by, SqlKeyword system, Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantity, ref LocationInfo locationInfo)
          : this(ref locationInfo, OraSystemPartitioning.MemberValidation(partition, by, system, individualHashPartitionsOrHashPartitionsByQuantity) ? partition : null, by, system, individualHashPartitionsOrHashPartitionsByQuantity)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraSystemPartitioning(
          ref LocationInfo locationInfo,
          OraKeyword partition,
          SqlKeyword by,
          SqlKeyword system,
          Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantity)
          : base(ref locationInfo, false)
        {
            this.Partition = partition;
            this.By = by;
            this.System = system;
            this.IndividualHashPartitionsOrHashPartitionsByQuantity = individualHashPartitionsOrHashPartitionsByQuantity;
        }

        /// <summary>
        /// With isError true this is an error placeholder: the tokens stay null and the choice
        /// keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSystemPartitioning(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraSystemPartitioning(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Always an error node; NodeFactory uses it when only a location is known.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraSystemPartitioning(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraSystemPartitioning(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.SystemPartitioning;
            }
        }

        /// <summary>
        /// Slot 3 is filled by the Choice itself from whichever alternative it holds, while the
        /// tokens are filled as atoms. Any index above 3 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom) this.Partition);
                case 1:
                    return slot.Fill((Atom) this.By);
                case 2:
                    return slot.Fill((Atom) this.System);
                case 3:
                    return this.IndividualHashPartitionsOrHashPartitionsByQuantity.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases handled in GetSlot.
                return 4;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraSystemPartitioning, OraSystemPartitioning.Builder> Factory
        {
            get
            {
                return OraSystemPartitioning.factory ?? (OraSystemPartitioning.factory = new OraSystemPartitioning.NodeFactory());
            }
        }

        /// <summary>
        /// A choice whose Kind is None, such as the default argument, means keep the current child;
        /// any other choice replaces it. The three tokens are always reused, and TrackCopy links
        /// the result to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSystemPartitioning Copy(Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantity = default(Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraSystemPartitioning tgt = OraEmit.Instance.CreateSystemPartitioning(this.Partition, this.By, this.System, individualHashPartitionsOrHashPartitionsByQuantity.Kind == ChoiceKind.None ? this.IndividualHashPartitionsOrHashPartitionsByQuantity : individualHashPartitionsOrHashPartitionsByQuantity);
            this.TrackCopy(tgt, trackerTokenSource);
            return tgt;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member, including the choice through the two-type Apply overload, goes through
            // the replacer context, and a new node is built from the results.
            return OraEmit.Instance.CreateSystemPartitioning(ctx.Apply<OraKeyword>(this.Partition), ctx.Apply<SqlKeyword>(this.By), ctx.Apply<SqlKeyword>(this.System), ctx.Apply<OraIndividualHashPartitions, OraHashPartitionByQuantity>(this.IndividualHashPartitionsOrHashPartitionsByQuantity));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraSystemPartitioning, OraSystemPartitioning.Builder>
        {
            protected override OraSystemPartitioning CreateErrorNode(ref LocationInfo location)
            {
                return new OraSystemPartitioning(ref location);
            }

            protected override OraSystemPartitioning CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraSystemPartitioning(text);
            }

            public override OraSystemPartitioning.Builder CreateBuilder(
              OraSystemPartitioning node)
            {
                return new OraSystemPartitioning.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraSystemPartitioning>
        {
            public override long Key
            {
                get
                {
                    return OraSystemPartitioning.uniqueKey;
                }
            }

            protected override void WriteChildren(
              OraSystemPartitioning node,
              SerializerContext ctx)
            {
                ctx.Write<OraKeyword>(node.Partition);
                ctx.Write<SqlKeyword>(node.By);
                ctx.Write<SqlKeyword>(node.System);
                // The choice serializes itself after the three tokens, and CreateObject reads in
                // the same order using Choice.Read, so both must change together.
                node.IndividualHashPartitionsOrHashPartitionsByQuantity.Serialize(ctx);
            }

            protected override OraSystemPartitioning CreateObject(
              SerializerContext ctx)
            {
                // Uses the non-validating constructor, so the deserialized members are taken as
                // read.
                return new OraSystemPartitioning((OraKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraSystemPartitioning>
        {
            /// <summary>
            /// The plain value is kept in step with the builder below: setting it drops that
            /// builder, and building through the builder writes the result back here.
            /// </summary>
            private Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantity;
            /// <summary>
            /// Null until first requested through the
            /// IndividualHashPartitionsOrHashPartitionsByQuantityBuilder property.
            /// </summary>
            private ChoiceBuilder<OraIndividualHashPartitions, OraHashPartitionByQuantity> individualHashPartitionsOrHashPartitionsByQuantityBuilder;

            public Builder(OraSystemPartitioning origin = null)
              : base(origin)
            {
                if (origin == null)
                    return;
                this.individualHashPartitionsOrHashPartitionsByQuantity = origin.IndividualHashPartitionsOrHashPartitionsByQuantity;
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.SystemPartitioning;
                }
            }

            public ChoiceBuilder<OraIndividualHashPartitions, OraHashPartitionByQuantity> IndividualHashPartitionsOrHashPartitionsByQuantityBuilder
            {
                get
                {
                    // Seeded from the choice value held at the time of first access; a later
                    // assignment through the setter discards this builder.
                    return this.individualHashPartitionsOrHashPartitionsByQuantityBuilder ?? (this.individualHashPartitionsOrHashPartitionsByQuantityBuilder = this.CreateChoiceBuilder<OraIndividualHashPartitions, OraHashPartitionByQuantity>(this.individualHashPartitionsOrHashPartitionsByQuantity));
                }
            }

            public Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> IndividualHashPartitionsOrHashPartitionsByQuantity
            {
                get
                {
                    return this.individualHashPartitionsOrHashPartitionsByQuantity;
                }
                set
                {
                    // A choice with a null value is rejected only when there is no origin. With an
                    // origin it is stored, and BuildImpl passes it to Copy, where a choice whose
                    // Kind is None keeps the origin's child.
                    if (this.Origin == null && value.Value == null)
                        throw new ArgumentNullException(nameof (value), "IndividualHashPartitionsOrHashPartitionsByQuantity value can't be null.");
                    this.individualHashPartitionsOrHashPartitionsByQuantity = value;
                    this.SetModified();
                    // Dropping the builder lets the new value take effect; otherwise BuildImpl
                    // would build from the stale builder and overwrite this value.
                    this.individualHashPartitionsOrHashPartitionsByQuantityBuilder = null;
                }
            }
            protected override OraSystemPartitioning BuildImpl()
            {
                if (this.Origin != null)
                {
                    OraSystemPartitioning origin = this.Origin;
                    Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> hashPartitionByQuantity;
                    // A pending choice builder takes precedence, and its result is also stored
                    // back in the field so later reads of the property see it.
                    if (this.individualHashPartitionsOrHashPartitionsByQuantityBuilder != null)
                        hashPartitionByQuantity = this.individualHashPartitionsOrHashPartitionsByQuantity = ((BaseBuilder<Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity>>) this.individualHashPartitionsOrHashPartitionsByQuantityBuilder).Build();
                    else
                        hashPartitionByQuantity = this.individualHashPartitionsOrHashPartitionsByQuantity;
                    return origin.Copy(hashPartitionByQuantity, this.CopyTrackerToken);
                }

                try
                {
                    OraEmit instance = OraEmit.Instance;
                    Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity> quantities;
                    if (this.individualHashPartitionsOrHashPartitionsByQuantityBuilder != null)
                        quantities = this.individualHashPartitionsOrHashPartitionsByQuantity = ((BaseBuilder<Choice<OraIndividualHashPartitions, OraHashPartitionByQuantity>>) this.individualHashPartitionsOrHashPartitionsByQuantityBuilder).Build();
                    else
                        quantities = this.individualHashPartitionsOrHashPartitionsByQuantity;
                    // Without an origin only the choice and the comments are passed to OraEmit to
                    // create the node.
                    return instance.SystemPartitioning(quantities, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null argument raised during creation becomes the builder's missing-member
                    // exception, for example when the choice was never set.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
