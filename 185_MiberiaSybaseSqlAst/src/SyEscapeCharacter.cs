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
   ///<para>EscapeCharacter = 'escape' 'character' Literal</para>
   ///
   /// </summary>
   public class SyEscapeCharacter : Miberia.AnsiSql.AST.SqlCompound, ISyScanOption
   {
		/// <summary>
		/// Returns the value of unique key by the type.
		/// It is addictional hash generated from the String type
		/// to use it for the Serialize
		/// </summary>
		private const long uniqueKey = 639276723919665001;

		/// <summary>
		/// The key ensures subtype <see cref="Basis.InitToken"/> executes
		/// always before subclasses.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken = SyLanguageServices.InitToken;

		private static NodeFactory factory;

		/// <summary>
		/// The key is used to link this node to its meta-data, as required by the underlying framework.
		/// </summary>
		public const string NodeName = "EscapeCharacter";

		/// <summary>
		/// Auxiliar Member that represents the composition 'Escape'.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword Escape;


		/// <summary>
		/// Auxiliar Member that represents the composition 'Character'.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword Character;


		/// <summary>
		/// Auxiliar Member that represents the composition 'Literal'.
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlExpr Literal;

		/// <summary>
		/// Validation runs in the argument list so a null member throws before the base
		/// constructor; the 0 selects the overload that stores the three members.
		/// </summary>
		[ExcludeFromCodeCoverage]
        internal SyEscapeCharacter(Miberia.AnsiSql.AST.SqlKeyword escape,Miberia.AnsiSql.AST.SqlKeyword character,Miberia.AnsiSql.AST.SqlExpr literal)
         : this(
               MemberValidation( escape,character,literal) ? escape : null,
               character,literal,0)
            
        {
		}

		[ExcludeFromCodeCoverage]
        private static bool MemberValidation(
               Miberia.AnsiSql.AST.SqlKeyword escape,Miberia.AnsiSql.AST.SqlKeyword character,Miberia.AnsiSql.AST.SqlExpr literal)
        {
            // The first null member in order Escape, Character, Literal is the one named. For
            // example, with Character and Literal both null, only "Character" is reported.
            string nullMember =
                escape == null ? "Escape" :
                character == null ? "Character" :
                literal == null ? "Literal" :
                null;

            if (nullMember != null)
            {
                throw new System.ArgumentNullException(nullMember, "SyEscapeCharacter must not contain null members.");
            }
            // Always true on return, so the caller always passes Escape through unchanged.
            return true;
        }

        /// <summary>
        /// Used directly by the deserializer, so nulls read from the stream are not rejected here.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected SyEscapeCharacter(
				Miberia.AnsiSql.AST.SqlKeyword escape,Miberia.AnsiSql.AST.SqlKeyword character,Miberia.AnsiSql.AST.SqlExpr literal,int __filler)
			: base(0)
        {   
			// Forces the static initializers, and so SyLanguageServices.InitToken, to run before
			// the instance is used.
			_ = InitToken;
            this.Escape = escape;
            this.Character = character;
            this.Literal = literal;
		}

		[ExcludeFromCodeCoverage]
        internal SyEscapeCharacter(
				Miberia.AnsiSql.AST.SqlKeyword escape,Miberia.AnsiSql.AST.SqlKeyword character,Miberia.AnsiSql.AST.SqlExpr literal, ref LocationInfo locationInfo)
			: this(
                   ref locationInfo,
                   MemberValidation( escape,character,literal) ? escape : null,character,literal)
        {
		}

		[ExcludeFromCodeCoverage]
		protected SyEscapeCharacter(
            ref LocationInfo locationInfo,
				SqlKeyword escape,SqlKeyword character,SqlExpr literal)
			: base(ref locationInfo, false)
        {   
			_ = InitToken;
            this.Escape = escape;
            this.Character = character;
            this.Literal = literal;
		}

		/// <summary>
		/// Error nodes leave Escape, Character and Literal null; consumers must check for that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SyEscapeCharacter(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal SyEscapeCharacter(Sequence<PlainAtom> text)
            : base(text)
        {
			_ = InitToken;
        }

        [ExcludeFromCodeCoverage]
		protected internal SyEscapeCharacter(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
			_ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SyEscapeCharacter(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
        }

		[ExcludeFromCodeCoverage]
		protected override int AstType 
		{
			get { return Miberia.Sybase.Sql.Ast.SyConstants.EscapeCharacter; }
		}

		/// <summary>
		/// Slots 0 to 2 follow the grammar order 'escape' 'character' Literal. This order must
		/// match SlotCount and the serializer's Write and Read order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(this.Escape);
				case 1:
					return slot.Fill(this.Character);
				case 2:
					return slot.Fill(this.Literal);

				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases handled in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		/// <summary>
        /// The <see cref="Zenletia.Common.AST.Factory{ T }"/> object used to create <see cref="SyEscapeCharacter"/> instances. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SyEscapeCharacter, SyEscapeCharacter.Builder> Factory
        {
            // Unsynchronized lazy creation; concurrent first access may create more than one
            // NodeFactory, and one is kept.
            get { return SyEscapeCharacter.factory ?? (SyEscapeCharacter.factory = new NodeFactory()); }
        }

        /// <summary>
		/// Creates a node of the same type as this one, optionally providing new value 
        /// for some members.
		/// </summary>
        [ExcludeFromCodeCoverage]
		public SyEscapeCharacter Copy(
            Miberia.AnsiSql.AST.SqlExpr literal= null,ICopyTrackerTokenSource trackerTokenSource = null)
        {
        	var copy = SyEmit.Instance.CreateEscapeCharacter(
                		this.Escape,
                		this.Character, 
                        literal ?? this.Literal
            );
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
		}

	    [ExcludeFromCodeCoverage]
	    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
	    {
	        // The replacer is applied to all three children, keywords included, unlike Copy.
	        var escape = ctx.Apply(this.Escape);
	        var character = ctx.Apply(this.Character);
	        var literal = ctx.Apply(this.Literal);
            return SyEmit.Instance.CreateEscapeCharacter( 
                escape, 
                character,
                literal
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
		private class NodeFactory : Factory<SyEscapeCharacter,SyEscapeCharacter.Builder>
		{
            protected override SyEscapeCharacter CreateErrorNode(ref LocationInfo location)
            {
                return new SyEscapeCharacter(ref location);
            }

            protected override SyEscapeCharacter CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyEscapeCharacter(text);
            }

            public override Builder CreateBuilder(SyEscapeCharacter node)
            {
                return new Builder(node);
            }
		}

        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SyEscapeCharacter>
        {
            /// <summary>
            /// Identifies this node type in the serialized stream; it must stay stable and differ
            /// from every other node's key.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Three writes in slot order; CreateObject reads them back in the same order and casts
            /// them by position.
            /// </summary>
            protected override void WriteChildren(SyEscapeCharacter node, SerializerContext ctx)
            {
                     ctx.Write(node.Escape);
                     ctx.Write(node.Character);
                     ctx.Write(node.Literal);
			}

            protected override SyEscapeCharacter CreateObject(SerializerContext ctx)
            {
                return new SyEscapeCharacter(
						(SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(),(SqlExpr)ctx.Read(),0
				);
            }
        }

        /// <summary>
        /// The <see cref="Zenletia.Common.AST.ICompoundBuilder{ T }"/> that can be used to build or
        /// change instances of <see cref="SyEscapeCharacter"/> instances. 
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyEscapeCharacter>
        {
			/// <summary>
			/// Only Literal is seeded from the origin; both keywords come back through Origin.Copy
			/// at build time.
			/// </summary>
			public Builder(SyEscapeCharacter origin = null) : base(origin)
			{
                if (origin != null)
                {
                    this.literal.Value = origin.Literal;
                }
			}

			public override int TypeId
			{
				get { return global::Miberia.Sybase.Sql.Ast.SyConstants.EscapeCharacter; }
			}


			private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> literal;
			/// <summary>
			/// Represents the composition 'Literal'
			/// </summary>
			public Miberia.AnsiSql.AST.SqlExpr Literal
			{
				get{ return this.literal.Value; }
				set
				{
				    // Null is rejected here, so the literal can only be replaced, never cleared.
				    this.literal.SetValue( value ?? throw new System.ArgumentNullException("value", "Literal value can't be null."), this);
				}
			}

			/// <summary>
			/// Set the builder to build the 'Literal' composition lazily
			/// </summary>
			public TBuilder GetLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {

				return this.GetBuilder<Miberia.AnsiSql.AST.SqlExpr,TNode,TBuilder>(factory,ref this.literal);
			}

			/// <summary>
			/// Set the builder to build the 'Literal' composition instead.
			/// </summary>
			public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
			{
				this.literal.SetBuilder(builder,this);
			}

			/// <summary>
			/// Provides a member-proxy object that wraps the composition 'Literal'.
			/// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetLiteralSlot()
            {
                return CreateMemberProxy(this, b => ref b.literal);
            }


            protected override SyEscapeCharacter BuildImpl()
            {
                // With an origin the build copies it, keeping both keywords and recording the copy
                // with the tracker token.
                if (this.Origin != null) return this.Origin.Copy(
						this.literal.GetValue(),
                        this.CopyTrackerToken
                );
                try
                {
                    // Without an origin the emitter builds the node from the literal and the
                    // pending comments.
                    return SyEmit.Instance.EscapeCharacter(
					this.literal.GetValue(),this.Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    // An unset literal surfaces as the builder's missing-member error rather than
                    // a raw ArgumentNullException.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
   }
}
