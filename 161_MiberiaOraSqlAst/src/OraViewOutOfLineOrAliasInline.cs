/*
 * Models a view constraint that is one of two alternatives, an out-of-line column constraint or an
 * inline alias constraint. The node is an immutable syntax-tree node holding that choice as a
 * single Choice member. The internal constructors reject a Choice whose Value is null, then chain
 * to protected constructors that only assign; the serializer also uses those protected
 * constructors. Copy, Replace and the Builder create nodes through OraEmit.Instance. The Builder
 * keeps the Choice and, on demand, a ChoiceBuilder over it, and setting the Choice drops that
 * builder so the next one starts from the new value.
 */
namespace Miberia.Ora.Sql.Ast
{
	using Zenletia.Common.AST;
	using System.Diagnostics.CodeAnalysis;

	public class OraViewOutOfLineOrAliasInline : OraCompound
	{
		/// <summary>
		/// Whichever alternative is chosen, its Value must be non-null for the validating
		/// constructors to accept it.
		/// </summary>
		public readonly Choice<OraColumnOutOfLineConstraint, OraViewAliasInlineConstraint> Constraint;

		/// <summary>
		/// Checks the Choice's Value rather than the Choice itself. A null Value throws
		/// ArgumentNullException with parameter name Constraint; otherwise the method returns true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		private static bool MemberValidation(Choice<OraColumnOutOfLineConstraint, OraViewAliasInlineConstraint> constraint)
		{
			string failureMemberName = 
				constraint.Value == null ? "Constraint" :
				default(string);
			if (failureMemberName != null)
			{
				throw new System.ArgumentNullException(failureMemberName, "OraViewOutOfLineOrAliasInline must not contain null members.");
			}
			return true;
		}
		
		[ExcludeFromCodeCoverage]
		internal OraViewOutOfLineOrAliasInline(Choice<OraColumnOutOfLineConstraint, OraViewAliasInlineConstraint> constraint) : this(MemberValidation(constraint) ? constraint : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraViewOutOfLineOrAliasInline(Choice<OraColumnOutOfLineConstraint, OraViewAliasInlineConstraint> constraint, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(constraint) ? constraint : default) { }

		/// <summary>
		/// The unused int only gives this overload a signature distinct from the validating one.
		/// The serializer calls it, so a deserialized Choice is not checked.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected OraViewOutOfLineOrAliasInline(Choice<OraColumnOutOfLineConstraint, OraViewAliasInlineConstraint> constraint, int __filler)
			: base(0)
		{
			this.Constraint = constraint;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected OraViewOutOfLineOrAliasInline(ref LocationInfo locationInfo, Choice<OraColumnOutOfLineConstraint, OraViewAliasInlineConstraint> constraint)
			: base(ref locationInfo, isError: false)
		{
			this.Constraint = constraint;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected OraViewOutOfLineOrAliasInline(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{   
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal OraViewOutOfLineOrAliasInline(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		/// <summary>
		/// Error node at a source location: isError is fixed to true and Constraint keeps its
		/// default value.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal OraViewOutOfLineOrAliasInline(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected OraViewOutOfLineOrAliasInline(PlainAtom node)
			: base(node)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
			=> OraConstants.ViewOutOfLineOrAliasInline;
		/// <summary>
		/// Exposes the single member as slot 0, matching SlotCount of 1; any other index throws
		/// ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return this.Constraint.Fill(ref slot);
			}
			throw new System.ArgumentException("Index out of bounds");
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		public const string NodeName = "ViewOutOfLineOrAliasInline";

		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		private static NodeFactory factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		private class NodeFactory : Factory<OraViewOutOfLineOrAliasInline, OraViewOutOfLineOrAliasInline.Builder>
		{
			protected override OraViewOutOfLineOrAliasInline CreateErrorNode(ref LocationInfo location)
			{
				return new OraViewOutOfLineOrAliasInline(ref location);
			}

			protected override OraViewOutOfLineOrAliasInline CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraViewOutOfLineOrAliasInline(text);
			}

			public override OraViewOutOfLineOrAliasInline.Builder CreateBuilder(OraViewOutOfLineOrAliasInline node)
			{
				return new OraViewOutOfLineOrAliasInline.Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraViewOutOfLineOrAliasInline, OraViewOutOfLineOrAliasInline.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// A constraint argument with Kind 0 keeps this node's constraint, and any other Kind
		/// replaces it. The new node comes from OraEmit and is recorded through TrackCopy with the
		/// given token source.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraViewOutOfLineOrAliasInline Copy(Choice<OraColumnOutOfLineConstraint, OraViewAliasInlineConstraint> constraint = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraViewOutOfLineOrAliasInline result = OraEmit.Instance.CreateViewOutOfLineOrAliasInline(constraint.Kind == 0 ? this.Constraint : constraint);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Passes the Choice through the replacer context and emits a new node from the result.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateViewOutOfLineOrAliasInline(ctx.Apply(this.Constraint));
		}
		const long uniqueKey = 639276723779103483L;
		/// <summary>
		/// Exported as ISerializerDelegate for MEF discovery. The Choice is written and read back
		/// as one unit, and CreateObject rebuilds the node through the unvalidated constructor.
		/// </summary>
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraViewOutOfLineOrAliasInline>
		{
			public override long Key
			{
				get
				{
					return OraViewOutOfLineOrAliasInline.uniqueKey;
				}
			}
			protected override void WriteChildren(OraViewOutOfLineOrAliasInline node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				node.Constraint.Serialize(ctx);
			}
			protected override OraViewOutOfLineOrAliasInline CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraViewOutOfLineOrAliasInline(Choice<OraColumnOutOfLineConstraint, OraViewAliasInlineConstraint>.Read(ctx), 0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public class Builder : CompoundBuilder<OraViewOutOfLineOrAliasInline>
		{
			/// <summary>
			/// Current choice. With an origin it starts as the origin's constraint.
			/// </summary>
			private Choice<OraColumnOutOfLineConstraint, OraViewAliasInlineConstraint> constraint;
			/// <summary>
			/// Lazily created view over constraint. While it exists, BuildImpl builds from it
			/// instead of from the field.
			/// </summary>
			private ChoiceBuilder<OraColumnOutOfLineConstraint, OraViewAliasInlineConstraint> constraintBuilder;
			public Builder(OraViewOutOfLineOrAliasInline origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.constraint = origin.Constraint;
				}
			}
			
			public override int TypeId
			{
				get
				{
					return OraConstants.ViewOutOfLineOrAliasInline;
				}
			}
			
			/// <summary>
			/// Created on first access from the current constraint, then cached until Constraint is
			/// set again.
			/// </summary>
			public ChoiceBuilder<OraColumnOutOfLineConstraint, OraViewAliasInlineConstraint> ConstraintBuilder
			{
				get
				{
					return this.constraintBuilder ?? (this.constraintBuilder = this.CreateChoiceBuilder(this.constraint));
				}
			}
			public Choice<OraColumnOutOfLineConstraint, OraViewAliasInlineConstraint> Constraint
			{
				get
				{
					return this.constraint;
				}
				// A null Value is rejected only when there is no origin; with an origin, it is
				// stored as it is. Clearing constraintBuilder afterwards makes the next
				// ConstraintBuilder start from the new value rather than from the old one.
				set
				{
					if (this.Origin == null)
					{
						if (value.Value == null)
						{
							throw new System.ArgumentNullException("value", "Constraint value can't be null.");
						}
					}
					this.constraint = value;
					this.SetModified();
					this.constraintBuilder = null;
				}
			}
			
			/// <summary>
			/// If a ChoiceBuilder exists, it is built and its result is also written back into
			/// constraint before use, so the field matches what was built. With an origin, the
			/// origin is copied; otherwise OraEmit creates the node, and an ArgumentNullException
			/// becomes the builder's missing-member exception.
			/// </summary>
			protected override OraViewOutOfLineOrAliasInline BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.constraintBuilder != null ? this.constraint = this.constraintBuilder.Build() : this.constraint, this.CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.ViewOutOfLineOrAliasInline(this.constraintBuilder != null ? this.constraint = this.constraintBuilder.Build() : this.constraint);
				}
				catch(System.ArgumentNullException e)
				{
					throw base.GetMissingMemberException(e);
				}
			}
		}		
	}
}
