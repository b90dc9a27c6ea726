/*
 * Defines a syntax-tree node with two keyword children, Constraint then Definition. The internal
 * constructors check both children for null and then chain to protected constructors that only
 * store them, while the error constructors build nodes from a location or raw text and set no
 * children. Slot access, Copy, Replace and the serializer all handle the children in the same
 * order, index 0 then 1, so a change to the members has to be made in each of them together. A
 * factory that is created on first use and a nested Builder give callers two more ways to get
 * nodes: copying an origin node or going through TdEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    	/// <summary>
    	/// Grammar node whose two keyword members are read-only once assigned; the error
    	/// constructors never assign them, so on error nodes both stay null.
    	/// </summary>
    	public class TdConstraintDefinition
		: TdCompound
		, ISqlGrant
	{
		public readonly SqlKeyword Constraint;
		public readonly SqlKeyword Definition;
		public const string NodeName = "ConstraintDefinition";

		[ExcludeFromCodeCoverage]
		internal TdConstraintDefinition(SqlKeyword constraint, SqlKeyword definition)
			: this(MemberValidation(constraint, definition) ? constraint : default(SqlKeyword), definition, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword constraint, SqlKeyword definition)
		{
			// Members are checked in declaration order and only the first null is reported: if
			// both are null, the exception names Constraint, not Definition.
			string missingArg = constraint is null ? nameof(Constraint) : (definition is null ? nameof(Definition) : null);
			if (missingArg != null)
			{
				throw new ArgumentNullException(missingArg, $"{nameof(TdConstraintDefinition)} must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The int parameter is never read; it only gives this storing constructor a signature
		/// different from the validating one. No null check happens here, so the serializer's
		/// CreateObject can pass values straight in.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdConstraintDefinition(
			SqlKeyword constraint, SqlKeyword definition, int __filler): base(0)
		{
			this.Constraint = constraint;
			this.Definition = definition;
		}

		[ExcludeFromCodeCoverage]
		internal TdConstraintDefinition(SqlKeyword constraint, SqlKeyword definition, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(constraint, definition) ? constraint : default(SqlKeyword), definition)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdConstraintDefinition(ref LocationInfo locationInfo, SqlKeyword constraint, SqlKeyword definition): base(ref locationInfo, false)
		{
			this.Constraint = constraint;
			this.Definition = definition;
		}
		/// <summary>
		/// Records a location with an error flag chosen by the caller and leaves both keyword
		/// members unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdConstraintDefinition(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal TdConstraintDefinition(Sequence<PlainAtom> text):
			base(text) { }

		/// <summary>
		/// Error-node constructor used by NodeFactory: it passes true as the error flag and sets no
		/// members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdConstraintDefinition(ref LocationInfo locationInfo): base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected TdConstraintDefinition(PlainAtom node):
			base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.ConstraintDefinition; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The index order here must match SlotCount and the serializer's write order; any
			// index other than 0 or 1 throws ArgumentException.
			switch (index)
			{
				case 0: return slot.Fill(this.Constraint);
				case 1: return slot.Fill(this.Definition);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		private static readonly Nil InitToken = TdLanguageServices.InitToken;

		[ExcludeFromCodeCoverage]
		private class NodeFactory
			: Factory<TdConstraintDefinition, Builder>
		{
			protected override TdConstraintDefinition CreateErrorNode(ref LocationInfo location)
			{ return new TdConstraintDefinition(ref location); }
			protected override TdConstraintDefinition CreateErrorNode(Sequence<PlainAtom> text)
			{ return new TdConstraintDefinition(text); }
			public override Builder CreateBuilder(TdConstraintDefinition node)
			{ return new Builder(node); }
		}

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TdConstraintDefinition, Builder> Factory
		{
			// Built on the first read and stored in the static field, where later reads find it
			// and reuse it.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public TdConstraintDefinition Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Hands the current children to TdEmit to build the new node, then TrackCopy records
			// the copy against this node using the optional token source.
			var copy = TdEmit.Instance.CreateConstraintDefinition(this.Constraint, this.Definition);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through the replacer context separately and a new node is built from
			// the results; this node's read-only fields stay as they were.
			return TdEmit.Instance.CreateConstraintDefinition(ctx.Apply(Constraint), ctx.Apply(Definition));
		}

		private const long uniqueKey = 639276723623675554L;

		/// <summary>
		/// The Export attribute lets a MEF container discover this serializer as an
		/// ISerializerDelegate; its Key property returns the uniqueKey constant above.
		/// </summary>
		[ExcludeFromCodeCoverage][Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<TdConstraintDefinition>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}
			protected override void WriteChildren(TdConstraintDefinition node, SerializerContext ctx)
			{
				ctx.Write(node.Constraint);
				ctx.Write(node.Definition);
			}
			protected override TdConstraintDefinition CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the first Read becomes Constraint and
				// the second becomes Definition, matching WriteChildren. The filler constructor
				// skips the null check.
				return new TdConstraintDefinition((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), 0); 
			}
		}
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return TdLanguageServices.Instance; }
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdConstraintDefinition>
		{
			public Builder(TdConstraintDefinition origin = null)
				: base(origin) {}
			public override int TypeId
			{
				get
				{
					return TdConstants.ConstraintDefinition;
				}
			}
			protected override TdConstraintDefinition BuildImpl()
			{
				// A builder made from an existing node returns a tracked copy of that node.
				// Otherwise construction goes to TdEmit with the builder's Comments.
				if (this.Origin != null)
				{
					return this.Origin.Copy(CopyTrackerToken);
				}
				try
				{
					return TdEmit.Instance.ConstraintDefinition(this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					// Any ArgumentNullException from that call is rethrown as the builder's
					// missing-member exception.
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
