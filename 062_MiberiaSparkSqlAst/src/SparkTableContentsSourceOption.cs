/*
 * Defines an immutable syntax-tree node that wraps a single required table contents source and
 * serves as a create-table option. Public constructors throw if the source is null, while
 * protected ones store it without checks for deserialization. The node has one slot, writes that
 * child to a stream and reads it back. It is rebuilt through Copy, Replace or the nested Builder,
 * which either copies an origin node or builds a new one through SparkEmit.
 */
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Spark.Sql.Ast 
{
	/// <summary>Implementation of a SparkTableContentsSourceOption AST Node</summary>                        
	public class SparkTableContentsSourceOption : SparkCompound, ISqlCreateTableOption
	{
		/// <summary>Node name</summary>
		public const string NodeName = "TableContentsSourceOption";

		/// <summary>Field member</summary>
		public readonly SqlTableContentsSource Value;
		/// <summary>Factory instance</summary>
		private static NodeFactory factory;
		/// <summary>Serialization key</summary>
		private const long uniqueKey = 639276723765229588L;

		/// <summary>MemberValidation</summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlTableContentsSource value)
		{
			// With a single member, the only possible name to report is "Value".
			string parameterName = value == null ? "Value" : null;
			if (parameterName != null)
			    throw new ArgumentNullException(parameterName, "SparkTableContentsSourceOption must not contain null members.");
			// The boolean result lets the constructor initializers below call this check inline;
			// it throws rather than ever returning false.
			return true;
		}
		
		/// <summary>Constructor</summary>
		[ExcludeFromCodeCoverage]
		internal SparkTableContentsSourceOption(SqlTableContentsSource value) : this(MemberValidation(value) ? value : null, 0)
		{
		}
		
		/// <summary>Constructor</summary>
		[ExcludeFromCodeCoverage]
		protected SparkTableContentsSourceOption(SqlTableContentsSource value,
		    int __filler) : base(0)
		{		
// This overload runs no validation and gives no location; the serializer uses it when rebuilding a
// node from stored data.
Value = value;
		}
		/// <summary>Constructor</summary>
		[ExcludeFromCodeCoverage]
		internal SparkTableContentsSourceOption(SqlTableContentsSource value, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(value) ? value : null)
		{
		}
		/// <summary>Constructor</summary>
		[ExcludeFromCodeCoverage]
		protected SparkTableContentsSourceOption(ref LocationInfo locationInfo,
			SqlTableContentsSource value) : base(ref locationInfo, false)
		{		
Value = value;
		}
		/// <summary>Error constructor</summary>
		[ExcludeFromCodeCoverage]
		protected SparkTableContentsSourceOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		/// <summary>Text constructor</summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkTableContentsSourceOption(Sequence<PlainAtom> text) : base(text)
		{
		}
		/// <summary>Error constructor</summary>
		[ExcludeFromCodeCoverage]
		protected internal SparkTableContentsSourceOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		/// <summary>Representative constructor</summary>
		[ExcludeFromCodeCoverage]
		protected SparkTableContentsSourceOption(PlainAtom node) : base(node)
		{
		}
		
		/// <summary>Concrete type of the Node</summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SparkConstants.TableContentsSourceOption; }
		}
		/// <summary>Children count</summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// Must match GetSlot, which answers only index 0.
			get { return 1; }
		}
		/// <summary>Gets a member by its index</summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Value);
			}
			// Every index other than 0 throws here.
			throw new ArgumentException("Index out of bounds");
		}
		
		/// <summary>Public factory access</summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<SparkTableContentsSourceOption, Builder> Factory
		{
			get 
			{
 				// The factory is created on first access and reused from the static field
 				// afterwards.
 				return factory ?? (factory = new NodeFactory()); 
			}
		}
		
		/// <summary>Copy method</summary>
		[ExcludeFromCodeCoverage]
		public SparkTableContentsSourceOption Copy(
			SqlTableContentsSource value = null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Passing null, the default, keeps the current source, so Copy() with no arguments
			// rebuilds an equal node and records the copy.
			SparkTableContentsSourceOption node = SparkEmit.Instance.CreateTableContentsSourceOption(
				value ?? Value);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		
		/// <summary>Replace child method</summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// The single child is passed through the replacer context, and a fresh node is built
			// around the result.
			return SparkEmit.Instance.CreateTableContentsSourceOption(
				ctx.Apply(Value));
		}

		/// <summary>Node factory</summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkTableContentsSourceOption, Builder> 
		{
			protected override SparkTableContentsSourceOption CreateErrorNode(ref LocationInfo location) 
			{
				return new SparkTableContentsSourceOption(ref location);
			}
			protected override SparkTableContentsSourceOption CreateErrorNode(Sequence<PlainAtom> text) 
			{
				return new SparkTableContentsSourceOption(text);
			}
			public override Builder CreateBuilder(SparkTableContentsSourceOption node) 
			{
				return new Builder(node);
			}
		}

		/// <summary>Serializer</summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SparkTableContentsSourceOption>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SparkTableContentsSourceOption node, SerializerContext ctx)
			{
				// The single child is written here, and CreateObject reads it back the same way.
				ctx.Write(node.Value);
			}
			protected override SparkTableContentsSourceOption CreateObject(SerializerContext ctx) 
			{
				// The object read from the stream is cast to SqlTableContentsSource, so data of
				// another type fails with an invalid cast.
				return new SparkTableContentsSourceOption((SqlTableContentsSource)ctx.Read(), 0);
			}
		}

		/// <summary>Builder type</summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkTableContentsSourceOption> 
		{
			public override int TypeId
			{
				get { return SparkConstants.TableContentsSourceOption; }
			}
			
			/// <summary>
			/// With an origin, the builder starts from its source; without one, the member stays
			/// empty until it is set.
			/// </summary>
			public Builder(SparkTableContentsSourceOption origin = null) : base(origin)
			{
				if (origin != null)
				{
					value.Value = origin.Value;
				}
			}
			
			private Member<SqlTableContentsSource> value;

			public SqlTableContentsSource Value
			{
				get { return value.Value; }
				// Assigning null throws at once, so the member can only become null by never being
				// set.
				set	{ this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this); }
			}

			/// <summary>Generic getter of member builder</summary>
			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlTableContentsSource
				where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				// Hands out a typed builder for the source member, bound to the value field by
				// reference so later edits reach this builder.
				return GetBuilder(factory, ref value);
			}

			/// <summary>Builder setter of member</summary>
			public void SetValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode : SqlTableContentsSource
			{
				value.SetBuilder(builder, this);
			}

			/// <summary>Gets a Member Proxy for this slot</summary>
			public MemberProxy<SqlTableContentsSource> GetValueSlot()
			{
				// The proxy holds a ref accessor to the value field, so reads and writes through
				// it act on this builder's member.
				return CreateMemberProxy(this, x => ref x.value);
			}
			
			protected override SparkTableContentsSourceOption BuildImpl()
			{
				// With an origin, Copy keeps its copy tracking. Without one, the node is made new
				// from the current member.
				if (Origin != null)
				{
					return Origin.Copy(
						value: value.GetValue(),
						trackerTokenSource:CopyTrackerToken);
				}
				else
				{
					try 
					{
					return SparkEmit.Instance.TableContentsSourceOption(
			        	value: value.GetValue());
					}
					catch (ArgumentNullException e) 
					{
						// A missing value reported by the factory as ArgumentNullException becomes
						// the builder's missing-member exception.
						throw GetMissingMemberException(e);
					}
				}
			}
		}

	}
}
