/*
 * Models an AST node whose single child is a choice between an SqlEmptyArray and an
 * SqlEmptyMultiset, with validation, slot, factory, serializer, copy and builder support. The
 * child is held in a Choice value, and validation checks that Choice's Value rather than the
 * Choice itself. The internal constructors validate and then delegate to protected constructors
 * that only store the child. The Builder holds the child either directly or through a lazily
 * created ChoiceBuilder. At build time the built choice is written back into the builder's field
 * before the node is created.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.AnsiSql.AST
{	
	/// <summary>
	/// Represents the 'EmptySpecification' reference node.
	/// </summary>	
	public class SqlEmptySpecification : SqlCompound
	{
		/// <summary>
		/// Slot 0 and the only child; it holds either an SqlEmptyArray or an SqlEmptyMultiset.
		/// </summary>
		public readonly Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlEmptyArray, Miberia.AnsiSql.AST.SqlEmptyMultiset> Specification;
		
		#region Public members

		/// <summary>
		/// Rejects a Choice whose Value is null. It returns true only so the call can sit inside a
		/// constructor initializer.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlEmptyArray, Miberia.AnsiSql.AST.SqlEmptyMultiset> specification)
		{
			string missingArg = specification.Value == null ? "Specification" : null;
			if (missingArg != null) throw new ArgumentNullException(missingArg, "SqlEmptySpecification must not contain null members.");
			return true;
		}
		#endregion
		#region Protected members

		/// <summary>
		/// Validates first, so the default branch is never taken: MemberValidation either returns
		/// true or throws. The trailing 0 selects the unvalidated storing overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlEmptySpecification(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlEmptyArray, Miberia.AnsiSql.AST.SqlEmptyMultiset> specification) : this(MemberValidation(specification) ? specification : default, 0) { }

		/// <summary>
		/// The validated counterpart that also forwards a source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlEmptySpecification(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlEmptyArray, Miberia.AnsiSql.AST.SqlEmptyMultiset> specification, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(specification) ? specification : default) { }

		/// <summary>
		/// Stores the choice without checks. The int parameter only separates this overload, and
		/// the deserializer calls it directly.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[ExcludeFromCodeCoverage]
		protected SqlEmptySpecification(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlEmptyArray, Miberia.AnsiSql.AST.SqlEmptyMultiset> specification,int __filler) : base(0)
		{
			Specification = specification;
		}
		
		/// <summary>
		/// Stores the choice and marks the node as not an error.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[ExcludeFromCodeCoverage]
		protected SqlEmptySpecification(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlEmptyArray, Miberia.AnsiSql.AST.SqlEmptyMultiset> specification) : base(ref locationInfo, false)
		{
			Specification = specification;
		}

		/// <summary>
		/// Lets a subclass choose the error flag; Specification is left at its default.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[ExcludeFromCodeCoverage]
		protected SqlEmptySpecification(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
	
		/// <summary>
		/// Builds an error node from raw atoms; Specification is not set.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[ExcludeFromCodeCoverage]
		protected internal SqlEmptySpecification(Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {}

		/// <summary>
		/// Builds an error node that has only a location, as the factory's CreateErrorNode does.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
		[ExcludeFromCodeCoverage]
		protected internal SqlEmptySpecification(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
		[ExcludeFromCodeCoverage]
		protected SqlEmptySpecification(PlainAtom node): base(node) {}

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
		[ExcludeFromCodeCoverage]
		protected override int AstType 
		{ 
			get { return SqlConstants.EmptySpecification; }
		}
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// The Choice fills the slot itself, so whichever alternative is present is exposed
				// at index 0. Any other index throws ArgumentException.
				case 0: return Specification.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Must match the single index that GetSlot accepts.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		#endregion
		#region Factory
		/// <summary>
		/// Cached factory, created on the first read of Factory.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<SqlEmptySpecification, SqlEmptySpecification.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlEmptySpecification, SqlEmptySpecification.Builder>
		{
			protected override SqlEmptySpecification CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) 
			{ 
				return new SqlEmptySpecification(ref location); 
			}

			[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "System.Object")]
			protected override SqlEmptySpecification CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new SqlEmptySpecification(text);
			}

			/// <summary>
			/// Returns a builder seeded with node's Specification.
			/// </summary>
			public override SqlEmptySpecification.Builder CreateBuilder(SqlEmptySpecification node)
			{
				return new SqlEmptySpecification.Builder(node);
			}
		}
		#endregion
		#region Serializer
		/// <summary>
		/// WriteChildren lets the Choice serialize itself, and CreateObject reads it back with
		/// Choice.Read, so the two must stay symmetric. Key returns uniqueKey to identify this node
		/// type.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<SqlEmptySpecification>
		{
			public override long Key { get { return uniqueKey; } }

			[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "System.Object")]
			protected override void WriteChildren(SqlEmptySpecification node, SerializerContext ctx)
			{
				node.Specification.Serialize(ctx);
			}

			[SuppressMessage("Microsoft.Branches.Analysis", "CA1303:Do not pass literals as localized parameters", MessageId = "Microsoft.Branches.Analysis.Core.ResultMessage.ProjectResultMessage.#ProjectLevel")]
			[SuppressMessage("Microsoft.Language", "CSE0003:UseExpressionBodyForLambdaExpressionsChecker", Justification = "Serializer Factory")]
			[SuppressMessage("Microsoft.Language", "CSE0003:UseExpressionBodyForMethodsChecker", Justification = "Serializer")]
			protected override SqlEmptySpecification CreateObject(SerializerContext ctx)
			{
				// Goes through the filler constructor, so a Choice read back with a null Value is
				// not rejected here.
				return new SqlEmptySpecification
				(
					Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlEmptyArray, Miberia.AnsiSql.AST.SqlEmptyMultiset>.Read(ctx),
					0
				);
			}
		}
		#endregion
		#region Factory Support
		public new const string NodeName = "EmptySpecification";
		private const long uniqueKey = 639276723486269699;
		#endregion
		#region Copy
		/// <summary>
		/// A Choice whose Kind is 0 keeps the current Specification; any other Choice becomes the
		/// new child. The new node comes from SqlEmit and is passed to TrackCopy before it is
		/// returned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlEmptySpecification Copy(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlEmptyArray, Miberia.AnsiSql.AST.SqlEmptyMultiset> specification = default(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlEmptyArray, Miberia.AnsiSql.AST.SqlEmptyMultiset>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SqlEmit.Instance.CreateEmptySpecification(specification.Kind == 0 ? Specification : specification);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <summary>
		/// Passes the child through ctx.Apply and emits a new node; this node stays unchanged.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument validated in builders")]
		[SuppressMessage("Microsoft.Language", "CSE0003:UseExpressionBodyForMethodsChecker", Justification = "Generated code using anemit type")]
		[SuppressMessage("Microsoft.CodeQuality", "CA1801:ReviewUnusedParameters")]
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateEmptySpecification(ctx.Apply(Specification));
		}

		#endregion
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlEmptySpecification>
		{
			/// <summary>
			/// The child's direct value. At build time it is replaced by the result of
			/// specificationBuilder whenever that builder exists.
			/// </summary>
			private Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlEmptyArray, Miberia.AnsiSql.AST.SqlEmptyMultiset> specification;
			/// <summary>
			/// Created on the first read of SpecificationBuilder and cleared each time
			/// Specification is set.
			/// </summary>
			private Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlEmptyArray, Miberia.AnsiSql.AST.SqlEmptyMultiset> specificationBuilder;
			[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument 'origin' cannot be null here")]
			public Builder(SqlEmptySpecification origin = null) : base(origin)
			{
				if(origin != null)
				{
					specification = origin.Specification;
				}
			}
			[ExcludeFromCodeCoverage]
			public override int TypeId { get { return SqlConstants.EmptySpecification; } }
			/// <summary>
			/// Seeds the choice builder from the current specification on first access, then
			/// returns that same instance until Specification is set again.
			/// </summary>
			public Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlEmptyArray, Miberia.AnsiSql.AST.SqlEmptyMultiset> SpecificationBuilder { get { return specificationBuilder ?? (specificationBuilder = CreateChoiceBuilder(specification)); } }
			public Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlEmptyArray, Miberia.AnsiSql.AST.SqlEmptyMultiset> Specification 
			{ 
				get
				{
					return specification;
				}
				set
				{
					// A null Value is refused only when there is no Origin; with an Origin it is
					// accepted here.
					if(Origin == null && value.Value == null) throw new ArgumentNullException("value", "Specification value can't be null.");
					specification = value;
					SetModified();
					// Dropping the choice builder makes the value just set win at build time. For
					// example, setting Specification after editing through SpecificationBuilder
					// discards those edits.
					specificationBuilder = null;
				} 
			}
			
			#region Build
			/// <summary>
			/// If a choice builder exists, its result is built and stored back into specification,
			/// so the builder's Specification then matches what was built. With an Origin, the node
			/// is a copy carrying CopyTrackerToken. Otherwise SqlEmit creates it, and an
			/// ArgumentNullException is replaced by the exception that GetMissingMemberException
			/// returns.
			/// </summary>
			[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "Argument 'comments' Validated in SqlCompoundFactory")]
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Argument 'origin' cannot be null here")]
			[SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
			[SuppressMessage("Microsoft.Language", "CSE0003:UseExpressionBodyForMethodsChecker", Justification = "Generated code using compoundbuilder type")]
			[ExcludeFromCodeCoverage]
			protected override SqlEmptySpecification BuildImpl()
			{
				if(Origin != null) return Origin.Copy(specificationBuilder != null ? (specification = specificationBuilder.Build()) : specification, CopyTrackerToken);
				try
				{
					return SqlEmit.Instance.EmptySpecification(specificationBuilder != null ? (specification = specificationBuilder.Build()) : specification);
				}
				catch(ArgumentNullException exc)
				{
					throw GetMissingMemberException(exc);
				}
			}
			#endregion
		}
	}
	#endregion
}
