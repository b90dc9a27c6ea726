using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    [Category("Statement", true, false)]
    [GrammarElement("INLINE PRAGMA", true, false)]
    public class OraPlPragmaInline : OraPlPragma
    {
        public readonly SqlKeyword Inline;
        public readonly SqlPunctuator Lpar;
        public readonly SqlName SubProgram;
        public readonly SqlPunctuator Comma;
        public readonly SqlLiteralExpr YesNo;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "PlPragmaInline";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag the serialized form of this node type.
        /// </summary>
        private const long uniqueKey = 639276723780631990L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlPragmaInline(OraKeyword pragma, SqlKeyword inline, SqlPunctuator lpar, SqlName subProgram, SqlPunctuator comma, SqlLiteralExpr yesNo, SqlPunctuator rpar) : this(MemberValidation(pragma, inline, lpar, subProgram, comma, yesNo, rpar) ? pragma : null, inline, lpar, subProgram, comma, yesNo, rpar, 0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword pragma, SqlKeyword inline, SqlPunctuator lpar, SqlName subProgram, SqlPunctuator comma, SqlLiteralExpr yesNo, SqlPunctuator rpar)
        {
            // The nested conditional checks the children in slot order and names only the first
            // null one. For example, if both lpar and rpar are null, the exception's ParamName is
            // "Lpar".
            var nullMember = ((pragma == null) ? "Pragma" : (inline == null ? "Inline" : lpar == null ? "Lpar" : subProgram == null ? "SubProgram" : comma == null ? "Comma" : yesNo == null ? "YesNo" : rpar == null ? "Rpar" : null));
            if (nullMember != null)
            {
                throw new System.ArgumentNullException(nullMember, "OraPlPragmaInline must not contain null members.");
            }
            // It always returns true when it returns at all, which lets the call sit inside a
            // constructor-initializer ternary.
            return true;
        }
        /// <summary>
        /// Assigns the children without null checks; __filler exists only to set this signature
        /// apart from the internal overload that has the same parameters. The serializer's
        /// CreateObject uses this constructor, so deserialized children are not validated.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlPragmaInline(OraKeyword pragma, SqlKeyword inline, SqlPunctuator lpar, SqlName subProgram, SqlPunctuator comma, SqlLiteralExpr yesNo, SqlPunctuator rpar, int __filler) : base(pragma, 0)
        {
            Inline = inline;
            Lpar = lpar;
            SubProgram = subProgram;
            Comma = comma;
            YesNo = yesNo;
            Rpar = rpar;
        }
        /// <summary>
        /// Runs the same validation as the first constructor, then chains to the location-carrying
        /// constructor so the node keeps its source position.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlPragmaInline(OraKeyword pragma, SqlKeyword inline, SqlPunctuator lpar, SqlName subProgram, SqlPunctuator comma, SqlLiteralExpr yesNo, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(pragma, inline, lpar, subProgram, comma, yesNo, rpar) ? pragma : null, inline, lpar, subProgram, comma, yesNo, rpar)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlPragmaInline(ref LocationInfo locationInfo, OraKeyword pragma, SqlKeyword inline, SqlPunctuator lpar, SqlName subProgram, SqlPunctuator comma, SqlLiteralExpr yesNo, SqlPunctuator rpar) : base(ref locationInfo, pragma)
        {
            Inline = inline;
            Lpar = lpar;
            SubProgram = subProgram;
            Comma = comma;
            YesNo = yesNo;
            Rpar = rpar;
        }
        /// <summary>
        /// Leaves all six fields of this class null; it only forwards the location and error flag
        /// to the base class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlPragmaInline(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// NodeFactory uses this to build an error node from raw text, so every child field stays
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPlPragmaInline(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Passes true as the base error flag; NodeFactory uses this to make an error node at a
        /// source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPlPragmaInline(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlPragmaInline(PlainAtom node) : base(node)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.PlPragmaInline;
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Pragma);
                case 1:
                    return slot.Fill(Inline);
                case 2:
                    return slot.Fill(Lpar);
                case 3:
                    return slot.Fill(SubProgram);
                case 4:
                    return slot.Fill(Comma);
                case 5:
                    return slot.Fill(YesNo);
                case 6:
                    return slot.Fill(Rpar);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 7;
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraPlPragmaInline, OraPlPragmaInline.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override OraPlPragma CopyPlPragma(ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing null for both members makes Copy keep this node's own subprogram name and
            // literal.
            return Copy(null, null, trackerTokenSource);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlPragmaInline Copy(SqlName subProgram = null, SqlLiteralExpr yesNo = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the existing child", so Copy can never clear a child.
            // The other five children are always reused from this node.
            var copy = OraEmit.Instance.CreatePlPragmaInline(Pragma, Inline, Lpar, subProgram ?? this.SubProgram, Comma, yesNo ?? this.YesNo, Rpar);
            // Records the link between the original and the new node, using the optional tracker
            // token source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to every child in slot order and builds a new node from the
            // results; OraEmit receives exactly what ctx.Apply returns.
            return OraEmit.Instance.CreatePlPragmaInline(ctx.Apply(this.Pragma), ctx.Apply(this.Inline), ctx.Apply(this.Lpar), ctx.Apply(this.SubProgram), ctx.Apply(this.Comma), ctx.Apply(this.YesNo), ctx.Apply(this.Rpar));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlPragmaInline, OraPlPragmaInline.Builder>
        {
            protected override OraPlPragmaInline CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlPragmaInline(ref location);
            }
            protected override OraPlPragmaInline CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlPragmaInline(text);
            }
            public override Builder CreateBuilder(OraPlPragmaInline node)
            {
                return new Builder(node);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlPragmaInline>
        {
            public override long Key
            {
                get
                {
                    return OraPlPragmaInline.uniqueKey;
                }
            }
            /// <summary>
            /// The write order here must match the read order in CreateObject, or the children
            /// would be cast to the wrong types when read back.
            /// </summary>
            protected override void WriteChildren(OraPlPragmaInline node, SerializerContext ctx)
            {
                ctx.Write(node.Pragma);
                ctx.Write(node.Inline);
                ctx.Write(node.Lpar);
                ctx.Write(node.SubProgram);
                ctx.Write(node.Comma);
                ctx.Write(node.YesNo);
                ctx.Write(node.Rpar);
            }
            protected override OraPlPragmaInline CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a stream that yields null children produces a
                // node without raising the null-member exception.
                return new OraPlPragmaInline((OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlLiteralExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlPragmaInline>
        {
            private BaseBuilder.Member<SqlName> subProgram;
            private BaseBuilder.Member<SqlLiteralExpr> yesNo;
            /// <summary>
            /// Only the two editable members are stored in the builder; BuildImpl takes the
            /// remaining children from the origin, or leaves them to OraEmit when there is no
            /// origin.
            /// </summary>
            public Builder(OraPlPragmaInline origin = null) : base(origin)
            {
                if (origin != null)
                {
                    subProgram.Value = origin.SubProgram;
                    yesNo.Value = origin.YesNo;
                }
            }
            public override int TypeId
            {
                get
                {
                    return OraConstants.PlPragmaInline;
                }
            }
            public SqlName SubProgram
            {
                get
                {
                    return subProgram.Value;
                }
                set
                {
                    // A null value is rejected here, so a member can be left unset but not cleared
                    // once set.
                    subProgram.SetValue(value ?? throw new System.ArgumentNullException("value", "SubProgram value can't be null."), this);
                }
            }
            public TBuilder GetSubProgramBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref subProgram);
            }
            public void SetSubProgramBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                subProgram.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetSubProgramSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's own
                // subProgram field rather than a copy of it.
                return CreateMemberProxy(this, (Builder builder) => ref builder.subProgram);
            }
            public SqlLiteralExpr YesNo
            {
                get
                {
                    return yesNo.Value;
                }
                set
                {
                    yesNo.SetValue(value ?? throw new System.ArgumentNullException("value", "YesNo value can't be null."), this);
                }
            }
            public TBuilder GetYesNoBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref yesNo);
            }
            public void SetYesNoBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
            {
                yesNo.SetBuilder(builder, this);
            }
            public MemberProxy<SqlLiteralExpr> GetYesNoSlot()
            {
                // Works like GetSubProgramSlot, but for the literal member.
                return CreateMemberProxy(this, (Builder builder) => ref builder.yesNo);
            }
            protected override OraPlPragmaInline BuildImpl()
            {
                if (Origin != null)
                {
                    // Because Copy keeps the origin's child for any null argument, a member whose
                    // GetValue returns null falls back to the origin's value.
                    return Origin.Copy(subProgram.GetValue(), yesNo.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // With no origin, OraEmit builds the whole node from the two members plus the
                    // builder's comments.
                    return OraEmit.Instance.PlPragmaInline(subProgram.GetValue(), yesNo.GetValue(), Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A null child reported by OraEmit is rethrown as the builder's missing-member
                    // exception, built from the original exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
