using Zenletia.Common.AST;
using System.ComponentModel.Composition;
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Name of the cursor to close.
    /// </summary>
    public class SqlCloseStatementName : SqlCloseStatementValue
    , ISqlReferencedElement
    , ISqlPartiallyReferencedElement
    {
        /// <summary>
        /// Required member; the public constructors reject null, but the serializer and filler
        /// constructors assign it without checking.
        /// </summary>
        public readonly SqlName @Name;
        public const string NodeName = "CloseStatementName";
        public ISqlName GetName()
        {
            return @Name;
        }
        /// <summary>
        /// Yields the left part only when the name is qualified; a plain name gives null, so
        /// callers must handle a missing partial name.
        /// </summary>
        public ISqlName GetPartialName()
        {
            var @qualifiedName = this.@Name as ISqlQualifiedName;
            if (@qualifiedName != null)
            {
                return @qualifiedName.GetLeftPart();
            }
            return null;
        }
        #region Constructors
        /// <summary>
        /// Create a 'SqlCloseStatementName' node with the given members.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">If an arguments which should not be null is null.</exception>
        /// <param name="name">Must not be null.</param>
        internal SqlCloseStatementName(SqlName @name)
            : this(MemberValidation(@name) ? @name : null, 0)
        {
        }
        /// <summary>
        /// Runs inside the constructor's chained call so the null check happens before the base
        /// constructor; it always returns true or throws.
        /// </summary>
        static private bool MemberValidation(SqlName @name)
        {
            string paramName = (@name == null)? "Name" : null;
            if (paramName != null) throw new System.ArgumentNullException(paramName, "SqlCloseStatementName must not contain null members.");
            return true;
        }
        /// <summary>
        /// The unused int only separates this unchecked constructor from the validating one with
        /// the same name parameter; the serializer calls it directly.
        /// </summary>
        protected SqlCloseStatementName(SqlName @name, int __filler)
        : base(0)
        {
            @Name = @name;
        }
        internal SqlCloseStatementName(SqlName @name, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@name) ? @name : null)
        {
        }
        /// <param name="name">Must not be null.</param>
        protected SqlCloseStatementName(ref LocationInfo locationInfo, SqlName @name)
            : base(ref locationInfo, false)
        {
            @Name = @name;
        }
        /// <summary>
        /// Leaves Name unset, so nodes made through this error path hold a null Name.
        /// </summary>
        protected SqlCloseStatementName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        protected internal SqlCloseStatementName(Sequence<PlainAtom> text)
            : base(text) { }
        protected internal SqlCloseStatementName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        protected SqlCloseStatementName(PlainAtom node)
            : base(node) { }
        #endregion
        #region Overridden base class functions
        protected override int AstType { get { return SqlConstants.@CloseStatementName; } }
        /// <summary>
        /// Slot order must match SlotCount and the serializer's write order: index 0 is Name,
        /// anything else throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(@Name);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        protected override int SlotCount { get { return 1; } }
        #endregion
        #region Builder/Factory
        private class NodeFactory : Factory<SqlCloseStatementName, Builder>
        {
            protected override SqlCloseStatementName CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCloseStatementName(ref location);
            }
            protected override SqlCloseStatementName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCloseStatementName(text);
            }
            public override Builder CreateBuilder(SqlCloseStatementName node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Lazily created with no locking; two threads may each build a factory, and either one
        /// serves the same purpose.
        /// </summary>
        private static NodeFactory factory;
        public static Factory<SqlCloseStatementName, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Returns a copy of this 'SqlCloseStatementName' instance.
        /// </summary>
        /// <param name="name">The new 'Name' member for the returned node. If null, the value of this appear used.</param>
        /// <returns>The copy of this instance.</returns>
        public SqlCloseStatementName Copy(
            SqlName @name = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Built through SqlEmit rather than the constructor, so the copy gets the same checks
            // as any new node; TrackCopy then records it against the source.
            var copy = SqlEmit.Instance.CreateCloseStatementName(
                @name ?? this.@Name);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion
        #region Serialization
        /// <summary>
        /// Identifies this node type in serialized data; changing it breaks reading data already
        /// written.
        /// </summary>
        private const long uniqueKey = 639276723486227379L;
        /// <summary>
        /// Exported through MEF so the serializer registry discovers it without explicit
        /// registration.
        /// </summary>
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCloseStatementName>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SqlCloseStatementName node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SqlName>(node.@Name);
            }
            protected override SqlCloseStatementName CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Read order must mirror WriteChildren. It uses the unchecked filler constructor,
                // so a null read back is not rejected here.
                return new SqlCloseStatementName((SqlName)ctx.Read(), 0);
            }
        }
        #endregion
        #region Transformation
        /// <summary>
        /// Applies the replacer to the child and rebuilds through SqlEmit, so a replaced child
        /// yields a new node instead of mutating this one.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCloseStatementName(
                ctx.Apply(@Name)
            );
        }
        #endregion
        /// <summary>
        /// Builder for 'SqlCloseStatementName' node.
        /// </summary>
        public class Builder : CompoundBuilder<SqlCloseStatementName>
        {
            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> @name;
            /// <param name="origin">
            /// When supplied, the builder is pre-loaded with all of the node's initial values (via Copy), unless the very node is returned as a result of the Build.
            /// </param>
            public Builder(SqlCloseStatementName origin = null
            )
                : base(origin)
            {
                // Pre-loads the member so an untouched builder rebuilds the same Name.
                if (origin != null)
                {
                    @name.Value = origin.Name;
                }
            }
            public override int TypeId { get { return SqlConstants.@CloseStatementName; } }
            public SqlName Name
            {
                get { return @name.Value; }
                set
                {
                    // Null is refused here so a missing name is reported at the setter rather than
                    // at Build.
                    @name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
                }
            }
            /// <summary>
            /// Return a builder for 'Name'. If the member is not initialized, a new default builder is returned.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref @name);
            }
            /// <summary>
            /// Sets the builder for 'Name'. Also sets the value for 'Name' by invoking build on the given builder.
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                @name.SetBuilder(builder, this);
            }
            /// <summary>
            /// Returns a 'MemberProxy' instance for the 'Name' slot of this builder.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, (b) => ref b.@name);
            }
            /// <summary>
            /// With an origin the result comes from Copy, which falls back to the origin's Name
            /// when the member value is null.
            /// </summary>
            protected override SqlCloseStatementName BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(@name.GetValue(), CopyTrackerToken);
                }
                else
                {
                    // Without an origin a missing Name surfaces as ArgumentNullException from
                    // SqlEmit, which is rewrapped as a missing-member error.
                    try
                    {
                        return SqlEmit.Instance.@CloseStatementName(
                            @name.GetValue());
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
