/*
 * Represents a Spark WITH SERDEPROPERTIES clause as an immutable syntax-tree node with three
 * children: the WITH keyword, the SERDEPROPERTIES keyword and the parenthesized property list. The
 * internal constructors null-check all three before chaining to protected constructors that only
 * assign them. Deserialization and the error-node constructors bypass that check. Traversal sees
 * the children through three slots in source order, and the serializer writes and reads them in
 * that same order. Copy and the Builder can change only the property list. The two keywords are
 * carried over from an existing node, or left to SparkEmit when building without an origin.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


using Miberia.AnsiSql.AST;

namespace Miberia.Spark.Sql.Ast
{
	[global::Miberia.Assessment.AssessmentMode.Attributes.Category("DDL Content", true, false)]
	[global::Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("SERDE PROPERTIES", true, false)]
	public class SparkWithSerdeProperties : SparkCompound
	{
		
		/// <summary>
		/// The three children in source order; error-node constructors leave each of them null.
		/// </summary>
		public readonly SqlKeyword With;
		public readonly SparkKeyword Serdeproperties;
		public readonly SqlParenthesizedExpr Properties;

		public const string NodeName = "WithSerdeProperties";

		private const long uniqueKey = 639276723765214879L;

		[ExcludeFromCodeCoverage]   
		internal SparkWithSerdeProperties(global::Miberia.AnsiSql.AST.SqlKeyword @with, global::Miberia.Spark.Sql.Ast.SparkKeyword serdeproperties, global::Miberia.AnsiSql.AST.SqlParenthesizedExpr properties) : 
				this(MemberValidation(@with, serdeproperties, properties)? @with : null, serdeproperties, properties, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword @with, global::Miberia.Spark.Sql.Ast.SparkKeyword serdeproperties, global::Miberia.AnsiSql.AST.SqlParenthesizedExpr properties)
		{
			// Checks in order and names only the first null member: for example, with a non-null
			// @with and both others null, the exception names Serdeproperties.
			var nullMember = @with == null ? "With" : 
				serdeproperties == null ? "Serdeproperties" : 
				properties == null ? "Properties" : null;

			if(nullMember != null)
				throw new ArgumentNullException(nullMember, $"{nameof(SparkWithSerdeProperties)} must not contain null members.");

			return true;
		}

		/// <summary>
		/// __filler only separates this assigning overload from the validating one; the serializer
		/// calls it, so deserialized children are not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkWithSerdeProperties(global::Miberia.AnsiSql.AST.SqlKeyword @with, global::Miberia.Spark.Sql.Ast.SparkKeyword serdeproperties, global::Miberia.AnsiSql.AST.SqlParenthesizedExpr properties, int __filler) : 
				base(0)
		{
			this.With = @with;
			this.Serdeproperties = serdeproperties;
			this.Properties = properties;
		}

		/// <summary>
		/// Same checks as the other internal constructor, but it keeps the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]   
		internal SparkWithSerdeProperties(global::Miberia.AnsiSql.AST.SqlKeyword @with, global::Miberia.Spark.Sql.Ast.SparkKeyword serdeproperties, global::Miberia.AnsiSql.AST.SqlParenthesizedExpr properties, ref LocationInfo locationInfo) : 
				this(ref locationInfo, MemberValidation(@with, serdeproperties, properties)? @with : null, serdeproperties, properties)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SparkWithSerdeProperties(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword @with, global::Miberia.Spark.Sql.Ast.SparkKeyword serdeproperties, global::Miberia.AnsiSql.AST.SqlParenthesizedExpr properties) : 
				base(ref locationInfo, false)
		{
			this.With = @with;
			this.Serdeproperties = serdeproperties;
			this.Properties = properties;
		}
	
		/// <summary>
		/// Error-node constructors assign no children, leaving all three fields null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SparkWithSerdeProperties(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }//explicit error node 

		[ExcludeFromCodeCoverage]
		protected internal SparkWithSerdeProperties(Sequence<PlainAtom> text) : base(text) { } // ErrorNode with text
	
		[ExcludeFromCodeCoverage]
		protected internal SparkWithSerdeProperties(ref LocationInfo locationInfo) : base (ref locationInfo, true) { }//implicit error node 

		[ExcludeFromCodeCoverage]
		protected SparkWithSerdeProperties(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SparkConstants.WithSerdeProperties; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index) 
			{
				// Slot indexes 0 to 2 follow source order and match SlotCount of 3; any other
				// index throws.
				case 0: return slot.Fill(this.With);
				case 1: return slot.Fill(this.Serdeproperties);
				case 2: return slot.Fill(this.Properties);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		#region Factory Fields ang methods
		private static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		public static Factory<SparkWithSerdeProperties,SparkWithSerdeProperties.Builder> Factory 
		{
			get
			{
				// Created on first access and reused afterwards.
				if (factory == null)
					factory = new NodeFactory();
				return factory;
			}
		}
		#endregion
		
		#region Copy Methods
		[ExcludeFromCodeCoverage]
		public SparkWithSerdeProperties Copy(global::Miberia.AnsiSql.AST.SqlParenthesizedExpr properties = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Only the property list can be replaced, and a null argument keeps the current
			// Properties; the existing keyword and property references are passed to SparkEmit
			// rather than copied through their own Copy methods, and only TrackCopy receives the
			// tracker source.
			var copy = global::Miberia.Spark.Sql.Ast.SparkEmit.Instance.CreateWithSerdeProperties(@With, @Serdeproperties, properties ?? @Properties);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		#endregion
		
		#region ReplacerContext Methods
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each of the three children goes through ctx.Apply, and a new node is always created
			// from the results.
			return global::Miberia.Spark.Sql.Ast.SparkEmit.Instance.CreateWithSerdeProperties(ctx.Apply(@With), ctx.Apply(@Serdeproperties), ctx.Apply(@Properties));
		}
		#endregion
		
		
		
		#region NodeFactory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkWithSerdeProperties,SparkWithSerdeProperties.Builder>
		{
			protected override SparkWithSerdeProperties CreateErrorNode(ref LocationInfo location)
			{
				return new SparkWithSerdeProperties(ref location);
			}
			
			protected override SparkWithSerdeProperties CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkWithSerdeProperties(text);
			}
			
			public override SparkWithSerdeProperties.Builder CreateBuilder(SparkWithSerdeProperties node)
			{
				return new SparkWithSerdeProperties.Builder(node);
			}
		}
		#endregion
		
		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SparkWithSerdeProperties>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SparkWithSerdeProperties node, SerializerContext ctx)
			{
				ctx.Write(node.With);
				ctx.Write(node.Serdeproperties);
				ctx.Write(node.Properties);
			}

			protected override SparkWithSerdeProperties CreateObject(SerializerContext ctx)
			{
				// The children must be read in the exact order WriteChildren writes them, With,
				// Serdeproperties, Properties, because each cast assumes that position.
				return new SparkWithSerdeProperties((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.Spark.Sql.Ast.SparkKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlParenthesizedExpr)ctx.Read(), 0);
			}
		}
		#endregion
		
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SparkWithSerdeProperties>
		{
			//Constructor
			public Builder(SparkWithSerdeProperties origin = null)
				:base(origin)
			{
				if (origin != null) {
					// The builder tracks only the property list; the keywords come from Origin at
					// build time.
					properties.Value = origin.Properties;
				}
			}
			
			//TypeId
			public override int TypeId { get { return SparkConstants.WithSerdeProperties; } }
			
			//properties slot
			Member<global::Miberia.AnsiSql.AST.SqlParenthesizedExpr> properties;
			
			public global::Miberia.AnsiSql.AST.SqlParenthesizedExpr Properties
			{
				get { return properties.Value; }
				// Null is refused, so the slot cannot be cleared through this property.
				set { properties.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Properties)} value can't be null."), this); }
			}
			
			public  TBuilder GetPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
						where TNode : Miberia.AnsiSql.AST.SqlParenthesizedExpr
						where TBuilder:BaseBuilder , IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref properties);
			}
			
			/// <summary>
			/// Convenience overload that uses the default SqlParenthesizedExpr factory.
			/// </summary>
			public  Miberia.AnsiSql.AST.SqlParenthesizedExpr.Builder GetPropertiesBuilder()
			{
				return GetPropertiesBuilder(global::Miberia.AnsiSql.AST.SqlParenthesizedExpr.Factory);
			}
			
			public void SetPropertiesBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : Miberia.AnsiSql.AST.SqlParenthesizedExpr
			{
				this.properties.SetBuilder(builder, this);
			}
						
			/// <summary>
			/// The static lambda returns a reference to the builder's own properties field, which
			/// the proxy is created from.
			/// </summary>
			public MemberProxy<global::Miberia.AnsiSql.AST.SqlParenthesizedExpr> GetPropertiesSlot() { return CreateMemberProxy(this, static builder => ref builder.properties); }

			//BuildImpl
			protected override SparkWithSerdeProperties BuildImpl()
			{
				// With an origin, the result is a copy that keeps the origin's keywords; a nested
				// properties builder takes precedence over a stored value, and if both are null
				// Copy falls back to the origin's Properties. This path is outside the try, so its
				// exceptions are not rethrown through GetMissingMemberException.
				if (Origin != null)
				{
					return Origin.Copy(properties.Builder?.Build() ?? properties.Value, CopyTrackerToken);
				}
				
				try {
					// Without an origin, only the properties and the builder's Comments are
					// passed, so the keywords are not supplied here; an ArgumentNullException from
					// creation is rethrown through GetMissingMemberException.
					return SparkEmit.Instance.WithSerdeProperties(properties.Builder?.Build() ?? properties.Value, Comments);
				} catch(ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
	}

}
