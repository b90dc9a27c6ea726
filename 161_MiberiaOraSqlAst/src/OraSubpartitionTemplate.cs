/*
 * Holds a node with three children: an OraKeyword, a SqlKeyword, and a choice between
 * OraSubpartitionSequenceOptions and a SqlLiteral. The class also builds, copies, rewrites and
 * serializes that node. Constructors that take the members check them for null before a protected
 * constructor stores them, while the error constructors keep only a location or text. GetSlot and
 * SlotCount expose the children in a fixed order, and Replace and the Serializer follow that same
 * order. Builder either copies an origin node with a new choice or asks OraEmit for a fresh node
 * from the choice and comments.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

using Zenletia.Common.Serialization;

using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public partial class OraSubpartitionTemplate : OraCompound
	{
		/// <summary>
		/// MemberValidation runs inside the constructor-chain argument, so a null member is
		/// rejected before any field is stored. The ternary always passes subpartition on, because
		/// validation either returns true or throws. The trailing 0 only selects the storing
		/// overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraSubpartitionTemplate(OraKeyword subpartition, global::Miberia.AnsiSql.AST.SqlKeyword template, global::Zenletia.Common.AST.Choice<OraSubpartitionSequenceOptions, global::Miberia.AnsiSql.AST.SqlLiteral> subpartitonTemplateChoice)
		: this(MemberValidation(subpartition, template, subpartitonTemplateChoice) ? subpartition : default, template, subpartitonTemplateChoice, 0){}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword subpartition, global::Miberia.AnsiSql.AST.SqlKeyword template, global::Zenletia.Common.AST.Choice<OraSubpartitionSequenceOptions, global::Miberia.AnsiSql.AST.SqlLiteral> subpartitonTemplateChoice)
		{
			// Members are checked in declaration order and the first null is reported; for
			// example, with both Template and the choice's Value null, the exception names
			// "Template". For the choice, its inner Value is tested rather than the choice itself.
			string paramName =
				(subpartition == default(OraKeyword)) ? "Subpartition" :
				(template == default(global::Miberia.AnsiSql.AST.SqlKeyword)) ? "Template" :
				(subpartitonTemplateChoice.Value == null) ? "SubpartitonTemplateChoice" :
				default;

			if (paramName != default) { throw new System.ArgumentNullException(paramName, "OraSubpartitionTemplate must not contain null members."); }

			return true;
		}

		/// <summary>
		/// Stores the members without any null check; Serializer.CreateObject goes through this
		/// overload, so deserialized nodes are not validated.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSubpartitionTemplate(OraKeyword subpartition, global::Miberia.AnsiSql.AST.SqlKeyword template, global::Zenletia.Common.AST.Choice<OraSubpartitionSequenceOptions, global::Miberia.AnsiSql.AST.SqlLiteral> subpartitonTemplateChoice, int __filler) : base(0)
		{
			this.Subpartition = subpartition; this.Template = template; this.SubpartitonTemplateChoice = subpartitonTemplateChoice;
		}

		/// <summary>
		/// Applies the same validation as the plain constructor, then forwards to the
		/// location-aware overload, which marks the node as non-error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraSubpartitionTemplate(OraKeyword subpartition, global::Miberia.AnsiSql.AST.SqlKeyword template, global::Zenletia.Common.AST.Choice<OraSubpartitionSequenceOptions, global::Miberia.AnsiSql.AST.SqlLiteral> subpartitonTemplateChoice, ref global::Zenletia.Common.AST.LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(subpartition, template, subpartitonTemplateChoice) ? subpartition : default, template, subpartitonTemplateChoice){}
		/// <summary>
		/// Passes false as the error flag to the base; derived types calling this directly skip
		/// MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraSubpartitionTemplate(ref global::Zenletia.Common.AST.LocationInfo locationInfo, OraKeyword subpartition, global::Miberia.AnsiSql.AST.SqlKeyword template, global::Zenletia.Common.AST.Choice<OraSubpartitionSequenceOptions, global::Miberia.AnsiSql.AST.SqlLiteral> subpartitonTemplateChoice)
		: base(ref locationInfo, false)
		{
			this.Subpartition = subpartition; this.Template = template; this.SubpartitonTemplateChoice = subpartitonTemplateChoice;
		}
		[ExcludeFromCodeCoverage]
		protected OraSubpartitionTemplate(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){ }

		/// <summary>
		/// NodeFactory uses this to make an error node from text; all three member fields stay at
		/// their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraSubpartitionTemplate(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// This location-only form always passes true as the error flag and leaves every member
		/// unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraSubpartitionTemplate(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true){ }
		[ExcludeFromCodeCoverage]
		protected OraSubpartitionTemplate(PlainAtom node) : base(node) { }

		/// <summary>
		/// Contains the <see cref="OraSubpartitionTemplate"/> slot <see cref="OraSubpartitionTemplate.Subpartition" /> (OraKeyword)
		/// </summary>
		public readonly OraKeyword Subpartition;

		/// <summary>
		/// Contains the <see cref="OraSubpartitionTemplate"/> slot <see cref="OraSubpartitionTemplate.Template" /> (global::Miberia.AnsiSql.AST.SqlKeyword)
		/// </summary>
		public readonly global::Miberia.AnsiSql.AST.SqlKeyword Template;

		#region Choice members
		/// <summary>
		/// Contains the <see cref="OraSubpartitionTemplate"/> slot <see cref="OraSubpartitionTemplate.SubpartitonTemplateChoice" /> (global::Zenletia.Common.AST.Choice(global::Miberia.Ora.Sql.Ast.OraSubpartitionSequenceOptions,global::Miberia.AnsiSql.AST.SqlLiteral))
		/// </summary>
		public readonly global::Zenletia.Common.AST.Choice<OraSubpartitionSequenceOptions, global::Miberia.AnsiSql.AST.SqlLiteral> SubpartitonTemplateChoice;
		#endregion

		/// <summary>
		/// Gets the <see cref="Zenletia.Common.AST.Compound" /> type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.SubpartitionTemplate;

		/// <summary>
		/// Fills the <see cref="Compound" /> content for a given <paramref name="index" /> in the <paramref name="slot" />.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices 0 to 2 follow declaration order and must stay in step with SlotCount,
			// Replace and the Serializer. The choice fills the slot through its own Fill, and any
			// other index throws ArgumentException.
			switch (index)
			{
				case 0: {return slot.Fill(Subpartition);}
				case 1: {return slot.Fill(Template);}
				case 2: {return this.SubpartitonTemplateChoice.Fill(ref slot);}
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Gets the number of potential child slots, filled or not.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// Created on the first read of Factory and reused for later reads.
		/// </summary>
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<OraSubpartitionTemplate, Builder> Factory
		{
			get
			{
				return factory = factory ?? new NodeFactory();
			}
		}

		[ExcludeFromCodeCoverage]
		public OraSubpartitionTemplate Copy(global::Zenletia.Common.AST.Choice<OraSubpartitionSequenceOptions, global::Miberia.AnsiSql.AST.SqlLiteral> subpartitonTemplateChoice = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only the choice can be replaced. A choice whose Kind is default, such as the
			// parameter's default, keeps the current choice, while Subpartition and Template
			// always come from this node.
			var copy = OraEmit.Instance.CreateSubpartitionTemplate(this.Subpartition, this.Template, subpartitonTemplateChoice.Kind == default ? this.SubpartitonTemplateChoice : subpartitonTemplateChoice);
			// Records the new node against the given tracker token source before returning it.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node through OraEmit, with each child passed through the replacer
			// context in slot order.
			return OraEmit.Instance.CreateSubpartitionTemplate(
				ctx.Apply(this.Subpartition),
				ctx.Apply(this.Template),
				ctx.Apply(this.SubpartitonTemplateChoice)
			);
		}

		/// <summary>
		/// Supplies both error-node forms, from a location or from text, and builders seeded with
		/// an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Zenletia.Common.AST.Factory<OraSubpartitionTemplate, Builder>
		{
			protected override OraSubpartitionTemplate CreateErrorNode(ref LocationInfo location)
			{
				return new OraSubpartitionTemplate(ref location);
			}

			protected override OraSubpartitionTemplate CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraSubpartitionTemplate(text);
			}

			public override Builder CreateBuilder(OraSubpartitionTemplate node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Provides the serialization methods for <see cref="OraSubpartitionTemplate" />.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraSubpartitionTemplate>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Constant exposed as this serializer's Key.
			/// </summary>
			private const long uniqueKey = 639276723778914512;

			protected override void WriteChildren(OraSubpartitionTemplate node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject: Subpartition,
				// Template, then the choice, which serializes itself.
				ctx.Write(node.Subpartition);
				ctx.Write(node.Template);
				node.SubpartitonTemplateChoice.Serialize(ctx);
			}

			protected override OraSubpartitionTemplate CreateObject(SerializerContext ctx)
			{
				// Reads the children in the order WriteChildren wrote them and uses the
				// unvalidated storing constructor.
				return new OraSubpartitionTemplate((OraKeyword)ctx.Read(),(global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),global::Zenletia.Common.AST.Choice<OraSubpartitionSequenceOptions, global::Miberia.AnsiSql.AST.SqlLiteral>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<OraSubpartitionTemplate>
		{
			/// <summary>
			/// Only the choice is taken from an origin; the builder holds neither keyword.
			/// </summary>
			public Builder(OraSubpartitionTemplate origin = default) : base(origin)
			{
				if (origin != default)
				{
					subpartitonTemplateChoice = origin.SubpartitonTemplateChoice;
				}
			}

			public override int TypeId => OraConstants.SubpartitionTemplate;

			/// <summary>
			/// Holds the direct choice value; once SubpartitonTemplateChoiceBuilder has been read,
			/// BuildImpl prefers the nested builder over this field.
			/// </summary>
			private global::Zenletia.Common.AST.Choice<OraSubpartitionSequenceOptions, global::Miberia.AnsiSql.AST.SqlLiteral> subpartitonTemplateChoice;
			private global::Zenletia.Common.AST.ChoiceBuilder<OraSubpartitionSequenceOptions, global::Miberia.AnsiSql.AST.SqlLiteral> subpartitonTemplateChoiceBuilder;

			/// <summary>
			/// Created lazily from the current choice on first access, and kept until the choice is
			/// set again.
			/// </summary>
			public global::Zenletia.Common.AST.ChoiceBuilder<OraSubpartitionSequenceOptions, global::Miberia.AnsiSql.AST.SqlLiteral> SubpartitonTemplateChoiceBuilder => subpartitonTemplateChoiceBuilder = subpartitonTemplateChoiceBuilder ?? CreateChoiceBuilder(subpartitonTemplateChoice);

			public global::Zenletia.Common.AST.Choice<OraSubpartitionSequenceOptions, global::Miberia.AnsiSql.AST.SqlLiteral> SubpartitonTemplateChoice
			{
				get => subpartitonTemplateChoice;
				set
				{
					// Null is refused only when there is no origin. With an origin, a choice whose
					// Kind is default makes Copy keep the origin's choice.
					if (Origin == default && value.Value == null)
					{
						throw new System.ArgumentNullException(nameof(value), "SubpartitonTemplateChoice value can't be null.");
					}
					subpartitonTemplateChoice = value;
					SetModified();
					// Drops any nested builder, so BuildImpl uses the value just set instead of
					// rebuilding from an outdated builder.
					subpartitonTemplateChoiceBuilder = null;
				}
			}

			protected override OraSubpartitionTemplate BuildImpl()
			{
				if (Origin != default)
				{
					// With an origin, any nested choice builder is built and its result written
					// back into the field. The origin is then copied with that choice and this
					// builder's tracker token.
					return Origin.Copy(subpartitonTemplateChoiceBuilder != null ? subpartitonTemplateChoice = SubpartitonTemplateChoiceBuilder.Build() : subpartitonTemplateChoice, CopyTrackerToken);
				}

				// Without an origin, OraEmit receives only the choice and the collected comments.
				// An ArgumentNullException from it is rethrown as the builder's missing-member
				// exception.
				try
				{
					var node = OraEmit.Instance;
					// Resolves the choice the same way as the origin path; the assignment inside
					// the ternary keeps the field equal to what was built.
					var validSubpartitonTemplateChoice = subpartitonTemplateChoiceBuilder != null ? subpartitonTemplateChoice = SubpartitonTemplateChoiceBuilder.Build() : subpartitonTemplateChoice;
					return node.SubpartitionTemplate(
						validSubpartitonTemplateChoice,
						Comments
					);
				}
				catch(ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}
	}
}
