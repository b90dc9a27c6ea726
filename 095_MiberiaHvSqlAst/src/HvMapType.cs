/*
 * Holds a MAP data type in the syntax tree as two children: the MAP keyword and an HvDataTypeArray
 * of element types. The node can be created, copied, rewritten, serialized and assembled through a
 * builder. Public constructors reject null children, while the serializer goes through the filler
 * constructor and stores children unchecked. Copy and Replace both produce new nodes through
 * HvEmit.Instance.CreateMapType. The nested Builder either copies an origin node or emits a fresh
 * one from its type array and comments. GetSlot, SlotCount and the serializer all list the
 * children in the same order: keyword first, then the array.
 */
using System;
using System.Collections.Immutable;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Enumerable = System.Linq.Enumerable;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Diagnostics.CodeAnalysis;

#pragma warning restore CS1591

namespace Miberia.Hv.Sql.Ast
{
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("MAP", true, false)]
	[Miberia.Assessment.AssessmentMode.Attributes.CategoryAttribute("Data Type", true, false)]
	public  partial class HvMapType : SqlDataType, IHvAst
	{
		public readonly SqlKeyword Map;
		public readonly HvDataTypeArray DataTypeArray;
	
		public const string NodeName = "MapType";
		private static readonly Nil InitToken;

		private static NodeFactory factory;
		/// <summary>
		/// Serializer reports this constant as its Key, which ties stored data to this node type;
		/// the union type node uses a different value.
		/// </summary>
		private const long uniqueKey = 639276723729571159L;

		public override SqlType Value { get { return SqlType.Map; } }

		/// <summary>
		/// Yields exactly one name, the empty string, regardless of the node's children.
		/// </summary>
		public override IEnumerable<string> Names
		{
			get
			{
				yield return "";
			}
		}

		#region [LHS-ToString]
		/// <summary>
		/// Returns "Map" for every format, because the format argument is never read.
		/// </summary>
		public override string GetName(NameFormat format)
		{
			return "Map";
		}
		#endregion


		/// <summary>
		/// Validation runs inside the constructor initializer because no statement can run before
		/// the this(...) call. MemberValidation either throws or returns true, so the conditional
		/// always passes map through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvMapType(SqlKeyword map, HvDataTypeArray dataTypeArray)
        :this(
			MemberValidation(map,dataTypeArray)?map:default(SqlKeyword), dataTypeArray
            , 0)
		    {
                
    		}

		/// <summary>
		/// Checks map before dataTypeArray, so when both are null the exception names only "Map".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword map, HvDataTypeArray dataTypeArray)
		{
			string nullMember = null;
			

			if( map== null) nullMember="Map";
			else if( dataTypeArray== null) nullMember="DataTypeArray";
			if(nullMember!=null) throw new ArgumentNullException(nullMember, "HvMapType must not contain null members." );
			return true;
		}

		/// <summary>
		/// Performs no null checks. The serializer uses it to rebuild nodes from stored children,
		/// and the int parameter only tells this overload apart from the validating two-argument
		/// one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected HvMapType(SqlKeyword map, HvDataTypeArray dataTypeArray, int __filler)
		    : base(0)
		{
			_ = InitToken; // Verify initialization order

			Map = map;
		    DataTypeArray = dataTypeArray;
		    
		}
		/// <summary>
		/// Applies the same validation as the two-argument constructor, then records the source
		/// location by passing it to the base as a non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal HvMapType(
			SqlKeyword map, HvDataTypeArray dataTypeArray
            , ref LocationInfo locationInfo)
		    :this(
				ref locationInfo,
				MemberValidation(map,dataTypeArray)?map:default(SqlKeyword), dataTypeArray)
		    {
                
    		}
		[ExcludeFromCodeCoverage]
		protected HvMapType(ref LocationInfo locationInfo,
		    SqlKeyword map, HvDataTypeArray dataTypeArray)
		    : base(ref locationInfo, false)
		{
			_ = InitToken; // Verify initialization order

			Map = map;
		    DataTypeArray = dataTypeArray;
		    
		}
		
		/// <summary>
		/// Constructor called when the node is an error.
		/// </summary>
		/// <param name="locationInfo">Information about the location of the node in the original source.</param>
		[ExcludeFromCodeCoverage]
		protected HvMapType(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{
			_ = InitToken; // Verify initialization order
		}

		/// <summary>
		/// Constructor called when the node is an error.
		/// </summary>
		/// <param name="text">Tokens that were consumed when building the node.</param>
		[ExcludeFromCodeCoverage]
		protected internal HvMapType(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken; // Verify initialization order
		}

		/// <summary>
		/// Marks the node as an error at the given location and leaves both children unset;
		/// NodeFactory calls this for location-based error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal HvMapType(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken; // Verify initialization order
		}

		/// <summary>
		/// Constructor called when the node is an error.
		/// It is unspected to be an atom and to be used only to print the error node.
		/// </summary>
		/// <param name="node">Atom that was an error.</param>
		[ExcludeFromCodeCoverage]
		protected HvMapType(PlainAtom node)
			: base(node)
		{
			_ = InitToken; // Verify initialization order
		}


		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return HvConstants.MapType; } }

		/// <summary>
		/// Index 0 is Map and index 1 is DataTypeArray, matching a SlotCount of 2; any other index,
		/// including a negative one, throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
				return slot.Fill(Map);
			if(index == 1)
				return slot.Fill(DataTypeArray);
			
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		/// <summary>
		/// Gets an instance of a factory to create <see cref="HvMapType"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<HvMapType, Builder> Factory
		{
			// Created on first access and kept in the static field for later calls.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Creates a copy of this instance.
		/// </summary>
		/// <param name="trackerTokenSource">Token that coordinates a copy operation.</param>
		/// <returns> The copy of this node.</returns>
		[ExcludeFromCodeCoverage]
		public HvMapType Copy(HvDataTypeArray dataTypeArray = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Keeps this node's Map keyword and takes the given array. Passing null falls back to
			// the current array, so this parameter can never clear it.
			var result = HvEmit.Instance.CreateMapType(
				Map, dataTypeArray ?? DataTypeArray);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Runs the replacer on each child in slot order and emits a new node from the results;
			// this node is left unchanged.
			return HvEmit.Instance.CreateMapType(
				ctx.Apply(Map), ctx.Apply(DataTypeArray));
		}

		/// <summary>
		/// Defines the language where this node type belongs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return HvLanguageServices.Instance; }
		}

		/// <summary>
		/// Runs before any instance is created, so the InitToken read in every constructor already
		/// holds the value taken from HvLanguageServices.
		/// </summary>
		static HvMapType()
		{
			InitToken = HvLanguageServices.InitToken;
		}

		#region NodeFactory

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvMapType, Builder>
		{
			protected override HvMapType CreateErrorNode(ref LocationInfo location)
			{ return new HvMapType(ref location); }

			protected override HvMapType CreateErrorNode(Sequence<PlainAtom> text)
			{ return new HvMapType(text); }

			public override Builder CreateBuilder(HvMapType node)
			{ return new Builder(node); }
		}

		#endregion

		#region Serializer

		[ExcludeFromCodeCoverage]
		[Export(typeof (ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<HvMapType>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(HvMapType node,
				SerializerContext ctx)
			{
				// Children are written in slot order, and CreateObject must read them back in the
				// same order.
				ctx.Write(node.Map);
				ctx.Write(node.DataTypeArray);
			}

			protected override HvMapType CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated filler constructor, so any child read back as null is
                // stored as it is.
                return new HvMapType(
                    (SqlKeyword)ctx.Read(),
                    (HvDataTypeArray)ctx.Read()
                    ,0
			);
             }

		}
		#endregion
		#region BUILDER

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvMapType>
		{
			/// <summary>
			/// Holds either a plain value or a child builder for the type array; the builder has no
			/// member for the Map keyword.
			/// </summary>
			Member<HvDataTypeArray> dataTypeArray;
		
			public Builder(HvMapType origin = null)
			    :base(origin)
			{
			    
			    // When an existing node is being edited, the builder starts from that node's type
			    // array.
			    if(origin != null)
			    {
			        dataTypeArray.Value = origin.DataTypeArray;
			    
			    }
			}

		    #region Properties

			public override int TypeId { get { return HvConstants.MapType; } }
		    
            public HvDataTypeArray DataTypeArray 
            { 
                get 
                { 
                    return dataTypeArray.Value;
		            
                } 
                set 
                {
			        // Rejects null rather than clearing the member.
			        dataTypeArray.SetValue(value ?? throw new ArgumentNullException("value", 
                        "DataTypeArray value can't be null."), this); 
                    
			    } 
            }

			public TBuilder GetDataTypeArrayBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:HvDataTypeArray where TBuilder:BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<HvDataTypeArray, TNode, TBuilder>(factory, ref dataTypeArray);
			}

			public HvDataTypeArray.Builder GetDataTypeArrayBuilder()
			{
				return GetDataTypeArrayBuilder(HvDataTypeArray.Factory);
			}

			public void SetDataTypeArrayBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:HvDataTypeArray
			{
				dataTypeArray.SetBuilder(builder, this);
			}

			public MemberProxy<HvDataTypeArray> GetDataTypeArraySlot()
			{
				// The ref-returning lambda gives the proxy direct access to this builder's member
				// field, so changes through the proxy affect this builder.
				return CreateMemberProxy(this, builder => ref builder.dataTypeArray);
			}

		    #endregion

			protected override HvMapType BuildImpl()
            {
			    // With an origin, the result is a copy that reuses the origin's Map keyword. A
			    // pending child builder is built and takes priority over the stored value.
			    if(Origin != null)
			    {
					return Origin.Copy(
					dataTypeArray.Builder?.Build()??dataTypeArray.Value
                    , CopyTrackerToken);
			    
			    }
			    // Without an origin, a new node is emitted from the type array and the builder's
			    // Comments. Any ArgumentNullException raised there is rethrown as the exception
			    // GetMissingMemberException creates from it.
			    try
			    {
			        return HvEmit.Instance.MapType(
			                dataTypeArray.Builder?.Build()??dataTypeArray.Value
                    , Comments);
			    }
			    catch(ArgumentNullException e)
			    {
			        throw GetMissingMemberException(e);
			    }
			}
		}
		#endregion	
	}
}
