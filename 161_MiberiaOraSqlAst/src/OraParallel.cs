/*
 * Represents a parallel clause node that holds a required keyword, an optional integer literal and
 * optional parallel options, and supports building, copying, rewriting, walking and serializing
 * it. The validating internal constructors reject a null keyword and then chain to protected
 * constructors that only assign the fields. The remaining constructors produce error nodes for the
 * parser. The fields are readonly, so Copy, Replace and the nested Builder each make a new node
 * through OraEmit.Instance. Slot access and the serializer both visit the members in the same
 * order: keyword, integer, options.
 */
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast
{
	#region Node classes

	public class OraParallel : OraParallelClause
	{
		public const string NodeName = "Parallel";
		///<summary>Backing field for Parallel</summary>
		public readonly Miberia.AnsiSql.AST.SqlKeyword Parallel;
		///<summary>Backing field for Integer</summary>
		public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlLiteral> Integer;
		///<summary>Backing field for ParallelOptions</summary>
		public readonly Zenletia.Common.AST.Option<OraParallelOptions> ParallelOptions;
		
		/// <summary>Create an instance of OraParallel.</summary>
		/// <exception cref="System.ArgumentNullException">Thrown when any of the elements is <see langword="null"/>.</exception>
		/// <exception cref="System.ArgumentNullException">Thrown when any of the elements is <see langword="null"/>.</exception>
		[ExcludeFromCodeCoverage]
		internal OraParallel(Miberia.AnsiSql.AST.SqlKeyword parallel, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlLiteral> integer, Zenletia.Common.AST.Option<OraParallelOptions> parallelOptions)
		:this(OraParallel.MemberValidation(parallel) ? parallel : null, integer, parallelOptions, 0)
		{
		}
		
		/// <summary>
		/// Throws ArgumentNullException when the keyword is null and otherwise returns true, so it
		/// can be called inside a constructor initializer before the base constructor runs. Integer
		/// and ParallelOptions are not checked because each is an Option that may hold no value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword parallel)
		{
			string memberName = 
				parallel == null ? NodeName : 
				null;
			if (memberName != null)
			{
				// The exception is named with NodeName, whose value Parallel is the same as the
				// keyword field's name.
				throw new System.ArgumentNullException(memberName, "OraParallel must not contain null members.");
			}
			return true;
		}
		
		/// <summary>Create an instance of OraParallel.</summary>
		/// <exception cref="System.ArgumentNullException">Thrown when any of the elements is <see langword="null"/>.</exception>
		/// <exception cref="System.ArgumentNullException">Thrown when any of the elements is <see langword="null"/>.</exception>
		[ExcludeFromCodeCoverage]
		protected OraParallel(Miberia.AnsiSql.AST.SqlKeyword parallel, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlLiteral> integer, Zenletia.Common.AST.Option<OraParallelOptions> parallelOptions, int __filler)
		:base(0)
		{
			// Assigns without checks. It is reached either after MemberValidation from the
			// internal constructor or directly from the serializer, which passes 0 as the filler
			// to select this overload.
			Parallel = parallel;
			Integer = integer;
			ParallelOptions = parallelOptions;
		}
		
		/// <summary>Create an instance of OraParallel.</summary>
		/// <exception cref="System.ArgumentNullException">Thrown when any of the elements is <see langword="null"/>.</exception>
		/// <exception cref="System.ArgumentNullException">Thrown when any of the elements is <see langword="null"/>.</exception>
		[ExcludeFromCodeCoverage]
		internal OraParallel(Miberia.AnsiSql.AST.SqlKeyword parallel, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlLiteral> integer, Zenletia.Common.AST.Option<OraParallelOptions> parallelOptions, ref Zenletia.Common.AST.LocationInfo locationInfo)
		:this(ref locationInfo, OraParallel.MemberValidation(parallel) ? parallel : null, integer, parallelOptions)
		{
		}
		
		/// <summary>
		/// Assigns the same fields as the filler overload but also records the parser location, and
		/// it tells the base that the node is not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraParallel(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword parallel, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlLiteral> integer, Zenletia.Common.AST.Option<OraParallelOptions> parallelOptions)
		:base(ref locationInfo, false)
		{
			Parallel = parallel;
			Integer = integer;
			ParallelOptions = parallelOptions;
		}
		
		/// <summary>Create an instance of OraParallel representing a ast error.</summary>
		[ExcludeFromCodeCoverage]
		protected OraParallel(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
		:base(ref locationInfo, isError) 
		{
		}
		
		/// <summary>Create an instance of OraParallel representing a parse error.</summary>
		[ExcludeFromCodeCoverage]
		protected internal OraParallel(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		:base(text)
		{
		}
		
		/// <summary>Create an instance of OraParallel representing a error end of file, adopting the last context from the parser as its own.</summary>
		[ExcludeFromCodeCoverage]
		protected internal OraParallel(ref Zenletia.Common.AST.LocationInfo locationInfo)
		:base(ref locationInfo, true) 
		{
		}
		
		/// <summary>Create an instance of OraParallel representing an ast test error.</summary>
		[ExcludeFromCodeCoverage]
		protected OraParallel(Zenletia.Common.AST.PlainAtom node)
		:base(node) 
		{
		}

		/// <summary>
		/// Returns the same id that Builder.TypeId reports, so a node and its builder agree on
		/// their kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.Parallel;
			}
		}
		
		/// <summary>Get slot from index.</summary>
		/// <remarks>Avoids boxing of value types.</remarks>
		/// <param name="slot">Returns the slot information for the queried index.</param>
		/// <returns>Returns the new index.</returns>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			// Index 0 is the keyword, 1 the optional integer and 2 the optional options, and each
			// case returns what its Fill call yields. Any other index throws, so this switch must
			// change together with SlotCount.
			switch(index)
			{
				case 0: return slot.Fill(this.Parallel);
				case 1: return this.Integer.Fill(ref slot);
				case 2: return this.ParallelOptions.Fill(ref slot); 
							default:
				throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{ 
				// Must equal the number of cases in GetSlot.
				return 3; 
			}
		}
		
		///<summary>Gets the node factory.</summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraParallel, OraParallel.Builder> Factory
		{
			get
			{
				// The factory is created on first access and then reused from the static field.
				return OraParallel.factory ?? (OraParallel.factory = new OraParallel.NodeFactory());
			}
		}
		
		/// <summary>Make copy of OraParallel with named properties replaced.</summary>
		[ExcludeFromCodeCoverage]
		public OraParallel Copy(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlLiteral>? integer = null, Zenletia.Common.AST.Option<OraParallelOptions>? parallelOptions = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current member, while any supplied Option replaces it. For
			// example, passing an Option with no value for integer and leaving parallelOptions
			// null clears Integer and keeps the options. The keyword can't be replaced and is
			// always carried over.
			var result = OraEmit.Instance.CreateParallel(this.Parallel, integer.HasValue ? integer.Value : this.Integer, parallelOptions.HasValue ? parallelOptions.Value : this.ParallelOptions);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Applies the replacer to each member in slot order and builds a new node from the
			// results.
			return OraEmit.Instance.CreateParallel(ctx.Apply(this.Parallel), ctx.Apply(this.Integer), ctx.Apply(this.ParallelOptions));
		}
		
		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		sealed class NodeFactory : Zenletia.Common.AST.Factory<OraParallel, OraParallel.Builder>
		{
			/// <summary>
			/// Error nodes come from the location-only and text constructors, so the factory can
			/// produce placeholders that have no keyword.
			/// </summary>
			protected override OraParallel CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new OraParallel(ref location);
			}
			
			protected override OraParallel CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new OraParallel(text);
			}
			
			public override OraParallel.Builder CreateBuilder(OraParallel node)
			{
				return new OraParallel.Builder(node);
			}
		}
		
		/// <summary>
		/// Exported as an ISerializerDelegate so a composition container can discover it. It writes
		/// and reads the three members in matching order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal sealed class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraParallel>
		{
			private const long uniqueKey = 639276723778380765L;
			
			public override long Key
			{
				get
				{
					return Serializer.uniqueKey;
				}
			}
			
			protected override void WriteChildren(OraParallel node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// The order here must match the reads in CreateObject: keyword, then integer, then
				// options.
				ctx.Write(node.Parallel);
				node.Integer.Serialize(ctx);
				node.ParallelOptions.Serialize(ctx);
			}
			
			protected override OraParallel CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Reads in write order and uses the filler constructor, so a restored node doesn't
				// go through MemberValidation.
				return new OraParallel((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlLiteral>.Read(ctx), Zenletia.Common.AST.Option<OraParallelOptions>.Read(ctx), 0);
			}
		}
		
		#region Builder
		
		/// <summary>
		/// Collects edits and builds a node either by copying an origin or by asking OraEmit for a
		/// new one. It has no keyword field, so a node built from an origin keeps the origin's
		/// keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		new public class Builder : Zenletia.Common.AST.CompoundBuilder<OraParallel>
		{
			private Miberia.AnsiSql.AST.SqlLiteral integer;
			/// <summary>
			/// Holds either a plain value or a nested builder; BuildImpl prefers the nested
			/// builder's result.
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<OraParallelOptions> parallelOptions;
			
			public Builder(OraParallel origin = null)
			:base(origin)
			{
				// Only optional values that are present get copied, so an origin with no Integer
				// leaves the field null.
				if (origin != null)
				{
					if (origin.Integer.HasValue)
					{
						this.integer = origin.Integer.Value;
					}
					if (origin.ParallelOptions.HasValue)
					{
						this.parallelOptions.Value = origin.ParallelOptions.Value;
					}
				}
			}
			
			public override int TypeId
			{
				get	{ return OraConstants.Parallel; }
			}
			
			public Miberia.AnsiSql.AST.SqlLiteral Integer
			{
				get
				{
					return integer;
				}
				set
				{
					integer = value;
					// Marks the builder as changed on every set, even when the value is the same.
					SetModified();
				}
			}
			
			public OraParallelOptions ParallelOptions
			{
				get
				{
					return this.parallelOptions.Value;
				}
				set
				{
					// SetValue takes the builder itself, whereas the Integer setter calls
					// SetModified directly.
					this.parallelOptions.SetValue(value, this);
				}
			}
			
			public TBuilder GetParallelOptionsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
			where TNode:OraParallelOptions
			where TBuilder:Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// The nested builder is stored in the parallelOptions member, so later edits made
				// through it are picked up by BuildImpl.
				return this.GetBuilder(factory, ref this.parallelOptions);
			}
			
			public OraParallelOptions.Builder GetParallelOptionsBuilder()
			{
				return this.GetParallelOptionsBuilder(OraParallelOptions.Factory);
			}
			
			public void SetParallelOptionsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
			where TNode:OraParallelOptions
			{
				this.parallelOptions.SetBuilder(builder, this);
			}
			
			public Zenletia.Common.AST.MemberProxy<OraParallelOptions> GetParallelOptionsSlot()
			{
				// The lambda returns the member by reference, so writes through the proxy change
				// this builder's field and not a copy.
				return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, x => ref x.parallelOptions);
			}
			
			protected override OraParallel BuildImpl()
			{
				if (this.Origin != null)
				{
					// The integer field is cast to an Option. The options value comes from the
					// nested builder when one exists, or else from the stored value. Both
					// arguments are always supplied, so Copy replaces every optional member with
					// the builder's state.
					return this.Origin.Copy((Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlLiteral>)this.integer, Zenletia.Common.AST.Option.New(this.parallelOptions.Builder?.Build() ?? this.parallelOptions.Value), this.CopyTrackerToken);
				}
				else
					try
					{
						// Without an origin, the builder's comments are passed along, and an
						// integer or options value that was never set goes through as null.
						return OraEmit.Instance.Parallel(this.integer, this.parallelOptions.Builder?.Build() ?? this.parallelOptions.Value, this.Comments);
					}
					catch(System.ArgumentNullException exception)
					{
						// An ArgumentNullException from the creation call is rethrown as the
						// exception that GetMissingMemberException returns.
						throw GetMissingMemberException(exception);
					}
			}
		}
		#endregion
	}
	#endregion
}
