/*
 * Defines the syntax-tree node for a DEFAULT_SCHEMA option, together with its factory, serializer
 * and builder. The node is made of a keyword, an operator and a schema name. Validating internal
 * constructors reject null parts, while protected unchecked constructors serve deserialization and
 * derived types. GetSlot exposes the three parts in a fixed order, and Copy and Replace create new
 * nodes through TSqlEmit.Instance. The Builder tracks only the schema name, as either a value or a
 * nested builder, and builds by copying an Origin node or through the emitter.
 */
#pragma warning disable
using System;
using System.Diagnostics.CodeAnalysis;

using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Miberia.AnsiSql.AST;

using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;

namespace Miberia.Transact.Sql.Ast
{
	////////////////////////// AST Node Declaration //////////////////////////
	[ExcludeFromCodeCoverage]
	public partial class TSqlDefaultSchemaName : TSqlLimitedOptionsList
	{
		////////////////////// AST Node Member Declarations //////////////////////
		public readonly TSqlKeyword Default_Schema;
		public readonly SqlOperator Equals;
		public readonly SqlName SchemaName;
		public new const String NodeName = "DefaultSchemaName";
		//////////////////////////////// Factory ////////////////////////////////
		private static NodeFactory factory = null;
		/// <summary>
		/// Returned as the serializer Key so that this node type's serialized form can be
		/// recognized.
		/// </summary>
		private const long uniqueKey = 639276723842244939L;
		/// <summary>
		/// Validation runs in the argument list, before the chained constructor assigns; because it
		/// either returns true or throws, default_Schema is always passed through unchanged.
		/// </summary>
		internal TSqlDefaultSchemaName(
				TSqlKeyword default_Schema,
				SqlOperator equals,
				SqlName schemaName)
			: this(
				MemberValidation(default_Schema,equals,schemaName) ? default_Schema : null,
				equals,
				schemaName,
				0)
		{
		}

		/// <summary>
		/// Only the first null member is reported, checked in the order Default_Schema, Equals,
		/// SchemaName; if all three are null, the exception names Default_Schema.
		/// </summary>
		private static bool MemberValidation(
				TSqlKeyword default_Schema,
				SqlOperator equals,
				SqlName schemaName)
		{
			String memberName = 
					(default_Schema==null)? nameof(Default_Schema):
					(equals==null)? nameof(Equals):
					(schemaName==null)? nameof(SchemaName):
					null;
			if(memberName != null)
			{
				throw new ArgumentNullException(memberName, $"{nameof(TSqlDefaultSchemaName)} must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The __filler parameter separates this unchecked constructor from the validating one with
		/// the same members; the serializer uses it, so deserialized nodes are not checked.
		/// </summary>
		protected TSqlDefaultSchemaName(
				TSqlKeyword default_Schema,
				SqlOperator equals,
				SqlName schemaName,
				int __filler)
			: base(0)
		{
			this.Default_Schema = default_Schema;
			this.Equals = equals;
			this.SchemaName = schemaName;
		}

		//////////////////////// Location Info Constructor ////////////////////////
		internal TSqlDefaultSchemaName(
				TSqlKeyword default_Schema,
				SqlOperator equals,
				SqlName schemaName,
				ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(default_Schema,equals,schemaName) ? default_Schema : null,
				equals,
				schemaName)
		{
		}

		/// <summary>
		/// Assigns without checks while keeping the location; the false argument marks the node as
		/// not being an error.
		/// </summary>
		protected TSqlDefaultSchemaName(
				ref LocationInfo locationInfo,
				TSqlKeyword default_Schema,
				SqlOperator equals,
				SqlName schemaName)
			: base(ref locationInfo, false)
		{
			this.Default_Schema = default_Schema;
			this.Equals = equals;
			this.SchemaName = schemaName;
		}

		protected TSqlDefaultSchemaName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		//////////////////////////// Error Constructor ////////////////////////////
		protected internal TSqlDefaultSchemaName(Sequence<PlainAtom> text) : base(text) { }
		////////////////////////////// Location Constructor ///////////////////////////////
		protected internal TSqlDefaultSchemaName(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		//////////////////////////// Trivial Constructor ////////////////////////////
		protected TSqlDefaultSchemaName(PlainAtom node) : base(node) { }
		////////////////////////////// AST Properties //////////////////////////////
		protected override Int32 AstType
		{
			get
			{
				return TSqlConstants.DefaultSchemaName;
			}
		}

		////////////////////////////////// Methods //////////////////////////////////
		protected override Int32 GetSlot(Int32 index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(this.Default_Schema);
				case 1: return slot.Fill(this.Equals);
				case 2: return slot.Fill(this.SchemaName);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Must match the number of cases in GetSlot, which covers indices 0 to 2.
		/// </summary>
		protected override Int32 SlotCount
		{
			get { return 3; }
		}

		/////////////////////////////// Initialization ///////////////////////////////
		public static Factory<TSqlDefaultSchemaName, Builder> Factory
		{
			get
			{
				// Creates the factory on first access and reuses it afterwards.
				return factory ?? (factory = new NodeFactory());
			}
		}

		/////////////////////////////////// Copying ///////////////////////////////////
		public TSqlDefaultSchemaName Copy(
			SqlName schemaName = default(SqlName),
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Passing null, the default, keeps the current schema name; the keyword and operator
			// are always reused from this node.
			var copy = TSqlEmit.Instance.CreateDefaultSchemaName(this.Default_Schema, this.Equals, schemaName ?? this.SchemaName);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		////////////////////////////////// Replace ///////////////////////////////////
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every member goes through the replacer context, and a new node is built from the
			// results.
			return TSqlEmit.Instance.CreateDefaultSchemaName(
					 ctx.Apply(this.Default_Schema)
					,ctx.Apply(this.Equals)
					,ctx.Apply(this.SchemaName));
		}

		////////////////////////////// Node Factory //////////////////////////////
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<TSqlDefaultSchemaName, Builder>
		{
			/// <summary>
			/// Error nodes keep only a location or raw text, and all three members are left unset.
			/// </summary>
			protected override TSqlDefaultSchemaName CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlDefaultSchemaName(ref location);
			}

			protected override TSqlDefaultSchemaName CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlDefaultSchemaName(text);
			}

			public override Builder CreateBuilder(TSqlDefaultSchemaName node)
			{
				return new Builder(node);
			}
		}

		/////////////////////////////////// Serialization /////////////////////////////////
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlDefaultSchemaName>
		{
			public override Int64 Key { get { return TSqlDefaultSchemaName.uniqueKey; } }

			protected override void WriteChildren(TSqlDefaultSchemaName node, SerializerContext ctx)
			{
				//Default_Schema: TSqlKeyword
				ctx.Write(node.Default_Schema);
				//Equals: SqlOperator
				ctx.Write(node.Equals);
				//SchemaName: SqlName
				ctx.Write(node.SchemaName);
			}

			protected override TSqlDefaultSchemaName CreateObject(SerializerContext ctx)
			{
				// The reads must mirror WriteChildren's order of keyword, operator, then schema
				// name.
				return new TSqlDefaultSchemaName((TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}
	}

	//////////////////////////////// Builder ////////////////////////////////
	public partial class TSqlDefaultSchemaName
	{
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TSqlDefaultSchemaName>
		{
			/// <summary>
			/// With an origin, the schema name starts from that node's value; otherwise it stays
			/// unset until assigned.
			/// </summary>
			public Builder(TSqlDefaultSchemaName origin = null): base(origin)
			{
				if(origin!=null)
				{
					this.schemaName.Value = origin.SchemaName;
				}
			}
			public override int TypeId { get { return TSqlConstants.DefaultSchemaName; } }

			/// <summary>
			/// Holds either a plain value or a nested builder for the schema name, and is read
			/// through GetValue at build time.
			/// </summary>
			private BaseBuilder.Member<SqlName> schemaName;
			public SqlName SchemaName
			{
				get
				{
					return this.schemaName.Value;
				}
				set
				{
					// Null is always rejected here, with or without an origin.
					this.schemaName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SchemaName value can't be null."), this);
				}
			}
			/// <summary>
			/// Returns a nested builder for the schema name made by the given factory, so the name
			/// can be edited in place.
			/// </summary>
			public TBuilder GetSchemaNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlName
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.schemaName);
			}

			/// <summary>
			/// Replaces the schema name with a builder whose result is taken at build time.
			/// </summary>
			public void SetSchemaNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlName
			{
				this.schemaName.SetBuilder(builder, this);
			}

			/// <summary>
			/// The ref lambda lets the proxy read and write this builder's schemaName member
			/// directly.
			/// </summary>
			public MemberProxy<SqlName> GetSchemaNameSlot()
				{ return CreateMemberProxy<Builder, SqlName>(this, member => ref member.schemaName); }
			protected override TSqlDefaultSchemaName BuildImpl()
			{
				if(this.Origin != null)
				{
						// An origin is rebuilt with Copy, so a null GetValue result keeps the
						// origin's schema name.
						return this.Origin.Copy(
					this.schemaName.GetValue(),
						CopyTrackerToken
					);
				}
				try
				{
						// Without an origin, only the schema name and Comments are passed; the
						// keyword and operator are left to TSqlEmit.DefaultSchemaName.
						return TSqlEmit.Instance.DefaultSchemaName(
					this.schemaName.GetValue(),
					Comments
					);
				}
				catch(ArgumentNullException ex)
				{
					// Turns a null-member failure, such as a missing schema name, into the
					// builder's missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
