/*
 * Defines an immutable syntax-tree node with three children (an argument list, a dot operator and
 * an error-index keyword), along with its factory, serializer and builder. The internal
 * constructors check that no child is null and then chain to protected constructors that store the
 * children. The error-node constructors leave every child null. GetSlot exposes the children in a
 * fixed order: argument list, dot, keyword. The serializer writes and reads them in that same
 * order. The Builder can change only the argument list and the keyword, and builds either by
 * copying its origin node or through OraEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using static Miberia.Ora.Sql.Ast.OraConstants;

namespace Miberia.Ora.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class OraPlSqlBulkExceptionsIndex: OraPlSqlBulkExceptionsFinal
    {
        public readonly SqlArgumentList ArgumentList;
        public readonly SqlOperator Dot;
        public readonly OraErrorCodeErrorIndexKeyword Keyword;
        /// <summary>
        /// Hides the base node's name with this node's own.
        /// </summary>
        public new const string NodeName = "PlSqlBulkExceptionsIndex";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723780071755L;
        /// <summary>
        /// Validation runs inside the chained constructor call, so a null child throws before the
        /// base constructor runs. The conditional always yields argumentList, because
        /// MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlSqlBulkExceptionsIndex(SqlArgumentList argumentList, SqlOperator dot, OraErrorCodeErrorIndexKeyword keyword)
            : this(MemberValidation(argumentList, dot, keyword) ? argumentList : null, dot, keyword, 0)
        {

        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlArgumentList argumentList, SqlOperator dot, OraErrorCodeErrorIndexKeyword keyword)
        {
            // Names the first null child in the order ArgumentList, Dot, Keyword. For example, a
            // non-null list with a null dot gives "Dot" even if the keyword is also null.
            string fieldName = argumentList == null ? "ArgumentList" : dot == null ? "Dot" : keyword == null ? "Keyword" : null;
            if (fieldName != null)
            {
                throw new ArgumentNullException(fieldName, "OraPlSqlBulkExceptionsIndex must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The unused int parameter only separates this overload from the validating one with the
        /// same three types. It stores the children unchecked, which is how the serializer builds
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlSqlBulkExceptionsIndex(SqlArgumentList argumentList, SqlOperator dot, OraErrorCodeErrorIndexKeyword keyword, int __filler): base(0)
        {
            this.ArgumentList = argumentList;
            this.Dot = dot;
            this.Keyword = keyword;
        }
        /// <summary>
        /// Same validation as the plain constructor, but keeps source location information.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlSqlBulkExceptionsIndex(SqlArgumentList argumentList, SqlOperator dot, OraErrorCodeErrorIndexKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(argumentList, dot, keyword) ? argumentList: null, dot, keyword)
        {
        }
        /// <summary>
        /// Passing false to the base marks the node as not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlSqlBulkExceptionsIndex(ref LocationInfo locationInfo, SqlArgumentList argumentList, SqlOperator dot, OraErrorCodeErrorIndexKeyword keyword)
            : base(ref locationInfo, false)
        {
            this.ArgumentList = argumentList;
            this.Dot = dot;
            this.Keyword = keyword;
        }
        /// <summary>
        /// Lets subclasses choose the error flag themselves.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlSqlBulkExceptionsIndex(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Builds an error node from raw text, with all three children left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlSqlBulkExceptionsIndex(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        /// <summary>
        /// Builds an error node at a location; the base receives true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlSqlBulkExceptionsIndex(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected OraPlSqlBulkExceptionsIndex(PlainAtom node)
            : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PlSqlBulkExceptionsIndex;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices 0 to 2 map to ArgumentList, Dot and Keyword. Any other index throws.
            switch (index)
            {
                case 0: return slot.Fill(this.ArgumentList);
                case 1: return slot.Fill(this.Dot);
                case 2: return slot.Fill(this.Keyword);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must match the number of cases GetSlot accepts.
                return 3;
            }
        }
        [ExcludeFromCodeCoverage]
        public static new Factory<OraPlSqlBulkExceptionsIndex, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        public OraPlSqlBulkExceptionsIndex Copy(SqlArgumentList argumentList = null, OraErrorCodeErrorIndexKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current child". Dot is always reused, so Copy cannot
            // replace it.
            OraPlSqlBulkExceptionsIndex node = OraEmit.Instance.CreatePlSqlBulkExceptionsIndex(argumentList ?? this.ArgumentList, this.Dot, keyword == null ? this.Keyword : keyword);
            // Records the new node as a copy of this one, using the optional token source.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        [ExcludeFromCodeCoverage]
         protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, this passes every child through the context, including Dot, and
            // rebuilds the node from the results.
            return OraEmit.Instance.CreatePlSqlBulkExceptionsIndex(ctx.Apply(this.ArgumentList), ctx.Apply(this.Dot), ctx.Apply(this.Keyword));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlSqlBulkExceptionsIndex, Builder>
        {
            /// <summary>
            /// Error nodes made by the generic factory use the constructors that leave the children
            /// null.
            /// </summary>
            protected override OraPlSqlBulkExceptionsIndex CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlSqlBulkExceptionsIndex(ref location);
            }

            protected override OraPlSqlBulkExceptionsIndex CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlSqlBulkExceptionsIndex(text);
            }

            public override Builder CreateBuilder(OraPlSqlBulkExceptionsIndex node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlSqlBulkExceptionsIndex>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraPlSqlBulkExceptionsIndex node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject.
                ctx.Write(node.ArgumentList);
                ctx.Write(node.Dot);
                ctx.Write(node.Keyword);
            }

            protected override OraPlSqlBulkExceptionsIndex CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads come back in written
                // order. The unchecked constructor is used, so no null check happens here.
                return new OraPlSqlBulkExceptionsIndex((SqlArgumentList)ctx.Read(), (SqlOperator)ctx.Read(), (OraErrorCodeErrorIndexKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraPlSqlBulkExceptionsIndex>
        {
            /// <summary>
            /// Holds either a finished argument list or a nested builder; BuildImpl prefers the
            /// builder.
            /// </summary>
            private Member<SqlArgumentList> argumentList;
            /// <summary>
            /// The builder keeps no dot, so the dot only ever comes from the origin or from
            /// OraEmit.
            /// </summary>
            private OraErrorCodeErrorIndexKeyword keyword;
            public Builder(OraPlSqlBulkExceptionsIndex origin = null): base(origin)
            {
                if (origin != null)
                {
                    this.argumentList.Value = origin.ArgumentList;
                    this.keyword = origin.Keyword;
                }
            }
            public override int TypeId
            {
                get 
                {
                    return PlSqlBulkExceptionsIndex; 
                }
            }

            public SqlArgumentList ArgumentList
            {
                get
                {
                    return argumentList.Value;
                }
                set
                {
                    // Null is always rejected here, even when an origin exists, unlike the Keyword
                    // setter.
                    this.argumentList.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ArgumentList value can't be null."), this);
                }
            }

            public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
                where TNode : SqlArgumentList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member by ref so the nested builder is stored in it, and BuildImpl
                // will build it later.
                return this.GetBuilder<SqlArgumentList, TNode, TBuilder>(factory, ref this.argumentList);
            }

            public SqlArgumentList.Builder GetArgumentListBuilder()
            {
                return this.GetArgumentListBuilder(SqlArgumentList.Factory);
            }

            public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SqlArgumentList
            {
                this.argumentList.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlArgumentList> GetArgumentListSlot()
            {
                // Gives callers a proxy over the argument-list member, reached through a
                // ref-returning lambda.
                return CreateMemberProxy(this, (b)=>ref b.argumentList);
            }
            
            public OraErrorCodeErrorIndexKeyword Keyword
            {
                get
                {
                    return keyword; 
                }
                set
                {
                    // Null is allowed only when there is an origin, because Copy treats a null
                    // keyword as "keep the origin's keyword".
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");
                    }
                    this.keyword = value;
                    SetModified();
                }
            }
            
            protected override OraPlSqlBulkExceptionsIndex BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A pending nested builder is built first; if there is none, the stored list
                    // is used. The copy-tracker token links the result to the origin.
                    return this.Origin.Copy((this.argumentList.Builder as IAstBuilder<SqlArgumentList>)?.Build() ?? this.argumentList.Value, this.keyword, CopyTrackerToken);
                }
                try
                {
                    // OraEmit takes the keyword first, then the argument list, then any comments
                    // collected on the builder.
                    return OraEmit.Instance.PlSqlBulkExceptionsIndex(this.keyword, (this.argumentList.Builder as IAstBuilder<SqlArgumentList>)?.Build() ?? this.argumentList.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns a null-argument failure into the builder's own missing-member
                    // exception.
                    throw this.GetMissingMemberException(ex);
                }
            }

        }
    }
}
