/*
 * Represents one option item that pairs a degree-or-instances keyword with a choice of either an
 * integer literal or a keyword, and supports building, copying, rewriting, walking and serializing
 * it. Both members are required: the validating constructors reject a null keyword or a choice
 * whose Value is null before chaining to constructors that only assign. Copy, Replace and the
 * nested Builder each make new nodes through OraEmit.Instance. Slot access and serialization both
 * handle the keyword first and then the choice.
 */
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast
{
	#region Node classes

	public class OraParallelOptionItem : OraCompound
	{
		public const string NodeName = "ParallelOptionItem";
		///<summary>Backing field for DegreeOrInstance</summary>
		public readonly OraDegreeOrInstancesKeyword DegreeOrInstance;
		///<summary>Backing field for IntegerOrDefault</summary>
		public readonly Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlKeyword> IntegerOrDefault;
		
		/// <summary>Create an instance of OraParallelOptionItem.</summary>
		/// <exception cref="System.ArgumentNullException">Thrown when any of the elements is <see langword="null"/>.</exception>
		/// <exception cref="System.ArgumentNullException">Thrown when any of the elements is <see langword="null"/>.</exception>
		[ExcludeFromCodeCoverage]
		internal OraParallelOptionItem(OraDegreeOrInstancesKeyword degreeOrInstance, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlKeyword> integerOrDefault)
		:this(OraParallelOptionItem.MemberValidation(degreeOrInstance, integerOrDefault) ? degreeOrInstance : null, integerOrDefault, 0)
		{
		}
		
		/// <summary>
		/// Checks the members in order and reports only the first null one, so when both are
		/// missing the exception names DegreeOrInstance. It returns true so it can sit inside the
		/// constructor initializer's conditional, which therefore always passes degreeOrInstance
		/// through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraDegreeOrInstancesKeyword degreeOrInstance, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlKeyword> integerOrDefault)
		{
			string memberName = 
				degreeOrInstance == null ? "DegreeOrInstance" :
				integerOrDefault.Value == null ? "IntegerOrDefault" :
				null;
			if (memberName != null)
			{
				throw new System.ArgumentNullException(memberName, "OraParallelOptionItem must not contain null members.");
			}
			return true;
		}
		
		/// <summary>Create an instance of OraParallelOptionItem.</summary>
		/// <exception cref="System.ArgumentNullException">Thrown when any of the elements is <see langword="null"/>.</exception>
		/// <exception cref="System.ArgumentNullException">Thrown when any of the elements is <see langword="null"/>.</exception>
		[ExcludeFromCodeCoverage]
		protected OraParallelOptionItem(OraDegreeOrInstancesKeyword degreeOrInstance, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlKeyword> integerOrDefault, int __filler)
		:base(0)
		{
			// Assigns without checks; the serializer reaches this overload by passing 0 as the
			// filler.
			DegreeOrInstance = degreeOrInstance;
			IntegerOrDefault = integerOrDefault;
		}
		
		/// <summary>Create an instance of OraParallelOptionItem.</summary>
		/// <exception cref="System.ArgumentNullException">Thrown when any of the elements is <see langword="null"/>.</exception>
		/// <exception cref="System.ArgumentNullException">Thrown when any of the elements is <see langword="null"/>.</exception>
		[ExcludeFromCodeCoverage]
		internal OraParallelOptionItem(OraDegreeOrInstancesKeyword degreeOrInstance, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlKeyword> integerOrDefault, ref Zenletia.Common.AST.LocationInfo locationInfo)
		:this(ref locationInfo, OraParallelOptionItem.MemberValidation(degreeOrInstance, integerOrDefault) ? degreeOrInstance : null, integerOrDefault)
		{
		}
		
		/// <summary>
		/// Same assignment as the filler overload, but it also records the parser location and
		/// marks the node as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraParallelOptionItem(ref Zenletia.Common.AST.LocationInfo locationInfo, OraDegreeOrInstancesKeyword degreeOrInstance, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlKeyword> integerOrDefault)
		:base(ref locationInfo, false)
		{
			DegreeOrInstance = degreeOrInstance;
			IntegerOrDefault = integerOrDefault;
		}
		
		/// <summary>Create an instance of OraParallelOptionItem representing a ast error.</summary>
		[ExcludeFromCodeCoverage]
		protected OraParallelOptionItem(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
		:base(ref locationInfo, isError) 
		{
		}
		
		/// <summary>Create an instance of OraParallelOptionItem representing a parse error.</summary>
		[ExcludeFromCodeCoverage]
		protected internal OraParallelOptionItem(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		:base(text)
		{
		}
		
		/// <summary>Create an instance of OraParallelOptionItem representing a error end of file, adopting the last context from the parser as its own.</summary>
		[ExcludeFromCodeCoverage]
		protected internal OraParallelOptionItem(ref Zenletia.Common.AST.LocationInfo locationInfo)
		:base(ref locationInfo, true) 
		{
		}
		
		/// <summary>Create an instance of OraParallelOptionItem representing an ast test error.</summary>
		[ExcludeFromCodeCoverage]
		protected OraParallelOptionItem(Zenletia.Common.AST.PlainAtom node)
		:base(node) 
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.ParallelOptionItem;
			}
		}
		
		/// <summary>Get slot from index.</summary>
		/// <remarks>Avoids boxing of value types.</remarks>
		/// <param name="slot">Returns the slot information for the queried index.</param>
		/// <returns>Returns the new index.</returns>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			// 0 is the keyword and 1 the choice, which fills the slot itself. Any other index
			// throws, and SlotCount must stay at 2 to match.
			switch(index)
			{
				case 0: return slot.Fill(this.DegreeOrInstance);
				case 1: return this.IntegerOrDefault.Fill(ref slot);
							default:
				throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{ 
				return 2; 
			}
		}
		
		///<summary>Gets the node factory.</summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraParallelOptionItem, OraParallelOptionItem.Builder> Factory
		{
			get
			{
				// Created on first access and then reused from the static field.
				return OraParallelOptionItem.factory ?? (OraParallelOptionItem.factory = new OraParallelOptionItem.NodeFactory());
			}
		}
		
		/// <summary>Make copy of OraParallelOptionItem with named properties replaced.</summary>
		[ExcludeFromCodeCoverage]
		public OraParallelOptionItem Copy(OraDegreeOrInstancesKeyword degreeOrInstance = null, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlKeyword> integerOrDefault = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null keyword, or a choice whose Kind is 0, keeps the current member. For example,
			// calling Copy(integerOrDefault: someChoice) replaces only the choice and keeps
			// DegreeOrInstance. Because null means keep, Copy can't clear either member, which
			// matches both members being required.
			var result = OraEmit.Instance.CreateParallelOptionItem(degreeOrInstance == null ? this.DegreeOrInstance : degreeOrInstance, integerOrDefault.Kind == 0 ? this.IntegerOrDefault : integerOrDefault);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Applies the replacer to the keyword and then the choice, and builds a new node from
			// the results.
			return OraEmit.Instance.CreateParallelOptionItem(ctx.Apply(this.DegreeOrInstance), ctx.Apply(this.IntegerOrDefault));
		}
		
		private static NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		sealed class NodeFactory : Zenletia.Common.AST.Factory<OraParallelOptionItem, OraParallelOptionItem.Builder>
		{
			/// <summary>
			/// Error placeholders come from the location-only and text constructors, which carry no
			/// members.
			/// </summary>
			protected override OraParallelOptionItem CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new OraParallelOptionItem(ref location);
			}
			
			protected override OraParallelOptionItem CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new OraParallelOptionItem(text);
			}
			
			public override OraParallelOptionItem.Builder CreateBuilder(OraParallelOptionItem node)
			{
				return new OraParallelOptionItem.Builder(node);
			}
		}
		
		/// <summary>
		/// Exported as an ISerializerDelegate so a composition container can discover it; it writes
		/// and reads the two members in matching order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal sealed class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraParallelOptionItem>
		{
			private const long uniqueKey = 639276723778382316L;
			
			public override long Key
			{
				get
				{
					return Serializer.uniqueKey;
				}
			}
			
			protected override void WriteChildren(OraParallelOptionItem node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Must stay in the same order as the reads in CreateObject: keyword, then choice.
				ctx.Write(node.DegreeOrInstance);
				node.IntegerOrDefault.Serialize(ctx);
			}
			
			protected override OraParallelOptionItem CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Reads in write order and uses the filler constructor, so a restored node skips
				// MemberValidation.
				return new OraParallelOptionItem((OraDegreeOrInstancesKeyword)ctx.Read(), Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), 0);
			}
		}
		
		#region Builder
		
		/// <summary>
		/// Keeps edits in fields and in a choice builder that is created on demand, then makes a
		/// node in BuildImpl either by copying the origin or by calling
		/// OraEmit.Instance.ParallelOptionItem.
		/// </summary>
		[ExcludeFromCodeCoverage]
		new public class Builder : Zenletia.Common.AST.CompoundBuilder<OraParallelOptionItem>
		{
			private OraDegreeOrInstancesKeyword degreeOrInstance;
			private Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlKeyword> integerOrDefault;
			/// <summary>
			/// Created on demand by IntegerOrDefaultBuilder and cleared whenever IntegerOrDefault
			/// is set. When it is non-null, its built result takes precedence over integerOrDefault
			/// at build time.
			/// </summary>
			private Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlKeyword> integerOrDefaultBuilder;
			
			public Builder(OraParallelOptionItem origin = null)
			:base(origin)
			{
				// Both members are copied without checks, unlike the optional members of the
				// parallel clause builder.
				if (origin != null)
				{
					this.degreeOrInstance = origin.DegreeOrInstance;
					this.integerOrDefault = origin.IntegerOrDefault;
				}
			}
			
			public override int TypeId
			{
				get	{ return OraConstants.ParallelOptionItem; }
			}
			
			public OraDegreeOrInstancesKeyword DegreeOrInstance
			{
				get
				{
					return degreeOrInstance;
				}
				set
				{
					// Null is refused only when the builder has no origin. With an origin it is
					// allowed, because Copy reads a null keyword as keeping the origin's keyword.
					if((this.Origin==null) && (value==null))
					{
						throw new System.ArgumentNullException("value", "DegreeOrInstance value can't be null.");
					}
					degreeOrInstance = value;
					SetModified();
				}
			}
			
			public Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlKeyword> IntegerOrDefaultBuilder
			{
				get
				{
					// Seeded from the current choice on first use; a later set of IntegerOrDefault
					// discards it.
					return integerOrDefaultBuilder ?? (integerOrDefaultBuilder = this.CreateChoiceBuilder<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlKeyword>(integerOrDefault));
				}
			}
			
			public Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlLiteral, Miberia.AnsiSql.AST.SqlKeyword> IntegerOrDefault
			{
				get
				{
					return integerOrDefault;
				}
				set
				{
					// Same rule as DegreeOrInstance: a choice whose Value is null is refused only
					// when there is no origin.
					if((this.Origin==null) && (value.Value==null))
					{
						throw new System.ArgumentNullException("value", "IntegerOrDefault value can't be null.");
					}
					this.integerOrDefault = value;
					SetModified();
					// Drops any choice builder so BuildImpl uses the value just set and not the
					// result of an older builder.
					this.integerOrDefaultBuilder = null;
				}
			}
			
			protected override OraParallelOptionItem BuildImpl()
			{
				if (this.Origin != null)
				{
					// When a choice builder exists, its result is built and also written back into
					// integerOrDefault, so the getter then returns the built choice. The keyword
					// is passed as it is, so a null keyword keeps the origin's.
					return this.Origin.Copy(this.degreeOrInstance, this.integerOrDefaultBuilder != null ? this.integerOrDefault = this.integerOrDefaultBuilder.Build() : this.integerOrDefault, this.CopyTrackerToken);
				}
				else
					try
					{
						// Uses the same preference for the choice builder as the origin path. Any
						// ArgumentNullException raised here is rethrown as the exception that
						// GetMissingMemberException returns.
						return OraEmit.Instance.ParallelOptionItem(this.degreeOrInstance, this.integerOrDefaultBuilder != null ? this.integerOrDefault = this.integerOrDefaultBuilder.Build() : this.integerOrDefault);
					}
					catch(System.ArgumentNullException exception)
					{
						throw GetMissingMemberException(exception);
					}
			}
		}
		#endregion
	}
	#endregion
}
