/*
 * Represents a Snowflake temporary-type option in a CREATE statement as a node with an optional
 * local-or-global keyword and a required scoped-temporary child. Public construction checks that
 * the scoped-temporary child is non-null, while the filler and error constructors skip that check.
 * GetSlot, SlotCount, the serializer and Replace all handle the children in the same order:
 * local-or-global first, then scoped temporary. Copy, Replace and the nested Builder create new
 * nodes through SfEmit and never mutate an existing one. The Builder keeps editable copies of both
 * members and builds either from its origin node or from scratch.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
   ///<summary>
   ///<para>Represents the Grammar rule:</para>
   ///<para>&lt;ast node &lt;Ast.SfTemporaryType&gt;&gt;</para>
   ///<para> For example:</para>
   ///<para><code>CREATE [OR REPLACE] [LOCAL TEMP | LOCAL TEMPORARY | LOCAL TRANSIENT]</code></para>
   ///</summary>
   public class SfTemporaryType : SqlStartOption
    {
        /// <summary>
        /// Name of this node (value of field <see cref="LocalOrGlobal"/> {option &lt;<see cref="SqlLocalGlobalKeyword"/>&gt;}, field <see cref="ScopedTemporary"/> { <see cref="SfScopedTemporary"/>}).
        /// </summary>
        public const string NodeName = "TemporaryType";

       /// <summary>
       /// <para>Represents member "LocalOrGlobal" of <see cref="SfTemporaryType"/> class.</para>
       /// <para>Original SableCC definition: <c>localOrGlobal?</c></para>
       /// </summary>
       /// <remarks>
       /// <para>Also known as:</para><list type="bullet">
       /// <item><description>"LocalOrGlobal" of type <see cref="Option{SqlLocalGlobalKeyword}"/> of <see cref="SfTemporaryType"/> class.</description></item></list>
       /// </remarks>
       public readonly Option<SqlLocalGlobalKeyword> LocalOrGlobal;

       /// <summary>
       /// <para>Represents member "ScopedTemporary" of <see cref="SfTemporaryType"/> class.</para>
       /// <para>Original SableCC definition: <c>scoped_temporary_section</c></para>
       /// </summary>
       /// <remarks>
       /// <para>Also known as:</para><list type="bullet">
       /// <item><description>"ScopedTemporary" of type <see cref="SfScopedTemporary"/> of <see cref="SfTemporaryType"/> class.</description></item></list>
       /// </remarks>
       public readonly SfScopedTemporary ScopedTemporary;
        static readonly Nil InitToken;

        /// <summary>
        /// Reading SfLanguageServices.InitToken here means SfLanguageServices has finished its
        /// static initialization before the first SfTemporaryType is constructed.
        /// </summary>
        static SfTemporaryType()
       {
          InitToken = SfLanguageServices.InitToken;
       }

       /// <summary>
       /// Only ScopedTemporary is checked, because LocalOrGlobal is an Option and may legitimately
       /// be empty. The method either throws or returns true, so it can be used inside a
       /// constructor-chaining expression.
       /// </summary>
       [ExcludeFromCodeCoverage]
        private static bool MemberValidation( SfScopedTemporary scopedTemporary)
       {
         var param = scopedTemporary == null ? "ScopedTemporary" : null;
         if (param != null)
         {
             throw new ArgumentNullException(param, "SfTemporaryType must not contain null members.");
         }
         return true;
       }

       /// <summary>
       /// The ternary runs the null check before chaining to the filler constructor. Because
       /// MemberValidation never returns false, localOrGlobal is always passed through and the
       /// default branch is never taken.
       /// </summary>
       [ExcludeFromCodeCoverage]
       internal SfTemporaryType(Option<SqlLocalGlobalKeyword> localOrGlobal, SfScopedTemporary scopedTemporary) : this(MemberValidation(scopedTemporary) ? localOrGlobal : default, scopedTemporary, 0) { }

       [ExcludeFromCodeCoverage]
       internal SfTemporaryType(Option<SqlLocalGlobalKeyword> localOrGlobal, SfScopedTemporary scopedTemporary, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(scopedTemporary) ? localOrGlobal : default, scopedTemporary) { }

       /// <summary>
       /// The int parameter only separates this unchecked overload from the validating one. The
       /// serializer's CreateObject relies on it, so deserialized nodes skip the null check.
       /// </summary>
       [ExcludeFromCodeCoverage]
        protected SfTemporaryType(Option<SqlLocalGlobalKeyword> localOrGlobal, SfScopedTemporary scopedTemporary, int __filler)
         : base(0)
       {
          var t = InitToken;
           this.LocalOrGlobal = localOrGlobal;
           this.ScopedTemporary = scopedTemporary;
       }


       [ExcludeFromCodeCoverage]
        protected SfTemporaryType(ref LocationInfo locationInfo, Option<SqlLocalGlobalKeyword> localOrGlobal, SfScopedTemporary scopedTemporary)
         : base(ref locationInfo, false)
       {
          var t = InitToken;
           this.LocalOrGlobal = localOrGlobal;
           this.ScopedTemporary = scopedTemporary;
       }


       /// <summary>
       /// The error and text-based constructors leave both fields unassigned, so ScopedTemporary is
       /// null on these nodes.
       /// </summary>
       [ExcludeFromCodeCoverage]
        protected SfTemporaryType(ref LocationInfo locationInfo, bool isError)
         : base(ref locationInfo, isError)
       {
          var t = InitToken;
       }


       [ExcludeFromCodeCoverage]
        protected internal SfTemporaryType(Sequence<PlainAtom> text)
         : base(text)
       {
          var t = InitToken;
       }


       /// <summary>
       /// Unlike the isError overload, this one always passes true and therefore always yields an
       /// error node.
       /// </summary>
       [ExcludeFromCodeCoverage]
        protected internal SfTemporaryType(ref LocationInfo locationInfo)
         : base(ref locationInfo, true)
       {
          var t = InitToken;
       }


       [ExcludeFromCodeCoverage]
        protected SfTemporaryType(PlainAtom node)
         : base(node)
       {
          var t = InitToken;
       }


       ///<summary>
       ///<para>Represents the AST node type code associated with this AST node.</para>
       ///</summary>
       [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.TemporaryType;


       ///<summary>
       ///<para>Append the referenced slot at index <c>index</c> to slot <c>slot</c> and return the corresponding slot index on target slot.</para>
       ///</summary>
       ///<param name="index">Index of child node of this collection for which the slot is being provided.</param>
       ///<param name="slot">The slot where the child node object at <c>index</c> is being packed.</param>
       ///<returns>Index of <c>slot</c> object where the child node object at <c>index</c> was packed.</returns>
       ///<exception cref="ArgumentException">Index is out of bounds of children count.</exception>
       [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
       {
         // Index 0 is the optional keyword. The Option fills the slot itself because it may hold
         // no value; index 1 is the scoped temporary, which matches SlotCount of 2.
         if (index == 0)
         {
           return this.LocalOrGlobal.Fill(ref slot); 
         }
         else
         if (index == 1)
         {
           return slot.Fill(this.ScopedTemporary);
         }

        // Any other index, including a negative one, throws.
        throw new System.ArgumentException("Index out of bounds");		   
       }


       [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;


       [ExcludeFromCodeCoverage]
       private class NodeFactory : Factory<SfTemporaryType, SfTemporaryType.Builder>
       {
          protected override SfTemporaryType CreateErrorNode(ref LocationInfo location)
         {
            return new SfTemporaryType(ref location);
         }

          protected override SfTemporaryType CreateErrorNode(Sequence<PlainAtom> text)
         {
            return new SfTemporaryType(text);
         }

          public override SfTemporaryType.Builder CreateBuilder(SfTemporaryType node)
         {
            return new SfTemporaryType.Builder(node);
         }
       }

       /// <summary>
       /// The factory is created on first access and then reused through the static factory field.
       /// </summary>
       [ExcludeFromCodeCoverage]
       public static Factory<SfTemporaryType, SfTemporaryType.Builder> Factory => factory ?? (factory = new NodeFactory());


       /// <summary>
       /// A null argument means keep the current value. For example, Copy(scopedTemporary: s) keeps
       /// this LocalOrGlobal and swaps in s. A non-null localOrGlobal enum is cast to
       /// SqlLocalGlobalKeyword, so Copy can replace an existing keyword but cannot clear one.
       /// </summary>
       [ExcludeFromCodeCoverage]
        public SfTemporaryType Copy(LocalGlobalKeyword? localOrGlobal = default, SfScopedTemporary scopedTemporary = null, ICopyTrackerTokenSource trackerTokenSource = null)
       {
            var retVal = SfEmit.Instance.CreateTemporaryType((localOrGlobal == null ? this.LocalOrGlobal : (SqlLocalGlobalKeyword)localOrGlobal.Value) , scopedTemporary ?? this.ScopedTemporary );
            base.TrackCopy(retVal, trackerTokenSource);
            return retVal;
       }


       [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
       {
         // Each child passes through the replacer context in slot order, and the results build a
         // new node through SfEmit.
         return SfEmit.Instance.CreateTemporaryType(ctx.Apply(this.LocalOrGlobal) , ctx.Apply(this.ScopedTemporary) );
       }

       [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;

       [ExcludeFromCodeCoverage]
       [Export(typeof(ISerializerDelegate))]
       internal class Serializer : Compound.CompoundSerializer<SfTemporaryType>
       {
         public override long Key => uniqueKey;

         /// <summary>
         /// The write order must match CreateObject's read order: the option first, then the scoped
         /// temporary.
         /// </summary>
         protected override void WriteChildren(SfTemporaryType node, SerializerContext ctx)
         {
            node.LocalOrGlobal.Serialize(ctx);
            ctx.Write(node.ScopedTemporary);
         }

         protected override SfTemporaryType CreateObject(SerializerContext ctx)
         {
            // The casts assume the stream holds an SfScopedTemporary at this position; the filler
            // constructor avoids the null check on the way back in.
            return new SfTemporaryType(Option<SqlLocalGlobalKeyword>.Read(ctx), (SfScopedTemporary)ctx.Read(), 0);
         }
       }

       /// <summary>
       /// Key returns this constant to tell this serializer apart from the others exported as
       /// ISerializerDelegate.
       /// </summary>
       private const long uniqueKey = 639276724022780598L;
       private static NodeFactory factory;

       [ExcludeFromCodeCoverage]
       public class Builder : CompoundBuilder<SfTemporaryType>
       {
           /// <summary>
           /// The keyword is held as a nullable enum, so null means absent. The scoped temporary is
           /// held as a Member that can carry either a finished node or a nested builder.
           /// </summary>
           private LocalGlobalKeyword? localOrGlobal;
           private BaseBuilder.Member<SfScopedTemporary> scopedTemporary;

           public Builder(SfTemporaryType origin = null) : base(origin)
           {
               if (origin != null)
               {
                  // An origin with a keyword seeds the builder with that keyword's Kind, cast to
                  // LocalGlobalKeyword.
                  if (origin.LocalOrGlobal.HasValue)
                      this.localOrGlobal = (LocalGlobalKeyword)origin.LocalOrGlobal.Value.Kind;
                  this.scopedTemporary.Value = origin.ScopedTemporary;
               }
           }

          public override int TypeId => SfConstants.TemporaryType;

          public LocalGlobalKeyword? LocalOrGlobal
         {
             get { return this.localOrGlobal; }
             set { this.localOrGlobal = value; this.SetModified(); }
         }

          public SfScopedTemporary ScopedTemporary
         {
             get { return this.scopedTemporary.Value; }
             // Null is rejected here, so a missing scoped temporary can only come from never
             // setting it.
             set { this.scopedTemporary.SetValue(value  ?? throw new ArgumentNullException("value", "ScopedTemporary value can't be null.") , this); } 
         }

          public TBuilder GetScopedTemporaryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
             where TNode : SfScopedTemporary
             where TBuilder : BaseBuilder, IAstBuilder<TNode>
          {
             // The nested builder is stored in the scopedTemporary member through the ref, and
             // BuildImpl builds it later.
             return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SfScopedTemporary, TNode, TBuilder>(factory, ref this.scopedTemporary);
          }

          public void SetScopedTemporaryBuilder<TNode>(IAstBuilder<TNode> builder)
             where TNode : SfScopedTemporary
          {
             this.scopedTemporary.SetBuilder((IAstBuilder<SfScopedTemporary>)builder, this);
          }

          public MemberProxy<SfScopedTemporary> GetScopedTemporarySlot()
          {
             // The proxy reaches the member by ref, so edits made through it land in this
             // builder's scopedTemporary field.
             return CreateMemberProxy(this, b => ref b.scopedTemporary );
          }

          /// <summary>
          /// A nested scoped-temporary builder takes precedence over a stored value. With an
          /// origin, building goes through Copy, so a null localOrGlobal keeps the origin's keyword
          /// instead of removing it.
          /// </summary>
          protected override SfTemporaryType BuildImpl()
         {
            if (this.Origin != null)
            {
                return this.Origin.Copy( localOrGlobal, this.scopedTemporary.Builder?.Build() ?? this.scopedTemporary.Value, base.CopyTrackerToken );
            }
            try
            {
                // Without an origin, the node is emitted fresh with the builder's comments. An
                // ArgumentNullException, such as one caused by an unset ScopedTemporary, is
                // rethrown as the builder's missing-member exception.
                return SfEmit.Instance.TemporaryType( localOrGlobal, this.scopedTemporary.Builder?.Build() ?? this.scopedTemporary.Value, comments: this.Comments );
            }
            catch (ArgumentNullException x)
            {
                throw this.GetMissingMemberException(x); 
            }
         }
       }
    }
}
