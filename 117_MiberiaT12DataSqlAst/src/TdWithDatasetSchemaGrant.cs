/*
 * Defines the syntax node for the Teradata WITH DATASET SCHEMA grant, which is made of three
 * keyword children fixed at construction. The validating constructors reject a null keyword before
 * assigning fields. The error constructors, reached through the nested NodeFactory, leave all
 * three unset. GetSlot, SlotCount and the nested Serializer share the order With, Dataset, Schema.
 * The nested Builder exposes no members, so building without an origin passes only Comments, and
 * Copy and Replace both create new nodes through TdEmit.Instance.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    using Miberia.AnsiSql.AST;

    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    
    /// <summary>
    /// Represents a Teradata WITH DATASET SCHEMA grant.
    /// </summary>
    /// <remarks>
    /// Rule:
    ///     grant : WITH DATASET SCHEMA
    /// </remarks>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Auto-generated.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Auto-generated.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification="Auto-generated.")]
    public class TdWithDatasetSchemaGrant : TdCompound, ISqlGrant
    {
        /// <summary>
        /// The children are readonly, so a grant with different keywords needs a new node.
        /// </summary>
        public readonly SqlKeyword With;
        public readonly TdKeyword Dataset;
        public readonly SqlKeyword Schema;
        public new const string NodeName = "WithDatasetSchemaGrant";

        /// <summary>
        /// Assigned once, by the static constructor.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// MemberValidation runs in the constructor initializer, so a null keyword throws before
        /// base construction. It returns true on success, letting with pass through unchanged.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        internal TdWithDatasetSchemaGrant(SqlKeyword with, TdKeyword dataset, SqlKeyword schema)
            : this(MemberValidation(with, dataset, schema) ? with : null, dataset, schema, 0)
        {
        }

        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword with, TdKeyword dataset, SqlKeyword schema)
        {
            // Only the first null in declaration order is named. For example, with and schema both
            // null gives "With".
            string __memberName = with is null ? "With"
                : dataset is null ? "Dataset"
                : schema is null ? "Schema"
                : null;
            if (!(__memberName is null))
            {
                throw new System.ArgumentNullException(__memberName, "TdWithDatasetSchemaGrant must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns the children without validation, and Serializer.CreateObject calls it directly.
        /// The filler argument only distinguishes it from the validating overload.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TdWithDatasetSchemaGrant(SqlKeyword with, TdKeyword dataset, SqlKeyword schema, int __filler)
            : base(0)
        {
            With = with;
            Dataset = dataset;
            Schema = schema;
            
        }

        /// <summary>
        /// Validates like the three-argument form and also records the source location passed by
        /// reference.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        internal TdWithDatasetSchemaGrant(SqlKeyword with, TdKeyword dataset, SqlKeyword schema, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(with, dataset, schema) ? with : null, dataset, schema)
        {

        }

        /// <summary>
        /// The false flag marks a regular, non-error node.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TdWithDatasetSchemaGrant(ref LocationInfo locationInfo, SqlKeyword with, TdKeyword dataset, SqlKeyword schema)
            : base(ref locationInfo, false)
        {
            With = with;
            Dataset = dataset;
            Schema = schema;
            
        }

        /// <summary>
        /// Lets a derived type supply the error flag; no children are set.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TdWithDatasetSchemaGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text, and all three keywords stay
        /// null.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected internal TdWithDatasetSchemaGrant(Sequence<PlainAtom> text)
            : base(text)
        {
            
        }

        /// <summary>
        /// Passes true as the error flag and leaves every child null; NodeFactory builds
        /// location-only error nodes with it.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected internal TdWithDatasetSchemaGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            
        }

        /// <summary>
        /// Built from a single atom through the base class, with all children left null.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TdWithDatasetSchemaGrant(PlainAtom node)
            : base(node)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Must stay equal to Builder.TypeId.
                return TdConstants.WithDatasetSchemaGrant;
            }
        }

        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is With, 1 is Dataset and 2 is Schema, matching SlotCount and the Serializer
            // order. Any other index throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(With);
                case 1: return slot.Fill(Dataset);
                case 2: return slot.Fill(Schema);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of indexes GetSlot handles.
                return 3;
            }
        }


        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key as this node type's serializer key.
        /// </summary>
        private const long uniqueKey = 639276723623714631L;

        [ExcludeFromCodeCoverage]
        public static new Factory<TdWithDatasetSchemaGrant, Builder> Factory
        {
            get
            {
                // The NodeFactory is created on first access and then reused from the cached
                // field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        public new TdWithDatasetSchemaGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copy takes no replacement arguments, so all three keywords are reused in the new
            // node before it is linked to this one.
            TdWithDatasetSchemaGrant ret = TdEmit.Instance.CreateWithDatasetSchemaGrant(With, Dataset, Schema);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer and a new grant is built from the results; this
            // node is left unchanged.
            return TdEmit.Instance.CreateWithDatasetSchemaGrant(ctx.Apply(With), ctx.Apply(Dataset), ctx.Apply(Schema));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }

        static TdWithDatasetSchemaGrant()
        {
            // Reading the field makes TdLanguageServices' static initialization run first.
            InitToken = TdLanguageServices.InitToken;
        }


        [DebuggerNonUserCode]
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdWithDatasetSchemaGrant, Builder>
        {

            /// <summary>
            /// The error node keeps only the location.
            /// </summary>
            protected override TdWithDatasetSchemaGrant CreateErrorNode(ref LocationInfo location)
            {
                return new TdWithDatasetSchemaGrant(ref location);
            }

            protected override TdWithDatasetSchemaGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdWithDatasetSchemaGrant(text);
            }

            public override Builder CreateBuilder(TdWithDatasetSchemaGrant node)
            {
                return new Builder(node);
            }
        }

        [DebuggerNonUserCode]
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdWithDatasetSchemaGrant>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdWithDatasetSchemaGrant node, SerializerContext ctx)
            {
                // The write order must match the order and casts of the reads in CreateObject.
                ctx.Write(node.With);
                ctx.Write(node.Dataset);
                ctx.Write(node.Schema);
                
            }

            protected override TdWithDatasetSchemaGrant CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so values read from the stream are stored
                // without null checks.
                return new TdWithDatasetSchemaGrant((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Auto-generated.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Auto-generated.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification="Auto-generated.")]
        [DebuggerNonUserCode]
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdWithDatasetSchemaGrant>
        {
            /// <summary>
            /// There are no members to seed from the origin; the origin is kept only for BuildImpl.
            /// </summary>
            public Builder(TdWithDatasetSchemaGrant origin = null)
                : base(origin)
            {
                
            }


            public override int TypeId
            {
                get
                {
                    return TdConstants.WithDatasetSchemaGrant;
                }
            }

            protected override TdWithDatasetSchemaGrant BuildImpl()
            {
                // With an origin, the builder holds nothing that could differ, so it returns an
                // identical copy tracked through CopyTrackerToken.
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only Comments is passed, because the builder holds none
                    // of the keywords.
                    return TdEmit.Instance.WithDatasetSchemaGrant(Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // A null-argument failure from construction is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
