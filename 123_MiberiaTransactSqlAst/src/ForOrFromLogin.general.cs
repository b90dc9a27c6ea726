namespace Miberia.Transact.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;

    using Miberia.AnsiSql.AST;

    /// <summary>
    ///   <h1> ForOrFromLogin </h1>
    ///   <h2> Definition </h2>
    ///   <para> ForOrFromLogin element </para>
    /// </summary>
    public partial class TSqlForOrFromLogin : TSqlCompound
    {
        /// <summary>
        /// The 'ForOrFrom' member.
        /// </summary>
        public readonly TSqlForOrFromKeyword ForOrFrom;

        /// <summary>
        /// The 'Login' member.
        /// </summary>
        public readonly TSqlKeyword Login;

        /// <summary>
        /// The 'LoginName' member.
        /// </summary>
        public readonly SqlName LoginName;

        /// <summary>
        /// Name of the node.
        /// </summary>
        public const string NodeName = "ForOrFromLogin";

        /// <summary>
        /// Created lazily on first read of Factory without locking; a race only produces an extra
        /// factory with no shared state.
        /// </summary>
        private static NodeFactory factory;

        #region Constructors
        /// <summary>
        ///   Validating constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlForOrFromLogin(TSqlForOrFromKeyword forOrFrom, TSqlKeyword login, SqlName loginName)
        : this(MemberValidation(forOrFrom, login, loginName) ? forOrFrom : null, login, loginName, 0)
        {
        }

        /// <summary>
        ///   Default constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlForOrFromLogin(TSqlForOrFromKeyword forOrFrom, TSqlKeyword login, SqlName loginName, int __filler)
        : base(0)
        {
            // No null checks happen here; the serializer calls this constructor directly and skips
            // MemberValidation.
            ForOrFrom = forOrFrom;
            Login = login;
            LoginName = loginName;
        }

        /// <summary>
        ///   Validating constructor with location
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlForOrFromLogin(TSqlForOrFromKeyword forOrFrom, TSqlKeyword login, SqlName loginName, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(forOrFrom, login, loginName) ? forOrFrom : null, login, loginName)
        {
        }

        /// <summary>
        ///   Constructor with location
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlForOrFromLogin(ref LocationInfo locationInfo, TSqlForOrFromKeyword forOrFrom, TSqlKeyword login, SqlName loginName)
        : base(ref locationInfo, false)
        {
            // Same unchecked assignment as the default constructor, plus the location kept by the
            // base.
            ForOrFrom = forOrFrom;
            Login = login;
            LoginName = loginName;
        }

        #endregion
        #region Preservation members
        /// <summary>
        ///   Error Node Construction constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlForOrFromLogin(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        ///   Invalid Node Construction constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlForOrFromLogin(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        ///   Empty Node Construction constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlForOrFromLogin(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        /// <summary>
        ///   Created from a token (unknown node) constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlForOrFromLogin(PlainAtom node)
        : base(node)
        {
        }

        #endregion
        #region Members

        /// <summary>
        /// Gets an identifier for kind of node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.ForOrFromLogin; } }

        #endregion
        #region Validation

        /// <summary>
        ///   does a validation of the data members received and allows to invoke the default constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlForOrFromKeyword forOrFrom, TSqlKeyword login, SqlName loginName)
        {

            // Checks run in declaration order, so only the first null member, ForOrFrom, then
            // Login, then LoginName, is named.
            var memberName =
            forOrFrom == null ? nameof(ForOrFrom) :
            login == null ? nameof(Login) :
            loginName == null ? nameof(LoginName) :
            null;
            // The true result lets this run inside the constructor initializer, ahead of field
            // assignment.
            if (memberName != null)
            {
                // Reports the public field name rather than the argument name.
                throw new System.ArgumentNullException(memberName, $"{nameof(TSqlForOrFromLogin)} must not contain null members.");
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
            // Slot indexes match field order, serializer order and SlotCount of 3; keep them
            // aligned.
            switch (index)
            {
                case 0: return slot.Fill(ForOrFrom);
                case 1: return slot.Fill(Login);
                case 2: return slot.Fill(LoginName);

                // Indexes outside 0 to 2 throw, so callers must stay below SlotCount.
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
        public static Factory<TSqlForOrFromLogin, TSqlForOrFromLogin.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        #endregion

        #region Copy
        /// <summary>
        /// Creates an equivalent copy of the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlForOrFromLogin Copy(TSqlForOrFromKeyword forOrFrom = null, SqlName loginName = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // ForOrFrom and LoginName can be replaced, while Login is always reused; a null
            // argument keeps the existing value.
            var result = TSqlEmit.Instance.CreateForOrFromLogin(forOrFrom ?? this.ForOrFrom, this.Login, loginName ?? this.LoginName);
            // Records this node as the source of the copy when a tracker token source is supplied.
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Each child is passed through the replacer context in slot order before the node is
        /// rebuilt by the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateForOrFromLogin(
            ctx.Apply(this.ForOrFrom),
            ctx.Apply(this.Login),
            ctx.Apply(this.LoginName));
        }

        #endregion
    }
}
