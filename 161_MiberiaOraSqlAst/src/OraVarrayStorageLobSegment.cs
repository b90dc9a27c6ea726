/*
 * Models a varray storage LOB segment as an immutable syntax node: an optional segment name in
 * slot 0 and required LOB storage parameters in slot 1. The internal constructors reject a null
 * parameters child. The protected filler constructor does not, and deserialization uses it. Copy
 * and Replace produce new nodes through OraEmit. The nested Builder is seeded from an existing
 * node and either copies that Origin or requests a new node, turning null-argument failures into
 * missing-member errors. The serializer writes and reads the two children in slot order.
 */
using System;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
	/// <remarks>
	/// <code>
	/// OraVarrayStorageLobSegment : AstCompound
	/// 	SegmentName.Optional: AstCompound -&gt; SqlName
	/// 	LobStorageParameters.Required: AstCompound -&gt; OraLobStorageParameters  /* Required */
	/// </code>
	/// </remarks>
	public class OraVarrayStorageLobSegment : OraCompound
	{
		#region Public Members

		/// <summary>
		/// Optional, slot 0. Empty when no segment name was given.
		/// </summary>
		public readonly Option<Miberia.AnsiSql.AST.SqlName> SegmentName;

		/// <summary>
		/// Required, slot 1. It is null only on error nodes or on nodes from the unchecked filler
		/// constructor.
		/// </summary>
		public readonly OraLobStorageParameters LobStorageParameters;

		public const string NodeName = "VarrayStorageLobSegment";

        /// <summary>
        /// Only one member is required, so the reported parameter name is always
        /// "LobStorageParameters".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraLobStorageParameters lobStorageParameters)
        {
            string nullMember = (lobStorageParameters is null ? "LobStorageParameters" : null);
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "OraVarrayStorageLobSegment must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Validation happens in the argument list, so the default arm is never reached. It either
        /// returns segmentName or throws first.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraVarrayStorageLobSegment(Option<Miberia.AnsiSql.AST.SqlName> segmentName, OraLobStorageParameters lobStorageParameters) : this(MemberValidation(lobStorageParameters) ? segmentName : default, lobStorageParameters, 0) { }

        /// <summary>
        /// Location-keeping variant with the same check. The location is put first in the chained
        /// call to keep the signatures distinct.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraVarrayStorageLobSegment(Option<Miberia.AnsiSql.AST.SqlName> segmentName, OraLobStorageParameters lobStorageParameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lobStorageParameters) ? segmentName : default, lobStorageParameters) { }

        /// <summary>
        /// The int only distinguishes this signature. It assigns without checks, and the serializer
        /// relies on it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraVarrayStorageLobSegment(Option<Miberia.AnsiSql.AST.SqlName> segmentName, OraLobStorageParameters lobStorageParameters, int __filler)
            : base(0)
        {
            this.SegmentName = segmentName;
            this.LobStorageParameters = lobStorageParameters;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraVarrayStorageLobSegment(ref LocationInfo locationInfo, Option<Miberia.AnsiSql.AST.SqlName> segmentName, OraLobStorageParameters lobStorageParameters)
            : base(ref locationInfo, false)
        {
            this.SegmentName = segmentName;
            this.LobStorageParameters = lobStorageParameters;
        }

        /// <summary>
        /// Assigns no members, so SegmentName stays empty and LobStorageParameters stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraVarrayStorageLobSegment(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraVarrayStorageLobSegment(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only error node with its error flag always set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraVarrayStorageLobSegment(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraVarrayStorageLobSegment(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.VarrayStorageLobSegment; } }

        /// <summary>
        /// Index 0 fills through the Option, index 1 fills directly, and anything else throws. This
        /// must agree with SlotCount 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return this.SegmentName.Fill(ref slot);
            }
            if (index == 1)
            {
                return slot.Fill(this.LobStorageParameters);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// The factory is created on first access and cached in the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraVarrayStorageLobSegment, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Null for either argument keeps the current value. This means LobStorageParameters can be
        /// replaced but never cleared here, while an empty Option does clear SegmentName.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraVarrayStorageLobSegment Copy(
            Option<Miberia.AnsiSql.AST.SqlName>? segmentName = default(Option<Miberia.AnsiSql.AST.SqlName>?),
            OraLobStorageParameters lobStorageParameters = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateVarrayStorageLobSegment(segmentName.HasValue ? segmentName.Value : SegmentName, lobStorageParameters ?? LobStorageParameters);
            // Associates the copy with this node using the given token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through ctx in slot order to form the replacement node.
            return OraEmit.Instance.CreateVarrayStorageLobSegment(ctx.Apply(SegmentName), ctx.Apply(LobStorageParameters));
        }

        #endregion Public Members

        #region Private Members

        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer Key.
        /// </summary>
        private const long uniqueKey = 639276723778419720L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraVarrayStorageLobSegment, Builder>
        {
            protected override OraVarrayStorageLobSegment CreateErrorNode(ref LocationInfo location)
            {
                return new OraVarrayStorageLobSegment(ref location);
            }
            protected override OraVarrayStorageLobSegment CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraVarrayStorageLobSegment(text);
            }

            public override Builder CreateBuilder(OraVarrayStorageLobSegment node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export( typeof( ISerializerDelegate ) )]
        internal class Serializer : CompoundSerializer<OraVarrayStorageLobSegment>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Optional name first, then parameters. CreateObject must read in this same order.
            /// </summary>
            protected override void WriteChildren(OraVarrayStorageLobSegment node, SerializerContext ctx)
            {
                node.SegmentName.Serialize(ctx);
                ctx.Write(node.LobStorageParameters);
            }

            protected override OraVarrayStorageLobSegment CreateObject(SerializerContext ctx)
            {
                // Mirrors the write order and uses the unchecked filler constructor.
                return new OraVarrayStorageLobSegment(Option<Miberia.AnsiSql.AST.SqlName>.Read(ctx), (OraLobStorageParameters)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraVarrayStorageLobSegment>
        {
            /// <summary>
            /// LobStorageParameters is copied unconditionally because it is required, while
            /// SegmentName is copied only when present.
            /// </summary>
            public Builder(OraVarrayStorageLobSegment origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.SegmentName.HasValue)
                    {
                        this.segmentName.Value = origin.SegmentName.Value;
                    }
                    this.lobStorageParameters.Value = origin.LobStorageParameters;
                }
            }

            public override int TypeId { get { return OraConstants.VarrayStorageLobSegment; } }

            public Miberia.AnsiSql.AST.SqlName SegmentName // SegmentName
            {
                get
                {
                    return this.segmentName.Value;
                }

                set
                {
                    this.segmentName.SetValue(value, this);
                }
            }

            public TBuilder GetSegmentNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref segmentName);
            }

            public void SetSegmentNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName
            {
                this.segmentName.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetSegmentNameSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, builder => ref builder.segmentName);
            }

            /// <summary>
            /// Unlike SegmentName, this setter rejects null immediately instead of failing later at
            /// build time.
            /// </summary>
            public OraLobStorageParameters LobStorageParameters // LobStorageParameters
            {
                get
                {
                    return this.lobStorageParameters.Value;
                }

                set
                {
                    this.lobStorageParameters.SetValue(value ?? throw new ArgumentNullException("value", "LobStorageParameters value can't be null."), this);
                }
            }

            /// <summary>
            /// When a builder is installed here, GetValue in BuildImpl returns the member's value.
            /// </summary>
            public TBuilder GetLobStorageParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraLobStorageParameters where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<OraLobStorageParameters, TNode, TBuilder>(factory, ref lobStorageParameters);
            }

            public OraLobStorageParameters.Builder GetLobStorageParametersBuilder()
            {
                return GetLobStorageParametersBuilder<OraLobStorageParameters, OraLobStorageParameters.Builder>(OraLobStorageParameters.Factory);
            }

            public void SetLobStorageParametersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraLobStorageParameters
            {
                this.lobStorageParameters.SetBuilder(builder, this);
            }

            /// <summary>
            /// By-ref access lets the proxy edit this builder's field directly.
            /// </summary>
            public MemberProxy<OraLobStorageParameters> GetLobStorageParametersSlot()
            {
                return CreateMemberProxy<Builder, OraLobStorageParameters>(this, builder => ref builder.lobStorageParameters);
            }

            /// <summary>
            /// With an Origin, both members go to Copy, and a pending segment-name builder is built
            /// first. Without one, OraEmit receives the parameters before the name, in the opposite
            /// order to the constructors. A missing required member surfaces as
            /// ArgumentNullException and is rethrown via GetMissingMemberException.
            /// </summary>
            protected override OraVarrayStorageLobSegment BuildImpl()
            {
                if (Origin is not null)
                {
                    // The current segment name is wrapped in an Option so it replaces the origin's
                    // name.
                    return Origin.Copy(Option.New<Miberia.AnsiSql.AST.SqlName>(this.segmentName.Builder?.Build() ?? this.segmentName.Value), this.lobStorageParameters.GetValue(), base.CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.VarrayStorageLobSegment(this.lobStorageParameters.GetValue(), this.segmentName.Builder?.Build() ?? this.segmentName.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            private Member<Miberia.AnsiSql.AST.SqlName> segmentName; // SegmentName
            private Member<OraLobStorageParameters> lobStorageParameters; // LobStorageParameters
        }

        #endregion Private Members
    }
}
