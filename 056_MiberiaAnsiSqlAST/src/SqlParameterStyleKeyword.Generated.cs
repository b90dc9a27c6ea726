/*
 * Represents a parameter-style keyword as an immutable syntax-tree node that holds one
 * SqlParameterStyle child, together with its factory, serializer and mutable builder. Callers
 * create instances through Factory, Builder or Copy, and these go through SqlEmit.Instance. The
 * internal constructors null-check the child first, while the protected ones taking __filler or a
 * location assign it without checks. Error nodes built by NodeFactory leave StyleKeyword
 * unassigned. The Builder keeps the style as a ParameterStyle value. When the Builder starts from
 * an existing node, it rebuilds through Copy so that copy tracking follows the origin.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>SYNTAX: ParameterStyleKeyword</summary>
	///<remarks><para>StyleKeyword: SqlParameterStyle</para></remarks>
	public class SqlParameterStyleKeyword: SqlStyleKeyword
	{
		/// <summary>
		/// Stays null in nodes made by the error-node constructors, which never assign it.
		/// </summary>
		public readonly SqlParameterStyle StyleKeyword;

		static NodeFactory factory;
		
		new public const string NodeName = "ParameterStyleKeyword";
		
		/// <summary> Do not use to create new instances.</summary>
		 [ExcludeFromCodeCoverage]
		internal SqlParameterStyleKeyword(SqlParameterStyle styleKeyword) : this(MemberValidation(styleKeyword) ? styleKeyword : null, 0)
		{
		}
		
		/// <summary>
		/// This runs inside the constructor initializer, so the null check happens before the
		/// chained and base constructors. It either throws or returns true, so the ternary always
		/// passes the argument through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlParameterStyle styleKeyword) 
		{
			if (styleKeyword == null)
				throw new ArgumentNullException("StyleKeyword", "SqlParameterStyleKeyword must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The __filler argument only gives this overload a signature distinct from the validating
		/// internal constructor. Because it skips validation, the serializer calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlParameterStyleKeyword(SqlParameterStyle styleKeyword, int __filler) : base(0)
		{
			this.StyleKeyword = styleKeyword;
		}
		
		/// <summary> Do not use to create new instances.</summary>
		[ExcludeFromCodeCoverage]
		internal SqlParameterStyleKeyword(SqlParameterStyle styleKeyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(styleKeyword) ? styleKeyword : null)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlParameterStyleKeyword(ref LocationInfo locationInfo, SqlParameterStyle styleKeyword) : base(ref locationInfo, false)
		{
			this.StyleKeyword = styleKeyword;
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlParameterStyleKeyword(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal SqlParameterStyleKeyword(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// Error-node constructor: it passes isError as true and leaves StyleKeyword null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlParameterStyleKeyword(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected SqlParameterStyleKeyword(PlainAtom node) : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SqlConstants.ParameterStyleKeyword; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the only slot, matching a SlotCount of 1; any other index throws.
			switch(index)
			{
			case 0: return slot.Fill(StyleKeyword);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		
		[ExcludeFromCodeCoverage]
		public static Factory<SqlParameterStyleKeyword, Builder> Factory
		{
			get
			{
				// The factory is created on first access and then reused from the static field.
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		[ExcludeFromCodeCoverage]
		public SqlParameterStyleKeyword Copy(ParameterStyle? styleKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps this node's existing StyleKeyword instance, while a value
			// produces a new child through SqlEmit.Instance.ParameterStyle. For example, Copy()
			// reuses StyleKeyword, and Copy(s) wraps s in a fresh child.
			var result = SqlEmit.Instance.CreateParameterStyleKeyword(styleKeyword == null ? StyleKeyword : SqlEmit.Instance.ParameterStyle(styleKeyword.Value));
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// ctx.Apply runs on the child and the result is wrapped in a new node; this node
			// itself is left unchanged.
			return SqlEmit.Instance.CreateParameterStyleKeyword(ctx.Apply(StyleKeyword));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory: Factory<SqlParameterStyleKeyword, Builder>
		{
		    protected override SqlParameterStyleKeyword CreateErrorNode(ref LocationInfo location)
			{
				return new SqlParameterStyleKeyword(ref location);
			}
		
			protected override SqlParameterStyleKeyword CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlParameterStyleKeyword(text);
			}
			
			public override Builder CreateBuilder(SqlParameterStyleKeyword node)
			{
				return new Builder(node);
			}
		}
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<SqlParameterStyleKeyword>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SqlParameterStyleKeyword node, SerializerContext ctx)
			{
				ctx.Write(node.StyleKeyword);
			}
			
			protected override SqlParameterStyleKeyword CreateObject(SerializerContext ctx)
			{
				// Reads the child in the order WriteChildren wrote it and uses the non-validating
				// constructor.
				return new SqlParameterStyleKeyword((SqlParameterStyle)ctx.Read(), 0);
			}
		}
		
		/// <summary>
		/// Key reported by Serializer for this node type.
		/// </summary>
		const long uniqueKey = 639276723486333420;
		
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<SqlParameterStyleKeyword>
		{
			ParameterStyle styleKeyword;
			
			public Builder(SqlParameterStyleKeyword origin = null): base(origin)
			{
				if (origin != null)
				{
                    // Stores the origin child's Kind cast to ParameterStyle, so the builder holds
                    // a plain value rather than the child node.
                    styleKeyword = (ParameterStyle)origin.StyleKeyword.Kind;
                           
                 }
			}
			
			public override int TypeId { get { return SqlConstants.ParameterStyleKeyword; } }
			public ParameterStyle StyleKeyword
			{
				get
				{
					return styleKeyword;
				}
				set
				{
					styleKeyword = value;
					SetModified();
				}
			}
			
			protected override SqlParameterStyleKeyword BuildImpl()
			{
				// With an origin, Copy always receives a non-null value, so the result gets a
				// newly created StyleKeyword even if the property was never set.
				if (Origin != null) 
					return Origin.Copy(
						styleKeyword,
						CopyTrackerToken);
				// Without an origin, styleKeyword is the enum default unless it was set. Any
				// ArgumentNullException raised here is rethrown through GetMissingMemberException.
				try 
				{
					return SqlEmit.Instance.ParameterStyleKeyword(
					    styleKeyword,
						Comments);
				}
				catch (ArgumentNullException argumentNull)
				{
					throw GetMissingMemberException(argumentNull);
				}
			}
		}
	}
}
