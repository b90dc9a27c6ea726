using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.ComponentModel.Composition;
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// A column or data collation.
    /// </summary>
    [CategoryAttribute("Common Clause", true, false)]
    [GrammarElementAttribute("COLLATE", true, false)]
    public class SqlCollate : SqlCompound, ISqlDdlOption
    , ISqlIndexElementOption
    , ISqlColumnDefinitionOption
    , ISqlOrderSensitiveOption
    , ICollateAttribute
    {
        /// <summary>
        /// Read as "COLLATE". Must not be null.
        /// </summary>
        public readonly SqlKeyword @Collate;
        /// <summary>
        /// Required member, like Collate; checked only by the validating constructors.
        /// </summary>
        public readonly SqlName @CollationName;
        public const string NodeName = "Collate";
        #region Constructors
        /// <summary>
        /// Create a 'SqlCollate' node with the given members.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">If an arguments which should not be null is null.</exception>
        /// <param name="collate">Must not be null.</param>
        internal SqlCollate(SqlKeyword @collate, SqlName @collationName)
            : this(MemberValidation(@collate, @collationName) ? @collate : null, @collationName, 0)
        {
        }
        /// <summary>
        /// Checks Collate first, so when both are null the exception names "Collate".
        /// </summary>
        static private bool MemberValidation(SqlKeyword @collate, SqlName @collationName)
        {
            // Nested conditional yields the first null member's name, or null when both are
            // present.
            string paramName = (@collate == null)? "Collate" : (@collationName == null)? "CollationName" : null;
            if (paramName != null) throw new System.ArgumentNullException(paramName, "SqlCollate must not contain null members.");
            return true;
        }
        /// <param name="collate">Must not be null.</param>
        protected SqlCollate(SqlKeyword @collate, SqlName @collationName, int __filler)
        : base(0)
        {
            @Collate = @collate;
            @CollationName = @collationName;
        }
        internal SqlCollate(SqlKeyword @collate, SqlName @collationName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@collate, @collationName) ? @collate : null, @collationName)
        {
        }
        /// <param name="collate">Must not be null.</param>
        protected SqlCollate(ref LocationInfo locationInfo, SqlKeyword @collate, SqlName @collationName)
            : base(ref locationInfo, false)
        {
            @Collate = @collate;
            @CollationName = @collationName;
        }
        /// <summary>
        /// Error-path constructor; both members stay null.
        /// </summary>
        protected SqlCollate(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        protected internal SqlCollate(Sequence<PlainAtom> text)
            : base(text) { }
        protected internal SqlCollate(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        protected SqlCollate(PlainAtom node)
            : base(node) { }
        #endregion
        #region Overridden base class functions
        protected override int AstType { get { return SqlConstants.@Collate; } }
        /// <summary>
        /// Index 0 is the keyword and 1 the name, matching SlotCount and the serializer order.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(@Collate);
                case 1: return slot.Fill(@CollationName);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        protected override int SlotCount { get { return 2; } }
        #endregion
        #region Builder/Factory
        private class NodeFactory : Factory<SqlCollate, Builder>
        {
            protected override SqlCollate CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCollate(ref location);
            }
            protected override SqlCollate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCollate(text);
            }
            public override Builder CreateBuilder(SqlCollate node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Lazy, unsynchronised creation; a duplicate factory under races is harmless.
        /// </summary>
        private static NodeFactory factory;
        public static Factory<SqlCollate, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Returns a copy of this 'SqlCollate' instance.
        /// </summary>
        /// <param name="collationName">The new 'CollationName' member for the returned node. If null, the value of this appear used.</param>
        /// <returns>The copy of this instance.</returns>
        public SqlCollate Copy(
            SqlName @collationName = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateCollate(
                this.@Collate,
                @collationName ?? this.@CollationName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion
        #region Serialization
        /// <summary>
        /// Type key in serialized data; it must stay stable and differ from other nodes' keys.
        /// </summary>
        private const long uniqueKey = 639276723486228722L;
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCollate>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SqlCollate node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.@Collate);
                ctx.Write<SqlName>(node.@CollationName);
            }
            protected override SqlCollate CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads keyword then name, the same order as WriteChildren; no null check on this
                // path.
                return new SqlCollate((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
        }
        #endregion
        #region Transformation
        /// <summary>
        /// Both children pass through the replacer, so unlike Copy, Replace can also swap the
        /// keyword.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCollate(
                ctx.Apply(@Collate),
                ctx.Apply(@CollationName)
            );
        }
        #endregion
        /// <summary>
        /// Builder for 'SqlCollate' node.
        /// </summary>
        public class Builder : CompoundBuilder<SqlCollate>
        {
            /// <summary>
            /// The builder holds only the name; the keyword comes from the origin on Copy, or from
            /// SqlEmit when there is no origin.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> @collationName;
            /// <param name="origin">
            /// When supplied, the builder is pre-loaded with all of the node's initial values (via Copy), unless the very node is returned as a result of the Build.
            /// </param>
            public Builder(SqlCollate origin = null
            )
                : base(origin)
            {
                // Seeds the builder so an unchanged Build reproduces the origin's collation name.
                if (origin != null)
                {
                    @collationName.Value = origin.CollationName;
                }
            }
            public override int TypeId { get { return SqlConstants.@Collate; } }
            public SqlName CollationName
            {
                get { return @collationName.Value; }
                set
                {
                    // Null is refused at assignment; leaving the member unset is reported at Build
                    // instead.
                    @collationName.SetValue(value ?? throw new System.ArgumentNullException("value", "CollationName value can't be null."), this);
                }
            }
            /// <summary>
            /// Return a builder for 'CollationName'. If the member is not initialized, a new default builder is returned.
            /// </summary>
            public TBuilder GetCollationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref @collationName);
            }
            /// <summary>
            /// Sets the builder for 'CollationName'. Also sets the value for 'CollationName' by invoking build on the given builder.
            /// </summary>
            public void SetCollationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                @collationName.SetBuilder(builder, this);
            }
            /// <summary>
            /// Returns a 'MemberProxy' instance for the 'CollationName' slot of this builder.
            /// </summary>
            public MemberProxy<SqlName> GetCollationNameSlot()
            {
                return CreateMemberProxy(this, (b) => ref b.@collationName);
            }
            /// <summary>
            /// The origin path goes through Copy, keeping its keyword; a null member value falls
            /// back to the origin's name.
            /// </summary>
            protected override SqlCollate BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(@collationName.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Builder comments are passed here but not on the origin path, where Copy
                        // takes no comments.
                        return SqlEmit.Instance.@Collate(
                            @collationName.GetValue(), this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
