[assembly: System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE1006:Naming Styles", Justification = "Generated code.", Scope = "namespace", Target = "~N:Miberia.Ora.Sql.Ast")]

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    ///  Represents the Ora non terminal
    ///  <code>
    ///    AlterMaterializedViewGrant
    ///          : ALTER ANY MATERIALIZED VIEW
    ///          ;
    ///  </code>
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class OraAlterMaterializedViewGrant : OraCompound, Miberia.AnsiSql.AST.ISqlGrant
    {
        #region Constructor and members validation

        /// <summary>
        ///  Creates an <see cref="OraAlterMaterializedViewGrant"/> node.
        /// </summary>
        /// <param name="alter">
        ///  Non terminal.
        /// </param>
        /// <param name="any">
        ///  Non terminal.
        /// </param>
        /// <param name="materialized">
        ///  Non terminal.
        /// </param>
        /// <param name="view">
        ///  Non terminal.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAlterMaterializedViewGrant(Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword materialized, Miberia.AnsiSql.AST.SqlKeyword view)
            : this(MemberValidation(alter, any, materialized, view) ? alter : default(Miberia.AnsiSql.AST.SqlKeyword), any, materialized, view, 0)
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
        /// <param name="materialized">
        ///  Non terminal.
        /// </param>
        /// <param name="view">
        ///  Non terminal.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword materialized, Miberia.AnsiSql.AST.SqlKeyword view)
        {
            // The first null in declaration order wins; with Any and View both null, "Any" is the
            // reported name.
            var paramName =
                (alter is null ? "Alter" :
                (any is null ? "Any" :
                (materialized is null ? "Materialized" :
                (view is null ? "View" :
            default(string)))));

            // The throw occurs inside the constructor initializer, so the object's fields are
            // never assigned when a keyword is missing.
            if (paramName is object) throw new System.ArgumentNullException(paramName, "OraAlterMaterializedViewGrant must not contain null members.");
            // Always true when reached; it only makes the check usable inside the conditional
            // passed to the chained constructor.
            return true;
        }

        /// <summary>
        ///  Constructor for internal use only.
        /// </summary>
        /// <remarks>
        ///  It is used to avoid the member validation from 
        ///  <seealso cref="MemberValidation(Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlKeyword, Miberia.AnsiSql.AST.SqlKeyword)"/>
        /// </remarks>
        /// <param name="alter">
        ///  Non terminal.
        /// </param>
        /// <param name="any">
        ///  Non terminal.
        /// </param>
        /// <param name="materialized">
        ///  Non terminal.
        /// </param>
        /// <param name="view">
        ///  Non terminal.
        /// </param>
        /// <param name="__filler">
        ///  Unused.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAlterMaterializedViewGrant(Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword materialized, Miberia.AnsiSql.AST.SqlKeyword view, int __filler)
            : base(0)
        {
            // Used after validation or by the serializer on data from a previously valid node, so
            // no check repeats here.
            Alter = alter;
            Any = any;
            Materialized = materialized;
            View = view;
        }

        #endregion

        #region Constructors for parser

        /// <summary>
        ///  Creates an OraAlterMaterializedViewGrant node for the parser.
        ///  It copies the location information.
        /// </summary>
        /// <param name="alter">
        ///  Non terminal.
        /// </param>
        /// <param name="any">
        ///  Non terminal.
        /// </param>
        /// <param name="materialized">
        ///  Non terminal.
        /// </param>
        /// <param name="view">
        ///  Non terminal.
        /// </param>
        /// <param name="locationInfo">
        ///  Location information to be copied.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAlterMaterializedViewGrant(Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword materialized, Miberia.AnsiSql.AST.SqlKeyword view, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, any, materialized, view) ? alter : default(Miberia.AnsiSql.AST.SqlKeyword), any, materialized, view)
        { }

        /// <summary>
        ///  Creates an OraAlterMaterializedViewGrant node for the parser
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
        /// <param name="materialized">
        ///  Non terminal.
        /// </param>
        /// <param name="view">
        ///  Non terminal.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAlterMaterializedViewGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword alter, Miberia.AnsiSql.AST.SqlKeyword any, Miberia.AnsiSql.AST.SqlKeyword materialized, Miberia.AnsiSql.AST.SqlKeyword view)
            : base(ref locationInfo, isError: false)
        {
            // Assigned after the base takes the location; the internal caller has already
            // validated all four keywords.
            Alter = alter;
            Any = any;
            Materialized = materialized;
            View = view;
        }

        /// <summary>
        ///  Creates an OraAlterMaterializedViewGrant node for the parser copying the location information.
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
        protected OraAlterMaterializedViewGrant(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError: isError)
        { }

        /// <summary>
        ///  Creates an <c>unknown</c> OraAlterMaterializedViewGrant node.
        /// </summary>
        /// <param name="text">
        ///  Free texts.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAlterMaterializedViewGrant(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        ///  Creates an <c>unknown</c> empty OraAlterMaterializedViewGrant node.
        /// </summary>
        /// <param name="locationInfo">
        ///  Location information.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAlterMaterializedViewGrant(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        /// <summary>
        ///  Creates a copy of the given <see cref="OraAlterMaterializedViewGrant"/>
        ///  and moves the inner comments to it.
        /// </summary>
        /// <param name="node">
        ///  The first node of a chain of comments.
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAlterMaterializedViewGrant(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        { }
        #endregion

        #region Structure

        /// <summary>
        ///  Gets the type id of this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.AlterMaterializedViewGrant;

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
            // Slot order follows ALTER ANY MATERIALIZED VIEW and is used by the base compound to
            // build and print the node.
            switch (index)
            {
                case 0:
                    return slot.Fill(Alter);
                case 1:
                    return slot.Fill(Any);
                case 2:
                    return slot.Fill(Materialized);
                case 3:
                    return slot.Fill(View);
                default:
                    // Only indexes 0 to 3 are valid, matching the SlotCount of four.
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        ///  Gets the number of slot in this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        #endregion

        #region Static Builders

        /// <summary>
        ///  Gets the factory of <see cref="OraAlterMaterializedViewGrant"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraAlterMaterializedViewGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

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
        public OraAlterMaterializedViewGrant Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Created via OraEmit so copies take the standard creation path, sharing the four
            // keyword children.
            var result = OraEmit.Instance.CreateAlterMaterializedViewGrant(this.Alter, this.Any, this.Materialized, this.View);
            // Tracking is skipped when no token source is given.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // All four children go through the replacer context, so only the replaced keywords
            // differ in the new node.
            return OraEmit.Instance.CreateAlterMaterializedViewGrant(ctx.Apply(this.Alter), ctx.Apply(this.Any), ctx.Apply(this.Materialized), ctx.Apply(this.View));
        }

        #endregion

        #region Factory, builder and serializer implementation.

        /// <summary>
        /// Provides error nodes and builders to the generic factory for this type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<OraAlterMaterializedViewGrant, Builder>
        {
            /// <summary>
            /// Location-only error node, flagged as an error by the base.
            /// </summary>
            protected override OraAlterMaterializedViewGrant CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new OraAlterMaterializedViewGrant(ref location);
            }

            /// <summary>
            /// Error node keeping unparsed free text intact.
            /// </summary>
            protected override OraAlterMaterializedViewGrant CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraAlterMaterializedViewGrant(text);
            }

            public override Builder CreateBuilder(OraAlterMaterializedViewGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported via MEF so the serialization framework picks up this delegate without manual
        /// registration.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraAlterMaterializedViewGrant>
        {
            /// <summary>
            /// The key marks this node type in serialized data; changing it makes older data
            /// unreadable as this type.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Written in the order Alter, Any, Materialized, View, which CreateObject must read
            /// back identically.
            /// </summary>
            protected override void WriteChildren(OraAlterMaterializedViewGrant node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Any);
                ctx.Write(node.Materialized);
                ctx.Write(node.View);
            }

            protected override OraAlterMaterializedViewGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Left-to-right argument evaluation maps the four reads onto the four members in
                // write order; the filler overload avoids revalidation.
                return new OraAlterMaterializedViewGrant((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        ///  Use this builder to create <see cref="OraAlterMaterializedViewGrant"/> copies.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraAlterMaterializedViewGrant>
        {
            /// <summary>
            /// With an origin the builder returns a copy; otherwise it builds a new node from
            /// collected parts.
            /// </summary>
            public Builder(OraAlterMaterializedViewGrant origin = null)
                : base(origin)
            { }

            /// <summary>
            /// Must agree with AstType so this builder is associated with the correct node type.
            /// </summary>
            public override int TypeId => OraConstants.AlterMaterializedViewGrant;

            protected override OraAlterMaterializedViewGrant BuildImpl()
            {
                // The copy carries the builder's tracker token so it remains traceable.
                if (Origin is object)
                    return Origin.Copy(CopyTrackerToken);

                // If any of the four keywords is missing, creation throws ArgumentNullException
                // from validation.
                try
                {
                    return OraEmit.Instance.AlterMaterializedViewGrant(Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Rethrown as the framework's missing-member exception naming the absent
                    // keyword.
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
        ///  Gets the Materialized component.
        ///  This field is read-only.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Materialized;

        /// <summary>
        ///  Gets the View component.
        ///  This field is read-only.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword View;

        /// <summary>
        ///  The name of the node.
        /// </summary>
        public const string NodeName = "AlterMaterializedViewGrant";

        /// <summary>
        ///  Gets the factory.
        /// </summary>
        private static OraAlterMaterializedViewGrant.NodeFactory factory;

        /// <summary>
        ///  Unique key used in serialization.
        /// </summary>
        private const long uniqueKey = 639276723779153468L;

        #endregion
    }
}
