/*
 * Models a DB2 column-attribute clause as an immutable syntax-tree node with two required keyword
 * children, Column and Attributes. Internal constructors check both children for null and then
 * hand off to protected constructors that only assign the fields. The serializer calls the
 * unchecked constructor directly. Children are exposed by position through GetSlot and SlotCount,
 * and copies and rewrites are built through Db2Emit. A nested Builder and a lazily created
 * NodeFactory provide the editing and error-node entry points.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// Node that represents column attributes DB2 SELECT statement
	/// </summary>
	public class Db2ColumnAttributes : Db2Compound
	{
		#region Constants

		/// <summary>Node name</summary>
		public const string NodeName = "ColumnAttributes";

		#endregion

		#region Slots

		/// <summary>The COLUMN keyword</summary>
		public readonly SqlKeyword Column;

		/// <summary>The IMPLICITLYHIDDEN | HIDDEN/INVISIBLE/VISIBLE</summary>
		public readonly SqlKeyword Attributes;

		#endregion

		#region Constructors

		/// <summary>
		/// Validation runs inside the constructor initializer, so a null argument throws before the
		/// base constructor executes. The null branch of the ternary is never reached, because
		/// MemberValidation either returns true or throws.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal Db2ColumnAttributes(SqlKeyword column, SqlKeyword attributes)
			: this(MemberValidation(column, attributes) ? column : null, attributes, 0)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		static bool MemberValidation(SqlKeyword column, SqlKeyword attributes)
		{
			// Column is checked first, so when both are null the exception names "Column". That
			// name becomes the exception's parameter name, which the Builder passes to
			// GetMissingMemberException.
			var message = column == null ? "Column" :
				attributes == null ? "Attributes" :
				null;
			if (message != null)
			{
				throw new ArgumentNullException(message, "Db2ColumnAttributes must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The unused int parameter only tells this overload apart from the validating one. It
		/// assigns without any null check, which is why deserialization calls it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected Db2ColumnAttributes(SqlKeyword column, SqlKeyword attributes, int __filler)
			: base(0)
		{
			Column = column;
			Attributes = attributes;
		}

		/// <summary>
		/// Same check as the first constructor, but it also records a source location, passed by
		/// reference to the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		internal Db2ColumnAttributes(SqlKeyword column, SqlKeyword attributes, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(column, attributes) ? column : null, attributes)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected Db2ColumnAttributes(ref LocationInfo locationInfo, SqlKeyword column, SqlKeyword attributes)
			: base(ref locationInfo, false)
		{
			Column = column;
			Attributes = attributes;
		}

		#region Error node constructors

		/// <summary>
		/// Error-node constructors leave both slots unassigned; the NodeFactory creates them from a
		/// location or from raw text.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected Db2ColumnAttributes(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal Db2ColumnAttributes(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected internal Db2ColumnAttributes(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected Db2ColumnAttributes(PlainAtom node)
			: base(node)
		{
		}// constructor

		#endregion

		#endregion

		#region Properties

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override int AstType { get { return Db2Constants.ColumnAttributes; } }

		#endregion

		#region Children

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is Column and index 1 is Attributes, matching a SlotCount of 2; any other
			// index throws.
			switch (index)
			{
				case 0:
					return slot.Fill(Column);
				case 1:
					return slot.Fill(Attributes);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}// method

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override int SlotCount { get { return 2; } }

		#endregion

		#region Node Factory

		/// <summary>
		/// Created on the first read of Factory and reused for every later read.
		/// </summary>
		static NodeFactory factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public static Factory<Db2ColumnAttributes, Builder> Factory
		{
			get
			{
				if(factory == null)
					factory = new NodeFactory();
				return factory;
			}
		}// property

		// Nested Node Factory
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		class NodeFactory : Factory<Db2ColumnAttributes, Builder>
		{
			protected override Db2ColumnAttributes CreateErrorNode(ref LocationInfo location)
			{
				return new Db2ColumnAttributes(ref location);
			}

			protected override Db2ColumnAttributes CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2ColumnAttributes(text);
			}

			public override Builder CreateBuilder(Db2ColumnAttributes node)
			{
				return new Builder(node);
			}
		}// class NodeFactory

		#endregion

		#region Copying

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public Db2ColumnAttributes Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Passes the current child keywords to Db2Emit, then TrackCopy links the new node to
			// this one using the optional token source.
			var node = Db2Emit.Instance.CreateColumnAttributes(this.Column, this.Attributes);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		#endregion

		#region Rewriting

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply, and Db2Emit assembles the results into a new
			// node, leaving this node unchanged.
			return Db2Emit.Instance.CreateColumnAttributes(ctx.Apply(this.Column), ctx.Apply(this.Attributes));
		}

		#endregion

		#region Serializer

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		[System.ComponentModel.Composition.Export(typeof (ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2ColumnAttributes>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(Db2ColumnAttributes node, SerializerContext ctx)
			{
				// Children are written Column then Attributes. CreateObject reads them back in
				// that order because C# evaluates the two ctx.Read arguments left to right.
				ctx.Write(node.Column);
				ctx.Write(node.Attributes);
			}// method

			protected override Db2ColumnAttributes CreateObject(SerializerContext ctx)
			{
				return new Db2ColumnAttributes((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}// method
		}// class Serializer

		const long uniqueKey = 639276723740106993L;

		#endregion

		#region Builder

		/// <summary>Node Builder</summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
		public class Builder : CompoundBuilder<Db2ColumnAttributes>
		{
			public Builder(Db2ColumnAttributes origin = null)
				: base(origin)
			{
			}

			public override int TypeId { get { return Db2Constants.ColumnAttributes; } }

			protected override Db2ColumnAttributes BuildImpl()
			{
				// With an origin the build is a tracked copy. Without one, Db2Emit builds from
				// Comments, and any null-argument failure is rethrown as a missing-member
				// exception.
				if (Origin != null)
				{
					return Origin.Copy(CopyTrackerToken);
				}
				else
				{
					try
					{
						return global::Miberia.DB2.Sql.Ast.Db2Emit.Instance.ColumnAttributes(Comments);
					}
					catch(ArgumentNullException argNull)
					{
						throw GetMissingMemberException(argNull);
					}
				}
			}
		}// class Builder

		#endregion

	}
}
