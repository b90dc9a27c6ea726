/*
 * Models a parenthesized generator expression whose element is a plain expression, holding four
 * read-only children: the opening punctuator, the element expression, the for/if clause chain and
 * the closing punctuator. The internal constructors reject null children before delegating to
 * protected constructors that simply store them. The error-node constructors store no children.
 * The nested factory supplies error nodes and builders, and the serializer round-trips the
 * children in slot order. The builder edits the element expression and the clauses and then either
 * copies its origin or asks PyEmit for a new node, so existing nodes are never modified.
 */
#pragma warning disable
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST
{
	#region PyGenExpExp
	public class PyGenExpExp : PyGenExp
	{
	    /// <summary>
	    /// GetSlot, WriteChildren, CreateObject and Replace all use this declaration order, so a
	    /// change to the children has to be repeated in each of them.
	    /// </summary>
	    public readonly PyPunctuator Lpar;
	    public readonly PyExpr Expr;
	    public readonly PyForIfClauses ForIfClauses;
	    public readonly PyPunctuator Rpar;
	    public const string NodeName = "GenExpExp";

	    /// <summary>
	    /// Filled lazily by the Factory getter and reused afterwards.
	    /// </summary>
	    private static NodeFactory factory;
	    /// <summary>
	    /// Identifies this node type's serializer through Serializer.Key.
	    /// </summary>
	    private const long uniqueKey = 638309936253204660L;

	    public override string GetName()
	    {
	        // Requires Expr to be set; error nodes leave it unassigned.
	        return Expr.GetName();
	     }

	    #region Constructors

	    /// <summary>
	    /// The validation call sits in the argument list so it runs before the storing constructor.
	    /// It throws on any null child, so the conditional only ever yields lpar.
	    /// </summary>
	    internal PyGenExpExp(PyPunctuator lpar, PyExpr expr, PyForIfClauses forIfClauses, PyPunctuator rpar)
	        : this((MemberValidation(lpar, expr, forIfClauses, rpar) ? lpar : default(PyPunctuator)), expr, forIfClauses, rpar, 0)
	    {
	    }

	    private static bool MemberValidation(PyPunctuator lpar, PyExpr expr, PyForIfClauses forIfClauses, PyPunctuator rpar)
	    {
	        // Only the first null member in the order Lpar, Expr, ForIfClauses, Rpar is reported;
	        // if lpar and rpar are both null, the exception names Lpar.
	        var memberError =
	            (lpar == null) ? "Lpar" :
	            (expr == null) ? "Expr" :
	            (forIfClauses == null) ? "ForIfClauses" :
	            (rpar == null) ? "Rpar" :
	            null;

	        if (memberError != null)
	        {
	            throw new System.ArgumentNullException(memberError, "PyGenExpExp must not contain null members.");
	        }

	        return true;
	   }

	    /// <summary>
	    /// The int parameter is never read and exists only to separate this non-validating overload
	    /// from the internal one with the same four children.
	    /// </summary>
	    protected PyGenExpExp(PyPunctuator lpar, PyExpr expr, PyForIfClauses forIfClauses, PyPunctuator rpar, int __filler)
	        : base(0)
	    {
	        this.Lpar = lpar;
	        this.Expr = expr;
	        this.ForIfClauses = forIfClauses;
	        this.Rpar = rpar;
	    }

	    /// <summary>
	    /// Validates like the four-argument constructor and also records the source location.
	    /// </summary>
	    internal PyGenExpExp(PyPunctuator lpar, PyExpr expr, PyForIfClauses forIfClauses, PyPunctuator rpar, ref LocationInfo locationInfo)
	        : this(ref locationInfo, MemberValidation(lpar, expr, forIfClauses, rpar) ? lpar : default(PyPunctuator), expr, forIfClauses, rpar)
	    {
	    }

	    protected PyGenExpExp(ref LocationInfo locationInfo, PyPunctuator lpar, PyExpr expr, PyForIfClauses forIfClauses, PyPunctuator rpar)
	        : base(ref locationInfo, false)
	    {
	        this.Lpar = lpar;
	        this.Expr = expr;
	        this.ForIfClauses = forIfClauses;
	        this.Rpar = rpar;
	    }

	    /// <summary>
	    /// Stores no children, so Lpar, Expr, ForIfClauses and Rpar stay null on nodes built this
	    /// way.
	    /// </summary>
	    protected PyGenExpExp(ref LocationInfo locationInfo, bool isError)
	        : base(ref locationInfo, isError)
	    {
	    }

	    protected internal PyGenExpExp(Sequence<PlainAtom> text)
	        : base(text)
	    {
	    }

	    /// <summary>
	    /// Always creates an error node that has a location but no children.
	    /// </summary>
	    protected internal PyGenExpExp(ref LocationInfo locationInfo)
	        : base(ref locationInfo, true)
	    {
	    }

	    protected PyGenExpExp(PlainAtom node)
	        : base(node)
	    {
	    }

	    #endregion

	    protected override int AstType
	    {
	        get { return PyConstants.GenExpExp; }
	    }

	    /// <summary>
	    /// Slots 0 to 3 map to Lpar, Expr, ForIfClauses and Rpar; any other index throws, which
	    /// keeps it in line with SlotCount.
	    /// </summary>
	    protected override int GetSlot(int index, ref Slot slot)
	    {
	        switch (index)
	        {
	            case 0:
	                return slot.Fill(Lpar);
	            case 1:
	                return slot.Fill(Expr);
	            case 2:
	                return slot.Fill(ForIfClauses);
	            case 3:
	                return slot.Fill(Rpar);
	            default:
	                throw new System.ArgumentException("Index out of bounds");
	        }
	    }

	    protected override int SlotCount
	    {
	        get { return 4; }
	    }

	    #region Factory

	    /// <summary>
	    /// Hides the base Factory with a version typed to PyGenExpExp and its Builder.
	    /// </summary>
	    public new static Factory<PyGenExpExp, Builder> Factory
	    {
	        get
	        {
	            return factory ?? (factory = new NodeFactory());
	        }
	    }

	    #endregion

	    #region NodeFactory

	    private class NodeFactory : Factory<PyGenExpExp, Builder>
	    {
	        protected override PyGenExpExp CreateErrorNode(ref LocationInfo location)
	        {
	            return new PyGenExpExp(ref location); 
	        }

	        protected override PyGenExpExp CreateErrorNode(Sequence<PlainAtom> text)
	        {
	            return new PyGenExpExp(text); 
	        }

	        public override Builder CreateBuilder(PyGenExpExp node)
	        {
	            return new Builder(node);
	        }
	    }

	    #endregion 

	    #region Serializer

	    /// <summary>
	    /// The MEF export lets composition discover this serializer as an ISerializerDelegate.
	    /// </summary>
	    [Export(typeof(ISerializerDelegate))]
	    internal class Serializer : CompoundSerializer<PyGenExpExp>
	    {
	        public override Int64 Key
	        {
	            get { return uniqueKey; }
	        }

	        /// <summary>
	        /// The write order fixes the read order in CreateObject, where each read is cast to the
	        /// type expected at that position.
	        /// </summary>
	        protected override void WriteChildren(PyGenExpExp node, SerializerContext ctx)
	        {
	            ctx.Write<PyPunctuator>(node.Lpar);
	            ctx.Write<PyExpr>(node.Expr);
	            ctx.Write<PyForIfClauses>(node.ForIfClauses);
	            ctx.Write<PyPunctuator>(node.Rpar);
	        }

	        protected override PyGenExpExp CreateObject(SerializerContext ctx)
	        {
	            // Goes through the filler constructor, so no null check runs and no location is
	            // attached.
	            return new PyGenExpExp((PyPunctuator)ctx.Read(), (PyExpr)ctx.Read(), (PyForIfClauses)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
	        }
	    }

	    #endregion

	    /// <summary>
	    /// Only Expr and ForIfClauses can be edited; the parentheses come from the origin when
	    /// there is one.
	    /// </summary>
	    public new class Builder:CompoundBuilder<PyGenExpExp>
	    {
	        private Member<PyExpr> expr;
	        private Member<PyForIfClauses> forIfClauses;

	        /// <summary>
	        /// Copying the origin's members up front means an edit to one member leaves the other
	        /// unchanged.
	        /// </summary>
	        public Builder(PyGenExpExp origin = null) : base(origin)
	        {
	            if (origin != null)
	            {
	                this.expr.Value = origin.Expr;
	                this.forIfClauses.Value = origin.ForIfClauses;
	            }
	        }
		
	        public override int TypeId
	        {
	            get { return PyConstants.GenExpExp; }
	        }

	        public PyExpr Expr
	        {
	            get { return this.expr.Value; }
	            // A null value throws rather than clearing Expr.
	            set { this.expr.SetValue(value ?? throw new System.ArgumentNullException("value", "Expr value can't be null."), this); }
	        }

	        public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
	        {
	            // Passing the field by reference ties the returned child builder to this builder's
	            // expr member.
	            return ((IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref this.expr);
	        }


	        public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
	        {
	            this.expr.SetBuilder(builder, this);
	        }

	        public MemberProxy<PyExpr> GetExprSlot()
	        {
	            return CreateMemberProxy(this, slot => ref slot.expr);
	        }


	        public PyForIfClauses ForIfClauses
	        {
	            get { return this.forIfClauses.Value; }
	            set { this.forIfClauses.SetValue(value ?? throw new System.ArgumentNullException("value", "ForIfClauses value can't be null."), this); }
	        }

	        public TBuilder GetForIfClausesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyForIfClauses where TBuilder : BaseBuilder, IAstBuilder<TNode>
	        {
	            return ((IBaseBuilder)this).GetBuilder<PyForIfClauses, TNode, TBuilder>(factory, ref this.forIfClauses);
	        }

	        /// <summary>
	        /// Convenience overload that uses the default PyForIfClauses factory and builder types.
	        /// </summary>
	        public PyForIfClauses.Builder GetForIfClausesBuilder()
	        {
	            return GetForIfClausesBuilder<PyForIfClauses, PyForIfClauses.Builder>(PyForIfClauses.Factory);
	        }

	        public void SetForIfClausesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyForIfClauses
	        {
	            this.forIfClauses.SetBuilder(builder, this);
	        }

	        public MemberProxy<PyForIfClauses> GetForIfClausesSlot()
	        {
	            return CreateMemberProxy(this, slot => ref slot.forIfClauses);
	        }


	        /// <summary>
	        /// A pending ForIfClauses builder wins over the stored clauses. With an origin, the
	        /// result is a tracked copy that keeps the original punctuators. Otherwise PyEmit
	        /// builds the node, and an ArgumentNullException is turned into a missing-member error.
	        /// </summary>
	        protected override PyGenExpExp BuildImpl()
	        {
	            if (Origin != null)
	            {
	                return Origin.Copy(expr.GetValue(), forIfClauses.Builder?.Build() ?? forIfClauses.Value, CopyTrackerToken);
	            }
	            try
	            {
	                return PyEmit.Instance.GenExpExp(expr.GetValue(), forIfClauses.Builder?.Build() ?? forIfClauses.Value, Comments);
	            }
	            catch(System.ArgumentNullException exception)
	            {
	                throw GetMissingMemberException(exception);
	            }
	        }
	    }

	    #region Additional Methods

	    /// <summary>
	    /// Null arguments fall back to the current children, so Copy() with no arguments yields an
	    /// equal but separate node that TrackCopy then records.
	    /// </summary>
	    public PyGenExpExp Copy(PyExpr expr = null, PyForIfClauses forIfClauses = null, ICopyTrackerTokenSource trackerTokenSource = null)
	    {
	        var copy = PyEmit.Instance.CreateGenExpExp(Lpar, expr ?? Expr, forIfClauses ?? ForIfClauses, Rpar);
	        TrackCopy(copy, trackerTokenSource);
	        return copy;
	    }

	    /// <summary>
	    /// Every child, punctuators included, passes through the replacer, and the outcome is a new
	    /// node.
	    /// </summary>
	    protected override Compound Replace(ReplacerContext ctx)
	    {
	        return PyEmit.Instance.CreateGenExpExp(ctx.Apply<PyPunctuator>(Lpar), ctx.Apply<PyExpr>(Expr), ctx.Apply<PyForIfClauses>(ForIfClauses), ctx.Apply<PyPunctuator>(Rpar));
	    }

	    #endregion
	}
	#endregion
}

#pragma warning restore
