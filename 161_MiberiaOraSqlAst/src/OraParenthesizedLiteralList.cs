/*
 * Represents an Oracle parenthesized literal list (a left parenthesis, a sequence of literals and
 * commas, and a right parenthesis) as an immutable syntax-tree node. The validating constructors
 * null-check all three parts before storing them. The error-node constructors pass only a location
 * or raw text to the base class. GetSlot exposes the parts in source order, and the nested
 * Serializer writes and reads them in that same order. Copy and Replace rebuild the node through
 * OraEmit, and the Builder collects a new literal list before building either a fresh node or a
 * copy of its origin node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using SqlName = Miberia.AnsiSql.AST.SqlName;
using SqlLiteral = Miberia.AnsiSql.AST.SqlLiteral;
using SqlPunctuator = Miberia.AnsiSql.AST.SqlPunctuator;
using SqlComma = Miberia.AnsiSql.AST.SqlComma;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
  // LANGUAGE: ORACLE 
  [System.Diagnostics.CodeAnalysis.SuppressMessage("MoveFile", "Move the file into a directory matching the C# namespace structure.", Justification = "Miberia Arch Pattern")]

  // PARSER: <oraParenthesizedLiteralList> ::= LPAR <oraLiteralList> RPAR
  public class OraParenthesizedLiteralList : OraCompound
  {
    public readonly SqlPunctuator Lpar;
    /// <summary>
    /// The literals and commas between the parentheses; GetSlot gives this whole sequence the
    /// single slot at index 1 and lets it fill that slot itself.
    /// </summary>
    public readonly Sequence<SqlLiteral, SqlComma> LiteralList;
    public readonly SqlPunctuator Rpar;

    public const string NodeName = "ParenthesizedLiteralList";
    
    /// <summary>
    /// A constructor initializer cannot run statements first, so the null check sits inside the
    /// argument. MemberValidation either throws or returns true, so lpar is always passed on
    /// unchanged, and the trailing 0 selects the protected storing constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
        internal OraParenthesizedLiteralList(SqlPunctuator lpar, Sequence<SqlLiteral, SqlComma> literalList, SqlPunctuator rpar) :
            this(MemberValidation(lpar, literalList, rpar)?lpar:null, literalList, rpar, 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlLiteral, SqlComma> literalList, SqlPunctuator rpar)
        {
            // Checks Lpar, LiteralList and Rpar in that order and names only the first null one;
            // for example, a null literalList together with a null rpar reports LiteralList as the
            // parameter name.
            string missing_member= lpar == null? "Lpar": literalList == null? "LiteralList": rpar == null? "Rpar": null;
            if (missing_member != null)
                throw new ArgumentNullException(missing_member, "OraParenthesizedLiteralList must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the parts without any checks; the unused int parameter only gives it a signature
        /// distinct from the internal three-argument constructor, and the Serializer calls it
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraParenthesizedLiteralList(SqlPunctuator lpar, Sequence<SqlLiteral, SqlComma> literalList, SqlPunctuator rpar, int __filler) : base(0)
        {
            this.Lpar = lpar;
            this.LiteralList = literalList;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Uses the same validation trick as the three-argument constructor, but also hands the
        /// source location to the base class with the error flag set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraParenthesizedLiteralList(SqlPunctuator lpar, Sequence<SqlLiteral, SqlComma> literalList, SqlPunctuator rpar, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(lpar, literalList, rpar)?lpar:null, literalList, rpar) {
        }

        [ExcludeFromCodeCoverage]
        protected OraParenthesizedLiteralList(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SqlLiteral, SqlComma> literalList, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.LiteralList = literalList;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraParenthesizedLiteralList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal OraParenthesizedLiteralList(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Error-node constructor used by NodeFactory; it passes true as the error flag and never
        /// assigns Lpar, LiteralList or Rpar, so all three stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraParenthesizedLiteralList(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected OraParenthesizedLiteralList(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.ParenthesizedLiteralList; } }

        /// <summary>
        /// Indexes 0, 1 and 2 map to Lpar, LiteralList and Rpar, matching SlotCount of 3; any other
        /// index throws ArgumentException. The returned value is whatever the chosen part's Fill
        /// call returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return slot.Fill(this.Lpar);
            case 1: return this.LiteralList.Fill(ref slot);
            case 2: return slot.Fill(this.Rpar);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        public static Factory<OraParenthesizedLiteralList, Builder> Factory { get {
            // The factory is created on first access and then reused from the static field.
            return OraParenthesizedLiteralList.factory ?? (OraParenthesizedLiteralList.factory= new NodeFactory());
        } }

        /// <summary>
        /// A null literalList keeps this node's list, so this method cannot clear it. Both
        /// parentheses always come from this node, and TrackCopy is then called with the new node
        /// and the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraParenthesizedLiteralList Copy(Sequence<SqlLiteral, SqlComma> literalList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateParenthesizedLiteralList(this.Lpar, literalList ?? this.LiteralList, this.Rpar);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the three parts goes through ctx.Apply, and the results form a new node
            // through OraEmit.
            return OraEmit.Instance.CreateParenthesizedLiteralList(ctx.Apply(this.Lpar), ctx.Apply(this.LiteralList), ctx.Apply(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraParenthesizedLiteralList, Builder>
        {
            protected override OraParenthesizedLiteralList CreateErrorNode(ref LocationInfo location)
            {
                return new OraParenthesizedLiteralList(ref location);
            }

            protected override OraParenthesizedLiteralList CreateErrorNode(Sequence<PlainAtom> text) { return new OraParenthesizedLiteralList(text); }

            public override Builder CreateBuilder(OraParenthesizedLiteralList node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraParenthesizedLiteralList>
        {
            public override long Key { get { return OraParenthesizedLiteralList.uniqueKey; } }

            protected override void WriteChildren(OraParenthesizedLiteralList node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.LiteralList.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            protected override OraParenthesizedLiteralList CreateObject(SerializerContext ctx)
            {
                // Reads the parts in exactly the order WriteChildren wrote them (Lpar, list,
                // Rpar), so the two methods must change together.
                return new OraParenthesizedLiteralList((SqlPunctuator)ctx.Read(), Sequence<SqlLiteral, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        private static NodeFactory factory;
        
        /// <summary>
        /// The value that Serializer.Key reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723780242939L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraParenthesizedLiteralList>
        {
            /// <summary>
            /// Holds a list that was set directly or taken from the origin; once literalListBuilder
            /// exists, its built result takes precedence over this field in BuildImpl.
            /// </summary>
            private Sequence<SqlLiteral, SqlComma> literalList;
            private SequenceBuilder<SqlLiteral, SqlComma> literalListBuilder;

            public Builder(OraParenthesizedLiteralList origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.literalList = origin.LiteralList;
                }
            }

            public override int TypeId { get { return OraConstants.ParenthesizedLiteralList; } }

            public SequenceBuilder<SqlLiteral, SqlComma> LiteralListBuilder
            {
                // Created on first access from the current literalList, so later edits made
                // through it go to the builder rather than to the stored sequence.
                get { return this.literalListBuilder ?? (this.literalListBuilder = this.CreateSequenceBuilder(this.literalList)); }
            }

            public Sequence<SqlLiteral, SqlComma> LiteralList {
                get { return this.literalList; }
                set {
                    this.literalList = value;
                    this.SetModified();
                    // Dropping the builder lets the newly assigned sequence win in BuildImpl,
                    // instead of a builder that was started from the old list.
                    this.literalListBuilder = null;
                }
            }

            protected override OraParenthesizedLiteralList BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the result is a copy that keeps the origin's parentheses; if
                    // both the builder and literalList are null, Copy falls back to the origin's
                    // own list.
                    return this.Origin.Copy(this.literalListBuilder?.Build() ?? this.literalList, this.CopyTrackerToken);
                }
                // Without an origin, OraEmit builds the node together with the builder's comments;
                // a missing member surfaces as ArgumentNullException and is rethrown as the
                // builder's missing-member exception.
                try { return OraEmit.Instance.ParenthesizedLiteralList(this.literalListBuilder?.Build() ?? this.literalList, this.Comments); }
                catch (ArgumentNullException inner) { throw this.GetMissingMemberException(inner); }
            }
        }
    }
}
