/*
 * Represents a DB2 type declaration statement as an immutable node with five children: the
 * Declare, Type and Aas keywords, the declared TypeName and its DataType, in that slot order. The
 * internal constructors reject any null child through MemberValidation and then delegate to
 * protected constructors that assign all five. The error-node constructors leave every child null.
 * Copy can replace only TypeName and DataType and reuses the three keyword nodes. Replace applies
 * the replacer context to all five. Builder tracks only the name and data type, so a node built
 * without an origin gets its keywords from Db2Emit.TypeDeclaration, which also receives the
 * builder's Comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2TypeDeclaration: SqlStat
	{
		/// <summary>
		/// All five fields are set together by the assigning constructors and are null on error,
		/// text or atom nodes.
		/// </summary>
		public readonly new Miberia.AnsiSql.AST.SqlKeyword Declare;
		public readonly new Miberia.AnsiSql.AST.SqlKeyword Type;
		public readonly new Miberia.AnsiSql.AST.SqlName TypeName;
		public readonly new Miberia.AnsiSql.AST.SqlKeyword Aas;
		public readonly new Miberia.AnsiSql.AST.SqlDataType DataType;
		
		public new const string NodeName = "TypeDeclaration";
			/// <summary>
			/// Read by every constructor so that this class's static initializer runs, which in
			/// turn reads Db2LanguageServices.InitToken.
			/// </summary>
			private static readonly Zenletia.Common.Nil InitToken = Db2LanguageServices.InitToken;
			
		
		
		
		
		
		/// <summary>
		/// Validation runs inside the initializer expression; it throws or returns true, so declare
		/// always passes through unchanged. The trailing 0 selects the unvalidated protected
		/// overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2TypeDeclaration(Miberia.AnsiSql.AST.SqlKeyword declare, Miberia.AnsiSql.AST.SqlKeyword type, Miberia.AnsiSql.AST.SqlName typeName, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlDataType dataType): this(MemberValidation(declare, type, typeName, aas, dataType) ? declare : null, type, typeName, aas, dataType, 0 )
		{}

		/// <summary>
		/// Checks the children in slot order and reports only the first null one. For example, with
		/// type and dataType both null, the exception names "Type".
		/// </summary>
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword declare, Miberia.AnsiSql.AST.SqlKeyword type, Miberia.AnsiSql.AST.SqlName typeName, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlDataType dataType)
		{
			var nilMember = declare is null ? "Declare" : (type is null ? "Type" : (typeName is null ? "TypeName" : (aas is null ? "Aas" : (dataType is null ? "DataType" : null))));
			if(nilMember != null) throw new ArgumentNullException(nilMember, "Db2TypeDeclaration must not contain null members.");
			return true;
		}
	
		
		/// <summary>
		/// Assigns without checking; the serializer's CreateObject relies on this overload.
		/// __filler only separates it from the internal signature.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2TypeDeclaration(Miberia.AnsiSql.AST.SqlKeyword declare, Miberia.AnsiSql.AST.SqlKeyword type, Miberia.AnsiSql.AST.SqlName typeName, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlDataType dataType, int __filler): base(0)
		{ _ = InitToken; //Make sure language services are initialized
			Declare = declare;
			Type = type;
			TypeName = typeName;
			Aas = aas;
			DataType = dataType;
		}
		
		/// <summary>
		/// Validates first, then calls the location-first overload, whose reversed parameter order
		/// separates it from this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2TypeDeclaration(Miberia.AnsiSql.AST.SqlKeyword declare, Miberia.AnsiSql.AST.SqlKeyword type, Miberia.AnsiSql.AST.SqlName typeName, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlDataType dataType, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(declare, type, typeName, aas, dataType) ? declare : null, type, typeName, aas, dataType)
		{}
		
		[ExcludeFromCodeCoverage]
		protected Db2TypeDeclaration(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword declare, Miberia.AnsiSql.AST.SqlKeyword type, Miberia.AnsiSql.AST.SqlName typeName, Miberia.AnsiSql.AST.SqlKeyword aas, Miberia.AnsiSql.AST.SqlDataType dataType): base(ref locationInfo, false)
		{ _ = InitToken; //Make sure language services are initialized
			Declare = declare;
			Type = type;
			TypeName = typeName;
			Aas = aas;
			DataType = dataType;
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2TypeDeclaration(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{ _ = InitToken; //Make sure language services are initialized
		
		}
		
		[ExcludeFromCodeCoverage]
		protected internal Db2TypeDeclaration(Sequence<PlainAtom> text): base(text)
		{ _ = InitToken; //Make sure language services are initialized
		
		}
		
		/// <summary>
		/// Error-node constructor: passes isError true, and every child field stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2TypeDeclaration(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{ _ = InitToken; //Make sure language services are initialized
		
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2TypeDeclaration(PlainAtom node): base(node)
		{ _ = InitToken; //Make sure language services are initialized
		
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.TypeDeclaration; } }

		/// <summary>
		/// Slot indexes 0 to 4 follow the statement's order: Declare, Type, TypeName, Aas,
		/// DataType. Reordering them would change traversal order. SlotCount must stay 5 to match.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{

				case 0:
					return slot.Fill(Declare);
				
				case 1:
					return slot.Fill(Type);
				
				case 2:
					return slot.Fill(TypeName);
				
				case 3:
					return slot.Fill(Aas);
				
				case 4:
					return slot.Fill(DataType);
				
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		
		/// <summary>
		/// Created on the first read of Factory and then reused for every later request.
		/// </summary>
		private static Factory<Db2TypeDeclaration, Builder> factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<Db2TypeDeclaration, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2TypeDeclaration, Builder>
		{
			protected override Db2TypeDeclaration CreateErrorNode(ref LocationInfo location)
			{
			 	return new Db2TypeDeclaration(ref location);
			} 

			protected override Db2TypeDeclaration CreateErrorNode(Sequence<PlainAtom> text)
			{
			 	return new Db2TypeDeclaration(text);
			} 

			public override Db2TypeDeclaration.Builder CreateBuilder(Db2TypeDeclaration node)
			{
			 	return new Db2TypeDeclaration.Builder(node);
			}
		}

		/// <summary>
		/// Null or default arguments keep the current TypeName and DataType. For example,
		/// Copy(dataType: D) keeps Declare, Type, TypeName and Aas and swaps only the data type to
		/// D. The keyword nodes are always taken from this instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new Db2TypeDeclaration Copy(Miberia.AnsiSql.AST.SqlName typeName = default, Miberia.AnsiSql.AST.SqlDataType dataType = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = Db2Emit.Instance.CreateTypeDeclaration(Declare, Type, typeName ?? TypeName, Aas, dataType ?? DataType);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, this rebuilds all five children through the context, keywords included.
			return Db2Emit.Instance.CreateTypeDeclaration(ctx.Apply(Declare), ctx.Apply(Type), ctx.Apply(TypeName), ctx.Apply(Aas), ctx.Apply(DataType));
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2TypeDeclaration>
		{
			/// <summary>
			/// Identifies this serializer among the exported delegates. WriteChildren and
			/// CreateObject must use the same five-child order.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(Db2TypeDeclaration node, SerializerContext ctx)
			{

				ctx.Write(node.Declare);

				ctx.Write(node.Type);

				ctx.Write(node.TypeName);

				ctx.Write(node.Aas);

				ctx.Write(node.DataType);
			}
			
			protected override Db2TypeDeclaration CreateObject(SerializerContext ctx)
			{

				// The C# language evaluates the reads left to right, matching the write order. The
				// 0 routes to the unvalidated constructor, so a null child read from a stream is
				// not rejected here.
				return new Db2TypeDeclaration((Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), (Miberia.AnsiSql.AST.SqlName) ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), (Miberia.AnsiSql.AST.SqlDataType) ctx.Read(), 0);
			}
		}
		private const long uniqueKey = 639276723740299688;

		[ExcludeFromCodeCoverage]
		public new class Builder: CompoundBuilder<Db2TypeDeclaration> 
		{
			/// <summary>
			/// Only these two children can be edited; the keyword children have no builder members.
			/// </summary>
			private Member<Miberia.AnsiSql.AST.SqlName> typeName;
			private Member<Miberia.AnsiSql.AST.SqlDataType> dataType;
			

			
			/// <summary>
			/// Seeds both members from the origin so that an untouched builder reproduces it.
			/// </summary>
			public Builder(Db2TypeDeclaration origin = null): base(origin)
			{ 
				if(origin != null)
				{
					typeName.Value = origin.TypeName;
					dataType.Value = origin.DataType;
				}
			}

			public override int TypeId { get { return Db2Constants.TypeDeclaration; } }

			
			public new Miberia.AnsiSql.AST.SqlName TypeName
			{
				get { return typeName.Value; }
				// Null is rejected; a pending null can arise only when no value or builder was
				// ever supplied.
				set { typeName.SetValue(value ?? throw new ArgumentNullException("value", "TypeName value can't be null."), this); }
			}
			public TBuilder GetTypeNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:Miberia.AnsiSql.AST.SqlName where TBuilder:BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref typeName);
			}
			public void SetTypeNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:Miberia.AnsiSql.AST.SqlName
			{
				typeName.SetBuilder(builder, this);
			}
			public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetTypeNameSlot()
			{
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, (Builder builder) => ref builder.typeName);
			}
						public new Miberia.AnsiSql.AST.SqlDataType DataType
			{
				get { return dataType.Value; }
				set { dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this); }
			}
			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:Miberia.AnsiSql.AST.SqlDataType where TBuilder:BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref dataType);
			}
			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:Miberia.AnsiSql.AST.SqlDataType
			{
				dataType.SetBuilder(builder, this);
			}
			public MemberProxy<Miberia.AnsiSql.AST.SqlDataType> GetDataTypeSlot()
			{
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlDataType>(this, (Builder builder) => ref builder.dataType);
			}
			
			/// <summary>
			/// With an origin, Copy keeps the origin's keywords and uses each pending value,
			/// falling back to the origin's own value when GetValue() returns null. Comments are
			/// passed only on the path without an origin. On that path, an ArgumentNullException
			/// from Db2Emit becomes a missing-member error.
			/// </summary>
			protected override Db2TypeDeclaration BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(typeName.GetValue(), dataType.GetValue(), CopyTrackerToken);
				}
				
				
				try
				{
					return Db2Emit.Instance.TypeDeclaration(typeName.GetValue(), dataType.GetValue(), Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
