/*
 * Represents a T-SQL THROW statement as a THROW keyword followed by a comma-separated sequence of
 * expressions. The node reports fixed classification values: the "OTHER" code-unit category, the
 * Throw element kind, the THROW coverage kind and no coverage traits. The internal constructors
 * require both members to be non-null, while the protected ones store them unchecked or build
 * error nodes. GetSlot exposes the keyword and the sequence for traversal, the Serializer writes
 * and reads them in that order, and Copy and Replace create new nodes through TSqlEmit. The nested
 * Builder edits only the expression sequence; the keyword is reused from the origin node when
 * there is one.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;

    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.AnsiSql.AST;
    using SnowFlake.Common.Script.Ast;
    using Zenletia.Common;
    
    /// <summary>
    /// The attributes tag the node with the control-of-flow category and the THROW grammar element.
    /// </summary>
    [Category("Statement - Control of Flow", true, false)]
    [GrammarElement("THROW", true, false)]
    public class TSqlThrowStatement
        : SqlStat
        , ISqlTopLevelStatement
    {
        public readonly TSqlKeyword Throw;
        /// <summary>
        /// Arguments separated by SqlComma tokens; the sequence may be empty, since validation
        /// rejects only null.
        /// </summary>
        public readonly Sequence<SqlExpr, SqlComma> ExprSequence;
    

        public const string NodeName = "ThrowStatement";
        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;
        
        private static NodeFactory factory;
    
        private const long uniqueKey = 639276723842604137L;
        
        /// <summary>
        /// Constant values: every THROW node reports the same category, element kind, THROW
        /// coverage kind and no coverage traits.
        /// </summary>
        public string CodeUnitCategory => "OTHER";
        public Miberia.AnsiSql.AST.ElementKind GetElementKind() => ElementKind.Throw;
        public CoverageKind? CoverageKind => Miberia.AnsiSql.AST.CoverageKind.THROW;
        public CoverageTraits CoverageTraits => CoverageTraits.None;
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TSqlThrowStatement(TSqlKeyword @throw, Sequence<SqlExpr, SqlComma> exprSequence)
            : this(MemberValidation(@throw, exprSequence)  ? @throw : null, exprSequence, 0)
        {
        }
        
        
        /// <summary>
        /// Checks the keyword before the sequence and names only the first null one; an empty
        /// sequence passes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation (TSqlKeyword @throw, Sequence<SqlExpr, SqlComma> exprSequence)
        {
            string parameter =
                @throw is null ? "Throw" :
                exprSequence is null ? "ExprSequence" :null;
    
            if (!(parameter is null))
                throw new System.ArgumentNullException(
                    parameter,
                    $"{nameof(TSqlThrowStatement)} must not contain null members.");
    
            return true;
        }
        
        
        
        /// <summary>
        /// Unchecked overload picked by the filler int; the base gets 0 and no location, and
        /// Serializer.CreateObject relies on this path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TSqlThrowStatement(TSqlKeyword @throw, Sequence<SqlExpr, SqlComma> exprSequence, int __filler)
            : base(0)
        {
            var initToken = InitToken;
            this.Throw = @throw;
            this.ExprSequence = exprSequence;
         
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal TSqlThrowStatement(TSqlKeyword @throw, Sequence<SqlExpr, SqlComma> exprSequence, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@throw, exprSequence) ? @throw : null, exprSequence)
        {
        }
        
        
        /// <summary>
        /// Non-error node at a location: false goes to the base error flag, whereas the
        /// single-location error constructor passes true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TSqlThrowStatement(ref LocationInfo locationInfo, TSqlKeyword @throw, Sequence<SqlExpr, SqlComma> exprSequence)
            : base(ref locationInfo, false)
        {
            var initToken = InitToken;
            this.Throw = @throw;
            this.ExprSequence = exprSequence;
         
        }
       
        
        /// <summary>
        /// Builds a node with no members, passing the given flag to the base as its error marker.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TSqlThrowStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var initToken = InitToken;
        }
        
        /// <summary>
        /// Error node from raw text, used by NodeFactory.CreateErrorNode; Throw and ExprSequence
        /// stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TSqlThrowStatement(Sequence<PlainAtom> text)
            : base(text)
        {
            var initToken = InitToken;
        }
        
        /// <summary>
        /// Error node at a location; it always marks the base as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal TSqlThrowStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var initToken = InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected TSqlThrowStatement(PlainAtom node)
            : base(node)
        {
            var initToken = InitToken;
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType => TSqlConstants.ThrowStatement;
    
        /// <summary>
        /// Slot 0 is the keyword and slot 1 the expression sequence; any other index throws, which
        /// keeps SlotCount at 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.Throw);
            if (index == 1)
                return this.ExprSequence.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount => 2;
    
        /// <summary>
        /// Created on the first read of Factory and cached in the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        static public Factory<TSqlThrowStatement, TSqlThrowStatement.Builder> Factory => factory ?? ( 
            factory = new NodeFactory());
    
    
        /// <summary>
        /// Copy has no keyword parameter, so the result always reuses this node's Throw token; a
        /// null sequence keeps the current one, and TrackCopy records the copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public TSqlThrowStatement Copy(Sequence<SqlExpr, SqlComma> exprSequence = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateThrowStatement(this.Throw, exprSequence ?? this.ExprSequence);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Unlike Copy, this also passes the keyword through the replacer context before creating
        /// the new statement.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateThrowStatement(
                ctx.Apply(this.Throw), ctx.Apply(this.ExprSequence));
        }
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public sealed override LanguageServices Services => TSqlLanguageServices.Instance;
    
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory: Factory<TSqlThrowStatement, Builder>
        {
            protected override TSqlThrowStatement CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlThrowStatement(ref location);
            }
            
            protected override TSqlThrowStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlThrowStatement(text);
            }
            
            public override TSqlThrowStatement.Builder CreateBuilder(TSqlThrowStatement node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported as an ISerializerDelegate; the keyword is written before the sequence, matching
        /// the read order in CreateObject.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlThrowStatement>
        {
            public sealed override long Key => uniqueKey;
    
            protected override void WriteChildren(TSqlThrowStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Throw);
                node.ExprSequence.Serialize(ctx);
            }
    
            
            protected override TSqlThrowStatement CreateObject(SerializerContext ctx)
            {
                return new TSqlThrowStatement(
                    (TSqlKeyword)ctx.Read(),
                    Sequence<SqlExpr, SqlComma>.Read(ctx), 0);
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<TSqlThrowStatement>
        {
            /// <summary>
            /// Only the expression sequence is taken from the origin, because the builder holds no
            /// keyword member.
            /// </summary>
            public Builder(TSqlThrowStatement origin = null)
                : base (origin)
            {
                if (!(origin is null))
                {
                    this.exprSequence = origin.ExprSequence;
                }
            }
            
            public override int TypeId => TSqlConstants.ThrowStatement;
            
            private SequenceBuilder<SqlExpr, SqlComma> exprSequenceBuilder;
            private Sequence<SqlExpr, SqlComma> exprSequence;
            
            /// <summary>
            /// Created lazily from the current sequence; once it exists, BuildImpl prefers its
            /// built result over the plain field.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> ExprSequenceBuilder => this.exprSequenceBuilder ??
                (this.exprSequenceBuilder = this.CreateSequenceBuilder(this.exprSequence));
            
            public Sequence<SqlExpr, SqlComma> ExprSequence
            {
                get
                {
                    return this.exprSequence;
                }
                set
                {
                    // Setting the sequence drops any sequence builder, so this value is the one
                    // BuildImpl uses.
                    this.exprSequence = value;
                    this.SetModified();
                    this.exprSequenceBuilder = null;
                }
            }
            
            /// <summary>
            /// With an origin, Origin.Copy keeps the origin's keyword and records the copy with the
            /// builder's tracker token. Without an origin, TSqlEmit.ThrowStatement receives only
            /// the sequence and the builder's comments. An ArgumentNullException from it is
            /// rethrown as the builder's missing-member exception.
            /// </summary>
            protected override TSqlThrowStatement BuildImpl()
            {
                if (!(this.Origin is null))
                {
                    return this.Origin.Copy(
                        exprSequence: (this.exprSequenceBuilder as BaseBuilder<Sequence<SqlExpr, SqlComma>>)?.Build() ?? this.exprSequence,
                        trackerTokenSource: this.CopyTrackerToken);
                }
            
                try
                {
                    return TSqlEmit.Instance.ThrowStatement(
                        exprSequence: (this.exprSequenceBuilder as BaseBuilder<Sequence<SqlExpr, SqlComma>>)?.Build() ?? this.exprSequence,
                        comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
