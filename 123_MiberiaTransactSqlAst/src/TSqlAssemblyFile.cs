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
[NodeGenerationOptions(NodeName="AssemblyFile")]
	public class TSqlAssemblyFile: TSqlCompound
	{
		[PropertyInfo(Category=NodeCategory.Data, LocateOrder=0, Optional=false, Regenerate=RegenerateOption.Yes, Name="Source", InternalName="Source", Locate=false, Private=false, TypeName="SqlExpr", ParameterType="SqlExpr", MemberIndex=true)]
		public readonly Miberia.AnsiSql.AST.SqlExpr Source;
		[PropertyInfo(Category=NodeCategory.Data, LocateOrder=0, Optional=true, Name="Aas", Regenerate=RegenerateOption.Yes, InternalName="Aas", Locate=false, Private=false, TypeName="SqlKeyword", ParameterType="Option<SqlKeyword>")]
		public readonly Option<Miberia.AnsiSql.AST.SqlKeyword> Aas;
		[PropertyInfo(Category=NodeCategory.Data, LocateOrder=0, Optional=true, Name="FileName", Regenerate=RegenerateOption.Yes, InternalName="FileName", Locate=false, Private=false, TypeName="SqlExpr", ParameterType="Option<SqlExpr>")]
		public readonly Option<Miberia.AnsiSql.AST.SqlExpr> FileName;

		public const string NodeName = "AssemblyFile";

		[ExcludeFromCodeCoverage()]
		internal TSqlAssemblyFile(Miberia.AnsiSql.AST.SqlExpr source, Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Option<Miberia.AnsiSql.AST.SqlExpr> fileName): this(MemberValidation(source) ? source : null, aas, fileName, 0)
		{
		}

		[ExcludeFromCodeCoverage()]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr source)
		{
			if (source is null)
			{
				throw new System.ArgumentNullException(source is null ? "Source" :"NULL", "TSqlAssemblyFile must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage()]
		protected TSqlAssemblyFile(Miberia.AnsiSql.AST.SqlExpr source, Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Option<Miberia.AnsiSql.AST.SqlExpr> fileName, int __filler): base(0)
		{
			this.Source = source;
			this.Aas = aas;
			this.FileName = fileName;
		}

		[ExcludeFromCodeCoverage()]
		internal TSqlAssemblyFile(Miberia.AnsiSql.AST.SqlExpr source, Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Option<Miberia.AnsiSql.AST.SqlExpr> fileName, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(source) ? source : null, aas, fileName)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected TSqlAssemblyFile(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr source, Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Option<Miberia.AnsiSql.AST.SqlExpr> fileName): base(ref locationInfo, false)
		{
			this.Source = source;
			this.Aas = aas;
			this.FileName = fileName;
		}

		[ExcludeFromCodeCoverage()]
		protected TSqlAssemblyFile(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected internal TSqlAssemblyFile(Sequence<PlainAtom> text): base(text)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected internal TSqlAssemblyFile(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected TSqlAssemblyFile(PlainAtom node): base(node)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected override int AstType
		{
			get { return TSqlConstants.AssemblyFile;}
		}

		[ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(this.Source);
				case 1:
					return this.Aas.Fill(ref slot);
				case 2:
					return this.FileName.Fill(ref slot);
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
		public static Zenletia.Common.AST.Factory<TSqlAssemblyFile, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory());}
		}

		[ExcludeFromCodeCoverage()]
		public TSqlAssemblyFile Copy(Miberia.AnsiSql.AST.SqlExpr source = null, bool? aas = null, Option<Miberia.AnsiSql.AST.SqlExpr>? fileName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TSqlAssemblyFile copy = TSqlEmit.Instance.CreateAssemblyFile(
				source ?? this.Source,
				aas.HasValue ? (aas.Value ? (Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.SqlKeyword)Miberia.AnsiSql.AST.Keyword.Aas : (Option<Miberia.AnsiSql.AST.SqlKeyword>)Option.Empty) : this.Aas,
				fileName.HasValue ? fileName.Value : this.FileName);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateAssemblyFile(ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(this.Source), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Aas), ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(this.FileName));
		}

		[ExcludeFromCodeCoverage()]
		private class NodeFactory: Zenletia.Common.AST.Factory<TSqlAssemblyFile, Builder>
		{
			protected override TSqlAssemblyFile CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlAssemblyFile(ref location);
			}

			protected override TSqlAssemblyFile CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlAssemblyFile(text);
			}

			public override Builder CreateBuilder(TSqlAssemblyFile node)
			{
				return new Builder(node);
			}

		}

		[ExcludeFromCodeCoverage()]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		[GeneratedCodeAttribute("SerializerGenerator", "v2.2.7.0")]
		internal class Serializer: CompoundSerializer<TSqlAssemblyFile>
		{
			[ExcludeFromCodeCoverage()]
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TSqlAssemblyFile node, SerializerContext ctx)
			{
				ctx.Write(node.Source);
				node.Aas.Serialize(ctx);
				node.FileName.Serialize(ctx);
			}

			protected override TSqlAssemblyFile CreateObject(SerializerContext ctx)
			{
				return new TSqlAssemblyFile(((Miberia.AnsiSql.AST.SqlExpr)ctx.Read()), 
				Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), 
				Option<Miberia.AnsiSql.AST.SqlExpr>.Read(ctx), 0);
			}
		}

		private const long uniqueKey = 639311132972086814;

		[ExcludeFromCodeCoverage()]
		[GeneratedCodeAttribute("BuilderGenerator", "v2.2.2.0")]
		public class Builder: CompoundBuilder<TSqlAssemblyFile>
		{
			[PropertyInfo(Category=NodeCategory.Data, LocateOrder=0, Optional=false)]
			private Member<Miberia.AnsiSql.AST.SqlExpr> source;
			[PropertyInfo(Category=NodeCategory.Data, LocateOrder=0, Optional=true)]
			private bool? aas;
			[PropertyInfo(Category=NodeCategory.Data, LocateOrder=0, Optional=true)]
			private Member<Miberia.AnsiSql.AST.SqlExpr> fileName;

			public Builder(TSqlAssemblyFile origin = null): base(origin)
			{
				if (origin is not null)
				{
					this.source.Value = origin.Source;
					if (origin.Aas.HasValue)
					{
						this.aas = origin.Aas.HasValue;
					}
					if (origin.FileName.HasValue)
					{
						this.fileName.Value = origin.FileName.Value;
					}
				}
			}

			[ExcludeFromCodeCoverage()]
			public override int TypeId
			{
				get { return TSqlConstants.AssemblyFile;}
			}

			[PropertyInfo(Category=NodeCategory.Builder, Private=false)]
			public Miberia.AnsiSql.AST.SqlExpr Source
			{
				get { return source.Value; }
				set { this.source.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Source value can't be null."), this); }
			}

			public TBuilder GetSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: Miberia.AnsiSql.AST.SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.source);
			}

			public void SetSourceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Miberia.AnsiSql.AST.SqlExpr
			{
				this.source.SetBuilder(builder, this);
			}

			public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetSourceSlot()
			{
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, (MemberAccessor<Miberia.AnsiSql.AST.SqlExpr, Builder>)(b => ref b.source));
			}

			[PropertyInfo(Category=NodeCategory.Builder, Private=false)]
			public bool? Aas
			{
				get { return this.aas; }
				set 
				{
					this.aas = value;
					this.SetModified();
				}
			}

			[PropertyInfo(Category=NodeCategory.Builder, Private=false)]
			public Miberia.AnsiSql.AST.SqlExpr FileName
			{
				get { return this.fileName.Value; }
				set { this.fileName.SetValue(value, this); }
			}

			public TBuilder GetFileNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: Miberia.AnsiSql.AST.SqlExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.fileName);
			}

			public void SetFileNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Miberia.AnsiSql.AST.SqlExpr
			{
				this.fileName.SetBuilder(builder, this);
			}

			public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetFileNameSlot()
			{
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, (MemberAccessor<Miberia.AnsiSql.AST.SqlExpr, Builder>)(b => ref b.fileName));
			}


			protected override TSqlAssemblyFile BuildImpl()
			{
				if (this.Origin is not null)
				{
					return this.Origin.Copy(this.source.GetValue(), this.aas, this.fileName.GetValue(Option.New), CopyTrackerToken);
				}
				try
				{
					return 
					TSqlEmit.Instance.AssemblyFile(source: this.source.GetValue(), aas: this.aas, fileName: this.fileName.GetValue(), comments: this.Comments);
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
