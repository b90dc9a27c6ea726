/*
 * Models the COMMENT ON ACCESS METHOD statement as an immutable syntax-tree node holding the
 * ACCESS and METHOD keywords and the name of the target object. Validating constructors reject
 * null members, the serializer recreates nodes through an unvalidated constructor, and GetSlot
 * exposes the children in order 0 to 2. GetCommentType derives the kind of object being commented
 * on from the two keyword texts. Copy, Replace and the nested Builder produce new nodes, and the
 * Builder edits only ObjectName, through a member slot that can hold either a value or a child
 * builder.
 */
namespace Miberia.Pg.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;


    /// <summary>
    /// Represents the 'PgCommentOnAccess' production.
    /// </summary>
    /// <remarks>
    /// Grammar info at (405,7): <code>
    /// pgCommentStmt = pgCommentOn 
    /// | pgCommentOnAccess
    /// pgCommentOnAccess = ('COMMENT' 'ON' access='ACCESS' method='METHOD' objectName=sqlName 'IS') sqisLiteral= => PgCommentOnAccess</code>
    /// </remarks>
    public class PgCommentOnAccess : PgCompound, ISqlCommentType, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
    {
        public readonly SqlKeyword Access;

        public readonly SqlKeyword Method;

        /// <summary>
        /// Name of the object the comment targets; the two keywords only fix the statement form.
        /// </summary>
        public readonly SqlName ObjectName;

        public const string NodeName = "CommentOnAccess";

        static NodeFactory factory;

        /// <summary>
        /// Exposed only through Serializer.Key, which tags this node type for the serialization
        /// framework.
        /// </summary>
        private const long uniqueKey = 639276723731560089L;

        #region Constructors
        /// <summary>
        /// Validation runs inside the chained-constructor argument, so a null member throws before
        /// any field is set; the default branch of the ternary is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCommentOnAccess(SqlKeyword access, SqlKeyword method, SqlName objectName) : this((MemberValidation(access, method, objectName) ? access : default), method, objectName, default(int))
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword access, SqlKeyword method, SqlName objectName)
        {
            // Only the first null member is named, checking in the order Access, Method,
            // ObjectName.
            string maybeNull = access is null ? "Access" : method is null ? "Method" : objectName is null ? "ObjectName" : default;
            if (maybeNull is not null) throw new ArgumentNullException(maybeNull, "PgCommentOnAccess must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating one; the serializer
        /// uses it, so no null checks run on that path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCommentOnAccess(SqlKeyword access, SqlKeyword method, SqlName objectName, int __filler) : base(0)
        {
            Access = access;
            Method = method;
            ObjectName = objectName;
        }

        [ExcludeFromCodeCoverage]
        internal PgCommentOnAccess(SqlKeyword access, SqlKeyword method, SqlName objectName, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(access, method, objectName) ? access : default), method, objectName)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgCommentOnAccess(ref LocationInfo locationInfo, SqlKeyword access, SqlKeyword method, SqlName objectName) : base(ref locationInfo, isError: false)
        {
            this.Access = access;
            this.Method = method;
            this.ObjectName = objectName;
        }

        [ExcludeFromCodeCoverage]
        protected PgCommentOnAccess(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgCommentOnAccess(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location with all three members left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCommentOnAccess(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgCommentOnAccess(PlainAtom node) : base(node)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Joins the two keyword texts with one space; for example, keyword texts ACCESS and METHOD
        /// give "ACCESS METHOD". On an error node the keywords are null, and reading Text throws
        /// NullReferenceException.
        /// </summary>
        public string GetCommentType()
        {
            return this.Access.Text + " " + this.Method.Text;
        }
        #endregion

        #region Properties
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.CommentOnAccess;
        #endregion

        #region Methods
        /// <summary>
        /// Children are exposed by position: 0 Access, 1 Method and 2 ObjectName, matching
        /// SlotCount 3. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Access);
                case 1:
                    return slot.Fill(this.Method);
                case 2:
                    return slot.Fill(this.ObjectName);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        #endregion

        #region Proxy methods
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        #endregion

        #region Static methods
        [ExcludeFromCodeCoverage]
        public static Factory<PgCommentOnAccess, PgCommentOnAccess.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        #endregion

        #region Copy
        /// <summary>
        /// Only ObjectName can be replaced, and passing null keeps the current name. Both keywords
        /// are always carried over before the copy is registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgCommentOnAccess Copy(SqlName objectName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PgEmit.Instance.CreateCommentOnAccess(this.Access, this.Method, (objectName ?? this.ObjectName));
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Replace
        /// <summary>
        /// Each of the three children goes through ctx.Apply, and the node is rebuilt from the
        /// results in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateCommentOnAccess(ctx.Apply(this.Access), ctx.Apply(this.Method), ctx.Apply(this.ObjectName));
        }
        #endregion

        #region Factory class
        /// <summary>
        /// Makes error nodes from a location or from raw text and wraps existing nodes in a
        /// Builder; one instance is shared through the Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgCommentOnAccess, PgCommentOnAccess.Builder>
        {
            protected override PgCommentOnAccess CreateErrorNode(ref LocationInfo location)
            {
                return new PgCommentOnAccess(ref location);
            }

            protected override PgCommentOnAccess CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgCommentOnAccess(text);
            }

            public override PgCommentOnAccess.Builder CreateBuilder(PgCommentOnAccess node)
            {
                return new PgCommentOnAccess.Builder(node);
            }
        }
        #endregion

        #region Serializer class
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<PgCommentOnAccess>
        {
            public override long Key => PgCommentOnAccess.uniqueKey;

            /// <summary>
            /// Children are written in slot order, which CreateObject relies on when it reads them
            /// back positionally.
            /// </summary>
            protected override void WriteChildren(PgCommentOnAccess node, SerializerContext ctx)
            {
                ctx.Write(node.Access);
                ctx.Write(node.Method);
                ctx.Write(node.ObjectName);
            }

            protected override PgCommentOnAccess CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads return Access, Method and
                // ObjectName in written order. The filler constructor skips null validation.
                return new PgCommentOnAccess((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), default(int));
            }
        }
        #endregion

        #region Builder class
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgCommentOnAccess>
        {
            /// <summary>
            /// Slot for ObjectName that takes either a plain value through the setter or a child
            /// builder through SetObjectNameBuilder. BuildImpl reads it through GetValue.
            /// </summary>
            BaseBuilder.Member<SqlName> objectName;

            #region Constructors
            public Builder(PgCommentOnAccess origin = default(PgCommentOnAccess)) : base(origin)
            {
                if (origin is not null)
                {
                    // The slot is seeded by assigning Value directly, instead of through SetValue,
                    // which the setter calls with this builder.
                    this.objectName.Value = origin.ObjectName;
                }
            }
            #endregion

            #region Properties
            public override int TypeId => PgConstants.CommentOnAccess;

            public SqlName ObjectName
            {
                get
                {
                    return this.objectName.Value;
                }
                set
                {
                    // Null is rejected with ArgumentNullException, so this setter cannot clear
                    // ObjectName.
                    this.objectName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ObjectName value can't be null."), this);
                }
            }
            #endregion

            #region Builder getters
            /// <summary>
            /// Returns a typed builder for ObjectName, created through the given factory and stored
            /// in the objectName slot by reference.
            /// </summary>
            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.objectName);
            }

            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.objectName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetObjectNameSlot()
            {
                // The static lambda returns a ref to the slot field, so the proxy reads and writes
                // this builder's field directly.
                return CreateMemberProxy<PgCommentOnAccess.Builder, SqlName>(this, static builder => ref builder.objectName);
            }
            #endregion

            #region Build method
            /// <summary>
            /// With an origin, the node is copied so the keywords and copy tracking are kept.
            /// Without one, PgEmit builds a new node from the resolved ObjectName and the builder's
            /// comments.
            /// </summary>
            protected override PgCommentOnAccess BuildImpl()
            {
                if (this.Origin is not null)
                {
                    var objectName_final = this.objectName.GetValue();
                    return this.Origin.Copy(objectName: objectName_final, trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    // Any ArgumentNullException raised while building the fresh node is turned
                    // into the base class's missing-member exception.
                    try
                    {
                        var objectName_final = this.objectName.GetValue();
                        return PgEmit.Instance.CommentOnAccess(objectName: objectName_final, comments: this.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw base.GetMissingMemberException(ex);
                    }
                }
            }
            #endregion
        }
        #endregion
    }
}
