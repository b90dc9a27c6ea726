/*
 * Represents a column storage directive of the form DEFAULT keyword, Column keyword and an
 * encoding, as an immutable syntax-tree node derived from GPColumnReferenceStorageDirective.
 * Internal constructors validate that all three members are present, while protected ones skip
 * that check for the serializer and for error nodes. Children are exposed as three ordered slots,
 * and copies and rewrites go through GPEmit. A serializer stores the children in slot order, and a
 * nested Builder, which tracks only the encoding, builds either by copying an origin node or by
 * calling GPEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.GP.Sql.Ast
{
    /// <summary>
    /// GPColumnReferenceDefault ::= Default Column GPEncoding
    /// </summary>
    public class GPColumnReferenceDefault : GPColumnReferenceStorageDirective
    {
        /// <summary>
        /// The <see cref="AstNode" />type of this <see cref="AstNode" />, which is ColumnReferenceDefault.
        /// </summary>
        public const string NodeName = "ColumnReferenceDefault";

        /// <summary>
        /// Cached instance behind the Factory property, created on first use.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Serves as Serializer.Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723827960671L;

        [First]
        public readonly SqlKeyword Default;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GPColumnReferenceDefault" /> class.
        /// </summary>
        /// <param name="default">Default member.</param>
        /// <param name="column">Column member.</param>
        /// <param name="encoding">The encoding.</param>
        [ExcludeFromCodeCoverage]
        internal GPColumnReferenceDefault(SqlKeyword @default, SqlKeyword column, GPEncoding encoding)
            : this(MemberValidation(@default, column, encoding) ? @default : default, column, encoding, 0)
        { }

        /// <summary>
        /// Throws ArgumentNullException naming the first null member, checked as Default, Column,
        /// Encoding; otherwise returns true so it can sit inside the constructor initializer. For
        /// example, null default and null encoding report "Default".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @default, SqlKeyword column, GPEncoding encoding)
        {
            var missing = 
                (@default == null) ? "Default" :
                (column == null) ? "Column" :
                (encoding == null) ? "Encoding" : 
                default; 

            if(missing != null)
                throw new ArgumentNullException(missing, "GPColumnReferenceDefault must not contain null members."); 
            return true; 
        }

        /// <summary>
        /// Skips validation; the trailing int exists only to separate this overload from the
        /// validating constructor with the same member types. Column and Encoding go to the base
        /// class, Default is kept here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPColumnReferenceDefault(SqlKeyword @default, SqlKeyword column, GPEncoding encoding, int __filler) : base(column, encoding, 0)
        {
            this.Default = @default;
        }

        /// <summary>
        /// Validating constructor that also carries source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPColumnReferenceDefault(SqlKeyword @default, SqlKeyword column, GPEncoding encoding, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@default, column, encoding) ? @default : default, column, encoding)
        { }

        /// <summary>
        /// Location-carrying constructor without validation, reached after MemberValidation has
        /// already passed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPColumnReferenceDefault(ref LocationInfo locationInfo, SqlKeyword @default, SqlKeyword column, GPEncoding encoding)
        : base(ref locationInfo, column, encoding)
        {
            this.Default = @default; 
        }


        /// <summary>
        /// Error-node constructors: Default, Column and Encoding remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPColumnReferenceDefault(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal GPColumnReferenceDefault(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal GPColumnReferenceDefault(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected GPColumnReferenceDefault(PlainAtom node) : base(node) { }
        #endregion Constructors

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType => GPConstants.ColumnReferenceDefault;
        
        #endregion Properties 

        #region Methods

        /// <summary>
        /// Slot 0 is Default, 1 is Column, 2 is Encoding, matching SlotCount; other indexes throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Default); 
                case 1: return slot.Fill(this.Column); 
                case 2: return slot.Fill(this.Encoding); 
                default: throw new ArgumentException("Index out of bounds"); 
            }
        }

        /// <summary>
        /// Forwards the base-class Copy to the hiding Copy below, which has the same parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override GPColumnReferenceStorageDirective CopyColumnReferenceStorageDirective(GPEncoding encoding, ICopyTrackerTokenSource trackerTokenSource) =>
            this.Copy(encoding, trackerTokenSource);

        /// <summary>
        /// Creates a copy of this instance, optionally overriding member values. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new GPColumnReferenceDefault Copy(GPEncoding encoding = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Both keywords are always reused and only the encoding can be replaced; a null
            // encoding keeps the current one, so Copy() with no arguments yields a node with
            // identical members.
            var copy = GPEmit.Instance.CreateColumnReferenceDefault(this.Default, this.Column, encoding ?? this.Encoding);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child goes through the replacer context in slot order before GPEmit assembles the
        /// new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            GPEmit.Instance.CreateColumnReferenceDefault(
                ctx.Apply<SqlKeyword>(this.Default),
                ctx.Apply<SqlKeyword>(this.Column),
                ctx.Apply<GPEncoding>(this.Encoding));
		
        #endregion Methods

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
		
        /// <summary>
        /// Lazily creates the shared factory and returns the same instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<GPColumnReferenceDefault, Builder> Factory 
            => factory ?? (factory = new NodeFactory());

        #region Node Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPColumnReferenceDefault, Builder>
        {
            protected override GPColumnReferenceDefault CreateErrorNode(ref LocationInfo location) => new GPColumnReferenceDefault(ref location);
            protected override GPColumnReferenceDefault CreateErrorNode(Sequence<PlainAtom> text) => new GPColumnReferenceDefault(text);
            /// <summary>
            /// A builder created from a node copies that node when built.
            /// </summary>
            public override Builder CreateBuilder(GPColumnReferenceDefault node) => new Builder(node);
        }

        #endregion Node Factory 

        #region Serializer

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<GPColumnReferenceDefault>
        {
            public override long Key => GPColumnReferenceDefault.uniqueKey;

            /// <summary>
            /// Write order here, Default then Column then Encoding, must stay identical to the read
            /// order in CreateObject.
            /// </summary>
            protected override void WriteChildren(GPColumnReferenceDefault node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Default); 
                ctx.Write(node.Column); 
                ctx.Write(node.Encoding); 
            }
            /// <summary>
            /// Goes through the unvalidated constructor, so null children read from the stream are
            /// not checked.
            /// </summary>
            protected override GPColumnReferenceDefault CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) =>
                new GPColumnReferenceDefault(
                    (SqlKeyword)ctx.Read(), 
                    (SqlKeyword)ctx.Read(), 
                    (GPEncoding)ctx.Read(), 0); 
        }
        #endregion Serializer

        #region Builder 

        /// <summary>
        /// The class in charge of building <see cref="GPColumnReferenceDefault" /> instances. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPColumnReferenceDefault>
        {
            /// <summary>
            /// Only the encoding is editable; both keywords come from the origin or from GPEmit.
            /// </summary>
            private Member<GPEncoding> encoding; 

            /// <summary>
            /// Copies the origin's encoding so an unchanged builder reproduces the same members.
            /// </summary>
            public Builder(GPColumnReferenceDefault origin = null) : base(origin)
            {
                if(origin != null)
                {
                    this.encoding.Value = origin.Encoding; 
                }
            }

            public override int TypeId => GPConstants.ColumnReferenceDefault; 

            #region Encoding
            public GPEncoding Encoding
            {
                get { return this.encoding.Value; }
                set
                {
                    // Rejects null when the value is assigned, before any build.
                    this.encoding.SetValue(
						value ?? throw new ArgumentNullException(nameof(value), "Encoding value can't be null."), 
                        this); 
                }
            }

			/// <summary>
			/// Creates a child builder for the encoding through the given factory and binds it to
			/// the encoding member.
			/// </summary>
			public TBuilder GetEncodingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : GPEncoding 
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<GPEncoding, TNode, TBuilder>(factory, ref this.encoding);
			}

			/// <summary>
			/// Overload that falls back to GPEncoding's own factory.
			/// </summary>
			public GPEncoding.Builder GetEncodingBuilder() => 
				this.GetEncodingBuilder(GPEncoding.Factory); 

			public void SetEncodingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPEncoding
			{
				this.encoding.SetBuilder(builder, this);
			}

			/// <summary>
			/// Proxy giving by-reference access to the encoding member of this builder.
			/// </summary>
			public MemberProxy<GPEncoding> GetEncodingSlot() =>
				CreateMemberProxy(this, (builder) => ref builder.encoding);
            #endregion Encoding 

            /// <summary>
            /// Builds the node, copying the origin when there is one; a missing member raises an exception. 
            /// </summary>
            protected override GPColumnReferenceDefault BuildImpl()
            {
                // Copying path: an encoding builder, if one was set, is built and preferred over
                // the stored value.
                if(this.Origin != null)
                    return this.Origin.Copy(
						encoding: this.encoding.Builder?.Build() ?? this.encoding.Value, 
						trackerTokenSource: CopyTrackerToken); 
                    
                // Fresh-node path: GPEmit receives only the encoding and comments, and a missing
                // encoding becomes the builder's missing-member exception.
                try{
                    return GPEmit.Instance.ColumnReferenceDefault(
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
