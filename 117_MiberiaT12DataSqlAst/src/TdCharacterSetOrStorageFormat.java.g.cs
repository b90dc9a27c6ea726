using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.T12Data.Sql.Ast
{
	public  partial class TdCharacterSetOrStorageFormat: TdCompound
	{

		public const string NodeName = "CharacterSetOrStorageFormat";

		
		public readonly Choice<TdAbstractCharacterDataType , TdStorageFormat> Value; 

		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(
			Choice<TdAbstractCharacterDataType , TdStorageFormat> value)
		{
			string memberName = value.Value == null ? "Value" : null;
			if (memberName != null)
			{
				throw  new ArgumentNullException(memberName, "TdCharacterSetOrStorageFormat must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		internal TdCharacterSetOrStorageFormat(Choice<TdAbstractCharacterDataType , TdStorageFormat> value) : this(value, 0) { }

		[ExcludeFromCodeCoverage]
		internal TdCharacterSetOrStorageFormat(Choice<TdAbstractCharacterDataType , TdStorageFormat> value, ref LocationInfo locationInfo) : this(ref locationInfo, value) { }

		[ExcludeFromCodeCoverage]
		protected  TdCharacterSetOrStorageFormat(Choice<TdAbstractCharacterDataType , TdStorageFormat> value, int __filler)
			  : base(0)
		{
			Value = value;
		}


		[ExcludeFromCodeCoverage]
		protected  TdCharacterSetOrStorageFormat(ref LocationInfo locationInfo, Choice<TdAbstractCharacterDataType , TdStorageFormat> value)
			 : base(ref locationInfo, false)
		{
			Value = value;
		}

		[ExcludeFromCodeCoverage]
		protected  TdCharacterSetOrStorageFormat(ref LocationInfo locationInfo, bool isError)
			 : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal  TdCharacterSetOrStorageFormat(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal  TdCharacterSetOrStorageFormat(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected  TdCharacterSetOrStorageFormat(PlainAtom node)
			 : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdConstants.CharacterSetOrStorageFormat; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return Value.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdCharacterSetOrStorageFormat, Builder>
		{
			protected override TdCharacterSetOrStorageFormat CreateErrorNode(ref LocationInfo location)
			{
				return new TdCharacterSetOrStorageFormat(ref location);
			}

			protected override TdCharacterSetOrStorageFormat CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdCharacterSetOrStorageFormat(text); 
			}
			 
			public override Builder CreateBuilder(TdCharacterSetOrStorageFormat node)
			{
				return new Builder(node); 
			} 
		}

		private static NodeFactory factory; 
		
		public static Factory<TdCharacterSetOrStorageFormat, Builder> Factory
		{
			[ExcludeFromCodeCoverage]
			get
			{
				return factory ?? 
					(factory = new NodeFactory());
			}
		}

		//+++ Copy(~) factory method
		[ExcludeFromCodeCoverage]
		public TdCharacterSetOrStorageFormat Copy(
		Choice<TdAbstractCharacterDataType , TdStorageFormat> value = default(Choice<TdAbstractCharacterDataType , TdStorageFormat>), 		Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdCharacterSetOrStorageFormat newNode = TdEmit.Instance.CreateCharacterSetOrStorageFormat(value.Kind != default ? value : Value);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}
		//--- Copy(~) factory method

		//+++ Replace(~) factory method
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateCharacterSetOrStorageFormat(
				ctx.Apply(Value));
		}
		//--- Replace(~) factory method
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<TdCharacterSetOrStorageFormat>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(TdCharacterSetOrStorageFormat node, SerializerContext ctx)
			{
				node.Value.Serialize(ctx);
			}

			protected override TdCharacterSetOrStorageFormat
				CreateObject(SerializerContext ctx)
			{
				return
					new TdCharacterSetOrStorageFormat(
						Choice<TdAbstractCharacterDataType , TdStorageFormat>.Read(ctx),
						0);
			}
		}
		private const long uniqueKey = 639276723624380691;

		//+++Builder+++
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdCharacterSetOrStorageFormat>
		{

			private Choice<TdAbstractCharacterDataType , TdStorageFormat> value; 
			private ChoiceBuilder<TdAbstractCharacterDataType , TdStorageFormat> valueBuilder; 
			

			public Builder(TdCharacterSetOrStorageFormat origin = null)
				: base(origin)
			{
				if (origin != null)
				{ 
					this.value = origin.Value; 
				}
			}

			public override int TypeId => TdConstants.CharacterSetOrStorageFormat;
			

			//GetBuilder
			public ChoiceBuilder<TdAbstractCharacterDataType , TdStorageFormat> ValueBuilder 
			{
				get { return valueBuilder ?? (valueBuilder = CreateChoiceBuilder(this.value)); }
			}

			//+++property
			public Choice<TdAbstractCharacterDataType , TdStorageFormat> Value
			{
				get { return this.value; }
				set
				{
					if (Origin == null)
					{
						if (value.Value == null)
						{
							throw new ArgumentNullException("value", "Value value can't be null.");
						}
					}
					this.value = value;
					this.SetModified();
					valueBuilder = null;
				}
			}
			//---property

			protected override TdCharacterSetOrStorageFormat BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy( 
						this.valueBuilder != null ? this.value = valueBuilder.Build() : this.value, 
					this.CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdEmit.Instance.CharacterSetOrStorageFormat(
							this.valueBuilder != null ? this.value = valueBuilder.Build() : this.value);
					}
					catch (ArgumentNullException e)
					{
						throw base.GetMissingMemberException(e);
					}
				}
			}
		}

		//---Builder---
	}
}
