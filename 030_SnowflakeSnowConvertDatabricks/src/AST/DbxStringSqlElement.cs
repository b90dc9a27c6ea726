/*
 * Defines the syntax node for a SQL string element, made of an opening punctuator, a text unit and
 * a closing punctuator, in that order. The quotes are held by the DbxElement base and the text in
 * Unit. GetSlot, SlotCount, the serializer and Replace all walk the three children in the same
 * Quote1, Unit, Quote2 order. Instances come from validating constructors, DbxEmit, the
 * serializer, or Builder, which can change only Unit. Error constructors build nodes carrying
 * error content instead of children.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Databricks.AST
{
	public class DbxStringSqlElement : DbxElement
	{
		public readonly DbxText Unit;
		public const string NodeName = "StringSqlElement";
		static NodeFactory factory = null;
		/// <summary>
		/// Returned as Serializer.Key, which identifies this node type to the serialization
		/// framework.
		/// </summary>
		const long uniqueKey = 638309937992765760;

		#region class member constructors
	
		/// <summary>
		/// Runs MemberValidation inside the constructor initializer. Validation either throws on a
		/// null member or returns true, so the conditional always passes quote1 through unchanged
		/// to the non-validating overload.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		internal DbxStringSqlElement(DbxPunctuator quote1, DbxText unit, DbxPunctuator quote2)
			: this(DbxStringSqlElement.MemberValidation(quote1, unit, quote2) ? quote1 : null, unit, quote2, 0)
		{
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		static bool MemberValidation(DbxPunctuator quote1, DbxText unit, DbxPunctuator quote2)
		{
			// Reports only the first null member, checked in the order Quote1, Unit, Quote2; with
			// quote1 and unit both null, the exception names Quote1.
			string argName;
			if (quote1 == null)	argName = "Quote1";
			else if (unit == null)	argName = "Unit";
			else if (quote2 == null)	argName = "Quote2";
			else argName = null;
	#pragma warning disable CS0618
			if (argName != null)
				throw new System.ArgumentNullException(argName, "DbxStringSqlElement must not contain null members.");
	#pragma warning restore CS0618
			return true;
		}
	
		/// <summary>
		/// The unused int parameter only separates this overload from the validating one; the
		/// serializer calls it to rebuild a node without running validation.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		protected DbxStringSqlElement(DbxPunctuator quote1, DbxText unit, DbxPunctuator quote2, int __filler)
			: base(quote1, quote2, 0)
		{
			this.Unit = unit;
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		internal DbxStringSqlElement(DbxPunctuator quote1, DbxText unit, DbxPunctuator quote2, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, DbxStringSqlElement.MemberValidation(quote1, unit, quote2) ? quote1 : null, unit, quote2)
		{
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		protected DbxStringSqlElement(ref Zenletia.Common.AST.LocationInfo locationInfo, DbxPunctuator quote1, DbxText unit, DbxPunctuator quote2)
			: base(ref locationInfo, quote1, quote2)
		{
			this.Unit = unit;
		}
	
		/// <summary>Creates an empty DbxStringSqlElement with error</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		protected DbxStringSqlElement(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
	
		/// <summary>Creates an error Node with CError Errors </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		protected internal DbxStringSqlElement(Sequence<PlainAtom> text)
			:base(text)
		{
		}
	
		/// <summary>Creates an error Node with an empty error content</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		protected internal DbxStringSqlElement(ref Zenletia.Common.AST.LocationInfo locationInfo)
			:base(ref locationInfo, true)
		{
		}
	
		/// <summary>Creates an error Node with a single abstract syntax node</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		protected DbxStringSqlElement(PlainAtom node) : base(node)
		{
		}
		#endregion

		#region AST-class properties and GetSlot
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return DbxConstants.StringSqlElement; }
		}

		/// <summary>
		/// Indexes 0..2 follow the child order Quote1, Unit, Quote2, matching SlotCount 3; any
		/// other index throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Quote1);
				case 1: return slot.Fill(Unit);
				case 2: return slot.Fill(Quote2);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		#endregion
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
	
		#region node Factory/Builder
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<DbxStringSqlElement, DbxStringSqlElement.Builder> Factory 
		{
			// Created on first access and kept in the static field for later calls.
			[MethodImpl(MethodImplOptions.AggressiveInlining)]
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override DbxElement CopyElement(ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(null, trackerTokenSource);
		}

		/// <summary>
		/// A null unit means keep the current Unit, so Copy cannot clear it. The quotes are always
		/// reused from this node, and the copy is recorded through TrackCopy with the given token.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public DbxStringSqlElement Copy(DbxText unit = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			DbxStringSqlElement newNode = DbxEmit.Instance.CreateStringSqlElement(Quote1, unit == null ? Unit : unit, Quote2);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each child is passed through the replacer context, and a fresh node is built from
			// the results in the same slot order.
			return DbxEmit.Instance.CreateStringSqlElement(ctx.Apply<DbxPunctuator>(Quote1), ctx.Apply<DbxText>(Unit), ctx.Apply<DbxPunctuator>(Quote2));
		}
	
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		class NodeFactory : Zenletia.Common.AST.Factory<DbxStringSqlElement, DbxStringSqlElement.Builder>
		{
			protected override DbxStringSqlElement CreateErrorNode(ref LocationInfo location)
			{
				return new DbxStringSqlElement(ref location);
			}

			protected override DbxStringSqlElement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new DbxStringSqlElement(text);
			}

			public override DbxStringSqlElement.Builder CreateBuilder(DbxStringSqlElement node)
			{
				return new DbxStringSqlElement.Builder(node);
			}
		}
	
		#endregion node Factory/Builder
	
		#region serialization code
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DbxStringSqlElement>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}
			protected override void WriteChildren(DbxStringSqlElement node, SerializerContext ctx)
			{
				ctx.Write(node.Quote1);
				ctx.Write(node.Unit);
				ctx.Write(node.Quote2);
			}
			/// <summary>
			/// C# evaluates arguments left to right, so the three ctx.Read calls return children in
			/// the order WriteChildren wrote them: Quote1, Unit, Quote2.
			/// </summary>
			protected override DbxStringSqlElement CreateObject(SerializerContext ctx)
			{
				return new DbxStringSqlElement((DbxPunctuator)ctx.Read(), (DbxText)ctx.Read(), (DbxPunctuator)ctx.Read(), 0);
			}
		}
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<DbxStringSqlElement>
		{
			/// <summary>
			/// Holds the pending Unit; it starts as the origin's Unit when an origin is given, and
			/// otherwise stays null until set.
			/// </summary>
			DbxText unit;
		
			public Builder(DbxStringSqlElement origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					unit = origin.Unit;
				}
			}
		
			public override int TypeId
			{
				get { return DbxConstants.StringSqlElement; }
			}
		
			public DbxText Unit
			{
				get
				{
					return unit;
				}
				set
				{
					// Null is rejected only for a builder without an origin. With an origin, a
					// null unit reaches Copy, which then keeps the origin's Unit.
					if (Origin == null && value == null)
						throw new ArgumentNullException("value", "Unit value can't be null.");
					this.unit = value;
					SetModified();
				}
			}
		
			/// <summary>
			/// With an origin, the node is copied with the new unit and the builder's copy tracker
			/// token. Without one, DbxEmit builds it from the unit and the gathered Comments.
			/// </summary>
			protected override DbxStringSqlElement BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(unit, CopyTrackerToken);
				}
				else
				{
					try
					{
						return DbxEmit.Instance.StringSqlElement(unit, Comments);
					}
					catch (System.ArgumentNullException inner)
					{
						throw GetMissingMemberException(inner);
					}
				}
			}
		}
	}
}
