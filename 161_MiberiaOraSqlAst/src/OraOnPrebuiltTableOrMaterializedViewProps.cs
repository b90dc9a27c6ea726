/*
 * Defines a syntax-tree node that holds one choice between an on-prebuilt-table clause and
 * physical and materialized view properties, and that serves as both a view specification and a
 * DDL option. Validating constructors check the choice before the storing constructors keep it.
 * Error constructors take only a location or text. The node exposes its single child as slot 0,
 * makes edited copies through OraEmit, and round-trips through an exported serializer. A nested
 * Builder holds either a plain choice or a lazily made choice builder and turns them into a node
 * in BuildImpl.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraOnPrebuiltTableOrMaterializedViewProps : OraCompound, ISqlViewSpecification, ISqlDdlOption
	{
		/// <summary>
		/// Either alternative may be held; validation only requires that the held Value is
		/// non-null.
		/// </summary>
		public readonly Choice<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties> OnPrebuiltTableOrViewProps;
		public new const string NodeName = "OnPrebuiltTableOrMaterializedViewProps";
		private const long uniqueKey = 639276723778465701L;
		/// <summary>
		/// Returns true or throws, so it can sit inside a constructor-chaining ternary whose
		/// default branch is never taken. A Choice with a null Value, such as the default Choice,
		/// raises ArgumentNullException naming the member.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Choice<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties> onPrebuiltTableOrViewProps)
		{
			string argumentNullMessage = null;
			if (onPrebuiltTableOrViewProps.Value == null)
				argumentNullMessage = "OnPrebuiltTableOrViewProps";
			if (!(argumentNullMessage is null))
				throw new ArgumentNullException(argumentNullMessage, "OraOnPrebuiltTableOrMaterializedViewProps must not contain null members.");
			return true;
		}
		/// <summary>
		/// MemberValidation runs while the chained argument is evaluated, so the check happens
		/// before the storing constructor; the 0 only selects the overload with the int parameter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraOnPrebuiltTableOrMaterializedViewProps(Choice<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties> onPrebuiltTableOrViewProps) : this(MemberValidation(onPrebuiltTableOrViewProps) ? onPrebuiltTableOrViewProps : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraOnPrebuiltTableOrMaterializedViewProps(Choice<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties> onPrebuiltTableOrViewProps, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(onPrebuiltTableOrViewProps) ? onPrebuiltTableOrViewProps : default) { }

		[ExcludeFromCodeCoverage]
		protected OraOnPrebuiltTableOrMaterializedViewProps(Choice<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties> onPrebuiltTableOrViewProps, int __filler)
		  : base(0)
		{
			this.OnPrebuiltTableOrViewProps = onPrebuiltTableOrViewProps;
		}
		[ExcludeFromCodeCoverage]
		protected OraOnPrebuiltTableOrMaterializedViewProps(ref LocationInfo locationInfo, Choice<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties> onPrebuiltTableOrViewProps)
		  : base(ref locationInfo, false)
		{
			this.OnPrebuiltTableOrViewProps = onPrebuiltTableOrViewProps;
		}
		[ExcludeFromCodeCoverage]
		protected OraOnPrebuiltTableOrMaterializedViewProps(ref LocationInfo locationInfo, bool isError)
		  : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal OraOnPrebuiltTableOrMaterializedViewProps(Sequence<PlainAtom> text)
		  : base(text)
		{
		}
		/// <summary>
		/// Used by NodeFactory for error nodes: passes true as the error flag and leaves the choice
		/// unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraOnPrebuiltTableOrMaterializedViewProps(ref LocationInfo locationInfo)
		  : base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraOnPrebuiltTableOrMaterializedViewProps(PlainAtom node)
		  : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.OnPrebuiltTableOrMaterializedViewProps;

		/// <summary>
		/// Only index 0 exists, matching SlotCount of 1; the Choice fills the slot itself with
		/// whichever alternative it holds.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index != 0)
				throw new ArgumentException("Index out of bounds");
			return this.OnPrebuiltTableOrViewProps.Fill(ref slot);
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;

		/// <summary>
		/// Created on first access to Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraOnPrebuiltTableOrMaterializedViewProps, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A default Choice has Kind None, which means keep the current value, so Copy() yields a
		/// node with the same choice; the new node is then registered with TrackCopy against the
		/// given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraOnPrebuiltTableOrMaterializedViewProps Copy(
		  Choice<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties> onPrebuiltTableOrViewProps = default(Choice<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraOnPrebuiltTableOrMaterializedViewProps copyInstance = OraEmit.Instance.CreateOnPrebuiltTableOrMaterializedViewProps(onPrebuiltTableOrViewProps.Kind == ChoiceKind.None ? this.OnPrebuiltTableOrViewProps : onPrebuiltTableOrViewProps);
			this.TrackCopy(copyInstance, trackerTokenSource);
			return copyInstance;
		}

		/// <summary>
		/// Lets the replacer context substitute the held alternative and builds a fresh node from
		/// the result.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateOnPrebuiltTableOrMaterializedViewProps(ctx.Apply<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties>(this.OnPrebuiltTableOrViewProps));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraOnPrebuiltTableOrMaterializedViewProps, Builder>
		{
			protected override OraOnPrebuiltTableOrMaterializedViewProps CreateErrorNode(ref LocationInfo location) => new OraOnPrebuiltTableOrMaterializedViewProps(ref location);

			protected override OraOnPrebuiltTableOrMaterializedViewProps CreateErrorNode(Sequence<PlainAtom> text) => new OraOnPrebuiltTableOrMaterializedViewProps(text);

			public override Builder CreateBuilder(OraOnPrebuiltTableOrMaterializedViewProps node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraOnPrebuiltTableOrMaterializedViewProps>
		{
			public override long Key => OraOnPrebuiltTableOrMaterializedViewProps.uniqueKey;

			protected override void WriteChildren(OraOnPrebuiltTableOrMaterializedViewProps node, SerializerContext ctx) => node.OnPrebuiltTableOrViewProps.Serialize(ctx);

			/// <summary>
			/// Must mirror the single Choice write in WriteChildren; it goes through the filler
			/// constructor, so MemberValidation does not run on deserialized data.
			/// </summary>
			protected override OraOnPrebuiltTableOrMaterializedViewProps CreateObject(SerializerContext ctx) => new OraOnPrebuiltTableOrMaterializedViewProps(Choice<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties>.Read(ctx), 0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraOnPrebuiltTableOrMaterializedViewProps>
		{
			private Choice<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties> onPrebuiltTableOrViewProps;
			/// <summary>
			/// Made on first use of OnPrebuiltTableOrViewPropsBuilder from the current choice;
			/// while present it takes precedence over the plain field in BuildImpl.
			/// </summary>
			private ChoiceBuilder<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties> onPrebuiltTableOrViewPropsBuilder;

			public Builder(OraOnPrebuiltTableOrMaterializedViewProps origin = null)
			  : base(origin)
			{
				if (origin == null)
					return;
				this.onPrebuiltTableOrViewProps = origin.OnPrebuiltTableOrViewProps;
			}

			public override int TypeId => OraConstants.OnPrebuiltTableOrMaterializedViewProps;

			public ChoiceBuilder<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties> OnPrebuiltTableOrViewPropsBuilder => this.onPrebuiltTableOrViewPropsBuilder ?? (this.onPrebuiltTableOrViewPropsBuilder = this.CreateChoiceBuilder<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties>(this.onPrebuiltTableOrViewProps));

			public Choice<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties> OnPrebuiltTableOrViewProps
			{
				get => this.onPrebuiltTableOrViewProps;
				set
				{
					// Null is rejected only for a builder without an origin; with an origin, the
					// value is handed to Copy as it is.
					if (this.Origin == null && value.Value == null)
						throw new ArgumentNullException(nameof(value), "OnPrebuiltTableOrViewProps value can't be null.");
					this.onPrebuiltTableOrViewProps = value;
					this.SetModified();
					// Drops any sub-builder so that BuildImpl uses the value just assigned rather
					// than rebuilding an older one.
					this.onPrebuiltTableOrViewPropsBuilder = (ChoiceBuilder<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties>)null;
				}
			}

			protected override OraOnPrebuiltTableOrMaterializedViewProps BuildImpl()
			{
				// A pending sub-builder is built first and its result written back to the field,
				// so later reads of the property see what was built; with an origin, the result is
				// a copy of it.
				if (this.Origin != null)
					return this.Origin.Copy(this.onPrebuiltTableOrViewPropsBuilder != null ? (this.onPrebuiltTableOrViewProps = ((BaseBuilder<Choice<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties>>)this.onPrebuiltTableOrViewPropsBuilder).Build()) : this.onPrebuiltTableOrViewProps, this.CopyTrackerToken);
				try
				{
					OraEmit central = OraEmit.Instance;
					Choice<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties> onPrebuiltTableOrViewProps = this.onPrebuiltTableOrViewPropsBuilder != null ? (this.onPrebuiltTableOrViewProps = ((BaseBuilder<Choice<OraOnPrebuiltTableClause, OraPhysicalAndMaterializedViewProperties>>)this.onPrebuiltTableOrViewPropsBuilder).Build()) : this.onPrebuiltTableOrViewProps;
					return central.OnPrebuiltTableOrMaterializedViewProps(onPrebuiltTableOrViewProps);
				}
				catch (ArgumentNullException ex)
				{
					// An ArgumentNullException from node creation, for example an unset choice, is
					// rethrown as the builder's missing-member exception.
					throw this.GetMissingMemberException((Exception)ex);
				}
			}
		}
	}
}
