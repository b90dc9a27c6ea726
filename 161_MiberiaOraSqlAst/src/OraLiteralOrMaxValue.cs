/*
 * Represents a parsed node with a single child slot that holds either a SqlKeyword or a SqlExpr,
 * carried as a Choice in MaxvalueOrLiteral. The internal constructors reject a Choice with a null
 * Value through MemberValidation, then chain to protected constructors that store it. The other
 * constructors build error nodes from a location, raw text or an atom, and leave the member unset.
 * Tree walkers read the child through GetSlot at index 0, Copy and Replace emit new nodes through
 * OraEmit.Instance, and the nested Serializer writes and reads the single Choice. The nested
 * Builder collects an edited value and turns it into a node in BuildImpl, copying the origin node
 * when there is one.
 */
using System;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// AST node: LiteralOrMaxValue
	/// </summary>
	public class OraLiteralOrMaxValue : OraCompound
	{
		/// <summary>
		/// Holds whichever alternative was parsed. The internal constructors refuse a Choice whose
		/// Value is null, but error nodes and deserialized nodes are built without that check.
		/// </summary>
		public readonly
			Choice<SqlKeyword, SqlExpr> MaxvalueOrLiteral;

		public const string NodeName = "LiteralOrMaxValue";
		static NodeFactory factory;

		#region AST structure

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(Choice<SqlKeyword, SqlExpr> maxvalueOrLiteral)
		{
			// Records the name of the null member so the exception can name it; with one member,
			// only MaxvalueOrLiteral can be reported.
			string emptyMember = null;

			if (maxvalueOrLiteral.Value == null)
				emptyMember = "MaxvalueOrLiteral";

			if (emptyMember != null)
			{
				// Throws instead of returning false, so the conditional in the calling
				// constructors always passes the argument through unchanged and never uses
				// default.
				throw new ArgumentNullException(emptyMember, "OraLiteralOrMaxValue must not contain null members."); } return true;
		}


		/// <exclude/>
		[ExcludeFromCodeCoverage]
		internal OraLiteralOrMaxValue(Choice<SqlKeyword, SqlExpr> maxvalueOrLiteral) : this(MemberValidation(maxvalueOrLiteral) ? maxvalueOrLiteral : default, 0) { }

		/// <summary>
		/// Runs the same check as the location-free constructor, then chains to the protected
		/// constructor that records locationInfo and marks the node as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraLiteralOrMaxValue(Choice<SqlKeyword, SqlExpr> maxvalueOrLiteral, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(maxvalueOrLiteral) ? maxvalueOrLiteral : default) { }

		/// <summary>
		/// The int argument is never read; it only selects this overload, which stores the Choice
		/// without validation and is the one the Serializer calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLiteralOrMaxValue(Choice<SqlKeyword, SqlExpr> maxvalueOrLiteral, int __filler) : base(0)
		{ 
			this.MaxvalueOrLiteral = maxvalueOrLiteral;
		}


		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected OraLiteralOrMaxValue(ref LocationInfo locationInfo, Choice<SqlKeyword, SqlExpr> maxvalueOrLiteral) : base(ref locationInfo, false)
		{ 
			this.MaxvalueOrLiteral = maxvalueOrLiteral;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected OraLiteralOrMaxValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected internal
		OraLiteralOrMaxValue(Sequence<PlainAtom> text) : base(text)
		{
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected internal
		OraLiteralOrMaxValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected
		OraLiteralOrMaxValue(PlainAtom node) : base(node)
		{
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.LiteralOrMaxValue;
			}
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the only slot, matching SlotCount of 1, and any other index throws.
			if (index == 0)// MaxvalueOrLiteral
			{
				return MaxvalueOrLiteral.Fill(ref slot);
			} 
			throw new System.ArgumentException("Index out of bounds");
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		#endregion

		/// <summary>
		/// A NodeFactory for OraLiteralOrMaxValue.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraLiteralOrMaxValue, Builder> Factory
		{
			get
			{
				// The factory is created on first access, and the same instance is returned
				// afterwards.
				return factory ?? (factory = new NodeFactory());
			}
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		public OraLiteralOrMaxValue Copy(
			Choice<SqlKeyword, SqlExpr> maxvalueOrLiteral = default(Choice<SqlKeyword, SqlExpr>),
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A Choice with Kind 0, as in the parameter's default, counts as not given, so the
			// current MaxvalueOrLiteral is reused. For example, Copy() yields a node with the same
			// child.
			var result = OraEmit.Instance.CreateLiteralOrMaxValue((maxvalueOrLiteral.Kind == 0 ? MaxvalueOrLiteral : maxvalueOrLiteral));
			// Links the new node to this one through the caller's token source, which is null by
			// default.
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <exclude/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to the child and emits a fresh node from the result;
			// this node's readonly field is not changed.
			var comp = OraEmit.Instance.CreateLiteralOrMaxValue(
				ctx.Apply(MaxvalueOrLiteral));

			return comp;
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraLiteralOrMaxValue, Builder>
		{
			protected override OraLiteralOrMaxValue CreateErrorNode(ref LocationInfo location)
			{
				return new OraLiteralOrMaxValue(ref location);
			}
			protected override OraLiteralOrMaxValue CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraLiteralOrMaxValue(text);
			}
			public override Builder CreateBuilder(OraLiteralOrMaxValue node)
			{
				return new Builder(node);
			}
		}
		/// <exclude/>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<OraLiteralOrMaxValue>
		{
			public override long Key
			{
				get
				{
						return uniqueKey;
				}
			}
			protected override void WriteChildren(OraLiteralOrMaxValue node, SerializerContext ctx)
			{
				node.MaxvalueOrLiteral.Serialize(ctx);
			}
			protected override OraLiteralOrMaxValue CreateObject(SerializerContext ctx)
			{
				// Reads the Choice that WriteChildren wrote and builds the node through the
				// unvalidated constructor.
				return new OraLiteralOrMaxValue(Choice<SqlKeyword, SqlExpr>.Read(ctx), 0);
			}
		}
		/// <exclude/>
		private
		const long uniqueKey = 639276723778867525;

		/// <summary>
		/// A minimal default builder for OraLiteralOrMaxValue that can always be constructed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraLiteralOrMaxValue>
		{
			public Builder(OraLiteralOrMaxValue origin = null) : base(origin)
			{
				if (origin != null)
				{
					// Starts from the origin's child, so an unedited builder reproduces it.
					maxvalueOrLiteral = origin.MaxvalueOrLiteral;
				}
			}
			/// <exclude/>
			public override int TypeId
			{
				get
				{
					return OraConstants.LiteralOrMaxValue;
				}
			}

			Choice<SqlKeyword, SqlExpr> maxvalueOrLiteral;
			/// <summary>
			/// Created lazily by MaxvalueOrLiteralBuilder from the current value; while it exists,
			/// BuildImpl uses its result in place of maxvalueOrLiteral.
			/// </summary>
			ChoiceBuilder<SqlKeyword, SqlExpr> maxvalueOrLiteralBuilder;
			public ChoiceBuilder<SqlKeyword, SqlExpr> MaxvalueOrLiteralBuilder
			{
				get
				{
					return maxvalueOrLiteralBuilder ?? (maxvalueOrLiteralBuilder = CreateChoiceBuilder(maxvalueOrLiteral));
				}
			}
			public Choice<SqlKeyword, SqlExpr> MaxvalueOrLiteral
			{
				get
				{
					return maxvalueOrLiteral;
				}
				set
				{
					// A null Value is refused only for builders without an origin; with an origin
					// it is accepted and passed on to Copy at build time.
					if (Origin == null && value.Value == null)
						throw new System.ArgumentNullException("value", "MaxvalueOrLiteral value can't be null.");
					maxvalueOrLiteral = value;
					SetModified();
					// Drops any child builder, so the next build uses the value just set and not a
					// stale builder's result.
					maxvalueOrLiteralBuilder = null;
				}
			}
			/// <exclude/>
			protected override OraLiteralOrMaxValue BuildImpl()
			{
				if (Origin != null)
				{
					var result = Origin;
					// When a child builder exists, its result is also stored back into
					// maxvalueOrLiteral, so the MaxvalueOrLiteral getter shows the last built
					// value.
					return result.Copy(
						maxvalueOrLiteralBuilder != null? maxvalueOrLiteral = maxvalueOrLiteralBuilder.Build(): maxvalueOrLiteral,
						this.CopyTrackerToken);
				}
				else
				{
					try
					{
						// Builds a node from scratch. An ArgumentNullException raised here is
						// rethrown as the exception that GetMissingMemberException returns.
						return OraEmit.Instance.LiteralOrMaxValue(
							maxvalueOrLiteralBuilder != null? maxvalueOrLiteral = maxvalueOrLiteralBuilder.Build(): maxvalueOrLiteral
						);
					}
					catch(ArgumentNullException e)
					{
						throw GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
