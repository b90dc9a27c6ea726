using Zenletia.Common.AST;
using System;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST 
{

	/// <summary>
	/// Grammar rule :
	/// 	<c>'AS' </c>
	/// </summary>
	public class SqlRoutineBodyStartAs : SqlRoutineBodyStart
	{
		/// <summary>
		/// <c>AS</c>
		/// </summary>
		public readonly SqlKeyword Aas;

		/// <summary>Defines the constant node name, for abstract class and concrete classes.</summary>
		public new const string NodeName = "RoutineBodyStartAs";

		/// <summary>
		/// Unique numerical identifier of the concrete class type.
		/// Used base on serialization.
		/// </summary>
		private const long uniqueKey = 639276723486384262L;

		#region constructors

		/// <summary>
		///  Creates an instance of SqlRoutineBodyStartAs, represents the routineBodyStartAs rule.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlRoutineBodyStartAs(SqlKeyword aas): this(MemberValidation(aas) ? aas : default, default) { 
		}

		/// <summary>
		/// Called from the chaining constructors so the null check runs before the base
		/// constructor. It either throws or returns true, so the conditional always passes the
		/// argument through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword aas)
		{
			// The parameter name passed to the exception is the member name "Aas", so a builder
			// catching it can report which member was missing.
			var throwExcep = aas == null ? "Aas" : null;
			if (throwExcep != null)
				throw new ArgumentNullException(throwExcep, "SqlRoutineBodyStartAs must not contain null members.");
			return true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlRoutineBodyStartAs"/> class.
		/// </summary>
		/// <param name="aas"><see cref = "SqlKeyword"/></param>
		[ExcludeFromCodeCoverage]
		protected SqlRoutineBodyStartAs(SqlKeyword aas, int __filler): base (0) {
			// This constructor skips validation and is used by deserialization, which rebuilds the
			// node from already-validated stored children.
			Aas = aas;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlRoutineBodyStartAs"/> class.
		/// </summary>
		/// <param name="locationInfo"><see cref="LocationInfo"/> of the node.</param>
		/// <param name="aas"><see cref = "SqlKeyword"/></param>
		[ExcludeFromCodeCoverage]
		internal SqlRoutineBodyStartAs(SqlKeyword aas, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(aas) ? aas : default) { 
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlRoutineBodyStartAs"/> class.
		/// </summary>
		/// <param name="locationInfo"><see cref="LocationInfo"/> of the node.</param>
		/// <param name="aas"><see cref = "SqlKeyword"/></param>
		[ExcludeFromCodeCoverage]
		protected SqlRoutineBodyStartAs(ref LocationInfo locationInfo, SqlKeyword aas): base(ref locationInfo, false) {
			// The base is called with isError false, because a node built from a real keyword is
			// not an error node.
			Aas = aas; 
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlRoutineBodyStartAs"/> class.
		/// </summary>
		/// <param name="locationInfo"><see cref="LocationInfo"/> of the node.</param>
		/// <param name="isError">Whether it is an Error Node</param>
		[ExcludeFromCodeCoverage]
		protected SqlRoutineBodyStartAs(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
		} 

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlRoutineBodyStartAs"/> class.
		/// </summary>
		/// <param name="text"><see cref="Sequence{PlainAtom}"/> of the node.</param>
		[ExcludeFromCodeCoverage]
		protected internal SqlRoutineBodyStartAs(Sequence<PlainAtom> text): base(text) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlRoutineBodyStartAs"/> class.
		/// </summary>
		/// <param name="locationInfo"><see cref="LocationInfo"/> of the node.</param>
		[ExcludeFromCodeCoverage]
		protected internal SqlRoutineBodyStartAs(ref LocationInfo locationInfo): base(ref locationInfo, true) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlRoutineBodyStartAs"/> class.
		/// </summary>
		/// <param name="node"><see cref="PlainAtom"/> of the node.</param>
		[ExcludeFromCodeCoverage]
		protected SqlRoutineBodyStartAs(PlainAtom node): base(node) {
		}

		#endregion

		#region overrides

		/// <summary>
		/// Gets the numerical type of this Abstract Syntax Tree node.
		/// </summary>
		/// <returns>The numerical type of this Node.</returns>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.RoutineBodyStartAs; } }

		/// <summary>
		/// Fills a <see cref="Slot"/> with the <see cref="Compound"/> or <see cref="Atom"/> node located at the given index.
		/// </summary>
		/// <param name="index">Index of the child which will be queried.</param>
		/// <param name="slot">Reference to a <see cref="Slot"/> which will be filled with child.</param>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes must match SlotCount and the order written by the serializer: index 0
			// is the only child.
			switch (index)
			{
				case 0: return slot.Fill(this.Aas);
			}
			// Any index other than 0 is outside the single-child range.
			throw new ArgumentException("Index out of bounds");
		}

		/// <summary>
		/// Gets the count of child allocated in this instance.
		/// </summary>
		/// <returns>The child count.</returns>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		#endregion


		#region Factory

		/// <summary>
		/// A private factory, so error nodes and builders for this type are created only through
		/// the public Factory property.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlRoutineBodyStartAs, Builder>
		{
			/// <summary>
			/// Error nodes come from the location-only constructor, which passes isError true and
			/// leaves Aas null.
			/// </summary>
			protected override SqlRoutineBodyStartAs CreateErrorNode(ref LocationInfo location) {
				return new SqlRoutineBodyStartAs(ref location);
			}
			
			protected override SqlRoutineBodyStartAs CreateErrorNode(Sequence<PlainAtom> text) {
				return new SqlRoutineBodyStartAs(text);
			}

			public override Builder CreateBuilder(SqlRoutineBodyStartAs node) {
				return new Builder(node);
			}
		}

		/// <summary>
		/// Created lazily on first access. Concurrent first reads may each create an instance, and
		/// the last one stored wins.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Represents the collection of factory methods of this AST node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlRoutineBodyStartAs, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		#endregion

		#region copy

		/// <summary>
		/// Creates a copy of SqlRoutineBodyStartAs.
		/// </summary>
		/// <returns>An exact copy of this node.</returns>
		[ExcludeFromCodeCoverage]
		public	SqlRoutineBodyStartAs Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The copy goes through SqlEmit rather than a constructor, so it gets the same
			// validation as any newly emitted node.
			var result = SqlEmit.Instance.CreateRoutineBodyStartAs(Aas);
			TrackCopy(result, trackerTokenSource);
			return result; 
		}

		/// <summary>
		/// Replaces nodes with similar nodes 
		/// with help in the <see cref = "ReplacerContext" />
		/// </summary>
		/// <param name = "ctx" >Context of <see cref = "ReplacerContext" /> which has the info about
		/// what node was replaced </param>
		/// <returns > Returns the new node replaced or the node itself.
		/// Clone makes a whole copy of observed node </returns>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Each child is passed through the replacer context and the node is rebuilt, so a
			// replaced keyword lands in a fresh node.
			return SqlEmit.Instance.CreateRoutineBodyStartAs(ctx.Apply(this.Aas));
		}
		#endregion

		#region serialization

		/// <summary>Defines an <see cref="ISerializerDelegate"/> implemented for the node type.</summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<SqlRoutineBodyStartAs>
		{
			/// <summary>
			/// The key identifies this concrete type in serialized data. Changing uniqueKey breaks
			/// reading data written earlier.
			/// </summary>
			public override long Key { get { return SqlRoutineBodyStartAs.uniqueKey; } }

			/// <summary>
			/// Children are written in slot order. CreateObject must read them in the same order.
			/// </summary>
			protected override void WriteChildren(SqlRoutineBodyStartAs node, SerializerContext ctx)
			{
				ctx.Write(node.Aas);
			}

			protected override SqlRoutineBodyStartAs CreateObject(SerializerContext ctx)
			{
				// The trailing 0 selects the unvalidated constructor, so a null read here is
				// stored without an exception.
				return new SqlRoutineBodyStartAs((SqlKeyword)ctx.Read(), 0);
			}
		}
		#endregion

		#region AST Builder

		/// <summary>
		/// Represents a builder of AST instances of SqlRoutineBodyStartAs
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlRoutineBodyStartAs>
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="Builder"/> class.
			/// </summary>
			public Builder(SqlRoutineBodyStartAs origin = null)
				: base(origin)
			{
			}

			/// <summary>
			/// Gets the type id of the node being built.
			/// </summary>
			/// <value>The type id.</value>
			public override int TypeId { get { return SqlConstants.RoutineBodyStartAs; } }

			/// <summary>
			/// Builds the underlying node.
			/// </summary>
			/// <remarks>The builder will return the origin or a copy of the
			/// origin on each build(depending if there is any unset member or not)
			/// until further changes are made.
			/// Please, take it into account if you plan to use the Node's 
			/// settings, such as <see cref = "CopyTrackerToken" />.</remarks>
			/// <returns>The built node.</returns>
			protected override SqlRoutineBodyStartAs BuildImpl()
			{
				// With an origin, the build returns a tracked copy of it instead of emitting a new
				// node.
				if (Origin != null) {
					return Origin.Copy(trackerTokenSource: CopyTrackerToken);
				}
				try
				{
					// Without an origin only the comments are supplied, so the emitter is expected
					// to produce the AS keyword itself.
					return SqlEmit.Instance.RoutineBodyStartAs(comments: Comments);
				}
				catch (ArgumentNullException exp)
				{
					// A null-member failure from the emitter is turned into the builder's
					// missing-member exception.
					throw GetMissingMemberException(exp);
				}
			}
		}
		#endregion
	}
}
