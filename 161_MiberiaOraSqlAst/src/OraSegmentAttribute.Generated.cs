/*
 * Defines the exceptions clause node, a compound with three fixed children, and the abstract
 * OraForClause base. A node comes from one of three places: the internal constructors, which
 * reject null members; the serializer, which reads children in the order it writes them; or the
 * lazily created factory, which makes error nodes. Children are exposed by index through GetSlot
 * and SlotCount, while Copy and Replace rebuild the node through OraEmit.Instance. The nested
 * Builder edits only the table name and either copies an origin node or asks OraEmit for a new
 * clause.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	#region Productions
	#region UnitaryNodes

	#region OraExceptionsClause

	public partial class OraExceptionsClause : OraCompound
	{
		public const string NodeName = "ExceptionsClause";

		#region Constructors
		/// <summary>
		/// Validating entry point. MemberValidation runs inside the constructor initializer and
		/// throws if any member is null. Otherwise it returns true, so exceptions passes through
		/// unchanged to the storing constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraExceptionsClause(
			OraKeyword exceptions,
			SqlKeyword into,
			SqlName tableName
		) : this(
			MemberValidation(exceptions, into, tableName) ? exceptions : null,
			into,
			tableName,
			0
		) {}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			OraKeyword exceptions,
			SqlKeyword into,
			SqlName tableName
		)
		{
			// Reports only the first null member in declaration order; with into and tableName
			// both null, the exception names Into.
			var inner = exceptions == null ? nameof(Exceptions) :
				into == null ? nameof(Into) :
				tableName == null ? nameof(TableName) :
				null;
			if (inner != null)
				throw new ArgumentNullException(inner, $"{nameof(OraExceptionsClause)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores members without validation. The trailing int only separates this overload from
		/// the validating one, and the serializer's CreateObject calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraExceptionsClause
		(
			OraKeyword exceptions,
			SqlKeyword into,
			SqlName tableName,
			int __filler
		) : base(0)
		{
			this.Exceptions = exceptions;
			this.Into = into;
			this.TableName = tableName;
		}
		
		[ExcludeFromCodeCoverage]
		internal OraExceptionsClause(
			OraKeyword exceptions,
			SqlKeyword into,
			SqlName tableName,
			ref LocationInfo locationInfo
		) : this(
			ref locationInfo,
			MemberValidation(exceptions, into, tableName) ? exceptions : null,
			into,
			tableName
		) {}

		[ExcludeFromCodeCoverage]
		protected OraExceptionsClause(
			 ref LocationInfo locationInfo,
			OraKeyword exceptions,
			SqlKeyword into,
			SqlName tableName
		) : base(ref locationInfo, false)
		{
			this.Exceptions = exceptions;
			this.Into = into;
			this.TableName = tableName;
		}

		[ExcludeFromCodeCoverage]
		protected OraExceptionsClause
		(
			ref LocationInfo locationInfo,
			bool isError
		) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraExceptionsClause
		(
			Sequence<PlainAtom> text
		) : base(text)
		{
		}

		/// <summary>
		/// Passing true marks the node as an error node. NodeFactory.CreateErrorNode builds located
		/// error nodes through this overload and text error nodes through the Sequence overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraExceptionsClause
		(
			ref LocationInfo locationInfo
		) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraExceptionsClause
		(
			PlainAtom node
		) : base(node)
		{
		}

		#endregion

		[ExcludeFromCodeCoverage]
		protected override int
		AstType
		{
			get
			{
				return OraConstants.ExceptionsClause;
			}
		}

		/// <summary>
		/// Slot indexes follow member order: 0 Exceptions, 1 Into, 2 TableName. Any other index
		/// throws, so SlotCount must stay 3 and both must change together with the fields.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int
		GetSlot
		(
			int index,
			ref Slot slot
		)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(this.Exceptions);

				case 1:
					return slot.Fill(this.Into);

				case 2:
					return slot.Fill(this.TableName);

				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int
		SlotCount
		{
			get
			{
				return 3;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraExceptionsClause, OraExceptionsClause.Builder>
		{
			protected override OraExceptionsClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraExceptionsClause(ref location);
			}

			protected override OraExceptionsClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraExceptionsClause(text);
			}

			public override Builder CreateBuilder(OraExceptionsClause node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Created on the first read of Factory and reused for later reads.
		/// </summary>
		private static NodeFactory factory;

		/// <summary>
		/// Key the exported serializer reports for this node type.
		/// </summary>
		private const long uniqueKey = 639276723778364082L;

		[ExcludeFromCodeCoverage]
		public static Factory<OraExceptionsClause, Builder> Factory
		{
			get
			{
				return factory
					?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Exported for composition as a serializer delegate. WriteChildren and CreateObject must
		/// use the same child order, or a stream would be read back into the wrong members.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraExceptionsClause>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraExceptionsClause node, SerializerContext ctx)
			{
				ctx.Write(node.Exceptions);
				ctx.Write(node.Into);
				ctx.Write(node.TableName);
			}

			protected override OraExceptionsClause CreateObject(SerializerContext ctx)
			{
				OraKeyword exceptions = (OraKeyword)ctx.Read();
				SqlKeyword into = (SqlKeyword)ctx.Read();
				SqlName tableName = (SqlName)ctx.Read();
				return new OraExceptionsClause(
					exceptions,
					into,
					tableName,
					0
				);
			}
		}

		/// <summary>
		/// Only the table name can be replaced; null keeps the current one, and both keywords are
		/// reused. TrackCopy then links the copy to this node using the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraExceptionsClause Copy(
			SqlName tableName = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			OraExceptionsClause copy = OraEmit.Instance.CreateExceptionsClause(
				Exceptions,
				Into,
				tableName ?? TableName
			);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateExceptionsClause(
			ctx.Apply(this.Exceptions),
			ctx.Apply(this.Into),
			ctx.Apply(this.TableName));
		}

		#region Custom Builder
		/// <summary>
		/// Mutable builder for the clause. It has no keyword members, so only the table name can be
		/// set or replaced.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraExceptionsClause>
		{
			public Builder(OraExceptionsClause origin = null) : base(origin)
			{
				if (origin != null)
				{
				this.tableName.Value = origin.TableName;
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.ExceptionsClause;
				}
			}

			
			private Member<SqlName> tableName;
			

			
			public SqlName TableName
			{
				get
				{
					return this.tableName.Value;
				}

				set
				{
					// Rejects null with the property name in the message; the builder itself is
					// passed to SetValue along with the new value.
					this.tableName.SetValue((value as SqlName) ?? throw new ArgumentNullException(nameof(value), $"{nameof(TableName)} value can't be null."), this);
				}
			}

			public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.tableName);
			}

			public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.tableName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetTableNameSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, builder => ref builder.tableName);
			}


			/// <summary>
			/// With an origin, the result is a copy of it carrying the builder's table name and
			/// copy-tracking token. Otherwise a new clause is emitted with the builder's comments.
			/// </summary>
			protected override OraExceptionsClause BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						this.tableName.GetValue(),
						CopyTrackerToken
					);
				}

				try
				{
					return OraEmit.Instance.ExceptionsClause(
						this.tableName.GetValue(),
						Comments
					);
				}
				catch(ArgumentNullException e)
				{
					// Turns a null-argument failure from OraEmit into the builder's missing-member
					// exception.
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion
	}
	#endregion
	#endregion
	#region Sequences

	#endregion
	#region Tokens

	#endregion
	#region Enums

	#endregion
	#region ChoiceNodes

	#endregion
	#region Abstract Classes

	#region OraForClause
	public abstract partial class OraForClause : OraCompound
	{
		/// <summary>
		/// Abstract base with no members of its own. Its constructors mirror the storing, located,
		/// error and text forms so derived clauses can chain to them.
		/// </summary>
		public const string NodeName = "ForClause";

		#region Constructors
		[ExcludeFromCodeCoverage]
		protected OraForClause
		(
			int __filler
		) : base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraForClause
		(
			ref LocationInfo locationInfo,
			bool isError
		) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraForClause
		(
			Sequence<PlainAtom> text
		) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraForClause
		(
			ref LocationInfo locationInfo
		) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraForClause
		(
			PlainAtom node
		) : base(node)
		{
		}
		#endregion
	}

	#endregion
	#endregion
	#endregion
	#region CompilationUnit
	#endregion
}
