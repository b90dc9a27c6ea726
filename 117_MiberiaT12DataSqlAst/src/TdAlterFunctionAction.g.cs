using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;


namespace Miberia.T12Data.Sql.Ast
{
	public class TdAlterFunctionAction: TdAlterOption
	{
		public readonly SqlKeyword Function;

		public readonly TdFunctionActionsKeyword FunctionActions;

		public readonly TdFunctionValuesKeyword Values;

		public readonly Option<SqlName> Name;

		public const string NodeName = "AlterFunctionAction";
		[ExcludeFromCodeCoverage()]
		internal TdAlterFunctionAction(SqlKeyword function, TdFunctionActionsKeyword functionActions, TdFunctionValuesKeyword values, Option<SqlName> name) :
			this(MemberValidation(function, functionActions, values) ? function : null, functionActions, values, name, 0)
		{
		}
		[ExcludeFromCodeCoverage()]
		static bool MemberValidation(SqlKeyword function, TdFunctionActionsKeyword functionActions, TdFunctionValuesKeyword values)
		{
			var message = function is null ? nameof(Function)
				: functionActions is null ? nameof(FunctionActions)
				: values is null ? nameof(Values)
				: null;
			if(message != null)
				throw new ArgumentNullException(message, $"{nameof(TdAlterFunctionAction)} must not contain null members.");
			return true;
		}
		[ExcludeFromCodeCoverage()]
		protected TdAlterFunctionAction(SqlKeyword function, TdFunctionActionsKeyword functionActions, TdFunctionValuesKeyword values, Option<SqlName> name, int __filler) : base(0)
		{
			Function = function;
			FunctionActions = functionActions;
			Values = values;
			Name = name;
		}
		[ExcludeFromCodeCoverage()]
		internal TdAlterFunctionAction(SqlKeyword function, TdFunctionActionsKeyword functionActions, TdFunctionValuesKeyword values, Option<SqlName> name, ref LocationInfo locationInfo) : 
			this(ref locationInfo, MemberValidation(function, functionActions, values) ? function : null, functionActions, values, name)
		{
		}
		[ExcludeFromCodeCoverage()]
		protected TdAlterFunctionAction(ref LocationInfo locationInfo, SqlKeyword function, TdFunctionActionsKeyword functionActions, TdFunctionValuesKeyword values, Option<SqlName> name) : base(ref locationInfo, false)
		{
			Function = function;
			FunctionActions = functionActions;
			Values = values;
			Name = name;
		}
		[ExcludeFromCodeCoverage()]
		protected TdAlterFunctionAction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage()]
		protected internal TdAlterFunctionAction(Sequence<PlainAtom> text) : base(text)
		{
		}
		[ExcludeFromCodeCoverage()]
		protected internal TdAlterFunctionAction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage()]
		protected TdAlterFunctionAction(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected override Int32 AstType => TdConstants.AlterFunctionAction;
		[ExcludeFromCodeCoverage()]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Function);
				case 1:
					return slot.Fill(FunctionActions);
				case 2:
					return slot.Fill(Values);
				case 3:
					return Name.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage()]
		protected override Int32 SlotCount => 4;

		[ExcludeFromCodeCoverage()]
		private class NodeFactory : Factory<TdAlterFunctionAction, TdAlterFunctionAction.Builder>
		{
			protected override TdAlterFunctionAction CreateErrorNode(ref LocationInfo location)
			{
				return new TdAlterFunctionAction(ref location);
			}
			protected override TdAlterFunctionAction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdAlterFunctionAction(text);
			}
			public override Builder CreateBuilder(TdAlterFunctionAction node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage()]
		public static Factory<TdAlterFunctionAction, TdAlterFunctionAction.Builder> Factory => factory ??= new NodeFactory();

		private static NodeFactory factory;

		private const Int64 uniqueKey = 639276723623858923L;

		[ExcludeFromCodeCoverage()]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdAlterFunctionAction>
		{
			public override Int64 Key => uniqueKey;
			protected override void WriteChildren(TdAlterFunctionAction node, SerializerContext ctx)
			{
				ctx.Write(node.Function);
				ctx.Write(node.FunctionActions);
				ctx.Write(node.Values);
				node.Name.Serialize(ctx);
			}
			protected override TdAlterFunctionAction CreateObject(SerializerContext ctx)
			{
				return new TdAlterFunctionAction((SqlKeyword)ctx.Read(), (TdFunctionActionsKeyword)ctx.Read(), (TdFunctionValuesKeyword)ctx.Read(), Option<SqlName>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage()]
		public TdAlterFunctionAction Copy(TdFunctionActionsKeyword functionActions = null, TdFunctionValuesKeyword values = null, Option<SqlName>? name = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdEmit.Instance.CreateAlterFunctionAction(Function, functionActions ?? FunctionActions, values ?? Values, name ?? Name);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateAlterFunctionAction(ctx.Apply(Function), ctx.Apply(FunctionActions), ctx.Apply(Values), ctx.Apply(Name));
		}

		[ExcludeFromCodeCoverage()]
		public class Builder: CompoundBuilder<TdAlterFunctionAction>
		{
			public Builder(TdAlterFunctionAction origin = null) : base(origin)
			{
				if(origin != null)
				{
					functionActions = origin.FunctionActions;
					values = origin.Values;
					if(origin.Name.HasValue)
						name.Value = origin.Name.Value;
				}
			}

			public override Int32 TypeId => TdConstants.AlterFunctionAction;
			public TdFunctionActionsKeyword FunctionActions
			{
				get { return functionActions; }
				set
				{
					if(Origin == null && value == null)
						throw new ArgumentNullException(nameof(value), "FunctionActions value can't be null.");
					functionActions = value;
					SetModified();
				}
			}
			private TdFunctionActionsKeyword functionActions;

			public TdFunctionValuesKeyword Values
			{
				get { return values; }
				set
				{
					if(Origin == null && value == null)
						throw new ArgumentNullException(nameof(value), "Values value can't be null.");
					values = value;
					SetModified();
				}
			}
			private TdFunctionValuesKeyword values;

			public SqlName Name
			{
				get { return name.Value; }
				set { name.SetValue(value, this); }
			}
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
			}
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				name.SetBuilder((IAstBuilder<SqlName>)builder, this);
			}
			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.name);
			}

			private Member<SqlName> name;

			protected override TdAlterFunctionAction BuildImpl()
			{
				if(Origin != null)
					return Origin.Copy(functionActions, values, Option.New(((IBuilder<SqlName>)name.Builder)?.Build() ?? name.Value), CopyTrackerToken);
				try
				{
					return TdEmit.Instance.AlterFunctionAction(functionActions, values, ((IBuilder<SqlName>)name.Builder)?.Build() ?? name.Value, Comments);
				}
				catch(ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}

		}
	}
}
