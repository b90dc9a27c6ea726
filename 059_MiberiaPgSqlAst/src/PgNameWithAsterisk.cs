namespace Miberia.Pg.Sql.Ast
{
	/// <summary>
	/// Represents a name with asterisk.
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class PgNameWithAsterisk
		: global::Miberia.AnsiSql.AST.SqlName
	{
		/// <summary>
		/// Gets the <see cref="global::Miberia.AnsiSql.AST.SqlName"/> of this <see cref="PgNameWithAsterisk"/>.
		/// </summary>
		public readonly global::Miberia.AnsiSql.AST.SqlName Name;

		/// <summary>
		/// Gets the <see cref="global::Zenletia.Common.AST.Option&lt;Miberia.AnsiSql.AST.SqlOperator&gt;"/> of this <see cref="PgNameWithAsterisk"/>.
		/// </summary>
		public readonly global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlOperator> Multiply;

		/// <summary>
		/// Holds the canonical node name for the node type.
		/// </summary>
		public const string NodeName = "NameWithAsterisk";

		/// <summary>
		/// Static hook that forces PgLanguageServices to initialize before any instance is used;
		/// every constructor reads it.
		/// </summary>
		private static readonly global::Zenletia.Common.Nil InitToken;

		#region Factory

		/// <summary>
		/// Filled lazily by the Factory getter without locking; a duplicate instance built by a
		/// race is harmless.
		/// </summary>
		private static PgNameWithAsterisk.NodeFactory factory;

		/// <summary>
		/// Gets a hash value that represents the node type.
		/// </summary>
		private const long uniqueKey = 639276723732216705L;

		#endregion Factory

		/// <inheritdoc />
		public override string GetName(global::Miberia.AnsiSql.AST.NameFormat format)
		{
			// Delegates to the inner name, so the asterisk never appears in name text or
			// comparisons.
			return Name.GetName(format);
		}

		/// <inheritdoc/>
		public override System.Collections.Generic.IEnumerable<string> Names
		{
			// Name parts come only from the wrapped name; an asterisk adds no entry.
			get { return Name.Names; }
		}


		#region Constructors

		/// <summary>
		/// This constructor is required for compatibility.
		/// </summary>
		/// <param name="name">
		/// The parsed <see cref="global::Miberia.AnsiSql.AST.SqlName"/> for this node.
		/// </param>
		/// <param name="multiply">
		/// The parsed <see cref="global::Zenletia.Common.AST.Option&lt;Miberia.AnsiSql.AST.SqlOperator&gt;"/> for this node.
		/// </param>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgNameWithAsterisk(global::Miberia.AnsiSql.AST.SqlName name, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlOperator> multiply)
			: this(MemberValidation(name) ? name : null,multiply,0)
		{
		}

		/// <summary>
		/// Called in the constructor initializer so a null Name throws before the base constructor
		/// runs; returns true only to fit the conditional.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlName name)
		{
			// Reports the member name "Name" so builder error handling can name the missing
			// member.
			var argNullPName = name == null ? "Name" : null;
		
			// Multiply is optional and never checked; an empty Option means no trailing asterisk.
			if (argNullPName != null) { throw new global::System.ArgumentNullException(argNullPName, global::System.String.Format("{0} must not contain null members.","PgNameWithAsterisk")); }
			return true;
		}

		/// <remarks>
		/// Note: The additional "__filler" argument is here to disambiguate
		/// (this and the public) constructors that otherwise have the exact same
		/// set of argument types. The parser gen wont generate two constructors with
		/// the same signature, but the public  constructor needs that check.
		/// I could not find a cleaner way to do this.
		/// </remarks>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgNameWithAsterisk(global::Miberia.AnsiSql.AST.SqlName name, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlOperator> multiply,int __filler)
			: base(0)
		{
			// Reading the token guarantees the static initialization order.
			_ = InitToken;
			Name = name;
			Multiply = multiply;
		}
	
		/// <summary>
		/// Similar to the previous constructor. This one is intended for use when
		/// a source <see cref="global::Zenletia.Common.AST.LocationInfo"/> is available, like
		/// when replacing some other node.
		/// </summary>
		/// <param name="locationInfo">
		/// Source <see cref="global::Zenletia.Common.AST.LocationInfo"/> to be used for the new node instance.
		/// </param>
		/// <param name="name">
		/// The parsed <see cref="global::Miberia.AnsiSql.AST.SqlName"/> for this node.
		/// </param>
		/// <param name="multiply">
		/// The parsed <see cref="global::Zenletia.Common.AST.Option&lt;Miberia.AnsiSql.AST.SqlOperator&gt;"/> for this node.
		/// </param>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgNameWithAsterisk(global::Miberia.AnsiSql.AST.SqlName name, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlOperator> multiply,ref global::Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo,MemberValidation(name) ? name : null,multiply)
		{
		}

		/// <summary>
		/// Similar to the "full" public constructor. This one is intended for use when
		/// a source <see cref="global::Zenletia.Common.AST.LocationInfo"/> is available, like
		/// when replacing some other node.
		/// </summary>
		/// <param name="locationInfo">
		/// Source <see cref="global::Zenletia.Common.AST.LocationInfo"/> to be used for the new node instance.
		/// </param>
		/// <inheritdoc cref="PgNameWithAsterisk(SqlName, Option&lt;SqlOperator&gt;)" />
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgNameWithAsterisk(ref global::Zenletia.Common.AST.LocationInfo locationInfo,global::Miberia.AnsiSql.AST.SqlName name, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlOperator> multiply)
			: base(ref locationInfo,false)
		{
			// No null check here; internal callers validate Name before calling.
			_ = InitToken;
			Name = name;
			Multiply = multiply;
		}

		/// <summary>
		/// Reserved for generated code; do not use.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgNameWithAsterisk(ref global::Zenletia.Common.AST.LocationInfo locationInfo,bool isError)
			: base(ref locationInfo, isError)
		{
			// Error-node path: Name stays null, so GetName and Names throw on such nodes.
			_ = InitToken;
		}
		
		/// <summary>
		/// Error node holding raw source text; Name is left unset.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgNameWithAsterisk(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}


		/// <summary>
		/// Use when everything else fails; no location info available.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgNameWithAsterisk(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
			:base(ref locationInfo, true)
		{
			// Always an error node, with isError = true.
			_ = InitToken;
		}

		/// <summary>
		/// Lightweight node initialization; useful for <see cref="global::Zenletia.Common.AST.Option&lt;T&gt;.DefaultValue"/>.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgNameWithAsterisk(global::Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
			// Lightweight node for Option defaults; Name is not set, so name accessors fail on it.
			_ = InitToken;
		}

		#endregion Constructors

		#region Node Overrides

		/// <summary>
		/// <see cref="global::Zenletia.Common.AST.ICompound.Type"/>
		/// </summary>

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			// Must match Builder.TypeId.
			get { return PgConstants.NameWithAsterisk; }
		}

		/// <summary>
		/// Slot order 0 = Name, 1 = Multiply matches SlotCount and the serializer order; other
		/// indexes throw.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
		{
			if (index == 0) return slot.Fill(Name);
			// An empty Multiply fills the slot as absent.
			if (index == 1) return Multiply.Fill(ref slot);
			throw new global::System.ArgumentException("Index out of bounds");
		}

		/// <summary>
		/// <p>Gets the current number of declared fields of this node, regardless of the current state.</p>
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Number of declared slots, present or not.
			get { return 2; }
		}

		/// <summary>
		/// Gets the corresponding <see cref="global::Zenletia.Common.AST.Factory&lt;TNode,TBuilder&gt;"/> for this <see cref="PgNameWithAsterisk"/> node.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static global::Zenletia.Common.AST.Factory<PgNameWithAsterisk, PgNameWithAsterisk.Builder> Factory
		{
		    // Built on first access.
		    get { return factory ?? (factory = new PgNameWithAsterisk.NodeFactory()); }
		}

		/// <summary>
		/// Convenience method to create new <see cref="PgNameWithAsterisk"/> instances
		/// from existing instances of it with modified child nodes, etc.
		/// </summary>
		/// <param name="trackerTokenSource">
		/// Optional <see cref="global::Zenletia.Common.Tools.ICopyTrackerTokenSource"/> instance associated with the source fragment's
		/// <see cref="CopyTracker"/>, if available.
		/// </param>
		/// <returns>
		/// The new <see cref="PgNameWithAsterisk"/> instance.
		/// </returns>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgNameWithAsterisk Copy(
			global::Miberia.AnsiSql.AST.SqlName name = null,
			global::System.Nullable<bool> multiply = default,
			global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// Multiply is a tri-state flag: null keeps the current operator, true stores a
			// Multiply operator, false clears it. The operator itself is rebuilt, not copied.
			var copy = PgEmit.Instance.CreateNameWithAsterisk(name ?? Name, multiply.HasValue ? multiply.Value == true ? (global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlOperator>)(global::Miberia.AnsiSql.AST.SqlOperator)global::Miberia.AnsiSql.AST.Operator.Multiply : (global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlOperator>)global::Zenletia.Common.AST.Option.Empty : Multiply);
			// Registers the copy with the tracker so source mapping carries over.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Rebuilds with the replacer applied to each child, in slot order.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return PgEmit.Instance.CreateNameWithAsterisk(ctx.Apply(Name), ctx.Apply(Multiply));
		}

		/// <summary>
		/// Selects the PostgreSQL dialect services.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override global::Zenletia.Common.AST.LanguageServices Services
		{
			get { return PgLanguageServices.Instance; }
		}

		#endregion Node Overrides
		
		/// <summary>
		/// Runs once before first use, and touching PgLanguageServices initializes it.
		/// </summary>
		static PgNameWithAsterisk()
		{
			InitToken = PgLanguageServices.InitToken;
		}

		/// <summary>
		/// Factory for <see cref="global::Miberia.Pg.Sql.Ast.PgNameWithAsterisk"/> instances and their builders.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory
			: global::Zenletia.Common.AST.Factory<PgNameWithAsterisk,
				PgNameWithAsterisk.Builder>
		{
			#region Factory Methods

			/// <summary>
			/// <inheritdoc cref="PgNameWithAsterisk(ref LocationInfo, bool)"/>
			/// </summary>
			/// <param name="location">
			/// Source of location info to use for the error node.
			/// </param>
			/// <returns>
			/// The created node instance.
			/// </returns>
			protected override PgNameWithAsterisk CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
			{
				// Location-only error node.
				return new PgNameWithAsterisk(ref location);
			}

			/// <summary>
			/// <inheritdoc cref="PgNameWithAsterisk(Sequence&lt;PlainAtom&gt;)"/>
			/// </summary>
			/// <param name="text">
			/// The source text to store in the <see cref="global::Zenletia.Common.AST.ICompound"/>.
			/// </param>
			/// <returns>
			/// The created node instance.
			/// </returns>
			protected override PgNameWithAsterisk CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
			{
				// Keeps the unparsed text for output unchanged.
				return new PgNameWithAsterisk(text);
			}

			/// <summary>
			/// Creates a builder for <see cref="PgNameWithAsterisk"/> nodes.
			/// </summary>
			/// <param name="node">
			/// The node that this builder will copy data values from, or <b>null</b> for a new node.
			/// </param>
			/// <returns>
			/// The created <see cref="PgNameWithAsterisk.Builder"/> instance.
			/// </returns>
			public override PgNameWithAsterisk.Builder CreateBuilder(PgNameWithAsterisk node)
			{
				// A null node gives a builder for a fresh node.
				return new PgNameWithAsterisk.Builder(node);
			}

			#endregion Factory Methods
		}

		/// <summary>
		/// Found by MEF through the export; Key must be unique among serializers.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
			: global::Zenletia.Common.AST.Compound.CompoundSerializer<PgNameWithAsterisk>
		{
			/// <summary>
			/// Changing uniqueKey breaks reading data written earlier.
			/// </summary>
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Must stay in the same order as CreateObject reads.
			/// </summary>
			protected override void WriteChildren(PgNameWithAsterisk node, global::Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write<global::Miberia.AnsiSql.AST.SqlName>(node.Name);
				node.Multiply.Serialize(ctx);
			}

			/// <summary>
			/// Skips null validation by using the __filler constructor.
			/// </summary>
			protected override PgNameWithAsterisk CreateObject(
				global::Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new PgNameWithAsterisk(
					(global::Miberia.AnsiSql.AST.SqlName)ctx.Read(),global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlOperator>.Read(ctx),0);
			}
		}

		/// <summary>
		/// Provides a layer of mutability for new or existing <see cref="PgNameWithAsterisk"/> instances.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder
			: global::Zenletia.Common.AST.CompoundBuilder<global::Miberia.Pg.Sql.Ast.PgNameWithAsterisk>
		{
			/// <summary>
			/// Supplies a child <see cref="global::Miberia.AnsiSql.AST.SqlName"/> instance.
			/// </summary>
			private global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlName> name;
			/// <summary>
			/// Backing value for the <see cref="Multiply"/> member.
			/// </summary>
			private global::System.Nullable<bool> multiply;
			#region Constructors
			/// <summary>
			/// Copy constructor; initializes a new instance of <see cref="PgNameWithAsterisk.Builder"/>
			/// with the data from supplied <see cref="PgNameWithAsterisk"/> instance.
			/// </summary>
			/// <param name="origin">Source node for data values.</param>
			public Builder(PgNameWithAsterisk origin = null) : base(origin)
			{
				// Multiply is stored as true when the origin has an asterisk; otherwise it stays
				// null, meaning "keep as is", not false.
				if (origin != null)
				{
				    name.Value = origin.Name;
				    if (origin.Multiply.HasValue)
				        multiply = origin.Multiply.HasValue;
				}
			}
			#endregion Constructors

			#region Member Properties 
			/// <summary>
			/// Gets the node type of the new node.
			/// </summary>
			public override int TypeId
			{
				// Must equal the node's AstType.
				get { return PgConstants.NameWithAsterisk; }
			}
			
			/// <summary>
			/// Sets the final value of the <see cref="Name"/> member.
			/// </summary>
			public global::Miberia.AnsiSql.AST.SqlName Name
			{
				get { return name.Value; }
				// Name is required, so null is rejected at once instead of at build time.
				set { name.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), "Name value can't be null."), this); }
			}

			/// <summary>
			/// Gets the sub-builder for the <see cref="Name"/> member.
			/// </summary>
			/// <param name="factory">Factory instance for the expected type.</param>
			/// <returns>
			/// A <see cref="BaseBuilder"/> as set in <see cref="PgNameWithAsterisk.Builder.Name"/> (if set), or a
			/// new builder instance of type <see cref="TBuilder"/> if the member is not set. The new instance thus returned
			/// will be automatically set as the member value upon <see cref="global::Zenletia.Common.AST.Builder&lt;TNode&gt;.Build"/>.
			/// </returns>
			public TBuilder GetNameBuilder<TNode,TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode,TBuilder> factory)
				where TNode : global::Miberia.AnsiSql.AST.SqlName
				where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// Reuses an existing sub-builder or installs a new one that is used on Build.
				return 	((global::Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref name);
			}
			/// <summary>
			/// Sets a sub-builder instance as the value for <see cref="Name"/>.
			/// </summary>
			/// <param name="builder">Any <see cref="BaseBuilder"/> implementation.</param>
			public void SetNameBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : global::Miberia.AnsiSql.AST.SqlName
			{
				// A sub-builder set here takes priority over a plain value.
				name.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// Gets a <see cref="MemberProxy{TValue}"/> for the final value of the <see cref="Name"/> member.
			/// </summary>
			public global::Zenletia.Common.AST.MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetNameSlot()
			{
				// Proxy bound to the field by reference.
				return CreateMemberProxy(this, builder => ref builder.name);
			}
			
			/// <summary>
			/// Sets the final value of the <see cref="Multiply"/> member.
			/// </summary>
			public System.Nullable<bool> Multiply
			{
				get { return multiply; }
				// Marks the builder modified even when the value is unchanged.
				set { multiply = value; SetModified(); }
			}

			#endregion Member Properties 

			#region Builder Overrides

			/// <inheritdoc />
			protected override PgNameWithAsterisk BuildImpl()
			{
				// Existing node: a null multiply leaves the origin's asterisk as it is.
				if (Origin != null)
				{
					// GetValue prefers a pending sub-builder; if it yields null, Copy falls back
					// to the origin's Name.
					return Origin.Copy(
						
						name: name.GetValue(),
						multiply,
						trackerTokenSource: CopyTrackerToken
					);
				}

				// New node: the emitter maps the nullable flag to an operator and attaches
				// comments.
				try
				{
					return 	PgEmit.Instance.NameWithAsterisk(
					    name.GetValue(),multiply,Comments);
				}
		        catch (global::System.ArgumentNullException e)
		        {
		        	// Reports an unset Name as a missing-member error.
		        	throw GetMissingMemberException(e);
		        }
		    }
			#endregion Builder Overrides
		}
	}
}
