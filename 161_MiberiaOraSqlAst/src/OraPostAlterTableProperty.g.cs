using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
	public class OraPostAlterTableProperty : OraPostAlterTableActionItem
	{
		public readonly SqlEnableDisableKeyword EnableDisable;
		public readonly Choice<OraContainerMapDefaultKeyword,OraTableLock,OraAllTriggers> Property;
		public new const string NodeName = "PostAlterTableProperty";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723778216050;

		#region Constructors

		[ExcludeFromCodeCoverage]
		internal OraPostAlterTableProperty(SqlEnableDisableKeyword enableDisable, Choice<OraContainerMapDefaultKeyword,OraTableLock,OraAllTriggers> property)
			:this(MemberValidation(enableDisable,property)
				? enableDisable
				: null,
				property,
				0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlEnableDisableKeyword enableDisable, Choice<OraContainerMapDefaultKeyword,OraTableLock,OraAllTriggers> property)
		{
			
			string __missingMember
				= enableDisable == null ? "EnableDisable"
				: property.Value == null ? "Property"
				: null;
			if (__missingMember != null) throw new System.ArgumentNullException(__missingMember, "OraPostAlterTableProperty must not contain null members.");
			
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected OraPostAlterTableProperty(SqlEnableDisableKeyword enableDisable, Choice<OraContainerMapDefaultKeyword,OraTableLock,OraAllTriggers> property, int __filler)
			:base(0)
		{
			
			EnableDisable = enableDisable;
			Property = property;
		}

		[ExcludeFromCodeCoverage]
		internal OraPostAlterTableProperty(SqlEnableDisableKeyword enableDisable, Choice<OraContainerMapDefaultKeyword,OraTableLock,OraAllTriggers> property, ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(enableDisable,property)
				? enableDisable
				: null,
				property)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraPostAlterTableProperty(ref LocationInfo locationInfo, SqlEnableDisableKeyword enableDisable, Choice<OraContainerMapDefaultKeyword,OraTableLock,OraAllTriggers> property)
			:base(ref locationInfo, false)
		{
			EnableDisable = enableDisable;
			Property = property;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraPostAlterTableProperty(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

		[ExcludeFromCodeCoverage]
		protected internal OraPostAlterTableProperty(Sequence<PlainAtom> text)
			: base(text)
		{}

		[ExcludeFromCodeCoverage]
		protected internal OraPostAlterTableProperty(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraPostAlterTableProperty(PlainAtom node)
			: base(node)
		{ }

		#endregion Constructors

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.PostAlterTableProperty;
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(EnableDisable);
				case 1:
					return Property.Fill(ref slot);

				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;
		
		#region Factory / Builder

		/// <summary>
		///  Auto generated factory instance for OraPostAlterTableProperty node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraPostAlterTableProperty, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public OraPostAlterTableProperty Copy(SqlEnableDisableKeyword enableDisable = null, Choice<OraContainerMapDefaultKeyword,OraTableLock,OraAllTriggers> property = default(Choice<OraContainerMapDefaultKeyword,OraTableLock,OraAllTriggers>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraPostAlterTableProperty res = OraEmit.Instance.CreatePostAlterTableProperty(enableDisable == null ? this.EnableDisable : enableDisable, property.Kind == default ? this.Property : property);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> OraEmit.Instance.CreatePostAlterTableProperty(ctx.Apply(EnableDisable),ctx.Apply(Property));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPostAlterTableProperty, Builder>
		{
			protected override OraPostAlterTableProperty CreateErrorNode(ref LocationInfo location)
				=> new OraPostAlterTableProperty(ref location);
			
			protected override OraPostAlterTableProperty CreateErrorNode(Sequence<PlainAtom> text)
				=> new OraPostAlterTableProperty(text);

			public override Builder CreateBuilder(OraPostAlterTableProperty node)
				=> new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraPostAlterTableProperty>
		{
			public override long Key => uniqueKey;
			
			protected override void WriteChildren(OraPostAlterTableProperty node, SerializerContext ctx)
			{
				ctx.Write(node.EnableDisable);
				node.Property.Serialize(ctx);
			}
			protected override OraPostAlterTableProperty CreateObject(SerializerContext ctx)
				=> new OraPostAlterTableProperty((SqlEnableDisableKeyword)ctx.Read(),Choice<OraContainerMapDefaultKeyword,OraTableLock,OraAllTriggers>.Read(ctx),0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPostAlterTableProperty>
		{
			SqlEnableDisableKeyword enableDisable;
			Choice<OraContainerMapDefaultKeyword,OraTableLock,OraAllTriggers> property;
			ChoiceBuilder<OraContainerMapDefaultKeyword,OraTableLock,OraAllTriggers> propertyBuilder;

			public Builder(OraPostAlterTableProperty origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					enableDisable = origin.EnableDisable;
					property = origin.Property;
				}
			
			}

			public override int TypeId => OraConstants.PostAlterTableProperty;

			public SqlEnableDisableKeyword EnableDisable
			{
				get => enableDisable;
				set
				{
					if (Origin == null && value == null)
						throw new System.ArgumentNullException("value", "EnableDisable value can't be null.");
					enableDisable = value;
					SetModified();
				}
			}

			public ChoiceBuilder<OraContainerMapDefaultKeyword,OraTableLock,OraAllTriggers> PropertyBuilder
				=> propertyBuilder ?? (propertyBuilder = CreateChoiceBuilder(property));

			public Choice<OraContainerMapDefaultKeyword,OraTableLock,OraAllTriggers> Property
			{
				get => property;
				set
				{
					if (Origin == null && value.Value == null)
						throw new System.ArgumentNullException("value", "Property value can't be null.");
					this.property = value;
					SetModified();
					propertyBuilder = null;
				}
			}

			protected override OraPostAlterTableProperty BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(enableDisable,propertyBuilder != null ? property = propertyBuilder.Build() : property,CopyTrackerToken);
				}
				
				try
				{
					return OraEmit.Instance.PostAlterTableProperty(enableDisable,propertyBuilder != null ? property = propertyBuilder.Build() : property);
				}
				catch (ArgumentNullException nx)
				{
					throw GetMissingMemberException(nx);
				}
			}
		}

		#endregion
	}
}
