namespace Miberia.Ora.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;
	/// <remarks>
	/// <para>This type implements the following rule: </para>
	/// <code>
	/// &lt;object type col properties&gt; ::= [ COLUMN ] &lt;column name&gt; [ &lt;substitutable column clause&gt; ]
	/// </code>
	/// <para>This rule is a member of the following list definitions:</para>
	/// <code>
	/// &lt;properties&gt; ::= &lt;object type col properties&gt; [ ... ]
	/// </code>
    /// <para>Refer to the members <c>Column</c>, <c>ColumnName</c>, <c>SubstitutableColumnClause</c> for the definition of each part of the rule's RHS node.</para>
	/// <para>Objects of this type are completely immutable. You can create an instance with the factory method <see cref="Factory"/> -&gt; <see cref="ObjectTypeColProperties"/>.</para>
    /// </remarks>
    [ExcludeFromCodeCoverage]
    public class OraObjectTypeColProperties : OraColumnProperty
    {
        /// <summary>
        /// <para>Represents the state of member Column.</para>
        /// <para>This <see langword="member"/> is a terminal. Its C#  type is <see cref="SqlKeyword"/>.</para>
        /// <para>Its string representation corresponds to the SQL grammar sequence: <c>COLUMN</c>.</para>
        /// </summary>
        /// <remarks>
        /// <para>Its C# <see langword="type"/> is <see cref="SqlKeyword"/>.</para>
        /// <para>It is represented by the literal keyword <c>COLUMN</c>.</para>
        /// </remarks>
        public readonly SqlKeyword Column;

        /// <summary>
        /// <para>Represents the state of member ColumnName.</para>
        /// <para>This field <b>cannot</b> have a null value.</para>
        /// </summary>
    	public readonly SqlName ColumnName;

        /// <summary>
        /// <para>Represents the state of member SubstitutableColumnClause.</para>
        /// <para>This field <b>cannot</b> have a null value.</para>
        /// </summary>
    	public readonly OraSubstitutableColumnClause SubstitutableColumnClause;

        public const string NodeName = "ObjectTypeColProperties";
        private static OraObjectTypeColProperties.NodeFactory factory;
        private const long uniqueKey = 639276723778412667;
      [ExcludeFromCodeCoverage]
      internal OraObjectTypeColProperties(SqlKeyword column, SqlName columnName, OraSubstitutableColumnClause substitutableColumnClause) : this(OraObjectTypeColProperties.MemberValidation(column, columnName, substitutableColumnClause) ? column : null, columnName, substitutableColumnClause, 0)
      {
      }
      [ExcludeFromCodeCoverage]
      private static bool MemberValidation(SqlKeyword column, SqlName columnName, OraSubstitutableColumnClause substitutableColumnClause)
      {
        // The members are checked in grammar order, so when several are null only the first,
        // Column, then ColumnName, then SubstitutableColumnClause, is named as the parameter in
        // the ArgumentNullException.
        string str = column == null ? "Column" : (columnName == null ? "ColumnName" : (substitutableColumnClause == null ? "SubstitutableColumnClause" : null));
        if (str != null)
          throw new ArgumentNullException(str, "OraObjectTypeColProperties must not contain null members.");
        // This never returns false; a failed check throws instead. The return value lets the call
        // sit inside a constructor initializer.
        return true;
      }
      [ExcludeFromCodeCoverage]
      protected OraObjectTypeColProperties(SqlKeyword column, SqlName columnName, OraSubstitutableColumnClause substitutableColumnClause, int __filler)
        : base(0)
      {
        this.Column = column;
        this.ColumnName = columnName;
        this.SubstitutableColumnClause = substitutableColumnClause;
      }
      [ExcludeFromCodeCoverage]
      internal OraObjectTypeColProperties(SqlKeyword column, SqlName columnName, OraSubstitutableColumnClause substitutableColumnClause, ref LocationInfo locationInfo) : this(ref locationInfo, OraObjectTypeColProperties.MemberValidation(column, columnName, substitutableColumnClause) ? column : null, columnName, substitutableColumnClause)
      {
      }
      [ExcludeFromCodeCoverage]
      protected OraObjectTypeColProperties(ref LocationInfo locationInfo, SqlKeyword column, SqlName columnName, OraSubstitutableColumnClause substitutableColumnClause)
        : base(ref locationInfo, false)
      {
        this.Column = column;
        this.ColumnName = columnName;
        this.SubstitutableColumnClause = substitutableColumnClause;
      }
      [ExcludeFromCodeCoverage]
      protected OraObjectTypeColProperties(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
      {
      }
      [ExcludeFromCodeCoverage]
      protected internal OraObjectTypeColProperties(Sequence<PlainAtom> text) : base(text)
      {
      }
      [ExcludeFromCodeCoverage]
      protected internal OraObjectTypeColProperties(ref LocationInfo locationInfo) : base(ref locationInfo, true)
      {
      }
      [ExcludeFromCodeCoverage]
      protected OraObjectTypeColProperties(PlainAtom node) : base(node)
      {
      }
      [ExcludeFromCodeCoverage]
      protected override int AstType
      {
         get
         {
            return OraConstants.ObjectTypeColProperties;
         }
      }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes follow the grammar order: 0 is Column, 1 is ColumnName and 2 is
			// SubstitutableColumnClause. SlotCount must stay equal to the number of cases.
			switch (index)
			{
				case 0:
				return slot.Fill(Column);
				case 1:
				return slot.Fill(ColumnName);
				case 2:
				return slot.Fill(SubstitutableColumnClause);
				default:
				// Any index outside 0 to 2 throws, including negative ones.
				throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}
		[ExcludeFromCodeCoverage]
        public static Factory<OraObjectTypeColProperties, OraObjectTypeColProperties.Builder> Factory
        {
            get
            {
                // The factory is created on first access. Two concurrent first calls may each
                // create one, and the last assignment is kept.
                return OraObjectTypeColProperties.factory ?? (OraObjectTypeColProperties.factory = new OraObjectTypeColProperties.NodeFactory());
            }
        }

        /// <summary>
        /// <para>Creates a copy of the current node optionally replacing some of its members.</para>
        /// </summary>
        /// <param name="columnName">The value to set to the member <c>ColumnName</c> in the new copy. If this value is <c>null</c> the original value will be used. When calling the method pass <c>Can.Specify()</c> to copy the original value.</param>
        /// <param name="substitutableColumnClause">The value to set to the member <c>SubstitutableColumnClause</c> in the new copy. If this value is <c>null</c> the original value will be used. When calling the method pass <c>Can.Specify()</c> to copy the original value.</param>
        /// <param name="trackerTokenSource">The value to set to the member <c>TrackerToken</c> in the new copy. If this value is <c>null</c> the original value will be used.</param>
        /// <return>
        /// <para>The new node type <see cref="OraObjectTypeColProperties"/>.</para>
        /// </return>
        [ExcludeFromCodeCoverage]
        public OraObjectTypeColProperties Copy(SqlName columnName = null, OraSubstitutableColumnClause substitutableColumnClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current member value. Column is always taken from this
            // node because Copy has no parameter for it.
            OraObjectTypeColProperties copy = OraEmit.Instance.CreateObjectTypeColProperties(this.Column, columnName ?? this.ColumnName, substitutableColumnClause ?? this.SubstitutableColumnClause);
			// This links the new copy to this node through the tracker token source, or through
			// the default when that is null.
			base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary> For internal use only. </summary>
        /// <exclude />
		[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member, including Column, goes through the replacer context, and a new node is
            // emitted from the results.
            return OraEmit.Instance.CreateObjectTypeColProperties(ctx.Apply<SqlKeyword>(this.Column), ctx.Apply<SqlName>(this.ColumnName), ctx.Apply<OraSubstitutableColumnClause>(this.SubstitutableColumnClause));
        }
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraObjectTypeColProperties, OraObjectTypeColProperties.Builder>
		{
			protected override OraObjectTypeColProperties CreateErrorNode(ref LocationInfo location)
			{
				// Error nodes are created with an empty member set and only a location or the raw
				// text.
				return new OraObjectTypeColProperties(ref location);
			}
			protected override OraObjectTypeColProperties CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraObjectTypeColProperties(text);
			}
			public override OraObjectTypeColProperties.Builder CreateBuilder(OraObjectTypeColProperties node)
			{
				return new OraObjectTypeColProperties.Builder(node);
			}
		}
		/// <summary>
		/// The type of the internal compound serializer for <see cref="OraObjectTypeColProperties"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraObjectTypeColProperties>
		{
			/// <summary>
			/// The key of this serializer must be equal to the key of the node type.
			/// </summary>
			public override long Key
			{
				get
				{
					return OraObjectTypeColProperties.uniqueKey;
				}
			}
			/// <summary>
			/// Writes all children of a node of type <see cref="OraObjectTypeColProperties"/>.
			/// </summary>
			/// <param name="node">The node whose children must be written.</param>
			/// <param name="ctx">An instance of <see cref="SerializerContext"/>.</param>
			protected override void WriteChildren(OraObjectTypeColProperties node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject. Reordering either
				// side would cast the wrong child into each member.
				ctx.Write<SqlKeyword>(node.Column);
				ctx.Write<SqlName>(node.ColumnName);
				ctx.Write<OraSubstitutableColumnClause>(node.SubstitutableColumnClause);
			}
			/// <summary>
			/// Creates a new node of type <see cref="OraObjectTypeColProperties"/>.
			/// </summary>
			/// <param name="ctx">An instance of <see cref="SerializerContext"/>.</param>
			/// <returns>A whole new node of type <see cref="OraObjectTypeColProperties"/>.</returns>
			protected override OraObjectTypeColProperties CreateObject(SerializerContext ctx)
			{
				// The reads are in the same order as WriteChildren. Using the __filler constructor
				// skips the null checks on deserialized members.
				return new OraObjectTypeColProperties((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (OraSubstitutableColumnClause)ctx.Read(), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraObjectTypeColProperties>
		{
			public Builder(OraObjectTypeColProperties origin = null) : base(origin)
			{
				// Only ColumnName and SubstitutableColumnClause are loaded from the origin. Column
				// is not a builder member and reaches the result through Origin.Copy.
				if (origin != null)
				{
					columnName.Value = origin.ColumnName;
					substitutableColumnClause.Value = origin.SubstitutableColumnClause;
				}
			}
			public override int TypeId
			{
				get
				{
					return OraConstants.ObjectTypeColProperties;
				}
			}
			private BaseBuilder.Member<SqlName> columnName;
			public SqlName ColumnName
			{
				get
				{
					return columnName.Value;
				}
				set
				{
					// Null is rejected at assignment, so a cleared member cannot be set through
					// this property; an unset member is reported when Build runs.
					columnName.SetValue(value ?? throw new ArgumentNullException("value", "ColumnName value can't be null."), this);
				}
			}
			public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref columnName);
			}
			public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				columnName.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetColumnNameSlot()
			{
				// The proxy exposes the member field by reference, so writes through it change
				// this builder's state directly.
				return CreateMemberProxy<Builder, SqlName>(this, b => ref b.columnName);
			}
			private BaseBuilder.Member<OraSubstitutableColumnClause> substitutableColumnClause;
			public OraSubstitutableColumnClause SubstitutableColumnClause
			{
				get
				{
					return substitutableColumnClause.Value;
				}
				set
				{
					// The null rule here matches the ColumnName setter and the node's non-null
					// rule.
					substitutableColumnClause.SetValue(value ?? throw new ArgumentNullException("value", "SubstitutableColumnClause value can't be null."), this);
				}
			}
			public TBuilder GetSubstitutableColumnClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraSubstitutableColumnClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref substitutableColumnClause);
			}
			public OraSubstitutableColumnClause.Builder GetSubstitutableColumnClauseBuilder()
			{
				// This shortcut uses the node type's own factory for the nested builder.
				return GetSubstitutableColumnClauseBuilder<OraSubstitutableColumnClause, OraSubstitutableColumnClause.Builder>(OraSubstitutableColumnClause.Factory);
			}
			public void SetSubstitutableColumnClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraSubstitutableColumnClause
			{
				substitutableColumnClause.SetBuilder(builder, this);
			}
			public MemberProxy<OraSubstitutableColumnClause> GetSubstitutableColumnClauseSlot()
			{
				return CreateMemberProxy<Builder, OraSubstitutableColumnClause>(this, b => ref b.substitutableColumnClause);
			}
			protected override OraObjectTypeColProperties BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, a member that was never set yields null from GetValue, and
					// Copy then falls back to the origin's value. That is why an origin-based
					// build never fails for missing members.
					return Origin.Copy(columnName.GetValue(), substitutableColumnClause.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin, the comments gathered by the builder are passed to the
					// emitter along with the two members.
					return OraEmit.Instance.ObjectTypeColProperties(columnName.GetValue(), substitutableColumnClause.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					// An ArgumentNullException from a member left unset is rethrown as the
					// builder's missing-member exception, so callers see which member is missing
					// instead of a raw null error.
					throw GetMissingMemberException(e);
				}
			}
		}
    }
}
