/*
 * Models the DB2 ALTER TABLE action that activates or deactivates row or column access control as
 * an immutable syntax node with four keyword children. The internal constructors check that no
 * child is null and then chain to protected constructors that assign the fields. The serializer
 * and the error-node paths call the protected constructors directly. GetSlot and SlotCount expose
 * the children by index in grammar order, and Copy and Replace rebuild the node through Db2Emit.
 * The nested Builder edits only the two variable keywords, then either copies its origin or asks
 * Db2Emit for a new node.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    ///   <para>Db2AlterTableAccessControl grammar element.</para>
    /// </summary>
    /// <remarks>Represents an element with the following grammar definition:<code language="none">
    /// Db2ActivateDeactivateKeyword Db2RowColumnKeyword ACCESS CONTROL</code>
    /// </remarks>
    public class Db2AlterTableAccessControl : SqlAlterTableAction, IDb2Ast, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable
    {
        /// <summary>
        /// <para>The <see cref ="Db2ActivateDeactivateKeyword"/> ast.</para>
        /// </summary>
        public readonly Db2ActivateDeactivateKeyword Keyword;

        /// <summary>
        /// <para>The <see cref ="Db2RowColumnKeyword"/> ast.</para>
        /// </summary>
        public readonly Db2RowColumnKeyword RowColumn;

        /// <summary>
        /// <para>The <see cref ="Miberia.AnsiSql.AST.SqlKeyword"/> ast.</para>
        /// </summary>
        public readonly SqlKeyword Access;

        /// <summary>
        /// <para>The <see cref ="Db2Keyword"/> ast.</para>
        /// </summary>
        public readonly Db2Keyword CONTROL;

        /// <summary>
        /// <para>The <see cref ="System.String"/> ast.</para>
        /// </summary>
        public const string NodeName = "AlterTableAccessControl";

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so it checks the arguments
        /// before any field is set. It either throws or returns true, so the conditional always
        /// passes keyword through unchanged, and the trailing 0 selects the protected overload that
        /// assigns the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2AlterTableAccessControl(Db2ActivateDeactivateKeyword keyword, Db2RowColumnKeyword rowColumn, SqlKeyword access, Db2Keyword cONTROL)
            : this((MemberValidation(keyword, rowColumn, access, cONTROL) ? keyword : null), rowColumn, access, cONTROL, 0)
        {
        }

        /// <summary>
        /// Checks the arguments in grammar order and throws ArgumentNullException naming the first
        /// null one. For example, a non-null keyword with a null rowColumn gives the parameter name
        /// "RowColumn", and access and cONTROL are not checked. The true result lets the call sit
        /// inside a constructor initializer expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Db2ActivateDeactivateKeyword keyword, Db2RowColumnKeyword rowColumn, SqlKeyword access, Db2Keyword cONTROL)
        {
            string name =
                keyword == null ? "Keyword" :
                rowColumn == null ? "RowColumn" :
                access == null ? "Access" :
                cONTROL == null ? "CONTROL" :
                null;
            if (name != null) throw new ArgumentNullException(name, "Db2AlterTableAccessControl must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the internal four-argument one. This
        /// path has no null check, so Serializer.CreateObject builds nodes through it without
        /// MemberValidation running.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterTableAccessControl(Db2ActivateDeactivateKeyword keyword, Db2RowColumnKeyword rowColumn, SqlKeyword access, Db2Keyword cONTROL, int __filler)
            : base(0)
        {
            // Reads the static InitToken, which the static constructor copies from
            // Db2LanguageServices.InitToken, before the fields are assigned. Each of the protected
            // constructors makes the same read.
            GC.KeepAlive(InitToken);
            Keyword = keyword;
            RowColumn = rowColumn;
            Access = access;
            CONTROL = cONTROL;
        }

        /// <summary>
        /// Location-aware counterpart of the internal constructor above. It validates the same way,
        /// then hands the location to the protected overload, which passes isError false to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2AlterTableAccessControl(Db2ActivateDeactivateKeyword keyword, Db2RowColumnKeyword rowColumn, SqlKeyword access, Db2Keyword cONTROL, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(keyword, rowColumn, access, cONTROL) ? keyword : null,
                rowColumn,
                access,
                cONTROL)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2AlterTableAccessControl(ref LocationInfo locationInfo, Db2ActivateDeactivateKeyword keyword, Db2RowColumnKeyword rowColumn, SqlKeyword access, Db2Keyword cONTROL)
            : base(ref locationInfo, false)
        {
            GC.KeepAlive(InitToken);
            Keyword = keyword;
            RowColumn = rowColumn;
            Access = access;
            CONTROL = cONTROL;
        }

        /// <summary>
        /// Leaves all four children null and passes isError straight through to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2AlterTableAccessControl(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            GC.KeepAlive(InitToken);
        }

        /// <summary>
        /// NodeFactory uses this raw-text constructor and the location constructor below to make
        /// error nodes. The location one passes isError true, and like the PlainAtom overload both
        /// leave every child null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2AlterTableAccessControl(Sequence<PlainAtom> text) : base(text)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2AlterTableAccessControl(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected Db2AlterTableAccessControl(PlainAtom node) : base(node)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Db2Constants.AlterTableAccessControl; }
        }

        /// <summary>
        /// Maps a child index to its field in grammar order, from 0 for Keyword to 3 for CONTROL,
        /// which must stay in step with SlotCount returning 4. Any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Keyword);
                case 1:
                    return slot.Fill(RowColumn);
                case 2:
                    return slot.Fill(Access);
                case 3:
                    return slot.Fill(CONTROL);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        static NodeFactory factory;

        /// <summary>
        /// Creates the NodeFactory on first access and stores it in the static field, which later
        /// reads reuse.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2AlterTableAccessControl, Db2AlterTableAccessControl.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Only Keyword and RowColumn can be replaced, and a null argument keeps the current child.
        /// Copy() with no arguments therefore yields a node with the same four children. Access and
        /// CONTROL are always carried over, and the result is passed to TrackCopy along with the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2AlterTableAccessControl Copy(
            Db2ActivateDeactivateKeyword keyword = null,
            Db2RowColumnKeyword rowColumn = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Db2Emit.Instance.CreateAlterTableAccessControl(
                keyword == null ? this.Keyword : keyword,
                rowColumn == null ? this.RowColumn : rowColumn,
                this.Access,
                this.CONTROL);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, this passes all four children through ctx.Apply, so any of them, Access and
        /// CONTROL included, may be substituted in the rebuilt node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateAlterTableAccessControl(
                ctx.Apply(this.Keyword),
                ctx.Apply(this.RowColumn),
                ctx.Apply(this.Access),
                ctx.Apply(this.CONTROL));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
        /// <summary>
        /// Serializer.Key returns this constant, which differs from the uniqueKey of
        /// Db2ColumnAlterationSetInline and Db2CompressOff.
        /// </summary>
        const long uniqueKey = 639276723739940171L;
        static readonly Nil InitToken;

        static Db2AlterTableAccessControl()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        /// <summary>
        /// Both CreateErrorNode overloads return nodes whose children are all null, and
        /// CreateBuilder seeds a Builder from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2AlterTableAccessControl, Db2AlterTableAccessControl.Builder>
        {
            protected override Db2AlterTableAccessControl CreateErrorNode(ref LocationInfo location)
            {
                return new Db2AlterTableAccessControl(ref location);
            }

            protected override Db2AlterTableAccessControl CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2AlterTableAccessControl(text);
            }

            public override Db2AlterTableAccessControl.Builder CreateBuilder(Db2AlterTableAccessControl node)
            {
                return new Db2AlterTableAccessControl.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2AlterTableAccessControl>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes the four children in slot order. CreateObject casts each ctx.Read() result by
            /// position, so it must read them back in exactly this order.
            /// </summary>
            protected override void WriteChildren(Db2AlterTableAccessControl node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.RowColumn);
                ctx.Write(node.Access);
                ctx.Write(node.CONTROL);
            }

            protected override Db2AlterTableAccessControl CreateObject(SerializerContext ctx)
            {
                return new Db2AlterTableAccessControl(
                    (Db2ActivateDeactivateKeyword)ctx.Read(),
                    (Db2RowColumnKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (Db2Keyword)ctx.Read(),
                    0
                    );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2AlterTableAccessControl>
        {
            private Db2ActivateDeactivateKeyword keyword;
            private Db2RowColumnKeyword rowColumn;

            /// <summary>
            /// With an origin, the builder starts from that node's Keyword and RowColumn; without
            /// one, both start null. The builder holds nothing for Access or CONTROL.
            /// </summary>
            public Builder(Db2AlterTableAccessControl origin = null) : base(origin) 
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                    rowColumn = origin.RowColumn;
                }
            }
            /// <summary>
            /// Gets the type identifier of <see cref="Db2AlterTableAccessControl"/> ast.
            /// </summary>
            public override int TypeId { get { return Db2Constants.AlterTableAccessControl; } }
            /// <summary>
            /// Gets or sets the <see cref="Db2ActivateDeactivateKeyword"/> ast.
            /// </summary>

            public Db2ActivateDeactivateKeyword Keyword
            {
                get
                {
                    return keyword;
                }
                set
                {
                    // Null is rejected only when there is no origin. With an origin a null value
                    // is accepted, and Copy then keeps the origin's Keyword.
                    if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
                    keyword = value;
                    SetModified();
                }
            }
            /// <summary>
            /// Gets or sets the <see cref="Db2RowColumnKeyword"/> ast.
            /// </summary>

            public Db2RowColumnKeyword RowColumn
            {
                get
                {
                    return rowColumn;
                }
                set
                {
                    if (Origin == null && value == null) throw new ArgumentNullException(nameof(value), "RowColumn value can't be null.");
                    rowColumn = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, builds through Copy, so null members fall back to the origin's
            /// children and the copy is tracked with CopyTrackerToken. Without one, asks Db2Emit
            /// for a new node from the two members and the builder's Comments. An
            /// ArgumentNullException from that call is rethrown as the exception
            /// GetMissingMemberException returns.
            /// </summary>
            protected override Db2AlterTableAccessControl BuildImpl()
            {
                if (Origin != null)
                {
                    var result = Origin.Copy(
                        keyword,
                        rowColumn,
                        this.CopyTrackerToken);
                    return result;
                }
                else
                {
                    try
                    {
                        return Db2Emit.Instance.AlterTableAccessControl(
                        keyword,
                        rowColumn,
                        Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
