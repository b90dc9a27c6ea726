/*
 * Defines an immutable syntax tree node for a temporary table scope, holding an optional
 * SqlLocalGlobalKeyword and a required SqlTempOrTemporaryKeyword. IsGlobalTemporary reports
 * whether the optional keyword is present with kind Keyword.Global. Internal constructors validate
 * the required member before chaining to constructors that only assign fields, GetSlot and the
 * Serializer handle the two children in one fixed order, and Replace rebuilds through SqlEmit.
 * Copy and the Builder work with keyword kind values instead of keyword nodes, turning them back
 * into nodes when a new scope is created.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    [GrammarElement("TEMPORARY TABLE", true, false)]
    [Category("DDL Content", true, false)]
    public class SqlTemporaryScope : SqlTableScope
    {
        /// <summary>
        /// Empty when no such keyword is present, in which case IsGlobalTemporary returns false.
        /// </summary>
        public readonly Option<SqlLocalGlobalKeyword> Keyword;
        public readonly SqlTempOrTemporaryKeyword TemporaryKeyword;
        //SqlTemporaryScope
        #region Members
        public const string NodeName = "TemporaryScope";
        private static NodeFactory factory;
        
        /// <summary>
        /// Example: a keyword of kind Keyword.Global gives true, any other kind gives false, and an
        /// empty Option gives false.
        /// </summary>
        public bool IsGlobalTemporary()
        {
            if (this.Keyword.HasValue)
            {
                return this.Keyword.Value.Kind.Equals(Miberia.AnsiSql.AST.Keyword.Global);
            }
            return false;
        }

        /// <summary>
        /// Only TemporaryKeyword is required; Keyword may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlTempOrTemporaryKeyword temporaryKeyword)
        {
            var message =  temporaryKeyword == null?"TemporaryKeyword":null;
            if(message!=null) throw new ArgumentNullException(message, "SqlTemporaryScope must not contain null members.");
            return true;
        }
        private const long uniqueKey = 639276723485423220L;
        /// <summary>
        /// MemberValidation returns true or throws, so default is never passed on. The trailing 0
        /// selects the protected overload that assigns the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTemporaryScope(Option<SqlLocalGlobalKeyword> keyword, SqlTempOrTemporaryKeyword temporaryKeyword) : this(MemberValidation(temporaryKeyword) ? keyword : default, temporaryKeyword, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlTemporaryScope(Option<SqlLocalGlobalKeyword> keyword, SqlTempOrTemporaryKeyword temporaryKeyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(temporaryKeyword) ? keyword : default, temporaryKeyword) { }

        /// <summary>
        /// Performs no validation; Serializer.CreateObject relies on this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTemporaryScope(
            Option<SqlLocalGlobalKeyword> keyword,
            SqlTempOrTemporaryKeyword temporaryKeyword,
            int __filler)
        : base(0)
        {
            this.Keyword = keyword;
            this.TemporaryKeyword = temporaryKeyword;
        }
        /// <summary>
        /// Builds a regular node with a location: isError is passed as false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTemporaryScope(
            ref LocationInfo locationInfo,
            Option<SqlLocalGlobalKeyword> keyword,
            SqlTempOrTemporaryKeyword temporaryKeyword)
        : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            this.TemporaryKeyword = temporaryKeyword;
        }

        [ExcludeFromCodeCoverage]
        protected SqlTemporaryScope(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlTemporaryScope(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Builds an error node at a location, with no children set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlTemporaryScope(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SqlTemporaryScope(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.TemporaryScope;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            {
            // Keyword is slot 0 and TemporaryKeyword is slot 1, the same order the Serializer
            // uses. Other indexes throw, which matches SlotCount 2.
            switch(index)
                {
                case 0:
                    return this.Keyword.Fill(ref slot);
                case 1:
                    return slot.Fill(this.TemporaryKeyword);
                default:
                    throw new IndexOutOfRangeException("Index out of bounds");
                }
            }
        }

        [ExcludeFromCodeCoverage]
                protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlTemporaryScope, SqlTemporaryScope.Builder> Factory => factory ?? ( factory = new NodeFactory() );
        
        /// <summary>
        /// Takes kind values rather than nodes. A given keyword kind is cast to
        /// SqlLocalGlobalKeyword and wrapped in an Option, a given temporary kind becomes a node
        /// through SqlEmit.TempOrTemporaryKeyword, and a null argument keeps this node's member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTemporaryScope Copy(
            LocalGlobalKeyword? keyword = null,
            TempOrTemporaryKeyword? temporaryKeyword = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateTemporaryScope(
                keyword.HasValue
                ? (Option<SqlLocalGlobalKeyword>)(SqlLocalGlobalKeyword)keyword.Value 
                :this.Keyword,
                !temporaryKeyword.HasValue ? this.TemporaryKeyword: SqlEmit.Instance.TempOrTemporaryKeyword(temporaryKeyword.Value));
            // Links the new node to this one through the tracker token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node through SqlEmit, passing each child through ctx.Apply.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            { return SqlEmit.Instance.CreateTemporaryScope(ctx.Apply<SqlLocalGlobalKeyword>(this.Keyword), ctx.Apply<SqlTempOrTemporaryKeyword>(this.TemporaryKeyword)); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlTemporaryScope, SqlTemporaryScope.Builder>
        {
            protected override SqlTemporaryScope CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTemporaryScope(ref location);
            }

            protected override SqlTemporaryScope CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTemporaryScope(text);
            }

            public override SqlTemporaryScope.Builder CreateBuilder(SqlTemporaryScope node)
            {
                return new SqlTemporaryScope.Builder(node);
            }
        }

        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlTemporaryScope>
        {
            public override long Key => SqlTemporaryScope.uniqueKey;

            /// <summary>
            /// Keyword is written before TemporaryKeyword. CreateObject reads them back in the same
            /// order and calls the non-validating constructor.
            /// </summary>
            protected override void WriteChildren(SqlTemporaryScope node, SerializerContext ctx)
            {
                node.Keyword.Serialize(ctx);
                ctx.Write<SqlTempOrTemporaryKeyword>(node.TemporaryKeyword);
            }

            protected override SqlTemporaryScope CreateObject(SerializerContext ctx)
            {
                return new SqlTemporaryScope(Option<SqlLocalGlobalKeyword>.Read(ctx),
                (SqlTempOrTemporaryKeyword)ctx.Read(),
                0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Stores kinds instead of nodes: a nullable keyword kind and a temporary keyword kind,
        /// from which BuildImpl makes nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTemporaryScope>
        {
            /// <summary>
            /// Null means the built scope gets no SqlLocalGlobalKeyword.
            /// </summary>
            private LocalGlobalKeyword? keyword;
            /// <summary>
            /// A builder without an origin starts with the default value of TempOrTemporaryKeyword
            /// until the property is set.
            /// </summary>
            private TempOrTemporaryKeyword temporaryKeyword;
            public Builder(SqlTemporaryScope origin = null) : base(origin)
            {
                // Kinds are read from the origin's keyword nodes; an absent Keyword leaves the
                // field null.
                if(origin!=null)
                {
                    if (origin.Keyword.HasValue)
                        this.keyword = (LocalGlobalKeyword)origin.Keyword.Value.Kind;
                    this.temporaryKeyword = (TempOrTemporaryKeyword)origin.TemporaryKeyword.Kind;
                }
            }

            public override int TypeId=> SqlConstants.TemporaryScope;

            public LocalGlobalKeyword? Keyword
            {
                get { return this.keyword; }
                // Each setter marks the builder as modified after storing the value.
                set { this.keyword = value; this.SetModified(); }
            }

            public TempOrTemporaryKeyword TemporaryKeyword
            {
                get { return this.temporaryKeyword; }
                set { var _ = this.Origin; this.temporaryKeyword = value; this.SetModified(); }
            }

            protected override SqlTemporaryScope BuildImpl()
            {
                // With an origin, Copy receives the stored kinds and turns them into nodes.
                if (this.Origin != null)
                    return this.Origin.Copy(
                        this.keyword,
                        this.temporaryKeyword, CopyTrackerToken);
                // Without an origin, SqlEmit.TemporaryScope creates the node from the kinds and
                // the builder's Comments. An ArgumentNullException is rethrown as the exception
                // that GetMissingMemberException makes from it.
                try
                {
                    return SqlEmit.Instance.TemporaryScope(
                        this.temporaryKeyword,
                        this.keyword, Comments);
                }
                catch (ArgumentNullException argNullEx) { throw this.GetMissingMemberException(argNullEx); }
            }
        }
        #endregion
    }
}
