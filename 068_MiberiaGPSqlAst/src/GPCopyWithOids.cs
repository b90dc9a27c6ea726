/*
 * Defines an immutable syntax-tree node for a COPY WITH OIDS option, holding a required keyword
 * and an optional literal value, with the code to create, copy, rewrite, serialize and build it.
 * The internal constructors reject a null Oids; the filler constructor used by the Serializer and
 * the error constructors used by NodeFactory skip that check. Copy and Replace create new nodes
 * through GPEmit.Instance. The nested Builder tracks only the value and builds either a copy of
 * its origin or a fresh node from GPEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using Miberia.Pg.Sql.Ast;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;

namespace Miberia.GP.Sql.Ast
{
	public class GPCopyWithOids : GPCompound, IPgCopyWithOption
	{
	    /// <summary>
	    /// Required keyword in slot 0; Copy always carries it over unchanged.
	    /// </summary>
	    public readonly PgKeyword Oids; 
	    /// <summary>
	    /// Optional literal in slot 1.
	    /// </summary>
	    public readonly Option<SqlLiteralExpr> Value; 
	    public const string NodeName = "CopyWithOids";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723827873761L;
	
		internal GPCopyWithOids(PgKeyword oids, Option<SqlLiteralExpr> value)
		    : this(MemberValidation(oids) ? oids : null, value, 0)
		{
		}

		/// <summary>
		/// Throws ArgumentNullException naming "Oids" when it is null, otherwise returns true so
		/// the constructor initializer can pass oids on.
		/// </summary>
		private static bool MemberValidation(PgKeyword oids)
		{
		    string __ArgumentName = oids == null ? "Oids" : null;
		    if (__ArgumentName != null)
		        throw new ArgumentNullException(__ArgumentName, "GPCopyWithOids must not contain null members.");
		    return true;
		}

		/// <summary>
		/// The int only separates this overload from the validating one and skips the null check.
		/// </summary>
		protected GPCopyWithOids(PgKeyword oids, Option<SqlLiteralExpr> value, int __filler)
		    : base(0)
		{
		    Oids = oids;
		    Value = value;
		}

		internal GPCopyWithOids(
		    PgKeyword oids,
		    Option<SqlLiteralExpr> value,
		    ref LocationInfo locationInfo)
		    : this(
		          ref locationInfo,
		          MemberValidation(oids) ? oids : null,
		          value)
		{
		}

		protected GPCopyWithOids(
		    ref LocationInfo locationInfo,
		    PgKeyword oids,
		    Option<SqlLiteralExpr> value)
		    : base(ref locationInfo, false)
		{
		    Oids = oids;
		    Value = value;
		}

		protected GPCopyWithOids(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text atoms, used by NodeFactory.
		/// </summary>
		protected internal GPCopyWithOids(Sequence<PlainAtom> text)
		    : base(text)
		{
		}

		protected internal GPCopyWithOids(
		    ref LocationInfo locationInfo)
		    : base(ref locationInfo, isError: true)
		{
		}

		protected GPCopyWithOids(PlainAtom node)
		    : base(node)
		{
		}

		protected override int AstType
		{
			get { return GPConstants.CopyWithOids; }
		}

		/// <summary>
		/// Index 0 is Oids and 1 is Value; any other index throws, matching SlotCount of 2.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
			    case 0: return slot.Fill(Oids);
			    case 1: return Value.Fill(ref slot);
			    default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount
		{
			get { return 2; }
		}

		public static Factory<GPCopyWithOids,GPCopyWithOids.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// A null value keeps the current Value; any supplied option, even an empty one, replaces
		/// it.
		/// </summary>
		public GPCopyWithOids Copy(Option<SqlLiteralExpr>? value = null,
		        ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = GPEmit.Instance.CreateCopyWithOids(Oids, value.HasValue ? value.Value : Value);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

        /// <summary>
        /// Applies the context to both children and emits a new node.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
            => GPEmit.Instance.CreateCopyWithOids(
					ctx.Apply<PgKeyword>(Oids), 
					ctx.Apply<SqlLiteralExpr>(Value)
				);

		private class NodeFactory : Factory<GPCopyWithOids,GPCopyWithOids.Builder>
		{
		    protected override GPCopyWithOids CreateErrorNode(ref LocationInfo location)
			{
			    return new GPCopyWithOids(ref location);
			}

		    protected override GPCopyWithOids CreateErrorNode(Sequence<PlainAtom> text)
			{
			    return new GPCopyWithOids(text);
			}

		    public override GPCopyWithOids.Builder CreateBuilder(GPCopyWithOids node)
		    {
		        return new Builder(node);
            }
		}

		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<GPCopyWithOids>
		{
		    public override long Key
		    {
		        get { return uniqueKey; }
		    }

		    protected override void WriteChildren(GPCopyWithOids node,
    		    SerializerContext ctx)
		    {
		        // Oids is written first and Value second, the order CreateObject reads them back.
		        ctx.Write(node.Oids);
		        node.Value.Serialize(ctx);
		    }

		    protected override GPCopyWithOids CreateObject(SerializerContext ctx)
		    {
		        return new GPCopyWithOids((PgKeyword)ctx.Read(), Option<SqlLiteralExpr>.Read(ctx), 0);
		    }
		}
		
		public new class Builder : CompoundBuilder<GPCopyWithOids>
		{
		    /// <summary>
		    /// Holds either a stored literal or a pending sub-builder for it.
		    /// </summary>
		    private BaseBuilder.Member<SqlLiteralExpr> value;

			/// <summary>
			/// Only a present origin Value is copied into the builder.
			/// </summary>
			public Builder(GPCopyWithOids origin = null) : base(origin)
			{
			    if (origin != null) 
				{		
					if (origin.Value.HasValue) value.Value = origin.Value.Value;
				}
			}

		    public override int TypeId
		    {
		        get { return GPConstants.CopyWithOids; }
		    }

			public SqlLiteralExpr Value
			{
		        get { return value.Value; }
		        set { this.value.SetValue(value, this); }
			}

            /// <summary>
            /// Returns a sub-builder for Value, tracked in the value member so BuildImpl builds it.
            /// </summary>
            public TBuilder GetValueBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
                where TNode : SqlLiteralExpr
                where TBuilder : BaseBuilder,IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlLiteralExpr
            {
                value.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reads and writes the value member by reference.
            /// </summary>
            public MemberProxy<SqlLiteralExpr> GetValueSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.value);
            }

            protected override GPCopyWithOids BuildImpl()
			{
                // With an origin, Copy always receives an option built from the pending
                // sub-builder if one exists, else from the stored literal.
                if(Origin != null)
                    return Origin.Copy(value: Option.New(value.Builder?.Build() ?? value.Value), trackerTokenSource: CopyTrackerToken);

                try
                {
				    // Without an origin, GPEmit builds the node from the value and comments; any
				    // ArgumentNullException is rethrown through GetMissingMemberException.
				    return GPEmit.Instance.CopyWithOids(value.Builder?.Build() ?? value.Value, Comments);
                }
				catch(ArgumentNullException e)
				{
				    throw GetMissingMemberException(e);
				}
			}
		}
	}
}
