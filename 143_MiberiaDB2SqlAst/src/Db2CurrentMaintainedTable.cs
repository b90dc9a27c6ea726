/*
 * Represents one node of the DB2 SQL syntax tree made of six keyword children, Current,
 * MAINTAINED, Table, TYPES, For and OPTIMIZATION, held in readonly fields that only constructors
 * set. The same child order is used everywhere: constructor parameters, GetSlot indexes 0 to 5,
 * the serializer's writes and reads, and the Db2Emit calls in Copy and Replace, so a change to one
 * must be mirrored in all. Normal nodes come from validating constructors that reject null
 * children, while error nodes keep only a location or raw text and leave the children null. The
 * lazily created NodeFactory, the exported Serializer and the nested Builder are the other ways
 * nodes are made.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast

{
    /// <summary>
    /// Nodes are immutable once constructed; a changed tree is produced through Replace or Builder,
    /// which return new instances.
    /// </summary>
    public class Db2CurrentMaintainedTable : Miberia.AnsiSql.AST.SqlExpr, IDb2Ast
        
    {
        /// <summary>
        /// The <see cref="Miberia.AnsiSql.AST.SqlKeyword"/> for element
        /// Current of this <see cref="Db2CurrentMaintainedTable"/>
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Current;
        /// <summary>
        /// The <see cref="Db2Keyword"/> for element
        /// MAINTAINED of this <see cref="Db2CurrentMaintainedTable"/>
        /// </summary>
        public readonly Db2Keyword MAINTAINED;
        /// <summary>
        /// The <see cref="Miberia.AnsiSql.AST.SqlKeyword"/> for element
        /// Table of this <see cref="Db2CurrentMaintainedTable"/>
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Table;
        /// <summary>
        /// The <see cref="Db2Keyword"/> for element
        /// TYPES of this <see cref="Db2CurrentMaintainedTable"/>
        /// </summary>
        public readonly Db2Keyword TYPES;
        /// <summary>
        /// The <see cref="Miberia.AnsiSql.AST.SqlKeyword"/> for element
        /// For of this <see cref="Db2CurrentMaintainedTable"/>
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword For;
        /// <summary>
        /// The <see cref="Db2Keyword"/> for element
        /// OPTIMIZATION of this <see cref="Db2CurrentMaintainedTable"/>
        /// </summary>
        public readonly Db2Keyword OPTIMIZATION;
        #region NodeName
        public const string NodeName = "CurrentMaintainedTable";
        #endregion
        #region Precedence
        /// <summary>
        /// Returns the <see cref="Miberia.AnsiSql.AST.Precedence"/> of this <see cref="Db2CurrentMaintainedTable"/>.
        /// </summary>
        protected override Miberia.AnsiSql.AST.Precedence Precedence { get { return Miberia.AnsiSql.AST.Precedence.Atomic; } }
        #endregion
        #region Constructor
        /// <summary>
        /// Reading Db2LanguageServices.InitToken here, and touching this field with a discard in
        /// each constructor, makes the language services' static initialization run before the
        /// first node of this type exists.
        /// </summary>
        private static readonly Nil InitToken = Db2LanguageServices.InitToken;
        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument, so a null child throws
        /// before the base constructor runs; because it either throws or returns true, the
        /// conditional always passes current on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentMaintainedTable(Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword mAINTAINED, Miberia.AnsiSql.AST.SqlKeyword table, Db2Keyword tYPES, Miberia.AnsiSql.AST.SqlKeyword for_, Db2Keyword oPTIMIZATION)
            : this(MemberValidation(current, mAINTAINED, table, tYPES, for_, oPTIMIZATION) ? current : default(Miberia.AnsiSql.AST.SqlKeyword), mAINTAINED, table, tYPES, for_, oPTIMIZATION, 0) { }

        /// <summary>
        /// Checks children in declaration order and names only the first null one, so with table
        /// and for_ both null the exception's ParamName is "Table".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword mAINTAINED, Miberia.AnsiSql.AST.SqlKeyword table, Db2Keyword tYPES, Miberia.AnsiSql.AST.SqlKeyword for_, Db2Keyword oPTIMIZATION)
        {
            string argNullMemberName = current == null ? "Current" : mAINTAINED == null ? "MAINTAINED" : table == null ? "Table" : tYPES == null ? "TYPES" : for_ == null ? "For" : oPTIMIZATION == null ? "OPTIMIZATION" : null;
            if (argNullMemberName != null)
                throw new ArgumentNullException(argNullMemberName, "Db2CurrentMaintainedTable must not contain null members.");
            return true;
        }
        /// <summary>
        /// The trailing int only keeps this signature apart from the internal six-argument
        /// constructor; this path does no null check, which lets the serializer's CreateObject hand
        /// its read values straight in.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentMaintainedTable(Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword mAINTAINED, Miberia.AnsiSql.AST.SqlKeyword table, Db2Keyword tYPES, Miberia.AnsiSql.AST.SqlKeyword for_, Db2Keyword oPTIMIZATION, int __filler) 
            : base(0)
        {
            _ = InitToken;
            this.Current = current;
            this.MAINTAINED = mAINTAINED;
            this.Table = table;
            this.TYPES = tYPES;
            this.For = for_;
            this.OPTIMIZATION = oPTIMIZATION;
        }
        #endregion
        #region Error Ctors
        /// <summary>
        /// Validates like the plain constructor, then forwards the location to the protected
        /// overload below, which builds a non-error node (isError false) at that location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentMaintainedTable(Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword mAINTAINED, Miberia.AnsiSql.AST.SqlKeyword table, Db2Keyword tYPES, Miberia.AnsiSql.AST.SqlKeyword for_, Db2Keyword oPTIMIZATION, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(current, mAINTAINED, table, tYPES, for_, oPTIMIZATION) ? current : default(Miberia.AnsiSql.AST.SqlKeyword), mAINTAINED, table, tYPES, for_, oPTIMIZATION) { }

        [ExcludeFromCodeCoverage]
        protected Db2CurrentMaintainedTable(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword mAINTAINED, Miberia.AnsiSql.AST.SqlKeyword table, Db2Keyword tYPES, Miberia.AnsiSql.AST.SqlKeyword for_, Db2Keyword oPTIMIZATION) 
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Current = current;
            this.MAINTAINED = mAINTAINED;
            this.Table = table;
            this.TYPES = tYPES;
            this.For = for_;
            this.OPTIMIZATION = oPTIMIZATION;
        }
        /// <summary>
        /// Lets a derived type choose the error flag itself; no children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentMaintainedTable(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        /// <summary>
        /// Error node built from raw text; NodeFactory's text-based CreateErrorNode calls this, and
        /// all six children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentMaintainedTable(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        #endregion
        #region PlainAtom Ctors
        /// <summary>
        /// Error node at a location: isError is passed as true and the children stay null;
        /// NodeFactory's location-based CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentMaintainedTable(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected Db2CurrentMaintainedTable(PlainAtom node) : base(node) { _ = InitToken; }
        #endregion
        #region AstType
        /// <summary>
        /// Must return the same constant as Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.CurrentMaintainedTable; } }
        #endregion
        #region GetSlot
        /// <summary>
        /// Maps index 0 to 5 onto the children in declaration order, e.g. index 3 yields TYPES; any
        /// other index, including a negative one, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Current);
                case 1: return slot.Fill(this.MAINTAINED);
                case 2: return slot.Fill(this.Table);
                case 3: return slot.Fill(this.TYPES);
                case 4: return slot.Fill(this.For);
                case 5: return slot.Fill(this.OPTIMIZATION);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Has to equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }
        #endregion
        #region Factory
        /// <summary>
        /// Supplies error nodes from a location or raw text and creates a Builder seeded with an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Ast.Db2CurrentMaintainedTable, Ast.Db2CurrentMaintainedTable.Builder>
        {

            protected override Db2CurrentMaintainedTable CreateErrorNode(ref LocationInfo location) { return new Ast.Db2CurrentMaintainedTable(ref location); }
            protected override Db2CurrentMaintainedTable CreateErrorNode(Sequence<PlainAtom> text) { return new Ast.Db2CurrentMaintainedTable(text); }
            public override Ast.Db2CurrentMaintainedTable.Builder CreateBuilder(Ast.Db2CurrentMaintainedTable node) { return new Ast.Db2CurrentMaintainedTable.Builder(node); }

        }
        private static NodeFactory factory;
        /// <summary>
        /// The factory is made on first access and the same instance is returned afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2CurrentMaintainedTable, Db2CurrentMaintainedTable.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        #endregion
        #region Serializer
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; Key ties the serialized data to this
        /// node kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.DB2.Sql.Ast.Db2CurrentMaintainedTable>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Write order here must match the read order in CreateObject; swapping two writes
            /// would put, say, a Db2Keyword where a SqlKeyword cast is expected on reading, which
            /// throws InvalidCastException.
            /// </summary>
            protected override void WriteChildren(Ast.Db2CurrentMaintainedTable node, SerializerContext ctx)
            {
               ctx.Write(node.Current);
               ctx.Write(node.MAINTAINED);
               ctx.Write(node.Table);
               ctx.Write(node.TYPES);
               ctx.Write(node.For);
               ctx.Write(node.OPTIMIZATION);
            }
            /// <summary>
            /// Reads the six children in write order and reaches the unvalidated constructor by
            /// passing 0 as the filler, so a null read from the stream is not rejected here.
            /// </summary>
            protected override Ast.Db2CurrentMaintainedTable CreateObject(SerializerContext ctx) { return new Miberia.DB2.Sql.Ast.Db2CurrentMaintainedTable((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.DB2.Sql.Ast.Db2Keyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.DB2.Sql.Ast.Db2Keyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.DB2.Sql.Ast.Db2Keyword)ctx.Read(), 0); }
        }
        #endregion
        #region Copy
        /// <summary>
        /// Builds a new node from the same child references through Db2Emit, then TrackCopy records
        /// the clone against this node; trackerTokenSource defaults to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2CurrentMaintainedTable Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var clone = Db2Emit.Instance.CreateCurrentMaintainedTable(this.Current, this.MAINTAINED, this.Table, this.TYPES, this.For, this.OPTIMIZATION);
            this.TrackCopy(clone, trackerTokenSource);
            return clone;
        }
        #endregion
        #region Replace
        /// <summary>
        /// Applies the context to each child in slot order and builds a fresh node from the results
        /// through Db2Emit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateCurrentMaintainedTable(ctx.Apply(this.Current), ctx.Apply(this.MAINTAINED), ctx.Apply(this.Table), ctx.Apply(this.TYPES), ctx.Apply(this.For), ctx.Apply(this.OPTIMIZATION));
        }
        #endregion
        #region Language Services
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
        #endregion
        /// <summary>
        /// A builder for <see cref="Db2CurrentMaintainedTable"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2CurrentMaintainedTable>
        {
            /// <summary>
            /// Constructor that creates an uninitialized <see cref="Db2CurrentMaintainedTable.Builder"/>.
            /// </summary>
            /// <param name="origin">The <see cref="Db2CurrentMaintainedTable"/> object to use as template for the new instance.</param>
            public Builder(Db2CurrentMaintainedTable origin = null) : base(origin) { }

            public override int TypeId { get { return Db2Constants.CurrentMaintainedTable; } }

            /// <summary>
            /// With an Origin the result is a tracked copy of it; otherwise Db2Emit builds the node
            /// from the collected Comments, and an ArgumentNullException from a missing child
            /// becomes the builder's missing-member exception.
            /// </summary>
            protected override Db2CurrentMaintainedTable BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return Db2Emit.Instance.CurrentMaintainedTable(this.Comments);
                }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }
        #region Node Specific Members
        /// <summary>
        /// Returned as the serializer Key, so it has to stay distinct from the keys of other node
        /// kinds, such as the one in Db2CurrentMdcRolloutMode.
        /// </summary>
        private const long uniqueKey = 639276723740617297L;
        #endregion
    }
}
