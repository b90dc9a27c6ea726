/*
 * Holds an immutable syntax-tree node made of a cursor keyword, a cursor name and an optional
 * parenthesised parameter sequence, which generic tree walkers see as three ordered slots. The
 * internal constructors check that the keyword and name are non-null before chaining to protected
 * constructors that only assign fields. The error constructors create nodes with no members. A
 * node is never mutated: Copy and Replace emit new nodes through OraEmit, and the nested Builder
 * collects edits and then either copies its origin or emits a fresh node. The Serializer writes
 * the three children in slot order and reads them back in that order through the unvalidated
 * constructor.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPlCursorNameParameters : OraCompound
    {
        public readonly SqlKeyword Cursor;
        public readonly SqlName CursorName;
        /// <summary>
        /// Option is a struct, since Copy uses it as a Nullable, so it cannot be null and
        /// MemberValidation does not check it.
        /// </summary>
        public readonly Option<OraPlCursorParameterSeq> CursorParameters;
        public const string NodeName = "PlCursorNameParameters";
        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780352017L;

        [ExcludeFromCodeCoverage]
        internal OraPlCursorNameParameters(SqlKeyword cursor, SqlName cursorName, Option<OraPlCursorParameterSeq> cursorParameters) : this(MemberValidation(cursor, cursorName) ? cursor : null, cursorName, cursorParameters, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword cursor, SqlName cursorName)
        {
            // Only the first null member is reported, with Cursor checked before CursorName; for
            // example, when both are null the exception names "Cursor".
            var error = cursor == null ? "Cursor" : (cursorName == null ? "CursorName" : null);
            if (error != null) throw new ArgumentNullException(error, "OraPlCursorNameParameters must not contain null members.");
            return true;
        }

        #region Constructor
        [ExcludeFromCodeCoverage]
        protected OraPlCursorNameParameters(SqlKeyword cursor, SqlName cursorName, Option<OraPlCursorParameterSeq> cursorParameters, int __filler) : base(0)
        {
            this.Cursor = cursor;
            this.CursorName = cursorName;
            this.CursorParameters = cursorParameters;
        }
        #endregion
        #region Constructor with location info
        [ExcludeFromCodeCoverage]
        internal OraPlCursorNameParameters(SqlKeyword cursor, SqlName cursorName, Option<OraPlCursorParameterSeq> cursorParameters, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cursor, cursorName) ? cursor : null, cursorName, cursorParameters) { }
        [ExcludeFromCodeCoverage]
        protected OraPlCursorNameParameters(ref LocationInfo locationInfo, SqlKeyword cursor, SqlName cursorName, Option<OraPlCursorParameterSeq> cursorParameters) : base(ref locationInfo, false)
        {
            this.Cursor = cursor;
            this.CursorName = cursorName;
            this.CursorParameters = cursorParameters;
        }
        #endregion
        #region Constructors for error
        /// <summary>
        /// These leave all three members at their defaults and bypass MemberValidation; the
        /// overload that takes only a location fixes the error flag to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlCursorNameParameters(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal OraPlCursorNameParameters(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal OraPlCursorNameParameters(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected OraPlCursorNameParameters(PlainAtom node) : base(node) { }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return (OraConstants.PlCursorNameParameters); } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots run keyword, name, parameters, which matches SlotCount and the Serializer's
            // write order. The optional parameters fill their slot through Option.Fill rather than
            // slot.Fill, and any other index throws.
            switch (index)
            {
                case 0: return slot.Fill(this.Cursor);
                case 1: return slot.Fill(this.CursorName);
                case 2: return this.CursorParameters.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return (3); } }
  
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static OraPlCursorNameParameters.NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraPlCursorNameParameters, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #region Copy
        [ExcludeFromCodeCoverage]
        public OraPlCursorNameParameters Copy(SqlName cursorName = default(SqlName), Option<OraPlCursorParameterSeq>? cursorParameters = default(Option<OraPlCursorParameterSeq>?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreatePlCursorNameParameters ( this.Cursor, cursorName ?? this.CursorName, cursorParameters.HasValue ? cursorParameters.Value : this.CursorParameters );
            // TrackCopy links the new node to this one, using the optional token source.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion

        #region Replace
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the Cursor keyword that Copy never changes, passes through
            // the replacer context before the new node is emitted.
            return OraEmit.Instance.CreatePlCursorNameParameters(
                ctx.Apply(Cursor), ctx.Apply(CursorName), ctx.Apply(CursorParameters)
            );
        }
        #endregion
      
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlCursorNameParameters, Builder> 
        { 
            protected override OraPlCursorNameParameters CreateErrorNode(ref LocationInfo location) { return new OraPlCursorNameParameters(ref location); } 
            protected override OraPlCursorNameParameters CreateErrorNode(Sequence<PlainAtom> text) { return new OraPlCursorNameParameters(text); } 
            public override Builder CreateBuilder(OraPlCursorNameParameters node) { return new Builder(node); } 
        }
    

        #region Serializer
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraPlCursorNameParameters>
        {
            public override long Key { get { return (uniqueKey); } } 

            protected override void WriteChildren(OraPlCursorNameParameters node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Cursor);
                ctx.Write(node.CursorName);
                // The parameters serialize themselves after the two plain writes; CreateObject
                // must read them in this same position.
                node.CursorParameters.Serialize(ctx);
            }
            protected override OraPlCursorNameParameters CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads consume Cursor, CursorName
                // and CursorParameters in the order WriteChildren wrote them. The 0 selects the
                // constructor that skips null validation.
                return new OraPlCursorNameParameters((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<OraPlCursorParameterSeq>.Read(ctx), 0);
            }
        }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlCursorNameParameters>
        {
            private BaseBuilder.Member<SqlName> cursorName;
            private BaseBuilder.Member<OraPlCursorParameterSeq> cursorParameters;

            public Builder(OraPlCursorNameParameters origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.cursorName.Value = origin.CursorName;
                    // An origin without parameters leaves the member unset instead of storing a
                    // value.
                    if (origin.CursorParameters.HasValue) this.cursorParameters.Value = origin.CursorParameters.Value; 
                }
            }
            public override int TypeId { get { return (OraConstants.PlCursorNameParameters); } }
            public TBuilder GetCursorNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.cursorName);
            }
            public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.cursorName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }
            public MemberProxy<SqlName> GetCursorNameSlot()
            {
                // The static lambda returns the field by reference, so the proxy reads and writes
                // this builder's own member rather than a copy of it.
                return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.cursorName);
            }
            public OraPlCursorParameterSeq.Builder GetCursorParametersBuilder()
            {
                return GetCursorParametersBuilder<OraPlCursorParameterSeq, OraPlCursorParameterSeq.Builder>(OraPlCursorParameterSeq.Factory);
            }
            public TBuilder GetCursorParametersBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlCursorParameterSeq where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.cursorParameters);
            }
            public void SetCursorParametersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlCursorParameterSeq
            {
                this.cursorParameters.SetBuilder((IAstBuilder<OraPlCursorParameterSeq>)builder, this);
            }
            public MemberProxy<OraPlCursorParameterSeq> GetCursorParametersSlot()
            {
                return CreateMemberProxy<Builder, OraPlCursorParameterSeq>(this, static builder => ref builder.cursorParameters);
            }
            protected override OraPlCursorNameParameters BuildImpl()
            {
                if (Origin != null)
                {
                  // With an origin the result is a Copy that inherits the origin's keyword. The
                  // output of a child builder for the parameters, when one exists, takes
                  // precedence over the stored parameter value.
                  return Origin.Copy(this.cursorName.GetValue(), Option.New(((IBuilder<OraPlCursorParameterSeq>)this.cursorParameters.Builder)?.Build() ?? this.cursorParameters.Value), CopyTrackerToken);
                }
                // Without an origin no keyword is passed, only the name, the parameters and
                // Comments. An ArgumentNullException from OraEmit is rethrown as the builder's
                // missing-member exception.
                try { return OraEmit.Instance.PlCursorNameParameters(this.cursorName.GetValue(), ((IBuilder<OraPlCursorParameterSeq>)this.cursorParameters.Builder)?.Build() ?? this.cursorParameters.Value, Comments); } catch (ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
            }
            public SqlName CursorName
            {
                get { return this.cursorName.Value; }
                // The name is required, so null is rejected when it is set instead of surfacing
                // later in BuildImpl.
                set { this.cursorName.SetValue(value ?? throw new ArgumentNullException("value", "CursorName value can't be null."), this); } 
            }
            public OraPlCursorParameterSeq CursorParameters
            {
                get { return this.cursorParameters.Value; }
                // Null is accepted here because the parameter list is optional.
                set { this.cursorParameters.SetValue(value, this); } 
            }
        }
        #endregion
    }
}
