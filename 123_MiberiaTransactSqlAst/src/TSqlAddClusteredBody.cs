/*
 * Models a clustered add-index body as a syntax-tree node with two required keywords (Clustered,
 * Columnstore) and two optional children (Delay, FileGroupDefault). The internal constructors
 * validate the keywords and then hand off to protected constructors that only assign fields. The
 * other constructors build error or text-only nodes. GetSlot, the Serializer and Replace all visit
 * the children in the same order: Clustered, Columnstore, Delay, FileGroupDefault. Because the
 * fields are readonly, Copy and Replace produce new nodes through TSqlEmit.Instance. Builder keeps
 * editable copies of the optional members, and BuildImpl either copies its origin or emits a fresh
 * node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
	public class TSqlAddClusteredBody : TSqlAddIndexBody
	{
		public readonly TSqlKeyword Clustered;

		public readonly TSqlKeyword Columnstore;

		public readonly Option<TSqlWithIndexOption> Delay;

		public readonly Option<TSqlOnFileGroupDefault> FileGroupDefault;

		public const string NodeName = "AddClusteredBody";

		private static NodeFactory factory;

		private const long uniqueKey = 639276723842018760L;

		[ExcludeFromCodeCoverage]
		internal TSqlAddClusteredBody(TSqlKeyword clustered, TSqlKeyword columnstore, Option<TSqlWithIndexOption> delay, Option<TSqlOnFileGroupDefault> fileGroupDefault)
			: this(MemberValidation(clustered, columnstore) ? clustered : null, columnstore, delay, fileGroupDefault, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TSqlKeyword clustered, TSqlKeyword columnstore)
		{
			// Clustered is checked first, so when both keywords are null the exception names
			// "Clustered".
			string p;
			if (clustered is null)
			{
				p = "Clustered";
			}
			else if (columnstore is null)
			{
				p = "Columnstore";
			}
			else
			{
				p = null;
			}
			if (p != null)
			{
				throw new ArgumentNullException(p, "TSqlAddClusteredBody must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlAddClusteredBody(TSqlKeyword clustered, TSqlKeyword columnstore, Option<TSqlWithIndexOption> delay, Option<TSqlOnFileGroupDefault> fileGroupDefault, int __filler)
			: base(0)
		{
			Clustered = clustered;
			Columnstore = columnstore;
			Delay = delay;
			FileGroupDefault = fileGroupDefault;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlAddClusteredBody(TSqlKeyword clustered, TSqlKeyword columnstore, Option<TSqlWithIndexOption> delay, Option<TSqlOnFileGroupDefault> fileGroupDefault, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(clustered, columnstore) ? clustered : null, columnstore, delay, fileGroupDefault)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlAddClusteredBody(ref LocationInfo locationInfo, TSqlKeyword clustered, TSqlKeyword columnstore, Option<TSqlWithIndexOption> delay, Option<TSqlOnFileGroupDefault> fileGroupDefault)
			: base(ref locationInfo, isError: false)
		{
			Clustered = clustered;
			Columnstore = columnstore;
			Delay = delay;
			FileGroupDefault = fileGroupDefault;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlAddClusteredBody(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlAddClusteredBody(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlAddClusteredBody(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlAddClusteredBody(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => TSqlConstants.AddClusteredBody;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Indices 0 to 3 must match SlotCount; any other index throws ArgumentException rather
			// than returning an empty slot.
			return index switch
			{
				0 => slot.Fill(Clustered), 
				1 => slot.Fill(Columnstore), 
				2 => Delay.Fill(ref slot), 
				3 => FileGroupDefault.Fill(ref slot), 
				_ => throw new ArgumentException("Index out of bounds"), 
			};
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlAddClusteredBody, Builder> Factory => factory ?? (factory = new NodeFactory());

		[ExcludeFromCodeCoverage]
		public TSqlAddClusteredBody Copy(Option<TSqlWithIndexOption>? delay = null, Option<TSqlOnFileGroupDefault>? fileGroupDefault = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current member, and a supplied Option replaces it. For
			// example, Copy(fileGroupDefault: x) keeps this node's Delay and uses x. Clustered and
			// Columnstore are always carried over unchanged.
			TSqlAddClusteredBody tSqlAddClusteredBody = TSqlEmit.Instance.CreateAddClusteredBody(Clustered, Columnstore, delay.HasValue ? delay.Value : Delay, fileGroupDefault.HasValue ? fileGroupDefault.Value : FileGroupDefault);
			TrackCopy(tSqlAddClusteredBody, trackerTokenSource);
			return tSqlAddClusteredBody;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, including both keywords, goes through the replacer context, so the
			// result may differ in any slot.
			return TSqlEmit.Instance.CreateAddClusteredBody(ctx.Apply(Clustered), ctx.Apply(Columnstore), ctx.Apply(Delay), ctx.Apply(FileGroupDefault));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlAddClusteredBody, Builder>
		{
			protected override TSqlAddClusteredBody CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlAddClusteredBody(ref location);
			}

			protected override TSqlAddClusteredBody CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlAddClusteredBody(text);
			}

			public override Builder CreateBuilder(TSqlAddClusteredBody node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlAddClusteredBody>
		{
			/// <summary>
			/// The serializer reports the class's constant uniqueKey as its key.
			/// </summary>
			public override long Key => uniqueKey;

			protected override void WriteChildren(TSqlAddClusteredBody node, SerializerContext ctx)
			{
				// Write order has to match the read order in CreateObject, because values are read
				// back by position.
				ctx.Write(node.Clustered);
				ctx.Write(node.Columnstore);
				node.Delay.Serialize(ctx);
				node.FileGroupDefault.Serialize(ctx);
			}

			protected override TSqlAddClusteredBody CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the two ctx.Read calls fill Clustered
				// and then Columnstore, matching the write order.
				return new TSqlAddClusteredBody((TSqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), Option<TSqlWithIndexOption>.Read(ctx), Option<TSqlOnFileGroupDefault>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlAddClusteredBody>
		{
			private Member<TSqlWithIndexOption> delay;

			private Member<TSqlOnFileGroupDefault> fileGroupDefault;

			public Builder(TSqlAddClusteredBody origin = null)
				: base(origin)
			{
				// Only the optional members are copied into the builder; the keywords have no
				// builder members and are taken from Origin in BuildImpl.
				if (origin is not null)
				{
					if (origin.Delay.HasValue)
					{
						delay.Value = origin.Delay.Value;
					}
					if (origin.FileGroupDefault.HasValue)
					{
						fileGroupDefault.Value = origin.FileGroupDefault.Value;
					}
				}
			}

			public override int TypeId => TSqlConstants.AddClusteredBody;

			public TSqlWithIndexOption Delay
			{
				get
				{
					return delay.Value;
				}
				set
				{
					delay.SetValue(value, this);
				}
			}

			public TBuilder GetDelayBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlWithIndexOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref delay);
			}

			public TSqlWithIndexOption.Builder GetDelayBuilder()
			{
				return GetDelayBuilder(TSqlWithIndexOption.Factory);
			}

			public void SetDelayBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlWithIndexOption
			{
				delay.SetBuilder(builder, this);
			}

			public MemberProxy<TSqlWithIndexOption> GetDelaySlot()
			{
				// The ref-returning lambda lets the proxy read and write the builder's delay field
				// in place instead of working on a copy.
				return CreateMemberProxy<Builder, TSqlWithIndexOption>(this, (Builder builder) => ref builder.delay);
			}

			public TSqlOnFileGroupDefault FileGroupDefault
			{
				get
				{
					return fileGroupDefault.Value;
				}
				set
				{
					fileGroupDefault.SetValue(value, this);
				}
			}

			public TBuilder GetFileGroupDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlOnFileGroupDefault where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref fileGroupDefault);
			}

			public void SetFileGroupDefaultBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlOnFileGroupDefault
			{
				fileGroupDefault.SetBuilder(builder, this);
			}

			public MemberProxy<TSqlOnFileGroupDefault> GetFileGroupDefaultSlot()
			{
				return CreateMemberProxy<Builder, TSqlOnFileGroupDefault>(this, (Builder builder) => ref builder.fileGroupDefault);
			}

			protected override TSqlAddClusteredBody BuildImpl()
			{
				if (base.Origin is not null)
				{
					// For each optional member, a nested builder takes precedence over a directly
					// set value. Copy keeps the origin's keywords and records the copy with the
					// builder's tracker token.
					return base.Origin.Copy(Option.New(delay.Builder?.Build() ?? delay.Value), Option.New(fileGroupDefault.Builder?.Build() ?? fileGroupDefault.Value), base.CopyTrackerToken);
				}
				try
				{
					// Without an origin, only the optional members and comments are passed to
					// TSqlEmit. A resulting ArgumentNullException is converted into the builder's
					// missing-member exception.
					return TSqlEmit.Instance.AddClusteredBody(delay.Builder?.Build() ?? delay.Value, fileGroupDefault.Builder?.Build() ?? fileGroupDefault.Value, base.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
