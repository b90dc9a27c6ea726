/*
 * Defines a syntax-tree node with four children. The class holds End_1 itself, and Query, Logging
 * and On come through the TdBaseQueryLogging base constructors. The public constructors check all
 * four for null before the base runs. The error constructors leave End_1 unset. The Builder lets a
 * caller change only On. Both Copy and CopyBaseQueryLogging can swap in a new On while keeping the
 * other three children. GetSlot, Replace and the Serializer all handle the children in the order
 * End_1, Query, Logging, On.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    
    public class TdEndQueryLogging : TdBaseQueryLogging, IT12DataAst
    {
        /// <summary>
        /// This class's own keyword child, which holds slot 0 ahead of the three members stored in
        /// the base class.
        /// </summary>
        [Zenletia.Common.AST.Compound.FirstAttribute]
        public readonly Miberia.AnsiSql.AST.SqlKeyword End_1;        
        
        public const string NodeName = @"EndQueryLogging";
        
        #region Initialization and Metadata
        
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so every argument is checked
        /// before TdBaseQueryLogging sees them. The ternary always yields end_1, because the method
        /// either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdEndQueryLogging(Miberia.AnsiSql.AST.SqlKeyword end_1, Miberia.AnsiSql.AST.SqlKeyword query, Miberia.T12Data.Sql.Ast.TdKeyword logging, Miberia.T12Data.Sql.Ast.TdQueryLoggingOn on)
            : this(MemberValidation(end_1, query, logging, on) ? end_1 : default, query, logging, on, default)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword end_1, Miberia.AnsiSql.AST.SqlKeyword query, Miberia.T12Data.Sql.Ast.TdKeyword logging, Miberia.T12Data.Sql.Ast.TdQueryLoggingOn on)
        {
            // Reports the first null in End_1, Query, Logging, On order. If logging and on are
            // both null, the exception names "Logging".
            var nullParameter = (end_1 == null) ? "End_1"
                              : (query == null) ? "Query"
                              : (logging == null) ? "Logging"
                              : (on == null) ? "On"
                              : default;
            if (nullParameter != null)
            {
                throw new ArgumentNullException(nullParameter, "TdEndQueryLogging must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// __filler only separates this overload from the internal four-argument constructor. No
        /// null check is done here, so deserialization can use it; Query, Logging and On go to the
        /// base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdEndQueryLogging(Miberia.AnsiSql.AST.SqlKeyword end_1, Miberia.AnsiSql.AST.SqlKeyword query, Miberia.T12Data.Sql.Ast.TdKeyword logging, Miberia.T12Data.Sql.Ast.TdQueryLoggingOn on, int __filler)
            : base(query, logging, on, default)
        {
            
            this.End_1 = end_1;
        }
        
        /// <summary>
        /// Does the same as the validating four-argument constructor, but also records a source
        /// location for the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdEndQueryLogging(Miberia.AnsiSql.AST.SqlKeyword end_1, Miberia.AnsiSql.AST.SqlKeyword query, Miberia.T12Data.Sql.Ast.TdKeyword logging, Miberia.T12Data.Sql.Ast.TdQueryLoggingOn on, ref LocationInfo locationInfo) 
            : this(ref locationInfo, MemberValidation(end_1, query, logging, on) ? end_1 : default, query, logging, on)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdEndQueryLogging(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword end_1, Miberia.AnsiSql.AST.SqlKeyword query, Miberia.T12Data.Sql.Ast.TdKeyword logging, Miberia.T12Data.Sql.Ast.TdQueryLoggingOn on)
            : base(ref locationInfo, query, logging, on)
        {
            
            this.End_1 = end_1;
        }
        
        /// <summary>
        /// The error constructors below pass straight to the base class and never set End_1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdEndQueryLogging(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdEndQueryLogging(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// Builds an error node at a location, with isError fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdEndQueryLogging(ref LocationInfo locationInfo) 
            : base(ref locationInfo, isError: true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdEndQueryLogging(PlainAtom node)
            : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => Miberia.T12Data.Sql.Ast.TdConstants.EndQueryLogging;

        /// <summary>
        /// Maps slots 0 to 3 to End_1, Query, Logging and On. Any other index throws, so this
        /// method must match SlotCount, which is 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(End_1),
                1 => slot.Fill(Query),
                2 => slot.Fill(Logging),
                3 => slot.Fill(On),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        #endregion

        #region Node Factory

        /// <summary>
        /// Lets the shared factory make error nodes and wrap an existing node in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdEndQueryLogging, Builder>
        {
            protected override TdEndQueryLogging CreateErrorNode(ref LocationInfo location)
            {
                return new TdEndQueryLogging(ref location);
            }

            protected override TdEndQueryLogging CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdEndQueryLogging(text);
            }

            public override Builder CreateBuilder(TdEndQueryLogging node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdEndQueryLogging, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;
        #endregion
        
        #region Convertion
        
        /// <summary>
        /// Lets code that works with TdBaseQueryLogging copy this node with a new On and still get
        /// an instance of this derived type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdBaseQueryLogging CopyBaseQueryLogging(Miberia.T12Data.Sql.Ast.TdQueryLoggingOn on, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(on, trackerTokenSource);
        }
        
        /// <summary>
        /// Passing null for on keeps the current On. For example, Copy() copies all four children
        /// unchanged, while Copy(x) replaces only On with x. The new node is then tracked against
        /// this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdEndQueryLogging Copy(Miberia.T12Data.Sql.Ast.TdQueryLoggingOn on = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateEndQueryLogging(End_1, Query, Logging, on ?? On);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return Miberia.T12Data.Sql.Ast.TdEmit.Instance.CreateEndQueryLogging(
                ctx.Apply(this.End_1),
                ctx.Apply(this.Query),
                ctx.Apply(this.Logging),
                ctx.Apply(this.On));
        }        
        
        #endregion
        
        #region Serialization
        
        /// <summary>
        /// The key that Serializer.Key reports, so stored data can be matched to this type.
        /// </summary>
        private const long uniqueKey = 639276723623790663L;
        
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdEndQueryLogging>
        {
            public override long Key => TdEndQueryLogging.uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TdEndQueryLogging node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.End_1);
                ctx.Write(node.Query);
                ctx.Write(node.Logging);
                ctx.Write(node.On);
            }

            /// <summary>
            /// Reads the four children in the order they were written. Passing default for the
            /// filler skips the null check on the stored values.
            /// </summary>
            protected override TdEndQueryLogging CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdEndQueryLogging((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.T12Data.Sql.Ast.TdKeyword)ctx.Read(), (Miberia.T12Data.Sql.Ast.TdQueryLoggingOn)ctx.Read(), default);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdEndQueryLogging>
        {
            /// <summary>
            /// Representation of a data member that can contain either a value or a builder for it.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.T12Data.Sql.Ast.TdQueryLoggingOn> on;
            
            /// <summary>
            /// When the builder starts from an existing node, it copies that node's On so that
            /// building without edits keeps it.
            /// </summary>
            public Builder(TdEndQueryLogging origin = null) 
                : base(origin)
            {
                if (origin != null)
                {
                    this.on.Value = origin.On;
                }
            }

            public override int TypeId => Miberia.T12Data.Sql.Ast.TdConstants.EndQueryLogging;
            
            public Miberia.T12Data.Sql.Ast.TdQueryLoggingOn On
            {
                get { return on.Value; }
                // Null is rejected here, so On can be cleared only by never setting it.
                set { on.SetValue(value ?? throw new ArgumentNullException("value", "On value can't be null."), this); }
            }
            
            /// <summary>
            /// Access the child builder of 'on' if there is one, otherwise creates a new one from the factory.
            /// </summary>
            public TBuilder GetOnBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdQueryLoggingOn
                where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Returns the child builder held for on, or creates one from the factory and
                // stores it in the member.
                return GetBuilder(factory, ref this.on);
            }
            
            public void SetOnBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : TdQueryLoggingOn
            {
                this.on.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Obtains a MemberProxy for the Field 'on' that can be copied or treated as a Builder for an external component.
            /// </summary>
            public MemberProxy<TdQueryLoggingOn> GetOnSlot()
            {
                // The accessor returns the on field by ref, so writes through the proxy reach this
                // builder's member.
                return CreateMemberProxy(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<TdQueryLoggingOn, Builder>(m => ref m.on));
            }
            
            /// <summary>
            /// With an origin, the node is copied with the builder's current On, and End_1, Query
            /// and Logging come from the origin. Without an origin, only On and Comments reach the
            /// emitter. An ArgumentNullException from the emitter, for example when On was never
            /// given, is turned into a missing-member error.
            /// </summary>
            protected override TdEndQueryLogging BuildImpl()
            {
                if (Origin != null) return Origin.Copy(on.GetValue(), CopyTrackerToken);
                try
                {
                    return Miberia.T12Data.Sql.Ast.TdEmit.Instance.EndQueryLogging(on.GetValue(), Comments);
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
