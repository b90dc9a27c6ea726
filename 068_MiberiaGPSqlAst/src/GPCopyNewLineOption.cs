/*
 * Defines an immutable syntax-tree node for a COPY newline option, with a required keyword, an
 * optional keyword and an optional expression, and the code to create, copy, rewrite, serialize
 * and build it. The internal constructors reject a null Newline, while the filler and error
 * constructors skip that check. Copy and Replace both produce new nodes through GPEmit.Instance.
 * The nested Builder collects edits and, in BuildImpl, either copies its origin or asks GPEmit for
 * a fresh node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using Miberia.Pg.Sql.Ast;

namespace Miberia.GP.Sql.Ast
{
	public class GPCopyNewLineOption : GPCompound, IPgCopyOption
	{
	    /// <summary>
	    /// Required keyword, held in slot 0.
	    /// </summary>
	    public readonly GPKeyword Newline; 
	    /// <summary>
	    /// Optional keyword in slot 1; Copy and the Builder treat it as a yes/no flag, where
	    /// present means the Aas keyword.
	    /// </summary>
	    public readonly Option<SqlKeyword> Aas; 
	    public readonly Option<SqlExpr> Value; 
	    public const string NodeName = "CopyNewLineOption";
		private static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to tag serialized data for this node type.
		/// </summary>
		private const long uniqueKey = 639276723827879610L;
	
		/// <summary>
		/// MemberValidation runs inside the initializer expression, so the check happens before
		/// delegating; it either throws or returns true, so newline passes through unchanged.
		/// </summary>
		internal GPCopyNewLineOption(GPKeyword newline, Option<SqlKeyword> aas, Option<SqlExpr> value)
		    : this(MemberValidation(newline) ? newline : null, aas, value, 0)
		{
		}

		/// <summary>
		/// Throws ArgumentNullException naming "Newline" when it is null, otherwise returns true so
		/// it fits in a conditional expression.
		/// </summary>
		private static bool MemberValidation(GPKeyword newline)
		{
		    string __ArgumentName = newline == null ? "Newline" : null;
		    if (__ArgumentName != null)
		        throw new ArgumentNullException(__ArgumentName, "GPCopyNewLineOption must not contain null members.");
		    return true;
		}

		/// <summary>
		/// The unused int only separates this overload from the validating one; members are stored
		/// with no null check, and the Serializer rebuilds nodes through it.
		/// </summary>
		protected GPCopyNewLineOption(GPKeyword newline, Option<SqlKeyword> aas, Option<SqlExpr> value, int __filler)
		    : base(0)
		{
		    Newline = newline;
		    Aas = aas;
		    Value = value;
		}

		internal GPCopyNewLineOption(
		    GPKeyword newline,
		    Option<SqlKeyword> aas,
		    Option<SqlExpr> value,
		    ref LocationInfo locationInfo)
		    : this(
		          ref locationInfo,
		          MemberValidation(newline) ? newline : null,
		          aas,
		          value)
		{
		}

		protected GPCopyNewLineOption(
		    ref LocationInfo locationInfo,
		    GPKeyword newline,
		    Option<SqlKeyword> aas,
		    Option<SqlExpr> value)
		    : base(ref locationInfo, false)
		{
		    Newline = newline;
		    Aas = aas;
		    Value = value;
		}

		protected GPCopyNewLineOption(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{
		}

		protected internal GPCopyNewLineOption(Sequence<PlainAtom> text)
		    : base(text)
		{
		}

		/// <summary>
		/// Error node at a location with no members set, made by NodeFactory.CreateErrorNode.
		/// </summary>
		protected internal GPCopyNewLineOption(
		    ref LocationInfo locationInfo)
		    : base(ref locationInfo, isError: true)
		{
		}

		protected GPCopyNewLineOption(PlainAtom node)
		    : base(node)
		{
		}

		protected override int AstType
		{
			get { return GPConstants.CopyNewLineOption; }
		}

		/// <summary>
		/// Index 0 is Newline, 1 is Aas, 2 is Value; any other index, matching SlotCount of 3,
		/// throws ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			    case 0: return slot.Fill(Newline);
			    case 1: return Aas.Fill(ref slot);
			    case 2: return Value.Fill(ref slot);
			    default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount
		{
			get { return 3; }
		}

		public static Factory<GPCopyNewLineOption,GPCopyNewLineOption.Builder> Factory
		{
			// Created on first access, then reused from the static field.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null argument keeps the current member; for aas, true sets the Aas keyword and false
		/// clears it, so Copy(aas: false) on a node with Aas returns one without it and with the
		/// same Newline and Value.
		/// </summary>
		public GPCopyNewLineOption Copy(bool? aas = null, Option<SqlExpr>? value = null,
		        ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = GPEmit.Instance.CreateCopyNewLineOption(Newline, aas.HasValue ? (aas.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Aas : (Option<SqlKeyword>)Option.Empty) : Aas, value.HasValue ? value.Value : Value);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

        /// <summary>
        /// Rebuilds the node with the context applied to each child, in slot order.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
            => GPEmit.Instance.CreateCopyNewLineOption(
					ctx.Apply<GPKeyword>(Newline), 
					ctx.Apply<SqlKeyword>(Aas), 
					ctx.Apply<SqlExpr>(Value)
				);

		private class NodeFactory : Factory<GPCopyNewLineOption,GPCopyNewLineOption.Builder>
		{
		    protected override GPCopyNewLineOption CreateErrorNode(ref LocationInfo location)
			{
			    return new GPCopyNewLineOption(ref location);
			}

		    protected override GPCopyNewLineOption CreateErrorNode(Sequence<PlainAtom> text)
			{
			    return new GPCopyNewLineOption(text);
			}

		    public override GPCopyNewLineOption.Builder CreateBuilder(GPCopyNewLineOption node)
		    {
		        return new Builder(node);
            }
		}

		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<GPCopyNewLineOption>
		{
		    public override long Key
		    {
		        get { return uniqueKey; }
		    }

		    protected override void WriteChildren(GPCopyNewLineOption node,
    		    SerializerContext ctx)
		    {
		        // The write order Newline, Aas, Value must match the read order in CreateObject.
		        ctx.Write(node.Newline);
		        node.Aas.Serialize(ctx);
		        node.Value.Serialize(ctx);
		    }

		    protected override GPCopyNewLineOption CreateObject(SerializerContext ctx)
		    {
		        // C# evaluates arguments left to right, so the children are read in written order.
		        return new GPCopyNewLineOption((GPKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlExpr>.Read(ctx), 0);
		    }
		}
		
		public new class Builder : CompoundBuilder<GPCopyNewLineOption>
		{
		    /// <summary>
		    /// Null means unset; from an origin it becomes true only when the origin has Aas.
		    /// </summary>
		    private bool? aas;
		    private BaseBuilder.Member<SqlExpr> value;

			public Builder(GPCopyNewLineOption origin = null) : base(origin)
			{
			    if (origin != null) 
				{		
					if (origin.Aas.HasValue) aas = origin.Aas.HasValue;
					if (origin.Value.HasValue) value.Value = origin.Value.Value;
				}
			}

		    public override int TypeId
		    {
		        get { return GPConstants.CopyNewLineOption; }
		    }

			public bool? Aas
			{
		        get { return aas; }
		        set {
		            aas = value;
		            SetModified();
		        }
			}

			public SqlExpr Value
			{
		        get { return value.Value; }
		        set { this.value.SetValue(value, this); }
			}

            public TBuilder GetValueBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder,IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                value.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetValueSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.value);
            }

            /// <summary>
            /// With an origin, aas becomes null when it equals whether the origin has Aas, so Copy
            /// keeps the keyword; with Aas present, true gives null and false clears it. Value
            /// comes from a pending sub-builder if one exists, else the stored expression.
            /// </summary>
            protected override GPCopyNewLineOption BuildImpl()
			{
                if(Origin != null)
                    return Origin.Copy(aas: aas == Origin.Aas.HasValue ? null : aas, value: Option.New(value.Builder?.Build() ?? value.Value), trackerTokenSource: CopyTrackerToken);

                // Without an origin, GPEmit builds the node from the flag, value and comments; any
                // ArgumentNullException is rethrown as the exception GetMissingMemberException
                // makes from it.
                try
                {
				    return GPEmit.Instance.CopyNewLineOption(aas, value.Builder?.Build() ?? value.Value, Comments);
                }
				catch(ArgumentNullException e)
				{
				    throw GetMissingMemberException(e);
				}
			}
		}
	}
}
