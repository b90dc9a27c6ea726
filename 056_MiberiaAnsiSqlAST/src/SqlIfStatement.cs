/*
 * Defines the syntax-tree node for an IF statement and the machinery around it: construction,
 * child access, copying, serialization and a mutable builder. Public constructors check that each
 * required child is non-null and then hand off to protected constructors. Those give the base
 * class the leading keyword, condition, statements, ELSEIF list and optional ELSE, and store the
 * three keywords this class adds. GetSlot, the serializer and Replace all walk the same eight
 * children in one fixed order, so they must change together. The nested Builder edits only the
 * condition, statements, ELSEIF list and ELSE, and the keywords come from an origin node or from
 * SqlEmit.
 */
using System;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
	#region SqlCompounds
    /// <summary>
    /// Classifies the node as a control-of-flow statement whose grammar element is IF.
    /// </summary>
    [CategoryAttribute("Statement - Control of Flow", true, false)]
    [GrammarElementAttribute("IF", true, false)]
    public class SqlIfStatement : SqlBaseIf
    {
        /// <summary>
        /// Each AfterAttribute names the member that precedes this one: Then follows
        /// ConditionalExpression, End_ follows Else and If2 follows End_. This is the same order
        /// GetSlot and the serializer use.
        /// </summary>
        [AfterAttribute("ConditionalExpression")]
        public readonly SqlKeyword Then;
			[AfterAttribute("Else")]
        public readonly SqlKeyword End_;
			[AfterAttribute("End_")]
        public readonly SqlKeyword If2;
			
        /// <summary>
        /// Hides the base NodeName with this node's own name.
        /// </summary>
        public new const string NodeName = "IfStatement";
        /// <summary>
        /// Returned as the serializer Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723485939830L;
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlIfStatement(SqlKeyword @if, SqlExpr conditionalExpression, SqlKeyword then, Sequence<ISqlStatement> statements, Sequence<SqlElseIf> elseIf, Option<SqlElse> @else, SqlKeyword end_, SqlKeyword if2)
            : this(MemberValidation(@if, conditionalExpression, then, statements, elseIf, end_, if2) ? @if : null, conditionalExpression, then, statements, elseIf, @else, end_, if2, 0)
        {
        }
        
        /// <summary>
        /// Checks the members in parameter order and throws ArgumentNullException naming the first
        /// null one, so if both then and if2 are null the exception names Then. The ELSE is a
        /// value-type Option that cannot be null, so it is not checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @if, SqlExpr conditionalExpression, SqlKeyword then, Sequence<ISqlStatement> statements, Sequence<SqlElseIf> elseIf, SqlKeyword end_, SqlKeyword if2)
        {
            string failedMember = @if == null ? "If"
			  : conditionalExpression == null ? "ConditionalExpression"
			  : then == null ? "Then"
			  : statements == null ? "Statements"
			  : elseIf == null ? "ElseIf"
			  : end_ == null ? "End_"
			  : if2 == null ? "If2"
			  : null;

            if (failedMember != null)
            {
                throw new ArgumentNullException(failedMember, "SqlIfStatement must not contain null members.");
            }
            
            return true;
        }

        /// <summary>
        /// Non-validating constructor, chosen by the trailing int; the serializer uses it, so
        /// deserialized nodes skip the null checks. Shared parts go to the base with 0, and the
        /// three keywords this class owns are stored here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlIfStatement(SqlKeyword @if, SqlExpr conditionalExpression, SqlKeyword then, Sequence<ISqlStatement> statements, Sequence<SqlElseIf> elseIf, Option<SqlElse> @else, SqlKeyword end_, SqlKeyword if2, int __filler)
            : base(@if, conditionalExpression, statements, elseIf, @else, 0)
        {
            this.Then = then;
            this.End_ = end_;
            this.If2 = if2;
        }

        /// <summary>
        /// Validates exactly as the first constructor does, but the node also records the given
        /// source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlIfStatement(SqlKeyword @if, SqlExpr conditionalExpression, SqlKeyword then, Sequence<ISqlStatement> statements, Sequence<SqlElseIf> elseIf, Option<SqlElse> @else, SqlKeyword end_, SqlKeyword if2, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@if, conditionalExpression, then, statements, elseIf, end_, if2) ? @if : null, conditionalExpression, then, statements, elseIf, @else, end_, if2)
        {
        }
        
        /// <summary>
        /// Stores the members together with a location and performs no null checks of its own.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlIfStatement(ref LocationInfo locationInfo, SqlKeyword @if, SqlExpr conditionalExpression, SqlKeyword then, Sequence<ISqlStatement> statements, Sequence<SqlElseIf> elseIf, Option<SqlElse> @else, SqlKeyword end_, SqlKeyword if2)
            : base(ref locationInfo, @if, conditionalExpression, statements, elseIf, @else)
        {
            this.Then = then;
            this.End_ = end_;
            this.If2 = if2;
        }
        
        /// <summary>
        /// Location-only constructor for derived classes; the flag decides whether the node is
        /// marked as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlIfStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Builds an error node from raw text; NodeFactory uses this for text-based error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlIfStatement(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Error node with only a location, always passing true as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlIfStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlIfStatement(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Same id that Builder.TypeId returns.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.IfStatement;
            }
        }

        /// <summary>
        /// Maps a child index to a member in source order. Sequence and Option children fill the
        /// slot themselves, so an empty list or a missing ELSE is handled by their own Fill. Any
        /// index outside 0 to 7 throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                 case 0: return slot.Fill(If);
				 case 1: return slot.Fill(ConditionalExpression);
				 case 2: return slot.Fill(Then);
				 case 3: return Statements.Fill(ref slot);
				 case 4: return ElseIf.Fill(ref slot);
				 case 5: return Else.Fill(ref slot);
				 case 6: return slot.Fill(End_);
				 case 7: return slot.Fill(If2);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases in GetSlot.
            get { return 8; }
        }

        /// <summary>
        /// Supplies error nodes and builders for this type to the shared Factory base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlIfStatement, Builder>
        {
            protected override SqlIfStatement CreateErrorNode(ref LocationInfo location)
            {
                return new SqlIfStatement(ref location);
            }

            protected override SqlIfStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlIfStatement(text);
            }
            
            public override Builder CreateBuilder(SqlIfStatement node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<SqlIfStatement, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Lets base-class copy logic produce an SqlIfStatement, so the Then, End_ and If2 keywords
        /// stored only here are kept in the copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlBaseIf CopyBaseIf(SqlExpr conditionalExpression, Sequence<ISqlStatement> statements, Sequence<SqlElseIf> elseIf, Option<SqlElse>? @else, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(conditionalExpression, statements, elseIf, @else, trackerTokenSource);
        }
        
        /// <summary>
        /// Each argument left null keeps this node's current value, so Copy cannot clear the
        /// condition, statements or ELSEIF list. Passing an Option with no value does drop the
        /// ELSE, because only a null nullable falls back. The keywords always come from this node,
        /// and the result is registered through TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlIfStatement Copy(SqlExpr conditionalExpression = null, Sequence<ISqlStatement> statements = null, Sequence<SqlElseIf> elseIf = null, Option<SqlElse>? @else = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlIfStatement result = SqlEmit.Instance.CreateIfStatement(this.If, conditionalExpression ?? this.ConditionalExpression, this.Then, statements ?? this.Statements, elseIf ?? this.ElseIf, @else ?? this.Else, this.End_, this.If2);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Runs every child through the replacer context, keywords included, and builds a new node
        /// from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateIfStatement(ctx.Apply<SqlKeyword>(this.If), ctx.Apply<SqlExpr>(this.ConditionalExpression), ctx.Apply<SqlKeyword>(this.Then), ctx.Apply<ISqlStatement>(this.Statements), ctx.Apply<SqlElseIf>(this.ElseIf), ctx.Apply<SqlElse>(this.Else), ctx.Apply<SqlKeyword>(this.End_), ctx.Apply<SqlKeyword>(this.If2));
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so composition can discover it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlIfStatement>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes children in slot order; CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(SqlIfStatement node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.If);
                ctx.Write<SqlExpr>(node.ConditionalExpression);
                ctx.Write<SqlKeyword>(node.Then);
                node.Statements.Serialize(ctx);
                node.ElseIf.Serialize(ctx);
                node.Else.Serialize(ctx);
                ctx.Write<SqlKeyword>(node.End_);
                ctx.Write<SqlKeyword>(node.If2);
            }

            /// <summary>
            /// Reads in write order and calls the non-validating constructor, so stored data is not
            /// null-checked again.
            /// </summary>
            protected override SqlIfStatement CreateObject(SerializerContext ctx)
            {
                return new SqlIfStatement(
                    ctx.Read<SqlKeyword>(),
					  ctx.Read<SqlExpr>(),
					  ctx.Read<SqlKeyword>(),
					  Sequence<ISqlStatement>.Read(ctx),
					  Sequence<SqlElseIf>.Read(ctx),
					  Option<SqlElse>.Read(ctx),
					  ctx.Read<SqlKeyword>(),
					  ctx.Read<SqlKeyword>(),
                0);
            }
        }
        
        /// <summary>
        /// The keywords are not held here; BuildImpl takes them from Origin through Copy, or leaves
        /// them to SqlEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlIfStatement>
        {
            
            private BaseBuilder.Member<SqlExpr> conditionalExpression;
			private Sequence<ISqlStatement> statements;
			private SequenceBuilder<ISqlStatement> statementsBuilder;
			private Sequence<SqlElseIf> elseIf;
			private SequenceBuilder<SqlElseIf> elseIfBuilder;
			private BaseBuilder.Member<SqlElse> @else;
            
            /// <summary>
            /// Seeds the fields from origin. The ELSE is copied only when present, so an origin
            /// without one leaves the member unset.
            /// </summary>
            public Builder(SqlIfStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.conditionalExpression.Value = origin.ConditionalExpression;
					statements = origin.Statements;
					elseIf = origin.ElseIf;
					if (origin.Else.HasValue)
					{
						@else.Value = origin.Else.Value;
					}
				}
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.IfStatement;
                }
            }

            public SqlExpr ConditionalExpression
            {
                get
                {
                    return this.conditionalExpression.Value;
                }
                set
                {
                    // Null is rejected here, unlike the Else setter.
                    this.conditionalExpression.SetValue(value ?? throw new ArgumentNullException("value", "ConditionalExpression value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Returns a typed builder for the condition, made by the given factory and bound to
            /// this member.
            /// </summary>
            public TBuilder GetConditionalExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlExpr, TNode, TBuilder>(
                    factory,
                    ref this.conditionalExpression);
            }

            public void SetConditionalExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.conditionalExpression.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetConditionalExpressionSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, (builder) => ref builder.conditionalExpression);
            }

            /// <summary>
            /// Created lazily from the current statements. Once it exists, BuildImpl builds from it
            /// instead of the statements field.
            /// </summary>
            public SequenceBuilder<ISqlStatement> StatementsBuilder
            {
                get
                {
                    return this.statementsBuilder ?? (this.statementsBuilder = CreateSequenceBuilder<ISqlStatement>(this.statements));
                }
            }

            public Sequence<ISqlStatement> Statements
            {
                get
                {
                    return this.statements;
                }
                // Setting a sequence discards any existing StatementsBuilder, so stale builder
                // contents cannot override the new value at build time.
                set
                {
                    this.statements = value;
                    this.SetModified();
                    this.statementsBuilder = null;
                }
            }

            public SequenceBuilder<SqlElseIf> ElseIfBuilder
            {
                get
                {
                    // Created lazily from the current ELSEIF list and, once it exists, preferred
                    // by BuildImpl over the field.
                    return this.elseIfBuilder ?? (this.elseIfBuilder = CreateSequenceBuilder<SqlElseIf>(this.elseIf));
                }
            }

            public Sequence<SqlElseIf> ElseIf
            {
                get
                {
                    return this.elseIf;
                }
                set
                {
                    // Discards any ElseIfBuilder for the same reason as the Statements setter.
                    this.elseIf = value;
                    this.SetModified();
                    this.elseIfBuilder = null;
                }
            }

            public SqlElse Else
            {
                get
                {
                    return this.@else.Value;
                }
                set
                {
                    // No null check is made here, unlike ConditionalExpression.
                    this.@else.SetValue(value, this);
                }
            }
            
            public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlElse where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlElse, TNode, TBuilder>(
                    factory,
                    ref this.@else);
            }

            public SqlElse.Builder GetElseBuilder()
            {
                // Shorthand that uses SqlElse's own factory and builder type.
                return this.GetElseBuilder<SqlElse, SqlElse.Builder>(SqlElse.Factory);
            }

            public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlElse
            {
                this.@else.SetBuilder(builder, this);
            }

            public MemberProxy<SqlElse> GetElseSlot()
            {
                return CreateMemberProxy<Builder, SqlElse>(this, (builder) => ref builder.@else);
            }
            
            /// <summary>
            /// For every part, an existing nested builder takes precedence over the stored value.
            /// </summary>
            protected override SqlIfStatement BuildImpl()
            {
                // The ELSE is always wrapped with Option.New, so Copy never falls back to the
                // origin's ELSE.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.conditionalExpression.GetValue(), this.statementsBuilder?.Build() ?? this.statements, this.elseIfBuilder?.Build() ?? this.elseIf, Option.New(this.@else.Builder?.Build() ?? this.@else.Value), this.CopyTrackerToken);
                }
                
                try
                {
                    // Receives the parts plus Comments but no keywords.
                    return SqlEmit.Instance.IfStatement(this.conditionalExpression.GetValue(), this.statementsBuilder?.Build() ?? this.statements, this.elseIfBuilder?.Build() ?? this.elseIf, this.@else.Builder?.Build() ?? this.@else.Value, Comments);
                }
                catch (ArgumentNullException missingMemberException)
                {
                    // Converts the null-member error into the builder's missing-member exception.
                    throw GetMissingMemberException(missingMemberException);
                }
            }
        }
    }
    #endregion
}
