/*
 * Represents the query part of a FOR statement as an immutable syntax node. It holds an optional
 * QUERY keyword, an optional cursor call, optional parentheses and a required cursor specification
 * query. The internal constructors reject a null cursor specification and then chain to protected
 * constructors that do no checks; deserialization and error-node creation call those protected
 * constructors directly. GetSlot, the Serializer and Replace handle the five children in the same
 * order. The nested Builder edits the node, either by calling Copy on an origin or by asking
 * SqlEmit.ForQueryBody for a new node.
 */
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlForQueryBody : SqlBaseForBody
    {   
        
        /// <summary>
        /// Child slot 0; the Builder tracks only whether it is present, as a bool.
        /// </summary>
        public readonly Option<SqlKeyword> Query;
        
        
        /// <summary>
        /// Slot 1; the Builder can hold this either as a value or as a nested SqlCursorCall
        /// builder.
        /// </summary>
        public readonly Option<SqlCursorCall> CursorCall;
        
        
        /// <summary>
        /// Lpar and Rpar are separate Options, so Copy and the Builder can set one without the
        /// other.
        /// </summary>
        public readonly Option<SqlPunctuator> Lpar;
        
        
        /// <summary>
        /// The only required member; both MemberValidation and the Builder setter reject null.
        /// </summary>
        public readonly ISqlQuery CursorSpecification;
        
        
        public readonly Option<SqlPunctuator> Rpar;        
        
        public const string NodeName = "ForQueryBody";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723486455550L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(ISqlQuery cursorSpecification)
        {
            // Only the cursor specification is checked; the four Option members are always
            // accepted.
            string memberName = cursorSpecification == null ? "CursorSpecification" : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "SqlForQueryBody must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// MemberValidation runs in the constructor initializer, before the chained constructor
        /// stores anything. It throws on null, so the default branch is never taken and query
        /// passes through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>
        /// Non validating constructor for internal use only.
        /// </summary>
        internal SqlForQueryBody(Option<SqlKeyword> query, Option<SqlCursorCall> cursorCall, Option<SqlPunctuator> lpar, ISqlQuery cursorSpecification, Option<SqlPunctuator> rpar) : this(MemberValidation(cursorSpecification) ? query : default, cursorCall, lpar, cursorSpecification, rpar, 0) { }

        /// <summary>
        /// Runs the same validation as the constructor above, but keeps the given source location.
        /// </summary>
        internal SqlForQueryBody(Option<SqlKeyword> query, Option<SqlCursorCall> cursorCall, Option<SqlPunctuator> lpar, ISqlQuery cursorSpecification, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cursorSpecification) ? query : default, cursorCall, lpar, cursorSpecification, rpar) { }

        /// <summary>
        /// Performs no checks; Serializer.CreateObject calls it with filler 0.
        /// </summary>
        protected SqlForQueryBody(Option<SqlKeyword> query, Option<SqlCursorCall> cursorCall, Option<SqlPunctuator> lpar, ISqlQuery cursorSpecification, Option<SqlPunctuator> rpar, int __filler) : base(0)
        {
            Query = query;
            CursorCall = cursorCall;
            Lpar = lpar;
            CursorSpecification = cursorSpecification;
            Rpar = rpar;
        }



        /// <summary>
        /// Passes isError = false, because this constructor builds a complete node that carries a
        /// location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlForQueryBody(ref LocationInfo locationInfo, Option<SqlKeyword> query, Option<SqlCursorCall> cursorCall, Option<SqlPunctuator> lpar, ISqlQuery cursorSpecification, Option<SqlPunctuator> rpar) : base(ref locationInfo, false)
        {
            Query = query;
            CursorCall = cursorCall;
            Lpar = lpar;
            CursorSpecification = cursorSpecification;
            Rpar = rpar;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlForQueryBody(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlForQueryBody(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes isError = true; NodeFactory uses this for error nodes that have only a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlForQueryBody(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlForQueryBody(PlainAtom node)
            : base(node)
        {
        }

#region Factory methods
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.ForQueryBody; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                // Optional children fill the slot through Option.Fill; only the required
                // CursorSpecification uses slot.Fill.
                case 0: return this.Query.Fill(ref slot);
                case 1: return this.CursorCall.Fill(ref slot);
                case 2: return this.Lpar.Fill(ref slot);
                case 3: return slot.Fill(this.CursorSpecification);
                case 4: return this.Rpar.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }


        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlForQueryBody, Builder> Factory {
            // Created on first access and then reused.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlForQueryBody Copy(bool? query = default, Option<SqlCursorCall>? cursorCall = default, bool? lpar = default, ISqlQuery cursorSpecification = null, bool? rpar = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current member. For query, lpar and rpar, true inserts the
            // fixed token and false removes it; for example, Copy(lpar: true, rpar: true) adds
            // both parentheses and leaves the rest unchanged. A null cursorSpecification keeps the
            // current one, so Copy cannot clear it, while a wrapped empty cursorCall Option
            // removes the cursor call.
            var result = SqlEmit.Instance.CreateForQueryBody(query.HasValue ? query.Value ? (Option<SqlKeyword>)Keyword.Query : Option.Empty : Query, cursorCall.HasValue ? cursorCall.Value : CursorCall, lpar.HasValue ? lpar.Value ? (Option<SqlPunctuator>)Punctuator.Lpar : Option.Empty : Lpar, cursorSpecification ?? CursorSpecification, rpar.HasValue ? rpar.Value ? (Option<SqlPunctuator>)Punctuator.Rpar : Option.Empty : Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs each child through ctx.Apply and creates a new node, leaving this one
            // unchanged.
            return SqlEmit.Instance.CreateForQueryBody(ctx.Apply(this.Query), ctx.Apply(this.CursorCall), ctx.Apply(this.Lpar), ctx.Apply(this.CursorSpecification), ctx.Apply(this.Rpar));
        }
        #endregion

#region Node factory
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlForQueryBody, Builder>
        {
            protected override SqlForQueryBody CreateErrorNode(ref LocationInfo location)
            {
                // An error node made from a location only.
                return new SqlForQueryBody(ref location);
            }

            protected override SqlForQueryBody CreateErrorNode(Sequence<PlainAtom> text)
            {
                // An error node made from raw text atoms.
                return new SqlForQueryBody(text);
            }

            public override Builder CreateBuilder(SqlForQueryBody node)
            {
                return new Builder(node);
            }
        }
        #endregion

#region Serialization
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlForQueryBody>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlForQueryBody node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject, which reads the
                // Options and the query in the same sequence.
                node.Query.Serialize(ctx);
                node.CursorCall.Serialize(ctx);
                node.Lpar.Serialize(ctx);
                ctx.Write(node.CursorSpecification);
                node.Rpar.Serialize(ctx);
            }

            protected override SqlForQueryBody CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the non-validating constructor, so a deserialized node is not checked for a
                // null cursor specification.
                return new SqlForQueryBody(Option<SqlKeyword>.Read(ctx), Option<SqlCursorCall>.Read(ctx), Option<SqlPunctuator>.Read(ctx), (ISqlQuery)ctx.Read(), Option<SqlPunctuator>.Read(ctx), 0);
            }
        }
#endregion
#region Builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlForQueryBody>
        {
            
            /// <summary>
            /// query, lpar and rpar record only presence; null means "keep the origin's member"
            /// when copying.
            /// </summary>
            private bool? query;
            
            /// <summary>
            /// Member fields hold either a direct value or a nested builder, and the nested
            /// builder's output is used first.
            /// </summary>
            private BaseBuilder.Member<SqlCursorCall> cursorCall;
            
            private bool? lpar;
            
            private BaseBuilder.Member<ISqlQuery> cursorSpecification;
            
            private bool? rpar;                
            public Builder(SqlForQueryBody origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only a present QUERY keyword is recorded, as true; an absent one leaves
                    // query null.
                    if (origin.Query.HasValue)
                    query = origin.Query.HasValue;
                    if (origin.CursorCall.HasValue) {
                        this.cursorCall.Value = origin.CursorCall.Value;
                    }
                    if (origin.Lpar.HasValue)
                    lpar = origin.Lpar.HasValue;
                    // Copied without a presence check because the origin always has a cursor
                    // specification.
                    this.cursorSpecification.Value = origin.CursorSpecification;
                    if (origin.Rpar.HasValue)
                    rpar = origin.Rpar.HasValue;
                }
            }
            public override int TypeId
            {
                get
                {
                    return SqlConstants.ForQueryBody;
                }
            }

            public bool? Query
            {
                get { return query; }
                set
                {
                    query = value;
                    SetModified();
                }
            }

            public SqlCursorCall CursorCall
            {
                get { return this.cursorCall.Value; }
                set { this.cursorCall.SetValue(value, this); }
            }

            /// <summary>
            /// Get builder for cursorCall factory.
            /// </summary>
            public TBuilder GetCursorCallBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCursorCall where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.cursorCall);
            }

            public SqlCursorCall.Builder GetCursorCallBuilder()
            {
                // A shortcut that uses SqlCursorCall's own Factory, cast to its builder factory
                // type.
                return GetCursorCallBuilder((IBuilderFactory<SqlCursorCall, SqlCursorCall.Builder>)SqlCursorCall.Factory);
            }

            /// <summary>
            /// Sets the builder for this builder.
            /// </summary>
            public void SetCursorCallBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SqlCursorCall
            {
                this.cursorCall.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a proxy for the member CursorCall/
            /// </summary>
            public MemberProxy<SqlCursorCall> GetCursorCallSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, SqlCursorCall>(this, builder => ref builder.cursorCall);
            }

            
            public bool? Lpar
            {
                get { return lpar; }
                set
                {
                    lpar = value;
                    SetModified();
                }
            }

            public ISqlQuery CursorSpecification
            {
                get { return this.cursorSpecification.Value; }
                // Rejects null when it is assigned, not at build time, because this member is
                // required.
                set { this.cursorSpecification.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "CursorSpecification value can't be null."), this); }
            }

            /// <summary>
            /// Get builder for CursorSpecification factory.
            /// </summary>
            public TBuilder GetCursorSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlQuery where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.cursorSpecification);
            }


            /// <summary>
            /// Sets the builder for this builder.
            /// </summary>
            public void SetCursorSpecificationBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : class, ISqlQuery
            {
                this.cursorSpecification.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a proxy for the member CursorSpecification/
            /// </summary>
            public MemberProxy<ISqlQuery> GetCursorSpecificationSlot()
            {
                // The ref-returning lambda lets the proxy work directly on this builder's
                // cursorSpecification field.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, ISqlQuery>(this, builder => ref builder.cursorSpecification);
            }

            public bool? Rpar
            {
                get { return rpar; }
                set
                {
                    rpar = value;
                    SetModified();
                }
            }            
            protected override SqlForQueryBody BuildImpl()
            {

                if (Origin != null)
                {
                    // The cursor call is wrapped with Option.New, so the copy always takes the
                    // builder's cursor call. If cursorSpecification.GetValue() gives null, Copy
                    // keeps the origin's specification.
                    return Origin.Copy(query, Option.New(cursorCall.Builder?.Build() ?? cursorCall.Value), lpar, cursorSpecification.GetValue(), rpar, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // With no origin, the cursor specification is passed first, followed by
                        // the optional parts and the builder's comments.
                        return SqlEmit.Instance.ForQueryBody(cursorSpecification.GetValue(), query, cursorCall.Builder?.Build() ?? cursorCall.Value, lpar, rpar, this.Comments);
                    }
                    catch (System.ArgumentNullException exp)
                    {
                        // Turns a null-argument failure from SqlEmit into the builder's
                        // missing-member exception.
                        throw GetMissingMemberException(exp);
                    }
                }
            }
        }
#endregion
    }
}
