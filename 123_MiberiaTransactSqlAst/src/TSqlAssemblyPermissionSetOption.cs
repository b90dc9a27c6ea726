using System;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Transact.Sql.Ast
{
	#pragma warning disable CS8305
#nullable enable
[ExcludeFromCodeCoverage()]
[NodeGenerationOptions(UserDefinedCase="AssemblyPermissionSetOption", NodeName="AssemblyPermissionSetOption")]
	public class TSqlAssemblyPermissionSetOption: TSqlCompound, ITSqlAssemblyOption
	{
		[PropertyInfo(Category=NodeCategory.Data, LocateOrder=0, Optional=false, Regenerate=RegenerateOption.Yes, Name="Permission_Set", InternalName="Permission_Set", Locate=false, Private=false, TypeName="TSqlKeyword", ParameterType="TSqlKeyword")]
		public readonly TSqlKeyword Permission_Set;
		[PropertyInfo(Category=NodeCategory.Data, LocateOrder=0, Optional=false, Name="Equal", Regenerate=RegenerateOption.Yes, InternalName="Equal", Locate=false, Private=false, TypeName="SqlOperator", ParameterType="SqlOperator")]
		public readonly Miberia.AnsiSql.AST.SqlOperator Equal;
		[PropertyInfo(Category=NodeCategory.Data, LocateOrder=0, Optional=false, Regenerate=RegenerateOption.Yes, Name="Level", InternalName="Level", Locate=false, Private=false, TypeName="SqlName", ParameterType="SqlName")]
		public readonly Miberia.AnsiSql.AST.SqlName Level;

		public const string NodeName = "AssemblyPermissionSetOption";

		[ExcludeFromCodeCoverage()]
		internal TSqlAssemblyPermissionSetOption(TSqlKeyword permission_Set, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlName level): this(MemberValidation(permission_Set, equal, level) ? permission_Set : null, equal, level, 0)
		{
		}

		[ExcludeFromCodeCoverage()]
		private static bool MemberValidation(TSqlKeyword permission_Set, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlName level)
		{
			if (permission_Set is null || equal is null || level is null)
			{
				throw new System.ArgumentNullException(permission_Set is null ? "Permission_Set" : equal is null ? "Equal" :  level is null ? "Level" :"NULL", "TSqlAssemblyPermissionSetOption must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage()]
		protected TSqlAssemblyPermissionSetOption(TSqlKeyword permission_Set, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlName level, int __filler): base(0)
		{
			this.Permission_Set = permission_Set;
			this.Equal = equal;
			this.Level = level;
		}

		[ExcludeFromCodeCoverage()]
		internal TSqlAssemblyPermissionSetOption(TSqlKeyword permission_Set, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlName level, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(permission_Set, equal, level) ? permission_Set : null, equal, level)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected TSqlAssemblyPermissionSetOption(ref LocationInfo locationInfo, TSqlKeyword permission_Set, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlName level): base(ref locationInfo, false)
		{
			this.Permission_Set = permission_Set;
			this.Equal = equal;
			this.Level = level;
		}

		[ExcludeFromCodeCoverage()]
		protected TSqlAssemblyPermissionSetOption(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected internal TSqlAssemblyPermissionSetOption(Sequence<PlainAtom> text): base(text)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected internal TSqlAssemblyPermissionSetOption(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected TSqlAssemblyPermissionSetOption(PlainAtom node): base(node)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected override int AstType
		{
			get { return TSqlConstants.AssemblyPermissionSetOption;}
		}

		[ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(this.Permission_Set);
				case 1:
					return slot.Fill(this.Equal);
				case 2:
					return slot.Fill(this.Level);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage()]
		protected override int SlotCount
		{
			get { return 3; }
		}

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage()]
		public static Zenletia.Common.AST.Factory<TSqlAssemblyPermissionSetOption, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory());}
		}

		[ExcludeFromCodeCoverage()]
		public TSqlAssemblyPermissionSetOption Copy(Miberia.AnsiSql.AST.SqlName level = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TSqlAssemblyPermissionSetOption copy = TSqlEmit.Instance.CreateAssemblyPermissionSetOption(this.Permission_Set, this.Equal, level ?? this.Level);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateAssemblyPermissionSetOption(ctx.Apply<TSqlKeyword>(this.Permission_Set), ctx.Apply<Miberia.AnsiSql.AST.SqlOperator>(this.Equal), ctx.Apply<Miberia.AnsiSql.AST.SqlName>(this.Level));
		}

		[ExcludeFromCodeCoverage()]
		private class NodeFactory: Zenletia.Common.AST.Factory<TSqlAssemblyPermissionSetOption, Builder>
		{
			protected override TSqlAssemblyPermissionSetOption CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlAssemblyPermissionSetOption(ref location);
			}

			protected override TSqlAssemblyPermissionSetOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlAssemblyPermissionSetOption(text);
			}

			public override Builder CreateBuilder(TSqlAssemblyPermissionSetOption node)
			{
				return new Builder(node);
			}

		}

		[ExcludeFromCodeCoverage()]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		[GeneratedCodeAttribute("SerializerGenerator", "v2.2.7.0")]
		internal class Serializer: CompoundSerializer<TSqlAssemblyPermissionSetOption>
		{
			[ExcludeFromCodeCoverage()]
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TSqlAssemblyPermissionSetOption node, SerializerContext ctx)
			{
				ctx.Write(node.Permission_Set);
				ctx.Write(node.Equal);
				ctx.Write(node.Level);
			}

			protected override TSqlAssemblyPermissionSetOption CreateObject(SerializerContext ctx)
			{
				return new TSqlAssemblyPermissionSetOption(((TSqlKeyword)ctx.Read()), ((Miberia.AnsiSql.AST.SqlOperator)ctx.Read()), ((Miberia.AnsiSql.AST.SqlName)ctx.Read()), 0);
			}
		}

		private const long uniqueKey = 639311132972088087;

		[ExcludeFromCodeCoverage()]
		[GeneratedCodeAttribute("BuilderGenerator", "v2.2.2.0")]
		public class Builder: CompoundBuilder<TSqlAssemblyPermissionSetOption>
		{
			[PropertyInfo(Category=NodeCategory.Data, LocateOrder=0, Optional=false)]
			private Member<Miberia.AnsiSql.AST.SqlName> level;

			public Builder(TSqlAssemblyPermissionSetOption origin = null): base(origin)
			{
				if (origin is not null)
				{
					this.level.Value = origin.Level;
				}
			}

			[ExcludeFromCodeCoverage()]
			public override int TypeId
			{
				get { return TSqlConstants.AssemblyPermissionSetOption;}
			}

			[PropertyInfo(Category=NodeCategory.Builder, Private=false)]
			public Miberia.AnsiSql.AST.SqlName Level
			{
				get { return level.Value; }
				set { this.level.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Level value can't be null."), this); }
			}

			public TBuilder GetLevelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: Miberia.AnsiSql.AST.SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.level);
			}

			public void SetLevelBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Miberia.AnsiSql.AST.SqlName
			{
				this.level.SetBuilder(builder, this);
			}

			public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetLevelSlot()
			{
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, (MemberAccessor<Miberia.AnsiSql.AST.SqlName, Builder>)(b => ref b.level));
			}


			protected override TSqlAssemblyPermissionSetOption BuildImpl()
			{
				if (this.Origin is not null)
				{
					return this.Origin.Copy(this.level.GetValue(), CopyTrackerToken);
				}
				try
				{
					return 
					TSqlEmit.Instance.AssemblyPermissionSetOption(level: this.level.GetValue(), comments: this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
#nullable restore
	#pragma warning restore CS8305
}
