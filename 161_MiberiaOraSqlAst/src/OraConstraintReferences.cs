/*
 * Represents an Oracle constraint_references clause as an AST node with readonly fields: an
 * optional constraint name, a mandatory references clause and an optional constraint state. Nodes
 * come from the validating internal constructor, from the OraEmit calls used by Copy and Replace,
 * or from the nested Builder, whose BuildImpl either copies an origin node or emits a fresh one.
 * Child order is fixed as name, references clause, state, and GetSlot, WriteChildren and
 * CreateObject all depend on that same order. The static Factory supplies error nodes and builders
 * to the shared AST framework.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// AST node for the <see cref="!: https://docs.oracle.com/cd/B28359_01/server.111/b28286/statements_3002.htm#BABBFBCE">
	/// constraint_references clause in Oracle Alter Table statement</see>.
	/// </summary>
	public class OraConstraintReferences :
		OraColumnInlineRefConstraint
	{
		/// <summary>
		/// Slot 0; an empty Option stands for an absent constraint name definition.
		/// </summary>
		public readonly Option<SqlConstraintNameDefinition> ConstraintName;
		/// <summary>
		/// The only mandatory child. MemberValidation rejects null for it on the internal
		/// constructor path, and the Builder setter rejects null too.
		/// </summary>
		public readonly OraReferencesClause ReferencesClause;
		/// <summary>
		/// Slot 2; an empty Option when no constraint state is present.
		/// </summary>
		public readonly Option<OraConstraintState> ConstraintState;

		public const string NodeName = "ConstraintReferences";

		/// <summary>
		/// Checks that no mandatory member is null.
		/// </summary>
		/// <exception cref="T:System.ArgumentNullException">Member is null.</exception>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(OraReferencesClause referencesClause)
		{
			// Yields the name of the first null mandatory member, or null if there is none. The
			// chain has a single test because the optional members are wrapped in Option and are
			// never checked here.
			var nullMemberName =
				referencesClause == null ? nameof(ReferencesClause) :
					null;
			// Returning true lets the internal constructor call this inside a conditional
			// expression in its initializer, so the check runs before any field is assigned. A
			// failing check throws rather than returning false.
			if (nullMemberName != null) throw new ArgumentNullException(nullMemberName, $"{nameof(OraConstraintReferences)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// Literal-children constructor. Do not call directly; use the
		/// factory delegate or the Build-based API.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraConstraintReferences(
			Option<SqlConstraintNameDefinition> constraintName,
			OraReferencesClause referencesClause,
			Option<OraConstraintState> constraintState,
			int __filler)
			: base(0)
		{
			// This constructor performs no null checks. The trailing int only separates its
			// signature from the validating internal constructor, and the serializer calls it
			// directly with 0.
			ConstraintName = constraintName;
			ReferencesClause = referencesClause;
			ConstraintState = constraintState;
		}

		/// <summary>
		/// Art.Common constructor.
		/// </summary>
		/// <param name="constraintName">
		/// Literal child <c>ConstraintName</c> [0..1]. Wrapped in
		/// <see cref="T:Zenletia.Common.AST.Option"/> because it is optional.
		/// </param>
		/// <param name="referencesClause">
		/// Mandatory child <c>ReferencesClause</c>.
		/// Wrapped in <see cref="T:Zenletia.Common.AST.Option"/> only if it is declared optional
		/// in the Art.Common schema.
		/// </param>
		/// <param name="constraintState">
		/// Literal child <c>ConstraintState</c> [0..1]. Wrapped in
		/// <see cref="T:Zenletia.Common.AST.Option"/> because it is optional.
		/// </param>
		[ExcludeFromCodeCoverage]
		internal OraConstraintReferences(
			Option<SqlConstraintNameDefinition> constraintName,
			OraReferencesClause referencesClause,
			Option<OraConstraintState> constraintState)
			: this(constraintName, MemberValidation(referencesClause) ? referencesClause : null, constraintState, 0)
		{
		}

		/// <summary>
		/// Protected constructor that receives the members and the location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraConstraintReferences(
			ref LocationInfo locationInfo,
			Option<SqlConstraintNameDefinition> constraintName,
			OraReferencesClause referencesClause,
			Option<OraConstraintState> constraintState)
			: base(ref locationInfo, false)
		{
			// Passes false as the error flag to the base and, like the filler constructor, stores
			// members without validation.
			ConstraintName = constraintName;
			ReferencesClause = referencesClause;
			ConstraintState = constraintState;
		}

		/// <summary>
		/// Protected constructor for errornode.
		/// This method must ALWAYS be called by the errornode factory methods.
		/// </summary>
		/// <param name="locationInfo"></param>
		/// <param name="isError"></param>
		[ExcludeFromCodeCoverage]
		protected OraConstraintReferences(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Serialization constructor, has to be visible but SHOULD NEVER BE USED.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraConstraintReferences(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Serialization constructor, has to be visible but SHOULD NEVER BE USED.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraConstraintReferences(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// Protected constructor of this class. Leaks Internal Node Visibility!.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraConstraintReferences(PlainAtom node)
			: base(node)
		{
		}

		/// <summary>
		/// Same constant as Builder.TypeId, so the node and its builder report the same kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.ConstraintReferences;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order is name, references clause, state. It must stay in step with SlotCount
			// and with the serializer's write and read order. Optional members fill their slot
			// through Option.Fill, and the mandatory one through slot.Fill.
			switch (index)
			{
			case 0: return ConstraintName.Fill(ref slot);
			case 1: return slot.Fill(ReferencesClause);
			case 2: return ConstraintState.Fill(ref slot);
			// Any index outside 0 to 2 throws ArgumentException.
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// Error nodes come from the serialization constructors. The location form passes true as
		/// the base error flag, and the text form hands the atoms to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraConstraintReferences, Builder>
		{
			protected override OraConstraintReferences CreateErrorNode(ref LocationInfo location)
			{
				return new OraConstraintReferences(ref location);
			}

			protected override OraConstraintReferences CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraConstraintReferences(text);
			}

			public override Builder CreateBuilder(OraConstraintReferences node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Created on the first access to Factory and reused afterwards.
		/// </summary>
		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraConstraintReferences, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Exported as an ISerializerDelegate so a composition container can discover it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraConstraintReferences>
		{

			const long uniqueKey = 639276723778328671;
			public override long Key => uniqueKey;

			protected override void WriteChildren(OraConstraintReferences node, SerializerContext ctx)
			{
				// Writes the children in slot order. The optional ones go through Option.Serialize
				// and are read back by Option.Read, so CreateObject must read the same three items
				// in the same order.
				node.ConstraintName.Serialize(ctx);
				ctx.Write(node.ReferencesClause);
				node.ConstraintState.Serialize(ctx);
			}

			protected override OraConstraintReferences CreateObject(SerializerContext ctx)
			{
				// Rebuilds through the filler constructor, which skips MemberValidation.
				return new OraConstraintReferences(
					Option<SqlConstraintNameDefinition>.Read(ctx),
					(OraReferencesClause)ctx.Read(),
					Option<OraConstraintState>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Each argument left null keeps the current child. The optional ones are nullable Options,
		/// so passing an empty Option clears that child, while null leaves it as it is. For
		/// example, Copy(referencesClause: r) keeps the name and state and swaps in r. The result
		/// is built by OraEmit and registered with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraConstraintReferences Copy(Option<SqlConstraintNameDefinition>? constraintName = null, OraReferencesClause referencesClause = null, Option<OraConstraintState>? constraintState = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OraEmit.Instance.CreateConstraintReferences(constraintName ?? ConstraintName, referencesClause ?? ReferencesClause, constraintState ?? ConstraintState);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to each of the three children and emits a new node from
			// the results.
			return OraEmit.Instance.CreateConstraintReferences(ctx.Apply(ConstraintName), ctx.Apply(ReferencesClause), ctx.Apply(ConstraintState));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraConstraintReferences>
		{
			/// <summary>
			/// Seeds the builder from an existing node, so unchanged members carry over into the
			/// Copy call in BuildImpl.
			/// </summary>
			public Builder(OraConstraintReferences origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					// Optional members are copied only when present; otherwise the builder member
					// stays unset.
					if (origin.ConstraintName.HasValue) constraintName.Value = origin.ConstraintName.Value;
					referencesClause.Value = origin.ReferencesClause;
					if (origin.ConstraintState.HasValue) constraintState.Value = origin.ConstraintState.Value;
				}
			}

			public override int TypeId => OraConstants.ConstraintReferences;

			BaseBuilder.Member<SqlConstraintNameDefinition> constraintName;
			public SqlConstraintNameDefinition ConstraintName { get => constraintName.Value; set => constraintName.SetValue(value, this); }
			public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlConstraintNameDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref constraintName); }
			public void SetConstraintNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlConstraintNameDefinition { constraintName.SetBuilder(builder, this); }
			public MemberProxy<SqlConstraintNameDefinition> GetConstraintNameSlot() { return CreateMemberProxy(this, static builder => ref builder.constraintName); }
			BaseBuilder.Member<OraReferencesClause> referencesClause;
			/// <summary>
			/// Null is rejected here with ArgumentNullException, while the optional members'
			/// setters accept it.
			/// </summary>
			public OraReferencesClause ReferencesClause { get => referencesClause.Value; set => referencesClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ReferencesClause)} value can't be null."), this); }
			public TBuilder GetReferencesClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraReferencesClause where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref referencesClause); }
			public OraReferencesClause.Builder GetReferencesClauseBuilder() { return GetReferencesClauseBuilder(OraReferencesClause.Factory); }
			public void SetReferencesClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraReferencesClause { referencesClause.SetBuilder(builder, this); }
			public MemberProxy<OraReferencesClause> GetReferencesClauseSlot() { return CreateMemberProxy(this, static builder => ref builder.referencesClause); }
			BaseBuilder.Member<OraConstraintState> constraintState;
			public OraConstraintState ConstraintState { get => constraintState.Value; set => constraintState.SetValue(value, this); }
			public TBuilder GetConstraintStateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraConstraintState where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref constraintState); }
			public OraConstraintState.Builder GetConstraintStateBuilder() { return GetConstraintStateBuilder(OraConstraintState.Factory); }
			public void SetConstraintStateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraConstraintState { constraintState.SetBuilder(builder, this); }
			public MemberProxy<OraConstraintState> GetConstraintStateSlot() { return CreateMemberProxy(this, static builder => ref builder.constraintState); }

			protected override OraConstraintReferences BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, rebuilds through Copy. For each optional member, a nested
					// builder's Build result takes precedence over a directly set value, and the
					// result is wrapped with Option.New. The copy tracker token is passed along.
					return Origin.Copy(Option.New((constraintName.Builder as IBuilder<SqlConstraintNameDefinition>)?.Build() ?? constraintName.Value), referencesClause.GetValue(), Option.New((constraintState.Builder as IBuilder<OraConstraintState>)?.Build() ?? constraintState.Value), CopyTrackerToken);
				}

				try
				{
					// Without an origin, emits a new node with the references clause as the first
					// argument, ahead of name and state, using the same builder-over-value rule
					// for the optional members.
					return OraEmit.Instance.ConstraintReferences(referencesClause.GetValue(), (constraintName.Builder as IBuilder<SqlConstraintNameDefinition>)?.Build() ?? constraintName.Value, (constraintState.Builder as IBuilder<OraConstraintState>)?.Build() ?? constraintState.Value);
				}
				catch (ArgumentNullException ex)
				{
					// A null member reaches here from the emit call as an ArgumentNullException
					// and is turned into the builder's missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
