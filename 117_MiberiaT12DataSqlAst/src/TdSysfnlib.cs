/*
 * Models SYSFNLIB followed by a dot operator as a node that, unlike its two sibling types, derives
 * from SqlCompound and implements IT12DataAst. It reports its language services through Services.
 * Every constructor reads the static InitToken, taken from TdLanguageServices, before it assigns
 * any child. Apart from that, construction, slot access, copying, replacement, serialization and
 * building follow the same pattern: checked constructors throw on null children, and error
 * constructors leave the children unset.
 */
using Miberia.AnsiSql;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using System;

namespace Miberia.T12Data.Sql.Ast
{
	/// <summary>
	/// 
	/// <para />Sample EBNF representation: Sysfnlib (keyword Dot)
	/// </summary>
	public class TdSysfnlib : SqlCompound, IT12DataAst
	{
		#region Child nodes
		/// <summary>
		/// Child Keyword. Match keyword 'SYSFNLIB'.
		/// </summary>
		public readonly TdKeyword Td_sysfnlib;
	
		/// <summary>
		/// Child Operator. Match .
		/// </summary>
		public readonly Miberia.AnsiSql.AST.SqlOperator Dot;
		#endregion
		
		#region Factories
	
		/// <summary>
		/// The node name.
		/// </summary>
		public const string NodeName = "Sysfnlib";
	
		/// <summary>
		/// Initialised from TdLanguageServices.InitToken. Reading this field in a constructor
		/// ensures that value has been evaluated before the node takes shape.
		/// </summary>
		private static readonly Nil InitToken = TdLanguageServices.InitToken;

		/// <summary>
		/// The null check runs in the initializer, so an ArgumentNullException is thrown before the
		/// unchecked constructor runs or InitToken is read.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdSysfnlib(TdKeyword td_sysfnlib, Miberia.AnsiSql.AST.SqlOperator dot)
			: this(MemberValidation(td_sysfnlib, dot)?td_sysfnlib:null, dot, 0)
		{
		}
		
		/// <summary>
		/// Validates the members of <see cref="TdSysfnlib"/>
		/// </summary>
		/// <exception cref="ArgumentNullException">If any of the required members are null.</exception>
		/// <returns><c>true</c> if all members are valid</returns>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdKeyword td_sysfnlib, Miberia.AnsiSql.AST.SqlOperator dot)
		{
			// Nested conditional that picks the first null member name, Td_sysfnlib ahead of Dot.
			// If neither is null, memberError stays null and no exception is thrown.
			var memberError = td_sysfnlib==null?"Td_sysfnlib":dot==null?"Dot":null;
			if(memberError!=null)
				throw new ArgumentNullException(memberError, "TdSysfnlib must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Constructor for nodes that might contain errors when subfactory validation is disabled.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSysfnlib(TdKeyword td_sysfnlib, Miberia.AnsiSql.AST.SqlOperator dot, int __filler)
			:base(0)
		{
			// The discard read of InitToken comes before the child assignments in each
			// constructor; the serializer path also reaches this one.
			_ = InitToken;
			Td_sysfnlib = td_sysfnlib;
			Dot = dot;
		}
		
		[ExcludeFromCodeCoverage]
		internal TdSysfnlib(TdKeyword td_sysfnlib, Miberia.AnsiSql.AST.SqlOperator dot, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(td_sysfnlib, dot)?td_sysfnlib:null, dot)
		{
		}

		/// <summary>
		/// Stores the children after the initializer has validated them, and passes false for the
		/// error flag together with the given location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdSysfnlib(ref LocationInfo locationInfo, TdKeyword td_sysfnlib, Miberia.AnsiSql.AST.SqlOperator dot)
			:base(ref locationInfo, false)
		{
			_ = InitToken;
			Td_sysfnlib = td_sysfnlib;
			Dot = dot;
		}
		
		[ExcludeFromCodeCoverage]
		protected TdSysfnlib(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TdSysfnlib(Sequence<PlainAtom> text)
			:base(text)
		{
			_ = InitToken;
		}
		
		/// <summary>
		/// Error nodes built here pass true for the error flag and keep both children null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdSysfnlib(ref LocationInfo locationInfo)
			:base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected TdSysfnlib(PlainAtom node)
			:base(node)
		{
			_ = InitToken;
		}
		#endregion
		
		#region AST contract
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdConstants.Sysfnlib; }
		}
		
		/// <summary>
		/// Gets the child node at the specified slot.
		/// </summary>
		/// <param name="slot">The slot to fill.</param>
		/// <param name="index">The child index.</param>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 gives the keyword and 1 gives the dot; every other index throws
			// ArgumentException. SlotCount below must stay at 2 to match.
			if (index == 0) return slot.Fill(Td_sysfnlib);
			if (index == 1) return slot.Fill(Dot);
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}
		#endregion
	
	
		#region Name mask properties
		#endregion
		
		#region Factory
		/// <summary>
		/// Left null until Factory is first read, then reused.
		/// </summary>
		static TdSysfnlib.NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<TdSysfnlib, TdSysfnlib.Builder> Factory
		{
			get
			{
				if(factory == null)
					factory = new NodeFactory();
				return factory;
			}
		}
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdSysfnlib, TdSysfnlib.Builder>
		{
			protected override TdSysfnlib CreateErrorNode(ref LocationInfo location)
			{
				return new TdSysfnlib(ref location);
			}
			
			protected override TdSysfnlib CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdSysfnlib(text);
			}
			
			public override TdSysfnlib.Builder CreateBuilder(TdSysfnlib node)
			{
				return new TdSysfnlib.Builder(node);
			}
		}
		#endregion
		
		#region Copy
		[ExcludeFromCodeCoverage]
		public TdSysfnlib Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Copies through the emitter with the existing children, then tracks the result
			// against the token source if one is given.
			var result = TdEmit.Instance.CreateSysfnlib(Td_sysfnlib, Dot);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Replacement is applied to Td_sysfnlib and then to Dot, and the new node gets no copy
			// tracking.
			var result = TdEmit.Instance.CreateSysfnlib(ctx.Apply(Td_sysfnlib), ctx.Apply(Dot));
			return result;
		}
		#endregion
		
		#region Serializer
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdSysfnlib>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			
			protected override void WriteChildren(TdSysfnlib node, SerializerContext ctx)
			{
				// Written keyword first, then dot, which is the order CreateObject reads them
				// back.
				ctx.Write(node.Td_sysfnlib);
				ctx.Write(node.Dot);
			}
			
			protected override TdSysfnlib CreateObject(SerializerContext ctx)
			{
				return new TdSysfnlib((TdKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlOperator)ctx.Read(), 0);
			}
		}
		#endregion
		
		#region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdSysfnlib>
		{
			public Builder(TdSysfnlib origin = null) : base(origin)
			{
			}
			
			public override int TypeId
			{
				get { return TdConstants.Sysfnlib; }
			}

			protected override TdSysfnlib BuildImpl()
			{
				// An origin is copied with the builder's tracker token. Without one, the emitter
				// builds from Comments, and a null-argument error becomes a missing-member
				// exception.
				if (Origin != null)
					return Origin.Copy(CopyTrackerToken);
				try
				{
					return TdEmit.Instance.Sysfnlib(Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion
		
		/// <summary>
		/// Returns the shared TdLanguageServices instance rather than a per-node object.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services
				{
					get { return TdLanguageServices.Instance; }
				}

		/// <summary>
		/// The unique serialization key.
		/// Value: 639.276.723.623.640.717
		/// </summary>
            private const long uniqueKey = 639276723623640717L;	
	}
}
