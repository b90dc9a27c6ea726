/*
 * Models a BEGIN TRY ... END TRY BEGIN CATCH ... END CATCH block as a tree node with eight keyword
 * children and two statement sequences, one for the try body and one for the catch body.
 * Validating constructors reject any null child before storing, while storing and error-node
 * constructors serve deserialization and NodeFactory. GetSlot exposes the ten children in source
 * order, and the Serializer writes and reads them in that same order. Copy, Replace and Builder
 * create nodes through TSqlEmit.Instance, and Builder lets callers edit either body by replacing
 * it or through a lazily created SequenceBuilder. GetStatements and GetScope report the try body
 * and the scope of catch statements.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System.Linq;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    using SnowFlake.Common.Script.Ast;

    public class TSqlTryCatchStatement : global::Miberia.AnsiSql.AST.SqlStat, ITSqlAst, ISqlControlOfFlowStatement, ISqlTopLevelStatement, IScriptTopLevelElement, ISqlStatementBlock, IScopeDefining
    {
        /// <summary>
        /// The ten readonly children are, in source order: Begin, Try, TryStatement, End_, Try2,
        /// Begin2, Catch, CatchStatement, End_2, Catch2.
        /// </summary>
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword Begin; 
        
        public readonly global::Miberia.Transact.Sql.Ast.TSqlKeyword Try; 
        
        /// <summary>
        /// Statements of the try body; GetStatements returns this sequence.
        /// </summary>
        public readonly global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> TryStatement; 
        
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword End_; 
        
        /// <summary>
        /// Second TRY keyword, following End_ and closing the try part.
        /// </summary>
        public readonly global::Miberia.Transact.Sql.Ast.TSqlKeyword Try2; 
        
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword Begin2; 
        
        public readonly global::Miberia.Transact.Sql.Ast.TSqlKeyword Catch; 
        
        /// <summary>
        /// Statements of the catch body; GetScope only answers for children found in this sequence.
        /// </summary>
        public readonly global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> CatchStatement; 
        
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword End_2; 
        
        public readonly global::Miberia.Transact.Sql.Ast.TSqlKeyword Catch2; 
        
        public const string NodeName = "TryCatchStatement";
        
        /// <summary>
        /// Static copy of TSqlLanguageServices.InitToken; every constructor reads it so the type's
        /// static initialization has run before an instance is in use.
        /// </summary>
        static readonly global::Zenletia.Common.Nil InitToken = TSqlLanguageServices.InitToken;
        
        /// <summary>
        /// Returns only the try body; statements of the catch body are not part of the result.
        /// </summary>
        public System.Collections.Generic.IList<ISqlStatement> GetStatements()
        {
            return TryStatement;
        }
        
        /// <summary>
        /// Answers only when childBelow is one of the catch statements, compared with ==, which for
        /// these interface types is reference equality. It then reports an exception-handler scope
        /// rooted at the first catch statement, not at childBelow. For catch statements [A, B] and
        /// childBelow B, the result is (EXCEPTION_HANDLER, A) if A is an ICompound. For an empty
        /// catch body, a child from the try body, or a first statement that is not an ICompound,
        /// the result is null.
        /// </summary>
        public System.ValueTuple<CoverageKind, ICompound>? GetScope(ICompound childBelow)
        {
            if (!CatchStatement.Any(stat => stat == childBelow) || CatchStatement.FirstOrDefault() is not ICompound compound) return null;
            return (CoverageKind.EXCEPTION_HANDLER, compound);
        }
        
        /// <summary>
        /// Validates all ten children before chaining; the ternary exists so that MemberValidation
        /// runs inside the argument list, ahead of the base constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal TSqlTryCatchStatement(global::Miberia.AnsiSql.AST.SqlKeyword begin, global::Miberia.Transact.Sql.Ast.TSqlKeyword @try, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> tryStatement, global::Miberia.AnsiSql.AST.SqlKeyword end_, global::Miberia.Transact.Sql.Ast.TSqlKeyword try2, global::Miberia.AnsiSql.AST.SqlKeyword begin2, global::Miberia.Transact.Sql.Ast.TSqlKeyword @catch, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> catchStatement, global::Miberia.AnsiSql.AST.SqlKeyword end_2, global::Miberia.Transact.Sql.Ast.TSqlKeyword catch2) : 
                this(MemberValidation(begin, @try, tryStatement, end_, try2, begin2, @catch, catchStatement, end_2, catch2) ? begin : default, @try, tryStatement, end_, try2, begin2, @catch, catchStatement, end_2, catch2, 0)
        {
        }
        

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword begin, global::Miberia.Transact.Sql.Ast.TSqlKeyword @try, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> tryStatement, global::Miberia.AnsiSql.AST.SqlKeyword end_, global::Miberia.Transact.Sql.Ast.TSqlKeyword try2, global::Miberia.AnsiSql.AST.SqlKeyword begin2, global::Miberia.Transact.Sql.Ast.TSqlKeyword @catch, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> catchStatement, global::Miberia.AnsiSql.AST.SqlKeyword end_2, global::Miberia.Transact.Sql.Ast.TSqlKeyword catch2)
        {
            var missingNode = 
                begin is null ? "Begin" :
                @try is null ? "Try" :
                tryStatement is null ? "TryStatement" :
                end_ is null ? "End_" :
                try2 is null ? "Try2" :
                begin2 is null ? "Begin2" :
                @catch is null ? "Catch" :
                catchStatement is null ? "CatchStatement" :
                end_2 is null ? "End_2" :
                catch2 is null ? "Catch2" :
                default(string);
            if(missingNode is not null)
            {
                throw new System.ArgumentNullException(
                 missingNode, 
                 "TSqlTryCatchStatement must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Stores children without checks; the trailing int only keeps its signature apart from the
        /// validating constructor, and Serializer.CreateObject calls it.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected  TSqlTryCatchStatement(global::Miberia.AnsiSql.AST.SqlKeyword begin, global::Miberia.Transact.Sql.Ast.TSqlKeyword @try, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> tryStatement, global::Miberia.AnsiSql.AST.SqlKeyword end_, global::Miberia.Transact.Sql.Ast.TSqlKeyword try2, global::Miberia.AnsiSql.AST.SqlKeyword begin2, global::Miberia.Transact.Sql.Ast.TSqlKeyword @catch, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> catchStatement, global::Miberia.AnsiSql.AST.SqlKeyword end_2, global::Miberia.Transact.Sql.Ast.TSqlKeyword catch2, int __filler) : 
                base(0)
        {
            // Making the structure:
            _ = InitToken;
            this.Begin = begin;
            this.Try = @try;
            this.TryStatement = tryStatement;
            this.End_ = end_;
            this.Try2 = try2;
            this.Begin2 = begin2;
            this.Catch = @catch;
            this.CatchStatement = catchStatement;
            this.End_2 = end_2;
            this.Catch2 = catch2;
        }

        
        /// <summary>
        /// Validating constructor that also records the source location passed by reference.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal TSqlTryCatchStatement(global::Miberia.AnsiSql.AST.SqlKeyword begin, global::Miberia.Transact.Sql.Ast.TSqlKeyword @try, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> tryStatement, global::Miberia.AnsiSql.AST.SqlKeyword end_, global::Miberia.Transact.Sql.Ast.TSqlKeyword try2, global::Miberia.AnsiSql.AST.SqlKeyword begin2, global::Miberia.Transact.Sql.Ast.TSqlKeyword @catch, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> catchStatement, global::Miberia.AnsiSql.AST.SqlKeyword end_2, global::Miberia.Transact.Sql.Ast.TSqlKeyword catch2, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(begin, @try, tryStatement, end_, try2, begin2, @catch, catchStatement, end_2, catch2) ? begin : default, @try, tryStatement, end_, try2, begin2, @catch, catchStatement, end_2, catch2)
        {
        }
        
        /// <summary>
        /// Stores the children with isError false, which marks a well-formed node that carries a
        /// location.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected  TSqlTryCatchStatement(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword begin, global::Miberia.Transact.Sql.Ast.TSqlKeyword @try, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> tryStatement, global::Miberia.AnsiSql.AST.SqlKeyword end_, global::Miberia.Transact.Sql.Ast.TSqlKeyword try2, global::Miberia.AnsiSql.AST.SqlKeyword begin2, global::Miberia.Transact.Sql.Ast.TSqlKeyword @catch, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> catchStatement, global::Miberia.AnsiSql.AST.SqlKeyword end_2, global::Miberia.Transact.Sql.Ast.TSqlKeyword catch2) : base(
                    ref locationInfo, false)
        {
            // Making the structure:
            _ = InitToken;
            this.Begin = begin;
            this.Try = @try;
            this.TryStatement = tryStatement;
            this.End_ = end_;
            this.Try2 = try2;
            this.Begin2 = begin2;
            this.Catch = @catch;
            this.CatchStatement = catchStatement;
            this.End_2 = end_2;
            this.Catch2 = catch2;
        }
        
        /// <summary>
        /// The caller chooses the error flag, and all ten children stay null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected  TSqlTryCatchStatement(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            // Making the structure:
            _ = InitToken;
        }
        
        /// <summary>
        /// Error node built from raw text, made by NodeFactory.CreateErrorNode(text); every child,
        /// including both sequences, stays null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal TSqlTryCatchStatement(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
            // Making the structure:
            _ = InitToken;
        }
        
        /// <summary>
        /// Error node for a location alone, with isError true;
        /// NodeFactory.CreateErrorNode(location) calls this.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal TSqlTryCatchStatement(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            // Making the structure:
            _ = InitToken;
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected  TSqlTryCatchStatement(global::Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
            // Making the structure:
            _ = InitToken;
        }
        
        /// <summary>
        /// Numeric kind id; Builder.TypeId returns the same constant.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.TryCatchStatement;
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch(index)
            {
            case 0:
                return slot.Fill(this.Begin);
            case 1:
                return slot.Fill(this.Try);
            case 2:
                return this.TryStatement.Fill(ref slot);
            case 3:
                return slot.Fill(this.End_);
            case 4:
                return slot.Fill(this.Try2);
            case 5:
                return slot.Fill(this.Begin2);
            case 6:
                return slot.Fill(this.Catch);
            case 7:
                return this.CatchStatement.Fill(ref slot);
            case 8:
                return slot.Fill(this.End_2);
            case 9:
                return slot.Fill(this.Catch2);
            default:
                throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Equals the ten positions GetSlot handles.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                return 10;
            }
        }
        
        /// <summary>
        /// Cached factory, created on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory? factory;
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static global::Zenletia.Common.AST.Factory<TSqlTryCatchStatement, Builder> Factory
        {
            get
            {
                return factory ??= new NodeFactory();
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public TSqlTryCatchStatement Copy(global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement>? tryStatement = null, global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement>? catchStatement = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var copyNode = 
                TSqlEmit.Instance.CreateTryCatchStatement(this.Begin, this.Try, tryStatement ?? this.TryStatement, this.End_, this.Try2, this.Begin2, this.Catch, catchStatement ?? this.CatchStatement, this.End_2, this.Catch2);
            this.TrackCopy(copyNode, trackerTokenSource);
            return copyNode;
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateTryCatchStatement(
                ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(this.Begin)
                , ctx.Apply<global::Miberia.Transact.Sql.Ast.TSqlKeyword>(this.Try)
                , ctx.Apply<global::Miberia.AnsiSql.AST.ISqlStatement>(this.TryStatement)
                , ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(this.End_)
                , ctx.Apply<global::Miberia.Transact.Sql.Ast.TSqlKeyword>(this.Try2)
                , ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(this.Begin2)
                , ctx.Apply<global::Miberia.Transact.Sql.Ast.TSqlKeyword>(this.Catch)
                , ctx.Apply<global::Miberia.AnsiSql.AST.ISqlStatement>(this.CatchStatement)
                , ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(this.End_2)
                , ctx.Apply<global::Miberia.Transact.Sql.Ast.TSqlKeyword>(this.Catch2)
                );
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public override global::Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return TSqlLanguageServices.Instance;
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        class NodeFactory : Factory<TSqlTryCatchStatement, Builder>
        {
            
            protected override TSqlTryCatchStatement CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new TSqlTryCatchStatement(ref location);
            }

            protected override TSqlTryCatchStatement CreateErrorNode(Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new TSqlTryCatchStatement(text);
            }

            public override Builder CreateBuilder(TSqlTryCatchStatement node)
            {
                return new Builder(node);
            }
            
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<TSqlTryCatchStatement>
        {
            const long uniqueKey = 639276723842613724L;
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TSqlTryCatchStatement node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Begin);
                ctx.Write(node.Try);
                // The sequence serializes itself instead of going through ctx.Write, and
                // Sequence.Read in CreateObject mirrors this step.
                node.TryStatement.Serialize(ctx);
                ctx.Write(node.End_);
                ctx.Write(node.Try2);
                ctx.Write(node.Begin2);
                ctx.Write(node.Catch);
                node.CatchStatement.Serialize(ctx);
                ctx.Write(node.End_2);
                ctx.Write(node.Catch2);
            }

            protected override TSqlTryCatchStatement CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads consume the stream in the
                // order WriteChildren produced it. The storing constructor is used here, so
                // MemberValidation does not run.
                return new TSqlTryCatchStatement((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.Transact.Sql.Ast.TSqlKeyword)ctx.Read(), global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement>.Read(ctx), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.Transact.Sql.Ast.TSqlKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.Transact.Sql.Ast.TSqlKeyword)ctx.Read(), global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement>.Read(ctx), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (global::Miberia.Transact.Sql.Ast.TSqlKeyword)ctx.Read(), 0);
            }
        }
        
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : CompoundBuilder<TSqlTryCatchStatement>
        {
            /// <summary>
            /// Current try body; it is null until it is set or taken from an origin.
            /// </summary>
            Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement>? tryStatement;
            
            /// <summary>
            /// Created on the first access to TryStatementBuilder from the current tryStatement;
            /// when it exists, its Build result takes precedence over tryStatement in BuildImpl.
            /// </summary>
            Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.ISqlStatement>? tryStatementBuilder;
            
            Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement>? catchStatement;
            
            Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.ISqlStatement>? catchStatementBuilder;
            
            public Builder(TSqlTryCatchStatement? origin = null) : 
                    base(origin)
            {
                // Seeds both bodies from the origin, so edits start from its statements.
                if(origin is not null)
                {
                    this.tryStatement = origin.TryStatement;
                    this.catchStatement = origin.CatchStatement;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TSqlConstants.TryCatchStatement;
                }
            }
            
            public Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.ISqlStatement> TryStatementBuilder
            {
                get
                {
                    // Wraps the current try body in a SequenceBuilder on first access and returns
                    // that same builder afterwards.
                    return this.tryStatementBuilder ??= this.CreateSequenceBuilder(this.tryStatement);
                }
            }
            
            public global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> TryStatement
            {
                get
                {
                    return this.tryStatement;
                }
                // Setting the body marks the builder modified and drops any SequenceBuilder, so
                // edits made through TryStatementBuilder before this assignment are discarded and
                // the assigned value is used at build time.
                set
                {
                    this.tryStatement = value;
                    this.SetModified();
                    this.tryStatementBuilder = default;
                }
            }
            
            public Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.ISqlStatement> CatchStatementBuilder
            {
                get
                {
                    // Same lazy wrapping as TryStatementBuilder, applied to the catch body.
                    return this.catchStatementBuilder ??= this.CreateSequenceBuilder(this.catchStatement);
                }
            }
            
            public global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlStatement> CatchStatement
            {
                get
                {
                    return this.catchStatement;
                }
                // Same rule as the TryStatement setter: the assigned catch body replaces any
                // earlier CatchStatementBuilder edits.
                set
                {
                    this.catchStatement = value;
                    this.SetModified();
                    this.catchStatementBuilder = default;
                }
            }
            
            /// <summary>
            /// Each body comes from its SequenceBuilder if one was created, and otherwise from the
            /// stored sequence.
            /// </summary>
            protected override TSqlTryCatchStatement BuildImpl()
            {
                if(this.Origin is not null)
                {
                    // With an origin, the result is origin.Copy with those bodies and the tracker
                    // token, so the origin's keywords are reused.
                    return this.Origin.Copy(this.tryStatementBuilder?.Build() ?? this.tryStatement, this.catchStatementBuilder?.Build() ?? this.catchStatement, this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, TSqlEmit builds a new statement from the two bodies and
                    // the builder's comments.
                    return TSqlEmit.Instance.TryCatchStatement(this.tryStatementBuilder?.Build() ?? this.tryStatement, this.catchStatementBuilder?.Build() ?? this.catchStatement, this.Comments);
                }
                catch(System.ArgumentNullException ex)
                {
                    // An ArgumentNullException from that call is rethrown as the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
