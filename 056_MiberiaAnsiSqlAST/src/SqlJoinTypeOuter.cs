/*
 * Models an outer join type as an immutable syntax tree node: a join keyword plus an optional
 * OUTER keyword. The internal constructors reject a null keyword and then pass to protected
 * constructors that only assign fields; deserialization calls one of these protected constructors
 * directly. GetSlot and SlotCount expose the two children in the fixed order keyword, then OUTER,
 * and the serializer writes them in that same order. Copy, Replace and the nested Builder make
 * changed versions through SqlEmit, with OUTER exchanged as a nullable bool where null means keep
 * what is there.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.Assessment.AssessmentMode.Model;
    
    public class SqlJoinTypeOuter: SqlJoinType
    {
        public readonly SqlOuterJoinTypeKeyword Type;
        public readonly Zenletia.Common.AST.Option<SqlKeyword> Outer;
        public const string NodeName = "JoinTypeOuter";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723485842670L;
        
        public override string GetPartialGrammarElement(IElementsContext context)
        {
            // Only whether Outer is present matters, not its text: a Type text of "LEFT" gives
            // "LEFT OUTER" when Outer is set and "LEFT" when it is empty.
            string outer = (Outer.HasValue ? " OUTER" : string.Empty);
            return $"{Type.Text}{outer}";
        }
        
        public override string GetJoinTypeName()
        {
            // Only the join keyword is used, lower-cased with invariant culture, so "LEFT" becomes
            // "left" whether or not OUTER is present.
            return Type.Text.ToLowerInvariant();
        }
        
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null type fails before
        /// the base constructor runs; because it throws instead of returning false, the null branch
        /// of the conditional is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJoinTypeOuter(SqlOuterJoinTypeKeyword type, Zenletia.Common.AST.Option<SqlKeyword> outer) : 
                this((MemberValidation(type) ? type : null), outer, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlOuterJoinTypeKeyword type)
        {
            if ((type == null))
            {
                throw new System.ArgumentNullException("Type", "SqlJoinTypeOuter must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// __filler is never read; it gives this non-validating overload a signature distinct from
        /// the validating internal one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlJoinTypeOuter(SqlOuterJoinTypeKeyword type, Zenletia.Common.AST.Option<SqlKeyword> outer, int __filler) : 
                base(0)
        {
            Type = type;
            Outer = outer;
        }
        
        /// <summary>
        /// Same null check as the other internal constructor, but the node also keeps the given
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlJoinTypeOuter(SqlOuterJoinTypeKeyword type, Zenletia.Common.AST.Option<SqlKeyword> outer, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(type) ? type : null), outer)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlJoinTypeOuter(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlOuterJoinTypeKeyword type, Zenletia.Common.AST.Option<SqlKeyword> outer) : 
                base(ref locationInfo, false)
        {
            Type = type;
            Outer = outer;
        }
        
        /// <summary>
        /// Lets derived classes build a node at a location and choose whether it is an error node;
        /// Type and Outer stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlJoinTypeOuter(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlJoinTypeOuter(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Builds an error node at the given location; NodeFactory.CreateErrorNode uses this and
        /// the text overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlJoinTypeOuter(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlJoinTypeOuter(PlainAtom node) : 
                base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.JoinTypeOuter;
            }
        }
        
        /// <summary>
        /// Index 0 is Type and index 1 is Outer; Outer.Fill is given the empty option as well, and
        /// any other index throws, matching SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(Type);
            }
            else
            {
                if ((index == 1))
                {
                    return Outer.Fill(ref slot);
                }
                else
                {
                    throw new System.ArgumentException("Index out of bounds");
                }
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        /// <summary>
        /// The factory is created on first access and the same instance is returned afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlJoinTypeOuter, SqlJoinTypeOuter.Builder> Factory
        {
            get
            {
                if ((factory == null))
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public SqlJoinTypeOuter Copy(SqlOuterJoinTypeKeyword type = default, System.Nullable<bool> outer = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null type keeps the current Type; outer null keeps the current Outer, true puts in
            // a new OUTER keyword and false removes it, so Copy(outer: false) on "LEFT OUTER"
            // gives "LEFT".
            SqlJoinTypeOuter result = SqlEmit.Instance.CreateJoinTypeOuter((type == null ? Type : type), (outer.HasValue ? outer.Value ? (Zenletia.Common.AST.Option<SqlKeyword>)(SqlKeyword)Keyword.Outer : (Zenletia.Common.AST.Option<SqlKeyword>)Zenletia.Common.AST.Option.Empty : Outer));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child is passed through the replacer context before a new node is emitted.
            return SqlEmit.Instance.CreateJoinTypeOuter(ctx.Apply<SqlOuterJoinTypeKeyword>(Type), ctx.Apply<SqlKeyword>(Outer));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SqlJoinTypeOuter, SqlJoinTypeOuter.Builder>
        {
            protected override SqlJoinTypeOuter CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SqlJoinTypeOuter(ref location);
            }

            protected override SqlJoinTypeOuter CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SqlJoinTypeOuter(text);
            }

            public override Builder CreateBuilder(SqlJoinTypeOuter node)
            {
                return new SqlJoinTypeOuter.Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlJoinTypeOuter>
        {
            public override long Key
            {
                get
                {
                    return SqlJoinTypeOuter.uniqueKey;
                }
            }
            
            /// <summary>
            /// The order Type then Outer must match the order CreateObject reads them back.
            /// </summary>
            protected override void WriteChildren(SqlJoinTypeOuter node, SerializerContext ctx)
            {
                ctx.Write<SqlOuterJoinTypeKeyword>(node.Type);
                node.Outer.Serialize(ctx);
            }
            
            protected override SqlJoinTypeOuter CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so the null check and location info are skipped for
                // deserialized nodes.
                return new SqlJoinTypeOuter(((SqlOuterJoinTypeKeyword)(ctx.Read())), Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder: Zenletia.Common.AST.CompoundBuilder<SqlJoinTypeOuter>
        {
            private SqlOuterJoinTypeKeyword type;
            private System.Nullable<bool> outer;
            
            /// <summary>
            /// outer becomes true only when the origin has OUTER; otherwise it stays null, which
            /// Copy reads as keeping the origin's empty Outer.
            /// </summary>
            public Builder(SqlJoinTypeOuter origin = default): 
                    base(origin)
            {
                if ((origin != null))
                {
                    type = origin.Type;
                    if (origin.Outer.HasValue)
                    {
                        outer = new System.Nullable<bool>(true);
                    }
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return SqlConstants.JoinTypeOuter;
                }
            }
            
            public SqlOuterJoinTypeKeyword Type
            {
                get
                {
                    return type;
                }
                set
                {
                    // With an origin, null is allowed because Copy then keeps the origin's Type;
                    // with no origin there would be nothing to fall back to.
                    if (((Origin == null) 
                                && (value == null)))
                    {
                        throw new System.ArgumentNullException("value", "Type value can\'t be null.");
                    }
                    type = value;
                    SetModified();
                }
            }
            
            public System.Nullable<bool> Outer
            {
                get
                {
                    return outer;
                }
                set
                {
                    outer = value;
                    SetModified();
                }
            }
            
            /// <summary>
            /// Builders made from an existing node go through Copy so the copy is tracked; new ones
            /// go through SqlEmit with the collected comments, and a missing member surfaces as the
            /// builder's missing-member exception.
            /// </summary>
            protected override SqlJoinTypeOuter BuildImpl()
            {
                if ((Origin != null))
                {
                    return Origin.Copy(type, outer, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.JoinTypeOuter(type, outer, Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
