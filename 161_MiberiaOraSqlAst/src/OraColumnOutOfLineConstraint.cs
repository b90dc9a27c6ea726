/*
 * Models an Oracle out-of-line column constraint as an immutable syntax-tree node with one
 * required table constraint definition, an optional constraint state and an optional precheck
 * keyword. The nested Serializer writes these three children in a fixed order and reads them back
 * in that order. The nested Builder holds values or child builders and turns them into a node,
 * either by copying an origin node or through OraEmit. NodeFactory supplies error nodes and
 * builders. GetSlot, Copy and Replace expose or rebuild the same three members.
 */
using System;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;


namespace Miberia.Ora.Sql.Ast
{
	public class OraColumnOutOfLineConstraint : OraConstraint
	{
		/// <summary>
		/// Serializer.Key returns this value.
		/// </summary>
		private const long uniqueKey = 639276723778334551L;

		/// <summary>
		/// Created on the first read of the Factory property and reused after that.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Makes error nodes from a location or from text, and makes builders that start from an
		/// existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraColumnOutOfLineConstraint, Builder>
		{
			protected override OraColumnOutOfLineConstraint CreateErrorNode(ref LocationInfo location)
			{
				return new OraColumnOutOfLineConstraint(ref location);
			}

			protected override OraColumnOutOfLineConstraint CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraColumnOutOfLineConstraint(text);
			}

			public override Builder CreateBuilder(OraColumnOutOfLineConstraint node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so the serialization framework can find
		/// it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraColumnOutOfLineConstraint>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <param name="node">node being serialized</param>
			protected override void WriteChildren(OraColumnOutOfLineConstraint node, SerializerContext ctx)
			{
				// The write order is Constraint, State, PrechekOrNoPrecheck. CreateObject reads in
				// that same order, so any change here must be made in both places.
				ctx.Write<SqlTableConstraintDefinition>(node.Constraint);
				node.State.Serialize(ctx);
				node.PrechekOrNoPrecheck.Serialize(ctx);
			}

			protected override OraColumnOutOfLineConstraint CreateObject(SerializerContext ctx)
			{
				// Passing 0 selects the constructor that assigns fields directly, so
				// MemberValidation does not run on deserialized data.
				return new OraColumnOutOfLineConstraint((SqlTableConstraintDefinition)ctx.Read(), Option<OraConstraintState>.Read(ctx), Option<OraPrecheckOrNoPrecheckKeyword>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Mutable counterpart of the node. It starts empty or from an origin node and produces a
		/// new node in BuildImpl.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraColumnOutOfLineConstraint>
		{
			/// <summary>
			/// constraint and state are Member slots that hold either a value or a child builder.
			/// prechekOrNoPrecheck is a plain field.
			/// </summary>
			private Member<SqlTableConstraintDefinition> constraint;
			private Member<OraConstraintState> state;
			private OraPrecheckOrNoPrecheckKeyword prechekOrNoPrecheck;

			/// <summary>
			/// Only options that have a value are copied from the origin. An absent State or
			/// keyword leaves the slot empty or the field at its default.
			/// </summary>
			public Builder(OraColumnOutOfLineConstraint origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.constraint.Value = origin.Constraint;
					if (origin.State.HasValue)
						this.state.Value = origin.State.Value;
					if (origin.PrechekOrNoPrecheck.HasValue)
						this.prechekOrNoPrecheck = origin.PrechekOrNoPrecheck.Value;
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.ColumnOutOfLineConstraint;
				}
			}

			public SqlTableConstraintDefinition Constraint
			{
				get
				{
					return this.constraint.Value;
				}

				set
				{
					// Constraint is the required member, so null is rejected here. The State
					// setter accepts any value.
					if (value == null)
						throw new ArgumentNullException("value", "Constraint value can't be null.");

					this.constraint.SetValue(value, this);
				}
			}

			/// <summary>
			/// Returns a child builder for the constraint slot, created by the given factory and
			/// stored in that slot through the ref argument.
			/// </summary>
			public TBuilder GetConstraintBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTableConstraintDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlTableConstraintDefinition, TNode, TBuilder>(factory, ref this.constraint);
			}

			/// <summary>
			/// Uses SqlTableConstraintDefinition.Factory when the caller gives no factory.
			/// </summary>
			public SqlTableConstraintDefinition.Builder GetConstraintBuilder ()
			{
				return this.GetConstraintBuilder (Miberia.AnsiSql.AST.SqlTableConstraintDefinition.Factory);
			}

			public void SetConstraintBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : SqlTableConstraintDefinition
			{
				this.constraint.SetBuilder (builder, this);
			}

			/// <summary>
			/// The ref-returning lambda gives the proxy direct access to this builder's constraint
			/// field.
			/// </summary>
			public MemberProxy<SqlTableConstraintDefinition> GetConstraintSlot()
			{
				return CreateMemberProxy<Builder, SqlTableConstraintDefinition> (this, (b) => ref b.constraint);
			}

			public OraConstraintState State
			{
				get
				{
					return this.state.Value;
				}

				set
				{
					this.state.SetValue(value, this);
				}
			}

			/// <summary>
			/// Works the same way as GetConstraintBuilder, but for the optional state slot.
			/// </summary>
			public TBuilder GetStateBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : OraConstraintState where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraConstraintState, TNode, TBuilder>(factory, ref this.state);
			}

			public OraConstraintState.Builder GetStateBuilder ()
			{
				return this.GetStateBuilder (OraConstraintState.Factory);
			}

			public void SetStateBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : OraConstraintState
			{
				this.state.SetBuilder (builder, this);
			}

			/// <summary>
			/// Works the same way as GetConstraintSlot, but for the state field.
			/// </summary>
			public MemberProxy<OraConstraintState> GetStateSlot()
			{
				return CreateMemberProxy<Builder, OraConstraintState> (this, (b) => ref b.state);
			}

			public OraPrecheckOrNoPrecheckKeyword PrechekOrNoPrecheck
			{
				get
				{
					return this.prechekOrNoPrecheck;
				}

				set
				{
					this.prechekOrNoPrecheck = value;
					// The value is stored in a plain field rather than a Member slot, so the
					// change is flagged explicitly.
					SetModified();
				}
			}

			/// <summary>
			/// In both branches, a child builder attached to the state slot takes precedence: it is
			/// built, and the stored value is used only when no builder is set. With an origin, the
			/// node is copied so copy tracking carries over through CopyTrackerToken.
			/// </summary>
			protected override OraColumnOutOfLineConstraint BuildImpl()
			{
				if (base.Origin != null)
				{
					return base.Origin.Copy(
						this.constraint.GetValue(),
						Option.New(((IBuilder<OraConstraintState>)this.state.Builder)?.Build() ?? this.state.Value),
						this.prechekOrNoPrecheck,
						base.CopyTrackerToken);
				}

				try
				{
					// A missing required member surfaces as an ArgumentNullException from OraEmit.
					// It is rethrown as the builder's missing-member exception.
					return OraEmit.Instance.ColumnOutOfLineConstraint (
						this.constraint.GetValue(),
						((IBuilder<OraConstraintState>)this.state.Builder)?.Build() ?? this.state.Value,
						this.prechekOrNoPrecheck);
				}
				catch (System.ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

		/// <summary>To track the consistency of public members (ErrorNodes are unchecked)</summary>
		public const string NodeName = "ColumnOutOfLineConstraint";

		/// <summary>
		/// Non-null whenever the node comes from the validating constructors. State and
		/// PrechekOrNoPrecheck may be empty.
		/// </summary>
		public readonly SqlTableConstraintDefinition Constraint;
		public readonly Option<OraConstraintState> State;
		public readonly Option<OraPrecheckOrNoPrecheckKeyword> PrechekOrNoPrecheck;

		/// <summary>
		/// MemberValidation runs inside the this(...) argument list, so a null constraint throws
		/// before any field is assigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraColumnOutOfLineConstraint(SqlTableConstraintDefinition constraint, Option<OraConstraintState> state, Option<OraPrecheckOrNoPrecheckKeyword> prechekOrNoPrecheck) : this(MemberValidation(constraint) ? constraint : null, state, prechekOrNoPrecheck, 0) {}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlTableConstraintDefinition constraint)
		{
			// The parameter name reported is OraConstraint.NodeName, which is "Constraint".
			var memberValidationException = constraint == null ? OraConstraint.NodeName : null;
			if (memberValidationException != null)
			{
				throw new ArgumentNullException(memberValidationException, "OraColumnOutOfLineConstraint must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Creates a new instance of OraColumnOutOfLineConstraint initialized with the given data.
		/// </summary>
		/// <param name="constraint">A SqlTableConstraintDefinition instance representing constraint.</param>
		/// <param name="state">A OraConstraintState instance representing state.</param>
		/// <param name="prechekOrNoPrecheck">A OraPrecheckOrNoPrecheckKeyword instance representing prechekOrNoPrecheck.</param>
		[ExcludeFromCodeCoverage]
		protected OraColumnOutOfLineConstraint(SqlTableConstraintDefinition constraint, Option<OraConstraintState> state, Option<OraPrecheckOrNoPrecheckKeyword> prechekOrNoPrecheck, int __filler) : base(0)
		{
			Constraint = constraint;
			State = state;
			PrechekOrNoPrecheck = prechekOrNoPrecheck;
		}


		/// <summary>
		/// Validating variant that also records a source location. It reaches the base with isError
		/// set to false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraColumnOutOfLineConstraint(SqlTableConstraintDefinition constraint, Option<OraConstraintState> state, Option<OraPrecheckOrNoPrecheckKeyword> prechekOrNoPrecheck, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(constraint) ? constraint : null, state, prechekOrNoPrecheck){}

		[ExcludeFromCodeCoverage]
		protected OraColumnOutOfLineConstraint(ref LocationInfo locationInfo, SqlTableConstraintDefinition constraint, Option<OraConstraintState> state, Option<OraPrecheckOrNoPrecheckKeyword> prechekOrNoPrecheck) : base(ref locationInfo, false)
		{
			Constraint = constraint;
			State = state;
			PrechekOrNoPrecheck = prechekOrNoPrecheck;
		}

		/// <summary>
		/// Records a location and an error flag but leaves all three members unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraColumnOutOfLineConstraint(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError){ }

		/// <summary>
		/// Creates a new instance of OraColumnOutOfLineConstraint that serves as an input pattern for node serialization.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraColumnOutOfLineConstraint(Sequence<PlainAtom> text) : base(text) {}

		/// <summary>
		/// Location-only error node, with isError true. NodeFactory.CreateErrorNode uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraColumnOutOfLineConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[ExcludeFromCodeCoverage]
		protected OraColumnOutOfLineConstraint(PlainAtom node) : base(node){}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.ColumnOutOfLineConstraint; }
		}

		/// <summary>
		/// Index 0 is Constraint, 1 is State and 2 is PrechekOrNoPrecheck. Any other index throws,
		/// which keeps this in step with SlotCount, which is 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
					case 0: return slot.Fill(Constraint);
					case 1: return State.Fill(ref slot);
					case 2: return PrechekOrNoPrecheck.Fill(ref slot);
					default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraColumnOutOfLineConstraint, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Null arguments mean "keep the current value". The nullable wrappers on the options let a
		/// caller pass an explicit empty Option to clear State or the keyword. Constraint cannot be
		/// cleared, because null falls back to the existing value. For example, Copy(constraint: c)
		/// replaces only Constraint. TrackCopy then links the result to the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraColumnOutOfLineConstraint Copy(SqlTableConstraintDefinition constraint = null, Option<OraConstraintState>? state = null, Option<OraPrecheckOrNoPrecheckKeyword>? prechekOrNoPrecheck = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OraEmit.Instance.CreateColumnOutOfLineConstraint(constraint ?? Constraint, state.HasValue ? state.Value : State, prechekOrNoPrecheck.HasValue ? prechekOrNoPrecheck.Value : PrechekOrNoPrecheck);
			TrackCopy (result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Passes each member through the replacer context and builds a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateColumnOutOfLineConstraint(
				ctx.Apply(this.Constraint),
				ctx.Apply(this.State),
				ctx.Apply(this.PrechekOrNoPrecheck)
			);
		}
	}
}
