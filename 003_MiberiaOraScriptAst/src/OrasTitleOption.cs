/*
 * Wraps a single choice between a print-spec format option and an on/off clause as one title
 * option node. The checked constructors run MemberValidation before delegating to field-assigning
 * overloads, while the error-node overloads, used by NodeFactory, leave ArgumentOption unset.
 * GetSlot, Copy, Replace and the Serializer each handle the one member. The Builder either
 * rebuilds an origin through Copy or emits a new node through OrasEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Script.Ast
{
	public class OrasTitleOption : OrasCompound
	{
		/// <summary>
		/// Holds one of the two alternatives; the checked constructors reject a Choice whose Value
		/// is null.
		/// </summary>
		public readonly Choice<OrasPrintSpecFormatOption, OrasOnOffClause> ArgumentOption;

		[ExcludeFromCodeCoverage]
		public static new Factory<OrasTitleOption, Builder> Factory => _factory ??= new NodeFactory();

		public const string NodeName = "TitleOption";

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<OrasPrintSpecFormatOption, OrasOnOffClause> argumentOption)
		{
			var missingMemberName = argumentOption.Value == null ? "ArgumentOption" : null;
			if (missingMemberName != null)
			{
				throw new ArgumentNullException(missingMemberName, "OrasTitleOption must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		internal OrasTitleOption(Choice<OrasPrintSpecFormatOption, OrasOnOffClause> argumentOption) : this(MemberValidation(argumentOption) ? argumentOption : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal OrasTitleOption(Choice<OrasPrintSpecFormatOption, OrasOnOffClause> argumentOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(argumentOption) ? argumentOption : default) { }

		[ExcludeFromCodeCoverage]
		protected OrasTitleOption(Choice<OrasPrintSpecFormatOption, OrasOnOffClause> argumentOption, int __filler) : base(0)
		{
			this.ArgumentOption = argumentOption;
		}

		[ExcludeFromCodeCoverage]
		protected OrasTitleOption(ref LocationInfo locationInfo, Choice<OrasPrintSpecFormatOption, OrasOnOffClause> argumentOption) : base(ref locationInfo, false)
		{
			this.ArgumentOption = argumentOption;
		}

		[ExcludeFromCodeCoverage]
		protected OrasTitleOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OrasTitleOption(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OrasTitleOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OrasTitleOption(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OrasConstants.TitleOption;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return this.ArgumentOption.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		private static NodeFactory _factory;

		[ExcludeFromCodeCoverage]
		public OrasTitleOption Copy(Choice<OrasPrintSpecFormatOption, OrasOnOffClause> argumentOption = default(Choice<OrasPrintSpecFormatOption, OrasOnOffClause>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = OrasEmit.Instance.CreateTitleOption(
							(argumentOption.Kind == 0) ? this.ArgumentOption : argumentOption);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Builds a new node through the emitter from the member after ctx.Apply.
			return OrasEmit.Instance.CreateTitleOption(ctx.Apply(this.ArgumentOption));
		}



		private const long uniqueKey = 639276724018039296L;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OrasTitleOption, Builder>
		{
			protected override OrasTitleOption CreateErrorNode(ref LocationInfo location) => new OrasTitleOption(ref location);

			protected override OrasTitleOption CreateErrorNode(Sequence<PlainAtom> text) => new OrasTitleOption(text);

			public override Builder CreateBuilder(OrasTitleOption node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OrasTitleOption>
		{
			public override long Key => OrasTitleOption.uniqueKey;

			protected override void WriteChildren(OrasTitleOption node, SerializerContext ctx)
			{
				node.ArgumentOption.Serialize(ctx);
			}

			protected override OrasTitleOption CreateObject(SerializerContext ctx)
			{
				return new OrasTitleOption(Choice<OrasPrintSpecFormatOption, OrasOnOffClause>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OrasTitleOption>
		{
			private Choice<OrasPrintSpecFormatOption, OrasOnOffClause> argumentOption;

			/// <summary>
			/// Created on first access to ArgumentOptionBuilder from the current value; while it
			/// exists, BuildImpl uses its result instead.
			/// </summary>
			private ChoiceBuilder<OrasPrintSpecFormatOption, OrasOnOffClause> argumentOptionBuilder;

			public Builder(OrasTitleOption origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.argumentOption = origin.ArgumentOption;
				}
			}

			public override int TypeId => OrasConstants.TitleOption;

			public ChoiceBuilder<OrasPrintSpecFormatOption, OrasOnOffClause> ArgumentOptionBuilder => this.argumentOptionBuilder ??= this.CreateChoiceBuilder(this.argumentOption);

			public Choice<OrasPrintSpecFormatOption, OrasOnOffClause> ArgumentOption
			{
				get => this.argumentOption;
				set
				{
					// Null is refused only without an Origin. With an Origin, the value is passed
					// on, and Copy decides by its Kind whether to keep the origin's option.
					if (this.Origin == null && value.Value == null)
					{
						throw new ArgumentNullException("value", "ArgumentOption value can't be null.");
					}
					this.argumentOption = value;
					this.SetModified();
					// Clears the sub-builder so an explicit assignment isn't overridden by earlier
					// edits made through ArgumentOptionBuilder.
					this.argumentOptionBuilder = null;
				}
			}

			protected override OrasTitleOption BuildImpl()
			{
				// Rebuilding from an Origin goes through Copy. The built sub-builder value is
				// stored back into argumentOption so repeated builds agree.
				if (this.Origin != null)
				{
					var optionValue = this.argumentOptionBuilder != null ? (this.argumentOption = this.argumentOptionBuilder.Build()) : this.argumentOption;
					return this.Origin.Copy(optionValue, this.CopyTrackerToken);
				}
				try
				{
					var emit = OrasEmit.Instance;
					var optionValue = this.argumentOptionBuilder != null ? (this.argumentOption = this.argumentOptionBuilder.Build()) : this.argumentOption;
					return emit.TitleOption(optionValue);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
