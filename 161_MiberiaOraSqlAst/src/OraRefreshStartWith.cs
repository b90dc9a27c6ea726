/*
 * Defines the syntax-tree node for a refresh clause made of the keywords Startt and With followed
 * by a Date expression, along with its lazily created factory, its serializer and its builder. The
 * two keywords live in this class, while Date is passed to the OraStartWithNextElement base and
 * read back from it. The validating constructors reject any null child before fields are assigned;
 * the filler overload used by the Serializer skips that check. Copy, Replace and the Builder all
 * produce new nodes through OraEmit.Instance, and GetSlot, WriteChildren and CreateObject share
 * one child order: Startt, With, Date.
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
    /// OraRefreshStartWith node. (Used by the Emitter and the Factory.)
    /// </summary>
    public class OraRefreshStartWith
      : Miberia.Ora.Sql.Ast.OraStartWithNextElement
    {

        /// <summary>
        /// Node <c>Startt</c> Member.
        /// </summary>
        [FirstAttribute]
        public readonly Miberia.AnsiSql.AST.SqlKeyword Startt;

        /// <summary>
        /// Node <c>With</c> Member.
        /// </summary>
        [AfterAttribute("Startt")]
        public readonly Miberia.AnsiSql.AST.SqlKeyword With;

        /// <summary>
        /// The name of this node: RefreshStartWith
        /// </summary>
        public new const string
          NodeName = "RefreshStartWith";

        /// <summary>
        /// Node factory class instance
        /// </summary>
        static NodeFactory factory;

        /// <exclude/>
        const long
          uniqueKey = 639276723778445930L;

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        internal OraRefreshStartWith(Miberia.AnsiSql.AST.SqlKeyword startt, Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlExpr date)
          : this(MemberValidation(startt, with, date) ? startt : null, with, date, 0)
        {
            
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword startt, Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlExpr date)
        {
            // Checks the children in slot order (Startt, With, Date) and reports only the first
            // null one. For example, a null With and a null Date give an exception naming "With".
            // It returns true or throws, so the constructors' ternary always forwards startt.
            var emptyParamName = startt == null ? "Startt" : with == null ? "With" : date == null ? "Date" : null;
            if (emptyParamName != null)
            {
                throw new ArgumentNullException(emptyParamName, $"OraRefreshStartWith must not contain null members.");
            }
            return true;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected OraRefreshStartWith(Miberia.AnsiSql.AST.SqlKeyword startt, Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlExpr date, int __filler)
          : base(date, 0)
        {
            
            // Date has already gone to the base constructor, so only the two keywords are stored
            // here. The int argument only picks this overload, which does no null check.
            this.Startt = startt;
            this.With = with;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        internal OraRefreshStartWith(Miberia.AnsiSql.AST.SqlKeyword startt, Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlExpr date, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(startt, with, date) ? startt : null, with, date)
        {
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected OraRefreshStartWith(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword startt, Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlExpr date)
          : base(ref locationInfo, date)
        {
            // Makes the same assignments as the filler overload, with the source location also
            // sent to the base.
            this.Startt = startt;
            this.With = with;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected OraRefreshStartWith(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected internal OraRefreshStartWith(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected internal OraRefreshStartWith(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected OraRefreshStartWith(PlainAtom node)
          : base(node)
        {
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.RefreshStartWith;

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices 0, 1 and 2 map to Startt, With and Date in source order, matching a
            // SlotCount of 3. An index of 3 throws ArgumentException.
            switch(index)
            {
            	case 0: return slot.Fill(this.Startt);
            	case 1: return slot.Fill(this.With);
            	case 2: return slot.Fill(this.Date);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public static new Factory<OraRefreshStartWith, Builder> Factory
          => factory ?? (factory = new NodeFactory());

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override Miberia.Ora.Sql.Ast.OraStartWithNextElement CopyStartWithNextElement(Miberia.AnsiSql.AST.SqlExpr date, ICopyTrackerTokenSource trackerTokenSource)
          => this.Copy(date, trackerTokenSource);

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public OraRefreshStartWith Copy(Miberia.AnsiSql.AST.SqlExpr date = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Both keywords always come from this node. A null date keeps the current Date, so
            // Copy can swap the date but not clear it.
            var newNode = OraEmit.Instance.CreateRefreshStartWith(this.Startt, this.With, date ?? this.Date);
            base.TrackCopy(newNode, trackerTokenSource); 
            return newNode;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child passes through ctx.Apply and the node is rebuilt through
            // CreateRefreshStartWith, so a replacement at any of the three slots yields a new
            // node.
            return OraEmit.Instance.CreateRefreshStartWith(
              ctx.Apply(this.Startt),
              ctx.Apply(this.With),
              ctx.Apply(this.Date));
        }

        /// <summary>
        /// Produces error nodes from a location or from raw text, and builders seeded from an
        /// existing node. The static Factory property creates one instance on first access and
        /// keeps it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraRefreshStartWith, Builder>
        {
            protected override OraRefreshStartWith CreateErrorNode(ref LocationInfo location)
            {
                return new OraRefreshStartWith(ref location);
            }
            protected override OraRefreshStartWith CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRefreshStartWith(text);
            }

            public override Builder CreateBuilder(OraRefreshStartWith node)
            {
                return new Builder(node);
            }
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
          : CompoundSerializer<OraRefreshStartWith>
        {
            public override long Key
            {
                get { return OraRefreshStartWith.uniqueKey; }
            }

            protected override void WriteChildren(OraRefreshStartWith node, SerializerContext ctx)
            {
                // The three writes must stay in the order CreateObject reads them, because its
                // ctx.Read() calls are evaluated left to right as Startt, With, Date.
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Startt);
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.With);
                ctx.Write<Miberia.AnsiSql.AST.SqlExpr>(node.Date);
            }

            protected override OraRefreshStartWith CreateObject(SerializerContext ctx)
            {
                // The filler constructor bypasses MemberValidation, so null children coming from
                // the stream are not rejected here.
                return new OraRefreshStartWith((Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr) ctx.Read(), 0);
            }
        }

        #endregion

        #region builder class

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public class Builder
          : CompoundBuilder<OraRefreshStartWith>
        {

            /// <summary>
            /// Date is the builder's only editable member. Startt and With have no fields here and
            /// come from the origin when one exists.
            /// </summary>
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> date;

            public Builder(OraRefreshStartWith origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    // Seeds Date from the origin, so building without edits yields a copy with the
                    // same date.
                    this.date.Value = origin.Date;
                }
            }

            /// <exclude/>
            public override int TypeId => OraConstants.RefreshStartWith;

            public Miberia.AnsiSql.AST.SqlExpr Date
            {
                get
                {
                    return this.date.Value;
                }
                set
                {
                    // A null value throws at assignment, so Date cannot be cleared through the
                    // builder.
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
                // Attaches an existing child builder, typed to any SqlExpr subtype, as the source
                // of Date.
                this.date.SetBuilder(builder, this);
            }
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetDateSlot()
            {
                // The delegate returns a reference to the date field of the builder it is given,
                // so the proxy can reach that member later.
                return CreateMemberProxy(this, delegate (Builder builder) { return ref builder.date; });
            }
            protected override OraRefreshStartWith BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the copy keeps the origin's Startt and With and takes this
                    // builder's Date and copy-tracker token.
                    return this.Origin.Copy(this.date.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, only Date and the builder's Comments are passed to
                        // RefreshStartWith; no keyword is supplied from this builder.
                        return OraEmit.Instance.RefreshStartWith(this.date.GetValue(), this.Comments);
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
