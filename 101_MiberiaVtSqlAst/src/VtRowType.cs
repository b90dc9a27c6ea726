/*
 * Represents a ROW data type in the syntax tree as four children: the ROW keyword, an opening
 * parenthesis, a comma-separated sequence of column definitions and a closing parenthesis. Nodes
 * come either from the validating constructors, which reject any null child, or as error nodes
 * from a location or raw text, which leave every child field null. Tree code reads the children
 * through GetSlot in that fixed order, and the Serializer writes and reads them in the same order.
 * Copy, Replace and the Builder all return new nodes through VtEmit.Instance, since every child
 * field is readonly.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Vt.Sql.Ast
{
    public class VtRowType : Miberia.AnsiSql.AST.SqlDataType
    {
        /// <summary>
        /// Child fields are set only in the constructors; on nodes from the error constructors they
        /// stay null.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Row;
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
        public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> ColumnDefinition;
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
        public const string NodeName = "RowType";
        /// <summary>
        /// Assigned in the static constructor from VtLanguageServices.InitToken, which makes
        /// VtLanguageServices run its static initialization before this type is used; the instance
        /// constructors only read it.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Filled lazily by the Factory property on first use and reused afterwards.
        /// </summary>
        private static VtRowType.NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key as the key of this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723730658215L;

        static VtRowType()
        {
            VtRowType.InitToken = VtLanguageServices.InitToken;
        }

        /// <summary>
        /// Ignores the format argument and returns the same keyword text for every format.
        /// </summary>
        public override string GetName(Miberia.AnsiSql.AST.NameFormat format)
        {
            return "ROW";
        }

        /// <summary>
        /// MemberValidation throws before any field is stored if a child is null, and otherwise
        /// returns true, so the conditional always passes row through unchanged. The trailing 0
        /// selects the protected overload that stores the children without checking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtRowType(Miberia.AnsiSql.AST.SqlKeyword row, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> columnDefinition, Miberia.AnsiSql.AST.SqlPunctuator rpar)
          : this(MemberValidation(row, lpar, columnDefinition, rpar) ? row : null, lpar, columnDefinition, rpar, 0)
        {
        }

        /// <summary>
        /// Checks the children in declaration order and names only the first null one; for example,
        /// with Lpar and Rpar both null, the exception names Lpar. It returns true only so it can
        /// sit inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword row, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> columnDefinition, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            string name;
            if (row == null)
                name = "Row";
            else if (lpar == null)
                name = "Lpar";
            else if (columnDefinition == null)
                name = "ColumnDefinition";
            else if (rpar == null)
                name = "Rpar";
            else
                name = null;
            if (name != null)
                throw new ArgumentNullException(name, "VtRowType must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the children without any null check; the unused int only separates this overload
        /// from the internal validating one with the same four child parameters. The deserializer
        /// calls it directly, so children read from a stream are stored as they are.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtRowType(Miberia.AnsiSql.AST.SqlKeyword row, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> columnDefinition, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler)
          : base(0)
        {
            _ = VtRowType.InitToken;
            this.Row = row;
            this.Lpar = lpar;
            this.ColumnDefinition = columnDefinition;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Runs the same validation as the four-argument constructor, but the node also records the
        /// given source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtRowType(Miberia.AnsiSql.AST.SqlKeyword row, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> columnDefinition, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(row, lpar, columnDefinition, rpar) ? row : null, lpar, columnDefinition, rpar)
        {
        }

        /// <summary>
        /// Stores the children along with a location and passes false to the base, so the node is
        /// not flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtRowType(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword row, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> columnDefinition, Miberia.AnsiSql.AST.SqlPunctuator rpar)
          : base(ref locationInfo, false)
        {
            _ = VtRowType.InitToken;
            this.Row = row;
            this.Lpar = lpar;
            this.ColumnDefinition = columnDefinition;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Sets no child field; the caller chooses through isError whether the node counts as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtRowType(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = VtRowType.InitToken;
        }

        /// <summary>
        /// Used by NodeFactory to make an error node from raw text; no child field is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtRowType(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        {
            _ = VtRowType.InitToken;
        }

        /// <summary>
        /// Error node for a location: passes true as the error flag and sets no child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtRowType(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = VtRowType.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtRowType(PlainAtom node) : base(node)
        {
            _ = VtRowType.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => VtConstants.RowType;

        /// <summary>
        /// Exposes the children to generic tree code by position: 0 the ROW keyword, 1 the opening
        /// parenthesis, 2 the column definition sequence, 3 the closing parenthesis. The sequence
        /// fills the slot itself instead of being passed as one atom. Valid indexes run from 0 to
        /// SlotCount - 1, and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Zenletia.Common.AST.Atom)((Miberia.AnsiSql.AST.SqlKeyword)this.Row));
                case 1:
                    return slot.Fill((Zenletia.Common.AST.Atom)((Miberia.AnsiSql.AST.SqlPunctuator)this.Lpar));
                case 2:
                    return this.ColumnDefinition.Fill(ref slot);
                case 3:
                    return slot.Fill((Zenletia.Common.AST.Atom)((Miberia.AnsiSql.AST.SqlPunctuator)this.Rpar));
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Creates the NodeFactory on first access, stores it in the static field and returns that
        /// same instance on later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<VtRowType, VtRowType.Builder> Factory
        {
            get
            {
                return VtRowType.factory ?? (VtRowType.factory = new VtRowType.NodeFactory());
            }
        }

        /// <summary>
        /// Only the column definitions can be replaced; the ROW keyword and both parentheses are
        /// reused from this node. A null argument keeps the current sequence, so Copy() with no
        /// arguments yields a new node with the same children. The copy is then recorded through
        /// TrackCopy, using trackerTokenSource if one is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtRowType Copy(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> columnDefinition = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            VtRowType node = VtEmit.Instance.CreateRowType(this.Row, this.Lpar, columnDefinition ?? this.ColumnDefinition, this.Rpar);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Passes each child through the replacer context and builds a new node from the results;
        /// this node itself is not changed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return VtEmit.Instance.CreateRowType(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Row), ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Lpar), ctx.Apply<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma>(this.ColumnDefinition), ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => VtLanguageServices.Instance;

        /// <summary>
        /// Supplies error nodes and builders for Factory; both error forms use the constructors
        /// that leave the children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtRowType, VtRowType.Builder>
        {
            protected override VtRowType CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new VtRowType(ref location);
            }

            protected override VtRowType CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new VtRowType(text);
            }

            public override VtRowType.Builder CreateBuilder(VtRowType node)
            {
                return new VtRowType.Builder(node);
            }
        }

        /// <summary>
        /// Found through the Export attribute as an ISerializerDelegate. WriteChildren and
        /// CreateObject must handle the children in the same order (keyword, opening parenthesis,
        /// sequence, closing parenthesis), because reordering only one side would misread every
        /// stored node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<VtRowType>
        {
            public override long Key => VtRowType.uniqueKey;

            protected override void WriteChildren(VtRowType node, SerializerContext ctx)
            {
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Row);
                ctx.Write<Miberia.AnsiSql.AST.SqlPunctuator>(node.Lpar);
                SequenceExt.Serialize<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma>(node.ColumnDefinition, ctx);
                ctx.Write<Miberia.AnsiSql.AST.SqlPunctuator>(node.Rpar);
            }

            protected override VtRowType CreateObject(SerializerContext ctx)
            {
                // Reads in write order and calls the non-validating constructor, so nulls read
                // from the stream are not rejected here.
                return new VtRowType((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable counterpart for editing or creating a node. Only the column definitions can be
        /// edited, either as a whole sequence or through a lazily created sequence builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtRowType>
        {
            private Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> columnDefinition;
            private SequenceBuilder<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> columnDefinitionBuilder;

            /// <summary>
            /// With an origin, starts from the origin's column definitions; without one, the
            /// sequence stays null until it is set.
            /// </summary>
            public Builder(VtRowType origin = null) : base(origin)
            {
                if (origin == null)
                    return;
                this.columnDefinition = origin.ColumnDefinition;
            }

            public override int TypeId => VtConstants.RowType;

            /// <summary>
            /// Created on first access from the current sequence. Once it exists, BuildImpl builds
            /// from it and ignores the stored sequence.
            /// </summary>
            public SequenceBuilder<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> ColumnDefinitionBuilder
            {
                get
                {
                    return this.columnDefinitionBuilder ?? (this.columnDefinitionBuilder = this.CreateSequenceBuilder<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma>(this.columnDefinition));
                }
            }

            public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma> ColumnDefinition
            {
                get => this.columnDefinition;
                // Marks the builder modified and drops any existing sequence builder, so BuildImpl
                // uses the new value and not edits made through an earlier builder.
                set
                {
                    this.columnDefinition = value;
                    this.SetModified();
                    this.columnDefinitionBuilder = (SequenceBuilder<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma>)null;
                }
            }

            /// <summary>
            /// With an origin, copies it using the built or stored sequence and keeps the origin's
            /// keyword and parentheses. Without an origin, VtEmit.Instance.RowType creates the node
            /// from the sequence and comments, and any ArgumentNullException is turned into the
            /// builder's missing-member exception.
            /// </summary>
            protected override VtRowType BuildImpl()
            {
                if ((object)this.Origin != null)
                    return this.Origin.Copy((Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma>)this.columnDefinitionBuilder?.Build() ?? this.columnDefinition, this.CopyTrackerToken);
                try
                {
                    return VtEmit.Instance.RowType((Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnDefinition, Miberia.AnsiSql.AST.SqlComma>)this.columnDefinitionBuilder?.Build() ?? this.columnDefinition, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
