/*
 * Defines three Oracle SQL syntax-tree node types and their shared abstract base. Each node is an
 * immutable record of child nodes with the same supporting machinery. Nodes are made through
 * validating internal constructors, through the nested Builder, or by Copy and Replace, which
 * create new nodes through OraEmit.Instance. Each nested Serializer writes children in slot order
 * and reads them back in that same order into the unvalidated constructor. GetSlot and SlotCount
 * expose children by index to generic tree code, and the lazily created static Factory supplies
 * builders and error nodes that carry a location or raw text. Every node derives from OraCompound,
 * whose constructors touch a static token so that language services are set up before any node
 * exists.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    #region Node OraCommonSequence
    using keyword_t = Miberia.Ora.Sql.Ast.OraCommonSequenceKeyword;
    using Keyword_t = Miberia.Ora.Sql.Ast.OraScaleShardKeyword;
    using ExtendKeyword_t = Miberia.Ora.Sql.Ast.OraExtendNoExtendKeyword;
    
      
      
    /// <summary>
    /// Sequence-generator option node holding one keyword child. Implementing the ANSI
    /// ISqlCommonSequenceGeneratorOption interface lets it sit wherever the ANSI tree accepts a
    /// generator option.
    /// </summary>
    public class OraCommonSequence: OraCompound, Miberia.AnsiSql.AST.ISqlCommonSequenceGeneratorOption
    {
        #region Constants
        public const string NodeName = "CommonSequence";
        /// <summary>
        /// Returned as the Serializer's Key, which tells this type's serializer apart from the
        /// others. Each node type in this file uses a different value.
        /// </summary>
        private const long uniqueKey = 639276723779988134L;
        #endregion
        #region Members
        /// <summary>
        /// Non-null on nodes made through the validating constructors. Error nodes leave it at its
        /// default of null. The Builder works with its Kind cast to CommonSequenceKeyword instead
        /// of the node itself.
        /// </summary>
        public readonly keyword_t Keyword;
        #endregion
      
        #region Constructors
        /// <summary>
        /// Validates inside the constructor initializer, so a null keyword throws before any base
        /// constructor runs. The ternary yields keyword whenever MemberValidation returns, and the
        /// 0 only selects the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCommonSequence (keyword_t keyword): this(MemberValidation(keyword)? keyword: null, 0)
        {
        }
        
        /// <summary>
        /// Returns true or throws, which is why it can sit inline in a this(...) argument list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(keyword_t keyword)
        {
            // The member name becomes the exception's ParamName, so callers such as
            // GetMissingMemberException can tell which child was missing.
            string member = keyword == null ? "Keyword" : null;
            if (member != null)
                throw new ArgumentNullException(member, "OraCommonSequence must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Unvalidated constructor. The __filler argument only gives it a signature distinct from
        /// the internal overload. The Serializer calls it directly, so deserialized nodes skip the
        /// null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCommonSequence (keyword_t keyword, int __filler): base(0)
        {
            this.Keyword = keyword;
        }
        
        /// <summary>
        /// Same check as the first constructor, but it keeps the source location and passes isError
        /// false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCommonSequence (keyword_t keyword, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(keyword)? keyword: null)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraCommonSequence (ref LocationInfo locationInfo, keyword_t keyword): base(ref locationInfo, false)
        {
            this.Keyword = keyword;
        }
        
        #endregion
      
        #region Error checking constructors
        /// <summary>
        /// Error-node constructors assign no members, so Keyword stays null on nodes built this
        /// way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCommonSequence(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraCommonSequence(Sequence<PlainAtom> text): base(text)
        {
        }
        
        /// <summary>
        /// Passes true as the base's error flag; NodeFactory builds location-only error nodes with
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCommonSequence(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraCommonSequence(PlainAtom node): base(node)
        {
        }
        #endregion
      
        #region Overriden from Compound
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.CommonSequence; } }
        /// <summary>
        /// Slot 0 is the only slot, matching SlotCount of 1. Any other index throws instead of
        /// yielding an empty slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Keyword);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion
      
        #region Node methods
        /// <summary>
        /// Created on the first read of Factory and returned from then on.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraCommonSequence, OraCommonSequence.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// With no keyword argument, Copy keeps the existing keyword node. With a kind, it emits a
        /// fresh keyword node for that kind with empty comments. For example, Copy() reuses
        /// this.Keyword, while Copy(k) uses OraEmit.Instance.CommonSequenceKeyword(k,
        /// default(Comments)). The new node is registered through TrackCopy before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCommonSequence Copy(
          System.Nullable<CommonSequenceKeyword> keyword = default(System.Nullable<CommonSequenceKeyword>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = OraEmit.Instance.CreateCommonSequence((keyword.HasValue)? OraEmit.Instance.CommonSequenceKeyword(keyword.Value, default(Comments)): this.Keyword);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        #endregion
      
        #region Private node methods
        /// <summary>
        /// Rebuilds the node from whatever the replacer context returns for the keyword, so a
        /// replacement made below this node yields a new parent as well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateCommonSequence(
            ctx.Apply(this.Keyword));
        }
        
        
        
        /// <summary>
        /// Found through the MEF export of ISerializerDelegate. The Key ties stored data to this
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraCommonSequence>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraCommonSequence node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }
            protected override OraCommonSequence CreateObject(SerializerContext ctx)
            {
                // Reads the single child back and uses the filler constructor, so no null check is
                // applied on the way in.
                return new OraCommonSequence((keyword_t)ctx.Read(), 0);
            }
        }
        
        #endregion
      
        #region Factory
        /// <summary>
        /// Gives the generic Factory its two kinds of error node, one from a location and one from
        /// raw text, and builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraCommonSequence, OraCommonSequence.Builder>
        {
            protected override OraCommonSequence CreateErrorNode(ref LocationInfo location) { return new OraCommonSequence(ref location); }
            protected override OraCommonSequence CreateErrorNode(Sequence<PlainAtom> text) { return new OraCommonSequence(text); }
            public override OraCommonSequence.Builder CreateBuilder(OraCommonSequence node) { return new OraCommonSequence.Builder(node); }
        }
        
        #endregion
        
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCommonSequence>
        {
            public Builder(OraCommonSequence origin = null): base(origin)
            {
                if (origin != null)
                {
                    // Only the keyword's kind is kept, so an origin must have a non-null Keyword
                    // or this line fails. Any comments on the origin's keyword node do not reach
                    // the builder.
                    this.keyword = (CommonSequenceKeyword)origin.Keyword.Kind;
                }
            }
            #region Type Id
            public override int TypeId { get { return OraConstants.CommonSequence; } }
            #endregion
          
            private CommonSequenceKeyword keyword;
            public CommonSequenceKeyword Keyword
            {
                get { return this.keyword; }
                set
                {
                    this.keyword = value;
                    this.SetModified();
                }
            }
            /// <summary>
            /// The keyword field is a non-nullable enum, so Copy always receives a value here. A
            /// build from an origin therefore emits a new keyword node with default comments
            /// instead of reusing the origin's node. Without an origin, the node comes from
            /// OraEmit.Instance.CommonSequence with the builder's comments. An
            /// ArgumentNullException is rethrown in the builder's missing-member form.
            /// </summary>
            protected override OraCommonSequence BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(keyword, this.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.CommonSequence(this.keyword, this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
    #endregion
    
    #region Node OraCommonSequenceScaleShardOption

  
    /// <summary>
    /// Generator option node made of two required keyword children, a Keyword_t and an
    /// ExtendKeyword_t.
    /// </summary>
    public class OraCommonSequenceScaleShardOption: OraCompound, Miberia.AnsiSql.AST.ISqlCommonSequenceGeneratorOption
    {
        #region Constants
        public const string NodeName = "CommonSequenceScaleShardOption";
        private const long uniqueKey = 639276723779990131L;
        #endregion
        #region Members
        public readonly Keyword_t Keyword;
public readonly ExtendKeyword_t ExtendKeyword;
        #endregion
      
        #region Constructors
        [ExcludeFromCodeCoverage]
        internal OraCommonSequenceScaleShardOption (Keyword_t keyword, ExtendKeyword_t extendKeyword): this(MemberValidation(keyword, extendKeyword)? keyword: null, extendKeyword, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Keyword_t keyword, ExtendKeyword_t extendKeyword)
        {
            // Keyword is tested first, so when both children are null the exception names Keyword.
            string member = keyword == null ? "Keyword" : extendKeyword == null ? "ExtendKeyword" : null;
            if (member != null)
                throw new ArgumentNullException(member, "OraCommonSequenceScaleShardOption must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Unvalidated overload used by the Serializer; __filler only makes its signature distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCommonSequenceScaleShardOption (Keyword_t keyword, ExtendKeyword_t extendKeyword, int __filler): base(0)
        {
            this.Keyword = keyword;
this.ExtendKeyword = extendKeyword;
        }
        
        [ExcludeFromCodeCoverage]
        internal OraCommonSequenceScaleShardOption (Keyword_t keyword, ExtendKeyword_t extendKeyword, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(keyword, extendKeyword)? keyword: null, extendKeyword)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraCommonSequenceScaleShardOption (ref LocationInfo locationInfo, Keyword_t keyword, ExtendKeyword_t extendKeyword): base(ref locationInfo, false)
        {
            this.Keyword = keyword;
this.ExtendKeyword = extendKeyword;
        }
        
        #endregion
      
        #region Error checking constructors
        /// <summary>
        /// Error-node constructors leave both Keyword and ExtendKeyword null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCommonSequenceScaleShardOption(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraCommonSequenceScaleShardOption(Sequence<PlainAtom> text): base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraCommonSequenceScaleShardOption(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraCommonSequenceScaleShardOption(PlainAtom node): base(node)
        {
        }
        #endregion
      
        #region Overriden from Compound
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.CommonSequenceScaleShardOption; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is 0 = Keyword and 1 = ExtendKeyword, which matches the order the
            // Serializer writes.
            if (index == 0) return slot.Fill(Keyword);
            if (index == 1) return slot.Fill(ExtendKeyword);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        #endregion
      
        #region Node methods
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraCommonSequenceScaleShardOption, OraCommonSequenceScaleShardOption.Builder> Factory
        {
            // Lazily created and then reused, as in the other node types.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// Null means keep the current child. For example, Copy(extendKeyword: x) returns a node
        /// with this.Keyword and x. Because null is the keep marker, Copy never leaves a child null
        /// when this node's children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCommonSequenceScaleShardOption Copy(Keyword_t keyword = null, ExtendKeyword_t extendKeyword = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = OraEmit.Instance.CreateCommonSequenceScaleShardOption((keyword == null)? this.Keyword: keyword, (extendKeyword == null)? this.ExtendKeyword: extendKeyword);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        #endregion
      
        #region Private node methods
        /// <summary>
        /// Runs the context over both children in slot order and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateCommonSequenceScaleShardOption(
            ctx.Apply(this.Keyword), ctx.Apply(this.ExtendKeyword));
        }
        
        
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraCommonSequenceScaleShardOption>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraCommonSequenceScaleShardOption node, SerializerContext ctx)
            {
                // Keyword is written before ExtendKeyword. CreateObject reads them back in that
                // order because C# evaluates arguments left to right.
                ctx.Write(node.Keyword); ctx.Write(node.ExtendKeyword);
            }
            protected override OraCommonSequenceScaleShardOption CreateObject(SerializerContext ctx)
            {
                return new OraCommonSequenceScaleShardOption((Keyword_t)ctx.Read(), (ExtendKeyword_t)ctx.Read(), 0);
            }
        }
        
        #endregion
      
        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraCommonSequenceScaleShardOption, OraCommonSequenceScaleShardOption.Builder>
        {
            /// <summary>
            /// Error nodes from a location or from raw text, and builders seeded from a node, as
            /// for the other types.
            /// </summary>
            protected override OraCommonSequenceScaleShardOption CreateErrorNode(ref LocationInfo location) { return new OraCommonSequenceScaleShardOption(ref location); }
            protected override OraCommonSequenceScaleShardOption CreateErrorNode(Sequence<PlainAtom> text) { return new OraCommonSequenceScaleShardOption(text); }
            public override OraCommonSequenceScaleShardOption.Builder CreateBuilder(OraCommonSequenceScaleShardOption node) { return new OraCommonSequenceScaleShardOption.Builder(node); }
        }
        
        #endregion
        
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCommonSequenceScaleShardOption>
        {
            public Builder(OraCommonSequenceScaleShardOption origin = null): base(origin)
            {
                if (origin != null)
                {
                    // Unlike the CommonSequence builder, this one keeps the origin's child nodes
                    // themselves rather than their kinds.
                    this.keyword = origin.Keyword;
this.extendKeyword = origin.ExtendKeyword;
                }
            }
            #region Type Id
            public override int TypeId { get { return OraConstants.CommonSequenceScaleShardOption; } }
            #endregion
          
            private Keyword_t keyword;
          public Keyword_t Keyword {
            get { return this.keyword; }
            set {
              // Null is accepted only when the builder has an origin. BuildImpl then passes that
              // null to Copy, which keeps the origin's child. Without an origin there is nothing
              // to fall back to, so null is rejected here.
              if (this.Origin == null && value == null)
                  throw new System.ArgumentNullException("value", "Keyword value can't be null.");
              this.keyword = value;
              this.SetModified();
            }
          }
          
            private ExtendKeyword_t extendKeyword;
          public ExtendKeyword_t ExtendKeyword {
            get { return this.extendKeyword; }
            set {
              // Same rule as Keyword: null is allowed only with an origin, where it means keep the
              // origin's ExtendKeyword.
              if (this.Origin == null && value == null)
                  throw new System.ArgumentNullException("value", "ExtendKeyword value can't be null.");
              this.extendKeyword = value;
              this.SetModified();
            }
          }
          
            /// <summary>
            /// From an origin, members that are still null fall back to the origin through Copy.
            /// Otherwise both members go to OraEmit.Instance.CommonSequenceScaleShardOption. Any
            /// ArgumentNullException raised while emitting is converted by
            /// GetMissingMemberException before it reaches the caller.
            /// </summary>
            protected override OraCommonSequenceScaleShardOption BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(keyword, extendKeyword, this.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.CommonSequenceScaleShardOption(this.keyword, this.extendKeyword);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
    #endregion
    
    #region Node Compound
    
    // Every syntax node within this project will inherit from to this abstract class.
    // This will make it clear when any code is referring to a project-level node,
    // and easier to track down when something is wrong.
    public abstract class OraCompound : Miberia.AnsiSql.AST.SqlCompound, IOraAst, IOraCompound
    {
        #region Constants
        public const string NodeName = "Compound";
        #endregion
        
        /// <summary>
        /// Set once from OraLanguageServices.InitToken in the static constructor. Each instance
        /// constructor reads it, so this type's static setup has completed before any node is
        /// built.
        /// </summary>
        static readonly Nil InitToken;

        static OraCompound()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// Reached from the derived filler constructors; passes 0 to SqlCompound's matching
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCompound(int __filler): base(0)
        {
            var itok = InitToken; // force creation of Language Instance
        }

        // Part of node copying machinery. Do not remove or modify.
        [ExcludeFromCodeCoverage]
        protected OraCompound(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
            var itok = InitToken; // force creation of Language Instance
        }
        
        // Part of node copying machinery. Do not remove or modify.
        [ExcludeFromCodeCoverage]
        protected OraCompound (Sequence<PlainAtom> text): base(text)
        {
            var itok = InitToken; // force creation of Language Instance
        }
        
        // Part of node copying machinery. Do not remove or modify.
        [ExcludeFromCodeCoverage]
        protected OraCompound (ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
            var itok = InitToken; // force creation of Language Instance
        }
        
        // Part of node copying machinery. Do not remove or modify.
        [ExcludeFromCodeCoverage]
        protected OraCompound (PlainAtom node): base(node)
        {
            var itok = InitToken; // force creation of Language Instance
        }

        /// <summary>
        /// Every Ora node reports the same Oracle language-services instance, whatever its concrete
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }
    }
    #endregion
    
    #region Node OraConditionalExpression
    
    /// <summary>Root class for holding a conditional expression</summary>
    public class OraConditionalExpression: OraCompound
    {
        #region Constants
        public const string NodeName = "ConditionalExpression";
        private const long uniqueKey = 639276723779992483L;
        #endregion
        #region Members
        /// <summary>
        /// Any ANSI SqlExpr. This wrapper adds no Oracle-specific members around it.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlExpr ConditionalExpression;
        #endregion
      
        #region Constructors
        /// <summary>
        /// Null-checks the expression inside the initializer, before any base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraConditionalExpression (Miberia.AnsiSql.AST.SqlExpr conditionalExpression): this(MemberValidation(conditionalExpression)? conditionalExpression: null, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr conditionalExpression)
        {
            string member = conditionalExpression == null ? "ConditionalExpression" : null;
            if (member != null)
                throw new ArgumentNullException(member, "OraConditionalExpression must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Unvalidated overload used by the Serializer; __filler only distinguishes its signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraConditionalExpression (Miberia.AnsiSql.AST.SqlExpr conditionalExpression, int __filler): base(0)
        {
            this.ConditionalExpression = conditionalExpression;
        }
        
        [ExcludeFromCodeCoverage]
        internal OraConditionalExpression (Miberia.AnsiSql.AST.SqlExpr conditionalExpression, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(conditionalExpression)? conditionalExpression: null)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraConditionalExpression (ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr conditionalExpression): base(ref locationInfo, false)
        {
            this.ConditionalExpression = conditionalExpression;
        }
        
        #endregion
      
        #region Error checking constructors
        /// <summary>
        /// Error-node constructors leave ConditionalExpression null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraConditionalExpression(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraConditionalExpression(Sequence<PlainAtom> text): base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraConditionalExpression(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraConditionalExpression(PlainAtom node): base(node)
        {
        }
        #endregion
      
        #region Overriden from Compound
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.ConditionalExpression; } }
        /// <summary>
        /// Single slot 0, matching SlotCount of 1; other indexes throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(ConditionalExpression);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion
      
        #region Node methods
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraConditionalExpression, OraConditionalExpression.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// A null argument falls back to this node's expression through ??, so Copy() yields a node
        /// with the same child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraConditionalExpression Copy(Miberia.AnsiSql.AST.SqlExpr conditionalExpression = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = OraEmit.Instance.CreateConditionalExpression(conditionalExpression ?? this.ConditionalExpression);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        #endregion
      
        #region Private node methods
        /// <summary>
        /// The child expression passes through the replacer, and a new wrapper is emitted around
        /// the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateConditionalExpression(
            ctx.Apply(this.ConditionalExpression));
        }
        
        
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraConditionalExpression>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(OraConditionalExpression node, SerializerContext ctx)
            {
                // One child is written, and CreateObject reads back exactly one.
                ctx.Write(node.ConditionalExpression);
            }
            protected override OraConditionalExpression CreateObject(SerializerContext ctx)
            {
                // The cast assumes the stored child is an SqlExpr; the filler constructor skips
                // the null check.
                return new OraConditionalExpression((Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
            }
        }
        
        #endregion
      
        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraConditionalExpression, OraConditionalExpression.Builder>
        {
            /// <summary>
            /// Error nodes from a location or from raw text.
            /// </summary>
            protected override OraConditionalExpression CreateErrorNode(ref LocationInfo location) { return new OraConditionalExpression(ref location); }
            protected override OraConditionalExpression CreateErrorNode(Sequence<PlainAtom> text) { return new OraConditionalExpression(text); }
            public override OraConditionalExpression.Builder CreateBuilder(OraConditionalExpression node) { return new OraConditionalExpression.Builder(node); }
        }
        
        #endregion
        
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraConditionalExpression>
        {
            /// <summary>
            /// Holds the expression either as a value or, after SetConditionalExpressionBuilder, as
            /// a child builder. BuildImpl reads it through GetValue.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> conditionalExpression;

            public Builder(OraConditionalExpression origin = null): base(origin)
            {
                if (origin != null)
                {
                    // Seeds the slot with the origin's expression, so a builder made from a node
                    // starts out complete.
                    this.conditionalExpression.Value = origin.ConditionalExpression;
                }
            }
            #region Type Id
            public override int TypeId { get { return OraConstants.ConditionalExpression; } }
            #endregion
            
            #region Children
            public Miberia.AnsiSql.AST.SqlExpr ConditionalExpression
            {
                get { return this.conditionalExpression.Value; }
                // Unlike the ScaleShard builder, this setter rejects null even when an origin
                // exists. The throw expression fires before SetValue runs.
                set { this.conditionalExpression.SetValue(value ?? throw new System.ArgumentNullException("value", "ConditionalExpression value can't be null."), this); }
            }
            public TBuilder GetConditionalExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: Miberia.AnsiSql.AST.SqlExpr
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the field by reference so that GetBuilder works on this builder's own
                // slot.
                return ((IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref conditionalExpression);
            }
            public void SetConditionalExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: Miberia.AnsiSql.AST.SqlExpr
            {
                // Stores a child builder instead of a value. Passing this links the slot to its
                // owning builder.
                this.conditionalExpression.SetBuilder(builder, this);
            }
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetConditionalExpressionSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's
                // conditionalExpression field directly.
                return CreateMemberProxy<OraConditionalExpression.Builder, Miberia.AnsiSql.AST.SqlExpr>(this, builder => ref builder.conditionalExpression);
            }
            #endregion
            
            /// <summary>
            /// With an origin, GetValue's result goes to Copy, whose ?? keeps the origin's
            /// expression if that result is null. Otherwise OraEmit builds the node, and a null
            /// argument surfaces through GetMissingMemberException.
            /// </summary>
            protected override OraConditionalExpression BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(conditionalExpression.GetValue(), this.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.ConditionalExpression(this.conditionalExpression.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
    #endregion
}
