/*
 * Defines the syntax-tree node for the OnCommitScope production: four keyword children in the
 * order On, Commit, DeletePreserve, Rows. Every constructor, GetSlot, Replace and the Serializer
 * use that same order, and the Serializer must read back exactly what it wrote. Only
 * DeletePreserve can be changed in a copy. Copy takes an optional replacement for it, and the
 * Builder exposes it as its one settable member, so building from an existing node becomes
 * Origin.Copy with that value. New trees are checked for null children; factory error nodes and
 * deserialized nodes are not.
 */
namespace Miberia.Vt.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Represents the OnCommitScope production
    /// </summary>
    /// <remarks>
    /// The default constructor <see cref="VtOnCommitScope(SqlKeyword, SqlKeyword, VtDeletePreserveKeyword, SqlKeyword)"/> validates that the constraints on <see cref="SqlCompound.Members"/> are respected.
    /// Use it to construct new trees. 
    /// <para/>
    /// The default factory <see cref="Factory"/> creates an instance of the class that doesn't validate the constraints. Use it to parse and deserialize nodes, when the constraints are not fully known, or may fail on valid cases.
    /// <para/>
    /// To change the way a node handles this constraints, simply overload relevant constructors. Avoid modifying this class, since it will not be regenerated after changes to the grammar.
    ///
    /// Node grammar:
    /// <code>
    /// OnCommitScope:
    ///     On
    ///     Commit
    ///     DeletePreserve
    ///     Rows
    /// </code>
    /// </remarks>
    public class VtOnCommitScope : VtCompound, IVtAst
    {
        /// <summary>
        /// Readonly children in grammar order. All four stay null on error, missing and atom-based
        /// nodes, since those constructors assign none of them.
        /// </summary>
        public readonly SqlKeyword On;
        public readonly SqlKeyword Commit;
        public readonly VtDeletePreserveKeyword DeletePreserve;
        public readonly SqlKeyword Rows;

        public const string NodeName = "OnCommitScope";
        /// <summary>
        /// Created lazily and cached by the Factory property.
        /// </summary>
        private static NodeFactory factory;

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the initializer because a this(...) chain can't run
        /// statements first. It throws on the first null in the order on, commit, deletePreserve,
        /// rows, or returns true, so on is always forwarded unchanged. Example: with commit and
        /// rows both null, only Commit is reported.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtOnCommitScope(SqlKeyword on, SqlKeyword commit, VtDeletePreserveKeyword deletePreserve, SqlKeyword rows)
            : this(MemberValidation(on, commit, deletePreserve, rows) ? on : null, commit, deletePreserve, rows, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword on, SqlKeyword commit, VtDeletePreserveKeyword deletePreserve, SqlKeyword rows)
        {
            // Each message names the field, not the parameter, so the reported member reads On,
            // Commit, DeletePreserve or Rows.
            if (on == null) throw new ArgumentNullException(nameof(On), "VtOnCommitScope must not contain null members.");
            if (commit == null) throw new ArgumentNullException(nameof(Commit), "VtOnCommitScope must not contain null members.");
            if (deletePreserve == null) throw new ArgumentNullException(nameof(DeletePreserve), "VtOnCommitScope must not contain null members.");
            if (rows == null) throw new ArgumentNullException(nameof(Rows), "VtOnCommitScope must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without checks. The Serializer relies on this to restore nodes whose children
        /// came back null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtOnCommitScope(SqlKeyword on, SqlKeyword commit, VtDeletePreserveKeyword deletePreserve, SqlKeyword rows, int __filler)
            : base(0)
        {
            this.On = on;
            this.Commit = commit;
            this.DeletePreserve = deletePreserve;
            this.Rows = rows;
        }

        #endregion

        #region Constructors with LocationInfo

        /// <summary>
        /// Validated like the plain constructor, then passes the location to the base with isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtOnCommitScope(SqlKeyword on, SqlKeyword commit, VtDeletePreserveKeyword deletePreserve, SqlKeyword rows, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(on, commit, deletePreserve, rows) ? on : null, commit, deletePreserve, rows)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtOnCommitScope(ref LocationInfo locationInfo, SqlKeyword on, SqlKeyword commit, VtDeletePreserveKeyword deletePreserve, SqlKeyword rows)
            : base(ref locationInfo, false)
        {
            this.On = on;
            this.Commit = commit;
            this.DeletePreserve = deletePreserve;
            this.Rows = rows;
        }

        #endregion

        #region Constructors for IsMissing

        /// <summary>
        /// No children are assigned. The caller's isError decides whether the missing node is also
        /// an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtOnCommitScope(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        #endregion

        #region Constructors for Errors

        /// <summary>
        /// Error-node constructor used by NodeFactory for raw text. All four children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtOnCommitScope(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-based error node: every child stays null and the base always gets isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtOnCommitScope(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        #endregion

        #region Constructors for serialization

        [ExcludeFromCodeCoverage]
        protected VtOnCommitScope(PlainAtom node)
            : base(node)
        {
        }
        #endregion

        #region AST implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return VtConstants.OnCommitScope; } }

        /// <summary>
        /// Slot indices follow grammar order, 0 for On through 3 for Rows, matching SlotCount 4.
        /// Anything else throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.On);
                case 1: return slot.Fill(this.Commit);
                case 2: return slot.Fill(this.DeletePreserve);
                case 3: return slot.Fill(this.Rows);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
        public static Factory<VtOnCommitScope, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null deletePreserve keeps the current one, and the other three children are always
        /// carried over. Example: Copy() reproduces the node, while Copy(k) swaps in k as
        /// DeletePreserve. The result is then registered with TrackCopy under the optional token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtOnCommitScope Copy(VtDeletePreserveKeyword deletePreserve = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = VtEmit.Instance.CreateOnCommitScope(
                this.On,
                this.Commit,
                deletePreserve == null ? this.DeletePreserve : deletePreserve,
                this.Rows);
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Runs every child through ctx.Apply with its declared type and builds a new node from the
        /// results, in grammar order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return VtEmit.Instance.CreateOnCommitScope(
                ctx.Apply<SqlKeyword>(this.On),
                ctx.Apply<SqlKeyword>(this.Commit),
                ctx.Apply<VtDeletePreserveKeyword>(this.DeletePreserve),
                ctx.Apply<SqlKeyword>(this.Rows));
        }

        /// <summary>
        /// Supplies the parser's childless error nodes and builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtOnCommitScope, Builder>
        {
            protected override VtOnCommitScope CreateErrorNode(ref LocationInfo location)
            {
                return new VtOnCommitScope(ref location);
            }

            protected override VtOnCommitScope CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtOnCommitScope(text);
            }

            public override Builder CreateBuilder(VtOnCommitScope node)
            {
                return new Builder(node);
            }
        }
        #endregion AST implementation

        #region Serialization

        /// <summary>
        /// Exported as an ISerializerDelegate so MEF composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtOnCommitScope>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(VtOnCommitScope node, SerializerContext ctx)
            {
                ctx.Write(node.On);
                ctx.Write(node.Commit);
                ctx.Write(node.DeletePreserve);
                ctx.Write(node.Rows);
            }
            protected override VtOnCommitScope CreateObject(SerializerContext ctx)
            {
                // Reads the four children in the order WriteChildren wrote them and uses the
                // unvalidated constructor, so a null child is kept.
                return new VtOnCommitScope(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (VtDeletePreserveKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    0);
            }
        }
        /// <summary>
        /// Key returned by this Serializer, distinct from the other node types' keys in this
        /// document.
        /// </summary>
        private const long uniqueKey = 639276723730791994;
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtOnCommitScope>
        {
            /// <summary>
            /// Seeded from the origin, so reading DeletePreserve on a builder for an existing node
            /// shows its current value.
            /// </summary>
            VtDeletePreserveKeyword deletePreserve;

            public Builder(VtOnCommitScope origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.deletePreserve = origin.DeletePreserve;
                }
            }

            public override int TypeId { get { return VtConstants.OnCommitScope; } }

            public VtDeletePreserveKeyword DeletePreserve
            {
                get { return deletePreserve; }
                set
                {
                    // Null is refused only when there is no Origin. For an existing node, null is
                    // allowed and makes BuildImpl keep the origin's value, since Copy treats null
                    // as no change. SetModified runs on every accepted assignment.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), "DeletePreserve value can't be null.");
                    this.deletePreserve = value;
                    this.SetModified();
                }
            }

            protected override VtOnCommitScope BuildImpl()
            {
                // For an existing node, builds a tracked copy of Origin with the builder's
                // deletePreserve and copy-tracking token.
                if (Origin != null)
                    return Origin.Copy(deletePreserve, CopyTrackerToken);

                try
                {
                    // For a fresh node, only deletePreserve and Comments are passed to
                    // VtEmit.Instance.OnCommitScope; the builder has no members for On, Commit or
                    // Rows. If DeletePreserve was never set, null is passed, and any
                    // ArgumentNullException raised is rethrown through GetMissingMemberException.
                    return VtEmit.Instance.OnCommitScope(
                        deletePreserve,
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }
}
