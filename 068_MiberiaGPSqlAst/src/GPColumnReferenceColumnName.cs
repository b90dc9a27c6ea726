/*
 * Represents a column storage directive made of the Column keyword, a column name and an encoding,
 * as an immutable syntax-tree node built on GPColumnReferenceStorageDirective. Internal
 * constructors reject null members, while protected ones skip that check and serve the serializer
 * and error nodes. The node exposes its three children as numbered slots and copies or rewrites
 * itself through GPEmit. It round-trips through a serializer that writes and reads the children in
 * one fixed order. A nested Builder collects the column name and encoding, then produces a node
 * either by copying an origin node or by asking GPEmit for a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.GP.Sql.Ast
{
    /// <summary>
    /// GPColumnReferenceColumnName ::= Column SqlName GPEncoding
    /// </summary>
    public class GPColumnReferenceColumnName : GPColumnReferenceStorageDirective
    {
        /// <summary>
        /// The <see cref="AstNode" />type of this <see cref="AstNode" />, which is ColumnReferenceColumnName.
        /// </summary>
        public const string NodeName = "ColumnReferenceColumnName";

        /// <summary>
        /// Filled on the first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key, which identifies this node type to the serialization
        /// framework.
        /// </summary>
        const long uniqueKey = 639276723827959484L;

        [After("Column")]
        public readonly SqlName ColumnName;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GPColumnReferenceColumnName" /> class.
        /// </summary>
        /// <param name="column">Column member.</param>
        /// <param name="columnName">ColumnName member.</param>
        /// <param name="encoding">The encoding.</param>
        [ExcludeFromCodeCoverage]
        internal GPColumnReferenceColumnName(SqlKeyword column, SqlName columnName, GPEncoding encoding)
            : this(MemberValidation(column, columnName, encoding) ? column : default, columnName, encoding, 0)
        { }

        /// <summary>
        /// Returns true only so the chaining constructor can call it inside its initializer
        /// expression; when a member is null it throws instead, naming the first null one in the
        /// order Column, ColumnName, Encoding. For example, a non-null column with a null name and
        /// a null encoding reports "ColumnName".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword column, SqlName columnName, GPEncoding encoding)
        {
            var missing = 
                (column == null) ? "Column" :
                (columnName == null) ? "ColumnName" :
                (encoding == null) ? "Encoding" : 
                default; 

            if(missing != null)
                throw new ArgumentNullException(missing, "GPColumnReferenceColumnName must not contain null members."); 
            return true; 
        }

        /// <summary>
        /// Unvalidated constructor: the extra int parameter only keeps its signature distinct from
        /// the validating one with the same member types. The serializer calls it directly, so
        /// deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPColumnReferenceColumnName(SqlKeyword column, SqlName columnName, GPEncoding encoding, int __filler) : base(column, encoding, 0)
        {
            this.ColumnName = columnName;
        }

        /// <summary>
        /// Validating variant that also records the source location, with the same null rules as
        /// the three-argument constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPColumnReferenceColumnName(SqlKeyword column, SqlName columnName, GPEncoding encoding, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(column, columnName, encoding) ? column : default, columnName, encoding)
        { }

        /// <summary>
        /// Unvalidated location-carrying constructor; Column and Encoding are stored by the base
        /// class, ColumnName here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPColumnReferenceColumnName(ref LocationInfo locationInfo, SqlKeyword column, SqlName columnName, GPEncoding encoding)
        : base(ref locationInfo, column, encoding)
        {
            this.ColumnName = columnName; 
        }


        /// <summary>
        /// Error-node constructors set no members, so Column, ColumnName and Encoding stay null on
        /// such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPColumnReferenceColumnName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal GPColumnReferenceColumnName(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal GPColumnReferenceColumnName(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected GPColumnReferenceColumnName(PlainAtom node) : base(node) { }
        #endregion Constructors

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType => GPConstants.ColumnReferenceColumnName;
        
        #endregion Properties 

        #region Methods

        /// <summary>
        /// Maps child positions to members in grammar order, indexes 0 to 2 to match SlotCount; any
        /// other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Column); 
                case 1: return slot.Fill(this.ColumnName); 
                case 2: return slot.Fill(this.Encoding); 
                default: throw new ArgumentException("Index out of bounds"); 
            }
        }

        /// <summary>
        /// The base-class Copy lands here; passing null for columnName makes Copy keep the current
        /// name, so only the encoding can change through the base API.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override GPColumnReferenceStorageDirective CopyColumnReferenceStorageDirective(GPEncoding encoding, ICopyTrackerTokenSource trackerTokenSource) =>
            this.Copy(null, encoding, trackerTokenSource);

        /// <summary>
        /// Creates a copy of this instance, optionally overriding member values. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GPColumnReferenceColumnName Copy(SqlName columnName = default, GPEncoding encoding = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Null arguments fall back to the current values and Column is always reused, so a
            // null cannot clear a member. For example, Copy(encoding: e2) on a node with name n
            // and encoding e1 yields a new node with name n and encoding e2.
            var copy = GPEmit.Instance.CreateColumnReferenceColumnName(this.Column, columnName ?? this.ColumnName, encoding ?? this.Encoding);
            // Links the new node to this one, passing along whatever token source the caller
            // supplied.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from each child after passing it through the replacer context, in the
        /// same order as the slots.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            GPEmit.Instance.CreateColumnReferenceColumnName(
                ctx.Apply<SqlKeyword>(this.Column),
                ctx.Apply<SqlName>(this.ColumnName),
                ctx.Apply<GPEncoding>(this.Encoding));
		
        #endregion Methods

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
		
        /// <summary>
        /// Lazily creates the shared factory; later reads return the cached instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<GPColumnReferenceColumnName, Builder> Factory 
            => factory ?? (factory = new NodeFactory());

        #region Node Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPColumnReferenceColumnName, Builder>
        {
            protected override GPColumnReferenceColumnName CreateErrorNode(ref LocationInfo location) => new GPColumnReferenceColumnName(ref location);
            protected override GPColumnReferenceColumnName CreateErrorNode(Sequence<PlainAtom> text) => new GPColumnReferenceColumnName(text);
            /// <summary>
            /// Builders made here start from the given node, so building them without changes
            /// yields a copy of it.
            /// </summary>
            public override Builder CreateBuilder(GPColumnReferenceColumnName node) => new Builder(node);
        }

        #endregion Node Factory 

        #region Serializer

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<GPColumnReferenceColumnName>
        {
            public override long Key => GPColumnReferenceColumnName.uniqueKey;

            /// <summary>
            /// Writes the children in slot order; CreateObject must read them back in exactly this
            /// order, or the casts there would fail.
            /// </summary>
            protected override void WriteChildren(GPColumnReferenceColumnName node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Column); 
                ctx.Write(node.ColumnName); 
                ctx.Write(node.Encoding); 
            }
            /// <summary>
            /// Uses the unvalidated constructor, so a stream holding null children produces a node
            /// with null members rather than an exception.
            /// </summary>
            protected override GPColumnReferenceColumnName CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) =>
                new GPColumnReferenceColumnName(
                    (SqlKeyword)ctx.Read(), 
                    (SqlName)ctx.Read(), 
                    (GPEncoding)ctx.Read(), 0); 
        }
        #endregion Serializer

        #region Builder 

        /// <summary>
        /// The class in charge of building <see cref="GPColumnReferenceColumnName" /> instances. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPColumnReferenceColumnName>
        {
            /// <summary>
            /// The Column keyword is not a builder member; with an origin it comes from the origin
            /// node.
            /// </summary>
            private Member<SqlName> columnName; 
            private Member<GPEncoding> encoding; 

            /// <summary>
            /// Seeds both members from the origin, so an untouched builder rebuilds a node with the
            /// same members.
            /// </summary>
            public Builder(GPColumnReferenceColumnName origin = null) : base(origin)
            {
                if(origin != null)
                {
                    this.columnName.Value = origin.ColumnName; 
                    this.encoding.Value = origin.Encoding; 
                }
            }

            public override int TypeId => GPConstants.ColumnReferenceColumnName; 

            public SqlName ColumnName 
            {
                get { return this.columnName.Value; }
                set
                {
                    // Null is rejected at assignment rather than at build time.
                    this.columnName.SetValue(
						value ?? throw new ArgumentNullException(nameof(value), "ColumnName value can't be null."), 
                        this); 
                }
            }

			/// <summary>
			/// Returns a child builder for the column name, created through the given factory and
			/// tied to the columnName member.
			/// </summary>
			public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : SqlName 
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.columnName);
			}

			public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.columnName.SetBuilder(builder, this);
			}

			/// <summary>
			/// Hands out a proxy that reaches the columnName member by reference, so edits through
			/// it change this builder.
			/// </summary>
			public MemberProxy<SqlName> GetColumnNameSlot() =>
				CreateMemberProxy(this, (builder) => ref builder.columnName);

            #region Encoding
            public GPEncoding Encoding
            {
                get { return this.encoding.Value; }
                set
                {
                    this.encoding.SetValue(
						value ?? throw new ArgumentNullException(nameof(value), "Encoding value can't be null."), 
                        this); 
                }
            }

			public TBuilder GetEncodingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : GPEncoding 
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<GPEncoding, TNode, TBuilder>(factory, ref this.encoding);
			}

			/// <summary>
			/// Shortcut that uses GPEncoding's own factory.
			/// </summary>
			public GPEncoding.Builder GetEncodingBuilder() => 
				this.GetEncodingBuilder(GPEncoding.Factory); 

			public void SetEncodingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPEncoding
			{
				this.encoding.SetBuilder(builder, this);
			}

			public MemberProxy<GPEncoding> GetEncodingSlot() =>
				CreateMemberProxy(this, (builder) => ref builder.encoding);
            #endregion Encoding 

            /// <summary>
            /// Builds the node, copying the origin when there is one; a missing member raises an exception. 
            /// </summary>
            protected override GPColumnReferenceColumnName BuildImpl()
            {
                // With an origin, the node is built by copying it: a pending encoding builder wins
                // over a stored encoding value, and the origin's Column keyword is kept.
                if(this.Origin != null)
                    return this.Origin.Copy(
						columnName: this.columnName.GetValue(), 
						encoding: this.encoding.Builder?.Build() ?? this.encoding.Value, 
						trackerTokenSource: CopyTrackerToken); 
                    
                // Without an origin, GPEmit creates the node with the collected comments; a null
                // member surfaces as ArgumentNullException and is rethrown as the builder's
                // missing-member exception.
                try{
                    return GPEmit.Instance.ColumnReferenceColumnName(
						columnName: this.columnName.GetValue(),
						encoding: this.encoding.Builder?.Build() ?? this.encoding.Value, 
						comments: Comments); 
                } catch(ArgumentNullException ex) { 
					throw GetMissingMemberException(ex); 
				}
            }        
        }
        #endregion Builder
    }
}
