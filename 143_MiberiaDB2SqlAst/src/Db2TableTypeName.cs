/*
 * Represents one table type name in the DB2 syntax tree as an immutable node with a single SqlName
 * child, exposed to generic traversal as slot 0. The internal constructors check the child with
 * MemberValidation, which throws before any field is set, and then hand off to protected
 * constructors that only assign. The error-node constructors leave Name null. Copy and Replace
 * rebuild the node through Db2Emit. Serializer writes and reads the one child, and Builder gathers
 * a pending name before producing a node by copying an origin or calling Db2Emit.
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
	public class Db2TableTypeName: Miberia.AnsiSql.AST.SqlTableTypeOptions
	{
		/// <summary>
		/// Stays null on nodes made by the error, text or atom constructors, because only the two
		/// assigning constructors set it.
		/// </summary>
		public readonly new Miberia.AnsiSql.AST.SqlName Name;
		
		public new const string NodeName = "TableTypeName";
			/// <summary>
			/// Only reading this field matters. Because every constructor reads it, this class's
			/// static initializer runs, and that initializer first reads
			/// Db2LanguageServices.InitToken.
			/// </summary>
			private static readonly Zenletia.Common.Nil InitToken = Db2LanguageServices.InitToken;
			
		
		
		
		
		/// <summary>
		/// The ternary exists only so validation can run inside a constructor initializer.
		/// MemberValidation either throws or returns true, so name is always passed on unchanged.
		/// The extra 0 selects the protected overload that skips checking.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2TableTypeName(Miberia.AnsiSql.AST.SqlName name): this(MemberValidation(name) ? name : null, 0 )
		{}

		/// <summary>
		/// Reports the parameter as "Name" in the ArgumentNullException. The bool result serves
		/// only to make the call usable as an expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(Miberia.AnsiSql.AST.SqlName name)
		{
			var nilMember = name is null ? "Name" : null;
			if(nilMember != null) throw new ArgumentNullException(nilMember, "Db2TableTypeName must not contain null members.");
			return true;
		}
	
		
		/// <summary>
		/// Assigns without validation; Serializer.CreateObject uses this overload, so a null read
		/// from a stream is stored as is. __filler only separates this overload from the internal
		/// one with the same first parameter.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2TableTypeName(Miberia.AnsiSql.AST.SqlName name, int __filler): base(0)
		{ _ = InitToken; //Make sure language services are initialized
			Name = name;
		}
		
		[ExcludeFromCodeCoverage]
		internal Db2TableTypeName(Miberia.AnsiSql.AST.SqlName name, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(name) ? name : null)
		{}
		
		/// <summary>
		/// The reversed parameter order, with location first, is what separates this assigning
		/// overload from the validating internal one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2TableTypeName(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlName name): base(ref locationInfo, false)
		{ _ = InitToken; //Make sure language services are initialized
			Name = name;
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2TableTypeName(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{ _ = InitToken; //Make sure language services are initialized
		
		}
		
		[ExcludeFromCodeCoverage]
		protected internal Db2TableTypeName(Sequence<PlainAtom> text): base(text)
		{ _ = InitToken; //Make sure language services are initialized
		
		}
		
		/// <summary>
		/// Error-node constructor: passes isError true to the base, and Name is left null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2TableTypeName(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{ _ = InitToken; //Make sure language services are initialized
		
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2TableTypeName(PlainAtom node): base(node)
		{ _ = InitToken; //Make sure language services are initialized
		
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.TableTypeName; } }

		/// <summary>
		/// Slot 0 is the only valid index and must stay consistent with SlotCount; any other index
		/// throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{

				case 0:
					return slot.Fill(Name);
				
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		
		/// <summary>
		/// Built on the first read of Factory and then reused.
		/// </summary>
		private static Factory<Db2TableTypeName, Builder> factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<Db2TableTypeName, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2TableTypeName, Builder>
		{
			protected override Db2TableTypeName CreateErrorNode(ref LocationInfo location)
			{
			 	return new Db2TableTypeName(ref location);
			} 

			protected override Db2TableTypeName CreateErrorNode(Sequence<PlainAtom> text)
			{
			 	return new Db2TableTypeName(text);
			} 

			public override Db2TableTypeName.Builder CreateBuilder(Db2TableTypeName node)
			{
			 	return new Db2TableTypeName.Builder(node);
			}
		}

		/// <summary>
		/// Passing null or the default keeps the current Name, so Copy cannot clear the child. For
		/// example, Copy() on a node named N calls CreateTableTypeName(N). TrackCopy then records
		/// the new node against this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new Db2TableTypeName Copy(Miberia.AnsiSql.AST.SqlName name = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = Db2Emit.Instance.CreateTableTypeName(name ?? Name);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateTableTypeName(ctx.Apply(Name));
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2TableTypeName>
		{
			/// <summary>
			/// This key identifies the serializer. WriteChildren and CreateObject must keep the
			/// same child order.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
			
			protected override void WriteChildren(Db2TableTypeName node, SerializerContext ctx)
			{

				ctx.Write(node.Name);
			}
			
			protected override Db2TableTypeName CreateObject(SerializerContext ctx)
			{

				return new Db2TableTypeName((Miberia.AnsiSql.AST.SqlName) ctx.Read(), 0);
			}
		}
		private const long uniqueKey = 639276723740297223;

		[ExcludeFromCodeCoverage]
		public new class Builder: CompoundBuilder<Db2TableTypeName> 
		{
			private Member<Miberia.AnsiSql.AST.SqlName> name;

			/// <summary>
			/// Seeds the pending name from the origin, so building without changes reproduces the
			/// origin's Name.
			/// </summary>
			public Builder(Db2TableTypeName origin = null): base(origin)
			{ 
				if(origin != null)
				{
					name.Value = origin.Name;
				}
			}

			public override int TypeId { get { return Db2Constants.TableTypeName; } }

			
			public new Miberia.AnsiSql.AST.SqlName Name
			{
				get { return name.Value; }
				// Null is rejected here, so a null pending value can only come from a builder that
				// never received a value or builder.
				set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
			}
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:Miberia.AnsiSql.AST.SqlName where TBuilder:BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref name);
			}
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:Miberia.AnsiSql.AST.SqlName
			{
				name.SetBuilder(builder, this);
			}
			public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetNameSlot()
			{
				return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, (Builder builder) => ref builder.name);
			}
			
			/// <summary>
			/// If there is an origin, Copy falls back to the origin's Name whenever name.GetValue()
			/// returns null. Without an origin, a null from Db2Emit surfaces as an
			/// ArgumentNullException and is rethrown as a missing-member error.
			/// </summary>
			protected override Db2TableTypeName BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(name.GetValue(), CopyTrackerToken);
				}
				
				
				try
				{
					return Db2Emit.Instance.TableTypeName(name.GetValue());
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
