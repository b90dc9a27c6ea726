[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE1006:Naming Styles", Justification = "Generated code.", Scope = "namespace", Target = "~N:Miberia.Ora.Sql.Ast")]

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    ///  Represents the Ora non terminal
    ///  <code>
    ///    AlterLockdownProfileGrant
    ///          : ALTER LOCKDOWN PROFILE
    ///          ;
    ///  </code>
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class OraAlterLockdownProfileGrant : OraCompound, Miberia.AnsiSql.AST.ISqlGrant
    {
        #region Constructor and members validation

        /// <summary>
        ///  Creates an <see cref="OraAlterLockdownProfileGrant"/> node.
        /// </summary>
        /// <param name="alter">
        ///  Non terminal.
        /// </param>
        /// <param name="lockdown">
        ///  Non terminal.
        /// </param>
        /// <param name="profile">
        ///  Non terminal.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAlterLockdownProfileGrant(Miberia.AnsiSql.AST.SqlKeyword alter, OraKeyword lockdown, Miberia.AnsiSql.AST.SqlKeyword profile)
            : this(MemberValidation(alter, lockdown, profile) ? alter : default(Miberia.AnsiSql.AST.SqlKeyword), lockdown, profile, 0)
        { }

        /// <summary>
        ///  Validates non-null constraint for members and returns true.
        /// </summary>
        /// <remarks>
        ///  If validation is false an exception is raised.
        /// </remarks>
        /// <param name="alter">
        ///  Non terminal.
        /// </param>
        /// <param name="lockdown">
        ///  Non terminal.
        /// </param>
        /// <param name="profile">
        ///  Non terminal.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword alter, OraKeyword lockdown, Miberia.AnsiSql.AST.SqlKeyword profile)
        {
            // The first null member in declaration order names the exception; for example, null
            // Lockdown and Profile reports only "Lockdown".
            var paramName =
                (alter is null ? "Alter" :
                (lockdown is null ? "Lockdown" :
                (profile is null ? "Profile" :
            default(string))));

            // Throwing from within the constructor initializer means no field of the node is
            // assigned when a member is missing.
            if (paramName is object) throw new System.ArgumentNullException(paramName, "OraAlterLockdownProfileGrant must not contain null members.");
            // The constant true lets the check be embedded in the conditional expression that
            // picks the chained constructor argument.
            return true;
        }

        /// <summary>
        ///  Constructor for internal use only.
        /// </summary>
        /// <remarks>
        ///  It is used to avoid the member validation from 
        ///  <seealso cref="MemberValidation(Miberia.AnsiSql.AST.SqlKeyword, OraKeyword, Miberia.AnsiSql.AST.SqlKeyword)"/>
        /// </remarks>
        /// <param name="alter">
        ///  Non terminal.
        /// </param>
        /// <param name="lockdown">
        ///  Non terminal.
        /// </param>
        /// <param name="profile">
        ///  Non terminal.
        /// </param>
        /// <param name="__filler">
        ///  Unused.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAlterLockdownProfileGrant(Miberia.AnsiSql.AST.SqlKeyword alter, OraKeyword lockdown, Miberia.AnsiSql.AST.SqlKeyword profile, int __filler)
            : base(0)
        {
            // Reached only after validation or from deserialization of a node that was valid when
            // written, so no check repeats here.
            Alter = alter;
            Lockdown = lockdown;
            Profile = profile;
        }

        #endregion

        #region Constructors for parser

        /// <summary>
        ///  Creates an OraAlterLockdownProfileGrant node for the parser.
        ///  It copies the location information.
        /// </summary>
        /// <param name="alter">
        ///  Non terminal.
        /// </param>
        /// <param name="lockdown">
        ///  Non terminal.
        /// </param>
        /// <param name="profile">
        ///  Non terminal.
        /// </param>
        /// <param name="locationInfo">
        ///  Location information to be copied.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAlterLockdownProfileGrant(Miberia.AnsiSql.AST.SqlKeyword alter, OraKeyword lockdown, Miberia.AnsiSql.AST.SqlKeyword profile, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, lockdown, profile) ? alter : default(Miberia.AnsiSql.AST.SqlKeyword), lockdown, profile)
        { }

        /// <summary>
        ///  Creates an OraAlterLockdownProfileGrant node for the parser
        ///  copying the location information.
        /// </summary>
        /// <param name="locationInfo">
        ///  Location information to be copied.
        /// </param>
        /// <param name="alter">
        ///  Non terminal.
        /// </param>
        /// <param name="lockdown">
        ///  Non terminal.
        /// </param>
        /// <param name="profile">
        ///  Non terminal.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAlterLockdownProfileGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword alter, OraKeyword lockdown, Miberia.AnsiSql.AST.SqlKeyword profile)
            : base(ref locationInfo, isError: false)
        {
            // Fields are set after the base stores the location; validity was enforced by the
            // internal caller.
            Alter = alter;
            Lockdown = lockdown;
            Profile = profile;
        }

        /// <summary>
        ///  Creates an OraAlterLockdownProfileGrant node for the parser copying the location information.
        /// </summary>
        /// <remarks>
        ///  This constructor is protected because the node must be valid per grammar.
        /// </remarks>
        /// <param name="locationInfo">
        ///  Location information to be copied.
        /// </param>
        /// <param name="isError">
        ///  Specifies if the node is unknown.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAlterLockdownProfileGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError: isError)
        { }

        /// <summary>
        ///  Creates an <c>unknown</c> OraAlterLockdownProfileGrant node.
        /// </summary>
        /// <param name="text">
        ///  Free texts.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAlterLockdownProfileGrant(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        ///  Creates an <c>unknown</c> empty OraAlterLockdownProfileGrant node.
        /// </summary>
        /// <param name="locationInfo">
        ///  Location information.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAlterLockdownProfileGrant(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        /// <summary>
        ///  Creates a copy of the given <see cref="OraAlterLockdownProfileGrant"/>
        ///  and moves the inner comments to it.
        /// </summary>
        /// <param name="node">
        ///  The first node of a chain of comments.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAlterLockdownProfileGrant(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        { }
        #endregion

        #region Structure

        /// <summary>
        ///  Gets the type id of this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.AlterLockdownProfileGrant;

        /// <summary>
        ///  Gets the slot according to the given index.
        ///  Throws an <see cref="System.ArgumentException"/> if the index is out of bounds.
        /// </summary>
        /// <param name="index">
        ///  Slot's index.
        /// </param>
        /// <param name="slot">
        ///  <see cref="Zenletia.Common.AST.Atom"/> that fill the slot.
        /// </param>
        /// <returns>
        ///  The next position to fill.
        /// </returns>
        /// <remarks>
        ///  This method is used to control how the compound is compiled/built.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Slot order follows the grammar ALTER LOCKDOWN PROFILE; the base compound relies on
            // it when building and printing.
            switch (index)
            {
                case 0:
                    return slot.Fill(Alter);
                case 1:
                    return slot.Fill(Lockdown);
                case 2:
                    return slot.Fill(Profile);
                default:
                    // Indexes beyond 0 to 2 are rejected; SlotCount declares exactly three.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        ///  Gets the number of slot in this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #endregion

        #region Static Builders

        /// <summary>
        ///  Gets the factory of <see cref="OraAlterLockdownProfileGrant"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraAlterLockdownProfileGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

        #endregion

        #region Copy

        /// <summary>
        ///  Creates a copy of this node.
        /// </summary>
        /// <param name="trackerTokenSource">
        ///  Source of copy tracker tokens for tracking purposes
        ///  (may be-null, in which case no tracking is done).
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraAlterLockdownProfileGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Built through OraEmit so the copy follows the normal creation path while sharing the
            // keyword children.
            var result = OraEmit.Instance.CreateAlterLockdownProfileGrant(this.Alter, this.Lockdown, this.Profile);
            // A null token source disables tracking for this copy.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child is run through the replacer context, so replaced keywords land in the new
            // node and the rest are reused.
            return OraEmit.Instance.CreateAlterLockdownProfileGrant(ctx.Apply(this.Alter), ctx.Apply(this.Lockdown), ctx.Apply(this.Profile));
        }

        #endregion

        #region Factory, builder and serializer implementation.

        /// <summary>
        /// Gives the generic factory its error-node and builder creation for this type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<OraAlterLockdownProfileGrant, Builder>
        {
            /// <summary>
            /// Error node carrying only a location, created with the error flag set.
            /// </summary>
            protected override OraAlterLockdownProfileGrant CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OraAlterLockdownProfileGrant(ref location);
            }

            /// <summary>
            /// Error node that preserves free text which could not be parsed into the grammar.
            /// </summary>
            protected override OraAlterLockdownProfileGrant CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraAlterLockdownProfileGrant(text);
            }

            public override Builder CreateBuilder(OraAlterLockdownProfileGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The MEF export lets the serialization framework find this delegate automatically.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraAlterLockdownProfileGrant>
        {
            /// <summary>
            /// This key tags the node type in serialized output; altering it breaks reading data
            /// written earlier.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// The order Alter, Lockdown, Profile must stay identical to the read order in
            /// CreateObject.
            /// </summary>
            protected override void WriteChildren(OraAlterLockdownProfileGrant node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Lockdown);
                ctx.Write(node.Profile);
            }

            protected override OraAlterLockdownProfileGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Arguments evaluate left to right, so the reads follow write order; the casts
                // fail if the stream does not hold the expected types.
                return new OraAlterLockdownProfileGrant((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        ///  Use this builder to create <see cref="OraAlterLockdownProfileGrant"/> copies.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraAlterLockdownProfileGrant>
        {
            /// <summary>
            /// A builder with an origin copies it; with none it creates a node from its gathered
            /// parts.
            /// </summary>
            public Builder(OraAlterLockdownProfileGrant origin = null)
                : base(origin)
            { }

            /// <summary>
            /// Has to match AstType so the framework pairs this builder with the right node type.
            /// </summary>
            public override int TypeId => OraConstants.AlterLockdownProfileGrant;

            protected override OraAlterLockdownProfileGrant BuildImpl()
            {
                // The origin copy reuses the builder's tracker token so tracking continues across
                // the copy.
                if (Origin is object)
                    return Origin.Copy(CopyTrackerToken);

                // A missing keyword makes validation throw ArgumentNullException during creation.
                try
                {
                    return OraEmit.Instance.AlterLockdownProfileGrant(Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Converted to the framework's missing-member exception so the caller learns
                    // which keyword was absent.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion

        #region Members

        /// <summary>
        ///  Gets the Alter component.
        ///  This field is read-only.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Alter;

        /// <summary>
        ///  Gets the Lockdown component.
        ///  This field is read-only.
        /// </summary>
        public readonly OraKeyword Lockdown;

        /// <summary>
        ///  Gets the Profile component.
        ///  This field is read-only.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Profile;

        /// <summary>
        ///  The name of the node.
        /// </summary>
        public const string NodeName = "AlterLockdownProfileGrant";

        /// <summary>
        ///  Gets the factory.
        /// </summary>
        private static OraAlterLockdownProfileGrant.NodeFactory factory;

        /// <summary>
        ///  Unique key used in serialization.
        /// </summary>
        private const long uniqueKey = 639276723779151709L;

        #endregion
    }
}
