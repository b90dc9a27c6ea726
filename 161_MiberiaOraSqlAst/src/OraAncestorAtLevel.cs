/*
 * Immutable AST node with four children: the keywords Ancestor, At and Level followed by the name
 * LevelRef, all readonly and set at construction. Internal constructors check that no child is
 * null before storing them. The protected constructors that take only a location or raw text build
 * error nodes whose children stay null. GetSlot, the Serializer and Replace all walk the children
 * in the same fixed order, and the serialized layout depends on that order. Copy and the nested
 * Builder can change only LevelRef and create the node through OraEmit, keeping the three keywords
 * from the origin node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class OraAncestorAtLevel: OraCompound
    {
    #region Constructors
        /// <summary>
        /// A constructor initializer cannot run statements, so MemberValidation is called inside
        /// the argument list. It either throws or returns true, so the conditional always passes
        /// ancestor through, and the trailing default(int) selects the constructor that stores the
        /// fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAncestorAtLevel(OraKeyword ancestor, SqlKeyword at, SqlKeyword level, SqlName levelRef) : this((MemberValidation(ancestor, at, level, levelRef)?ancestor:null), at, level, levelRef, default(int)) {}
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword ancestor, SqlKeyword at, SqlKeyword level, SqlName levelRef)
        {
            // Checks members in declaration order and names only the first null one: with ancestor
            // set and at null, memberName is "At" even if level is also null. When every member is
            // set, memberName stays null and nothing is thrown.
            string memberName = ancestor == null ? "Ancestor" : at == null ? "At" : level == null ? "Level" : levelRef == null ? "LevelRef" : default(string);
            if(memberName != null)
                throw new ArgumentNullException(memberName, string.Concat("OraAncestorAtLevel must not contain null members."));
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        protected OraAncestorAtLevel(OraKeyword ancestor, SqlKeyword at, SqlKeyword level, SqlName levelRef, int __filler): base(default(int))
        {
            this.Ancestor = ancestor;
            this.At = at;
            this.Level = level;
            this.LevelRef = levelRef;
        }
        
        /// <summary>
        /// Same validate-then-delegate pattern as the first constructor, but it keeps the caller's
        /// location and produces a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAncestorAtLevel(OraKeyword ancestor, SqlKeyword at, SqlKeyword level, SqlName levelRef, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(ancestor, at, level, levelRef)?ancestor:null), at, level, levelRef) {}
        
        [ExcludeFromCodeCoverage]
        protected OraAncestorAtLevel(ref LocationInfo locationInfo, OraKeyword ancestor, SqlKeyword at, SqlKeyword level, SqlName levelRef): base(ref locationInfo, false)
        {
            this.Ancestor = ancestor;
            this.At = at;
            this.Level = level;
            this.LevelRef = levelRef;
        }
        
        [ExcludeFromCodeCoverage]
        protected OraAncestorAtLevel(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
        }
        
        /// <summary>
        /// Error node built from raw text, used by NodeFactory.CreateErrorNode; all four child
        /// fields remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAncestorAtLevel(Sequence<PlainAtom> text) : base(text)
		{
        }
        
        /// <summary>
        /// Error node at a location: isError is passed as true and every child field stays null.
        /// NodeFactory uses this for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAncestorAtLevel(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
        }
        
        [ExcludeFromCodeCoverage]
        protected OraAncestorAtLevel(PlainAtom node): base(node)
		{
        }
        #endregion Constructors
        
    #region AstNode members
        public const string NodeName = "AncestorAtLevel";
        
        [ExcludeFromCodeCoverage]
        protected override int AstType 
		{ 
            get{ return OraConstants.AncestorAtLevel; } 
		}
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) 
		{
            // Slot indices 0 to 3 follow declaration order and the order used by WriteChildren and
            // CreateObject.
            switch(index)
            {
                case 0:
                    return slot.Fill(this.Ancestor);
                case 1:
                    return slot.Fill(this.At);
                case 2:
                    return slot.Fill(this.Level);
                case 3:
                    return slot.Fill(this.LevelRef);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount 
		{ 
			// Must equal the number of cases GetSlot handles; an index of 4 or more throws there.
			get { return 4; }
		}
		
        [ExcludeFromCodeCoverage]
		public static new Factory<OraAncestorAtLevel, Builder> Factory 
		{ 
			// Created on first access and cached in the static field below; the new modifier hides
			// the base class's Factory.
			get { return factory ?? (factory = new NodeFactory()); }
		}
        
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraAncestorAtLevel, Builder>
        {
            protected override OraAncestorAtLevel CreateErrorNode(ref LocationInfo location) 
			{
                return new OraAncestorAtLevel(ref location);
            }
            
            protected override OraAncestorAtLevel CreateErrorNode(Sequence<PlainAtom> text)
			{
                return new OraAncestorAtLevel(text);
            }
            
            public override Builder CreateBuilder(OraAncestorAtLevel node)
			{
                return new Builder(node);
            }
        } // NodeFactory
        
        /// <summary>
        /// The MEF Export lets a composition container discover this serializer as an
        /// ISerializerDelegate; Key returns the uniqueKey constant declared for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraAncestorAtLevel>
        {
            public override long Key 
			{ 
				get { return uniqueKey; } 
			}
            
            protected override void WriteChildren(OraAncestorAtLevel node, SerializerContext ctx)
            {
                // This write order is the contract with CreateObject, which must read the children
                // back in the same sequence.
                ctx.Write(node.Ancestor);
                ctx.Write(node.At);
                ctx.Write(node.Level);
                ctx.Write(node.LevelRef);
            }
            
            protected override OraAncestorAtLevel CreateObject(SerializerContext ctx) 
            {
                // C# evaluates arguments left to right, so the four Read calls consume the
                // children in the order WriteChildren wrote them. A child of the wrong type makes
                // its cast throw InvalidCastException.
                return new OraAncestorAtLevel((OraKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlName) ctx.Read(), default(int));
            }
		}
        
        private const long uniqueKey = 639276723780035187;
        #endregion AstNode members
        
    #region Generic members
        [ExcludeFromCodeCoverage]
        public OraAncestorAtLevel Copy(SqlName levelRef = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null levelRef means keep the current one, so Copy cannot clear it, and the three
            // keywords are always reused from this node. TrackCopy then links the copy to this
            // node through the optional token source.
            OraAncestorAtLevel comp = OraEmit.Instance.CreateAncestorAtLevel(this.Ancestor, this.At, this.Level, levelRef ?? this.LevelRef);
            base.TrackCopy(comp, trackerTokenSource);
            return comp;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs each child through the replacer context and rebuilds the node from the results,
            // in slot order.
            return OraEmit.Instance.CreateAncestorAtLevel(ctx.Apply(this.Ancestor), ctx.Apply(this.At), ctx.Apply(this.Level), ctx.Apply(this.LevelRef));
        }
        #endregion Generic members
        
    #region Members
        /// <summary>
        /// Represents the AST node for the attribute Ancestor.
        /// </summary>
        /// <remarks>
        /// Type: Ora/Keyword!Miberia.Ora.Sql.Ast.OraKeyword
        /// </remarks>
        public readonly OraKeyword Ancestor;
        
        /// <summary>
        /// Represents the AST node for the attribute At.
        /// </summary>
        /// <remarks>
        /// Type: Sql/Keyword!Miberia.AnsiSql.AST.SqlKeyword
        /// </remarks>
        public readonly SqlKeyword At;
        
        /// <summary>
        /// Represents the AST node for the attribute Level.
        /// </summary>
        /// <remarks>
        /// Type: Sql/Keyword!Miberia.AnsiSql.AST.SqlKeyword
        /// </remarks>
        public readonly SqlKeyword Level;
        
        /// <summary>
        /// Represents the AST node for the attribute LevelRef.
        /// </summary>
        /// <remarks>
        /// Type: Sql/Names!Miberia.AnsiSql.AST.SqlName
        /// </remarks>
        public readonly SqlName LevelRef;
        #endregion Members
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAncestorAtLevel>
        {
            /// <summary>
            /// With an origin, LevelRef is preloaded, so BuildImpl copies the origin with that
            /// value unless it is changed. The builder does not hold the keywords at all.
            /// </summary>
            public Builder(OraAncestorAtLevel origin = null) : base(origin) 
            {
                if(origin != null)
                {
                    levelRef.Value = origin.LevelRef;
                }
            }
        
            public override int TypeId { get { return OraConstants.AncestorAtLevel; } }
            
            private Member<SqlName> levelRef;
            
            public SqlName LevelRef 
            {
                get { return levelRef.Value; }
                set
                {
                    // Null is rejected here with a throw expression; a levelRef that was never set
                    // is only detected at build time.
                    levelRef.SetValue(value ?? throw new System.ArgumentNullException("value", "LevelRef value can't be null."), this);
                }
            }
            
            public TBuilder GetLevelRefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref levelRef);
            }
            
            public void SetLevelRefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
            {
                levelRef.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetLevelRefSlot()
            {
                // The lambda returns the levelRef field by reference, so writes through the proxy
                // land in this builder's member.
                return CreateMemberProxy(this, b => ref b.levelRef);
            }
            
            protected override OraAncestorAtLevel BuildImpl() 
            {
                if (this.Origin != null)
                {
                    // With an origin, the result comes from Origin.Copy, which keeps the origin's
                    // Ancestor, At and Level keywords and records the copy under the builder's
                    // tracker token.
                    return this.Origin.Copy(levelRef.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only LevelRef and Comments are supplied and OraEmit
                    // produces the rest. A missing LevelRef surfaces as ArgumentNullException,
                    // which the catch converts into the builder's missing-member exception.
                    return OraEmit.Instance.AncestorAtLevel(levelRef.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            } // BuildImpl
        } // Builder
    } // OraAncestorAtLevel
} // Miberia.Ora.Sql.Ast
