/*
 * Models a parenthesized generator expression whose element is an assignment expression, holding
 * four read-only children: the opening punctuator, the assignment expression, the for/if clause
 * chain and the closing punctuator. The internal constructors check that no child is null and then
 * hand off to protected constructors that only store the children. The error-node constructors
 * leave every child unset. The nested factory creates error nodes and builders, and the serializer
 * writes and reads the children in slot order. The builder edits the two inner members and
 * produces a fresh node, either by copying its origin or through PyEmit; Copy and Replace also
 * return new nodes rather than changing this one.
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
	#region PyGenExpAssign
	public class PyGenExpAssign : PyGenExp
	{
	    /// <summary>
	    /// Children are kept in source order, and GetSlot, the serializer and Replace all rely on
	    /// that same order, so adding a child means updating all three.
	    /// </summary>
	    public readonly PyPunctuator Lpar;
	    public readonly PyAssignmentExpr AssignmentExpr;
	    public readonly PyForIfClauses ForIfClauses;
	    public readonly PyPunctuator Rpar;
	    public const string NodeName = "GenExpAssign";

	    /// <summary>
	    /// Created on the first read of Factory and reused on every later read.
	    /// </summary>
	    private static NodeFactory factory;
	    /// <summary>
	    /// Returned by Serializer.Key to identify this node type's serializer.
	    /// </summary>
	    private const long uniqueKey = 638309936253203500L;

	    public override string GetName()
	    {
	        // Relies on AssignmentExpr being set, which the validating constructors guarantee but
	        // the error-node constructors do not.
	        return AssignmentExpr.GetName();
	     }

	    #region Constructors

	    /// <summary>
	    /// MemberValidation runs inside the this(...) argument list so the null check happens
	    /// before the storing constructor. It either throws or returns true, so lpar is always what
	    /// gets passed on.
	    /// </summary>
	    internal PyGenExpAssign(PyPunctuator lpar, PyAssignmentExpr assignmentExpr, PyForIfClauses forIfClauses, PyPunctuator rpar)
	        : this((MemberValidation(lpar, assignmentExpr, forIfClauses, rpar) ? lpar : default(PyPunctuator)), assignmentExpr, forIfClauses, rpar, 0)
	    {
	    }

	    private static bool MemberValidation(PyPunctuator lpar, PyAssignmentExpr assignmentExpr, PyForIfClauses forIfClauses, PyPunctuator rpar)
	    {
	        // Checks members in declaration order and names only the first null one; with both
	        // assignmentExpr and rpar null, for example, the exception names AssignmentExpr.
	        var memberError =
	            (lpar == null) ? "Lpar" :
	            (assignmentExpr == null) ? "AssignmentExpr" :
	            (forIfClauses == null) ? "ForIfClauses" :
	            (rpar == null) ? "Rpar" :
	            null;

	        if (memberError != null)
	        {
	            throw new System.ArgumentNullException(memberError, "PyGenExpAssign must not contain null members.");
	        }

	        return true;
	   }

	    /// <summary>
	    /// The unused int gives this overload a signature distinct from the validating one. It
	    /// stores the children with no checks, and the serializer depends on that.
	    /// </summary>
	    protected PyGenExpAssign(PyPunctuator lpar, PyAssignmentExpr assignmentExpr, PyForIfClauses forIfClauses, PyPunctuator rpar, int __filler)
	        : base(0)
	    {
	        this.Lpar = lpar;
	        this.AssignmentExpr = assignmentExpr;
	        this.ForIfClauses = forIfClauses;
	        this.Rpar = rpar;
	    }

	    /// <summary>
	    /// Same validate-then-delegate pattern as the first constructor, but it also records the
	    /// given source location.
	    /// </summary>
	    internal PyGenExpAssign(PyPunctuator lpar, PyAssignmentExpr assignmentExpr, PyForIfClauses forIfClauses, PyPunctuator rpar, ref LocationInfo locationInfo)
	        : this(ref locationInfo, MemberValidation(lpar, assignmentExpr, forIfClauses, rpar) ? lpar : default(PyPunctuator), assignmentExpr, forIfClauses, rpar)
	    {
	    }

	    protected PyGenExpAssign(ref LocationInfo locationInfo, PyPunctuator lpar, PyAssignmentExpr assignmentExpr, PyForIfClauses forIfClauses, PyPunctuator rpar)
	        : base(ref locationInfo, false)
	    {
	        this.Lpar = lpar;
	        this.AssignmentExpr = assignmentExpr;
	        this.ForIfClauses = forIfClauses;
	        this.Rpar = rpar;
	    }

	    /// <summary>
	    /// Passes the error flag straight to the base and assigns no children, so all four fields
	    /// stay null.
	    /// </summary>
	    protected PyGenExpAssign(ref LocationInfo locationInfo, bool isError)
	        : base(ref locationInfo, isError)
	    {
	    }

	    /// <summary>
	    /// Error node built from raw text atoms; the children stay null.
	    /// </summary>
	    protected internal PyGenExpAssign(Sequence<PlainAtom> text)
	        : base(text)
	    {
	    }

	    /// <summary>
	    /// Always marks the node as an error, with only a location and no children.
	    /// </summary>
	    protected internal PyGenExpAssign(ref LocationInfo locationInfo)
	        : base(ref locationInfo, true)
	    {
	    }

	    protected PyGenExpAssign(PlainAtom node)
	        : base(node)
	    {
	    }

	    #endregion

	    protected override int AstType
	    {
	        get { return PyConstants.GenExpAssign; }
	    }

	    /// <summary>
	    /// Index 0 is Lpar, 1 is AssignmentExpr, 2 is ForIfClauses and 3 is Rpar. Any other index
	    /// throws, which matches SlotCount.
	    /// </summary>
	    protected override int GetSlot(int index, ref Slot slot)
	    {
	        switch (index)
	        {
	            case 0:
	                return slot.Fill(Lpar);
	            case 1:
	                return slot.Fill(AssignmentExpr);
	            case 2:
	                return slot.Fill(ForIfClauses);
	            case 3:
	                return slot.Fill(Rpar);
	            default:
	                throw new System.ArgumentException("Index out of bounds");
	        }
	    }

	    /// <summary>
	    /// Must equal the number of cases handled in GetSlot.
	    /// </summary>
	    protected override int SlotCount
	    {
	        get { return 4; }
	    }

	    #region Factory

	    /// <summary>
	    /// Hides the base Factory with one typed to this node and its Builder.
	    /// </summary>
	    public new static Factory<PyGenExpAssign, Builder> Factory
	    {
	        get
	        {
	            return factory ?? (factory = new NodeFactory());
	        }
	    }

	    #endregion

	    #region NodeFactory

	    private class NodeFactory : Factory<PyGenExpAssign, Builder>
	    {
	        /// <summary>
	        /// Error nodes made here carry only location or text, with no children.
	        /// </summary>
	        protected override PyGenExpAssign CreateErrorNode(ref LocationInfo location)
	        {
	            return new PyGenExpAssign(ref location); 
	        }

	        protected override PyGenExpAssign CreateErrorNode(Sequence<PlainAtom> text)
	        {
	            return new PyGenExpAssign(text); 
	        }

	        public override Builder CreateBuilder(PyGenExpAssign node)
	        {
	            return new Builder(node);
	        }
	    }

	    #endregion 

	    #region Serializer

	    /// <summary>
	    /// Exported through MEF under ISerializerDelegate so composition can pick it up without
	    /// explicit registration.
	    /// </summary>
	    [Export(typeof(ISerializerDelegate))]
	    internal class Serializer : CompoundSerializer<PyGenExpAssign>
	    {
	        public override Int64 Key
	        {
	            get { return uniqueKey; }
	        }

	        /// <summary>
	        /// CreateObject must read the children back in exactly this order, because each
	        /// ctx.Read result is cast to the type expected at that position.
	        /// </summary>
	        protected override void WriteChildren(PyGenExpAssign node, SerializerContext ctx)
	        {
	            ctx.Write<PyPunctuator>(node.Lpar);
	            ctx.Write<PyAssignmentExpr>(node.AssignmentExpr);
	            ctx.Write<PyForIfClauses>(node.ForIfClauses);
	            ctx.Write<PyPunctuator>(node.Rpar);
	        }

	        protected override PyGenExpAssign CreateObject(SerializerContext ctx)
	        {
	            // Uses the filler constructor, so deserialized nodes skip null validation and
	            // carry no location info.
	            return new PyGenExpAssign((PyPunctuator)ctx.Read(), (PyAssignmentExpr)ctx.Read(), (PyForIfClauses)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
	        }
	    }

	    #endregion

	    /// <summary>
	    /// Tracks only the two inner members; the parentheses cannot be edited here and are taken
	    /// from the origin node when one exists.
	    /// </summary>
	    public new class Builder:CompoundBuilder<PyGenExpAssign>
	    {
	        private Member<PyAssignmentExpr> assignmentExpr;
	        private Member<PyForIfClauses> forIfClauses;

	        /// <summary>
	        /// When editing an existing node, seeds both members from it so that untouched members
	        /// carry over.
	        /// </summary>
	        public Builder(PyGenExpAssign origin = null) : base(origin)
	        {
	            if (origin != null)
	            {
	                this.assignmentExpr.Value = origin.AssignmentExpr;
	                this.forIfClauses.Value = origin.ForIfClauses;
	            }
	        }
		
	        public override int TypeId
	        {
	            get { return PyConstants.GenExpAssign; }
	        }

	        public PyAssignmentExpr AssignmentExpr
	        {
	            get { return this.assignmentExpr.Value; }
	            // Assigning null throws instead of clearing the member.
	            set { this.assignmentExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "AssignmentExpr value can't be null."), this); }
	        }

	        public TBuilder GetAssignmentExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyAssignmentExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
	        {
	            // The member is passed by reference so the returned child builder is attached to
	            // this builder's own field.
	            return ((IBaseBuilder)this).GetBuilder<PyAssignmentExpr, TNode, TBuilder>(factory, ref this.assignmentExpr);
	        }


	        public void SetAssignmentExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyAssignmentExpr
	        {
	            this.assignmentExpr.SetBuilder(builder, this);
	        }

	        public MemberProxy<PyAssignmentExpr> GetAssignmentExprSlot()
	        {
	            // The proxy reaches the assignmentExpr field by reference, so writes through it
	            // change this builder.
	            return CreateMemberProxy(this, slot => ref slot.assignmentExpr);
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
	        /// With an origin, it copies that node, keeping its Lpar and Rpar, and tracks the copy
	        /// under CopyTrackerToken. Without one, PyEmit creates the node and an
	        /// ArgumentNullException for a missing member is rewrapped by
	        /// GetMissingMemberException. In both paths, a pending ForIfClauses builder's result is
	        /// preferred over the stored value.
	        /// </summary>
	        protected override PyGenExpAssign BuildImpl()
	        {
	            if (Origin != null)
	            {
	                return Origin.Copy(assignmentExpr.GetValue(), forIfClauses.Builder?.Build() ?? forIfClauses.Value, CopyTrackerToken);
	            }
	            try
	            {
	                return PyEmit.Instance.GenExpAssign(assignmentExpr.GetValue(), forIfClauses.Builder?.Build() ?? forIfClauses.Value, Comments);
	            }
	            catch(System.ArgumentNullException exception)
	            {
	                throw GetMissingMemberException(exception);
	            }
	        }
	    }

	    #region Additional Methods

	    /// <summary>
	    /// A null argument keeps the current child. Passing only forIfClauses, for example, gives a
	    /// node with the same parentheses and assignment expression but new clauses, and that node
	    /// is registered through TrackCopy.
	    /// </summary>
	    public PyGenExpAssign Copy(PyAssignmentExpr assignmentExpr = null, PyForIfClauses forIfClauses = null, ICopyTrackerTokenSource trackerTokenSource = null)
	    {
	        var copy = PyEmit.Instance.CreateGenExpAssign(Lpar, assignmentExpr ?? AssignmentExpr, forIfClauses ?? ForIfClauses, Rpar);
	        TrackCopy(copy, trackerTokenSource);
	        return copy;
	    }

	    protected override Compound Replace(ReplacerContext ctx)
	    {
	        // The replacer is applied to every child, including both punctuators, and a new node
	        // is built from the results.
	        return PyEmit.Instance.CreateGenExpAssign(ctx.Apply<PyPunctuator>(Lpar), ctx.Apply<PyAssignmentExpr>(AssignmentExpr), ctx.Apply<PyForIfClauses>(ForIfClauses), ctx.Apply<PyPunctuator>(Rpar));
	    }

	    #endregion
	}
	#endregion
}

#pragma warning restore
