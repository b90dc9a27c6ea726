/*
 * Defines the syntax node for the Teradata ZONE OVERRIDE grant in object creation, holding its
 * ZONE and OVERRIDE keywords as two readonly children. The validating constructors reject a null
 * keyword before the fields are assigned. The error constructors used by the nested NodeFactory
 * leave both children unset. GetSlot, SlotCount and the nested Serializer share the order Zone,
 * Override, and Copy, Replace and the member-less Builder create new nodes through TdEmit.Instance
 * instead of changing this one.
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
    /// Represents a Teradata Zone Override grant in object creation.
    /// </summary>
    /// <remarks>
    /// Rule:
    ///     grant : ZONE OVERRIDE
    /// </remarks>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Auto-generated.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Auto-generated.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification="Auto-generated.")]
    public class TdZoneOverrideGrant : TdCompound, ISqlGrant
    {
        /// <summary>
        /// The children are readonly, so a grant with different keywords needs a new node.
        /// </summary>
        public readonly SqlKeyword Zone;
        public readonly TdKeyword Override;
        public new const string NodeName = "ZoneOverrideGrant";

        /// <summary>
        /// Assigned once, by the static constructor.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// The @ prefix lets the C# keyword override serve as a parameter name. MemberValidation
        /// runs in the initializer and throws before base construction if either keyword is null.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        internal TdZoneOverrideGrant(SqlKeyword zone, TdKeyword @override)
            : this(MemberValidation(zone, @override) ? zone : null, @override, 0)
        {
        }

        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword zone, TdKeyword @override)
        {
            // Zone is checked first, so both null reports "Zone", and only @override null reports
            // "Override".
            string __memberName = zone is null ? "Zone"
                : @override is null ? "Override"
                : null;
            if (!(__memberName is null))
            {
                throw new System.ArgumentNullException(__memberName, "TdZoneOverrideGrant must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns without validation, and Serializer.CreateObject calls it directly. The filler
        /// argument only separates this signature from the validating one.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TdZoneOverrideGrant(SqlKeyword zone, TdKeyword @override, int __filler)
            : base(0)
        {
            Zone = zone;
            Override = @override;
            
        }

        /// <summary>
        /// Same validation as the two-argument form, plus the source location passed by reference.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        internal TdZoneOverrideGrant(SqlKeyword zone, TdKeyword @override, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(zone, @override) ? zone : null, @override)
        {

        }

        /// <summary>
        /// The false flag marks a regular, non-error node.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TdZoneOverrideGrant(ref LocationInfo locationInfo, SqlKeyword zone, TdKeyword @override)
            : base(ref locationInfo, false)
        {
            Zone = zone;
            Override = @override;
            
        }

        /// <summary>
        /// Lets a derived type choose the error flag; neither child is set.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TdZoneOverrideGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text, and Zone and Override stay
        /// null.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected internal TdZoneOverrideGrant(Sequence<PlainAtom> text)
            : base(text)
        {
            
        }

        /// <summary>
        /// Always passes true as the error flag and leaves both children null; used by NodeFactory
        /// for location-only error nodes.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected internal TdZoneOverrideGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            
        }

        /// <summary>
        /// Built from a single atom through the base class, with both children left null.
        /// </summary>
        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected TdZoneOverrideGrant(PlainAtom node)
            : base(node)
        {
            
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Must stay equal to Builder.TypeId.
                return TdConstants.ZoneOverrideGrant;
            }
        }

        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Zone and 1 is Override, matching SlotCount's 2 and the Serializer order.
            // Index 2 or any other value throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Zone);
                case 1: return slot.Fill(Override);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of indexes GetSlot handles.
                return 2;
            }
        }


        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key as this node type's serializer key.
        /// </summary>
        private const long uniqueKey = 639276723623715665L;

        [ExcludeFromCodeCoverage]
        public static new Factory<TdZoneOverrideGrant, Builder> Factory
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
        public new TdZoneOverrideGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Both keywords are reused as they are, since Copy accepts no replacements. The new
            // node is then linked to this one.
            TdZoneOverrideGrant ret = TdEmit.Instance.CreateZoneOverrideGrant(Zone, Override);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [DebuggerStepThrough]
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the grant from the replacer's result for each child, leaving this node
            // unchanged.
            return TdEmit.Instance.CreateZoneOverrideGrant(ctx.Apply(Zone), ctx.Apply(Override));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }

        static TdZoneOverrideGrant()
        {
            // Reading the field makes TdLanguageServices' static initialization run first.
            InitToken = TdLanguageServices.InitToken;
        }


        [DebuggerNonUserCode]
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdZoneOverrideGrant, Builder>
        {

            /// <summary>
            /// The error node keeps the location but has no children.
            /// </summary>
            protected override TdZoneOverrideGrant CreateErrorNode(ref LocationInfo location)
            {
                return new TdZoneOverrideGrant(ref location);
            }

            protected override TdZoneOverrideGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdZoneOverrideGrant(text);
            }

            public override Builder CreateBuilder(TdZoneOverrideGrant node)
            {
                return new Builder(node);
            }
        }

        [DebuggerNonUserCode]
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdZoneOverrideGrant>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdZoneOverrideGrant node, SerializerContext ctx)
            {
                // Zone is written before Override, and CreateObject reads them back in that order
                // with matching casts.
                ctx.Write(node.Zone);
                ctx.Write(node.Override);
                
            }

            protected override TdZoneOverrideGrant CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so values read from the stream are stored
                // without null checks.
                return new TdZoneOverrideGrant((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), 0);
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Auto-generated.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Auto-generated.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode", Justification="Auto-generated.")]
        [DebuggerNonUserCode]
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdZoneOverrideGrant>
        {
            /// <summary>
            /// There are no members to seed; the origin is kept only for BuildImpl.
            /// </summary>
            public Builder(TdZoneOverrideGrant origin = null)
                : base(origin)
            {
                
            }


            public override int TypeId
            {
                get
                {
                    return TdConstants.ZoneOverrideGrant;
                }
            }

            protected override TdZoneOverrideGrant BuildImpl()
            {
                // With an origin, the builder holds nothing that could differ, so it returns an
                // identical copy tracked through CopyTrackerToken.
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only Comments is passed, because the builder holds
                    // neither keyword.
                    return TdEmit.Instance.ZoneOverrideGrant(Comments);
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
