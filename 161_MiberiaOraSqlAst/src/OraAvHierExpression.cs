/*
 * Immutable expression node with seven children: a hierarchy function name, an opening
 * parenthesis, a member expression, the Within and Hierarchy keywords, a hierarchy name and a
 * closing parenthesis, all readonly. Internal constructors check every child for null first. The
 * protected constructors that take only a location or raw text build error nodes whose children
 * stay null. GetSlot, the Serializer and Replace walk the children in one fixed order. Copy and
 * the nested Builder can change only FunctionName, MemberExpression and HierarchyRef; the builder
 * holds the function name as a HierFunctionName value and turns it back into a node through
 * OraEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class OraAvHierExpression: SqlExpr, IOraAst
    {
    #region Constructors
        [ExcludeFromCodeCoverage]
        internal OraAvHierExpression(OraHierFunctionName functionName, SqlPunctuator lpar, OraMemberExpression memberExpression, SqlKeyword within, SqlKeyword hierarchy, SqlName hierarchyRef, SqlPunctuator rpar) : this((MemberValidation(functionName, lpar, memberExpression, within, hierarchy, hierarchyRef, rpar)?functionName:null), lpar, memberExpression, within, hierarchy, hierarchyRef, rpar, default(int)) {}
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraHierFunctionName functionName, SqlPunctuator lpar, OraMemberExpression memberExpression, SqlKeyword within, SqlKeyword hierarchy, SqlName hierarchyRef, SqlPunctuator rpar)
        {
            // Reports only the first null in declared order: with memberExpression and rpar both
            // null, the name reported is "MemberExpression".
            string memberName = functionName == null ? "FunctionName" : lpar == null ? "Lpar" : memberExpression == null ? "MemberExpression" : within == null ? "Within" : hierarchy == null ? "Hierarchy" : hierarchyRef == null ? "HierarchyRef" : rpar == null ? "Rpar" : default(string);
            if(memberName != null)
                throw new ArgumentNullException(memberName, string.Concat("OraAvHierExpression must not contain null members."));
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        protected OraAvHierExpression(OraHierFunctionName functionName, SqlPunctuator lpar, OraMemberExpression memberExpression, SqlKeyword within, SqlKeyword hierarchy, SqlName hierarchyRef, SqlPunctuator rpar, int __filler): base(default(int))
        {
            // Reading the static InitToken field makes sure this type's static initialization,
            // which reads OraLanguageServices.InitToken, has run. The discard keeps only that side
            // effect, and each of the six constructors repeats it.
            _ = InitToken;
            this.FunctionName = functionName;
            this.Lpar = lpar;
            this.MemberExpression = memberExpression;
            this.Within = within;
            this.Hierarchy = hierarchy;
            this.HierarchyRef = hierarchyRef;
            this.Rpar = rpar;
        }
        
        [ExcludeFromCodeCoverage]
        internal OraAvHierExpression(OraHierFunctionName functionName, SqlPunctuator lpar, OraMemberExpression memberExpression, SqlKeyword within, SqlKeyword hierarchy, SqlName hierarchyRef, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(functionName, lpar, memberExpression, within, hierarchy, hierarchyRef, rpar)?functionName:null), lpar, memberExpression, within, hierarchy, hierarchyRef, rpar) {}
        
        [ExcludeFromCodeCoverage]
        protected OraAvHierExpression(ref LocationInfo locationInfo, OraHierFunctionName functionName, SqlPunctuator lpar, OraMemberExpression memberExpression, SqlKeyword within, SqlKeyword hierarchy, SqlName hierarchyRef, SqlPunctuator rpar): base(ref locationInfo, false)
        {
            _ = InitToken;
            this.FunctionName = functionName;
            this.Lpar = lpar;
            this.MemberExpression = memberExpression;
            this.Within = within;
            this.Hierarchy = hierarchy;
            this.HierarchyRef = hierarchyRef;
            this.Rpar = rpar;
        }
        
        [ExcludeFromCodeCoverage]
        protected OraAvHierExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraAvHierExpression(Sequence<PlainAtom> text) : base(text)
		{
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraAvHierExpression(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected OraAvHierExpression(PlainAtom node): base(node)
		{
            _ = InitToken;
        }
        #endregion Constructors
        
    #region AstNode members
        public const string NodeName = "AvHierExpression";
        
        /// <summary>
        /// Reports Primary precedence; the node carries its own Lpar and Rpar around its arguments.
        /// </summary>
        protected override Precedence Precedence { get { return Precedence.Primary; } }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType 
		{ 
            get{ return OraConstants.AvHierExpression; } 
		}
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) 
		{
            // Slot indices 0 to 6 follow declaration order and the Serializer's order; SlotCount
            // below must equal the number of cases.
            switch(index)
            {
                case 0:
                    return slot.Fill(this.FunctionName);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return slot.Fill(this.MemberExpression);
                case 3:
                    return slot.Fill(this.Within);
                case 4:
                    return slot.Fill(this.Hierarchy);
                case 5:
                    return slot.Fill(this.HierarchyRef);
                case 6:
                    return slot.Fill(this.Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount 
		{ 
			get { return 7; }
		}
		
        [ExcludeFromCodeCoverage]
		public static new Factory<OraAvHierExpression, Builder> Factory 
		{ 
			// Built on first access and cached in the static field below.
			get { return factory ?? (factory = new NodeFactory()); }
		}
        
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraAvHierExpression, Builder>
        {
            protected override OraAvHierExpression CreateErrorNode(ref LocationInfo location) 
			{
                return new OraAvHierExpression(ref location);
            }
            
            protected override OraAvHierExpression CreateErrorNode(Sequence<PlainAtom> text)
			{
                return new OraAvHierExpression(text);
            }
            
            public override Builder CreateBuilder(OraAvHierExpression node)
			{
                return new Builder(node);
            }
        } // NodeFactory
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it; Key returns this type's uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraAvHierExpression>
        {
            public override long Key 
			{ 
				get { return uniqueKey; } 
			}
            
            protected override void WriteChildren(OraAvHierExpression node, SerializerContext ctx)
            {
                // Written in slot order, and CreateObject must read the children back in exactly
                // this sequence.
                ctx.Write(node.FunctionName);
                ctx.Write(node.Lpar);
                ctx.Write(node.MemberExpression);
                ctx.Write(node.Within);
                ctx.Write(node.Hierarchy);
                ctx.Write(node.HierarchyRef);
                ctx.Write(node.Rpar);
            }
            
            protected override OraAvHierExpression CreateObject(SerializerContext ctx) 
            {
                // Arguments are evaluated left to right, so the seven Read calls match the write
                // order. Each cast throws InvalidCastException if the stream falls out of step
                // with WriteChildren.
                return new OraAvHierExpression((OraHierFunctionName) ctx.Read(), (SqlPunctuator) ctx.Read(), (OraMemberExpression) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlName) ctx.Read(), (SqlPunctuator) ctx.Read(), default(int));
            }
		}
        
        private const long uniqueKey = 639276723780038346;
        #endregion AstNode members
        
    #region Generic members
        [ExcludeFromCodeCoverage]
        public OraAvHierExpression Copy(HierFunctionName? functionName = null, OraMemberExpression memberExpression = null, SqlName hierarchyRef = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null functionName keeps the existing node; any other value makes OraEmit emit a
            // new node from the enum value. A null memberExpression or hierarchyRef also keeps the
            // current child, so Copy can clear none of them. Lpar, Within, Hierarchy and Rpar are
            // always reused from this node.
            OraAvHierExpression comp = OraEmit.Instance.CreateAvHierExpression((!functionName.HasValue ? this.FunctionName : OraEmit.Instance.HierFunctionName(functionName.Value)), this.Lpar, memberExpression ?? this.MemberExpression, this.Within, this.Hierarchy, hierarchyRef ?? this.HierarchyRef, this.Rpar);
            base.TrackCopy(comp, trackerTokenSource);
            return comp;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply, and the node is rebuilt from the results in slot
            // order.
            return OraEmit.Instance.CreateAvHierExpression(ctx.Apply(this.FunctionName), ctx.Apply(this.Lpar), ctx.Apply(this.MemberExpression), ctx.Apply(this.Within), ctx.Apply(this.Hierarchy), ctx.Apply(this.HierarchyRef), ctx.Apply(this.Rpar));
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
        
        private static readonly Nil InitToken = OraLanguageServices.InitToken;
        #endregion Generic members
        
    #region Members
        /// <summary>
        /// Represents the AST node for the attribute FunctionName.
        /// </summary>
        /// <remarks>
        /// Type: Hier/FunctionName!Miberia.Ora.Sql.Ast.OraHierFunctionName
        /// </remarks>
        public readonly OraHierFunctionName FunctionName;
        
        /// <summary>
        /// Opening parenthesis. Copy and the Builder cannot set it, so it is either reused from an
        /// existing node or produced by OraEmit.
        /// </summary>
        public readonly SqlPunctuator Lpar;
        
        /// <summary>
        /// Represents the AST node for the attribute MemberExpression.
        /// </summary>
        /// <remarks>
        /// Type: Hier/MemberExpression!Miberia.Ora.Sql.Ast.OraMemberExpression
        /// </remarks>
        public readonly OraMemberExpression MemberExpression;
        
        /// <summary>
        /// Keyword between the member expression and Hierarchy; like Lpar, it cannot be set through
        /// Copy or the Builder.
        /// </summary>
        public readonly SqlKeyword Within;
        
        public readonly SqlKeyword Hierarchy;
        
        /// <summary>
        /// Represents the AST node for the attribute HierarchyRef.
        /// </summary>
        /// <remarks>
        /// Type: Sql/Names!Miberia.AnsiSql.AST.SqlName
        /// </remarks>
        public readonly SqlName HierarchyRef;
        
        /// <summary>
        /// Closing parenthesis, held on the same terms as Lpar.
        /// </summary>
        public readonly SqlPunctuator Rpar;
        #endregion Members
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAvHierExpression>
        {
            public Builder(OraAvHierExpression origin = null) : base(origin) 
            {
                if(origin != null)
                {
                    // The function name node is stored only as its enum kind. The cast assumes
                    // FunctionName.Kind holds a HierFunctionName value, and BuildImpl turns that
                    // value back into a node.
                    functionName = (HierFunctionName)origin.FunctionName.Kind;
                    memberExpression.Value = origin.MemberExpression;
                    hierarchyRef.Value = origin.HierarchyRef;
                }
            }
        
            public override int TypeId { get { return OraConstants.AvHierExpression; } }
            
            /// <summary>
            /// A plain enum field rather than a Member, so it has no unset state. Without an origin
            /// it stays default(HierFunctionName), and no missing-member error is raised for it.
            /// </summary>
            private HierFunctionName functionName;
            
            public HierFunctionName FunctionName 
            {
                get { return functionName; }
                set
                {
                    functionName = value;
                    // The plain field has no Member wrapper that is handed the builder, so the
                    // setter marks the builder modified itself.
                    SetModified();
                }
            }
            
            private Member<OraMemberExpression> memberExpression;
            
            public OraMemberExpression MemberExpression 
            {
                get { return memberExpression.Value; }
                set
                {
                    // Null is rejected with a throw expression; a member that was never set is
                    // only detected at build time.
                    memberExpression.SetValue(value ?? throw new System.ArgumentNullException("value", "MemberExpression value can't be null."), this);
                }
            }
            
            public TBuilder GetMemberExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: OraMemberExpression where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref memberExpression);
            }
            
            public void SetMemberExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: OraMemberExpression
            {
                memberExpression.SetBuilder(builder, this);
            }
            
            public MemberProxy<OraMemberExpression> GetMemberExpressionSlot()
            {
                // The lambda returns the memberExpression field by reference, so writes through
                // the proxy change this builder.
                return CreateMemberProxy(this, b => ref b.memberExpression);
            }
            
            private Member<SqlName> hierarchyRef;
            
            public SqlName HierarchyRef 
            {
                get { return hierarchyRef.Value; }
                set
                {
                    hierarchyRef.SetValue(value ?? throw new System.ArgumentNullException("value", "HierarchyRef value can't be null."), this);
                }
            }
            
            public TBuilder GetHierarchyRefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref hierarchyRef);
            }
            
            public void SetHierarchyRefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlName
            {
                hierarchyRef.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetHierarchyRefSlot()
            {
                return CreateMemberProxy(this, b => ref b.hierarchyRef);
            }
            
            protected override OraAvHierExpression BuildImpl() 
            {
                if (this.Origin != null)
                {
                    // functionName converts to a non-null HierFunctionName?, so Copy always emits
                    // a fresh function name node from the enum, even when the name is unchanged.
                    // The parentheses and keywords still come from the origin.
                    return this.Origin.Copy(functionName, memberExpression.GetValue(), hierarchyRef.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // Only the function name, member expression, hierarchy name and comments are
                    // passed, and OraEmit supplies the punctuators and keywords. An unset member
                    // raises ArgumentNullException, which the catch turns into the builder's
                    // missing-member exception.
                    return OraEmit.Instance.AvHierExpression(functionName, memberExpression.GetValue(), hierarchyRef.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            } // BuildImpl
        } // Builder
    } // OraAvHierExpression
} // Miberia.Ora.Sql.Ast
