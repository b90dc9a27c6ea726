namespace Miberia.Transact.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;

    using Miberia.AnsiSql.AST;

    /// <summary>
    ///   <h1> ExternalProvider </h1>
    ///   <h2> Definition </h2>
    ///   <para> ExternalProvider element </para>
    /// </summary>
    public partial class TSqlExternalProvider : TSqlCompound
    {
        /// <summary>
        /// The 'ForOrFrom' member.
        /// </summary>
        public readonly TSqlForOrFromKeyword ForOrFrom;

        /// <summary>
        /// The 'External' member.
        /// </summary>
        public readonly SqlKeyword External;

        /// <summary>
        /// The 'Provider' member.
        /// </summary>
        public readonly TSqlKeyword Provider;

        /// <summary>
        /// Name of the node.
        /// </summary>
        public const string NodeName = "ExternalProvider";

        /// <summary>
        /// Created lazily on first read of Factory; the check is not locked, so two threads racing
        /// here may each build one, and either copy serves equally since the factory holds no state
        /// of its own.
        /// </summary>
        private static NodeFactory factory;

        #region Constructors
        /// <summary>
        ///   Validating constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlExternalProvider(TSqlForOrFromKeyword forOrFrom, SqlKeyword external, TSqlKeyword provider)
        : this(MemberValidation(forOrFrom, external, provider) ? forOrFrom : null, external, provider, 0)
        {
        }

        /// <summary>
        ///   Default constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlExternalProvider(TSqlForOrFromKeyword forOrFrom, SqlKeyword external, TSqlKeyword provider, int __filler)
        : base(0)
        {
            // Fields are assigned without any null check; callers reaching this constructor
            // directly, such as the serializer, bypass MemberValidation.
            ForOrFrom = forOrFrom;
            External = external;
            Provider = provider;
        }

        /// <summary>
        ///   Validating constructor with location
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlExternalProvider(TSqlForOrFromKeyword forOrFrom, SqlKeyword external, TSqlKeyword provider, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(forOrFrom, external, provider) ? forOrFrom : null, external, provider)
        {
        }

        /// <summary>
        ///   Constructor with location
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlExternalProvider(ref LocationInfo locationInfo, TSqlForOrFromKeyword forOrFrom, SqlKeyword external, TSqlKeyword provider)
        : base(ref locationInfo, false)
        {
            // Same unchecked assignment as the default constructor, but the node also keeps the
            // source location passed by reference.
            ForOrFrom = forOrFrom;
            External = external;
            Provider = provider;
        }

        #endregion
        #region Preservation members
        /// <summary>
        ///   Error Node Construction constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlExternalProvider(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        ///   Invalid Node Construction constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlExternalProvider(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        ///   Empty Node Construction constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlExternalProvider(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        /// <summary>
        ///   Created from a token (unknown node) constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlExternalProvider(PlainAtom node)
        : base(node)
        {
        }

        #endregion
        #region Members

        /// <summary>
        /// Gets an identifier for kind of node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.ExternalProvider; } }

        #endregion
        #region Validation

        /// <summary>
        ///   does a validation of the data members received and allows to invoke the default constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlForOrFromKeyword forOrFrom, SqlKeyword external, TSqlKeyword provider)
        {

            // The first null member in declaration order names the exception, so when several are
            // null only ForOrFrom, then External, then Provider is reported.
            var memberName =
            forOrFrom == null ? nameof(ForOrFrom) :
            external == null ? nameof(External) :
            provider == null ? nameof(Provider) :
            null;
            // Returning true rather than void lets the validating constructors call this inside
            // their this(...) initializer before the fields are set.
            if (memberName != null)
            {
                // The parameter name reported is the public field name, not the constructor
                // argument name.
                throw new System.ArgumentNullException(memberName, $"{nameof(TSqlExternalProvider)} must not contain null members.");
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Slot member accessor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order 0, 1, 2 follows the field order, the serializer's write order and
            // SlotCount; all must change together.
            switch (index)
            {
                case 0: return slot.Fill(ForOrFrom);
                case 1: return slot.Fill(External);
                case 2: return slot.Fill(Provider);

                // Any index outside 0 to 2 throws, so callers must stay below SlotCount.
                default: throw new System.ArgumentException("Index out of bounds");
            }

        }

        /// <summary>
        /// Slot counter
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        #region Sequence

        /// <summary>
        /// Gets the node factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlExternalProvider, TSqlExternalProvider.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        #endregion

        #region Copy
        /// <summary>
        /// Creates an equivalent copy of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlExternalProvider Copy(TSqlForOrFromKeyword forOrFrom = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only ForOrFrom can be replaced; External and Provider are always reused from this
            // node, and a null argument keeps the current ForOrFrom.
            var result = TSqlEmit.Instance.CreateExternalProvider(forOrFrom ?? this.ForOrFrom, this.External, this.Provider);
            // Links the new node to this one so copy tracking can map between them when a token
            // source is supplied.
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Rebuilds the node from each child after the replacer context has had a chance to
        /// substitute it, keeping the same member order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Goes through the emitter, so a replaced child that comes back null still has to pass
            // the emitter's own checks.
            return TSqlEmit.Instance.CreateExternalProvider(
            ctx.Apply(this.ForOrFrom),
            ctx.Apply(this.External),
            ctx.Apply(this.Provider));
        }

        #endregion
    }
}
