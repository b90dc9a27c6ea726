/*
 * Defines the syntax-tree node for a refresh clause made of a Next keyword followed by a Date
 * expression, along with its lazily created factory, its serializer and its builder. The node's
 * fields are readonly, so Copy, Replace and the Builder each produce a new node through
 * OraEmit.Instance instead of changing this one. The validating constructors reject a null child
 * before any field is set. The error-node constructors used by NodeFactory carry only a location
 * or raw text. GetSlot, WriteChildren and CreateObject all handle the children in one order: Next
 * first, then Date.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using static Zenletia.Common.AST.Compound;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    #region AST CODE

    #region AST Structural Validations

    /// <summary>
    /// OraRefreshNext node. (Used by the Emitter and the Factory.)
    /// </summary>
    public class OraRefreshNext
      : Miberia.Ora.Sql.Ast.OraStartWithNextElement
    {

        /// <summary>
        /// Node <c>Next</c> Member.
        /// </summary>
        [FirstAttribute]
        public readonly Miberia.AnsiSql.AST.SqlKeyword Next;

        /// <summary>
        /// The name of this node: RefreshNext
        /// </summary>
        public new const string
          NodeName = "RefreshNext";

        /// <summary>
        /// Node factory class instance
        /// </summary>
        static NodeFactory factory;

        /// <exclude/>
        const long
          uniqueKey = 639276723778443450L;

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        internal OraRefreshNext(Miberia.AnsiSql.AST.SqlKeyword next, Miberia.AnsiSql.AST.SqlExpr date)
          : this(MemberValidation(next, date) ? next : null, date, 0)
        {
            
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword next, Miberia.AnsiSql.AST.SqlExpr date)
        {
            // Next is checked before Date, so when both are null the exception names "Next". The
            // method either returns true or throws and never returns false, which is why the
            // calling constructors' ternary always passes next through.
            var emptyParamName = next == null ? "Next" : date == null ? "Date" : null;
            if (emptyParamName != null)
            {
                throw new ArgumentNullException(emptyParamName, $"OraRefreshNext must not contain null members.");
            }
            return true;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected OraRefreshNext(Miberia.AnsiSql.AST.SqlKeyword next, Miberia.AnsiSql.AST.SqlExpr date, int __filler)
          : base(date, 0)
        {
            
            // Date has already gone to the base constructor and is stored there, so only Next is
            // kept in this class. The int argument only selects this overload, which skips
            // MemberValidation.
            this.Next = next;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        internal OraRefreshNext(Miberia.AnsiSql.AST.SqlKeyword next, Miberia.AnsiSql.AST.SqlExpr date, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(next, date) ? next : null, date)
        {
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected OraRefreshNext(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword next, Miberia.AnsiSql.AST.SqlExpr date)
          : base(ref locationInfo, date)
        {
            // Makes the same assignment as the filler overload, but here the base constructor also
            // receives the source location.
            this.Next = next;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected OraRefreshNext(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected internal OraRefreshNext(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected internal OraRefreshNext(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected OraRefreshNext(PlainAtom node)
          : base(node)
        {
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.RefreshNext;

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow source order and must stay in step with SlotCount: 0 is Next, 1
            // is Date, and any other index, such as 2, throws.
            switch(index)
            {
            	case 0: return slot.Fill(this.Next);
            	case 1: return slot.Fill(this.Date);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public static new Factory<OraRefreshNext, Builder> Factory
          => factory ?? (factory = new NodeFactory());

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override Miberia.Ora.Sql.Ast.OraStartWithNextElement CopyStartWithNextElement(Miberia.AnsiSql.AST.SqlExpr date, ICopyTrackerTokenSource trackerTokenSource)
          => this.Copy(date, trackerTokenSource);

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public OraRefreshNext Copy(Miberia.AnsiSql.AST.SqlExpr date = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passing null for date keeps the current Date, so Copy cannot clear that child. Next
            // is always carried over unchanged from this node.
            var newNode = OraEmit.Instance.CreateRefreshNext(this.Next, date ?? this.Date);
            base.TrackCopy(newNode, trackerTokenSource); 
            return newNode;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply, so a replacement can take effect at Next or at
            // Date. The result is a new node rebuilt through CreateRefreshNext, not a changed copy
            // of this one.
            return OraEmit.Instance.CreateRefreshNext(
              ctx.Apply(this.Next),
              ctx.Apply(this.Date));
        }

        /// <summary>
        /// Supplies error nodes built from a location or from raw text, and builders seeded from an
        /// existing node. The static Factory property creates one instance on first access and
        /// reuses it afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraRefreshNext, Builder>
        {
            protected override OraRefreshNext CreateErrorNode(ref LocationInfo location)
            {
                return new OraRefreshNext(ref location);
            }
            protected override OraRefreshNext CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRefreshNext(text);
            }

            public override Builder CreateBuilder(OraRefreshNext node)
            {
                return new Builder(node);
            }
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
          : CompoundSerializer<OraRefreshNext>
        {
            public override long Key
            {
                get { return OraRefreshNext.uniqueKey; }
            }

            protected override void WriteChildren(OraRefreshNext node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject. C# evaluates
                // constructor arguments left to right, so the first ctx.Read() there yields Next
                // and the second yields Date.
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Next);
                ctx.Write<Miberia.AnsiSql.AST.SqlExpr>(node.Date);
            }

            protected override OraRefreshNext CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, which bypasses MemberValidation, so a null child
                // read from the stream is not rejected at this point.
                return new OraRefreshNext((Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr) ctx.Read(), 0);
            }
        }

        #endregion

        #region builder class

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public class Builder
          : CompoundBuilder<OraRefreshNext>
        {

            /// <summary>
            /// Date is the only member the builder can edit. Next has no field here; when an origin
            /// exists, Copy takes it from the origin.
            /// </summary>
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> date;

            public Builder(OraRefreshNext origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member from the origin, so a builder that is built without edits
                    // yields a copy with the same Date.
                    this.date.Value = origin.Date;
                }
            }

            /// <exclude/>
            public override int TypeId => OraConstants.RefreshNext;

            public Miberia.AnsiSql.AST.SqlExpr Date
            {
                get
                {
                    return this.date.Value;
                }
                set
                {
                    // A null value is refused with an ArgumentNullException at assignment time
                    // rather than at build time, so Date cannot be cleared through this setter.
                    this.date.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Date value can't be null."), this);
                }
            }
            public TBuilder GetDateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for Date made through the given factory. The field is
                // passed by reference so that GetBuilder acts on this builder's own member.
                return GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.date);
            }
            public void SetDateBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                // Attaches an existing child builder as the source of Date, in place of a finished
                // node.
                this.date.SetBuilder(builder, this);
            }
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetDateSlot()
            {
                // The delegate returns a reference to the date field of whichever builder it
                // receives, which lets the proxy reach that member later.
                return CreateMemberProxy(this, delegate (Builder builder) { return ref builder.date; });
            }
            protected override OraRefreshNext BuildImpl()
            {
                // With an origin, the result is a copy that keeps the origin's Next and takes this
                // builder's Date and copy-tracker token.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.date.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, only Date and the builder's Comments are passed to
                        // RefreshNext; nothing else from this builder reaches the new node.
                        return OraEmit.Instance.RefreshNext(this.date.GetValue(), this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        //Strongly typed exceptions: it's better to know which exact Member wasn't assigned to instead of having an error regarding the whole node.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
        #endregion
    }

    #endregion
}
