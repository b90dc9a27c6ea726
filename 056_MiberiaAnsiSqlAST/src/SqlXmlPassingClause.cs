/*
 * Represents one XML table function's PASSING clause in the SQL tree. It holds the PASSING
 * keyword, an optional BY keyword, an optional SqlRefValueKeyword and a comma-separated list of
 * passed expressions. Only the PASSING keyword and the list are null-checked; the two optional
 * parts are Option values that may be empty. Copy, Replace and the nested Builder all create nodes
 * through SqlEmit. The Builder's nullable by and keyword fields mean "keep the origin's part" when
 * null and an origin exists. The Serializer stores the four children in slot order and reads them
 * back through the unchecked constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.AST
{
    public class SqlXmlPassingClause : SqlXmlTableFunctionOptions, ISqlPostArgument
    {
        public readonly SqlKeyword Passing;
        /// <summary>
        /// Empty when the clause has no BY token; Copy and the Builder model it as a bool instead
        /// of a token.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SqlKeyword> By;
        /// <summary>
        /// Optional; Copy and the Builder handle it as a RefValueKeyword value and convert it to a
        /// token.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SqlRefValueKeyword> Keyword;
        /// <summary>
        /// The passed expressions with their separating commas; a null list is rejected by
        /// MemberValidation.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<SqlXmlPassingClauseExpr,SqlComma> Argument;
        public const string NodeName = "XmlPassingClause";
        private static SqlXmlPassingClause.NodeFactory factory;
        private const long uniqueKey = 639276723485872439L;
        [ExcludeFromCodeCoverage]
        internal SqlXmlPassingClause( SqlKeyword passing,  Zenletia.Common.AST.Option<SqlKeyword> by,  Zenletia.Common.AST.Option<SqlRefValueKeyword> keyword,  Zenletia.Common.AST.Sequence<SqlXmlPassingClauseExpr,SqlComma> argument) : this((MemberValidation(passing,argument)?passing:null),by,keyword,argument,0) {}
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( SqlKeyword passing, Zenletia.Common.AST.Sequence<SqlXmlPassingClauseExpr,SqlComma> argument) {
            {
                // Passing is tested before Argument, so when both are null the exception names
                // "Passing".
                var message_ = passing == null? "Passing" : argument == null? "Argument" : null;
                if (message_ != null) throw new System.ArgumentNullException(message_, "SqlXmlPassingClause must not contain null members.");
            } 
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlXmlPassingClause( SqlKeyword passing,  Zenletia.Common.AST.Option<SqlKeyword> by,  Zenletia.Common.AST.Option<SqlRefValueKeyword> keyword,  Zenletia.Common.AST.Sequence<SqlXmlPassingClauseExpr,SqlComma> argument, int __filler) : base(0){
            this.Passing = passing;
            this.By = by;
            this.Keyword = keyword;
            this.Argument = argument;
        }
        
        [ExcludeFromCodeCoverage]
        internal SqlXmlPassingClause( SqlKeyword passing,  Zenletia.Common.AST.Option<SqlKeyword> by,  Zenletia.Common.AST.Option<SqlRefValueKeyword> keyword,  Zenletia.Common.AST.Sequence<SqlXmlPassingClauseExpr,SqlComma> argument, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(passing,argument)?passing:null), by, keyword, argument) {}
        
        [ExcludeFromCodeCoverage]
        protected SqlXmlPassingClause( ref Zenletia.Common.AST.LocationInfo locationInfo,  SqlKeyword passing,  Zenletia.Common.AST.Option<SqlKeyword> by,  Zenletia.Common.AST.Option<SqlRefValueKeyword> keyword,  Zenletia.Common.AST.Sequence<SqlXmlPassingClauseExpr,SqlComma> argument) : base(ref locationInfo, false){
            this.Passing = passing;
            this.By = by;
            this.Keyword = keyword;
            this.Argument = argument;
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlXmlPassingClause( ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}
        
        [ExcludeFromCodeCoverage]
        protected internal SqlXmlPassingClause( Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text){}
        
        [ExcludeFromCodeCoverage]
        protected internal SqlXmlPassingClause( ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true){}
        
        [ExcludeFromCodeCoverage]
        protected SqlXmlPassingClause(Zenletia.Common.AST.PlainAtom node) : base(node){}
        
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return  SqlConstants.XmlPassingClause;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            switch(index){
                case 0:
                    return slot.Fill(this.Passing);
                case 1:
                    return this.By.Fill(ref slot);
                case 2:
                    return this.Keyword.Fill(ref slot);
                case 3:
                    return this.Argument.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 4;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlXmlPassingClause, SqlXmlPassingClause.Builder> Factory {
            get {
                // The factory is created on first access and cached in the static field.
                return factory != null? factory : (factory = new SqlXmlPassingClause.NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        public SqlXmlPassingClause Copy( bool? by = default, RefValueKeyword? keyword = default, Zenletia.Common.AST.Sequence<SqlXmlPassingClauseExpr,SqlComma> argument = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy_ = SqlEmit.Instance.CreateXmlPassingClause(this.Passing, by.HasValue? (by.Value? (Zenletia.Common.AST.Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.By : (Zenletia.Common.AST.Option<SqlKeyword>)Zenletia.Common.AST.Option.Empty) : this.By,keyword.HasValue? (Zenletia.Common.AST.Option<SqlRefValueKeyword>)(SqlRefValueKeyword)keyword.Value : this.Keyword, argument ?? this.Argument);
            TrackCopy(copy_, trackerTokenSource);
            return copy_;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx) {
            // All four children, including the optional ones, go through ctx.Apply before SqlEmit
            // builds the replacement node.
            return SqlEmit.Instance.CreateXmlPassingClause(ctx.Apply<SqlKeyword>(this.Passing),ctx.Apply<SqlKeyword>(this.By),ctx.Apply<SqlRefValueKeyword>(this.Keyword),ctx.Apply<SqlXmlPassingClauseExpr,SqlComma>(this.Argument));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlXmlPassingClause, SqlXmlPassingClause.Builder> {
            protected override SqlXmlPassingClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new SqlXmlPassingClause(ref location);
            }
            
            protected override SqlXmlPassingClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new SqlXmlPassingClause(text);
            }
            
            public override SqlXmlPassingClause.Builder CreateBuilder(SqlXmlPassingClause node) {
                return new SqlXmlPassingClause.Builder(node);
            }
        }
        
        [Export(typeof (ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<SqlXmlPassingClause> {
            public override long Key {
                get {
                    return  SqlXmlPassingClause.uniqueKey;
                }
            }
            
            /// <summary>
            /// The write order is Passing, By, Keyword, Argument; CreateObject must read in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(SqlXmlPassingClause node, SerializerContext ctx) {
                ctx.Write(node.Passing);
                node.By.Serialize(ctx);
                node.Keyword.Serialize(ctx);
                node.Argument.Serialize(ctx);
            }
            
            protected override SqlXmlPassingClause CreateObject(SerializerContext ctx) {
                // Reading uses the unchecked constructor, so no null check runs on deserialized
                // members.
                return new SqlXmlPassingClause((SqlKeyword)ctx.Read(),Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx),Zenletia.Common.AST.Option<SqlRefValueKeyword>.Read(ctx),Zenletia.Common.AST.Sequence<SqlXmlPassingClauseExpr,SqlComma>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlXmlPassingClause> {
            /// <summary>
            /// Null means "not set". With an origin, null keeps the origin's BY token and false
            /// removes it.
            /// </summary>
            private bool? by;
            /// <summary>
            /// Stores the keyword's Kind cast to RefValueKeyword rather than the token; null keeps
            /// the origin's keyword when building from one.
            /// </summary>
            private RefValueKeyword? keyword;
            private Zenletia.Common.AST.Sequence<SqlXmlPassingClauseExpr,SqlComma> argument;
            private Zenletia.Common.AST.SequenceBuilder<SqlXmlPassingClauseExpr,SqlComma> argumentBuilder;
            public Builder(SqlXmlPassingClause origin = null) : base(origin){
                if(origin != null){
                    // by is set only when the origin has BY, and then always to true. An origin
                    // without BY leaves it null, which BuildImpl's Copy treats as keeping the
                    // empty option, the same result as false.
                    if(origin.By.HasValue) {
                        this.by = origin.By.HasValue;
                    }
                    if(origin.Keyword.HasValue) {
                        // Value.Kind is read only inside this check, so an origin without the
                        // keyword leaves the field null.
                        this.keyword = (RefValueKeyword)origin.Keyword.Value.Kind;
                    }
                    this.argument = origin.Argument;
                }
            }
            
            public override int TypeId {
                get {
                    return SqlConstants.XmlPassingClause;
                }
            }
            
            public bool? By {
                get {
                    return this.by;
                }
                set {
                    // Setting null on a builder made from an origin that has BY does not remove
                    // BY, because Copy keeps this.By for null; assign false instead.
                    this.by = value;
                    SetModified();
                }
            }
            public RefValueKeyword? Keyword {
                get {
                    return this.keyword;
                }
                set {
                    this.keyword = value;
                    SetModified();
                }
            }
            public Zenletia.Common.AST.SequenceBuilder<SqlXmlPassingClauseExpr,SqlComma> ArgumentBuilder {
                get {
                    // Created on first access from the current argument list; edits go through it
                    // until Argument is assigned again.
                    return this.argumentBuilder != null? this.argumentBuilder : ( this.argumentBuilder = CreateSequenceBuilder(this.argument));
                }
            }
            
            public Zenletia.Common.AST.Sequence<SqlXmlPassingClauseExpr,SqlComma> Argument {
                get {
                    return this.argument;
                }
                set {
                    // Assigning a list drops any pending sequence builder, so its unbuilt edits
                    // are discarded.
                    this.argument = value;
                    SetModified();
                    this.argumentBuilder = null;
                }
            }
            
            protected override SqlXmlPassingClause BuildImpl() {
                if(this.Origin != null) {
                    // by and keyword go to Copy unchanged. For example, with an origin that has BY
                    // and By set to false, Copy receives false and the result has an empty BY
                    // option.
                    return  Origin.Copy(by,keyword,this.argumentBuilder == null? argument : argumentBuilder.Build(),CopyTrackerToken);
                }
                try {
                    // Without an origin, SqlEmit.XmlPassingClause receives the nullable values,
                    // the list and the comments; the builder holds no PASSING token of its own.
                    return SqlEmit.Instance.XmlPassingClause(by,keyword,this.argumentBuilder == null? argument : argumentBuilder.Build(), this.Comments);
                }
                catch (System.ArgumentNullException exception_) {
                    // An ArgumentNullException from SqlEmit becomes the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(exception_);
                }
            }
        }
    }
}
