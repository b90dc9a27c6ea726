using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;


namespace Miberia.T12Data.Sql.Ast
{
	public class TdAlterConstraint: SqlAlterStatement, IT12DataAst, IAst, IVisitable<IAst>, ILocatable, ISqlCodeUnit, IScriptTopLevelElement, ICompound, ISqlReferencingElement, ISqlNamedElement
	{
		public readonly SqlKeyword Alter;

		public readonly SqlKeyword Constraint;

		public readonly SqlName Name;

		public readonly SqlKeyword Aas;

		public readonly Option<TdAlterOption> AlterOption;

		public const string NodeName = "AlterConstraint";

		private static readonly Nil InitToken;

		static TdAlterConstraint()
		{
			InitToken = TdLanguageServices.InitToken;
		}
		[ExcludeFromCodeCoverage()]
		internal TdAlterConstraint(SqlKeyword alter, SqlKeyword constraint, SqlName name, SqlKeyword aas, Option<TdAlterOption> alterOption) :
			this(MemberValidation(alter, constraint, name, aas) ? alter : null, constraint, name, aas, alterOption, 0)
		{
		}
		[ExcludeFromCodeCoverage()]
		static bool MemberValidation(SqlKeyword alter, SqlKeyword constraint, SqlName name, SqlKeyword aas)
		{
			var message = alter is null ? nameof(Alter)
				: constraint is null ? nameof(Constraint)
				: name is null ? nameof(Name)
				: aas is null ? nameof(Aas)
				: null;
			if(message != null)
				throw new ArgumentNullException(message, $"{nameof(TdAlterConstraint)} must not contain null members.");
			return true;
		}
		[ExcludeFromCodeCoverage()]
		protected TdAlterConstraint(SqlKeyword alter, SqlKeyword constraint, SqlName name, SqlKeyword aas, Option<TdAlterOption> alterOption, int __filler) : base(0)
		{
			var ___initToken = InitToken; // Force static constructor
			Alter = alter;
			Constraint = constraint;
			Name = name;
			Aas = aas;
			AlterOption = alterOption;
		}
		[ExcludeFromCodeCoverage()]
		internal TdAlterConstraint(SqlKeyword alter, SqlKeyword constraint, SqlName name, SqlKeyword aas, Option<TdAlterOption> alterOption, ref LocationInfo locationInfo) : 
			this(ref locationInfo, MemberValidation(alter, constraint, name, aas) ? alter : null, constraint, name, aas, alterOption)
		{
		}
		[ExcludeFromCodeCoverage()]
		protected TdAlterConstraint(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword constraint, SqlName name, SqlKeyword aas, Option<TdAlterOption> alterOption) : base(ref locationInfo, false)
		{
			var ___initToken = InitToken; // Force static constructor
			Alter = alter;
			Constraint = constraint;
			Name = name;
			Aas = aas;
			AlterOption = alterOption;
		}
		[ExcludeFromCodeCoverage()]
		protected TdAlterConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			var ___initToken = InitToken; // Force static constructor
		}
		[ExcludeFromCodeCoverage()]
		protected internal TdAlterConstraint(Sequence<PlainAtom> text) : base(text)
		{
			var ___initToken = InitToken; // Force static constructor
		}
		[ExcludeFromCodeCoverage()]
		protected internal TdAlterConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			var ___initToken = InitToken; // Force static constructor
		}
		[ExcludeFromCodeCoverage()]
		protected TdAlterConstraint(PlainAtom node) : base(node)
		{
			var ___initToken = InitToken; // Force static constructor
		}

		[ExcludeFromCodeCoverage()]
		protected override Int32 AstType => TdConstants.AlterConstraint;
		[ExcludeFromCodeCoverage()]
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Alter);
				case 1:
					return slot.Fill(Constraint);
				case 2:
					return slot.Fill(Name);
				case 3:
					return slot.Fill(Aas);
				case 4:
					return AlterOption.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage()]
		protected override Int32 SlotCount => 5;

		[ExcludeFromCodeCoverage()]
		public override LanguageServices Services => TdLanguageServices.Instance;

		[ExcludeFromCodeCoverage()]
		private class NodeFactory : Factory<TdAlterConstraint, TdAlterConstraint.Builder>
		{
			protected override TdAlterConstraint CreateErrorNode(ref LocationInfo location)
			{
				return new TdAlterConstraint(ref location);
			}
			protected override TdAlterConstraint CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdAlterConstraint(text);
			}
			public override Builder CreateBuilder(TdAlterConstraint node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage()]
		public static Factory<TdAlterConstraint, TdAlterConstraint.Builder> Factory => factory ??= new NodeFactory();

		private static NodeFactory factory;

		private const Int64 uniqueKey = 639276723623857657L;

		[ExcludeFromCodeCoverage()]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdAlterConstraint>
		{
			public override Int64 Key => uniqueKey;
			protected override void WriteChildren(TdAlterConstraint node, SerializerContext ctx)
			{
				ctx.Write(node.Alter);
				ctx.Write(node.Constraint);
				ctx.Write(node.Name);
				ctx.Write(node.Aas);
				node.AlterOption.Serialize(ctx);
			}
			protected override TdAlterConstraint CreateObject(SerializerContext ctx)
			{
				return new TdAlterConstraint((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), Option<TdAlterOption>.Read(ctx), 0);
			}
		}

		public String CodeUnitCategory => "CONSTRAINT";

		public override ElementKind GetElementKind()
		{
			return ElementKind.AlterConstraint;
		}

		[ExcludeFromCodeCoverage()]
		public TdAlterConstraint Copy(SqlName name = null, Option<TdAlterOption>? alterOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TdEmit.Instance.CreateAlterConstraint(Alter, Constraint, name ?? Name, Aas, alterOption ?? AlterOption);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateAlterConstraint(ctx.Apply(Alter), ctx.Apply(Constraint), ctx.Apply(Name), ctx.Apply(Aas), ctx.Apply(AlterOption));
		}

		[ExcludeFromCodeCoverage()]
		public class Builder: CompoundBuilder<TdAlterConstraint>
		{
			public Builder(TdAlterConstraint origin = null) : base(origin)
			{
				if(origin != null)
				{
					name.Value = origin.Name;
					if(origin.AlterOption.HasValue)
						alterOption.Value = origin.AlterOption.Value;
				}
			}

			public override Int32 TypeId => TdConstants.AlterConstraint;
			public SqlName Name
			{
				get { return name.Value; }
				set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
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

			public TdAlterOption AlterOption
			{
				get { return alterOption.Value; }
				set { alterOption.SetValue(value, this); }
			}
			public TBuilder GetAlterOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdAlterOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<TdAlterOption, TNode, TBuilder>(factory, ref alterOption);
			}
			public void SetAlterOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdAlterOption
			{
				alterOption.SetBuilder((IAstBuilder<TdAlterOption>)builder, this);
			}
			public MemberProxy<TdAlterOption> GetAlterOptionSlot()
			{
				return CreateMemberProxy<Builder, TdAlterOption>(this, static builder => ref builder.alterOption);
			}
			private Member<TdAlterOption> alterOption;

			protected override TdAlterConstraint BuildImpl()
			{
				if(Origin != null)
					return Origin.Copy(name.GetValue(), Option.New(((IBuilder<TdAlterOption>)alterOption.Builder)?.Build() ?? alterOption.Value), CopyTrackerToken);
				try
				{
					return TdEmit.Instance.AlterConstraint(name.GetValue(), ((IBuilder<TdAlterOption>)alterOption.Builder)?.Build() ?? alterOption.Value, Comments);
				}
				catch(ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}

		}
	}
}
