[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE1006:Naming Styles", Justification = "Generated code.", Scope = "namespace", Target = "~N:Miberia.Ora.Sql.Ast")]

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    ///  Represents the Ora non terminal
    ///  <code>
    ///    AlterLibraryGrant
    ///          : ALTER ANY LIBRARY
    ///          ;
    ///  </code>
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class OraAlterLibraryGrant : OraCompound, Miberia.AnsiSql.AST.ISqlGrant
    {
        #region Constructor and members validation

        /// <summary>
        ///  Creates an <see cref="OraAlterLibraryGrant"/> node.
        /// </summary>
        /// <param name="alter">
        ///  Non terminal.
        /// </param>
        /// <param name="any">
        ///  Non terminal.
        /// </param>
        /// <param name="library">
        ///  Non terminal.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAlterLibraryGrant(Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword any, OraKeyword library)
            : this(MemberValidation(alter, any, library) ? alter : default(Miberia.AnsiSql.AST.SqlKeyword), any, library, 0)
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
        /// <param name="any">
        ///  Non terminal.
        /// </param>
        /// <param name="library">
        ///  Non terminal.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword any, OraKeyword library)
        {
            // The first null member in declaration order names the exception, so with Alter and
            // Library both null only "Alter" is reported.
            var paramName =
                (alter is null ? "Alter" :
                (any is null ? "Any" :
                (library is null ? "Library" :
            default(string))));

            // Throwing here, inside the constructor initializer, stops the node before any field
            // is assigned, so a half-built node is never observed.
            if (paramName is object) throw new System.ArgumentNullException(paramName, "OraAlterLibraryGrant must not contain null members.");
            // The true result only exists so the call can sit inside the conditional that feeds
            // the chained constructor; the false branch never runs.
            return true;
        }

        /// <summary>
        ///  Constructor for internal use only.
        /// </summary>
        /// <remarks>
        ///  It is used to avoid the member validation from 
        ///  <seealso cref="MemberValidation(Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlKeyword, OraKeyword)"/>
        /// </remarks>
        /// <param name="alter">
        ///  Non terminal.
        /// </param>
        /// <param name="any">
        ///  Non terminal.
        /// </param>
        /// <param name="library">
        ///  Non terminal.
        /// </param>
        /// <param name="__filler">
        ///  Unused.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAlterLibraryGrant(Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword any, OraKeyword library, int __filler)
            : base(0)
        {
            // No null check here: this path is reached only after MemberValidation or from the
            // serializer, which rebuilds a node that was valid when written.
            Alter = alter;
            Any = any;
            Library = library;
        }

        #endregion

        #region Constructors for parser

        /// <summary>
        ///  Creates an OraAlterLibraryGrant node for the parser.
        ///  It copies the location information.
        /// </summary>
        /// <param name="alter">
        ///  Non terminal.
        /// </param>
        /// <param name="any">
        ///  Non terminal.
        /// </param>
        /// <param name="library">
        ///  Non terminal.
        /// </param>
        /// <param name="locationInfo">
        ///  Location information to be copied.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAlterLibraryGrant(Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword any, OraKeyword library, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, any, library) ? alter : default(Miberia.AnsiSql.AST.SqlKeyword), any, library)
        { }

        /// <summary>
        ///  Creates an OraAlterLibraryGrant node for the parser
        ///  copying the location information.
        /// </summary>
        /// <param name="locationInfo">
        ///  Location information to be copied.
        /// </param>
        /// <param name="alter">
        ///  Non terminal.
        /// </param>
        /// <param name="any">
        ///  Non terminal.
        /// </param>
        /// <param name="library">
        ///  Non terminal.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAlterLibraryGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword any, OraKeyword library)
            : base(ref locationInfo, isError: false)
        {
            // Assigned after the base records the location; the values were already checked by the
            // calling constructor.
            Alter = alter;
            Any = any;
            Library = library;
        }

        /// <summary>
        ///  Creates an OraAlterLibraryGrant node for the parser copying the location information.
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
        protected OraAlterLibraryGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError: isError)
        { }

        /// <summary>
        ///  Creates an <c>unknown</c> OraAlterLibraryGrant node.
        /// </summary>
        /// <param name="text">
        ///  Free texts.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAlterLibraryGrant(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        ///  Creates an <c>unknown</c> empty OraAlterLibraryGrant node.
        /// </summary>
        /// <param name="locationInfo">
        ///  Location information.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAlterLibraryGrant(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        /// <summary>
        ///  Creates a copy of the given <see cref="OraAlterLibraryGrant"/>
        ///  and moves the inner comments to it.
        /// </summary>
        /// <param name="node">
        ///  The first node of a chain of comments.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAlterLibraryGrant(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        { }
        #endregion

        #region Structure

        /// <summary>
        ///  Gets the type id of this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.AlterLibraryGrant;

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
            // Slot order must match the grammar order ALTER ANY LIBRARY, because the base compound
            // uses it to rebuild and print the node.
            switch (index)
            {
                case 0:
                    return slot.Fill(Alter);
                case 1:
                    return slot.Fill(Any);
                case 2:
                    return slot.Fill(Library);
                default:
                    // Any index outside 0 to 2 is a caller error; SlotCount bounds valid indexes
                    // to three.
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
        ///  Gets the factory of <see cref="OraAlterLibraryGrant"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraAlterLibraryGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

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
        public OraAlterLibraryGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copies go through OraEmit so the new node is built by the same factory path, reusing
            // the same keyword children.
            var result = OraEmit.Instance.CreateAlterLibraryGrant(this.Alter, this.Any, this.Library);
            // A null token source means no tracking is recorded for this copy.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child is passed through the replacer context first, so a replaced keyword
            // appears in the new node while unchanged ones are reused.
            return OraEmit.Instance.CreateAlterLibraryGrant(ctx.Apply(this.Alter), ctx.Apply(this.Any), ctx.Apply(this.Library));
        }

        #endregion

        #region Factory, builder and serializer implementation.

        /// <summary>
        /// Supplies the generic factory with error nodes and builders for this node type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<OraAlterLibraryGrant, Builder>
        {
            /// <summary>
            /// Error node for a location with no recognizable members; the base is marked as an
            /// error.
            /// </summary>
            protected override OraAlterLibraryGrant CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OraAlterLibraryGrant(ref location);
            }

            /// <summary>
            /// Error node that keeps the unparsed free text so it survives round trips.
            /// </summary>
            protected override OraAlterLibraryGrant CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraAlterLibraryGrant(text);
            }

            public override Builder CreateBuilder(OraAlterLibraryGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF so the serialization framework discovers this delegate without
        /// explicit registration.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraAlterLibraryGrant>
        {
            /// <summary>
            /// The key identifies this node type in serialized data; changing it makes existing
            /// serialized data unreadable as this type.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must match the read order in CreateObject: Alter, Any, Library.
            /// </summary>
            protected override void WriteChildren(OraAlterLibraryGrant node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Any);
                ctx.Write(node.Library);
            }

            protected override OraAlterLibraryGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads return members in the
                // order they were written; the filler overload skips revalidation.
                return new OraAlterLibraryGrant((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        ///  Use this builder to create <see cref="OraAlterLibraryGrant"/> copies.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraAlterLibraryGrant>
        {
            /// <summary>
            /// With an origin the builder produces a copy; without one it assembles a new node from
            /// its collected parts.
            /// </summary>
            public Builder(OraAlterLibraryGrant origin = null)
                : base(origin)
            { }

            /// <summary>
            /// Must equal the node's AstType so the builder is matched with this node type.
            /// </summary>
            public override int TypeId => OraConstants.AlterLibraryGrant;

            protected override OraAlterLibraryGrant BuildImpl()
            {
                // Copying the origin passes the builder's tracker token so the copy stays
                // traceable.
                if (Origin is object)
                    return Origin.Copy(CopyTrackerToken);

                // Building from collected comments can hit a null member, which surfaces as
                // ArgumentNullException from validation.
                try
                {
                    return OraEmit.Instance.AlterLibraryGrant(Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // The null-member failure is rethrown as the framework's missing-member
                    // exception naming the absent keyword.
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
        ///  Gets the Any component.
        ///  This field is read-only.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Any;

        /// <summary>
        ///  Gets the Library component.
        ///  This field is read-only.
        /// </summary>
        public readonly OraKeyword Library;

        /// <summary>
        ///  The name of the node.
        /// </summary>
        public const string NodeName = "AlterLibraryGrant";

        /// <summary>
        ///  Gets the factory.
        /// </summary>
        private static OraAlterLibraryGrant.NodeFactory factory;

        /// <summary>
        ///  Unique key used in serialization.
        /// </summary>
        private const long uniqueKey = 639276723779150015L;

        #endregion
    }
}
