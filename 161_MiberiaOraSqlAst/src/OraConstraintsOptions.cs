/*
 * An Oracle SQL syntax-tree node whose one child is a two-way choice: an out-of-line column
 * constraint or an identifier with a column-constraint sequence. The field is readonly, so changes
 * go through Copy or the nested Builder. The Builder either copies an existing origin node or
 * emits a new one through OraEmit. A lazily created factory makes error nodes and builders. An
 * exported serializer writes the single child and reads it back, and slot access exposes that
 * child at index 0.
 */
using Zenletia.Common.Tools;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.Ora.Sql.Ast
{
	public class OraConstraintsOptions : OraCompound
	{
		/// <summary>
		/// Public constructors reject a choice whose Value is null, but the protected constructors
		/// and the serializer path do not check.
		/// </summary>
		public readonly Choice<OraColumnOutOfLineConstraint, OraIdentWithColumnConstraintSeq> Constraints;

		public const string NodeName = "ConstraintsOptions";

		/// <summary>
		/// Created on first access to Factory and reused afterwards.
		/// </summary>
		private static OraConstraintsOptions.NodeFactory factory;
		/// <summary>
		/// Identifies this node type in serialized data, so it must stay unchanged for existing
		/// data to read back.
		/// </summary>
		private const long uniqueKey = 639_276_723_779_997_087L;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<	OraColumnOutOfLineConstraint,
				OraIdentWithColumnConstraintSeq> constraints)
		{
			// A missing value throws rather than returning false; the true result exists only so
			// the call can sit inside a constructor-initializer argument.
			string missingMember = constraints.Value == null ? "Constraints" : null;
			if (missingMember != null)
				throw new ArgumentNullException(missingMember, "OraConstraintsOptions must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		internal OraConstraintsOptions(Choice<	OraColumnOutOfLineConstraint,
				OraIdentWithColumnConstraintSeq> constraints) : this(MemberValidation(constraints) ? constraints : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraConstraintsOptions(Choice<	OraColumnOutOfLineConstraint,
				OraIdentWithColumnConstraintSeq> constraints, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(constraints) ? constraints : default) { }

		[ExcludeFromCodeCoverage]
		protected OraConstraintsOptions(Choice<	OraColumnOutOfLineConstraint,
				OraIdentWithColumnConstraintSeq> constraints, int __filler) : base(0)
		{

			Constraints = constraints;
		}

		[ExcludeFromCodeCoverage]
		protected OraConstraintsOptions(ref LocationInfo locationInfo, Choice<	OraColumnOutOfLineConstraint,
				OraIdentWithColumnConstraintSeq> constraints) : base(ref locationInfo, false)
		{

			Constraints = constraints;
		}

		/// <summary>
		/// Builds an error node carrying only a location, with Constraints left at its default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraConstraintsOptions(
			ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		
		[ExcludeFromCodeCoverage]
		protected internal OraConstraintsOptions(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal OraConstraintsOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected OraConstraintsOptions(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.ConstraintsOptions;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// Fill writes the active alternative into slot; any index other than 0 falls
				// through to the exception, matching a SlotCount of 1.
				case 0: return Constraints.Fill(ref slot);
			}

			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		[ExcludeFromCodeCoverage]
		public static Factory<OraConstraintsOptions, OraConstraintsOptions.Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public OraConstraintsOptions Copy(
			Choice<	OraColumnOutOfLineConstraint, OraIdentWithColumnConstraintSeq> constraints = default,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{

			// A default argument has Kind None, so omitted constraints keep the current value; for
			// example, Copy() yields a new node with the same Constraints.
			var copy = OraEmit.Instance.CreateConstraintsOptions(
				constraints.Kind == ChoiceKind.None ? this.Constraints : constraints);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> OraEmit.Instance.CreateConstraintsOptions(
				ctx.Apply(Constraints));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraConstraintsOptions, OraConstraintsOptions.Builder>
		{
			protected override OraConstraintsOptions CreateErrorNode(ref LocationInfo location)
				=> new OraConstraintsOptions(ref location);

			protected override OraConstraintsOptions CreateErrorNode(Sequence<PlainAtom> text)
				=> new OraConstraintsOptions(text);

			public override OraConstraintsOptions.Builder CreateBuilder(OraConstraintsOptions node)
				=> new OraConstraintsOptions.Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraConstraintsOptions>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraConstraintsOptions node, SerializerContext ctx)
			{
				node.Constraints.Serialize(ctx);
			}

			protected override OraConstraintsOptions CreateObject(SerializerContext ctx)
			{
				// Deserialization uses the unvalidated overload, so a null value read back is not
				// rejected here.
				return new OraConstraintsOptions(Choice<	OraColumnOutOfLineConstraint,
					OraIdentWithColumnConstraintSeq>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraConstraintsOptions>
		{
			Choice<	OraColumnOutOfLineConstraint,
				OraIdentWithColumnConstraintSeq> constraints;

			ChoiceBuilder<	OraColumnOutOfLineConstraint,
				OraIdentWithColumnConstraintSeq> constraintsBuilder;

			public Builder(OraConstraintsOptions origin = default) : base(origin)
			{
				if (origin != null)
				{
					constraints = origin.Constraints;
				}
			}
			public override int TypeId => OraConstants.ConstraintsOptions;

			/// <summary>
			/// Created lazily from the current value; the Constraints setter discards it.
			/// </summary>
			public ChoiceBuilder<	OraColumnOutOfLineConstraint,
				OraIdentWithColumnConstraintSeq> ConstraintsBuilder => constraintsBuilder
					?? (constraintsBuilder = CreateChoiceBuilder(constraints));

			public Choice<	OraColumnOutOfLineConstraint,
				OraIdentWithColumnConstraintSeq> Constraints
			{
				get { return constraints; }
				set
				{
					// A null value is accepted only when editing an existing origin node.
					if (Origin == null && value.Value == null)
					{
						throw new ArgumentNullException(nameof(value), nameof(Constraints) + " value can't be null.");
					}
					constraints = value;
					SetModified();
					// Clearing the cached builder makes BuildImpl use the assigned value instead
					// of earlier builder edits.
					constraintsBuilder = null;
				}
			}

			protected override OraConstraintsOptions BuildImpl()
			{

				if (Origin != null)
				{
					var node = Origin;
					// Pending child-builder edits take precedence and are also stored back into
					// the constraints field.
					var constraintsCopy = constraintsBuilder != null
						? constraints = constraintsBuilder.Build()
						: constraints;
					return node.Copy(
						constraints: constraintsCopy,
						trackerTokenSource:CopyTrackerToken);
				}

				// Without an origin, null members surface as ArgumentNullException, which is
				// turned into the builder's missing-member exception.
				try
				{
					return OraEmit.Instance.ConstraintsOptions(
						constraints: constraintsBuilder != null
							? constraints = constraintsBuilder.Build()
							: constraints);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
