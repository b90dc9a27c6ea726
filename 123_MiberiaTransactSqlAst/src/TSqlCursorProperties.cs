using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.Testbed.Contracts;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Transact.Sql.Ast;

#region generated. Do not edit

namespace Miberia.Transact.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	public class TSqlCursorProperties : SqlCursorProperties
	{
		public readonly Option<TSqlKeyword> Type_Warning;

		public const string NodeName = "CursorProperties";

		private static readonly new Nil InitToken = TSqlLanguageServices.InitToken;

		private const long uniqueKey = 639276723842475054L;

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword cursor, Sequence<SqlCursorOption> cursorOptions)
		{
			string propertyName =
				cursor is null ? "Cursor" :
				cursorOptions is null ? "CursorOptions" :
				null;
			if (propertyName is not null)
			{
				throw new ArgumentNullException(propertyName, $"{nameof(TSqlCursorProperties)} must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlCursorProperties(Option<SqlCursorSensitivity> sensitivity, Option<SqlCursorScrollability> scrollability, SqlKeyword cursor, Sequence<SqlCursorOption> cursorOptions, Option<TSqlKeyword> type_Warning) : this(MemberValidation(cursor, cursorOptions) ? sensitivity : default, scrollability, cursor, cursorOptions, type_Warning, 0) { }

		[ExcludeFromCodeCoverage]
		internal TSqlCursorProperties(Option<SqlCursorSensitivity> sensitivity, Option<SqlCursorScrollability> scrollability, SqlKeyword cursor, Sequence<SqlCursorOption> cursorOptions, Option<TSqlKeyword> type_Warning, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cursor, cursorOptions) ? sensitivity : default, scrollability, cursor, cursorOptions, type_Warning) { }

		[ExcludeFromCodeCoverage]
		protected TSqlCursorProperties(Option<SqlCursorSensitivity> sensitivity, Option<SqlCursorScrollability> scrollability, SqlKeyword cursor, Sequence<SqlCursorOption> cursorOptions, Option<TSqlKeyword> type_Warning, int __filler) : base(sensitivity, scrollability, cursor, cursorOptions, 0)
        {
			_ = InitToken;
			Type_Warning = type_Warning;
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlCursorProperties(ref LocationInfo locationInfo, Option<SqlCursorSensitivity> sensitivity, Option<SqlCursorScrollability> scrollability, SqlKeyword cursor, Sequence<SqlCursorOption> cursorOptions, Option<TSqlKeyword> type_Warning) : base(ref locationInfo, sensitivity, scrollability, cursor, cursorOptions)
        {
			_ = InitToken;
			Type_Warning = type_Warning;
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlCursorProperties(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
        }
		
		[ExcludeFromCodeCoverage]
		protected internal TSqlCursorProperties(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
        }
		
		[ExcludeFromCodeCoverage]
		protected internal TSqlCursorProperties(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlCursorProperties(PlainAtom node) : base(node)
		{
			_ = InitToken;
        }
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.CursorProperties; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => Sensitivity.Fill(ref slot),
				1 => Scrollability.Fill(ref slot),
				2 => slot.Fill(Cursor),
				3 => CursorOptions.Fill(ref slot),
				4 => Type_Warning.Fill(ref slot),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlCursorProperties, Builder> Factory => factory ?? (factory = new NodeFactory());
		
		[ExcludeFromCodeCoverage]
		public TSqlCursorProperties Copy(Option<SqlCursorSensitivity>? sensitivity = null,Option<SqlCursorScrollability>? scrollability = null,Sequence<SqlCursorOption> cursorOptions = null,bool? type_Warning = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
			var result = TSqlEmit.Instance.CreateCursorProperties(sensitivity ?? Sensitivity,scrollability ?? Scrollability,Cursor,cursorOptions ?? CursorOptions,type_Warning.HasValue ? (type_Warning.Value ? Keyword.Type_Warning : Option.Empty) : Type_Warning);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateCursorProperties(ctx.Apply(Sensitivity),ctx.Apply(Scrollability),ctx.Apply(Cursor),ctx.Apply(CursorOptions),ctx.Apply(Type_Warning));
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TSqlCursorProperties, Builder>
		{
			protected override TSqlCursorProperties CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlCursorProperties(ref location);
			}

			protected override TSqlCursorProperties CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlCursorProperties(text);
			}

			public override Builder CreateBuilder(TSqlCursorProperties node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlCursorProperties>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TSqlCursorProperties node, SerializerContext ctx)
			{
				node.Sensitivity.Serialize(ctx);
				node.Scrollability.Serialize(ctx);
				ctx.Write(node.Cursor);
				node.CursorOptions.Serialize(ctx);
				node.Type_Warning.Serialize(ctx);
			}
			
			protected override TSqlCursorProperties CreateObject(SerializerContext ctx)
			{
				return new TSqlCursorProperties(Option< SqlCursorSensitivity >.Read(ctx),Option< SqlCursorScrollability >.Read(ctx),(SqlKeyword)ctx.Read(),Sequence< SqlCursorOption >.Read(ctx),Option< TSqlKeyword >.Read(ctx),0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TSqlCursorProperties>
		{
			private Member<SqlCursorSensitivity> sensitivity;

			private Member<SqlCursorScrollability> scrollability;

			private Sequence<SqlCursorOption> cursorOptions;

			private SequenceBuilder<SqlCursorOption> cursorOptionsBuilder;
			
			private bool? type_Warning;
			
			public Builder(TSqlCursorProperties origin = null) : base(origin)
			{
				if(origin is not null)
				{
					if(origin.Sensitivity.HasValue) { sensitivity.Value = origin.Sensitivity.Value; };
					if(origin.Scrollability.HasValue) { scrollability.Value = origin.Scrollability.Value; };
					cursorOptions = origin.CursorOptions;
	
					if(origin.Type_Warning.HasValue) { type_Warning = new System.Nullable<bool>(origin.Type_Warning.HasValue); }
				}
			}
			
			public override int TypeId
			{
				get{ return TSqlConstants.CursorProperties; }
			}
			 
			public SqlCursorSensitivity Sensitivity
			{
				get { return sensitivity.Value; }

				set { sensitivity.SetValue(value, this); }
			}

			public TBuilder GetSensitivityBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlCursorSensitivity
			{
				return GetBuilder(factory, ref sensitivity);
			}

			public void SetSensitivityBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCursorSensitivity
			{
				sensitivity.SetBuilder(builder, this);
			}

			public MemberProxy<SqlCursorSensitivity> GetSensitivitySlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.sensitivity);
			}

			public SqlCursorScrollability Scrollability
			{
				get { return scrollability.Value; }

				set { scrollability.SetValue(value, this); }
			}

			public TBuilder GetScrollabilityBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlCursorScrollability
			{
				return GetBuilder(factory, ref scrollability);
			}

			public void SetScrollabilityBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCursorScrollability
			{
				scrollability.SetBuilder(builder, this);
			}

			public MemberProxy<SqlCursorScrollability> GetScrollabilitySlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.scrollability);
			}
			 
			public SequenceBuilder<SqlCursorOption> CursorOptionsBuilder
			{
				get
				{
					return cursorOptionsBuilder ?? (cursorOptionsBuilder = CreateSequenceBuilder(cursorOptions));
				}
			}
			
			public Sequence<SqlCursorOption> CursorOptions
			{
				get{ return cursorOptions; }
				set
				{
					cursorOptions = value;
				SetModified();
				cursorOptionsBuilder = null;
				}
			}
			
			public bool? Type_Warning
			{
				get { return type_Warning; }

				set
				{
					type_Warning = value;
					SetModified();
				}
			}
			
			protected override TSqlCursorProperties BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(Option.New< SqlCursorSensitivity >( sensitivity.Builder?.Build() ?? sensitivity.Value ),Option.New< SqlCursorScrollability >( scrollability.Builder?.Build() ?? scrollability.Value ),cursorOptionsBuilder?.Build() ?? cursorOptions,type_Warning,CopyTrackerToken);
				}
				try
				{
					return
						TSqlEmit.Instance.CursorProperties(sensitivity.Builder?.Build() ?? sensitivity.Value,scrollability.Builder?.Build() ?? scrollability.Value,cursorOptionsBuilder?.Build() ?? cursorOptions,type_Warning,Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}

		}
	}
}
#endregion
