/*
 * Models a parsed grant clause made of three keyword children (Create, Rollback and Segment) as an
 * immutable compound node. The internal constructors null-check every child before the protected
 * constructors store it, while the error and text constructors build placeholder nodes that have
 * no children. GetSlot and SlotCount expose the children by index in declaration order, and the
 * nested Serializer writes and reads them in that same order. Copy and Replace never change the
 * node; they build a new one through OraEmit.Instance. The Builder either copies an origin node or
 * asks OraEmit for a fresh node.
 */
using System;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Represents a COMPOUND syntax node of type CreateRollbackSegmentGrant.
	/// <code>
	/// SqlKeyword Create
	/// SqlKeyword Rollback
	/// OraKeyword Segment
	/// </code>
	/// </summary>
	public class OraCreateRollbackSegmentGrant : OraCompound, Miberia.AnsiSql.AST.ISqlGrant
	{
		/// <summary>
		/// Required keyword child at slot 0 and the first value serialized; the validated
		/// constructors reject null here.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented")]
		public readonly Miberia.AnsiSql.AST.SqlKeyword Create;
		/// <summary>
		/// Second required keyword child, at slot 1.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented")]
		public readonly Miberia.AnsiSql.AST.SqlKeyword Rollback;
		/// <summary>
		/// Third child, at slot 2, typed as an Ora keyword rather than a SqlKeyword.
		/// </summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1600:ElementsMustBeDocumented")]
		public readonly OraKeyword Segment;

		/// <summary>The syntax node type</summary>
		[SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore")]
		public const string NodeName = "CreateRollbackSegmentGrant";

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null child throws before
		/// the protected constructor stores anything. It returns true when it does not throw, so
		/// the conditional always forwards create and never takes the default branch.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		internal OraCreateRollbackSegmentGrant(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword rollback, OraKeyword segment)
			: this(MemberValidation(create, rollback, segment) ? create : default(Miberia.AnsiSql.AST.SqlKeyword), rollback, segment, 0)
		{
		}

		/// <summary>
		/// Names the first null child in field order, so with Rollback and Segment both null the
		/// exception names "Rollback". It returns a bool only so it can appear inside a
		/// constructor-initializer expression.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword rollback, OraKeyword segment)
		{
			string memberName = create == null ? "Create" : rollback == null ? "Rollback" : segment == null ? "Segment" : null;
			if (memberName != null)
				throw new System.ArgumentNullException(memberName, "OraCreateRollbackSegmentGrant must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the children with no null check. The unused int only gives this overload a
		/// signature distinct from the internal three-argument constructor. The Serializer calls it
		/// with 0, so deserialized nodes skip MemberValidation.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected OraCreateRollbackSegmentGrant(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword rollback, OraKeyword segment, int __filler)
			: base(0)
		{
			Create = create;
			Rollback = rollback;
			Segment = segment;
		}

		/// <summary>
		/// Same validation as the first constructor, but keeps the source location and passes
		/// isError false to the base.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		internal OraCreateRollbackSegmentGrant(Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword rollback, OraKeyword segment, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(create, rollback, segment) ? create : default(Miberia.AnsiSql.AST.SqlKeyword), rollback, segment)
		{
		}

		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected OraCreateRollbackSegmentGrant(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword create, Miberia.AnsiSql.AST.SqlKeyword rollback, OraKeyword segment)
			: base(ref locationInfo, false)
		{
			Create = create;
			Rollback = rollback;
			Segment = segment;
		}

		/// <summary>
		/// Lets subclasses set the location and error flag themselves; all children are left null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected OraCreateRollbackSegmentGrant(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text atoms; its children stay null. NodeFactory uses this for
		/// text-based errors.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected internal OraCreateRollbackSegmentGrant(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node at a location: isError is fixed to true and all three children stay null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected internal OraCreateRollbackSegmentGrant(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected OraCreateRollbackSegmentGrant(PlainAtom node)
			: base(node)
		{
		}
		
		/// <summary>
		/// Type tag shared with Builder.TypeId, so the node and its builder report the same kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.CreateRollbackSegmentGrant; } }

		/// <summary>
		/// Maps index 0, 1 and 2 to Create, Rollback and Segment. This range must match SlotCount;
		/// any other index throws ArgumentException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Create);
				case 1: return slot.Fill(Rollback);
				case 2: return slot.Fill(Segment);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; }}

		/// <summary>
		/// The factory is created on first access and cached in the static field; later reads
		/// return that same instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraCreateRollbackSegmentGrant, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Supplies error nodes, from a location or from text, and builders seeded with an existing
		/// node to the generic factory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraCreateRollbackSegmentGrant, Builder>
		{
			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			protected override OraCreateRollbackSegmentGrant CreateErrorNode(ref LocationInfo location)
			{
				return new OraCreateRollbackSegmentGrant(ref location);
			}

			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			protected override OraCreateRollbackSegmentGrant CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCreateRollbackSegmentGrant(text);
			}

			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(OraCreateRollbackSegmentGrant node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so a composition container can discover
		/// it. Key links stored data back to this node type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraCreateRollbackSegmentGrant>
		{
			[ExcludeFromCodeCoverage]
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes in the order Create, Rollback, Segment, which CreateObject must read back in
			/// the same order.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			protected override void WriteChildren(OraCreateRollbackSegmentGrant node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Create);
				ctx.Write(node.Rollback);
				ctx.Write(node.Segment);
			}

			/// <summary>
			/// C# evaluates arguments left to right, so the three Read calls consume values in the
			/// order they were written.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			protected override OraCreateRollbackSegmentGrant CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraCreateRollbackSegmentGrant((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Represents a builder for creating a syntax node of the type CreateRollbackSegmentGrant.
		/// </summary>
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraCreateRollbackSegmentGrant>
		{
			/// <param name="origin">The origin of the builder. This can be null.</param>
			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			public Builder(OraCreateRollbackSegmentGrant origin = default(OraCreateRollbackSegmentGrant))
				: base(origin)
			{
			}

			[ExcludeFromCodeCoverage]
			public override int TypeId { get { return OraConstants.CreateRollbackSegmentGrant; } }

			/// <summary>
			/// With an origin, this returns a copy of that node. Otherwise OraEmit builds a node
			/// carrying the builder's comments, and any ArgumentNullException is rethrown as the
			/// exception from GetMissingMemberException.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoOptimization)]
			[ExcludeFromCodeCoverage]
			protected override OraCreateRollbackSegmentGrant BuildImpl()
			{
				if(Origin != null) return Origin.Copy(this.CopyTrackerToken);
				try
				{
					return OraEmit.Instance.CreateRollbackSegmentGrant(this.Comments);
				}
				catch (ArgumentNullException AE)
				{
					throw GetMissingMemberException(AE);
				}
			}

		}
		/// <summary>
		/// Builds a new node through OraEmit from the same three children instead of cloning
		/// fields, then records it with TrackCopy against the optional token source.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		public OraCreateRollbackSegmentGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraCreateRollbackSegmentGrant copy = OraEmit.Instance.CreateCreateRollbackSegmentGrant(Create, Rollback, Segment);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Runs each child through the replacer context in slot order and builds a new node from
		/// the results; the current node is left unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateCreateRollbackSegmentGrant(ctx.Apply(Create), ctx.Apply(Rollback), ctx.Apply(Segment));
		}

		/// <summary>
		/// Key returned by Serializer.Key; each grant node type in these files uses a different
		/// value.
		/// </summary>
		private const long uniqueKey = 639276723779374368L;

		private static NodeFactory factory;
	}
}
