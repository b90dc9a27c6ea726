/*
 * Represents an Oracle identifier wrapped in parentheses as an immutable syntax-tree node holding
 * a left parenthesis, one SqlName and a right parenthesis. Its validating constructors reject any
 * null part, while GetSlot and the nested Serializer present the parts in source order. Copy and
 * Replace produce new nodes through OraEmit. The Builder keeps the name in a Member<SqlName> slot
 * that can be given either a value or a child builder. It then builds either a copy of its origin
 * node or a fresh node that carries its comments.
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

  // PARSER: <oraParenthesizedName> ::= LPAR <id> RPAR
  public class OraParenthesizedName : OraCompound
  {
    public readonly SqlPunctuator Lpar;
    /// <summary>
    /// The single identifier between the parentheses; unlike a sequence child, it is placed into
    /// its slot through slot.Fill, just as the parentheses are.
    /// </summary>
    public readonly SqlName Name;
    public readonly SqlPunctuator Rpar;

    public const string NodeName = "ParenthesizedName";
    
    /// <summary>
    /// Embeds the null check in the argument, because a constructor initializer cannot run
    /// statements first; a null part therefore throws before the base constructor runs or any field
    /// is set.
    /// </summary>
    [ExcludeFromCodeCoverage]
        internal OraParenthesizedName(SqlPunctuator lpar, SqlName name, SqlPunctuator rpar) :
            this(MemberValidation(lpar, name, rpar)?lpar:null, name, rpar, 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, SqlName name, SqlPunctuator rpar)
        {
            // Only the first null part, in the order Lpar, Name, Rpar, is named; with all three
            // null, the exception names Lpar.
            string missing_member= lpar == null? "Lpar": name == null? "Name": rpar == null? "Rpar": null;
            if (missing_member != null)
                throw new ArgumentNullException(missing_member, "OraParenthesizedName must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the parts unchecked; the int parameter exists only to separate this signature
        /// from the internal validating constructor, and CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraParenthesizedName(SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, int __filler) : base(0)
        {
            this.Lpar = lpar;
            this.Name = name;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal OraParenthesizedName(SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(lpar, name, rpar)?lpar:null, name, rpar) {
        }

        /// <summary>
        /// Stores the validated parts along with the source location, passing false as the error
        /// flag to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraParenthesizedName(ref LocationInfo locationInfo, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.Name = name;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraParenthesizedName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal OraParenthesizedName(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Error-node constructor reached through NodeFactory; it sets the error flag and leaves
        /// Lpar, Name and Rpar null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraParenthesizedName(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected OraParenthesizedName(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.ParenthesizedName; } }

        /// <summary>
        /// Slots 0, 1 and 2 hold Lpar, Name and Rpar, matching SlotCount; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return slot.Fill(this.Lpar);
            case 1: return slot.Fill(this.Name);
            case 2: return slot.Fill(this.Rpar);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        public static Factory<OraParenthesizedName, Builder> Factory { get {
            return OraParenthesizedName.factory ?? (OraParenthesizedName.factory= new NodeFactory());
        } }

        /// <summary>
        /// Passing no name keeps the current one, so Copy() with no arguments rebuilds an equal
        /// node through OraEmit and then calls TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraParenthesizedName Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateParenthesizedName(this.Lpar, name ?? this.Name, this.Rpar);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs each part through ctx.Apply and builds a new node from the three results.
            return OraEmit.Instance.CreateParenthesizedName(ctx.Apply(this.Lpar), ctx.Apply(this.Name), ctx.Apply(this.Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraParenthesizedName, Builder>
        {
            protected override OraParenthesizedName CreateErrorNode(ref LocationInfo location)
            {
                return new OraParenthesizedName(ref location);
            }

            protected override OraParenthesizedName CreateErrorNode(Sequence<PlainAtom> text) { return new OraParenthesizedName(text); }

            public override Builder CreateBuilder(OraParenthesizedName node) { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraParenthesizedName>
        {
            public override long Key { get { return OraParenthesizedName.uniqueKey; } }

            protected override void WriteChildren(OraParenthesizedName node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.Name);
                ctx.Write(node.Rpar);
            }
            protected override OraParenthesizedName CreateObject(SerializerContext ctx)
            {
                // Reads the parts in the order WriteChildren wrote them; the explicit casts throw
                // InvalidCastException if a stored child has a different type at that position.
                return new OraParenthesizedName((SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        private static NodeFactory factory;
        
        /// <summary>
        /// The value that Serializer.Key reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723780245450L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraParenthesizedName>
        {
            /// <summary>
            /// The name slot, filled either by a value (through the Name setter) or by a child
            /// builder (through SetNameBuilder); BuildImpl reads it only through GetValue.
            /// </summary>
            private Member<SqlName> name;

            public Builder(OraParenthesizedName origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the slot from the origin, so a builder that is never touched rebuilds
                    // the same name.
                    this.name.Value = origin.Name;
                }
            }

            public override int TypeId { get { return OraConstants.ParenthesizedName; } }

            public SqlName Name {
                get { return this.name.Value; }
                // Null is rejected here at once, so assigning null cannot be used to clear the
                // name.
                set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Delegates to the base builder's GetBuilder with the name member passed by
                // reference, so that call can read and update this builder's own slot in place.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // The lambda returns a reference to the name field, so the proxy works on this
                // builder's slot itself rather than on a copy of it.
                return CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.name);
            }

            protected override OraParenthesizedName BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the result is a copy that keeps the origin's parentheses; if
                    // GetValue yields null, Copy falls back to the origin's name.
                    return this.Origin.Copy(this.name.GetValue(), this.CopyTrackerToken);
                }
                // Without an origin, OraEmit builds a fresh node with the builder's comments; an
                // ArgumentNullException from a missing name is rethrown as the builder's
                // missing-member exception.
                try { return OraEmit.Instance.ParenthesizedName(this.name.GetValue(), this.Comments); }
                catch (ArgumentNullException inner) { throw this.GetMissingMemberException(inner); }
            }
        }
    }
}
