/*
 * Represents a DB2 SQL syntax-tree node holding four keyword children, Current, MDC, ROLLOUT and
 * MODE, in readonly fields set only by constructors. That order is fixed across the constructors,
 * GetSlot indexes 0 to 3, the Serializer's writes and reads and the Db2Emit calls in Copy and
 * Replace. Validating constructors refuse any null child, error constructors keep only a location
 * or raw text, and the lazily created NodeFactory, the exported Serializer and the nested Builder
 * produce nodes through these paths.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast

{
    public class Db2CurrentMdcRolloutMode : Miberia.AnsiSql.AST.SqlExpr, IDb2Ast
        
    {
        /// <summary>
        /// The <see cref="Miberia.AnsiSql.AST.SqlKeyword"/> for element
        /// Current of this <see cref="Db2CurrentMdcRolloutMode"/>
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Current;
        /// <summary>
        /// The <see cref="Db2Keyword"/> for element
        /// MDC of this <see cref="Db2CurrentMdcRolloutMode"/>
        /// </summary>
        public readonly Db2Keyword MDC;
        /// <summary>
        /// The <see cref="Db2Keyword"/> for element
        /// ROLLOUT of this <see cref="Db2CurrentMdcRolloutMode"/>
        /// </summary>
        public readonly Db2Keyword ROLLOUT;
        /// <summary>
        /// The <see cref="Db2Keyword"/> for element
        /// MODE of this <see cref="Db2CurrentMdcRolloutMode"/>
        /// </summary>
        public readonly Db2Keyword MODE;
        #region NodeName
        public const string NodeName = "CurrentMdcRolloutMode";
        #endregion
        #region Precedence
        /// <summary>
        /// Returns the <see cref="Miberia.AnsiSql.AST.Precedence"/> of this <see cref="Db2CurrentMdcRolloutMode"/>.
        /// </summary>
        protected override Miberia.AnsiSql.AST.Precedence Precedence { get { return Miberia.AnsiSql.AST.Precedence.Atomic; } }
        #endregion
        #region Constructor
        /// <summary>
        /// Forces Db2LanguageServices' static setup to run before any node of this type is
        /// constructed; each constructor reads it with a discard for the same purpose.
        /// </summary>
        private static readonly Nil InitToken = Db2LanguageServices.InitToken;
        /// <summary>
        /// A null child makes MemberValidation throw while the constructor arguments are evaluated,
        /// so no partly built node exists; on success current is passed unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentMdcRolloutMode(Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword mDC, Db2Keyword rOLLOUT, Db2Keyword mODE)
            : this(MemberValidation(current, mDC, rOLLOUT, mODE) ? current : default(Miberia.AnsiSql.AST.SqlKeyword), mDC, rOLLOUT, mODE, 0) { }

        /// <summary>
        /// Reports only the first null child in the order Current, MDC, ROLLOUT, MODE; with rOLLOUT
        /// and mODE both null the ParamName is "ROLLOUT".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword mDC, Db2Keyword rOLLOUT, Db2Keyword mODE)
        {
            string argNullMemberName = current == null ? "Current" : mDC == null ? "MDC" : rOLLOUT == null ? "ROLLOUT" : mODE == null ? "MODE" : null;
            if (argNullMemberName != null)
                throw new ArgumentNullException(argNullMemberName, "Db2CurrentMdcRolloutMode must not contain null members.");
            return true;
        }
        /// <summary>
        /// No null check on this path; the int makes the overload differ from the internal
        /// four-argument one, and CreateObject reaches it by passing 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentMdcRolloutMode(Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword mDC, Db2Keyword rOLLOUT, Db2Keyword mODE, int __filler) 
            : base(0)
        {
            _ = InitToken;
            this.Current = current;
            this.MDC = mDC;
            this.ROLLOUT = rOLLOUT;
            this.MODE = mODE;
        }
        #endregion
        #region Error Ctors
        /// <summary>
        /// Validated variant that attaches a source location; it ends in the overload below, which
        /// marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentMdcRolloutMode(Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword mDC, Db2Keyword rOLLOUT, Db2Keyword mODE, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(current, mDC, rOLLOUT, mODE) ? current : default(Miberia.AnsiSql.AST.SqlKeyword), mDC, rOLLOUT, mODE) { }

        [ExcludeFromCodeCoverage]
        protected Db2CurrentMdcRolloutMode(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword current, Db2Keyword mDC, Db2Keyword rOLLOUT, Db2Keyword mODE) 
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Current = current;
            this.MDC = mDC;
            this.ROLLOUT = rOLLOUT;
            this.MODE = mODE;
        }
        /// <summary>
        /// The error flag is chosen by the caller; children are left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentMdcRolloutMode(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        /// <summary>
        /// Used by NodeFactory's text-based CreateErrorNode; the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentMdcRolloutMode(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        #endregion
        #region PlainAtom Ctors
        /// <summary>
        /// Used by NodeFactory for location-based error nodes; isError is true and no children are
        /// set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentMdcRolloutMode(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected Db2CurrentMdcRolloutMode(PlainAtom node) : base(node) { _ = InitToken; }
        #endregion
        #region AstType
        /// <summary>
        /// Kept equal to Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.CurrentMdcRolloutMode; } }
        #endregion
        #region GetSlot
        /// <summary>
        /// Index 0 is Current through 3 for MODE, e.g. 2 gives ROLLOUT; 4 or above, or a negative
        /// index, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Current);
                case 1: return slot.Fill(this.MDC);
                case 2: return slot.Fill(this.ROLLOUT);
                case 3: return slot.Fill(this.MODE);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Four, matching GetSlot's cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }
        #endregion
        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Ast.Db2CurrentMdcRolloutMode, Ast.Db2CurrentMdcRolloutMode.Builder>
        {

            protected override Db2CurrentMdcRolloutMode CreateErrorNode(ref LocationInfo location) { return new Ast.Db2CurrentMdcRolloutMode(ref location); }
            protected override Db2CurrentMdcRolloutMode CreateErrorNode(Sequence<PlainAtom> text) { return new Ast.Db2CurrentMdcRolloutMode(text); }
            public override Ast.Db2CurrentMdcRolloutMode.Builder CreateBuilder(Ast.Db2CurrentMdcRolloutMode node) { return new Ast.Db2CurrentMdcRolloutMode.Builder(node); }

        }
        /// <summary>
        /// Created on first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<Db2CurrentMdcRolloutMode, Db2CurrentMdcRolloutMode.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        #endregion
        #region Serializer
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; the Key property returns uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Miberia.DB2.Sql.Ast.Db2CurrentMdcRolloutMode>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes the four children in slot order; CreateObject reads them back in this same
            /// order and casts each, so both must change together.
            /// </summary>
            protected override void WriteChildren(Ast.Db2CurrentMdcRolloutMode node, SerializerContext ctx)
            {
               ctx.Write(node.Current);
               ctx.Write(node.MDC);
               ctx.Write(node.ROLLOUT);
               ctx.Write(node.MODE);
            }
            /// <summary>
            /// Passes 0 to pick the unvalidated constructor, so nulls from the stream reach the
            /// fields.
            /// </summary>
            protected override Ast.Db2CurrentMdcRolloutMode CreateObject(SerializerContext ctx) { return new Miberia.DB2.Sql.Ast.Db2CurrentMdcRolloutMode((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.DB2.Sql.Ast.Db2Keyword)ctx.Read(), (Miberia.DB2.Sql.Ast.Db2Keyword)ctx.Read(), (Miberia.DB2.Sql.Ast.Db2Keyword)ctx.Read(), 0); }
        }
        #endregion
        #region Copy
        /// <summary>
        /// The clone shares this node's child references; TrackCopy then links clone and source
        /// using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2CurrentMdcRolloutMode Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var clone = Db2Emit.Instance.CreateCurrentMdcRolloutMode(this.Current, this.MDC, this.ROLLOUT, this.MODE);
            this.TrackCopy(clone, trackerTokenSource);
            return clone;
        }
        #endregion
        #region Replace
        /// <summary>
        /// Each child goes through ctx.Apply in slot order and the results form a new node; this
        /// node is left as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateCurrentMdcRolloutMode(ctx.Apply(this.Current), ctx.Apply(this.MDC), ctx.Apply(this.ROLLOUT), ctx.Apply(this.MODE));
        }
        #endregion
        #region Language Services
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }
        #endregion
        /// <summary>
        /// A builder for <see cref="Db2CurrentMdcRolloutMode"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2CurrentMdcRolloutMode>
        {
            /// <summary>
            /// Constructor that creates an uninitialized <see cref="Db2CurrentMdcRolloutMode.Builder"/>.
            /// </summary>
            /// <param name="origin">The <see cref="Db2CurrentMdcRolloutMode"/> object to use as template for the new instance.</param>
            public Builder(Db2CurrentMdcRolloutMode origin = null) : base(origin) { }

            public override int TypeId { get { return Db2Constants.CurrentMdcRolloutMode; } }

            /// <summary>
            /// Copies Origin when present; otherwise Db2Emit builds from Comments, and a missing
            /// child's ArgumentNullException is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override Db2CurrentMdcRolloutMode BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return Db2Emit.Instance.CurrentMdcRolloutMode(this.Comments);
                }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }
        #region Node Specific Members
        /// <summary>
        /// Serializer key for this node kind; it must differ from every other node's key, including
        /// Db2CurrentMaintainedTable's.
        /// </summary>
        private const long uniqueKey = 639276723740619662L;
        #endregion
    }
}
