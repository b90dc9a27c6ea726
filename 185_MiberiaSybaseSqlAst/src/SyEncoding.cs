namespace Miberia.Sybase.Sql.Ast
{
	using System.Diagnostics.CodeAnalysis;
    using global::Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using global::Zenletia.Common.Serialization;
    using global::Zenletia.Common.Tools;
    using System.ComponentModel.Composition;

   /// <summary>
   ///<para>Represents the production rule:</para>
   ///
   ///<para>Encoding = 'encoding' EncodingValue</para>
   ///
   /// </summary>
   public class SyEncoding : Miberia.AnsiSql.AST.SqlCompound, ISyScanOption
   {
		/// <summary>
		/// Returns the value of unique key by the type.
		/// It is addictional hash generated from the String type
		/// to use it for the Serialize
		/// </summary>
		private const long uniqueKey = 639276723919663288;

		/// <summary>
		/// The key ensures subtype <see cref="Basis.InitToken"/> executes
		/// always before subclasses.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = SyLanguageServices.InitToken;

		private static NodeFactory factory;

		/// <summary>
		/// The key is used to link this node to its meta-data, as required by the underlying framework.
		/// </summary>
		public const string NodeName = "Encoding";

		/// <summary>
		/// Auxiliar Member that represents the composition 'Encoding'.
		/// </summary>
		public readonly SyKeyword Encoding;


		/// <summary>
		/// Auxiliar Member that represents the composition 'EncodingValue'.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlExpr EncodingValue;

		/// <summary>
		/// Validation runs inside the argument list so a null member throws before any base
		/// constructor runs; the trailing 0 only selects the protected overload that stores the
		/// members.
		/// </summary>
		[ExcludeFromCodeCoverage]
        internal SyEncoding(Miberia.Sybase.Sql.Ast.SyKeyword encoding,Miberia.AnsiSql.AST.SqlExpr encodingValue)
         : this(
               MemberValidation( encoding,encodingValue) ? encoding : null,
               encodingValue,0)
            
        {
		}

		[ExcludeFromCodeCoverage]
        private static bool MemberValidation(
               Miberia.Sybase.Sql.Ast.SyKeyword encoding,Miberia.AnsiSql.AST.SqlExpr encodingValue)
        {
            // Only the first null member is named, checked in declaration order; when both are
            // null the exception names the keyword. The keyword is reported as NodeName,
            // "Encoding", which matches the field name.
            string nullMember =
                encoding == null ? NodeName :
                encodingValue == null ? "EncodingValue" :
                null;

            if (nullMember != null)
            {
                throw new System.ArgumentNullException(nullMember, "SyEncoding must not contain null members.");
            }
            // Always true when it returns, so the ternary in the caller always passes the keyword
            // through unchanged.
            return true;
        }

        /// <summary>
        /// Does no null checks of its own; the deserializer reaches it directly, so the children
        /// read from the stream are stored as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected SyEncoding(
				SyKeyword encoding,Miberia.AnsiSql.AST.SqlExpr encodingValue,int __filler)
			: base(0)
        {   
			// Touching the static field forces the class's static initializers, and with them
			// SyLanguageServices.InitToken, to run before the instance is used.
			_ = InitToken;
            this.Encoding = encoding;
            this.EncodingValue = encodingValue;
		}

		/// <summary>
		/// Same validation as the public path, but the node keeps the given source location instead
		/// of base(0).
		/// </summary>
		[ExcludeFromCodeCoverage]
        internal SyEncoding(
				Miberia.Sybase.Sql.Ast.SyKeyword encoding,Miberia.AnsiSql.AST.SqlExpr encodingValue, ref LocationInfo locationInfo)
			: this(
                   ref locationInfo,
                   MemberValidation( encoding,encodingValue) ? encoding : null,encodingValue)
        {
		}

		[ExcludeFromCodeCoverage]
		protected SyEncoding(
            ref LocationInfo locationInfo,
				SyKeyword encoding,Miberia.AnsiSql.AST.SqlExpr encodingValue)
			: base(ref locationInfo, false)
        {   
			_ = InitToken;
            this.Encoding = encoding;
            this.EncodingValue = encodingValue;
		}

		/// <summary>
		/// With isError set, the node carries no members, so Encoding and EncodingValue stay null;
		/// code reading an error node must allow for that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SyEncoding(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal SyEncoding(Sequence<PlainAtom> text)
            : base(text)
        {
			_ = InitToken;
        }

        [ExcludeFromCodeCoverage]
		protected internal SyEncoding(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
			_ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SyEncoding(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
        }

		[ExcludeFromCodeCoverage]
		protected override int AstType 
		{
			get { return Miberia.Sybase.Sql.Ast.SyConstants.Encoding; }
		}

		/// <summary>
		/// Slot order is Encoding then EncodingValue. It matches SlotCount, WriteChildren and
		/// CreateObject, so all four must change together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(this.Encoding);
			if (index == 1)
				return slot.Fill(this.EncodingValue);

			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		/// <summary>
        /// The <see cref="Zenletia.Common.AST.Factory{ T }"/> object used to create <see cref="SyEncoding"/> instances. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SyEncoding, SyEncoding.Builder> Factory
        {
            // Lazy creation is not synchronized; two threads may each build a NodeFactory, and one
            // of them is kept.
            get { return SyEncoding.factory ?? (SyEncoding.factory = new NodeFactory()); }
        }

        /// <summary>
		/// Creates a node of the same type as this one, optionally providing new value 
        /// for some members.
		/// </summary>
        [ExcludeFromCodeCoverage]
		public SyEncoding Copy(
            Miberia.AnsiSql.AST.SqlExpr encodingValue= null,ICopyTrackerTokenSource trackerTokenSource = null)
        {
        	var copy = SyEmit.Instance.CreateEncoding(
                		this.Encoding, 
                        encodingValue ?? this.EncodingValue
            );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
		}

	    [ExcludeFromCodeCoverage]
	    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	    {
	        var encoding = ctx.Apply(this.Encoding);
	        var encodingValue = ctx.Apply(this.EncodingValue);
            // Both children go through the replacer, so the keyword can also be rewritten here,
            // which Copy does not allow.
            return SyEmit.Instance.CreateEncoding( 
                encoding,
                encodingValue
            );
	    }

		/// <summary>
		/// Returns the language services associated to this node.
		/// </summary>
        [ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return SyLanguageServices.Instance; }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SyEncoding,SyEncoding.Builder>
		{
            protected override SyEncoding CreateErrorNode(ref LocationInfo location)
            {
                return new SyEncoding(ref location);
            }

            protected override SyEncoding CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyEncoding(text);
            }

            public override Builder CreateBuilder(SyEncoding node)
            {
                return new Builder(node);
            }
		}

        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SyEncoding>
        {
            public override long Key
            {
                // This key tags the serialized form of this node type; changing it breaks reading
                // data written with the old key.
                get { return uniqueKey; }
            }

            /// <summary>
            /// Write order must match the Read order in CreateObject, or the children are cast to
            /// the wrong types when read back.
            /// </summary>
            protected override void WriteChildren(SyEncoding node, SerializerContext ctx)
            {
                     ctx.Write(node.Encoding);
                     ctx.Write(node.EncodingValue);
			}

            protected override SyEncoding CreateObject(SerializerContext ctx)
            {
                // The reads are evaluated left to right, so the first read becomes the keyword and
                // the second the value.
                return new SyEncoding(
						(SyKeyword)ctx.Read(),(Miberia.AnsiSql.AST.SqlExpr)ctx.Read(),0
				);
            }
        }

        /// <summary>
        /// The <see cref="Zenletia.Common.AST.ICompoundBuilder{ T }"/> that can be used to build or
        /// change instances of <see cref="SyEncoding"/> instances. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyEncoding>
        {
			/// <summary>
			/// Only EncodingValue is taken from the origin; the keyword is not a builder member and
			/// comes back through Origin.Copy in BuildImpl.
			/// </summary>
			public Builder(SyEncoding origin = null) : base(origin)
			{
                if (origin != null)
                {
                    this.encodingValue.Value = origin.EncodingValue;
                }
			}

			public override int TypeId
			{
				get { return global::Miberia.Sybase.Sql.Ast.SyConstants.Encoding; }
			}


			private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> encodingValue;
			/// <summary>
			/// Represents the composition 'EncodingValue'
			/// </summary>
			public Miberia.AnsiSql.AST.SqlExpr EncodingValue
			{
				get{ return this.encodingValue.Value; }
				set
				{
				    // Null is rejected here, so once set the member cannot be cleared through this
				    // property.
				    this.encodingValue.SetValue( value ?? throw new System.ArgumentNullException("value", "EncodingValue value can't be null."), this);
				}
			}

			/// <summary>
			/// Set the builder to build the 'EncodingValue' composition lazily
			/// </summary>
			public TBuilder GetEncodingValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {

				return this.GetBuilder<Miberia.AnsiSql.AST.SqlExpr,TNode,TBuilder>(factory,ref this.encodingValue);
			}

			/// <summary>
			/// Set the builder to build the 'EncodingValue' composition instead.
			/// </summary>
			public void SetEncodingValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
			{
				this.encodingValue.SetBuilder(builder,this);
			}

			/// <summary>
			/// Provides a member-proxy object that wraps the composition 'EncodingValue'.
			/// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetEncodingValueSlot()
            {
                return CreateMemberProxy(this, b => ref b.encodingValue);
            }


            protected override SyEncoding BuildImpl()
            {
                // With an origin the build is a copy that keeps the origin's keyword and records
                // the copy through the tracker token.
                if (this.Origin != null) return this.Origin.Copy(
						this.encodingValue.GetValue(),
                        this.CopyTrackerToken
                );
                // Without an origin the emitter builds the node from the value and comments alone.
                try
                {
                    return SyEmit.Instance.Encoding(
					this.encodingValue.GetValue(),this.Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    // A null from an unset member is rethrown as the builder's missing-member
                    // error.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
   }
}
