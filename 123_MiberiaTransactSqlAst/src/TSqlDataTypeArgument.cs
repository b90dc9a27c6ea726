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
	public class TSqlDataTypeArgument : SqlArgumentBase, ITSqlAst, ISqlDataTypeArgument
	{
		public readonly SqlDataType DataType;

		public const string NodeName = "DataTypeArgument";

		private static readonly new Nil InitToken = TSqlLanguageServices.InitToken;

		private const long uniqueKey = 639276723842476861L;

		protected override Precedence Precedence => Precedence.Atomic;

		public SqlDataType GetDataType()
		{
			return DataType;
		}
		[ExcludeFromCodeCoverage]
		internal TSqlDataTypeArgument(SqlDataType dataType) : this(MemberValidation(dataType) ? dataType : null, 0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlDataType dataType)
		{
			string propertyName =
				dataType is null ? "DataType" :
				null;
			if (propertyName is not null)
			{
				throw new ArgumentNullException(propertyName, $"{nameof(TSqlDataTypeArgument)} must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlDataTypeArgument(SqlDataType dataType, int __filler) : base(0)
		{
			_ = InitToken;
			DataType = dataType;
		}
		[ExcludeFromCodeCoverage]
		internal TSqlDataTypeArgument(SqlDataType dataType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dataType) ? dataType : null)
		{
		}

		
		[ExcludeFromCodeCoverage]
		protected TSqlDataTypeArgument(ref LocationInfo locationInfo, SqlDataType dataType) : base(ref locationInfo, false)
		{
			_ = InitToken;
			DataType = dataType;
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlDataTypeArgument(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
        }
		
		[ExcludeFromCodeCoverage]
		protected internal TSqlDataTypeArgument(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
        }
		
		[ExcludeFromCodeCoverage]
		protected internal TSqlDataTypeArgument(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected TSqlDataTypeArgument(PlainAtom node) : base(node)
		{
			_ = InitToken;
        }
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TSqlConstants.DataTypeArgument; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => slot.Fill(DataType),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlDataTypeArgument, Builder> Factory => factory ?? (factory = new NodeFactory());
		
		[ExcludeFromCodeCoverage]
		public TSqlDataTypeArgument Copy(SqlDataType dataType = null,ICopyTrackerTokenSource trackerTokenSource = null)
        {
			var result = TSqlEmit.Instance.CreateDataTypeArgument(dataType ?? DataType);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TSqlEmit.Instance.CreateDataTypeArgument(ctx.Apply(DataType));
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TSqlDataTypeArgument, Builder>
		{
			protected override TSqlDataTypeArgument CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlDataTypeArgument(ref location);
			}

			protected override TSqlDataTypeArgument CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlDataTypeArgument(text);
			}

			public override Builder CreateBuilder(TSqlDataTypeArgument node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlDataTypeArgument>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			protected override void WriteChildren(TSqlDataTypeArgument node, SerializerContext ctx)
			{
				ctx.Write(node.DataType);
			}
			
			protected override TSqlDataTypeArgument CreateObject(SerializerContext ctx)
			{
				return new TSqlDataTypeArgument((SqlDataType)ctx.Read(),0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlDataTypeArgument>
		{
			private Member<SqlDataType> dataType;
			
			public Builder(TSqlDataTypeArgument origin = null) : base(origin)
			{
				if(origin is not null)
				{
					dataType.Value = origin.DataType;
				}
			}
			
			public override int TypeId
			{
				get{ return TSqlConstants.DataTypeArgument; }
			}
			
			public SqlDataType DataType
			{
				get { return dataType.Value; }
				set {dataType.SetValue(value ?? throw new ArgumentNullException("value", $"{nameof(DataType)} value can't be null."), this); }
			}

			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : SqlDataType
			{
				return GetBuilder(factory, ref dataType);
			}

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
			{
				dataType.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDataType> GetDataTypeSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.dataType);
			}
			
			protected override TSqlDataTypeArgument BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(dataType.GetValue(),CopyTrackerToken);
				}
				try
				{
					return
						TSqlEmit.Instance.DataTypeArgument(dataType.GetValue());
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
