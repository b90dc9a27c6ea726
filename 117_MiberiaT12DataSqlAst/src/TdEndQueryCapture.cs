/*
 * Defines an immutable syntax-tree node with three keyword children: End_, Query and Capture. The
 * public constructors check those children for null before any base constructor runs. The other
 * constructors build error nodes from a location, raw text or a PlainAtom, and those leave the
 * children null. GetSlot, Replace and the Serializer all handle the children in the same order.
 * Copy, Replace and the Builder all make new nodes through TdEmit.Instance instead of calling a
 * constructor directly.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common;
    
    public class TdEndQueryCapture : SqlStat, Miberia.AnsiSql.AST.ISqlTopLevelStatement, SnowFlake.Common.Script.Ast.IScriptTopLevelElement, IT12DataAst
    {
        /// <summary>
        /// Readonly children. Only the validating constructors reject null for them, so nodes built
        /// by the error constructors or by deserialization can hold nulls here.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword End_;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Query;
        public readonly Miberia.T12Data.Sql.Ast.TdKeyword Capture;        
        
        public const string NodeName = @"EndQueryCapture";
        
        /// <summary>
        /// Each constructor reads this field. The read makes sure its initializer, and so the
        /// access to TdLanguageServices.InitToken, has run before any node exists, which
        /// beforefieldinit rules would not otherwise promise.
        /// </summary>
        private static readonly Nil InitToken = Miberia.T12Data.Sql.Ast.TdLanguageServices.InitToken;
        
        #region Initialization and Metadata
        
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null child throws before
        /// the base constructor runs. The ternary always passes end_ on, because the method either
        /// returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdEndQueryCapture(Miberia.AnsiSql.AST.SqlKeyword end_, Miberia.AnsiSql.AST.SqlKeyword query, Miberia.T12Data.Sql.Ast.TdKeyword capture)
            : this(MemberValidation(end_, query, capture) ? end_ : default, query, capture, default)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword end_, Miberia.AnsiSql.AST.SqlKeyword query, Miberia.T12Data.Sql.Ast.TdKeyword capture)
        {
            // The first null child in End_, Query, Capture order is the one reported. If both
            // query and capture are null, the exception names "Query".
            var nullParameter = (end_ == null) ? "End_"
                              : (query == null) ? "Query"
                              : (capture == null) ? "Capture"
                              : default;
            if (nullParameter != null)
            {
                throw new ArgumentNullException(nullParameter, "TdEndQueryCapture must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// __filler exists only to give this overload a different signature from the internal
        /// three-argument one; callers pass default. This constructor does no null check, and
        /// Serializer.CreateObject relies on that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdEndQueryCapture(Miberia.AnsiSql.AST.SqlKeyword end_, Miberia.AnsiSql.AST.SqlKeyword query, Miberia.T12Data.Sql.Ast.TdKeyword capture, int __filler)
            : base(0)
        {
            _ = InitToken;
            
            this.End_ = end_;
            this.Query = query;
            this.Capture = capture;
        }
        
        /// <summary>
        /// Does the same as the three-argument constructor, but also records a source location,
        /// which the base constructor takes by ref.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdEndQueryCapture(Miberia.AnsiSql.AST.SqlKeyword end_, Miberia.AnsiSql.AST.SqlKeyword query, Miberia.T12Data.Sql.Ast.TdKeyword capture, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(end_, query, capture) ? end_ : default, query, capture)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdEndQueryCapture(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword end_, Miberia.AnsiSql.AST.SqlKeyword query, Miberia.T12Data.Sql.Ast.TdKeyword capture)
            : base(ref locationInfo)
        {
            _ = InitToken;
            
            this.End_ = end_;
            this.Query = query;
            this.Capture = capture;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdEndQueryCapture(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Builds an error node from raw text; the keyword fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdEndQueryCapture(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Builds an error node at a location, with isError fixed to true. The keyword fields stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdEndQueryCapture(ref LocationInfo locationInfo) 
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdEndQueryCapture(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => Miberia.T12Data.Sql.Ast.TdConstants.EndQueryCapture;

        /// <summary>
        /// Maps slot index 0, 1 and 2 to End_, Query and Capture. Any other index throws, so this
        /// method must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(End_),
                1 => slot.Fill(Query),
                2 => slot.Fill(Capture),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        #endregion

        #region Node Factory

        /// <summary>
        /// Lets the shared factory make error nodes and wrap an existing node in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdEndQueryCapture, Builder>
        {
            protected override TdEndQueryCapture CreateErrorNode(ref LocationInfo location)
            {
                return new TdEndQueryCapture(ref location);
            }

            protected override TdEndQueryCapture CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdEndQueryCapture(text);
            }

            public override Builder CreateBuilder(TdEndQueryCapture node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdEndQueryCapture, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;
        #endregion
        
        #region Convertion
        
        [ExcludeFromCodeCoverage]
        public TdEndQueryCapture Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The new node gets the same child references. TrackCopy then links it to this node
            // through the token source, which may be null.
            var node = Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateEndQueryCapture(End_, Query, Capture);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply, and a new node is emitted from the results, so
            // this node is left unchanged.
            return Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateEndQueryCapture(
                ctx.Apply(this.End_),
                ctx.Apply(this.Query),
                ctx.Apply(this.Capture));
        }        
        
        #endregion
        
        #region Others
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Miberia.T12Data.Sql.Ast.TdLanguageServices.Instance;
        #endregion
        
        #region Serialization
        
        /// <summary>
        /// The key that Serializer.Key reports, so the serializer can match stored data to this
        /// type.
        /// </summary>
        private const long uniqueKey = 639276723623789445L;
        
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdEndQueryCapture>
        {
            public override long Key => TdEndQueryCapture.uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject and the slot order in
            /// GetSlot.
            /// </summary>
            protected override void WriteChildren(TdEndQueryCapture node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.End_);
                ctx.Write(node.Query);
                ctx.Write(node.Capture);
            }

            protected override TdEndQueryCapture CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads the three children in the order they were written and passes default for
                // the filler, so no null check runs on the stored values.
                return new TdEndQueryCapture((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.T12Data.Sql.Ast.TdKeyword)ctx.Read(), default);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdEndQueryCapture>
        {
            public Builder(TdEndQueryCapture origin = null) 
                : base(origin)
            {
            }

            public override int TypeId => Miberia.T12Data.Sql.Ast.TdConstants.EndQueryCapture;
            
            protected override TdEndQueryCapture BuildImpl()
            {
                // With an origin, the builder returns a tracked copy. Without one, only Comments
                // reach the emitter, because this builder holds no child values of its own. An
                // ArgumentNullException from the emitter is turned into a missing-member error.
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try
                {
                    return Miberia.T12Data.Sql.Ast.TdEmit.Instance.EndQueryCapture(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
