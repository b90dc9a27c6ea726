/*
 * Defines a column-option syntax node with two required children, the New_Value keyword and a
 * literal-expression Variable, plus its constructors, slot access, serialization, copying and a
 * builder. The internal constructors null-check both children and then chain to protected
 * constructors that only assign the fields. Error-node constructors leave both fields unset. Slot
 * indexes, the serializer's write and read order, and the emit calls all use the same
 * keyword-then-Variable order. Copy and Builder.BuildImpl can swap in a different Variable while
 * keeping the keyword, and the Builder's Variable member can be set either to a node or to a
 * nested builder.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Script.Ast
{
	public class OrasNewValueClause : OrasColumnOption
	{
		/// <summary>
		/// The name of the node type of OrasNewValueClause.
		/// </summary>
		public const string NodeName = "NewValueClause";

		/// <summary>
		/// Cached factory instance, created on the first read of Factory and reused after that.
		/// </summary>
		private static OrasNewValueClause.NodeFactory factory;
		public readonly OrasKeyword New_Value;
		public readonly OrasLiteralExpr Variable;

		#region Constructors

		/// <summary>
		/// Validation runs in the constructor initializer, so a null child throws before the base
		/// constructor runs; on success it returns true, and new_Value passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasNewValueClause(OrasKeyword new_Value, OrasLiteralExpr variable)
			: this(MemberValidation(new_Value, variable) ? new_Value : null, variable, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OrasKeyword new_Value, OrasLiteralExpr variable)
		{
			// The checks run in order, so when both children are null the exception names
			// New_Value, not Variable.
			string noNullAllowedStaticErrorMessageArg;
			if(new_Value == null) noNullAllowedStaticErrorMessageArg = "New_Value";
			else if(variable == null) noNullAllowedStaticErrorMessageArg = "Variable";
			else noNullAllowedStaticErrorMessageArg = null;
			if (noNullAllowedStaticErrorMessageArg != null) throw new ArgumentNullException(noNullAllowedStaticErrorMessageArg, "OrasNewValueClause must not contain null members.");
			return true;
		}
		#endregion
		#region Constructors for abstract base classes

		/// <summary>
		/// The unused int parameter only separates this storing constructor from the validating one
		/// with the same child arguments; it performs no null check, and the Serializer calls it
		/// directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OrasNewValueClause(OrasKeyword new_Value, OrasLiteralExpr variable, int __filler)
			: base(0)
		{
			New_Value = new_Value;
			Variable = variable;
		}

		#endregion
		#region Constructors with LocationInfo

		/// <summary>
		/// This overload takes locationInfo last, while the protected overload takes it first,
		/// which keeps the two signatures distinct.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasNewValueClause(OrasKeyword new_Value, OrasLiteralExpr variable, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(new_Value, variable) ? new_Value : null, variable)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OrasNewValueClause(ref LocationInfo locationInfo, OrasKeyword new_Value, OrasLiteralExpr variable)
			: base(ref locationInfo, false)
		{
			New_Value = new_Value;
			Variable = variable;
		}

		#endregion
		#region Constructors for error nodes

		/// <summary>
		/// The constructors in this region build error nodes and never assign New_Value or
		/// Variable, so both stay null on them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OrasNewValueClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OrasNewValueClause(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OrasNewValueClause(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		#endregion
		#region Constructors w/PlainAtom

		[ExcludeFromCodeCoverage]
		protected OrasNewValueClause(PlainAtom node)
			: base(node)
		{
		}

		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType => OrasConstants.NewValueClause;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the keyword and slot 1 is Variable, matching a SlotCount of 2; any other
			// index throws.
			if (index == 0) return slot.Fill(New_Value);
			if (index == 1) return slot.Fill(Variable);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
		public static Factory<OrasNewValueClause, OrasNewValueClause.Builder> Factory
			=> factory ?? (factory = new OrasNewValueClause.NodeFactory());

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OrasNewValueClause, OrasNewValueClause.Builder>
		{
			protected override OrasNewValueClause CreateErrorNode(ref LocationInfo location)
				=> new OrasNewValueClause(ref location);
			protected override OrasNewValueClause CreateErrorNode(Sequence<PlainAtom> text)
				=> new OrasNewValueClause(text);
			
			public override Builder CreateBuilder(OrasNewValueClause node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OrasNewValueClause>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// This write order must match the read order in CreateObject: the keyword first, then
			/// Variable.
			/// </summary>
			protected override void WriteChildren(OrasNewValueClause node, SerializerContext ctx)
			{
				ctx.Write(node.New_Value);
				ctx.Write(node.Variable);
			}

			protected override OrasNewValueClause CreateObject(SerializerContext ctx)
			{
				// C# evaluates the two Read calls left to right, so the first value read becomes
				// the keyword; this constructor performs no null check.
				return new OrasNewValueClause((OrasKeyword)ctx.Read(), (OrasLiteralExpr)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Per-class constant returned as the serializer's Key; it differs from the other two
		/// classes' values.
		/// </summary>
		private const long uniqueKey = 639276724017972194L;

		[ExcludeFromCodeCoverage]
		public OrasNewValueClause Copy(OrasLiteralExpr variable = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current Variable: Copy() duplicates the node, while
			// Copy(v) keeps the same keyword with v as Variable.
			OrasNewValueClause result = OrasEmit.Instance.CreateNewValueClause(New_Value, variable ?? Variable);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply and a new node is emitted from the results,
			// because the readonly fields can't be reassigned.
			return OrasEmit.Instance.CreateNewValueClause(ctx.Apply(New_Value), ctx.Apply(Variable));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OrasNewValueClause>
		{
			/// <summary>
			/// Builder-side state for Variable; it is set either through SetValue or through
			/// SetBuilder.
			/// </summary>
			Member<OrasLiteralExpr> variable;
			public Builder(OrasNewValueClause origin = null) : base(origin)
			{
				// Seeding from the origin means an untouched builder rebuilds with the origin's
				// Variable.
				if(origin != null)
				{
					variable.Value = origin.Variable;
				}
			}

			public override int TypeId => OrasConstants.NewValueClause;

			public OrasLiteralExpr Variable
			{
				get { return variable.Value; }
				set
				{
					// The throw expression rejects null before SetValue runs, so Variable can't be
					// cleared through this setter.
					variable.SetValue(value ?? throw new ArgumentNullException("value", "Variable value can't be null."), this);
				}
			}
			public TBuilder GetVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OrasLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The member field is passed by ref, so GetBuilder works on this builder's own
				// field.
				return ((IBaseBuilder)this).GetBuilder<OrasLiteralExpr, TNode, TBuilder>(factory, ref variable);
			}
			public void SetVariableBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OrasLiteralExpr
			{
				variable.SetBuilder(builder, this);
			}
			public MemberProxy<OrasLiteralExpr> GetVariableSlot()
			{
				// The static lambda returns a ref to the field, so the proxy reaches the member of
				// whichever builder it is given.
				return CreateMemberProxy(this, static builder => ref builder.variable);
			}

			protected override OrasNewValueClause BuildImpl()
			{
				if(Origin != null)
				{
					// Copying reuses the origin's keyword and takes the member's current value as
					// Variable.
					return Origin.Copy(variable.GetValue(), CopyTrackerToken);
				}

				try
				{
					// Without an origin, a node is emitted from Variable and the comments only;
					// any ArgumentNullException is rethrown as the builder's missing-member
					// exception.
					return OrasEmit.Instance.NewValueClause(
						variable.GetValue(), 
						Comments
					);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
