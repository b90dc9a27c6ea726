/*
 * Represents a SQL ELSEIF branch that extends the ANSI else-if node with explicit left and right
 * parentheses around the condition. The start keyword, condition, optional THEN keyword and
 * statements live in the base class. This class adds Lpar and Rpar. Child slots, serialization and
 * Replace all use the order start, Lpar, condition, Rpar, THEN, statements. Copy and Replace
 * rebuild through SfEmit.Instance.CreateElseIf. The Builder collects edits to the start,
 * condition, THEN flag and statements. It then either copies its origin with those overrides or
 * creates a node through SfEmit.Instance.ElseIf.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
    {
    public class SfElseIf : SqlElseIf, ISfCompound
        {
        /// <summary>
        /// The After attribute names the member each punctuator follows. Lpar follows ElseIfStart
        /// and Rpar follows ConditionalExpression, the same positions they hold in GetSlot.
        /// </summary>
        [Compound.After("ElseIfStart")]
        public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Lpar;
        [Compound.After("ConditionalExpression")]
        public readonly global::Miberia.AnsiSql.AST.SqlPunctuator Rpar;
        /// <summary>
        /// Checks every required member before delegating. then is not checked because an empty
        /// Option is allowed and means the THEN keyword is absent.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfElseIf (Miberia.AnsiSql.AST.ISqlElseIfStart elseIfStart, Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr conditionalExpression, Miberia.AnsiSql.AST.SqlPunctuator rpar, Option<Miberia.AnsiSql.AST.SqlKeyword> then, Sequence<Miberia.AnsiSql.AST.ISqlStatement> statements)
            : this (MemberValidation(elseIfStart, lpar, conditionalExpression, rpar, statements) ? elseIfStart : null, lpar, conditionalExpression, rpar, then, statements, 0)
            {
            }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation (global::Miberia.AnsiSql.AST.ISqlElseIfStart elseIfStart, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, global::Miberia.AnsiSql.AST.SqlExpr conditionalExpression, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, Sequence<Miberia.AnsiSql.AST.ISqlStatement> statements)
            {
            // Members are tested in order and the first null wins. If both lpar and rpar are null,
            // the exception names "Lpar".
            var __validationError = elseIfStart == null ? "ElseIfStart" : lpar == null ? "Lpar" : conditionalExpression == null ? "ConditionalExpression" : rpar == null ? "Rpar" : statements == null ? "Statements" : null;
            if (__validationError != null)
                throw new global::System.ArgumentNullException(__validationError, "SfElseIf must not contain null members.");
            return true;
            }

        /// <summary>
        /// Assigns members without null checks. Base members go to the base constructor and only
        /// the two punctuators are stored here. The serializer reaches this overload with a filler
        /// of 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfElseIf (
          Miberia.AnsiSql.AST.ISqlElseIfStart elseIfStart
        , global::Miberia.AnsiSql.AST.SqlPunctuator lpar
        , Miberia.AnsiSql.AST.SqlExpr conditionalExpression
        , global::Miberia.AnsiSql.AST.SqlPunctuator rpar
        , Option<Miberia.AnsiSql.AST.SqlKeyword> then
        , Sequence<Miberia.AnsiSql.AST.ISqlStatement> statements
        , int __filler)
            : base (elseIfStart, conditionalExpression, then, statements, 0)
            {
            var _ = InitToken;
            this.Lpar = lpar;
            this.Rpar = rpar;
            }

        /// <summary>
        /// Located form of the validating constructor; validation still runs before the protected
        /// overload stores anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfElseIf (Miberia.AnsiSql.AST.ISqlElseIfStart elseIfStart, global::Miberia.AnsiSql.AST.SqlPunctuator lpar, Miberia.AnsiSql.AST.SqlExpr conditionalExpression, global::Miberia.AnsiSql.AST.SqlPunctuator rpar, Option<Miberia.AnsiSql.AST.SqlKeyword> then, Sequence<Miberia.AnsiSql.AST.ISqlStatement> statements, ref LocationInfo locationInfo)
          : this (ref locationInfo, MemberValidation(elseIfStart, lpar, conditionalExpression, rpar, statements) ? elseIfStart : null, lpar, conditionalExpression, rpar, then, statements
            )
            {
            }

        /// <summary>
        /// Passes the location and the shared members to the base, then stores the punctuators that
        /// only this class holds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfElseIf (ref LocationInfo locationInfo
            , Miberia.AnsiSql.AST.ISqlElseIfStart elseIfStart
            , global::Miberia.AnsiSql.AST.SqlPunctuator lpar
            , Miberia.AnsiSql.AST.SqlExpr conditionalExpression
            , global::Miberia.AnsiSql.AST.SqlPunctuator rpar
            , Option<Miberia.AnsiSql.AST.SqlKeyword> then
            , Sequence<Miberia.AnsiSql.AST.ISqlStatement> statements)
            : base (ref locationInfo, elseIfStart, conditionalExpression, then, statements)
            {
            var _ = InitToken;

            this.Lpar = lpar;

            this.Rpar = rpar;

            }

        /// <summary>
        /// Sets only location and error state; all child members stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfElseIf (ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
            {
            var _ = InitToken;
            }

        /// <summary>
        /// Raw-text node used by NodeFactory for text-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfElseIf (Sequence<PlainAtom> text)
            : base (text)
            {
            var _ = InitToken;
            }

        /// <summary>
        /// Always an error node; NodeFactory uses this for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfElseIf (ref LocationInfo locationInfo)
            : base (ref locationInfo, isError: true)
            {
            var _ = InitToken;
            }

        [ExcludeFromCodeCoverage]
        protected SfElseIf (PlainAtom node) : base (node)
            {
            var _ = InitToken;
            }



        [ExcludeFromCodeCoverage]
        protected override int AstType
            {
            get
                {
                return SfConstants.ElseIf;
                }
            }

        /// <summary>
        /// Single members fill the slot directly. Then and Statements fill it through their own
        /// Fill, since an Option may be empty and a Sequence may hold several items.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot)
            {
            switch (index)
                {
                case 0:
                    return slot.Fill(this.ElseIfStart);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return slot.Fill(this.ConditionalExpression);
                case 3:
                    return slot.Fill(this.Rpar);
                case 4:
                    return this.Then.Fill(ref slot);
                case 5:
                    return this.Statements.Fill(ref slot);
                default:
                    // Valid indexes are 0 to 5, matching SlotCount of 6.
                    throw new ArgumentException ("Index out of bounds");
                }
            }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
            {
            get
                {
                return 6;
                }
            }
        #region AST Factory Support

        /// <summary>
        /// Creates error nodes from a location or raw text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfElseIf, SfElseIf.Builder>
            {
            protected override SfElseIf CreateErrorNode (ref LocationInfo location)
                {
                return new SfElseIf (ref location);
                }

            protected override SfElseIf CreateErrorNode (Sequence<PlainAtom> text)
                {
                return new SfElseIf (text);
                }

            public override Builder CreateBuilder (SfElseIf node)
                {
                return new Builder (node);
                }

            }

        private static NodeFactory factory = null;

        /// <summary>
        /// The factory is created on the first read and reused by later reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfElseIf, SfElseIf.Builder> Factory
            {
            get
                {
                return factory ?? (factory = new NodeFactory ());
                }
            }

        #endregion


        #region Copy Support

        /// <summary>
        /// A null argument keeps this node's value. For then, null keeps the current Then, true
        /// puts in the THEN keyword, and false empties it. Lpar and Rpar always come from this
        /// node. For example, Copy(then: false) on a node with THEN returns a node that is
        /// otherwise the same but has no THEN. TrackCopy links the clone to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfElseIf Copy (
            global::Miberia.AnsiSql.AST.ISqlElseIfStart elseIfStart = null, global::Miberia.AnsiSql.AST.SqlExpr conditionalExpression = null, bool? then = null, Sequence<Miberia.AnsiSql.AST.ISqlStatement> statements = null, 
            global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
            {
            var _clone = SfEmit.Instance.CreateElseIf (
                elseIfStart ?? this.ElseIfStart, this.Lpar, conditionalExpression ?? this.ConditionalExpression, this.Rpar, then != null ? (then == true ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Then : (Option<SqlKeyword>)Option.Empty) : this.Then, statements ?? this.Statements
                );
            this.TrackCopy(_clone, trackerTokenSource);
            return _clone;
            }

        /// <summary>
        /// Unlike Copy, Replace also passes Lpar and Rpar through the context, so replacements can
        /// reach the parentheses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace (global::Zenletia.Common.Tools.ReplacerContext ctx)
            {
            return SfEmit.Instance.CreateElseIf (ctx.Apply(this.ElseIfStart), ctx.Apply(this.Lpar), ctx.Apply(this.ConditionalExpression), ctx.Apply(this.Rpar), ctx.Apply(this.Then), ctx.Apply(this.Statements));
            }
        #endregion

        #region Serialization Support
        [ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export (typeof (global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfElseIf>
            {
            public override long Key
                {
                get
                    {
                    return SfElseIf.uniqueKey;
                    }
                }

            /// <summary>
            /// This write order must match the reads in CreateObject: four single children, then
            /// the Option, then the Sequence.
            /// </summary>
            protected override void WriteChildren (SfElseIf node
                , global::Zenletia.Common.Serialization.SerializerContext ctx)
                {
                ctx.Write (node.ElseIfStart);
                ctx.Write (node.Lpar);
                ctx.Write (node.ConditionalExpression);
                ctx.Write (node.Rpar);
                node.Then.Serialize (ctx);
                node.Statements.Serialize (ctx);
                }

            /// <summary>
            /// Each "as" cast yields null when the stored object has another type. The unvalidated
            /// constructor stores such nulls as they are.
            /// </summary>
            protected override SfElseIf CreateObject (global::Zenletia.Common.Serialization.SerializerContext ctx)
                {
                return new SfElseIf (
                     ctx.Read () as Miberia.AnsiSql.AST.ISqlElseIfStart
                    , ctx.Read () as global::Miberia.AnsiSql.AST.SqlPunctuator
                    , ctx.Read () as Miberia.AnsiSql.AST.SqlExpr
                    , ctx.Read () as global::Miberia.AnsiSql.AST.SqlPunctuator
                    , Option<Miberia.AnsiSql.AST.SqlKeyword>.Read (ctx)
                    , Sequence<Miberia.AnsiSql.AST.ISqlStatement>.Read (ctx)
                    , 0
                    );
                }
            }
        #endregion
        #region Specific Node

        public const string NodeName = "ElseIf";
        const long uniqueKey = 639276724023004248;

        [ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<SfElseIf>
            {
            /// <summary>
            /// Copies the start, condition and statements from the origin. The then flag becomes
            /// true only when the origin has THEN; otherwise it stays null, which BuildImpl's Copy
            /// treats as keeping the origin's Then. Lpar and Rpar have no builder members.
            /// </summary>
            public Builder (SfElseIf origin = null) : base(origin)
                {
                if (origin != null)
                  {
                  this.elseIfStart.Value = origin.ElseIfStart;
                  this.conditionalExpression.Value = origin.ConditionalExpression;
                  if (origin.Then.HasValue)
                    {
                    this.then = origin.Then.HasValue;
                    }
                  this.statements = origin.Statements;
                  }
                }

            public override global::System.Int32 TypeId
                {
                get
                    {
                    return global::Miberia.SnowFlake.Sql.Ast.SfConstants.ElseIf;
                    }
                }

            #region Str ElseIfStart

            /// <summary>
            /// The setter rejects null and records the value through the member's SetValue, passing
            /// this builder.
            /// </summary>
            public Miberia.AnsiSql.AST.ISqlElseIfStart ElseIfStart
                {
                get 
                    {
                    return this.elseIfStart.Value;
                    }
                set
                    {
                    this.elseIfStart.SetValue(
                                  value ??
                            throw new ArgumentNullException(nameof(value), "ElseIfStart value can't be null."),
                        this);
                    }
                }
                
            /// <summary>
            /// Returns a nested builder for the start member through the given factory; the member
            /// field is passed by ref so the nested builder is attached to it.
            /// </summary>
            public TBuilder GetElseIfStartBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, Miberia.AnsiSql.AST.ISqlElseIfStart
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder (factory, ref this.elseIfStart);
                }

            public void SetElseIfStartBuilder<TNode> (IAstBuilder<TNode> builder)
                where TNode : class, Miberia.AnsiSql.AST.ISqlElseIfStart
                {
                this.elseIfStart.SetBuilder (builder, this);
                }

            /// <summary>
            /// Returns a reference to the builder's member field, so the proxy from
            /// GetElseIfStartSlot reads and writes this builder's own storage.
            /// </summary>
            readonly static MemberAccessor<Miberia.AnsiSql.AST.ISqlElseIfStart, SfElseIf.Builder> elseIfStartAccessor = 
                builder => ref builder.elseIfStart;

            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.ISqlElseIfStart> GetElseIfStartSlot ()
                {
                return CreateMemberProxy (this, SfElseIf.Builder.elseIfStartAccessor);
                }
            
			Member<Miberia.AnsiSql.AST.ISqlElseIfStart> elseIfStart;
            #endregion

            #region Str ConditionalExpression

            public Miberia.AnsiSql.AST.SqlExpr ConditionalExpression
                {
                get 
                    {
                    return this.conditionalExpression.Value;
                    }
                set
                    {
                    this.conditionalExpression.SetValue(
                                  value ??
                            throw new ArgumentNullException(nameof(value), "ConditionalExpression value can't be null."),
                        this);
                    }
                }
                
            /// <summary>
            /// Same nested-builder mechanism as GetElseIfStartBuilder, applied to the condition
            /// member.
            /// </summary>
            public TBuilder GetConditionalExpressionBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder (factory, ref this.conditionalExpression);
                }

            public void SetConditionalExpressionBuilder<TNode> (IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                {
                this.conditionalExpression.SetBuilder (builder, this);
                }

            /// <summary>
            /// Gives GetConditionalExpressionSlot a by-ref handle on the condition field of a given
            /// builder.
            /// </summary>
            readonly static MemberAccessor<Miberia.AnsiSql.AST.SqlExpr, SfElseIf.Builder> conditionalExpressionAccessor = 
                builder => ref builder.conditionalExpression;

            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetConditionalExpressionSlot ()
                {
                return CreateMemberProxy (this, SfElseIf.Builder.conditionalExpressionAccessor);
                }
            
			Member<Miberia.AnsiSql.AST.SqlExpr> conditionalExpression;
            #endregion

            /// <summary>
            /// Three states: null leaves THEN unchanged on copy, true adds it and false removes it.
            /// The setter marks the builder as modified.
            /// </summary>
            public bool? Then
                {
                get 
                    {
                    return this.then;
                    }
                set
                    {
                    this.then = value;
                    this.SetModified();
                    }
                }
            System.Nullable<System.Boolean> then;
            /// <summary>
            /// Created on first access from the current statements and kept after that, so edits
            /// collect in one place.
            /// </summary>
            public SequenceBuilder<Miberia.AnsiSql.AST.ISqlStatement> StatementsBuilder
                {
                get
                    {
                    return this.statementsBuilder ??
                        (this.statementsBuilder = this.CreateSequenceBuilder(this.statements));
                    }
                }

            public Sequence<Miberia.AnsiSql.AST.ISqlStatement> Statements
                {
                get 
                    {
                    return this.statements;
                    }
                // Setting the sequence discards any existing StatementsBuilder, so its pending
                // edits are dropped and the next access starts from the new value.
                set
                    {
                    this.statements = value;
                    this.SetModified();
                    this.statementsBuilder = null;
                    }
                }

            Sequence<Miberia.AnsiSql.AST.ISqlStatement> statements;
            SequenceBuilder<Miberia.AnsiSql.AST.ISqlStatement> statementsBuilder;

            /// <summary>
            /// A StatementsBuilder that has been created takes precedence over the plain statements
            /// field. With an origin the result is a Copy that keeps its Lpar and Rpar. Without
            /// one, SfEmit.Instance.ElseIf receives the members and comments.
            /// </summary>
            protected override SfElseIf BuildImpl ()
                {
                if (this.Origin != null)
                    return this.Origin.Copy(
                        elseIfStart.GetValue(), 
                        conditionalExpression.GetValue(), 
                         this.then, 
                        this.statementsBuilder?.Build() ?? this.statements, 
                  this.CopyTrackerToken);
                try
                    {
                    return SfEmit.Instance.ElseIf (
                        elseIfStart.GetValue(), 
                        conditionalExpression.GetValue(), 
                         this.then, 
                        this.statementsBuilder?.Build() ?? this.statements, 
                   this.Comments);
                    }
                catch (global::System.ArgumentNullException e)
                    {
                    throw this.GetMissingMemberException (e);
                    }
                }
            }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
            {
            get
                {
                return SfLanguageServices.Instance;
                }
            }


        static readonly Nil InitToken;

        /// <summary>
        /// Copies SfLanguageServices.InitToken once when the type is initialised; each instance
        /// constructor reads it into a discard.
        /// </summary>
        static SfElseIf ()
            {
            InitToken = SfLanguageServices.InitToken;
            }

        #endregion
        }

    }
