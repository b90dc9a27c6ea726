/*
 * Defines an Oracle SQL syntax-tree node for a clause made of the keyword, a left parenthesis, a
 * comma-separated list of directory names and a right parenthesis. The type implements
 * `IOraLobfileAttr`. The validating constructors, `Copy`, `Replace` and the nested `Builder`
 * create nodes through `OraEmit.Instance`. The nested `Serializer` stores the children in slot
 * order, with the name list written and read by the sequence's own methods. Only the directory
 * list can be changed through `Copy` or the `Builder`; the keyword and both parentheses are
 * carried over from the origin or supplied by `OraEmit`.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
  public class OraFromDirectoryClause : OraCompound, IOraLobfileAttr
    {
        public readonly SqlKeyword From;
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// The names and their separating commas live in one sequence, which is treated as a single
        /// slot.
        /// </summary>
        public readonly Sequence<SqlName, SqlComma> DirectoryName;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "FromDirectoryClause";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer `Key` to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723778543487L;

        [ExcludeFromCodeCoverage]
        internal OraFromDirectoryClause(SqlKeyword from, SqlPunctuator lpar, Sequence<SqlName, SqlComma> directoryName, SqlPunctuator rpar)
                    : this(MemberValidation(from,lpar,directoryName,rpar) ? from : null
                    , lpar
                    , directoryName
                    , rpar
                    , 0)
            { }

        /// <summary>
        /// Reports only the first null member, checked in the order keyword, left parenthesis, name
        /// list, right parenthesis.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword from, SqlPunctuator lpar, Sequence<SqlName, SqlComma> directoryName, SqlPunctuator rpar)
        {
            var paramName =
                            (from == null) ? "From" :
                            (lpar == null) ? "Lpar" :
                            (directoryName == null) ? "DirectoryName" :
                            (rpar == null) ? "Rpar" :
                null;
            if (paramName != null)
                throw new System.ArgumentNullException(paramName, "OraFromDirectoryClause must not contain null members.");
            return true;
        }        
        /// <summary>
        /// Unvalidated overload used by the serializer; `__filler` only distinguishes it from the
        /// validating constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFromDirectoryClause(SqlKeyword from, SqlPunctuator lpar, Sequence<SqlName, SqlComma> directoryName, SqlPunctuator rpar, int __filler) : base(0)
        {
            this.From = from;
            this.Lpar = lpar;
            this.DirectoryName = directoryName;
            this.Rpar = rpar;
            
        }
        [ExcludeFromCodeCoverage]
        internal OraFromDirectoryClause(SqlKeyword from, SqlPunctuator lpar, Sequence<SqlName, SqlComma> directoryName, SqlPunctuator rpar, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(from,lpar,directoryName,rpar) ? from : null, lpar, directoryName, rpar)
        { }
        [ExcludeFromCodeCoverage]
        protected OraFromDirectoryClause(ref LocationInfo locationInfo, SqlKeyword from, SqlPunctuator lpar, Sequence<SqlName, SqlComma> directoryName, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.From = from;
            this.Lpar = lpar;
            this.DirectoryName = directoryName;
            this.Rpar = rpar;
        }
        /// <summary>
        /// Error-node constructors leave all four members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraFromDirectoryClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }
        [ExcludeFromCodeCoverage]
        protected internal OraFromDirectoryClause(Sequence<PlainAtom> text) :base(text) 
        { }
        [ExcludeFromCodeCoverage]
        protected internal OraFromDirectoryClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }
        [ExcludeFromCodeCoverage]
        protected OraFromDirectoryClause(PlainAtom node) : base(node)
        { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.FromDirectoryClause;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:return slot.Fill(this.From);
                case 1:return slot.Fill(this.Lpar);
                // The sequence fills the slot itself instead of being passed to `slot.Fill` like
                // the single tokens.
                case 2:return this.DirectoryName.Fill(ref slot);
                case 3:return slot.Fill(this.Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        [ExcludeFromCodeCoverage]
        public new static Factory<OraFromDirectoryClause, Builder> Factory => factory ?? (factory = new NodeFactory());        
        [ExcludeFromCodeCoverage]
        public OraFromDirectoryClause Copy(Sequence<SqlName, SqlComma> directoryName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __res = OraEmit.Instance.CreateFromDirectoryClause(this.From , this.Lpar , directoryName ?? this.DirectoryName , this.Rpar);
            TrackCopy(__res, trackerTokenSource);
            return __res;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
        OraEmit.Instance.CreateFromDirectoryClause(ctx.Apply(this.From) , ctx.Apply(this.Lpar) , ctx.Apply(this.DirectoryName) , ctx.Apply(this.Rpar));
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<OraFromDirectoryClause, Builder>
        {
            protected override OraFromDirectoryClause CreateErrorNode(ref LocationInfo location) => new OraFromDirectoryClause(ref location);
            protected override OraFromDirectoryClause CreateErrorNode(Sequence<PlainAtom> text) => new OraFromDirectoryClause(text);
            public override Builder CreateBuilder(OraFromDirectoryClause node) => new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraFromDirectoryClause>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(OraFromDirectoryClause node, SerializerContext ctx)
            {
                ctx.Write(node.From);
                ctx.Write(node.Lpar);
                    // The name list is written by `Sequence.Serialize`, and `CreateObject` must
                    // read it back with `Sequence<SqlName, SqlComma>.Read` at the same position.
                    node.DirectoryName.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            /// <summary>
            /// Arguments are evaluated left to right, so the reads follow the write order: keyword,
            /// parenthesis, name list, parenthesis.
            /// </summary>
            protected override OraFromDirectoryClause CreateObject(SerializerContext ctx)
            { return new OraFromDirectoryClause((SqlKeyword) ctx.Read(), (SqlPunctuator) ctx.Read(), Sequence<SqlName, SqlComma>.Read(ctx), (SqlPunctuator) ctx.Read(), 0); }
        }
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<OraFromDirectoryClause>
        {
            Sequence<SqlName, SqlComma> directoryName;
            /// <summary>
            /// Created lazily from `directoryName`; when present, its built result takes precedence
            /// over `directoryName`.
            /// </summary>
            SequenceBuilder<SqlName, SqlComma> directoryNameBuilder;
                         
            public Builder(OraFromDirectoryClause origin=null): base(origin)
            { 
                if(origin != null)
                {
                  directoryName = origin.DirectoryName;
                }
            }
            public override int TypeId => OraConstants.FromDirectoryClause;
            public SequenceBuilder<SqlName, SqlComma> DirectoryNameBuilder { 
                // Seeds the sequence builder from the current list the first time it is requested.
                get{ return directoryNameBuilder ?? (directoryNameBuilder = CreateSequenceBuilder(directoryName)); }
                }
            public Sequence<SqlName, SqlComma> DirectoryName{ 
                get {return directoryName ;}
                // Discards any sequence builder, so edits made through `DirectoryNameBuilder`
                // before this assignment are dropped.
                set { directoryName = value; SetModified(); directoryNameBuilder = null; } 
            }                        
            /// <summary>
            /// Prefers the sequence builder's output, then the stored list. With an origin, a
            /// still-null list keeps the origin's names. Without an origin, `OraEmit` creates the
            /// node, and a missing member becomes the builder's missing-member exception.
            /// </summary>
            protected override OraFromDirectoryClause BuildImpl()
            {
                if(this.Origin != null)
                    return Origin.Copy(directoryNameBuilder?.Build() ?? directoryName , CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.FromDirectoryClause(directoryNameBuilder?.Build() ?? directoryName , Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
	}
}
